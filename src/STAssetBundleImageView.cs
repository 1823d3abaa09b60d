/*
 * Shows a sprite loaded from an asset bundle in an image view, with an optional count label. The
 * model resolves its sprite by bundle id and file name, and the view draws it once Setup hands
 * over a model.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STAssetBundleImageModel : STDrawableModel
{
    public STAssetBundleImageModel(int assetBundleId , string imageFileName)
        : base(assetBundleId , imageFileName)
    {
    }

    protected override Sprite GetSpriteByName()
    {
        // Loads the sprite from the bundle identified by id, under the file name stored by the
        // base class.
        return CLAssetBundleManager.instance.LoadAsset<Sprite>(id, _imageFileName);
    }
}

public class STAssetBundleImageView : MonoBehaviour
{
    [SerializeField] private CLImageView _itemImage = null;
    [SerializeField] private CLNumberLabelView _countLabel = null;
    private STAssetBundleImageModel _model = null;

    public void Setup(STAssetBundleImageModel model)
    {
        _model = model;
        SetupImage();
    }

    private void SetupImage()
    {
        if (_itemImage == null)
        {
            return;
        }

        _itemImage.SetSprite(_model.image);
    }

    public void SetCount(int count)
    {
        if (_countLabel == null)
        {
            return;
        }

        // A count of zero or less leaves the label as it was rather than writing a value.
        if (0 < count)
        {
            _countLabel.SetValue(count);
        }
    }
}
