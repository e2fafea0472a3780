/*
 * Scrolls the main view horizontally toward the mouse's fraction of screen width, easing by speed
 * × deltaTime each frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainController : MonoBehaviour
{
    public ScrollRect mainScrollRect;
    public float target;
    public float speed;

    void Start()
    {
        target = 0.5f;
    }

    void Update()
    {
        target = Input.mousePosition.x / Screen.width;
        mainScrollRect.horizontalNormalizedPosition = Mathf.Clamp01(Mathf.Lerp(mainScrollRect.horizontalNormalizedPosition, target, speed * Time.deltaTime));
    }


}
