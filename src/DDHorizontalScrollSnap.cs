/*
 * Turns a horizontal ScrollRect into a paged view that snaps to whole pages. Awake lays the
 * content's children out one camera-width apart, records the content position for each page and
 * keeps the content width. Update then eases the content toward a target position. The drag
 * handlers time each drag in frames: a short, far drag jumps one page from the page where the drag
 * began, and any other release snaps to the nearest recorded page. Page buttons, pagination
 * toggles and the OnChange event all follow the same page index.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class DDHorizontalScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private Transform _screensContainer = null;

    /// <summary>
    /// While this is set, Update counts frames into _fastSwipeCounter, so OnEndDrag can tell how
    /// long the drag took.
    /// </summary>
    private bool _fastSwipeTimer = false;
    private int _fastSwipeCounter = 0;
    /// <summary>
    /// Content localPosition recorded for each page in Awake, indexed by page number. Snap targets
    /// come only from this list.
    /// </summary>
    private List<Vector3> _positions = null;
    private ScrollRect _scroll_rect = null;

    private Vector3 _lerp_target = new Vector3();
    private bool _lerp = false;
    /// <summary>
    /// Content width, read from offsetMax.x after DistributePages has set it. CurrentScreen divides
    /// by this value.
    /// </summary>
    private int _containerSize = 0;

    [SerializeField]
    [Tooltip("이 UI 를 표시할 카메라")]
    private Camera m_camera = null;

    [SerializeField]
    [Tooltip("항목이 바뀔때 호출되는 이벤트. (optional)")]
    private UnityEvent OnChange = null;

    [Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
    public GameObject Pagination;

    [Tooltip("Button to go to the next page. (optional)")]
    public GameObject NextButton;
    
    [Tooltip("Button to go to the previous page. (optional)")]
    public GameObject PrevButton;

    private int _screens = 1;
    private int _startingScreen = 1;
    /// <summary>
    /// Page index captured at the start of a drag. The fast-swipe commands step from it rather than
    /// from the live position.
    /// </summary>
    private int _currentScreen;

    private bool fastSwipe = false; //to determine if a fast swipe was performed
    //Fast Swipe Threshold (Min Speed needed to perform such action)
    public int FastSwipeThreshold = 100;
    private int _fastSwipeTarget = 30; //how many frames does a swipe take to be considered fast
    public bool UseFastSwipe = true; //enable disable use fast swipe

    //Start Drag
    private bool _startDrag = true;
    private Vector3 _startPosition = new Vector3();

    void Awake()
    {
        _scroll_rect = gameObject.GetComponent<ScrollRect>();
        _screensContainer = _scroll_rect.content;

        // Each direct child of the content is one page.
        _screens = _screensContainer.childCount;
        // Layout must run before the positions below are sampled, because they depend on the
        // content width it sets.
        DistributePages();

        _lerp = false;

        //init positions
        _positions = new List<Vector3>();
        if (_screens > 0)
        {
            for (int i = 0; i < _screens; ++i)
            {
                // One page stands at 0 (the divisor is kept at least 1).
                _scroll_rect.horizontalNormalizedPosition = (float)i / (float)Mathf.Max(_screens - 1, 1);
                // Setting the normalized position moves the content at once, so reading
                // localPosition here records where page i sits. With 3 pages, the samples are
                // taken at 0, 0.5 and 1.
                _positions.Add(_screensContainer.localPosition);
            }
        }

        // _startingScreen counts from 1, so the default of 1 starts on the first page.
        _scroll_rect.horizontalNormalizedPosition = (float)(_startingScreen - 1) / (float)Mathf.Max(_screens - 1, 1);

        //Get container size
        _containerSize = (int)_screensContainer.gameObject.GetComponent<RectTransform>().offsetMax.x;
    }

    void Start()
    {
        ChangeBulletsInfo(CurrentScreen());

        if (NextButton)
        {
            NextButton.GetComponent<Button>().onClick.AddListener(() => NextScreen());
        }

        if (PrevButton)
        {
            PrevButton.GetComponent<Button>().onClick.AddListener(() => PreviousScreen());
        }
    }

    void Update()
    {
        if (_lerp)
        {
            // Each frame the content moves 7.5 × deltaTime of the remaining distance, which slows
            // it near the target. At 60 fps that is about 12.5% per frame.
            _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, 7.5f * Time.deltaTime);
            if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.005f)
            {
                _lerp = false;
            }

            // Within 10 units, the pagination and OnChange are refreshed every frame until easing
            // stops. Listeners may therefore be called several times for one snap.
            if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 10)
            {
                ChangeBulletsInfo(CurrentScreen());
            }
        }

        if (_fastSwipeTimer)
        {
            // Counts frames, not seconds, so the fast-swipe limit depends on frame rate.
            _fastSwipeCounter++;
        }
    }

    //find closest registered page from a given position
    private Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        Vector3 closest = Vector3.zero;
        float distance = Mathf.Infinity;
        foreach (Vector3 position in _positions)
        {
            if (Vector3.Distance(start, position) < distance)
            {
                distance = Vector3.Distance(start, position);
                closest = position;
            }
        }
        return closest;
    }

    public int CurrentScreen()
    {
        //Bounds check
        float absPoz = System.Math.Abs(_screensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x);
        // Clamping keeps the index below _screens. At the full width, the ratio would otherwise
        // reach exactly _screens.
        absPoz = Mathf.Clamp(absPoz, 1, _containerSize - 1);

        // One page has no width to scroll: it is page 0.
        float calc = _containerSize > 0 ? (absPoz / _containerSize) * _screens : 0;
        // Example: with a width of 1776, 3 pages and offsetMin.x of -900, 900 / 1776 × 3 ≈ 1.52,
        // which truncates to page 1.
        return (int)calc;
    }

    private void ChangeBulletsInfo(int currentScreen)
    {
        if (Pagination)
        {
            for (int i = 0; i < Pagination.transform.childCount; i++)
            {
                // Only toggle i for the given page is turned on. The pagination children must be
                // in page order and each must carry a Toggle.
                Pagination.transform.GetChild(i).GetComponent<Toggle>().isOn = currentScreen == i;
            }
        }

        //If available invoke OnChange event
        if (OnChange != null)
        {
            OnChange.Invoke();
        }
    }

    private void DistributePages()
    {
        // One page width in UI units: the camera's orthographic size scaled by the screen aspect
        // ratio, times the canvas scaler's pixels per unit. For example, size 5 on 1280×720 with
        // 100 pixels per unit gives 5 × 1280 / 720 × 100 ≈ 888.
        float itemPosX = (m_camera.orthographicSize * Screen.width) / Screen.height * GetComponentInParent<CanvasScaler>().referencePixelsPerUnit;
        int baseItemPos = (int)itemPosX;
        int pageSize = (int)itemPosX;
        int maxWidth = 0;
        int itemPos = 0;
        for (int i = 0; i < _screensContainer.transform.childCount; ++i)
        {
            RectTransform child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
            itemPos = baseItemPos + i * pageSize;
            // Pages are placed one width apart, starting at one width. With 888 and 3 children,
            // they land at 888, 1776 and 2664.
            child.anchoredPosition = new Vector2(itemPos, 0);
        }

        // Width is the last page position minus one page width: 2664 − 888 = 1776 in that example.
        // With no children, it is minus one page width.
        maxWidth = itemPos + baseItemPos * -1;

        _screensContainer.GetComponent<RectTransform>().offsetMax = new Vector2(maxWidth, 0);
    }

    //Listener for finger beginning to drag the ScrollRect
    public void OnBeginDrag(PointerEventData eventData)
    {
        _startPosition = _screensContainer.localPosition; //start position of scroll container
        _fastSwipeCounter = 0; //reset fast swipe counter
        _fastSwipeTimer = true; //start fast swipe timer

        //Calculate the current screen begining of the drag
        _currentScreen = CurrentScreen();
    }

    //Listener for finger stopping dragging
    public void OnEndDrag(PointerEventData eventData)
    {
        //Flag for beginning drag
        _startDrag = true;

        if (_scroll_rect.horizontal)
        {
            if (UseFastSwipe) //if Fast Swipe is enabled
            {
                //reset control variables
                fastSwipe = false;
                _fastSwipeTimer = false;
                // A fast swipe needs both conditions: at most _fastSwipeTarget frames since the
                // drag began, and horizontal travel above FastSwipeThreshold. A release at x =
                // -150 after 20 frames from x = 0 qualifies, since 150 > 100.
                if (_fastSwipeCounter <= _fastSwipeTarget) //if time since start of swipe is less than set frames
                {
                    //if the swipe was longer than the minimum limit
                    if (Math.Abs(_startPosition.x - _screensContainer.localPosition.x) > FastSwipeThreshold)
                    {
                        fastSwipe = true;
                    }
                }
                //if fast swipe
                if (fastSwipe)
                {
                    // If the content moved left (start x is larger than current x), the view goes
                    // to the next page. In the example, 0 − (−150) > 0.
                    if (_startPosition.x - _screensContainer.localPosition.x > 0)
                    {
                        NextScreenCommand();
                    }
                    else
                    {
                        PrevScreenCommand();
                    }
                }
                else
                {
                    _lerp = true;
                    // Without a fast swipe, the view eases to whichever recorded page position
                    // lies nearest the release point.
                    _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
                }
            }
            else //otherwise if no fast swipe is enabled
            {
                _lerp = true;
                _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Any drag cancels easing, so the content follows the finger.
        _lerp = false;

        // The first OnDrag after each release reruns the begin-drag capture, so the start position
        // and frame count are taken from this frame.
        if (_startDrag == true)
        {
            OnBeginDrag(eventData);
            _startDrag = false;
        }
    }

    public void NextScreen()
    {
        // Uses the live position. The pagination moves to the target page at once, without waiting
        // for the snap.
        if (CurrentScreen() < _screens - 1)
        {
            _lerp = true;
            _lerp_target = _positions[CurrentScreen() + 1];
            ChangeBulletsInfo(CurrentScreen() + 1);
        }
    }

    public void PreviousScreen()
    {
        if (CurrentScreen() > 0)
        {
            _lerp = true;
            _lerp_target = _positions[CurrentScreen() - 1];
            ChangeBulletsInfo(CurrentScreen() - 1);
        }
    }

    void NextScreenCommand()
    {
        // Steps from the page captured at drag start. On the first or last page nothing is set, so
        // no snap starts.
        if (_currentScreen < _screens - 1)
        {
            _lerp = true;
            _lerp_target = _positions[_currentScreen + 1];
            ChangeBulletsInfo(_currentScreen + 1);
        }
    }

    void PrevScreenCommand()
    {
        if (_currentScreen > 0)
        {
            _lerp = true;
            _lerp_target = _positions[_currentScreen - 1];
            ChangeBulletsInfo(_currentScreen - 1);
        }
    }
}
