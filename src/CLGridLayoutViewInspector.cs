using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component with no behaviour.
/// </summary>
public class CLGridLayoutViewInspector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
