using UnityEngine;

[RequireComponent(typeof(FlickNoteTouchController))]
public class FlickNoteController : BaseNoteController 
{
    // note流する向き
    public    int noteDirection
    {
        get; 
        set;
    }
    
    // Init parameter
    // data.flickType は向きを指す　0なら左向き1で右向き
    public override void SetUp(NoteVariables data)
    {
        base.SetUp(data);
        
        // x 0 y 0 z 
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180 * (data.flickType - 1)));
        noteDirection = data.flickType - 1;
    }
    
    protected override void Move()
    {
        /* Child GameObject Settings And Parent GameObject Move Action */
        // GetChildNote()で移動する
        var flickNote = GetChildNote();
        
        GetChildNote().GetComponent<BaseNoteAnimatorController>().SetUp();
        // The child is reset to no rotation here, overriding the lane rotation that GetChildNote
        // applied.
        flickNote.transform.localEulerAngles = new Vector3(0, 0, 0);
        flickNote.SetActive(true);
        
        base.Move();
    }
}
