/*
 * Scales game time and the physics step together, so at 0.5 a 0.02 fixed step becomes 0.01.
 */
using UnityEngine;

public class TimeScale : MonoBehaviour 
{
	private float m_startPhyTime;

	// Use this for initialization
	void Start () 
	{
		m_startPhyTime = Time.fixedDeltaTime;
	}

	public void SetTimeScale(float var) 
	{
		Time.timeScale = var;
		Time.fixedDeltaTime = m_startPhyTime * var;
	}
}
