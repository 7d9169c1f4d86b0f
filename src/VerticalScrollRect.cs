/*
 * Lets a vertically scrolling page sit inside a Snap2DScrollRect. Each drag starts undecided, then
 * locks to Vertical or Horizon once it moves farther than Snap2D.ScrollDirectionDistance along its
 * dominant axis. Horizontal drags are then forwarded to Snap2D's ScrollRect and to Snap2D itself.
 * Active, set by Snap2D.Init, gates all three handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VerticalScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{


    public Snap2DScrollRect Snap2D;
    ScrollRect myScroll;
    public ScrollDirection _scrollState;
     /// <summary>
     /// Setting the state switches this page's own vertical scrolling, turning it off while a drag
     /// is handed over so the page doesn't move with it. myScroll is fetched in Awake, so the
     /// setter relies on Awake having run.
     /// </summary>
     ScrollDirection scrollState
    {
        get
        {
            return _scrollState;
        }
        set
        {
            _scrollState = value;
            
            
            if (value == ScrollDirection.Default)
            {
                myScroll.vertical = true;
            }
            else if (value == ScrollDirection.Vertical)
            {
                myScroll.vertical = true;
            }
            else if (value == ScrollDirection.Horizon)
            {
                myScroll.vertical = false;
            }
        }
    }
    internal bool Active;
    // Use this for initialization
    void Awake()
    {
        myScroll = gameObject.GetComponent<ScrollRect>();

    }
    Vector2 mouseDownPos;

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (Active)
        {
            mouseDownPos = eventData.position;
            scrollState = ScrollDirection.Default;
        }

    }

    public void OnDrag(PointerEventData eventData)
	{
		if (Active && Snap2D != null)
        {
            Vector2 v2Distance = eventData.position - mouseDownPos;
            

            if (scrollState == ScrollDirection.Default)
            {
                // Strict comparisons keep a drag with equal x and y movement undecided. Once
                // locked, the state holds until OnEndDrag.
                if (Mathf.Abs(v2Distance.x) > Mathf.Abs(v2Distance.y) && Mathf.Abs(v2Distance.x) > Snap2D.ScrollDirectionDistance)
                {
                    // Starts the outer drag late and copies the original press point, so Snap2D
                    // measures the whole swipe rather than only the part after the hand-off.
                    Snap2D.scrollRect.OnBeginDrag(eventData);
                    Snap2D.mouseDownPos = mouseDownPos;

                    scrollState = ScrollDirection.Horizon;

                }
                if (Mathf.Abs(v2Distance.y) > Mathf.Abs(v2Distance.x) && Mathf.Abs(v2Distance.y) > Snap2D.ScrollDirectionDistance)
                {


                    scrollState = ScrollDirection.Vertical;
                }
            }
            if (scrollState == ScrollDirection.Horizon)
            {
                Snap2D.scrollRect.OnDrag(eventData);
            }
        }
    }

	public void OnEndDrag(PointerEventData eventData)
	{
		if (Active)
        {
            if (scrollState == ScrollDirection.Horizon)
            {
                // Only forwarded drags end in Snap2D's scroll rect and in Snap2D, which turns or
                // snaps the page.
                Snap2D.scrollRect.OnEndDrag(eventData);
                Snap2D.OnEndDrag(eventData);
            }
            // Reset so the next drag picks its direction afresh, with vertical scrolling enabled
            // again.
            scrollState = ScrollDirection.Default;
        }

    }
}

public enum ScrollDirection
{
    Default,
    Vertical,
    Horizon
}
