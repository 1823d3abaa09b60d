/*
 * Holds one sub-chapter row with its chapter number, name, paid flag and product id. It also keeps
 * a list of song ids, filled after construction through AddMusicId.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class STSubChapter : STSuperMasterDataModel
{
    public static readonly string TABLE_NAME = "subchapter_table";

    [SerializeField]
    private int _chapter;
    [SerializeField]
    private string _name = string.Empty;
    [SerializeField]
    private bool _isPay;
    [SerializeField]
    private string _productId = string.Empty;

    [SerializeField]
    public List<int> musicIdList = new List<int>();

    public STSubChapter(int id, int chapter, string name, bool isPay, string productId) : base(id)
    {
        _chapter = chapter;
        _name = name;
        _isPay = isPay;
        _productId = productId;
    }


    public int chapter
    {
        get { return _chapter; }
    }

    public string name
    {
        get { return _name; }
    }

    public bool isPay
    {
        get { return _isPay; }
    }

    public string productId
    {
        get { return _productId; }
    }

    public void AddMusicId(int id)
    {
        // Appends without checking for duplicates, so adding the same id twice lists it twice. The
        // list is also public and can be changed directly.
        musicIdList.Add(id);
    }
}
