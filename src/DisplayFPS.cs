/*
 * An empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class DisplayFPS : MonoBehaviour {
	
	public DisplayFPS () {
	}

	void Start () {
	}
	
	void Update ()
	{
	}
}
