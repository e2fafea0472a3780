/*
 * Scene component that keeps its first instance as a static singleton and initializes
 * CursorManager on Start. It restores cursor visibility when the window regains focus and plays a
 * click sound when the left mouse button is pressed and released.
 */
using UnityEngine;

public class CursorManagerRuntime : MonoBehaviour
{
    private static CursorManagerRuntime mInst;

    public static CursorManagerRuntime instance
    {
        get
        {
            return mInst;
        }
    }

    public AudioSource audioSource;

    public AudioClip mouseDownClip;
    public AudioClip mouseUpClip;


    private void Awake()
    {
        if (mInst == null)
        {
            mInst = this;
        }
        else
        {
            // A later copy removes its whole GameObject, not only this component.
            GameObject.Destroy(gameObject);
        }
    }

    void Start()
    {
        CursorManager.Instance.initialize();
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Cursor.visible = CursorManager.Instance.isCursorVisible;
        }
    }

    private void Update()
    {
        // Temporary method for sound feedback
        if (Input.GetMouseButtonDown(0))
        {
            audioSource.PlayOneShot(mouseDownClip);
        }

        if (Input.GetMouseButtonUp(0))
        {
            audioSource.PlayOneShot(mouseUpClip);
        }
    }
}
