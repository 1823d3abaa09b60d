// Stand-in for the SimpleAnimation component: nothing is animated; it keeps the state last played.
using UnityEngine;

public class SimpleAnimation : MonoBehaviour
{
	private string _playing;

	public bool isPlaying { get { return _playing != null; } }

	public bool Play(string stateName) { _playing = stateName; return true; }
	public void Stop() { _playing = null; }
}
