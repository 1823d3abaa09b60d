/*
 * Cycles the list type with a set of labels. The label for the active type is shown selected, the
 * next one in the array (wrapping to the start) is shown waiting, and any others are hidden. A
 * click applies the waiting label's type to DataManager, advances the labels and calls the scene
 * manager's list fade-out.
 */
using System;
using UnityEngine;

public class ChangeListTypeButton : MonoBehaviour
{

	/// <summary>
	/// このスクリプトにアタッチされているオブジェクトのステータスを予め飛ばしておき次の待機ステータスに処理を移す
	/// </summary>

	static DataManager.ListType beforeListType;
	/// <summary>
	/// Starts as "N" and is static, so it is shared by every instance. It holds the last non-"SP"
	/// difficulty, so going to Another and back to Normal restores it, e.g. "H" → "SP" → "H".
	/// </summary>
	static string beforeDifficultyType = "N";
	/// <summary>
	/// The label a click will switch to; SetWaitListTypeLabel must set it before ChangeListState
	/// runs.
	/// </summary>
	ListMainListTypeLabel _waitListTypeLabel;
	public ListMainListTypeLabel[] listMainListTypeLabels = new ListMainListTypeLabel[2];
	void Start ()
	{
		SetUp (DataManager.listType, 1.9f);
	}
	
	public void SetUp (DataManager.ListType listType, float delay)
	{
		SetWaitListTypeLabel (listType);
		ChangeListState (delay);
	}

	public void SetWaitListTypeLabel (DataManager.ListType listType)
	{
		// If no label has this type, the previous value stays.
		for (int i = 0; i < listMainListTypeLabels.Length; i++) {
			if (listType == listMainListTypeLabels [i].listType) {
				_waitListTypeLabel = listMainListTypeLabels [i];
				break;
			}
		}
	}

	public void OnClickChangeListButtonCallBack ()
	{
		ChangeListType (_waitListTypeLabel.listType);
		ChangeListState ();
		ListSceneManager.s_instance.CallChangeListAnimationFadeOut ();
	}

	public void ChangeListState (float delay = 0)
	{
		//今選択されているリストの取得
		_waitListTypeLabel.SelectState (delay);

		//選択中のリストのインデックス
		int nowSelectLabelIndex = Array.IndexOf (listMainListTypeLabels, _waitListTypeLabel);

		//次の選択リストのインデックス
		int nextSelectLabelIndex = NGUIMath.RepeatIndex (nowSelectLabelIndex + 1, listMainListTypeLabels.Length);
		// RepeatIndex wraps, so with two labels index 1 is followed by 0.
		_waitListTypeLabel = listMainListTypeLabels [nextSelectLabelIndex];
		_waitListTypeLabel.WaitState (delay);

		// With two labels both indices are skipped; UnSelectState runs only when more labels are
		// assigned.
		for (int i = 0; i < listMainListTypeLabels.Length; i++) {
			//現在選択中のものと次に選択するものの場合は処理の対象外にする
			if (i == nowSelectLabelIndex || i == nextSelectLabelIndex) {
				continue;
			}

			listMainListTypeLabels [i].UnSelectState ();
		}
	}

	public void ChangeListType (DataManager.ListType listType)
	{
		DataManager.listType = listType;
		switch (DataManager.listType) {
		case DataManager.ListType.Normal:
			DataManager.difficultyType = beforeDifficultyType;
			break;
		// Only the first switch away from a non-"SP" difficulty saves it, so entering Another
		// twice keeps the earlier value.
		case DataManager.ListType.Another:
				//difficultyTypeが"SP"(特殊難易度)だった場合は変えない
			if (DataManager.difficultyType != "SP") {
				beforeDifficultyType = DataManager.difficultyType;
			}
			DataManager.difficultyType = "SP";
			break;
		//他とは違いイベント限定曲はないため、difficultyTypeに何も行わない
		case DataManager.ListType.Event:
			break;
		default:
			throw new ArgumentOutOfRangeException ();
		}
	}



}
