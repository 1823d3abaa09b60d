/*
 * Three CLTextView labels, left, center and right, reported as CLUIType.UIType.CLLinkedLabel. They
 * are set together through SetText or one at a time through the per-side setters and getters.
 * Every method passes straight through to its label.
 */
using UnityEngine;

namespace CLViews
{
    public class CLLinkedLabelView : CLUIComponentView
    {
        [SerializeField]
        private CLTextView _leftLabel;
        public CLTextView leftLabel
        {
            set { _leftLabel = value; }
            get { return _leftLabel; }
        }


        [SerializeField]
        private CLTextView _centerLabel;
        public CLTextView centerLabel
        {
            set { _centerLabel = value; }
            get { return _centerLabel; }
        }

        [SerializeField]
        private CLTextView _rightLabel;
        public CLTextView rightLabel
        {
            set { _rightLabel = value; }
            get { return _rightLabel; }
        }

        void Awake()
        {
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public override CLUIType.UIType GetUiType()
        {
            return CLUIType.UIType.CLLinkedLabel;
        }

        /// <summary>
        /// Sets left, center and right in that order and overwrites all three labels, so to keep
        /// one unchanged pass its current text.
        /// </summary>
        public void SetText(string left, string center, string right)
        {
            _leftLabel.SetText(left);
            _centerLabel.SetText(center);
            _rightLabel.SetText(right);
        }

        public void SetLeftText(string str)
        {
            _leftLabel.SetText(str);
        }

        public void SetCenterText(string str)
        {
            _centerLabel.SetText(str);
        }

        public void SetRightText(string str)
        {
            _rightLabel.SetText(str);
        }

        /// <summary>
        /// The getters return whatever each CLTextView.GetText reports, with nothing cached here.
        /// </summary>
        public string GetLeftText()
        {
            return _leftLabel.GetText();
        }

        public string GetCenterText()
        {
            return _centerLabel.GetText();
        }

        public string GetRightText()
        {
            return _rightLabel.GetText();
        }
    }
}
