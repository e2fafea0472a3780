/*
 * Shows activeRoot only while both of GameManager's magnifierButtonUIOpen and magnifierOpen flags
 * are true, with no capture or dragging.
 */
using UnityEngine;

public class MagnifierSimpleController : MonoBehaviour {

    public GameObject activeRoot;
    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {

    }

    public void setMagnifierActive(bool b)
    {
        activeRoot.SetActive(b);
    }

    public void checkMagnifierActive()
    {
        bool isActive = GameManager.Instance.magnifierButtonUIOpen.Value && GameManager.Instance.magnifierOpen.Value;
        setMagnifierActive(isActive);
    }
}
