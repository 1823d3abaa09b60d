/*
 * Fills one pager page with a sprite and a message. It hides the image when the sprite is null,
 * and hides the text when the message is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STSpritePagerDialogPageView : MonoBehaviour
{
    [SerializeField] private CLImageView _image = null;
    [SerializeField] private CLTextView _text = null;

    public void Setup(Sprite sprite, string message)
    {
        if (sprite == null)
        {
            _image.gameObject.SetActive(false);
        }
        else
        {
            _image.SetSprite(sprite);
        }

        if (string.IsNullOrEmpty(message))
        {
            _text.gameObject.SetActive(false);
        }
        else
        {
            _text.SetText(message);
        }
    }
}
