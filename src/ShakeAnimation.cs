/*
 * Shakes this object in three iTween stages of growing strength: 0.03 for 0.5 s, then 0.07 from
 * 0.5 s, then 0.12 from 1 s for 1.5 s, 2.5 s in all. Stopping halts the tweens on m_gameObject and
 * moves it back to m_pos over 0.5 s.
 */
using UnityEngine;

public class ShakeAnimation : MonoBehaviour
{
	public GameObject m_gameObject;

	public Vector3 m_pos;

	public ShakeAnimation()
	{
	}

	public void StartShakeAnimation()
	{
		iTween.ShakePosition(base.gameObject, iTween.Hash(new object[] { "x", 0.03f, "y", 0.03f, "time", 0.5f }));
		iTween.ShakePosition(base.gameObject, iTween.Hash(new object[] { "x", 0.07f, "y", 0.07f, "delay", 0.5f, "time", 0.5f }));
		iTween.ShakePosition(base.gameObject, iTween.Hash(new object[] { "x", 0.12f, "y", 0.12f, "delay", 1f, "time", 1.5f }));
	}

	public void StopShakeAnimation()
	{
		iTween.Stop(this.m_gameObject);
		iTween.MoveTo(this.m_gameObject, iTween.Hash(new object[] { "position", this.m_pos, "time", 0.5f }));
	}
}
