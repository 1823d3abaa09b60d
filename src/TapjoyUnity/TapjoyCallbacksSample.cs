using UnityEngine;

#pragma warning disable 0618

namespace TapjoyUnity
{
    /// <summary>
    /// Overrides only the Fyber user id; other callbacks keep their base behaviour.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        public override string GetFyberUserId ()
        {
            // Let Fyber SDK determine the user id.
            return string.Empty;
        }
    }
}
