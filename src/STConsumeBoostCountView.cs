/*
 * Shows how many boost items will be used as "×n" and hides the whole object when the count is
 * zero or less.
 */
using CLViews;
using UnityEngine;

public class STConsumeBoostCountView : MonoBehaviour
{
	public void SetConsumeCount(int count)
	{
		if (count <= 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		this._consumeCountLabel.SetText("×" + count.ToString());
	}

	[SerializeField]
	private CLTextView _consumeCountLabel;
}
