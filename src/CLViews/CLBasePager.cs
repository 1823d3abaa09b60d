/*
 * Base for pagers that wrap a ScrollSnapBase from UnityEngine.UI.Extensions; it passes page
 * navigation to it and reads counts and pages from its screens container. SetChildOrder reorders
 * screens and corrects the snap's current page index, and subclasses override it to refresh layout
 * afterwards.
 */
using UnityEngine.UI.Extensions;
using UnityEngine.UI;
using UnityEngine;

namespace CLViews {
	public class CLBasePager : CLUIComponentView {
		[SerializeField] protected CLContainerView _content;
		[SerializeField] protected ScrollSnapBase _scrollSnap;
		[SerializeField] protected ScrollRect _scrollRect;
		
		private int _loopIndex = 1;
		
		public CLContainerView content {
			get{
				return this._content;
			}
			set{
				this._content = value;
			}
		}
		
		public ScrollSnapBase scrollSnap {
			get{
				return this._scrollSnap;
			}
			set{
				this._scrollSnap = value;
			}
		}
		
		public ScrollRect scrollRect {
			get{
				return this._scrollRect;
			}
			set{
				this._scrollRect = value;
			}
		}

		public override bool IsContainer(){
			return true;
		}

		public int GetCount(){
			return this._scrollSnap._screensContainer.childCount;
		}
		
		public Transform GetChild(int index){
			return this.content.transform.GetChild (index);
		}
		
		public void SetStartingPage(int page){
			this._scrollSnap.StartingScreen = page;
		}
		
		public void SetCurrentPage(int index){
			this._scrollSnap.GoToScreen(index);
		}

		public int GetCurrentPage(){
			return this._scrollSnap.CurrentPage;
		}

		public int GetPreviousPage(){
			return this._scrollSnap._previousPage;
		}

		public void NextPage(){
			this._scrollSnap.NextScreen ();
		}

		public void PreviousPage(){
			this._scrollSnap.PreviousScreen ();
		}

		/// <summary>
		/// Both indices are clamped into 0..count-1. With no screens, count-1 is -1, so each index
		/// ends at 0 and the equal check returns. Example with 4 screens: (7, -2) becomes (3, 0),
		/// so the last screen moves to the front.
		/// </summary>
		public virtual void SetChildOrder(int current , int after){
			if(current > _scrollSnap._screensContainer.childCount-1){
				current = _scrollSnap._screensContainer.childCount-1;
			}
			
			if(current < 0){
				current = 0;
			}
			
			if(after > _scrollSnap._screensContainer.childCount-1){
				after = _scrollSnap._screensContainer.childCount-1;
			}
			
			
			if(after < 0){
				after = 0;
			}
			
			if(current == after){
				return;
			}
			
			
			Transform currentTransform = _scrollSnap._screensContainer.GetChild(current);
			currentTransform.SetSiblingIndex(after);
			
			// Moving a screen later shifts the screens after its old slot down by one, and the
			// current page index is decremented to match. Moving it earlier shifts them up, and
			// the index is incremented. For example, first to last while on page 2 leaves page 1
			// showing that same screen.
			if(after > current){
				_scrollSnap._currentPage--;
			}else{
				_scrollSnap._currentPage++;
			}
			
		}

		public void SetFirstObjectToLast(){
			if(this.GetCount() <=1){
				return;
			}
			
			this.SetChildOrder(0,this.GetCount()-1);

		}
		
		public void SetLastObjectToFirst(){
			if(this.GetCount() <=1){
				return;
			}
			
			this.SetChildOrder(this.GetCount()-1,0);


		}
	}

}
