/*
 * Shows a music cover image in a list and skips all work for guest users. The sprite is reloaded
 * only when the image name changes. After the exit animation it reapplies the current image and
 * plays the enter animation.
 */
using UnityEngine;

public class STListCoverImageView : MonoBehaviour
{

    private string _currentImageName;

    public void SetCoverImage(string imageName)
    {
        if (STPlayer.instance.isGuestUser)
        {
            return;
        }

        if (ChangeCurrentImage(imageName))
        {
            Sprite sprite = STModelManager<STMusicMaster>.instance.GetCoverImage(imageName);
            gameObject.GetComponent<CLViews.CLImageView>().SetSprite(sprite);
        }
    }

    public void OnFinishEnterAnimation()
    {
    }

    public void OnFinishExitAnimation()
    {
        if (STPlayer.instance.isGuestUser)
        {
            return;
        }

        Sprite sprite = STModelManager<STMusicMaster>.instance.GetCoverImage(_currentImageName);
        gameObject.GetComponent<CLViews.CLImageView>().SetSprite(sprite);
        gameObject.GetComponent<Animator>().Play(ResourceNameConstants.RESOURCES_LIST_COVER_ENTER_ANIMATION);
    }

    /// <summary>
    /// Stores the name and returns true only when it differs from the stored one; setting "a" twice
    /// gives true, then false.
    /// </summary>
    public bool ChangeCurrentImage(string imageName)
    {
        if (_currentImageName == imageName)
        {
            return false;
        }

        _currentImageName = imageName;
        return true;
    }
}
