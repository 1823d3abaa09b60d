/*
 * Fixed sound-effect set taken from CollaborationLanotaConstants; unlike DefaultSeModel, it
 * ignores the player's saved clap choices.
 */
using UnityEngine;

public class LanotaSeModel : GameSceneSeModel
{
	public LanotaSeModel()
	{
		this.SINGLE_PERFECT = CollaborationLanotaConstants.SINGLE_NOTE_PERFECT;
		this.SINGLE_GREAT = CollaborationLanotaConstants.SINGLE_NOTE_GREAT;
		// Double and scratch notes reuse the single-note perfect and great sounds.
		this.DOUBLE_PERFECT = CollaborationLanotaConstants.SINGLE_NOTE_PERFECT;
		this.DOUBLE_GREAT = CollaborationLanotaConstants.SINGLE_NOTE_GREAT;
		this.SCRATCH_PERFECT = CollaborationLanotaConstants.SINGLE_NOTE_PERFECT;
		this.SCRATCH_GREAT = CollaborationLanotaConstants.SINGLE_NOTE_GREAT;
		// Only perfect flicks have separate left and right sounds; both great directions share
		// one.
		this.FLICK_PERFECT_RIGHT = CollaborationLanotaConstants.FLICK_NOTE_PERFECT_RIGHT;
		this.FLICK_PERFECT_LEFT = CollaborationLanotaConstants.FLICK_NOTE_PERFECT_LEFT;
		this.FLICK_GREAT_RIGHT = CollaborationLanotaConstants.FLICK_NOTE_GREAT;
		this.FLICK_GREAT_LEFT = CollaborationLanotaConstants.FLICK_NOTE_GREAT;
		this.HOLD_TAP = CollaborationLanotaConstants.HOLD_NOTE;
		this.HOLD_OFF = CollaborationLanotaConstants.HOLD_NOTE_OFF;
		// Every miss plays the clap-off constant instead of a note-miss sound.
		this.SINGLE_MISS = ResourceNameConstants.CLAPOFF;
		this.DOUBLE_MISS = ResourceNameConstants.CLAPOFF;
		this.SCRATCH_MISS = ResourceNameConstants.CLAPOFF;
		this.FLICK_MISS = ResourceNameConstants.CLAPOFF;
		this.HOLD_MISS = ResourceNameConstants.CLAPOFF;
		this.FULLCOMBO = CollaborationLanotaConstants.FULLCOMBO;
	}
}
