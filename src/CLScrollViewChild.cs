/*
 * Watches whether a UI element overlaps a given scroll area on screen. It raises an incoming event
 * when the element starts overlapping and an outgoing event when it stops. Start takes the
 * element's own RectTransform and records its first visibility without firing either event; Update
 * then re-checks every frame once both rects are set. Listeners come from the Inspector or the
 * Add, Remove and Clear methods, and DebugEvent can be hooked up to log the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class CLScrollViewChild : MonoBehaviour {
	[SerializeField] private RectTransform _scrollRect;
	private RectTransform _rect;
	private bool _isVisible = true;


	[SerializeField] private UnityEngine.Events.UnityEvent _onOuntGoing;
	[SerializeField] private UnityEngine.Events.UnityEvent _onInComing;

	void Start() {
		RectTransform selfRect = base.gameObject.GetComponent<RectTransform>();

		if(selfRect){
			this.SetRectTransform (selfRect);
		}

		// If the scroll area is still unset here, this records false. A later SetScrollRect that
		// reveals an overlapping element then fires incoming on the next Update.
		this._isVisible = this.IsInScrollArea ();

	}

	void Update() {		
		if(!this._rect || !this._scrollRect){
			return;
		}

		this.UpdateIsVisible ();
	}

	public void SetRectTransform(RectTransform rect){
		this._rect = rect;
	}

	public bool IsInScrollArea(){
		
		if(!this._scrollRect || !this._rect){
			return false;
		}
		
		// Both rects go through the same screen-space conversion, so Overlaps compares them in one
		// coordinate space.
		Rect scrollRect = CLUIUtility.RectTransformToScreenSpace (this._scrollRect);
		Rect itemRect = CLUIUtility.RectTransformToScreenSpace (this._rect);
		
		return scrollRect.Overlaps (itemRect);	
	}
	
	public void UpdateIsVisible(){
		bool prevIsVisible = this._isVisible;
		this._isVisible = IsInScrollArea ();
		
		if(prevIsVisible != this._isVisible){
			if (this._isVisible && this._onInComing != null) {
				this._onInComing.Invoke ();
			} else if (!this._isVisible && this._onOuntGoing != null) {
				this._onOuntGoing.Invoke ();
			}
		}
	}

	public void AddOnIncomingListener(UnityEngine.Events.UnityAction listener){
		this._onInComing.AddListener (listener);
	}

	public void AddOutGoingListener(UnityEngine.Events.UnityAction listener){
		this._onOuntGoing.AddListener (listener);
	}
	
	public void RemoveOnIncomingListener(UnityEngine.Events.UnityAction listener){
		this._onInComing.RemoveListener (listener);
	}
	
	public void RemoveOutGoingListener(UnityEngine.Events.UnityAction listener){
		this._onOuntGoing.RemoveListener (listener);
	}
	
	public void ClearOnIncomingListener(){
		this._onInComing.RemoveAllListeners ();
	}
	
	public void ClearOutGoingListener(){
		this._onOuntGoing.RemoveAllListeners ();
	}

	public void SetScrollRect(RectTransform rect){
		this._scrollRect = rect;
	}


	public void DebugEvent(){
		if(this._isVisible){
			UnityEngine.Debug.Log ("CLScrollViewChild::DebugEvent Incoming" + this.gameObject.name);
		}else{
			UnityEngine.Debug.Log ("CLScrollViewChild::DebugEvent Outgoing" + this.gameObject.name);
		}
	}
}
