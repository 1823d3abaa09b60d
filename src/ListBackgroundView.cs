/*
 * Forwards the background spin to its required ListBackgroundAnimatorViewSpecial and shows the
 * cover images for each track.
 */
using UnityEngine;

[RequireComponent (typeof(ListBackgroundAnimatorViewSpecial))]
public class ListBackgroundView : MonoBehaviour
{
    // 背景view
	[SerializeField]
	ListBackgroundAnimatorViewSpecial _backgroundAnimatorView;
    public ListBackgroundCoverImage coverImageStella;

	public void RotateAnimation(){
		_backgroundAnimatorView.RotateAnimation ();
	}

    public void SetUp(Music data)
    {
        // Tracks with id 55 or 57 leave the cover images as they are; every other id shows them.
        switch(data.id)
        {
            case 55:
                break;
            case 57:
                break;
            default:
                coverImageStella.ShowTween();
                break;
        }
    }

    void OnDestroy()
    {
        coverImageStella = null;
    }
}
