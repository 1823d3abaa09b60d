/*
 * Shared open behaviour for panel buttons: it plays the click sound, switches on
 * ListSceneManager's screen collider, adds _viewPrefab as a child of the scene object named "UI
 * Root", and pushes the new view onto the panel manager. An object named "UI Root" must exist.
 */
using UnityEngine;

public class OpenPanelButton : MonoBehaviour
{
	[SerializeField]GameObject _viewPrefab;

	protected void OnClickOpenButtonCallBack(){
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);

		ListSceneManager.s_instance.OnScreenCollider();

		var view = NGUITools.AddChild(GameObject.Find ("UI Root"), _viewPrefab);
		ListSceneManager.s_instance.panelManager.Push(view);
	}
}
