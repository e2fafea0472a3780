/*
 * Runs a draggable magnifier: the user drags it inside its parent, its position is clamped to the
 * screen, and doGrab copies the screen area under captureRect into a texture that result displays.
 * The snapshot texture is sized from captureRect and rebuilt whenever the screen resolution
 * changes. capture, which checkMagnifierActive sets from two GameManager flags, controls both
 * grabbing and the visibility of activeRoot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MagnifierController : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    public RectTransform captureRect;
    public CanvasScaler captureCanvas;
    public Camera captureCamera;
    public Texture2D snapShot;
    public RawImage result;

    public Vector2 offScreenBorder;

    public bool capture;

    public GameObject activeRoot;
    RectTransform rectTransform;
    RectTransform parentRectTransform;
    CircleCollider2D thisCollider;

    Vector2 resolution;

    Vector2 newPos;
    Vector2 startPos;

    void Awake()
    {
        resolution = new Vector2(Screen.width, Screen.height);

        rectTransform = GetComponent<RectTransform>();
        parentRectTransform = transform.parent.GetComponent<RectTransform>();
        thisCollider = GetComponent<CircleCollider2D>();

        // With a zero pivot, the points that OnDrag converts into the parent's local space are
        // measured from its bottom-left corner.
        parentRectTransform.pivot = Vector2.zero;
    }
    void Start()
    {
        initialize();
        thisCollider.radius = rectTransform.rect.width / 2;
        // Centres the circular hit area half a width right of and below the pivot, with a radius
        // of half the width.
        thisCollider.offset = new Vector2(rectTransform.rect.width / 2, -rectTransform.rect.width / 2);
    }

    void initialize()
    {
        // Frees the previous texture before allocating a new one without mipmaps, rounded up to
        // captureRect's size.
        Destroy(snapShot);
        snapShot = new Texture2D(Mathf.CeilToInt(captureRect.rect.width), Mathf.CeilToInt(captureRect.rect.height), TextureFormat.RGB24, false);
        captureCanvas.referenceResolution = new Vector2(resolution.x, resolution.y);
        GameManager.Instance.magnifierInitilizedEvent.Raise();
    }

    // Update is called once per frame
    void Update()
    {
        if (resolution.x != Screen.width || resolution.y != Screen.height)
        {
            resolution = new Vector2(Screen.width, Screen.height);
            initialize();
        }

        clampPosition();
    }

    public void doGrab()
    {
        if (capture)
        {
            Rect rect = new Rect(captureRect.anchoredPosition.x, Mathf.CeilToInt(resolution.y) - captureRect.anchoredPosition.y, captureRect.rect.width, captureRect.rect.height);
            snapShot.ReadPixels(rect, 0, 0);
            snapShot.Apply();
            RenderTexture.active = null;
            result.texture = snapShot;
        }

    }

    public void OnBeginDrag(PointerEventData pointerEventData)
    {
        // Stores where inside the magnifier the pointer grabbed it, so OnDrag keeps that offset
        // instead of jumping the magnifier's pivot to the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, pointerEventData.position, pointerEventData.pressEventCamera, out startPos);
    }
    public void OnDrag(PointerEventData pointerEventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, pointerEventData.position, pointerEventData.pressEventCamera, out newPos);
        rectTransform.anchoredPosition = newPos - startPos;

        clampPosition();
    }

    public void setMagnifierActive(bool b)
    {
        activeRoot.SetActive(b);
    }

    public void checkMagnifierActive()
    {
        capture = GameManager.Instance.magnifierButtonUIOpen.Value && GameManager.Instance.magnifierOpen.Value;
        setMagnifierActive(capture);
    }

    public void clampPosition()
    {
        Vector2 pos = new Vector2();

        // Positions are truncated to whole pixels. With a 1920 × 1080 screen, a 200 × 200
        // captureRect and a border of 10, x stays within 10 to 1710 and y within 210 to 1070.
        int x = Mathf.Clamp((int)rectTransform.anchoredPosition.x, (int)offScreenBorder.x, (int)resolution.x - (int)captureRect.rect.width - (int)offScreenBorder.x);
        int y = Mathf.Clamp((int)rectTransform.anchoredPosition.y, (int)captureRect.rect.height + (int)offScreenBorder.y, (int)resolution.y - (int)offScreenBorder.y);
        pos = new Vector2(x, y);
        rectTransform.anchoredPosition = pos;
    }

}
