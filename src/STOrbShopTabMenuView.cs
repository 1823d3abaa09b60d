/*
 * Fills the orb tab with one item view for each orb bundle in the shop master and keeps each
 * view's purchase button in a list. PurchaseItem disables every listed button and marks it
 * just-once before it passes the product id to the base class. TurnOnPurchaseButtons undoes both
 * settings, and nothing in this class calls it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CLViews;
using GameDataConstants;

public class STOrbShopTabMenuView : STSuperShopTabMenuView
{
	[SerializeField]
	GameObject _orbShopItemPrefab;

	/// <summary>
	/// Entries are only ever added, so each Setup call appends another set of buttons to those
	/// already held.
	/// </summary>
	List<CLButtonView> _purchaseButtonList = new List<CLButtonView>();

	void Start()
	{
	}

	public void Setup()
	{
		STShopMaster shopMaster = STModelManager<STShopMaster>.instance;

		List<STOrbShop> orbShopList = shopMaster.orbShopDataMap.Values.ToList();

		foreach (STOrbShop orbShop in orbShopList)
		{
			GameObject shopItemObj = Instantiate(_orbShopItemPrefab) as GameObject;
			shopItemObj.GetComponent<STOrbShopItemView>().SetupView(orbShop);
			shopItemObj.GetComponent<STOrbShopItemView>().SetParent(this);
			_purchaseButtonList.Add(shopItemObj.GetComponent<STOrbShopItemView>().purchaseButton);
			shopItemObj.transform.SetParent(_parentObject.transform, false);
		}

		Debug.Log ("check _purchaseButtonList count " + _purchaseButtonList.Count);
	}

	/**
	 * function TurnOffPurchaseButtons
	 * ボタンをオフにして一回だけ反応するように設定する
	 */
	public void TurnOffPurchaseButtons()
	{
		foreach (CLButtonView purchaseButton in _purchaseButtonList)
		{
			purchaseButton.SetJustOnce(true);
			purchaseButton.SetButtonActive(false);

			Debug.Log ("---- check justOnce " + purchaseButton.IsJustOnce());
		}
	}

	public void TurnOnPurchaseButtons()
	{
		foreach (CLButtonView purchaseButton in _purchaseButtonList)
		{
			purchaseButton.SetJustOnce(false);
			purchaseButton.SetButtonActive(true);

			Debug.Log ("-*-* check justOnce " + purchaseButton.IsJustOnce());
		}
	}

	public override void PurchaseItem(string productId)
	{
		TurnOffPurchaseButtons();
		base.PurchaseItem(productId);
	}
}
