/*
 * At start, hands the first six serialized container views the offsets 0, 3, 6, 9, 12 and 15 in
 * order, so the array needs at least six entries.
 */
using UnityEngine;

public class ClassListDialogBodyView : MonoBehaviour 
{
	[SerializeField]
	STClassMasterContainerView[] _views;

	void Start () {
		Setup();
	}

	public void Setup()
	{
		_views [0].Setup (0);
		_views [1].Setup (3);
		_views [2].Setup (6);
		_views [3].Setup (9);
		_views [4].Setup (12);
		_views [5].Setup (15);
	}
}
