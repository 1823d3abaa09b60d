/*
 * Drives a single toast instance whose label and background references are set in the inspector
 * and styled by the controller. Show and Hide trigger animator states named "show" and "hide"
 * through the inherited PlayAnimation. Colors and font size go to the raw Text and Image, while
 * the label view is where the controller writes the message. Hiding keeps the object alive; only
 * Destroy removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLToastView : CLViews.CLUIComponentView
{
        [SerializeField]
        private Text _toastLabel;
        public Text toastLabel {
                get {
                        return _toastLabel;
                }
                set {
                        _toastLabel = value;
                }
        }

        [SerializeField]
        private CLViews.CLTextView _labelView;
        public CLViews.CLTextView labelView {
                get {
                        return _labelView;
                }
                set {
                        _labelView = value;
                }
        }

        [SerializeField]
        private Image _bgImage;
        public Image bgImage {
                get {
                        return _bgImage;
                }
                set {
                        _bgImage = value;
                }
        }

        [SerializeField]
        private CLViews.CLImageView _bgView;
        public CLViews.CLImageView bgView {
                get {
                        return _bgView;
                }
                set {
                        _bgView = value;
                }
        }

        //トーストを表示する
        public void Show ()
        {
                // The Animator is looked up on the toast's own GameObject on every call, and the
                // state name is hashed so it can be passed to PlayAnimation.
                Animator anim = this.gameObject.GetComponent<Animator>();
                int hash = Animator.StringToHash("show");
                PlayAnimation(anim, hash);
        }

        //トーストを見せなくする -> 消すのではない
        public void Hide ()
        {
                Animator anim = this.gameObject.GetComponent<Animator>();
                int hash = Animator.StringToHash("hide");
                PlayAnimation(anim, hash);
        }

        public void Destroy ()
        {
                // Removes the whole toast GameObject, not only this component, which is what
                // separates it from Hide.
                Destroy(this.gameObject);
        }

        public void SetTextColor (Color color)
        {
                // Writes to the raw Text reference, so that reference must be assigned before the
                // controller styles the toast.
                _toastLabel.color = color;
        }

        public void SetBgColor (Color color)
        {
                _bgImage.color = color;
        }

        public void SetFontSize (int fontSize)
        {
                _toastLabel.fontSize = fontSize;
        }

        public void SetLabelAnchor (float minX, float minY, float maxX, float maxY)
        {
                RectTransform rectTransform = _toastLabel.gameObject.GetComponent<RectTransform>();
                if (!rectTransform) {
                        return;
                }
                // Equal min and max anchors pin the label to one point without stretching, for
                // example (0.5, 1) pins it to the top middle.
                rectTransform.anchorMax = new Vector2(maxX, maxY);
                rectTransform.anchorMin = new Vector2(minX, minY);
        }

        public void SetShowPosition (int anchoredY)
        {
                RectTransform rectTransform = _toastLabel.gameObject.GetComponent<RectTransform>();
                if (!rectTransform) {
                        return;
                }
                // Only y is replaced; x keeps whatever value the prefab set.
                rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, anchoredY);
        }

        public void SetSortOrder (int sortOrder)
        {
                Canvas clanvas = this.gameObject.GetComponent<Canvas>();
                if (!clanvas)
                        return;
                // Returns early when there is no root Canvas, which also leaves the background
                // canvas unchanged.
                clanvas.sortingOrder = sortOrder;

                Canvas bgCanvas = _bgImage.gameObject.GetComponent<Canvas>();
                if (!bgCanvas)
                        return;
                // One less than the root keeps the background drawn beneath the toast's root
                // canvas; for example, sortOrder 10 gives the background 9.
                bgCanvas.sortingOrder = sortOrder - 1;
        }
}
