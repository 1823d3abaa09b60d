/*
 * Multi-page alert: Setup takes a PagingAlertModel whose BodyList count sets the page count, and
 * UpdateContents shows the current page's title, body, optional sprite and optional prefab copy.
 * Next and back move a 1-based page counter and toggle the buttons; finish resets the camera blur
 * and destroys the panel.
 */
using UnityEngine;

/// <summary>
/// Paging alert panel.
/// </summary>
public class PagingAlertPanel : BaseAlertPanel
{
	private TweenAlpha _tweenAlpha;
	/// <summary>
	/// 1-based; every list lookup uses the page minus one.
	/// </summary>
	private int _pageNum = 1;
	private int _currentPage = 1;

	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _bodyLabel;
	[SerializeField]
	private GameObject _bodyImageObject;
	[SerializeField]
	private UILabel _currentPageLabel;
	[SerializeField]
	private UILabel _maxPageLabel;
	[SerializeField]
	private GameObject _nextButton;
	[SerializeField]
	private GameObject _backButton;
	[SerializeField]
	private GameObject _finishButton;

	private GameObject _uppderObject;
	private PagingAlertModel _targetModel;
	private bool _withImage;

	// Use this for initialization
	void Start ()
	{
		_tweenAlpha = this.GetComponent<TweenAlpha>();
		_tweenAlpha.Play(true);

		if(GameObject.Find("UI Root/Camera") == null) return;

		Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
		gaussian.Passes = 10;
		gaussian.Downscaling = 1.5f;
	}

	public void Setup(PagingAlertModel model)
	{
		_targetModel = model;		
		// TitleList, and FileNameList when it is non-empty, are read with the same index as
		// BodyList, so they need at least as many entries.
		_pageNum = _targetModel.BodyList.Count;
		_maxPageLabel.text = _pageNum.ToString();
		_withImage = model.FileNameList.Count != 0;
		if (!_withImage)
		{
			_bodyImageObject.SetActive(false);
		}
		UpdateContents();
	}

	private void UpdateContents()
	{
		_titleLabel.text = _targetModel.TitleList[_currentPage - 1];
		_currentPageLabel.text = _currentPage.ToString();
		_bodyLabel.text = _targetModel.BodyList[_currentPage - 1];

		int _count = 0;
		// The previous page's copy is destroyed first, so at most one copy exists at a time.
		if(_uppderObject != null)
		{
			Destroy(_uppderObject);
			_uppderObject = null;
		}

		if(_targetModel.ObjectList != null){	
			foreach(var item in _targetModel.ObjectList){

				// Only the entry at page minus one is copied, for example ObjectList[1] on page 2;
				// a null entry leaves that page without a copy.
				if(_count == _currentPage-1 && item != null){
					GameObject returnObject = (GameObject)Instantiate(item);
					_uppderObject = returnObject;
					_uppderObject.name = item.name;

					_uppderObject.transform.parent = GameObject.Find("UI Root/DescriptionAlert/Main/FrameParentPanel/Body").gameObject.transform;
			
					// Scale, position and rotation are copied after reparenting, so the copy keeps
					// the template's local values under Body.
					_uppderObject.transform.localScale = _targetModel.ObjectList[_currentPage - 1].transform.localScale;
					_uppderObject.transform.localPosition = _targetModel.ObjectList[_currentPage - 1].transform.localPosition;
					_uppderObject.transform.localRotation	= _targetModel.ObjectList[_currentPage - 1].transform.localRotation;
					_uppderObject.GetComponent<UIWidget>().depth = 2;
				}					
				_count++;
			}
		}
		if(_withImage) 
		{
			// The sprite is loaded by file name from Resources/Sprites/Description, and the widget
			// is sized to its pixel rect at scale 1.
			var ts = Resources.Load<Sprite>("Sprites/Description/" + _targetModel.FileNameList[_currentPage-1]);
			_bodyImageObject.GetComponent<UI2DSprite>().sprite2D = ts;
			_bodyImageObject.GetComponent<UI2DSprite>().GetComponent<UIWidget>().width = (int)ts.rect.width;
			_bodyImageObject.GetComponent<UI2DSprite>().GetComponent<UIWidget>().height = (int)ts.rect.height;
			_bodyImageObject.gameObject.transform.localScale = new Vector3(1f, 1f);
		}
	}

	public void OnNextPage()
	{
		if(_currentPage == _pageNum) return;
		_currentPage++;
		// With 3 pages, stepping from page 2 to page 3 hides next and shows finish.
		if(_currentPage == _pageNum)
		{
			_nextButton.SetActive(false);
			_finishButton.SetActive(true);
		}
		_backButton.SetActive(true);
		UpdateContents();
	}

	public void OnBackPage()
	{
		if(_currentPage == 1) return;
		_currentPage--;
		if(_currentPage == 1)
		{
			_backButton.SetActive(false);
		}
		// Any step back leaves the last page, so finish is hidden and next is shown again.
		_finishButton.SetActive(false);
		_nextButton.SetActive(true);
		UpdateContents();
	}

	public void OnFinish()
	{
		Destroy();
	}

	private void Destroy()
	{ 
		if(GameObject.Find("UI Root/Camera") != null){
			Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
			gaussian.Passes = 0;
			gaussian.Downscaling = 1f;
		}
		Destroy(gameObject);	
	}
}
