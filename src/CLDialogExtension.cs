/*
 * Marks a dialog body and fetches its other components by type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLDialogExtension : MonoBehaviour {

    public T GetExtensionData<T>()
    {
        return GetComponent<T>();
    }
}
