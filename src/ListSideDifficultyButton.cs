/*
 * Cycles the selected difficulty through E, N and H and asks the list scene to refresh with
 * animation. The position in the cycle is re-read from DataManager on each click.
 */
using System;
using UnityEngine;

public class ListSideDifficultyButton : MonoBehaviour
{
    int index;
    string[] diffs=new string[]{"E","N","H"};

    void Start(){
        CalcIndex();
    }

    public void OnClickDifficultyButtonCallBack()
    {
        // The index is re-read before stepping because DataManager.difficultyType may have been
        // changed elsewhere since the last click.
        CalcIndex();

        // The modulo wraps the cycle: from H (index 2), 3 % 3 gives 0, so the next difficulty is
        // E.
        index++;
        index = index%diffs.Length;

        DataManager.difficultyType = diffs[index];

        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHCHANGEDIFFICULTYBUTTON);

        ListSceneManager.s_instance.OnUpdateListViewWithAnimation();
    }

    void CalcIndex()
    {
        // If the stored difficulty is not in the array, such as "EH", index keeps its previous
        // value, which is 0 before any match.
        for (var i = 0; i < diffs.Length; i++)
        {
            if(diffs[i].Equals(DataManager.difficultyType)){
                index = i;
                break;
            }
        }
    }
}
