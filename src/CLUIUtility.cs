using UnityEngine;
using CLViews;

public class CLUIUtility : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Utility function that converts a RectTransform's dimensions to screen space coordinates.
	/// </summary>
	public static Rect RectTransformToScreenSpace(RectTransform transform)
	{
		Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
		// Assumes the pivot is at the centre and the position is already in screen space, as with
		// a screen-space overlay canvas.
		return new Rect((Vector2)transform.position - (size * 0.5f), size);
	}
}
