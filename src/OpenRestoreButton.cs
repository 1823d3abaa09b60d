/*
 * Opens the restore view: disables the movie's tap collider, plays a button sound, adds the prefab
 * under UI Root and pushes it onto the panel stack.
 */
using UnityEngine;

public class OpenRestoreButton : MonoBehaviour 
{
	[SerializeField]
	private GameObject _viewPrefab;

	public void OnClickOpenRestoreButton()
	{
		StartSceneManager.s_instanse.SetMovieCollider(false);
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        GameObject gameObject = NGUITools.AddChild(GameObject.Find("UI Root"), _viewPrefab);
		StartSceneManager.s_instanse.panelManager.Push(gameObject);
	}
}
