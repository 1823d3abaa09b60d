/*
 * Store list entry for one sub-chapter: shows its name, hides the lock sprite when it has been
 * paid for, and passes clicks, together with its cover image, to StoreManager.
 */
using UnityEngine;

public class StoreAlbumButton : MonoBehaviour {

	[SerializeField]
	private UISprite _albumLockSprite;

	[SerializeField]
	private UILabel _albumNameLabel;

	private SubChapter _subChapter;

	private GameObject _coverImage;
	/// <summary>
	/// Write-only, and null until the list assigns the spawned cover.
	/// </summary>
	public GameObject SetCoverImage{set{ _coverImage = value; }}

	public void SetUp(SubChapter data){
		_subChapter = data;

		if(UserPaymentModel.IsPayedWithSubChapterId(data.id)){
			_albumLockSprite.gameObject.SetActive(false);
		}
		_albumNameLabel.text = data.name;
	}

	public void OnClickAlbumButtonCallBack(){
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		StoreManager.s_instance.OnClickAlbumButtonCallBack(_subChapter,_coverImage);
	}
}
