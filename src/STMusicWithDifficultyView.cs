/*
 * Extends the song info view with an image for the chosen difficulty. Setup fills the song fields
 * through the base class, then loads the matching sprite from Resources and shows it if an image
 * view is assigned.
 */
using UnityEngine;

/// <summary>
/// 楽曲+難易度表示ビューコンポーネント
/// </summary>
public class STMusicWithDifficultyView : STMusicInfoView {

	/// <summary>
	/// 難易度画像ビュー
	/// </summary>
	[SerializeField]
	protected CLViews.CLImageView _difficultyImage;

	/// <summary>
	/// 難易度画像ビューの取得
	/// </summary>
	/// <value>難易度画像ビュー</value>
	public CLViews.CLImageView difficultyImage {
		get {
			return this._difficultyImage;
		}
	}

	/// <summary>
	/// 楽曲マスタと挑戦する難易度を指定して、曲情報表示ビューのセットアップを行う
	/// </summary>
	/// <param name="music">楽曲マスタ</param>
	/// <param name="difficulty">挑戦する難易度</param>
	public void Setup(STMusic music, Difficulty difficulty) {
		base.Setup(music);
		if (this._difficultyImage) {
			this._difficultyImage.SetSprite(this.LoadDifficultySprite(difficulty));
		}
	}

	/// <summary>
	/// 難易度の種類を指定して、画像素材を返す
	/// </summary>
	/// <returns>難易度の画像素材</returns>
	/// <param name="difficulty">難易度の種類</param>
	protected Sprite LoadDifficultySprite(Difficulty difficulty) {
		string fileName = string.Empty;

		// Each of the four difficulties maps to a file name; any other value keeps the empty name,
		// so the load uses only the folder path.
		switch (difficulty) {
		case Difficulty.EASY:
			fileName = ResourceNameConstants.RESOURCES_SPRITE_DIFFICULTY_EASY;
			break;
		case Difficulty.NORMAL:
			fileName = ResourceNameConstants.RESOURCES_SPRITE_DIFFICULTY_NORMAL;
			break;
		case Difficulty.HARD:
			fileName = ResourceNameConstants.RESOURCES_SPRITE_DIFFICULTY_HARD;
			break;
		case Difficulty.SPECIAL:
			fileName = ResourceNameConstants.RESOURCES_SPRITE_DIFFICULTY_SPECIAL;
			break;
		}

		// Resources.Load returns null when no sprite exists at the combined path.
		return Resources.Load<Sprite>(ResourceNameConstants.RESOURCES_PATH_COMMON_SPRITES + fileName);
	}

	/// <summary>
	/// 難易度画像ビューのアクティブかどうか
	/// </summary>
	/// <param name="active">アクティブにする場合は「true」、それ以外は「false」</param>
	public void SetDifficultyImageActive(bool active)
	{
		// Goes through the property without a null check, so the image view must be assigned.
		this.difficultyImage.gameObject.SetActive (active);
	}
}
