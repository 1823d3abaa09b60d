/*
 * Starts a play from the start screen. It clears the fever-entered flag, then asks the play data
 * manager to build play data from the selected song, the score for the selected difficulty and the
 * current play mode. Subclasses must fill both protected fields before the play button is handled.
 */
using UnityEngine;

/// <summary>
/// ゲーム開始画面の挙動を受け持つ基底クラスです。
/// </summary>
public class STBaseGameStartView : MonoBehaviour
{
    /// <summary>
    /// 選択中の曲
    /// </summary>
    protected STMusic _selectedMusicData;

    /// <summary>
    /// 選択中の難易度
    /// </summary>
    protected Difficulty _selectedDifficulty;

    /// <summary>
    /// プレイボタンを押された時に呼ばれます
    /// </summary>
    /// <returns></returns>
    public virtual bool OnClickPlayButton()
    {
        STDetailPlayDataManager.instance.SetIsEnteredFever(false);

        var scoreData = _selectedMusicData.GetScoreData(_selectedDifficulty);
        var dataMngr = DataManager.GetInstance();
        // The result of CreatePlayData is passed straight through: false when it fails and true
        // otherwise.
        var isSucceeded = STPlayDataManager.instance.CreatePlayData(dataMngr.playMode, _selectedMusicData, scoreData);
        if (!isSucceeded)
        {
            return false;
        }
        return true;
    }
}
