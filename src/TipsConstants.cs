/*
 * Constants for the tips screen. The description and name arrays line up with TipsType by
 * position, so index 0 is the single note in both.
 */
using UnityEngine;

public class TipsConstants 
{
	public enum TipsType
	{
		SINGLENOTE,
		HOLDNOTE,
		DOUBLENOTE,
		FLICKNOTE,
	}
	// ヒントで表示する単語
	public static readonly string[] noteDescriptions = new string[]
	{
		"タイミングよくタップ",
		"線に沿って指をスライドさせる",
		"二つ同時にタップ",
		"矢印の方向にスワイプ",
	};

	public static readonly string[] noteName = new string[]
	{
		"Single Note",
		"Hold Note",
		"Double Note",
		"Flick Note",
	};

    public static readonly string tipsNumSpriteNamePrefix = "TipsNumber";
    public static readonly string tipsNoteSpriteNamePrefix = "TipsNoteSprite";
	public static readonly int doubleTapNotePositionX = 150;
	public static readonly int tipsObjects = 0;
	public static readonly float tipsObjectsFadeInAnimationTime = 0.5F;
	/// <summary>
	/// One shared WaitForSeconds, built from the 0.5 second fade-in time, can be yielded again and
	/// again without a new allocation.
	/// </summary>
	public static readonly WaitForSeconds waitAimationTime = new WaitForSeconds(tipsObjectsFadeInAnimationTime);
}
