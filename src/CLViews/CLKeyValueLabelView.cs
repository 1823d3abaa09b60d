/*
 * Pairs two CLTextView labels as a key and a value, reported as CLUIType.UIType.CLKeyValueLabel.
 * SetText fills both labels at once, while the other methods reach one label each.
 */
using UnityEngine;

namespace CLViews
{
    public class CLKeyValueLabelView : CLUIComponentView
    {
        [SerializeField]
        private CLTextView _keyLabel;

        public CLTextView keyLabel
        {
            set { _keyLabel = value; }
            get { return _keyLabel; }
        }

        [SerializeField]
        private CLTextView _valueLabel;

        public CLTextView valueLabel
        {
            set { _valueLabel = value; }
            get { return _valueLabel; }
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
            return CLUIType.UIType.CLKeyValueLabel;
        }

        /// <summary>
        /// Writes the key label first and then the value label, each through CLTextView.SetText.
        /// </summary>
        public void SetText(string key, string value)
        {
            _keyLabel.SetText(key);
            _valueLabel.SetText(value);
        }

        public void SetKeyText(string key)
        {
            _keyLabel.SetText(key);
        }

        public void SetValueText(string value)
        {
            _valueLabel.SetText(value);
        }

        public string GetKeyText()
        {
            return _keyLabel.GetText();
        }

        public string GetValueText()
        {
            return _valueLabel.GetText();
        }
    }
}
