/*
 * Closes the enclosing panel by playing its alpha tween in reverse, and its position tween forward
 * if there is one. When the alpha tween finishes, the movie collider is re-enabled and the panel
 * stack is popped.
 */
using UnityEngine;

public class RestoreBackButton : MonoBehaviour 
{
	public void OnClickBackupCloseButtonCallBack()
	{
		OnClickCloseButtonCallBack();
	}

	public void OnClickCloseButtonCallBack()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);

		UIPanel panel = UIPanel.Find(transform);
		TweenAlpha TweenAlpha = UIPanel.Find(transform).GetComponent<TweenAlpha>();
		// Set replaces any earlier finish handler, so repeated closes don't stack callbacks.
		EventDelegate.Set(TweenAlpha.onFinished, OnFinishedTween);
		TweenAlpha.Play(false);

		TweenPosition TweenPosition = UIPanel.Find(transform).GetComponent<TweenPosition>();
		if(TweenPosition != null)
		{
			TweenPosition.Play(true);
		}
	}

	private void OnFinishedTween()
	{
		StartSceneManager.s_instanse.SetMovieCollider(true);
		UIPanel panel = UIPanel.Find(transform);
		StartSceneManager.s_instanse.panelManager.Pop(true);
	}
}
