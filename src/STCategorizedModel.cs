using UnityEngine;

/// <summary>
/// カテゴリ化した各データベクラスのスーパークラス
/// </summary>
public class STCategorizedModel : STSuperMasterDataModel
{
    // データコンポーネント
    // カテゴリーID
    private int _categoryId;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public STCategorizedModel(int id) : base(id)
    { }

    /// <summary>
    /// カテゴリーID
    /// </summary>
    public int categoryId
    {
        get { return _categoryId; }
    }

    /// <summary>
    /// カテゴリーセッター
    /// </summary>
    /// <param name="category">カテゴリー</param>
    public void SetCategory(STCategory category)
    {
        // Only the id is kept; the category is looked up again when needed.
        _categoryId = category.id;
    }

    /// <summary>
    /// Looks the category up by the stored id in the category manager.
    /// </summary>
    public STCategory GetCategory()
    {
        return STModelManager<STCategoryManager>.instance.FindCategory(_categoryId);
    }
}
