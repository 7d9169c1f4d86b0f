/*
 * Turns a ScrollRect whose content uses a GridLayoutGroup into a horizontal pager. Each active
 * child of the content is a page, and Init builds the page list and one pagination indicator per
 * page, and links any VerticalScrollRect pages back to this component. Setting currentPage raises
 * onPageChanged, updates the indicators and moves the content to that page. A drag longer than
 * SnapChangeDistance turns the page, and a shorter one snaps back. TransformExtension supplies the
 * child helpers, which count only children whose own activeSelf flag is set.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(ScrollRect))]
public class Snap2DScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler  
{
    public delegate void OnPageChanged(int page);
    List<Transform> Pages = new List<Transform>();
    List<PaginationScript> Paginations = new List<PaginationScript>();
    public bool viewFirst;
    public Transform PaginationContainer;
    public PaginationScript PaginationPrefab;
    /// <summary>
    /// Page to open on the next Init. Init consumes it and resets it to -1, after which later Inits
    /// keep the current page. Because it is static, other code can set it before the pager is
    /// built.
    /// </summary>
    public static int LevelPageShow = 0;
    /// <summary>
    /// Minimum horizontal drag, in screen pixels, that turns a page in OnEndDrag.
    /// </summary>
    public float SnapChangeDistance = 50;
    /// <summary>
    /// Read by VerticalScrollRect as how far a drag must move before its direction is locked.
    /// </summary>
    public float ScrollDirectionDistance = 10;


    public event OnPageChanged onPageChanged;
    public int _currentPage = 0;
    public int currentPage
    {
        get
        {
           
            return _currentPage;
        }
        set
        {
            // An out-of-range value leaves the page and the event untouched, but the indicator
            // loop and MoveToPage still run, so the content snaps back to the current page. The
            // event fires before the field changes, so handlers that read currentPage still see
            // the old page.
            if (value >= 0 && value < scrollRect.content.ChildCountActive())
            {     
                if (onPageChanged != null) onPageChanged(value);
                _currentPage = value;
            }
            for ( int i =0 ; i < Paginations.Count; i++)
            {
                Paginations[i].IsIndicator = i == currentPage; 
                
            }
            MoveToPage(currentPage, true);
           
        }
    }
    /// <summary>
    /// Internal so VerticalScrollRect can forward drag events to it.
    /// </summary>
    internal ScrollRect scrollRect;
    void Start()
    {
        if (scrollRect == null) scrollRect = GetComponent<ScrollRect>();
        // Without viewFirst the pager stays empty until Init or Clear(false) runs.
        if (viewFirst)
        {
            Init();
        }
        
    }


    /// <summary>
    /// Deleting empties the lists; otherwise Init rebuilds them. Destroy is deferred to the end
    /// of the frame, so deleted children still count until then.
    /// </summary>
    public void Clear(bool deleteChildren= false)
    {
        if (scrollRect == null) scrollRect = GetComponent<ScrollRect>();
        if (deleteChildren){
            scrollRect.content.DeleteAllChildren();
            PaginationContainer.DeleteAllChildren();
            Paginations.Clear();
            Pages.Clear();
        }
        else
        {
            Init();
        }


    }
   
    /// <summary>
    /// Keyboard shortcuts: D rebuilds the pager, and A and S step back and forward one page.
    /// </summary>
    void Update()
    {
        
       
        if (Input.GetKeyDown(KeyCode.D))
        {
            Init();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            currentPage -= 1;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            currentPage += 1;
        }
    }
    public void Init()
    {
       
        PaginationContainer.DeleteAllChildren();
        Paginations.Clear();
        Pages.Clear();
        
        if (scrollRect == null) scrollRect = GetComponent<ScrollRect>();
        var pageCount = scrollRect.content.ChildCountActive();
        // Both branches collect the same pages and indicators. They differ only in hiding the
        // indicator row and turning off the pages' VerticalScrollRect hand-off when there is one
        // page or none.
        bool isVisible = pageCount > 1;
        if (isVisible)
        {
            PaginationContainer.gameObject.SetActive(true);
            for (int i = 0; i < scrollRect.content.ChildCountActive(); i++)
            {
                Pages.Add(scrollRect.content.GetActiveChild(i));
                if (Pages[i].GetComponent<VerticalScrollRect>() != null)
                {
                    Pages[i].GetComponent<VerticalScrollRect>().Snap2D = this;
                    Pages[i].GetComponent<VerticalScrollRect>().Active = true;
                }
                PaginationScript script = Instantiate(PaginationPrefab);
                script.transform.SetParent(PaginationContainer, false);
                Paginations.Add(script);

            }
        }
        else
        {
            PaginationContainer.gameObject.SetActive(false);
            for (int i = 0; i < scrollRect.content.ChildCountActive(); i++)
            {
                Pages.Add(scrollRect.content.GetActiveChild(i));
                if (Pages[i].GetComponent<VerticalScrollRect>() != null)
                {
                    Pages[i].GetComponent<VerticalScrollRect>().Snap2D = this;
                    Pages[i].GetComponent<VerticalScrollRect>().Active = false;
                }
                PaginationScript script = Instantiate(PaginationPrefab);
                script.transform.SetParent(PaginationContainer, false);
                Paginations.Add(script);

            }
        }
        if (LevelPageShow >= 0)
        {
            currentPage = LevelPageShow;
            LevelPageShow = -1;
        }
        else
        {
            // Self-assignment reruns the setter, refreshing the indicators and position for the
            // rebuilt pages.
            currentPage = currentPage;
        }
    }

    /// <summary>
    /// Needs a GridLayoutGroup on the content; an out-of-range index does nothing.
    /// </summary>
    public void MoveToPage(int index, bool tween = true)
    {
        var layout = scrollRect.content.GetComponent<GridLayoutGroup>();

        if (index >= 0 && index < scrollRect.content.ChildCountActive())
        {

            

            // Stops any running tween so a new page request doesn't compete with the previous one.
            scrollRect.content.transform.DOKill();
            Vector3 newLocalPosition = scrollRect.content.transform.localPosition;

            // The page's cell centre measured from the content's left edge, negated. For example,
            // with padding 10, spacing 20 and cell width 300, index 2 gives -(10 + 40 + 750) =
            // -800.
            newLocalPosition.x = -(layout.padding.left + index * layout.spacing.x + (index + 0.5f) * layout.cellSize.x);

           
          
            // Tweens only while the object is active in the hierarchy; otherwise the position is
            // set at once.
            if (tween && gameObject.activeInHierarchy)
            {
                // Duration scales at 0.35 s per cell width: moving 600 px with 300 px cells takes
                // 0.7 s.
                float newDuration = Mathf.Abs(newLocalPosition.x- scrollRect.content.transform.localPosition.x) / layout.cellSize.x * 0.35f;

                // The true argument makes DOTween snap the position to whole values.
                scrollRect.content.transform.DOLocalMove(newLocalPosition, newDuration, true).SetEase(Ease.Linear);
            }
            else
            {
                
                scrollRect.content.transform.localPosition = newLocalPosition;
            }

        }

    }
  
    
	public void OnBeginDrag(PointerEventData eventData)
	{
        mouseDownPos = eventData.position;
    }
    /// <summary>
    /// Screen position where the drag began. VerticalScrollRect overwrites it when it hands a drag
    /// over.
    /// </summary>
    internal Vector2 mouseDownPos;
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        // A negative distance means the pointer moved left, which advances a page. For example,
        // pressed at x 400 and released at 330 gives -70, which exceeds 50, so currentPage rises
        // by one.
        float distance = eventData.position.x - mouseDownPos.x;
        if (Mathf.Abs(distance) > SnapChangeDistance)
        {
            if (distance < 0)
            {
                currentPage += 1;
               

            }
            else
            {
                currentPage -= 1;
              

            }
        }
        else
        {
            MoveToPage(currentPage);
        }
    }
}
public static class TransformExtension
{
    public static Transform DeleteAllChildren(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        return transform;
    }

    public static int ChildCountActive(this Transform t)
    {
        int count = 0;
        foreach (Transform tr in t)
        {
            if (tr.gameObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// Returns the i-th child with activeSelf set, counted in sibling order, or null when there are
    /// fewer. Each call rescans from the first child.
    /// </summary>
    public static Transform GetActiveChild(this Transform t, int i)
    {
        int count = 0;
        foreach (Transform tr in t)
        {
            if (tr.gameObject.activeSelf)
            {
                if (count == i)
                    return tr;
                count++;
            }
        }
        return null;
    }

}
