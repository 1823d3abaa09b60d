/*
 * Static formulas for score and gauge tuning. A level-based factor scales the sum of a character's
 * energy, soul and mind into a base score. That score is either divided by the note count or
 * spread across note types by weight and bonus to predict a total. A separate step function maps
 * combo progress to a gauge speed factor.
 */
using UnityEngine;

/// <summary>
/// PowerやComboによるBUFF増減を計算する
/// </summary>
public class STGameUtility
{
	/// <summary>
	/// 基準値
	/// </summary>
	/// 
	public static float GetScoreMusicFactor(int level)
	{
		// Linear in level: level 10 gives 10 * 0.05 + 1.45 = 1.95.
		return level * 0.05f + 1.45f;
	}

	public static readonly float BASE_CHARACTER_POWER = 1300;
	public static readonly int BASE_SCORE_FACTOR = 30;


	/// <summary>
	/// フィーバー時係数
	/// </summary>
	public static readonly float FEVER_BASE_FACTOR = 1.2f;

	/// <summary>
	/// 各ノートスコア係数
	/// </summary>
	public static readonly float SINGLE_SCORE_FACTOR = 0.1f;

	public static readonly float DOUBLE_SCORE_FACTOR = 0.2f;

	public static readonly float HOLD_SCORE_FACTOR = 0.25f;

	public static readonly float FLICK_SCORE_FACTOR = 1.35f;

	public static readonly float SCRATCH_SCORE_FACTOR = 0.18f;

	/// <summary>
	/// 各ノートスコア比重
	/// </summary>
	public static readonly float SINGLE_OCCUPIED = 0.4f;

	public static readonly float DOUBLE_OCCUPIED = 0.21f;

	public static readonly float HOLD_OCCUPIED = 0.15f;

	public static readonly float FLICK_OCCUPIED = 0.03f;

	public static readonly float SCRATCH_OCCUPIED = 0.21f;

	public static float GetBaseCharacterPower()
	{
		return BASE_CHARACTER_POWER;
	}

	/// <summary>
	/// Temp結果スコア予測
	/// </summary>
	/// <param name="parameter">パラメータ</param>
	/// <param name="musicLevel">Musicのレベル</param>
	public static int GetPredictionScore(
		STCharacterParameter parameter,
		int musicLevel)
	{
		float feverFactor = 1.25f;
		float levelEffect = GetScoreMusicFactor(musicLevel);
		float baseScore = (parameter.energy + parameter.soul + parameter.mind) * levelEffect * BASE_SCORE_FACTOR;

		// Each type takes its weight share of baseScore plus that share times its bonus factor,
		// and the five weights sum to 1.0. With energy + soul + mind = 100 at level 10, baseScore
		// = 100 * 1.95 * 30 = 5850. The five terms add to about 7007, which the 1.25 factor lifts
		// to about 8758 before truncation.
		float single = baseScore * SINGLE_OCCUPIED + baseScore * SINGLE_OCCUPIED * SINGLE_SCORE_FACTOR;
		float dobule = baseScore * DOUBLE_OCCUPIED + baseScore * DOUBLE_OCCUPIED * DOUBLE_SCORE_FACTOR;
		float hold = baseScore * HOLD_OCCUPIED + baseScore * HOLD_OCCUPIED * HOLD_SCORE_FACTOR;
		float flick = baseScore * FLICK_OCCUPIED + baseScore * FLICK_OCCUPIED * FLICK_SCORE_FACTOR;
		float scratch = baseScore * SCRATCH_OCCUPIED + baseScore * SCRATCH_OCCUPIED * SCRATCH_SCORE_FACTOR;

		int predictionScore = (int)((single + dobule + hold + flick + scratch) * feverFactor);

		return predictionScore;
	}

	public static int GetBaseNoteScore(
		STCharacterParameter parameter,
		int musicLevel,
		int noteLength)
	{
		float levelEffect = GetScoreMusicFactor(musicLevel);
		float baseScore = (parameter.energy + parameter.soul + parameter.mind) * levelEffect * BASE_SCORE_FACTOR;
		// Truncates toward zero, and noteLength must be positive; a baseScore of 5850 over 500
		// notes gives 11.
		return (int)(baseScore / noteLength);

	}

	/// <summary>
	/// combo数によるゲージ再生速度の係数
	/// </summary>
	public static float GetComboFactor(int combo, int notesLength)
	{
		// Thresholds are fractions of the note count truncated to int. With 500 notes they are
		// roughly 5, 20, 30 and so on up to 100, so a combo of 25 gets 1.2 and 150 gets 2.0. With
		// few notes the first threshold truncates to zero, so even combo 0 skips the 1.0 step, and
		// with zero notes every non-negative combo gets 2.0.
		if (combo < (int)(notesLength * 0.01f))
			return 1.0f;
		else if (combo < (int)(notesLength * 0.04f))
			return 1.1f;
		else if (combo < (int)(notesLength * 0.06f))
			return 1.2f;
		else if (combo < (int)(notesLength * 0.08f))
			return 1.3f;
		else if (combo < (int)(notesLength * 0.10f))
			return 1.4f;
		else if (combo < (int)(notesLength * 0.12f))
			return 1.5f;
		else if (combo < (int)(notesLength * 0.14f))
			return 1.6f;
		else if (combo < (int)(notesLength * 0.16f))
			return 1.7f;
		else if (combo < (int)(notesLength * 0.18f))
			return 1.8f;
		else if (combo < (int)(notesLength * 0.20f))
			return 1.9f;
		else
			return 2.0f;
	}
}
