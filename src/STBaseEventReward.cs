/*
 * Base for event rewards that collects entries of item kind plus item ID in the order RegisterItem
 * adds them. The list getter returns the same list instance, so changes made by callers show up
 * here.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * イベント報酬の基底クラス
 */
public class STBaseEventReward
{
	public class RewardItem
	{
		private STItemKind _itemKind;
		private int _itemId;

		public RewardItem(STItemKind itemKind, int itemId)
		{
			_itemKind = itemKind;
			_itemId = itemId;
		}

		public STItemKind itemKind
		{
			get { return _itemKind; }
		}

		public int itemId
		{
			get { return _itemId; }
		}
	}

	private List<RewardItem> _rewardItemList = new List<RewardItem>();
	
	public List<RewardItem> rewardItemList
	{
		get { return _rewardItemList; }
	}

	public void RegisterItem(STItemKind itemKind, int itemId)
	{
		RewardItem rewardItem = new RewardItem(itemKind, itemId);
		_rewardItemList.Add(rewardItem);
	}
}
