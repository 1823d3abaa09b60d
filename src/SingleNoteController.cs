/*
 * Single note controller that, when the note starts moving, shows its child sprite and starts that
 * child's animator setup before the base movement begins.
 */
using UnityEngine;

/// <summary>
/// シングルノートのノートのスタート処理
/// </summary>
[RequireComponent(typeof(SingleNoteTouchController))]
public class SingleNoteController : BaseNoteController
{
    //virtualメソッド
    //セットアップメソッド
    public override void SetUp(NoteVariables data)
    {
        base.SetUp(data);

        return;
    }

    //アニメーションを開始するメソッド
    protected override void Move()
    {
        GameObject childNote = GetChildNote();
        childNote.SetActive(true);
        // The child is activated before BaseNoteAnimatorController.SetUp is called.
        childNote.GetComponent<BaseNoteAnimatorController>().SetUp();

        base.Move();
    }
}
