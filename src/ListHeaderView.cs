/*
 * SetUp writes the composer name, looked up by the track's author id, into the label. The fade
 * calls go to the required ListHeaderAnimatorViewSpecial.
 */
using UnityEngine;

/// <summary>
/// リストのコンポーザー(表記の上ならコレでもよい)などを担当する
/// </summary>
[RequireComponent (typeof(ListHeaderAnimatorViewSpecial))]
public class ListHeaderView : MonoBehaviour
{
	
	[SerializeField]
	UILabel _composerLabel;

    [SerializeField]
	ListHeaderAnimatorViewSpecial _headerAnimatorView;

	public void SetUp (Music data)
	{
		_composerLabel.text = Author.GetDataWithId (data.author).name;
	}

	public void FadeOutHeaderView ()
	{
		_headerAnimatorView.FadeoutHeaderView ();
	}
	
	public void FadeInHeaderView ()
	{
		_headerAnimatorView.FadeinHeaderView ();
	}
}
