/*
 * Builds a horizontally paged dialog body with one page per sprite and message pair. It keeps the
 * prev and next buttons, the page counter text and two events in step with the current page. Setup
 * instantiates the page prefab for each pair under the pager content, then runs OnPageChanged on
 * the pager's current page so the controls start in the right state. The last-page event fires at
 * most once per instance, because its flag is only ever set to true.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;
using UnityEngine.Events;

public class STSpritePagerDialogBodyView : MonoBehaviour
{
    [SerializeField] private CLContainerView _pagerContent = null;
    [SerializeField] private GameObject _spritePagePrefabs = null;
    [SerializeField] private CLHorizontalPagerView _pager = null;
    [SerializeField] private CLButtonView _nextButton = null;
    [SerializeField] private CLButtonView _prevButton = null;
    [SerializeField] private CLTextView _pageText = null;
    [SerializeField] private OnPageChanged _onPageChanged = new OnPageChanged();
    [SerializeField] private OnReachLastPage _onReachLastPage = new OnReachLastPage();
    private bool _reachLastPage = false;
    private int _pageCount = 0;


    public bool reachLastPage
    {
        get
        {
            return _reachLastPage;
        }
    }

    public int pageCount
    {
        get
        {
            return _pageCount;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// messages must have at least as many entries as sprites, since each index is read from both
    /// arrays.
    /// </summary>
    public void Setup(Sprite[] sprites, string[] messages)
    {
        _pageCount = sprites.Length;

        for (int i = 0; i < sprites.Length; i++)
        {
            GameObject page = InstantiatePage(sprites[i], messages[i]);
            // Passing false keeps the prefab's local layout under the content container.
            page.transform.SetParent(_pagerContent.transform, false);
        }

        if (sprites.Length == 0)
        {
            if (_pageText)
            {
                _pageText.gameObject.SetActive(false);
            }
        }

        // With a single page, this first call already counts as the last page, so it hides both
        // buttons and fires the last-page event.
        OnPageChanged(_pager.GetCurrentPage());
    }

    private GameObject InstantiatePage(Sprite sprite, string message)
    {
        // Each page comes from the prefab, which must carry an STSpritePagerDialogPageView
        // component.
        GameObject obj = Instantiate(_spritePagePrefabs);
        STSpritePagerDialogPageView view = obj.GetComponent<STSpritePagerDialogPageView>();
        view.Setup(sprite, message);
        return obj;
    }

    public void AddOnPageChangedListener(UnityAction<int> listener)
    {
        _onPageChanged.AddListener(listener);
    }

    public void RemoveOnPageChangedListener(UnityAction<int> listener)
    {
        _onPageChanged.RemoveListener(listener);
    }

    public void ClearOnPageChangedListener()
    {
        _onPageChanged.RemoveAllListeners();
    }

    public void AddOnReachLastPageListener(UnityAction listener)
    {
        _onReachLastPage.AddListener(listener);
    }

    public void RemoveOnReachLastPageListener(UnityAction listener)
    {
        _onReachLastPage.RemoveListener(listener);
    }

    public void ClearOnReachLastPageListener()
    {
        _onReachLastPage.RemoveAllListeners();
    }

    public void OnPageChanged(int page)
    {
        if (page == 0)
        {
            _prevButton.gameObject.SetActive(false);
        }
        else
        {
            _prevButton.gameObject.SetActive(true);
        }

        if (page == _pager.GetCount() - 1)
        {
            if (!_reachLastPage)
            {
                _reachLastPage = true;
                _onReachLastPage.Invoke();
            }
            _nextButton.gameObject.SetActive(false);
        }
        else
        {
            _nextButton.gameObject.SetActive(true);
        }

        if (_pageText)
        {
            // Shows the page number starting from one, so index 2 of 5 pages reads "3 / 5".
            _pageText.SetText((page + 1).ToString() + " / " + _pager.GetCount());
        }

        _onPageChanged.Invoke(page);
    }

    public int GetCurrentPage()
    {
        return _pager.GetCurrentPage();
    }

    public void GoNext()
    {
        _pager.SetCurrentPage(_pager.GetCurrentPage() + 1);
    }

    public void GoPrev()
    {
        _pager.SetCurrentPage(_pager.GetCurrentPage() - 1);
    }
}
