/*
 * Groups a tips entry's id with its list of content items; the list reference passed in is stored
 * and returned as is.
 */
using System.Collections.Generic;
using UnityEngine;

public class STTips : STSuperMasterDataModel {
	public static readonly string TABLE_NAME = "tips_table";

	//データ要素
	private List<STTipsContent> _contentList;

    public STTips (int id, List<STTipsContent> contentList) : base (id)
    {
		_contentList = contentList;
	}

	// Tips内容のリスト
	public List<STTipsContent> contentList {
		get { return _contentList; }
	}

}
