/*
 * Thin wrapper over one UI Image, tagged CLUIType.UIType.CLImage, that exposes its sprite, color,
 * alpha and image type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews
{
    public class CLImageView : CLUIComponentView
    {
        public override CLUIType.UIType GetUiType()
        {
            return CLUIType.UIType.CLImage;
        }

        [SerializeField]
        private Image _image;
        public Image image
        {
            set { _image = value; }
            get { return _image; }
        }

        public void SetSprite(Sprite sprite)
        {
            _image.sprite = sprite;
        }

        public Sprite GetSprite()
        {
            return _image.sprite;
        }

        public void SetColor(Color color)
        {
            _image.color = color;
        }

        public Color GetColor()
        {
            return _image.color;
        }

        public void SetAlpha(float alpha)
        {
            // Only alpha changes, and red, green and blue are copied from the current color. For
            // example, (1, 0.5, 0, 1) with alpha 0.3 becomes (1, 0.5, 0, 0.3).
            _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, alpha);
        }

        public void SetImageType(Image.Type type)
        {
            _image.type = type;
        }

        public Image.Type GetImageType()
        {
            return _image.type;
        }
    }

}
