/*
 * Builds a horizontal pager with one banner for each item. With two or more items it starts on
 * page 1 and moves forward every 7 seconds. A click reads the current page's item and, for a
 * URL_SCHEME banner, opens the news scene only when server config turns the news button on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CLViews;
using UnityEngine;

public class STSlideBannerView : MonoBehaviour
{
	private void Start()
	{
	}

	public void Setup(List<STBannerItem> bannerItems)
	{
		this._bannerItems = bannerItems;
		// A null or empty list builds nothing. A single banner is added, but it is neither moved
		// to page 1 nor scrolled.
		if (bannerItems == null || bannerItems.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < this._bannerItems.Count; i++)
		{
			GameObject child = this.InstantiateItem(this._bannerItems[i]);
			this._pager.AddChild(child);
		}
		if (this._bannerItems.Count < 2)
		{
			return;
		}
		this._pager.SetStartingPage(1);
		base.StartCoroutine(this.AutoNextPage());
	}

	private GameObject InstantiateItem(STBannerItem item)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._itemPrefab);
		STSlideBannerItemView component = gameObject.GetComponent<STSlideBannerItemView>();
		component.Setup(item);
		return gameObject;
	}

	private IEnumerator AutoNextPage()
	{
		while (true)
		{
			yield return new WaitForSeconds(7f);
			// Moving the first page to the end before NextPage rotates the pages, so the loop
			// always has a next page to show.
			this._pager.SetFirstObjectToLast();
			this._pager.NextPage();
		}
	}

	public void OnBannerClicked()
	{
		// With no pages there is nothing to read, so the click is ignored.
		if (this._pager.GetCount() == 0)
		{
			return;
		}
		Transform child = this._pager.GetChild(this._pager.GetCurrentPage());
		STSlideBannerItemView component = child.GetComponent<STSlideBannerItemView>();
		STBannerItem.CallBackType callBackType = component.GetCallBackType();
		this.OnClick(callBackType);
	}

	public void OnClick(STBannerItem.CallBackType callBackType)
	{
		// Every callback type other than URL_SCHEME is ignored.
		if (callBackType != STBannerItem.CallBackType.URL_SCHEME)
		{
			return;
		}
		if (STServerConfigManager.instance.GetBool(STServerConfigConstants.SIDEMENU_NEWS_BUTTON_VISIBLE, false))
		{
			SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveNewsScene();
		}
	}

	[SerializeField]
	private CLHorizontalPagerView _pager;

	[SerializeField]
	private CLButtonView _button;

	[SerializeField]
	private GameObject _itemPrefab;

	private List<STBannerItem> _bannerItems;
}
