/*
 * Auto-playing full-screen page carousel built on a ScrollRect. Awake sizes every page to the
 * screen and clones the pager template until there is one pager symbol per page. Each enable
 * rewinds to page 0 and starts a coroutine that pauses on each page, tweens the scroll position to
 * the next one, and opens the main menu after the last pause. The waits and tweens use unscaled
 * time, so the carousel runs even when the game's time scale is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using BralaDor.Controllers;

/// <summary>
/// Page carousel slider.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class PageCarouselSlider : MonoBehaviour
{
    public GameObject pages;
    public GameObject pager;
    public float pauseTime;
    public float transitionTime;
    public Canvas canvas;

    private const string pagerSymbolOn = "\uF192";
    private const string pagerSymbolOff = "\uF10C";
    private ScrollRect scrollScript;
    private GameObject buttonPager;
    private int pageCount;
    private int currentPage;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        scrollScript = GetComponent<ScrollRect>();
        pageCount = pages.transform.childCount;
        // The pager's first child is the template; SetPager later addresses pager symbols by child
        // index, matching the page indices.
        buttonPager = pager.transform.GetChild(0).gameObject;

        CreatePager();
        SetPageSize();
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        SetPager(0);
        scrollScript.horizontalNormalizedPosition = 0f;
        // The coroutine stops if the object is deactivated, and re-enabling restarts from page 0.
        StartCoroutine(AutoScroller());
    }

    /// <summary>
    /// Auto scroller.
    /// </summary>
    private IEnumerator AutoScroller()
    {
        // There are pageCount - 1 transitions: with 4 pages the coroutine pauses and moves three
        // times, then pauses once more before OnSliderEnded.
        for (int i = 0; i < (pageCount - 1); i++)
        {
            yield return new WaitForSecondsRealtime(pauseTime);
            yield return NextPage(transitionTime);
        }
        yield return new WaitForSecondsRealtime(pauseTime);

        OnSliderEnded();
    }

    /// <summary>
    /// Nexts the page.
    /// </summary>
    /// <param name="duration">Duration.</param>
    private IEnumerator NextPage(float duration)
    {
        SetPager(currentPage + 1);

        // Each step adds 1/(pageCount - 1) to the normalized position, so 4 pages land at 0, 1/3,
        // 2/3 and 1. With one page this is never reached, because the loop does no transitions.
        // InOutBack briefly overshoots each target.
        var tween =
            DOTween.To(() => { return scrollScript.horizontalNormalizedPosition; },
                x => scrollScript.horizontalNormalizedPosition = x,
                scrollScript.horizontalNormalizedPosition + 1f / (pageCount - 1), duration).SetEase(Ease.InOutBack)
            .SetUpdate(true);

        yield return tween.WaitForCompletion();
    }
    /// <summary>
    /// Creates the pager.
    /// </summary>
    private void CreatePager()
    {
        buttonPager.GetComponent<Text>().text = pagerSymbolOff;
        // The template plus pageCount - 1 copies gives pageCount symbols, provided the pager
        // starts with the template as its only child.
        for (int i = 0; i < (pageCount - 1); i++)
        {
            GameObject goPager = Instantiate(buttonPager);
            RectTransform rectTransform = goPager.GetComponent<RectTransform>();

            rectTransform.SetParent(buttonPager.transform.parent);
            // Scale and position are reset after reparenting so the copy matches the template's
            // local layout.
            rectTransform.localScale = Vector3.one;
            rectTransform.localPosition = Vector3.zero;

            goPager.GetComponent<Text>().text = pagerSymbolOff;
        }
    }

    /// <summary>
    /// Sets the pager.
    /// </summary>
    /// <param name="page">Page.</param>
    private void SetPager(int page)
    {
        currentPage = page;

        for (int n = 0; n < pageCount; n++)
        {
            if (currentPage == n)
            {
                pager.transform.GetChild(n).GetComponent<Text>().text = pagerSymbolOn;
            }
            else
            {
                pager.transform.GetChild(n).GetComponent<Text>().text = pagerSymbolOff;
            }
        }
    }

    /// <summary>
    /// Sets the size of the page.
    /// </summary>
    private void SetPageSize()
    {
        for (int n = 0; n < pageCount; n++)
        {
            RectTransform rectTransform = pages.transform.GetChild(n).GetComponent<RectTransform>();
            // Width and height are divided by the canvas scale factor to turn screen pixels into
            // canvas units: a screen 1080 pixels wide at scale 2 gives pages 540 units wide.
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, Screen.width / canvas.scaleFactor);
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, Screen.height / canvas.scaleFactor);
        }
    }

    /// <summary>
    /// Raises the slider end event.
    /// </summary>
    public void OnSliderEnded()
    {
        GameController.s_Instance.ShowMenu();
    }
}
