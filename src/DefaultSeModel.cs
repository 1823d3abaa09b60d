/*
 * Sound-effect names for each note type and judgement, read from the player's saved clap choices
 * in PlayerPrefs, with built-in defaults when nothing is stored. The values are fixed at
 * construction, so a changed preference only takes effect in a model built afterwards.
 */
using System.Text;
using UnityEngine;

public class DefaultSeModel : GameSceneSeModel
{
	public DefaultSeModel()
	{
		// Perfect and great hits of one note type read the same key, so they always get the same
		// sound; single, double and scratch notes share one default tap sound.
		this.SINGLE_PERFECT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE, "se_tap_perfect_note_01");
		this.SINGLE_GREAT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE, "se_tap_perfect_note_01");
		this.DOUBLE_PERFECT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE, "se_tap_perfect_note_01");
		this.DOUBLE_GREAT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE, "se_tap_perfect_note_01");
		this.SCRATCH_PERFECT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH, "se_tap_perfect_note_01");
		this.SCRATCH_GREAT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH, "se_tap_perfect_note_01");
		// All four flick fields read one key, so left, right, perfect and great flicks play the
		// same sound.
		this.FLICK_PERFECT_RIGHT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, "se_tap_perfect_flicknote_01");
		this.FLICK_PERFECT_LEFT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, "se_tap_perfect_flicknote_01");
		this.FLICK_GREAT_RIGHT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, "se_tap_perfect_flicknote_01");
		this.FLICK_GREAT_LEFT = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, "se_tap_perfect_flicknote_01");
		this.HOLD_TAP = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD, "se_longtap_holdnote");
		this.HOLD_OFF = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLDOFF, "se_longtap_holdnote_off");
		// Each miss sound has its own key and falls back to the shared note-miss constant.
		this.SINGLE_MISS = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE_MISS, ResourceNameConstants.NOTEMISS);
		this.DOUBLE_MISS = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE_MISS, ResourceNameConstants.NOTEMISS);
		this.SCRATCH_MISS = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH_MISS, ResourceNameConstants.NOTEMISS);
		this.FLICK_MISS = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK_MISS, ResourceNameConstants.NOTEMISS);
		this.HOLD_MISS = PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD_MISS, ResourceNameConstants.NOTEMISS);
		// The full-combo sound cannot be chosen by the player and always takes the constant.
		this.FULLCOMBO = ResourceNameConstants.FULLCOMBO;
	}
}
