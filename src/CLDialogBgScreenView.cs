/*
 * Dialog background. Show activates the object, then passes its Animator and the hash of "show" to
 * the inherited PlayAnimation. Hide does the same with "hide" and leaves the object active.
 */
using UnityEngine;

public class CLDialogBgScreenView : CLViews.CLUIComponentView{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(){

		this.gameObject.SetActive(true);

		int showHash = Animator.StringToHash ("show");
		Animator showAnimator = this.gameObject.GetComponent<Animator>();
		
		PlayAnimation(showAnimator,showHash);
		
	}
	
	public void Hide(){
		
		int hideHash = Animator.StringToHash("hide");
		Animator hideAnimator = this.gameObject.GetComponent<Animator>();

		PlayAnimation(hideAnimator,hideHash);
		
	}

	/// <summary>
	/// Nothing in this class calls this. It is the only place the background becomes inactive
	/// again.
	/// </summary>
	public void OnHideAnimationFinished(){
		this.gameObject.SetActive (false);
	}


}
