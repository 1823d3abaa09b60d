/*
 * Keeps one scene-wide toast controller and shows short messages by cloning a toast prefab,
 * styling it from the serialized settings and playing its show animation. Awake registers the
 * first controller as the static instance and removes the controller component from any later one.
 * Each ShowToast call first asks the current toast to hide, then InstantiateToast clones the
 * prefab, stores it as currentToast and pushes text color, background color, font size, sort order
 * and position into its CLToastView. Changes to the settings reach only toasts created afterwards,
 * because the values are copied when the clone is made.
 */
using UnityEngine;
using CLViews;

public class CLToastController : MonoBehaviour
{
        /// <summary>
        /// Name that the obsolete Find looks up, so the controller's GameObject must carry exactly
        /// this name for Find to succeed.
        /// </summary>
        public static string OBJECT_NAME = "toastController";
        /// <summary>
        /// Read by SetToastPosition to choose the label anchor and the vertical offset.
        /// </summary>
        public enum ToastPosition
        {
                TOP,
                CENTER,
                BOTTOM,
        }

        /// <summary>
        /// Set by the first Awake and stays null until a controller has awoken, so instance returns
        /// null before that.
        /// </summary>
        private static CLToastController _instance;

        [SerializeField]
        private GameObject _toast;
        [SerializeField]
        private Color _bgColor = Color.black;
        [SerializeField]
        private Color _textColor = Color.white;
        [SerializeField]
        private int _fontSize = 14;
        [SerializeField]
        private ToastPosition _toastPos = ToastPosition.BOTTOM;

        [SerializeField]
        private int _sortOrder;

        /// <summary>
        /// Last clone created; HideToast acts on it, and each ShowToast replaces it only after
        /// hiding the old one, which stays in the scene.
        /// </summary>
        private GameObject currentToast;

        void Awake ()
        {
                if (_instance == null) {
                        _instance = this;
                }
                else {
                        // Destroy(this) removes only this component, so the duplicate's GameObject
                        // stays alive.
                        Destroy(this);
                }
        }

        public static CLToastController instance {
                get {
                        return _instance;
                }
        }

        public GameObject toast {
                get {
                        return _toast;
                }
                set {
                        _toast = value;
                }
        }

        public Color textColor {
                get {
                        return _textColor;
                }
                set {
                        _textColor = value;
                }
        }

        public Color bgColor {
                get {
                        return _bgColor;
                }
                set {
                        _bgColor = value;
                }
        }

        public int fontSize {
                get {
                        return _fontSize;
                }
                set {
                        _fontSize = value;
                }
        }

        public ToastPosition toastPos {
                get {
                        return _toastPos;
                }
                set {
                        _toastPos = value;
                }
        }

        public int sortOrder {
                get {
                        return _sortOrder;
                }
                set {
                        _sortOrder = value;
                }
        }

        [System.Obsolete ("Use CLToastController.Instance instead.")]
        public static CLToastController Find ()
        {
                GameObject obj = GameObject.Find(OBJECT_NAME);
                // Unity's null check is also true for a destroyed object; GetComponent can still
                // return null when the object exists without this component.
                if (!obj) {
                        Debug.LogWarning("[CLUI Error] [" + OBJECT_NAME + "] is not Found!!!");
                        return null;
                }
                return obj.GetComponent<CLToastController>();
        }

        //常にトーストは一つにしたいので、前のトーストが表示されていれば消すようにしますよ！
        public void ShowToast (string message)
        {
                HideToast();
                CLToastView toastView = InstantiateToast();
                CLTextView labelView = toastView.labelView;
                // Without a label view the clone is already created, styled and stored in
                // currentToast, but Show is never called.
                if (!labelView)
                        return;
                labelView.SetText(message);
                toastView.Show();
        }

        public void ShowToast (string message, params object[] args)
        {
                HideToast();
                CLToastView toastView = InstantiateToast();
                CLTextView labelView = toastView.labelView;
                if (!labelView)
                        return;
                // Same flow as the single-argument overload, except that the arguments are passed
                // to SetText with the message.
                labelView.SetText(message, args);
                toastView.Show();
        }

        private CLToastView InstantiateToast ()
        {
                currentToast = Instantiate(_toast) as GameObject;
                CLToastView toastView = currentToast.GetComponent<CLToastView>();
                //設定した値を反映
                toastView.SetTextColor(_textColor);
                toastView.SetBgColor(_bgColor);
                toastView.SetFontSize(_fontSize);
                toastView.SetSortOrder(_sortOrder);
                // Position is applied last, after the styling, by setting the label's anchors and
                // its vertical offset.
                SetToastPosition(toastView);
                return toastView;
        }

        public void HideToast ()
        {
                // Does nothing when no toast has been shown yet or the last clone was destroyed;
                // hiding plays the animation and keeps the object.
                if (currentToast) {
                        CLToastView toastView = currentToast.GetComponent<CLToastView>();
                        if (!toastView)
                                return;
                        toastView.Hide();
                }
        }

        public void SetToastPosition (CLToastView view)
        {
                // A value outside the three cases matches no branch and leaves the anchors as the
                // prefab had them.
                switch (_toastPos) {
                case ToastPosition.TOP:
                        // For TOP the label is anchored at the top middle of its parent, and y =
                        // -100 moves it 100 units down from that edge; BOTTOM mirrors this with
                        // +100 up from the bottom edge, and CENTER uses the middle with no offset.
                        view.SetLabelAnchor(0.5f, 1.0f, 0.5f, 1.0f);
                        view.SetShowPosition(-100);
                        break;
                case ToastPosition.CENTER:
                        view.SetLabelAnchor(0.5f, 0.5f, 0.5f, 0.5f);
                        view.SetShowPosition(0);
                        break;
                case ToastPosition.BOTTOM:
                        view.SetLabelAnchor(0.5f, 0, 0.5f, 0); 
                        view.SetShowPosition(100);
                        break;
                }
        }
}
