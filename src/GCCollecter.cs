using UnityEngine;

/// <summary>
/// Cleans up when this object is destroyed, typically on a scene change.
/// </summary>
public class GCCollecter : MonoBehaviour {

    public GCCollecter() {

    }
	// Use this for destroy UIDrawCall and GarbageCollection.
	void OnDestroy () {

		// Release all unused UIDrawCalls.
		UIDrawCall.ReleaseInactive ();

		// Release memory of GameObject and Component.
		System.GC.Collect ();

        // Release other resourses.
        Resources.UnloadUnusedAssets();
    }
}
