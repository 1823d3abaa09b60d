/*
 * Marks a CLToggleView variant that reports itself as the CLImageToggle UI type.
 */
using UnityEngine;
using CLViews;

namespace CLViews
{
        public class CLImageToggleView : CLToggleView
        {
                public override CLUIType.UIType GetUiType ()
                {
                        return CLUIType.UIType.CLImageToggle;
                }
        }
}
