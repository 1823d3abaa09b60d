/*
 * Each click steps the code through E, N and H and applies it to every row of the detail panel.
 */
using UnityEngine;

public class StoreAlbumMusicDifficultyButton : MonoBehaviour {

	private int index = 0;

	private string[] diffs = new string[]{ "E" ,"N" ,"H" };

	public void OnClickDifficultyButtonCallBack(){
		index++;
		// Starting from 0, the first click gives 1, "N"; then "H"; then it wraps to "E".
		index = index % diffs.Length;

		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHCHANGEDIFFICULTYBUTTON);
		StoreManager.s_instance.storeAlbumDetailPanel.SetUpMusicDifficultyButton(diffs[index]);
	}
}
