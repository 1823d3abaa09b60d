/*
 * Creates and plays slash effects on request, one slot per configured event entry. Start sizes two
 * parallel cache arrays to m_eventContents, so PlayEffect works only after Start has run. On its
 * first use an entry's prefab is instantiated and its child SoxSlash is cached, and every call
 * then moves the instance to the target node and plays it. OnDestroy removes the instances this
 * component created.
 */
using UnityEngine;

public class AnimEffectPlayer : MonoBehaviour
{	
	[System.Serializable]
	public struct EventContent
	{
		public GameObject m_prefabForInstance;
		public Transform m_targetNode;
		public bool m_attachToTarget;
		public bool m_alignToTarget;
	}

	/// <summary>
	/// The position in this array is the eventContentIndex given to PlayEffect, and Start fixes the
	/// length of the caches, so entries added later have no slot.
	/// </summary>
	public EventContent[] m_eventContents= new EventContent[1];

	private GameObject[] m_instancedEffects;
	private SoxSlash[] m_instancedSoxSlashs;
	
	void Start () 
	{
		m_instancedEffects = new GameObject[m_eventContents.Length];
		m_instancedSoxSlashs = new SoxSlash[m_eventContents.Length];
	}

	void Update()
	{
	}
	
	/// <summary>
	/// While the cached instance exists it is reused, so the prefab is cloned once per entry and
	/// not on each play.
	/// </summary>
	public void PlayEffect(int eventContentIndex)
	{
		// create effect;
		if(m_instancedEffects[eventContentIndex] == null)
		{
			// An entry with no prefab makes the call return without creating or playing anything.
			if(m_eventContents[eventContentIndex].m_prefabForInstance == null)
			{
				return;
			}
			m_instancedEffects[eventContentIndex] = GameObject.Instantiate(m_eventContents[eventContentIndex].m_prefabForInstance);
			m_instancedSoxSlashs[eventContentIndex] = m_instancedEffects[eventContentIndex].GetComponentInChildren<SoxSlash>();

			// Attaching happens only when the instance is created, and later calls only move and
			// rotate it.
			if(m_eventContents[eventContentIndex].m_attachToTarget == true &&
			   m_eventContents[eventContentIndex].m_targetNode)
			{
				m_instancedEffects[eventContentIndex].transform.localScale	= m_eventContents[eventContentIndex].m_targetNode.lossyScale;
				m_instancedEffects[eventContentIndex].transform.parent		= m_eventContents[eventContentIndex].m_targetNode;
			}
		}

		// position / rotation update
		if(m_eventContents[eventContentIndex].m_targetNode)
		{
			// This runs on every call, so the instance is placed at the target each time it plays;
			// with no target node it stays where Instantiate left it.
			m_instancedEffects[eventContentIndex].transform.position		= m_eventContents[eventContentIndex].m_targetNode.position;
			if(m_eventContents[eventContentIndex].m_alignToTarget == true)
			{
				m_instancedEffects[eventContentIndex].transform.rotation	= m_eventContents[eventContentIndex].m_targetNode.rotation ;
			}
		}

		// play
		if(m_instancedSoxSlashs[eventContentIndex] != null)
		{
			// If the prefab has no SoxSlash among its children, the instance is created but
			// nothing plays.
			m_instancedSoxSlashs[eventContentIndex].Play();
		}
	}

	void OnDestroy()
	{
		foreach(GameObject effect in m_instancedEffects)
		{
			if(effect != null)
			{
				// Instances destroyed elsewhere compare equal to null through Unity's object
				// equality and are skipped.
				GameObject.DestroyImmediate(effect);
			}
		}
	}
}
