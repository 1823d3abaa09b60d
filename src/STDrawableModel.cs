/*
 * Adds a lazily loaded sprite to a categorized model. On first read, image calls the overridable
 * GetSpriteByName and caches the result; this base version returns null.
 */
using UnityEngine;

/// <summary>
/// カテゴリ化した画像付きの各データベクラスのスーパークラス
/// </summary>
public class STDrawableModel : STCategorizedModel
{
    private Sprite _image;
    protected string _imageFileName = string.Empty;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="imageFileName">イメージファイル名</param>
    public STDrawableModel(int id, string imageFileName = "") : base(id)
    {
        _imageFileName = imageFileName;
    }

    public string imageFileName
    {
        get { return _imageFileName; }
        // Changing the file name does not clear a sprite already cached in image.
        set { _imageFileName = value; }
    }

    public Sprite image
    {
        get
        {
            if(_image == null)
            {
                _image = GetSpriteByName();
            }
            return _image;
        }
        set { _image = value; }
    }

    protected virtual Sprite GetSpriteByName()
    {
        return null;
    }
}
