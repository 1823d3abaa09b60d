/*
 * Represents one rank row with a name, rating, display order and image key. The name property
 * resolves to localized text on each read. The sprite property fetches the rank image through
 * STClassMaster and caches it once found.
 */
using UnityEngine;

[System.Serializable]
public class STClass : STSuperMasterDataModel
{
    public static readonly string TABLE_NAME = "ranking_table";

    [SerializeField]
    private string _name;
    [SerializeField]
    private int _rating;
    [SerializeField]
    private int _order;
    [SerializeField]
    private string _imageKey;

    /// <summary>
    /// Not serialized; filled lazily by the sprite getter.
    /// </summary>
    private Sprite _sprite = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">Table Id</param>
    /// <param name="imageKey">イメージリソースのキー</param>
    /// <param name="name">ランク名</param>
    /// <param name="rating">適正スコア評価</param>
    /// <param name="order">順番</param>
	public STClass(int id, string imageKey, string name, int rating, int order)
		: base(id)
    {
        _name = name;
        _rating = rating;
        _order = order;
        _imageKey = imageKey;
    }

    /// <summary>
    /// ランク名を取得
    /// </summary>
    public string originName
    {
        get { return _name; }
    }

    /// <summary>
    /// ランク名を取得（Localizedされているもの）
    /// </summary>
    public string name
    {
        get 
        {
            // A name with the separator is treated as a localized format plus one argument. For
            // "A・B", the localized text for key A is used as the format and B fills its
            // placeholder; any third segment is ignored.
            if (_name.Contains("・"))
            {
                string[] str = _name.Split('・');
                // string.Formatにはまずformat（元の書式）、引数（フォーマット化したい項目）の順で記述
                return string.Format(CLLanguageManager.Instance.GetLocalizedText(str[0]), str[1]);
            }
            
            return CLLanguageManager.Instance.GetLocalizedText(_name); 
        }
    }

    /// <summary>
    /// 適正スコア Rating
    /// </summary>
    public int rating
    {
        get { return _rating; }
    }

    /// <summary>
    /// 順序
    /// </summary>
    public int order
    {
        get { return _order; }
    }

    /// <summary>
    /// ランクのイメージキー
    /// </summary>
    public string imageKey
    {
        get { return _imageKey; }
    }

    /// <summary>
    /// イメージ
    /// </summary>
    public Sprite sprite
    {
        get
        {
            // The lookup is retried on every read while it returns null, so only a found sprite is
            // cached.
            if(_sprite == null)
            {
                _sprite = STClassMaster.GetRankImageByKey(_imageKey);
            }
            return _sprite;
        }
    }
}
