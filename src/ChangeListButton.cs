/*
 * Switches the song list between its Normal and Another types and animates a pair of button
 * sprites and name labels to show which one is active. Start reads the list type from DataManager
 * and snaps each label to its selected or unselected position and scale. A click advances the
 * type, swaps the difficulty, tweens every sprite and label, and then asks ListSceneManager to
 * fade out the list. Index 0 of each sprite and label array belongs to Normal and index 1 to
 * Another, as GetActiveOnNum maps them.
 */
using UnityEngine;

public class ChangeListButton : MonoBehaviour
{
    /// <summary>
    /// The button cycles the two list types, Normal and Another.
    /// </summary>
    public static readonly int LISTTYPE_LENGTH = 2;

    /// <summary>
    /// Mirrors DataManager.listType as an int. ChangeValue increments it and writes it back, so the
    /// first click moves to the other type.
    /// </summary>
    private int index;

    /// <summary>
    /// Each pair is indexed by the enums below: positions by ArrayPosType, scales by ArrayScaleType
    /// and rotations by ArrayRotateType.
    /// </summary>
    [SerializeField] private Vector3[] m_positionArrayNameSprite = new Vector3[] { new Vector3(0, 5, 0), new Vector3(27f, -21, 0) };
    [SerializeField] private Vector3[] m_scaleArrayNameSprite = new Vector3[] { new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1, 1, 1) };
    [SerializeField] private Vector3[] m_rotationArrayButtonSprite = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, -360) };

    enum ArrayPosType { SELECT, NOTSELECT }
    enum ArrayScaleType { SMALL, NORMAL }
    enum ArrayRotateType { FROM, TO }

    [SerializeField] private GameObject[] m_buttonSprite = null;
    [SerializeField] private GameObject[] m_nameLabel = null;
    [SerializeField] private string[] m_changeListButtonNameStr = null;

    /// <summary>
    /// Static, so it is shared by all instances. Entering Another saves the current difficulty here
    /// and forces "SP"; returning to Normal restores it. Starts as "N".
    /// </summary>
    private static string beforeDifficultyType = "N";

    void Start()
    {
        index = (int)DataManager.listType;

        ChangeListButtonSprite();

        int activeOnNum = GetActiveOnNum();

        float buttonValue = 0;
        float spriteAlphaValue = 0;
        int scaleValue = 0;
        int posValue = 0;


        int nameLabelLength = m_nameLabel.Length;
        for (int i = 0; i < nameLabelLength; i++)
        {
            // With the default arrays, the active entry gets label alpha 1, scale 1 and position
            // (0, 5, 0). The other gets alpha 0.5, scale 0.7 and position (27, -21, 0).
            if (i == activeOnNum)
            {
                buttonValue = 1;
                spriteAlphaValue = 1;
                scaleValue = (int)ArrayScaleType.NORMAL;
                posValue = (int)ArrayPosType.SELECT;

            }
            else
            {
                buttonValue = 0.5f;
                spriteAlphaValue = 0f;
                scaleValue = (int)ArrayScaleType.SMALL;
                posValue = (int)ArrayPosType.NOTSELECT;
            }

            // Only the label tween's target alpha is set here; the label's scale and position are
            // applied directly. Only the button sprite's alpha tween is enabled.
            m_nameLabel[i].GetComponent<TweenAlpha>().to = buttonValue;
            m_nameLabel[i].transform.localScale = m_scaleArrayNameSprite[scaleValue];
            m_nameLabel[i].transform.localPosition = m_positionArrayNameSprite[posValue];

            TweenAlpha spriteTA = m_buttonSprite[i].GetComponent<TweenAlpha>();
            spriteTA.to = spriteAlphaValue;
            spriteTA.enabled = true;
        }
    }

    public void OnClickChangeListButtonCallBack()
    {
        ChangeValue();
        ChangeAnimation();
        ChangeList();
    }

    private void ChangeValue()
    {
        index = index + 1;
        // Wraps the index into 0..1: Another + 1 goes back to Normal.
        index = NGUIMath.RepeatIndex(index, LISTTYPE_LENGTH);

        DataManager.listType = (DataManager.ListType)index;

        // Normal restores the difficulty saved when Another was entered. Another saves the current
        // one first, then forces "SP".
        switch (DataManager.listType)
        {
            case DataManager.ListType.Normal:
                DataManager.difficultyType = beforeDifficultyType;
                break;
            case DataManager.ListType.Another:
                beforeDifficultyType = DataManager.difficultyType;
                DataManager.difficultyType = "SP";
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    private void ChangeAnimation()
    {
        // The active button's sprite name is swapped before the tweens start, so the newly active
        // button shows its graphic during the animation.
        ChangeListButtonSprite();

        float duration = 1f;
        float delay = 0f;

        float spriteAlphaValue = 0;

        int scaleValue = 0;
        float spriteScaleValue = 0;

        int posValue = 0;

        int activeOnNum = GetActiveOnNum();

        int nameLabelLength = m_nameLabel.Length;
        for (int i = 0; i < nameLabelLength; i++)
        {
            if (i == activeOnNum)
            {
                spriteAlphaValue = 1;
                spriteScaleValue = 1;
                scaleValue = (int)ArrayScaleType.NORMAL;
                posValue = (int)ArrayPosType.SELECT;
            }
            else
            {
                spriteAlphaValue = 0f;
                spriteScaleValue = 0.5f;
                scaleValue = (int)ArrayScaleType.SMALL;
                posValue = (int)ArrayPosType.NOTSELECT;
            }

            // Every tween starts from the object's current alpha, rotation, scale or position. A
            // click during a running animation therefore continues from where it is, with no jump.
            float fromAlpha = m_buttonSprite[i].GetComponent<UISprite>().alpha;
            TweenAlpha spriteTA = SetupTweenAlpha(m_buttonSprite[i], fromAlpha, spriteAlphaValue, duration, delay);

            Vector3 fromRotation = m_buttonSprite[i].transform.localRotation.eulerAngles;
			// Both sprites rotate toward the TO rotation (z -360 by default), whichever one is
			// selected.
			TweenRotation spriteTR = SetupTweenRotation(m_buttonSprite[i], fromRotation, m_rotationArrayButtonSprite[(int)ArrayRotateType.TO], duration, delay);

            // テキストのアニメーション
            float labelFromAlpha = m_nameLabel[i].GetComponent<UILabel>().alpha;
            // The label alpha target is spriteScaleValue: 1 for the active label and 0.5 for the
            // other.
            TweenAlpha labelTA = SetupTweenAlpha(m_nameLabel[i], labelFromAlpha, spriteScaleValue, duration, delay);

            Vector3 labelFromScale = m_nameLabel[i].transform.localScale;
            TweenScale labelTS = SetupTweenScale(m_nameLabel[i], labelFromScale, m_scaleArrayNameSprite[scaleValue], duration, delay);

            Vector3 LabelFromPosition = m_nameLabel[i].transform.localPosition;
            TweenPosition labelTP = SetupTweenPosition(m_nameLabel[i], LabelFromPosition, m_positionArrayNameSprite[posValue], duration, delay);

            // All five tweens are configured before any is enabled, so they start in the same
            // frame with the same duration.
            spriteTA.enabled = true;
            labelTA.enabled = true;
            labelTS.enabled = true;
            labelTP.enabled = true;
            spriteTR.enabled = true;

        }
    }

    private void ChangeList()
    {
        ListSceneManager.s_instance.CallChangeListAnimationFadeOut();
    }

    /// <summary>
    /// Each Setup helper fetches the tween component on the object, sets from, to, duration and
    /// delay, and resets it to its start. The caller enables it.
    /// </summary>
    private TweenAlpha SetupTweenAlpha(GameObject obj, float fromValue, float toValue, float duration, float delay)
    {
        TweenAlpha tweenA = obj.GetComponent<TweenAlpha>();

        tweenA.from = fromValue;
        tweenA.to = toValue;
        tweenA.duration = duration;
        tweenA.delay = delay;

        tweenA.ResetToBeginning();

        return tweenA;
    }

    private TweenScale SetupTweenScale(GameObject obj, Vector3 fromValue, Vector3 toValue, float duration, float delay)
    {
        TweenScale tweenS = obj.GetComponent<TweenScale>();

        tweenS.from = fromValue;
        tweenS.to = toValue;
        tweenS.duration = duration;
        tweenS.delay = delay;

        tweenS.ResetToBeginning();

        return tweenS;
    }

    private TweenPosition SetupTweenPosition(GameObject obj, Vector3 fromValue, Vector3 toValue, float duration, float delay)
    {
        TweenPosition tweenP = obj.GetComponent<TweenPosition>();

        tweenP.from = fromValue;
        tweenP.to = toValue;
        tweenP.duration = duration;
        tweenP.delay = delay;

        tweenP.ResetToBeginning();

        return tweenP;
    }

	private TweenRotation SetupTweenRotation(GameObject obj, Vector3 fromValue, Vector3 toValue, float duration, float delay)
	{
		TweenRotation tweenR = obj.GetComponent<TweenRotation>();

		tweenR.from = fromValue;
		tweenR.to = toValue;
		tweenR.duration = duration;
		tweenR.delay = delay;

		tweenR.ResetToBeginning();

		return tweenR;
	}

    private void ChangeListButtonSprite()
    {
        int activeOnNum = GetActiveOnNum();

        UISprite buttonUISprite = m_buttonSprite[activeOnNum].GetComponent<UISprite>();

        buttonUISprite.spriteName = m_changeListButtonNameStr[activeOnNum];
        buttonUISprite.MakePixelPerfect();
    }

    /// <summary>
    /// Maps Normal to 0 and Another to 1. Any other list type falls back to 0, the Normal slot.
    /// </summary>
    private int GetActiveOnNum()
    {
        int activeOnNum = 0;

        switch (DataManager.listType)
        {
            case DataManager.ListType.Normal:
                activeOnNum = 0;
                break;
            case DataManager.ListType.Another:
                activeOnNum = 1;
                break;
            default:
                activeOnNum = 0;
                break; 
        }

        return activeOnNum;
    }
}
