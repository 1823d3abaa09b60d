/*
 * Holds the combo number to show and the GameObject whose SpriteRenderer displays it.
 */
using UnityEngine;

public class RoundNumberComboEffectModel : MonoBehaviour
{
	private int m_roundNumber;

	public GameObject m_numberSpriteGameobject;

	public RoundNumberComboEffectModel()
	{
	}

	public int RoundNumber
	{
		get
		{
			return this.m_roundNumber;
		}
		set
		{
			this.m_roundNumber = value;
		}
	}
}
