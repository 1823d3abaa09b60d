/*
 * Scratch note controller that, once the note starts moving, turns the child sprite by 90 degrees
 * about z and shows it before the base movement begins.
 */
using UnityEngine;

/// <summary>
/// スクラッチノートのクラス
/// </summary>
public class ScratchNoteController : BaseNoteController
{
    //virtualメソッド
    //セットアップデータ
    public override void SetUp(NoteVariables data)
    {
        base.SetUp(data);
    }

    //ノートの動きがはじまったら子ノートを回転させてアクティブにする
    protected override void Move()
    {
        //noteSetobj下スプライトオブジェクトを回す
        GameObject note = GetChildNote();
        // Rotate adds to the child's current rotation rather than setting an absolute angle.
        note.transform.Rotate(new Vector3(0, 0, 90));
        note.SetActive(true);

        base.Move();
    }
}
