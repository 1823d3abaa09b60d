/*
 * Store detail panel for one sub-chapter. It fills the album button and cover, adds one numbered
 * row per track, marks the buy button as paid or not, and handles buy prompts. When disabled, it
 * replaces the store sample with the list scene's selected preview.
 */
using UnityEngine;

public class StoreAlbumDetailPanel : MonoBehaviour {

	/// <summary>
	/// There are only four numerals, so SetUp can number at most four tracks.
	/// </summary>
	static readonly string[] indexChar = new string[]{ "Ⅰ","Ⅱ","Ⅲ","Ⅳ"};

	[SerializeField]
	private GameObject _storeAlbumMusicButtonPrefab;

	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private StoreAlbumButton _storeAlbumButton;

	[SerializeField]
	private UILabel _composerLabel;

	[SerializeField]
	private UILabel _buyButtonLabel;

	private SubChapter _subChaper;

	public void SetUp(SubChapter data, GameObject coverImage){

		_subChaper = data;
		_storeAlbumButton.SetUp(data);
		// NGUITools.AddChild instantiates a copy of the given cover under the album button.
		NGUITools.AddChild(_storeAlbumButton.gameObject,coverImage);

		SetUpComposerLabel(string.Empty);

		if(UserPaymentModel.IsPayedWithSubChapterId(data.id)){
			// Turning off the collider stops the paid album's buy button from taking clicks.
			_buyButtonLabel.GetComponent<BoxCollider>().enabled = false;
			_buyButtonLabel.text = "UnLocked";
		}else{
			_buyButtonLabel.text = "Buy";
		}

		for(int i = 0; i < data.musicList.Count; ++i){
			GameObject pobj = NGUITools.AddChild(_grid.gameObject, _storeAlbumMusicButtonPrefab);
			pobj.GetComponent<StoreAlbumMusicButton>().SetUp(indexChar[i],data.musicList[i]);
		}

		_grid.Reposition();

	}

	public void SetUpComposerLabel(string text){
		_composerLabel.text = text;
	}

	public void SetUpMusicDifficultyButton(string diff){
		// Applies the difficulty code to the sprite and level label of every row in the grid.
		for(int i = 0; i < _grid.GetChildList().Count; ++i){
			_grid.GetChildList()[i].GetComponent<StoreAlbumMusicButton>().SetUpDifficultySprite(diff);
			_grid.GetChildList()[i].GetComponent<StoreAlbumMusicButton>().SetUpLevelLabel(diff);

		}

	}

	public void OnClickBuyButtonCallBack(){
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
		var text = string.Empty;
		if (UserPaymentModel.IsPayedWithSubChapterId (_subChaper.id)) {
			// The localized template's 〇〇 is replaced by the album name; a paid album gets a
			// notice only.
			text = Localization.Get ("LOCALAZATION_PURCASE_AAA_FINISH").Replace ("〇〇", _subChaper.name);
			AlertController.CreateConsentAlert (text);
		} else {
			// For an unpaid album, a yes/no prompt appears, and yes calls YesFunc to buy the
			// album.
			text = Localization.Get ("LOCALAZATION_PURCASE_AAA").Replace ("〇〇", _subChaper.name);
			AlertController.CreateSelectionAlert(text,()=>{
				YesFunc();
			});
		}
	}

	private void YesFunc(){
		StoreManager.s_instance.BuyItemAction(_subChaper);
	}

	/// <summary>
	/// Stops the store sample first; if the list scene manager exists and has a selected song, its
	/// 30-second preview restarts, with previewStart times 1000, so 12.5 becomes 12500.
	/// </summary>
	void OnDisable(){
        MusicPlayer.Instance.StopMusicSample();

        if (ListSceneManager.s_instance == null)
        { 
            return;
        } 

        var music = ListSceneManager.s_instance.selectMusic;
        if (music != null)
        {
            MusicPlayer.Instance.PlayMusicSample(music.filename, 30.0f, (long)(music.previewStart * 1000));
        }
	}

}
