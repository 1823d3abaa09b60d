/*
 * Vertical pager variant with up and down buttons that reports itself as the
 * CLVerticalSlideSelector type. It inherits from CLVerticalPagerView and also holds a separate
 * serialized pager reference, and it exposes the two buttons through upButton and downButton.
 */
using UnityEngine;

namespace CLViews
{
        public class CLVerticalSlideSelectorView : CLVerticalPagerView
        {
                [SerializeField]
                private CLSimpleButtonView _up;
                [SerializeField]
                private CLSimpleButtonView _down;

                /// <summary>
                /// A second pager, separate from this instance, assigned in the inspector; no
                /// property exposes it.
                /// </summary>
                [SerializeField]
                private CLVerticalPagerView _pager;

                public CLSimpleButtonView upButton {
                        set {
                                _up = value;
                        }
                        get {
                                return _up;
                        }
                }

                public CLSimpleButtonView downButton {
                        set {
                                _down = value;
                        }
                        get {
                                return _down;
                        }
                }

                public override CLUIType.UIType GetUiType ()
                {
                        return CLUIType.UIType.CLVerticalSlideSelector;
                }
        }

}
