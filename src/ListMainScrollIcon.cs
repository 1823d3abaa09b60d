/*
 * One track row in the scroll list. SetUp stores the track, writes its name, caches the collider
 * and the name label's TweenPosition, and starts the row unselected; it must run before the select
 * calls, which use those references. Only the selected row keeps its collider enabled, so only
 * that row can be clicked.
 */
using UnityEngine;

public class ListMainScrollIcon : MonoBehaviour
{

	[SerializeField]
	protected UILabel _musicNameLabel;

	protected BoxCollider _collider;
	
	protected TweenPosition _tweenLanelPos;

	protected Music _selectMusic;
	
	[SerializeField]
	protected int _selectFontSize = 40;
	[SerializeField]
	protected int _unSelectFontSize = 25;
	
	[SerializeField]
	protected int _selectSpacing = -18;
	[SerializeField]
	protected int _unSelectSpacing = -30;
	
	/// <summary>
	/// White at half alpha for rows that are not selected.
	/// </summary>
	protected Color _unSelectColor = new Color (1, 1, 1, 0.5f);

	public Music selectMusic {
		get { return _selectMusic; }
        set { _selectMusic = value; }
	}

    public void SetUp (Music data)
	{
		_selectMusic = data;

		_musicNameLabel.text = data.name;


		_collider   = GetComponent<BoxCollider> ();
		_tweenLanelPos   = _musicNameLabel.GetComponent<TweenPosition> ();
		
		
		UnSelectListMainScrollIcon ();
	}

	public void SelectkListMainScrollIcon ()
	{

		_collider.enabled          = true;
		_musicNameLabel.fontSize   = _selectFontSize;
		_musicNameLabel.spacingX   = _selectSpacing;
		_musicNameLabel.color      = Color.white;
		_tweenLanelPos.enabled     = true;
	}
	
	public void UnSelectListMainScrollIcon ()
	{
		_collider.enabled = false;
		_musicNameLabel.fontSize   = _unSelectFontSize;
		_musicNameLabel.spacingX   = _unSelectSpacing;
		_musicNameLabel.color      = _unSelectColor;
		_tweenLanelPos.enabled     = false;
	}

 
	public void OnClickListMainScrollIconCallBack ()
	{
        // Creates play data when none exists, so the flag can be cleared before control passes to
        // the scene manager.
        if (DataManager.GetInstance().playData == null)
        {
            DataManager.GetInstance().playData = new PlayData();
        }
        DataManager.GetInstance().playData.isDailyChallenge = false;
        ListSceneManager.s_instance.OnClickListMainScrollIconCallBack ();
	}
}
