/*
 * Swaps the sprites of the single-note and double-note preview objects between a normal set and a
 * changed-color set. Start applies the saved DataManager.IsNoteColorChangeFlag directly, with no
 * animation. OnUpdateColorSchemeMainView instead fades every preview object out, swaps the sprites
 * when the fade-out ends, and then fades them back in, so the swap happens while the notes are
 * invisible. Both fades reuse one TweenAlpha per object, which SetUpFadeAnimation creates or
 * resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorSchemeMainView : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    GameObject[] m_colorChangeSingleNote;
    [SerializeField]
    GameObject[] m_colorChangeDoubleNote;
    [SerializeField]
    Sprite m_singleNoteSprite;
    [SerializeField]
    Sprite m_singleNoteChangeColorSpriteSprite;
    [SerializeField]
    Sprite m_doubleNoteSprite;
    [SerializeField]
    Sprite m_doubleNoteChangeColorSprite;
    #endregion
    /// <summary>
    /// Timing shared by the fade-out and the fade-in: no delay and half a second each, so a full
    /// color change takes about one second.
    /// </summary>
    private float m_fadeDelayTime = 0.0f;
    private float m_fadeAnimationTime = 0.5f;

    private void Start()
    {
        //アニメーションは無しで色だけ変更します
        ChangeNoteColor(DataManager.IsNoteColorChangeFlag);
    }
    /// <summary>
    /// スキンカラーの変更
    /// </summary>
    private void ChangeNoteColor(bool noteColorSchemeOn)
    {
        Sprite singleSprite = m_singleNoteSprite;
        Sprite doubleNoteSprite = m_doubleNoteSprite;
        if (noteColorSchemeOn)
        {
            singleSprite = m_singleNoteChangeColorSpriteSprite;
            doubleNoteSprite = m_doubleNoteChangeColorSprite;
        }
        // Every object in both arrays needs a UI2DSprite; the flag decides which sprite of each
        // pair gets assigned.
        for (int i = 0; i < m_colorChangeSingleNote.Length; i++)
        {
            m_colorChangeSingleNote[i].GetComponent<UI2DSprite>().sprite2D = singleSprite;
        }
        for (int i = 0; i < m_colorChangeDoubleNote.Length; i++)
        {
            m_colorChangeDoubleNote[i].GetComponent<UI2DSprite>().sprite2D = doubleNoteSprite;
        }
    }

    public void OnUpdateColorSchemeMainView(bool noteColorSchemeOn)
    {
        //現在の見え方はフェードアウトしてフェードインさせる
        UpdateNoteViewFadeOutAnimation(noteColorSchemeOn);
    }

    private void UpdateNoteViewFadeOutAnimation(bool noteColorSchemeOn)
    {
        //Fade out animation;
        //単ノーツ譜面
        List<TweenAlpha> singleTweenList = SetUpFadeAnimation(m_colorChangeSingleNote, 1.0f, 0.0f, m_fadeAnimationTime, m_fadeDelayTime);
        //両ノーツ譜面
        List<TweenAlpha> doubleTweenList = SetUpFadeAnimation(m_colorChangeDoubleNote, 1.0f, 0.0f, m_fadeAnimationTime, m_fadeDelayTime);
        //単ノーツと両ノーツのリストをマージする
        singleTweenList.AddRange(doubleTweenList);
        // The callback is attached only to the last tween of the merged list and is removed after
        // its first call. Every tween shares the same delay and duration, so that one tween
        // finishing marks the end of the whole fade-out. The two arrays together must hold at
        // least one object, because Count - 1 is used as an index.
        EventDelegate.Add(singleTweenList[singleTweenList.Count - 1].onFinished, 
            () =>                                                 { CallbackNoteFadeOutAnimation(noteColorSchemeOn); }, 
            true);

        for (int i = 0; i < singleTweenList.Count; i++)
        {
            //アニメーションを実行
            singleTweenList[i].enabled = true;
        }
    }

    /// <summary>
    /// Runs once the fade-out ends: the sprites change while the notes are at zero alpha, then the
    /// notes fade back to full alpha.
    /// </summary>
    private void CallbackNoteFadeOutAnimation(bool noteColorSchemeOn)
    {
        ChangeNoteColor(noteColorSchemeOn);
        UpdateNoteViewFadeInAnimation();
    }

    private void UpdateNoteViewFadeInAnimation()
    {
        //Fade in animation;
        //単ノーツ譜面
        List<TweenAlpha> singleTweenList = SetUpFadeAnimation(m_colorChangeSingleNote, 0.0f, 1.0f, m_fadeAnimationTime, m_fadeDelayTime);
        //両ノーツ譜面
        List<TweenAlpha> doubleTweenList = SetUpFadeAnimation(m_colorChangeDoubleNote, 0.0f, 1.0f, m_fadeAnimationTime, m_fadeDelayTime);
        //単ノーツと両ノーツのリストをマージする
        singleTweenList.AddRange(doubleTweenList);

        for (int i = 0; i < singleTweenList.Count; i++)
        {
            //アニメーションを実行
            singleTweenList[i].enabled = true;
        }
    }

    /// <summary>
    /// Builds one TweenAlpha per object that runs from fromValue to toValue. An object without the
    /// component gets one from TweenAlpha.Begin. In either case the tween's fields are then
    /// overwritten and ResetToBeginning rewinds it, so a tween left over from an earlier fade
    /// restarts from fromValue. The caller enables the tweens.
    /// </summary>
    private List<TweenAlpha> SetUpFadeAnimation(GameObject[] noteArray, float fromValue, float toValue, float duration, float delay)
    {
        var tweenList = new List<TweenAlpha>();
        for (int i = 0; i < noteArray.Length; i++)
        {
            TweenAlpha ta = noteArray[i].GetComponent<TweenAlpha>();
            if (ta == null)
                ta = TweenAlpha.Begin(noteArray[i], duration, toValue);
            ta.duration = duration;
            ta.from = fromValue;
            ta.to = toValue;
            ta.delay = delay;
            ta.ResetToBeginning();
            tweenList.Add(ta);
        }
        return tweenList;
    }
}
