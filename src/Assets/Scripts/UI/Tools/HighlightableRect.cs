/*
 * Lets the user draw highlighter bars ("stabilos") across a UI area by dragging sideways. A drag's
 * direction is fixed by its first movement: vertical drags are passed up to parent objects, and
 * horizontal ones size a bar instantiated from stabiloPrefab. After each drag update, any
 * registered HighlightableElement that a bar covers for at least 60% of its width is marked
 * highlighted. With keepStabilos set, the bars stay and overlapping ones merge at drag end;
 * otherwise the bar is destroyed when the drag ends. Highlights are one-way until reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class HighlightableRect : MonoBehaviour
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
{
    [Header ("References")]
    public RectTransform stabiloPrefab;

    [Header ("Parameters")]
    public bool keepStabilos;

    /// <summary>
    /// A first sibling is drawn before its siblings, so the bar appears behind the other child
    /// content.
    /// </summary>
    public bool stabiloIsFirstSibling;

    /// <summary>
    /// minX and maxX are the horizontal extents of the current stroke in this rect's local space;
    /// they are reset at each drag start.
    /// </summary>
    private float currentX;
    private float minX;
    private float maxX;
    private Vector2 pointerPos;
    private List<RectTransform> stabilos = new List<RectTransform>();
    private RectTransform currentStabilo;

    private bool startedHorizontal;
    private RectTransform thisRect;

    /// <summary>
    /// Filled in Awake from children present at that time; elements created later must be
    /// registered with addHighlightableElement.
    /// </summary>
    List<HighlightableElement> highlightables = new List<HighlightableElement>();

    void Awake()
    {
        thisRect = GetComponent<RectTransform>();
        highlightables.Clear();
        highlightables.AddRange(GetComponentsInChildren<HighlightableElement>());
    }

    public void addHighlightableElement(HighlightableElement elem)
    {
        highlightables.Add(elem);
    }

    public void reset()
	{
        // Clears the flags directly, so no onHighlight event fires, then destroys every bar.
        highlightables.ForEach(h=>h.isHighlighted=false);
        resetStabilos();
	}

    #region Stabilo
    public void resetStabilos()
    {
        for (int i = stabilos.Count - 1; i >= 0; i--)
        {
            Destroy(stabilos[i].gameObject);
        }

        // currentStabilo may already be out of the list after a merge or a non-kept drag, so it is
        // destroyed separately; a destroyed Unity object compares equal to null and is skipped.
        if (currentStabilo != null)
        {
            Destroy(currentStabilo.gameObject);
        }

        stabilos.Clear();
    }
    #endregion

    #region Drag
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only the first delta decides the mode for the whole drag; a tie counts as horizontal.
        if (Mathf.Abs(eventData.delta.x) >= Mathf.Abs(eventData.delta.y))
        {
            startedHorizontal = true;
        }
        else{            
            startedHorizontal = false;
            if (transform.parent != null)
            {
                // RequireReceiver makes Unity log an error if no object up the parent chain
                // handles the message.
                transform.parent.SendMessageUpwards("OnBeginDrag", eventData, SendMessageOptions.RequireReceiver);
            }
        }

        if (startedHorizontal)
        {
            // minX starts at infinity so the first pointer x replaces it. maxX starts at 0, so a
            // pointer left of the rect (x = -20) still yields a 0-width bar after clamping.
            minX = float.PositiveInfinity;
            maxX = 0;

            computePointerPos(eventData);
            RectTransform instantiatedStabilo = Instantiate(stabiloPrefab);
            instantiatedStabilo.SetParent(transform, false);
            if(stabiloIsFirstSibling)
            {
                instantiatedStabilo.SetAsFirstSibling();
            }
            // The bar starts at the pointer with the prefab's y; its width is set by drawStabilo
            // on later drag events.
            instantiatedStabilo.anchoredPosition = new Vector2(pointerPos.x, stabiloPrefab.anchoredPosition.y);
            currentStabilo = instantiatedStabilo;
            stabilos.Add(currentStabilo);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (startedHorizontal)
        {
            // Resizing and testing on every drag event lets elements light up while the stroke is
            // still moving.
            drawStabilo(eventData);
            checkHighlighted();
        }
        else{
            if (transform.parent != null)
            {
                transform.parent.SendMessageUpwards("OnDrag", eventData, SendMessageOptions.RequireReceiver);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (startedHorizontal)
        {        
            // The merge runs before the highlight test so merged spans are tested. When bars are
            // not kept, the test still runs before the bar is destroyed, so the final stroke
            // counts.
            drawStabilo(eventData);

            if (keepStabilos)
            {
                mergeStabilos();
            }

            checkHighlighted();

            if (!keepStabilos)
            {
                stabilos.Clear();
                Destroy(currentStabilo.gameObject);
            }
        }
        else{
            if (transform.parent != null)
            {
                transform.parent.SendMessageUpwards("OnEndDrag", eventData, SendMessageOptions.RequireReceiver);
            }
        }
    }

    /// <summary>
    /// Joins the current bar with each kept bar that overlaps it, iterating backwards because
    /// entries are removed. For example, current 100..200 and another at 150..300 become one bar at
    /// 100..300.
    /// </summary>
    private void mergeStabilos()
    {

        for (int i = stabilos.Count - 1; i >= 0; i--)
        {
            RectTransform s = stabilos[i];
            if (s == currentStabilo)
                continue;

            float x = currentStabilo.anchoredPosition.x;
            float r = currentStabilo.anchoredPosition.x + currentStabilo.sizeDelta.x;
            float x2 = s.anchoredPosition.x;
            float r2 = s.anchoredPosition.x + s.sizeDelta.x;

            // The other bar starts inside the current one: the current bar stretches to the
            // farther right edge and absorbs it.
            if (x <= x2 && r >= x2)
            {
                currentStabilo.sizeDelta = new Vector2(Mathf.Max(r, r2) - x, currentStabilo.sizeDelta.y);
                stabilos.Remove(s);
                Destroy(s.gameObject);
              
            }
            else if (x2 <= x && r2 >= x)
            {
                // The current bar starts inside the other one, so the older bar is widened instead
                // and the current bar is removed.
                s.sizeDelta = new Vector2(Mathf.Max(r2, r) - x2, s.sizeDelta.y);
                stabilos.Remove(currentStabilo);
                Destroy(currentStabilo.gameObject);
            }
        }
    }
    #endregion

    #region Rect and Stabilo
    /// <summary>
    /// The bar spans the stroke's extents, with its height taken from the prefab.
    /// </summary>
    private void drawStabilo(PointerEventData eventData)
    {
        computePointerPos(eventData);
        currentStabilo.anchoredPosition = new Vector2(minX, stabiloPrefab.anchoredPosition.y);
        currentStabilo.sizeDelta = new Vector2(maxX - minX, stabiloPrefab.rect.height);
    }

    /// <summary>
    /// Converts the pointer to local coordinates and widens the stroke's extents to include it. If
    /// the pointer lies inside an existing bar, the extents grow to cover that whole bar, so
    /// strokes joined mid-drag extend it. Finally the extents are clamped to 0..width; for a
    /// 500-wide rect, a pointer at 520 gives maxX 500.
    /// </summary>
    private void computePointerPos(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
                GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out pointerPos);
        currentX = pointerPos.x;


        minX = Mathf.Min(minX, currentX);
        maxX = Mathf.Max(maxX, currentX);

        foreach (RectTransform stab in stabilos)
        {
            if (currentX >= stab.anchoredPosition.x && currentX <= stab.anchoredPosition.x + stab.sizeDelta.x)
            {
                minX = Mathf.Min(minX, stab.anchoredPosition.x);
                maxX = Mathf.Max(maxX, stab.anchoredPosition.x + stab.sizeDelta.x);
            }
        }

        minX = Mathf.Max(0, minX);
        maxX = Mathf.Min(maxX, thisRect.rect.width);
    }

    private void checkHighlighted()
    {
        // Elements already highlighted are skipped, and the inner loop stops once one bar has
        // highlighted an element, so onHighlight fires at most once per element until reset.
        foreach (HighlightableElement highlight in highlightables)
        {
            if (!highlight.isHighlighted)
            {
                foreach (RectTransform rect in stabilos)
                {
                    if (highlight.isHighlighted)
                        break;

                    if (rectAOverlapRectBOnX(rect, highlight.getRect()))
                    {
                        highlight.highlight();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses world corners 0 (bottom-left) and 2 (top-right). The shared x span must reach 60% of
    /// B's width: for B at 0..100, A at 30..200 overlaps by 70 and passes, while A at 50..200
    /// overlaps by 50 and fails.
    /// </summary>
    private bool rectAOverlapRectBOnX(RectTransform rectA, RectTransform rectB)
    {
        float percentOfRect = 0.6f;
        Vector3[] worldCornersA = new Vector3[4];
        rectA.GetWorldCorners(worldCornersA);
        Vector3[] worldCornersB = new Vector3[4];
        rectB.GetWorldCorners(worldCornersB);
        float maxX = Mathf.Max(worldCornersA[0].x, worldCornersB[0].x);
        float minX = Mathf.Min(worldCornersA[2].x, worldCornersB[2].x);

        return minX - maxX >= (worldCornersB[2].x - worldCornersB[0].x) * percentOfRect;
    }

    #endregion

}
