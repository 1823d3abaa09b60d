/*
 * Debug overlay that shows how many CRI Atom voices are in use and how many exist, summed over the
 * standard and HCA-MX memory pools, on every GUI pass.
 */
using UnityEngine;

public class SeCheckGUI : MonoBehaviour
{
    private void OnGUI()
    {
        // The used and pool counts come from the same query, which runs twice per pool on each
        // pass.
        string label = string.Format(
                "Used: {0} vocies",
                CriAtomExVoicePool.GetNumUsedVoices(CriAtomExVoicePool.VoicePoolId.StandardMemory).numUsedVoices
                + CriAtomExVoicePool.GetNumUsedVoices(CriAtomExVoicePool.VoicePoolId.HcaMxMemory).numUsedVoices);
        GUILayout.Label(label);

        string pooledVoices = string.Format(
                "Max: {0} vocies",
                CriAtomExVoicePool.GetNumUsedVoices(CriAtomExVoicePool.VoicePoolId.StandardMemory).numPoolVoices
                + CriAtomExVoicePool.GetNumUsedVoices(CriAtomExVoicePool.VoicePoolId.HcaMxMemory).numPoolVoices);
        GUILayout.Label(pooledVoices);
    }
}
