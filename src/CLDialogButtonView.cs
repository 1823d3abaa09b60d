/*
 * Exposes the CLButtonView assigned in the Inspector through a read-only property.
 */
using UnityEngine;


public class CLDialogButtonView : MonoBehaviour {
	[SerializeField] private CLViews.CLButtonView _buttonView;


	public CLViews.CLButtonView buttonView {
		get
		{
			return this._buttonView;
		}
	}
}
