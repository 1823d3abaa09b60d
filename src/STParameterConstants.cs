/*
 * Holds a mutable static per-mille adjustment value for parameters.
 */
using UnityEngine;

public class STParameterConstants
{
	// Parameterの増減値（千分率）
	public static float TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR = 5.0f;
}
