/*
 * Empty component with no fields or behaviour beyond its default constructor.
 */
using UnityEngine;

public class TempoGUI : MonoBehaviour
{
	public TempoGUI()
	{
	}
}
