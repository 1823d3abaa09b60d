// Stand-in for the SoxSlash sword-trail effect: nothing is drawn; it keeps whether it is playing.
using UnityEngine;

public class SoxSlash : MonoBehaviour
{
	public enum AutoTerminateType { DESTROY, DEACTIVATE }

	public bool m_ifActivate;
	public bool m_ifAutoTerminate;

	public void Play() { m_ifActivate = true; }
	public void Stop() { m_ifActivate = false; }
}
