/*
 * Closes the panel that holds this button. It plays the back sound, calls OnScreenCollider,
 * reverses the panel's alpha tween and plays any position tween forward; when the fade ends it
 * calls OffScreenCollider and pops the panel.
 */
using UnityEngine;

public class ClosePanelButton : MonoBehaviour {
	
	public void OnClickCloseButtonCallBack(){

        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
        ListSceneManager.s_instance.OnScreenCollider();
        var panel = UIPanel.Find (transform);
		
		TweenAlpha tAlfa = UIPanel.Find(transform).GetComponent<TweenAlpha>();
		// Added as one-shot, so repeated closes do not stack callbacks.
		EventDelegate.Add(tAlfa.onFinished, () => OnFinishedTween(), true);
		tAlfa.Play(false);
		
		TweenPosition tPosition = UIPanel.Find(transform).GetComponent<TweenPosition>();
		if(tPosition != null) tPosition.Play(true);
		
	}
	
	void OnFinishedTween(){
        var panel = UIPanel.Find(transform);
        ListSceneManager.s_instance.OffScreenCollider();
        ListSceneManager.s_instance.panelManager.Pop (true);
	}
}
