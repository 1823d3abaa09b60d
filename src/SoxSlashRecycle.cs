/*
 * Removes or deactivates a slash effect's helper object once no objects remain in m_onEffects,
 * also checking the state of the linked SoxSlash.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoxSlashRecycle : MonoBehaviour 
{
	public	SoxSlash				m_soxSlash;

	public	List<GameObject>		m_onEffects = new List<GameObject>();
	public	List<GameObject>		m_offEffects = new List<GameObject>();

	public	GameObject				m_animPathDummy;
	public	AnimationClip			m_animPathClip;
	
	[HideInInspector]
	public	SoxSlash.AutoTerminateType	m_autoTerminateType;
	
	public void DeathCheck()
	{
		// Outside play mode it only destroys itself, immediately, once m_onEffects is empty.
		if(!Application.isPlaying)
		{
			if(m_onEffects.Count == 0)
			{
				DestroyImmediate(gameObject);
			}
			return;
		}

		if(m_soxSlash != null)
		{
			// Cleanup needs an inactive slash, no remaining on-effects and auto-terminate enabled,
			// and the enum then chooses between destroying both objects and deactivating them.
			if(!m_soxSlash.m_ifActivate &&
			   m_onEffects.Count == 0 &&
			   m_soxSlash.m_ifAutoTerminate)
			{
				switch(m_autoTerminateType)
				{
					case SoxSlash.AutoTerminateType.DESTROY:
						Destroy(m_soxSlash.gameObject);
						Destroy(gameObject);
						break;
						
					case SoxSlash.AutoTerminateType.DEACTIVATE:
						m_soxSlash.gameObject.SetActive(false);
						gameObject.SetActive(false);
						break;
				}
			}
		}
		else
		{
			// With no linked SoxSlash, an empty list destroys only this object.
			if(m_onEffects.Count == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
