using System.Collections;
using UnityEngine;

namespace CLViews {
	/// <summary>
	/// Base of every CL view. Subclasses report their kind through GetUiType and override the
	/// enable and container queries where the plain component flag is not what they mean.
	/// </summary>
	public class CLUIComponentView : MonoBehaviour {

		public virtual CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLUIComponent;
		}

		/// <summary>
		/// By default this switches the component itself; buttons and toggles override it to
		/// change interactable instead.
		/// </summary>
		public virtual void SetEnable(bool enable){
			this.enabled = enable;
		}

		public virtual bool IsEnable(){
			return this.enabled;
		}

		/// <summary>
		/// True for views that lay out child views (lists, pagers, grids, containers).
		/// </summary>
		public virtual bool IsContainer(){
			return false;
		}

		/// <summary>
		/// Plays the named state on this object's Animator; nothing happens without one.
		/// </summary>
		public void PlayAnimation(string stateName){
			Animator animator = this.GetComponent<Animator>();
			if(animator == null){
				return;
			}
			animator.Play(stateName);
		}

		/// <summary>
		/// Plays the state with the given hash on the given Animator; nothing happens without one.
		/// </summary>
		public void PlayAnimation(Animator animator, int stateHash){
			if(animator == null){
				return;
			}
			animator.Play(stateHash);
		}

		/// <summary>
		/// Plays the named state after delaySeconds; it does not play if this object is disabled
		/// before then.
		/// </summary>
		public void PlayAnimationDelay(string stateName, float delaySeconds){
			StartCoroutine(PlayAnimationAfter(stateName, delaySeconds));
		}

		private IEnumerator PlayAnimationAfter(string stateName, float delaySeconds){
			yield return new WaitForSeconds(delaySeconds);
			PlayAnimation(stateName);
		}
	}
}
