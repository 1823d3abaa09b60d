/*
 * Wraps a Unity ToggleGroup so that toggles can be grouped through the CLViews component layer,
 * and reports itself as the CLToggleGroup type. Every method forwards straight to the serialized
 * group through the toggleGroup property, so the group must be assigned before any call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace CLViews
{
        public class CLToggleGroupView : CLUIComponentView
        {
                [SerializeField]
                private ToggleGroup _toggleGroup;
                public ToggleGroup toggleGroup {
                        set {
                                _toggleGroup = value;
                        }
                        get {
                                return _toggleGroup;
                        }
                }

                /// <summary>
                /// Empty Unity message methods that add no behavior.
                /// </summary>
                void Awake ()
                {
                }

                void Start ()
                {
                }

                void Update ()
                {
                }

                public override CLUIType.UIType GetUiType ()
                {
                        return CLUIType.UIType.CLToggleGroup;
                }

                public void SetIsAllowSwitchOff (bool isAllow)
                {
                        // When true, the user can turn off the last active toggle, leaving none
                        // on.
                        toggleGroup.allowSwitchOff = isAllow;
                }

                public bool GetIsAllowSwitchOff ()
                {
                        return toggleGroup.allowSwitchOff;
                }

                public System.Collections.Generic.IEnumerable<Toggle> GetActiveToggles ()
                {
                        // Yields the group's toggles whose isOn is true.
                        return toggleGroup.ActiveToggles();
                }

                public bool IsAnyTogglesOn ()
                {
                        return toggleGroup.AnyTogglesOn();
                }

                public void Register (Toggle toggle)
                {
                        // Once registered, the toggle is switched off by the group whenever
                        // another member turns on.
                        toggleGroup.RegisterToggle(toggle);
                }

                public void UnRegister (Toggle toggle)
                {
                        toggleGroup.UnregisterToggle(toggle);
                }

                public void SetAllTogglesOff ()
                {
                        // Turns off every toggle in the group at once.
                        toggleGroup.SetAllTogglesOff();
                }
        }
}
