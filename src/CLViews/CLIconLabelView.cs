/*
 * Icon-plus-label view that reports itself as CLUIType.UIType.CLIconLabel. It forwards text calls
 * to a CLTextView, sprite calls to a CLImageView and spacing calls to a HorizontalLayoutGroup, all
 * assigned in the inspector. Each accessor pair reads back exactly what its setter wrote to the
 * underlying component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews
{
    public class CLIconLabelView : CLUIComponentView
    {
        [SerializeField]
        private HorizontalLayoutGroup _layout;
        public HorizontalLayoutGroup layout
        {
            set { _layout = value; }
            get { return _layout; }
        }

        [SerializeField]
        private CLImageView _iconImage;
        /// <summary> Icon image view. </summary>
        public CLImageView iconImage
        {
            set { _iconImage = value; }
            get { return _iconImage; }
        }

        [SerializeField]
        private CLTextView _labelText;

        public CLTextView labelText
        {
            set { _labelText = value; }
            get { return _labelText; }
        }

        /// <summary> Called just after instantiation. </summary>
        void Awake()
        {
        }

        /// <summary> Called just before rendering for the first time after instantiation. </summary>
        void Start()
        {
        }

        /// <summary> Called once per frame. </summary>
        void Update()
        {
        }

        public override CLUIType.UIType GetUiType()
        {
            return CLUIType.UIType.CLIconLabel;
        }

        public void SetText(string str)
        {
            _labelText.SetText(str);
        }

        public string GetText()
        {
            return _labelText.GetText();
        }

        /// <summary>
        /// The sprite goes through CLImageView.SetSprite, which assigns it to that view's Image.
        /// </summary>
        public void SetIconSprite(Sprite sprite)
        {
            _iconImage.SetSprite(sprite);
        }

        public Sprite GetIconSprite()
        {
            return _iconImage.GetSprite();
        }

        /// <summary>
        /// Spacing is the layout group's gap between its children; changing it makes the group lay
        /// its children out again with the new gap.
        /// </summary>
        public void SetSpace(float space)
        {
            _layout.spacing = space;
        }

        public float GetSpace()
        {
            return _layout.spacing;
        }
    }
}
