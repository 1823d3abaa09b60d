/*
 * Shows a numeric count as badge text, hides the GameObject when the count is not positive, and
 * lets callers swap the background Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	public class CLBadgeView : CLTextView {
		[SerializeField] private Image _image;
		[SerializeField] private int _count;
		[SerializeField] private bool _hideOnNoCount = true;

		public Image image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

		/// <summary>
		/// Unity calls this when inspector values change, so an edited _count re-applies the text
		/// and visibility.
		/// </summary>
		private	void OnValidate() {
			SetCount( _count );
		}

		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLBadge;
		}

		public void SetCount( int count ) {
			_count = count;
			SetText( count.ToString() );
			// For example, a count of 0 with hiding on deactivates the object; a count of 3, or
			// any count with hiding off, activates it.
			if( _hideOnNoCount && _count <= 0 ) {
				gameObject.SetActive( false );
			} else {
				gameObject.SetActive( true );
			}
		}

		public int GetCount() {
			return _count;
		}
		
		public void SetBgImageSprite( Sprite sprite ) {
			image.sprite = sprite;
		}

		public Sprite GetBgImageSprite() {
			return image.sprite;
		}

		public void SetBgImage( Image image ) {
			this.image = image;
		}
		
		public Image GetBgImage() {
			return image;
		}
	}
}
