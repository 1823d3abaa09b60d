using UnityEngine;

/// <summary>
/// Base class for the menu's main content views; it adds no behavior yet.
/// </summary>
public class MenuMainContentView : STMonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
}
