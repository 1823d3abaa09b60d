/*
 * Fills the song info panel with the song name, the author name from the author master, "Level n"
 * from the chosen score, and "Length" followed by the song's length.
 */
using CLViews;
using UnityEngine;

public class STMusicDataContainerView : MonoBehaviour
{
	private void Start()
	{
	}

	public void Setup(STMusic musicData, STScore scoreData)
	{
		this._musicNameText.SetText(musicData.name);
		this._autorNameText.SetText(STModelManager<STAuthorMaster>.instance.GetAuthorNameById(musicData.author));
		this._levelText.SetText("Level " + scoreData.level.ToString());
		this._lengthText.SetText("Length " + musicData.GetMusicLength().ToString());
	}

	[SerializeField]
	private CLTextView _musicNameText;

	[SerializeField]
	private CLTextView _autorNameText;

	[SerializeField]
	private CLImageView _difficultyImage;

	[SerializeField]
	private CLTextView _levelText;

	[SerializeField]
	private CLTextView _lengthText;
}
