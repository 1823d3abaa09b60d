/*
 * Keeps a two-point LineRenderer stretched between two transforms, rereading both positions every
 * LateUpdate so the line follows objects moved during Update.
 */
using UnityEngine;

[RequireComponent (typeof (LineRenderer))]
public class LineRenderElement : MonoBehaviour {
	[SerializeField]
	private Transform _element1;
	[SerializeField]
	private Transform _element2;

	public Transform element1 {
		get { return _element1; }
		set { _element1 = value;}
	}
		
	private LineRenderer line;
	void Start () {
		line = GetComponent<LineRenderer> ();
	}

	void LateUpdate () {
		line.SetPosition (0, _element1.position);
		line.SetPosition (1, _element2.position);
	}
}
