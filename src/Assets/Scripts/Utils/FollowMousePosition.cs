using UnityEngine;
using UnityEngine.Events;

public class FollowMousePosition : MonoBehaviour
{
    private Canvas refCanvas;
    public Vector2 offset;

    void Awake(){
        // Requires a Canvas on this object or a parent; Update uses it every frame.
        refCanvas = GetComponentInParent<Canvas>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            refCanvas.transform as RectTransform,
            Input.mousePosition + new Vector3(offset.x, offset.y, 0),
            refCanvas.worldCamera,
            out pos
        );

        transform.position = refCanvas.transform.TransformPoint(pos);
    }
}
