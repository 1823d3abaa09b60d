/*
 * Restarts the Animator's Attack state from its start whenever PlayAttack is called.
 */
using UnityEngine;

public class PlaySlashMan : MonoBehaviour
{
	private Animator m_animator;
	
	void Start () 
	{
		m_animator = GetComponent<Animator>();
	}
	
	void Update () 
	{
	}

	public void PlayAttack()
	{
		m_animator.Play("Attack",-1,0.0F);
	}
}
