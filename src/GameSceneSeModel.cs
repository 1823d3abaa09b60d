/*
 * Base holder for the sound-effect names a game scene plays per note type and judgement; every
 * field stays string.Empty until a subclass such as DefaultSeModel or LanotaSeModel assigns it in
 * its constructor. The fields are public and writable, so a caller can replace any sound after
 * construction.
 */
using UnityEngine;

public abstract class GameSceneSeModel
{
	public string SINGLE_PERFECT = string.Empty;

	public string SINGLE_GREAT = string.Empty;

	public string SINGLE_MISS = string.Empty;

	public string DOUBLE_PERFECT = string.Empty;

	public string DOUBLE_GREAT = string.Empty;

	public string DOUBLE_MISS = string.Empty;

	public string FLICK_PERFECT_RIGHT = string.Empty;

	public string FLICK_PERFECT_LEFT = string.Empty;

	public string FLICK_GREAT_RIGHT = string.Empty;

	public string FLICK_GREAT_LEFT = string.Empty;

	public string FLICK_MISS = string.Empty;

	public string SCRATCH_PERFECT = string.Empty;

	public string SCRATCH_GREAT = string.Empty;

	public string SCRATCH_MISS = string.Empty;

	public string HOLD_TAP = string.Empty;

	public string HOLD_OFF = string.Empty;

	public string HOLD_MISS = string.Empty;

	public string FULLCOMBO = string.Empty;
}
