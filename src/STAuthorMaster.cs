/*
 * Stores author records in a singleton dictionary keyed by author id, filled through the shared
 * Register helper and read back by id. A missing id gives null from FindAuthorById and the literal
 * name "Unknown" from GetAuthorNameById.
 */
using System.Collections.Generic;

public class STAuthorMaster : STModelManager<STAuthorMaster> {
	// 作者情報 [ key:作者id, value:作者情報 ]
	private Dictionary<int, STAuthor> _dataMap = new Dictionary<int, STAuthor>();
    // 作者情報 //
    public Dictionary<int, STAuthor> authorList {
      get { return _dataMap; }
    }
  
  // クリア //
	public void Clear() {
		_dataMap.Clear();
	}
	// 作者情報を登録する //
	public bool RegisterAuthor(STAuthor author, bool isOverride) {
		// With isOverride false, an id already present keeps its old record and the call returns
		// false.
		return Register(_dataMap, author.id, author, isOverride);
	}

  // 作者情報を取得する //
	public STAuthor FindAuthorById(int authorId) {
		return FindByKey(_dataMap, authorId, null);
	}

	// 作者名を取得する //
    public string GetAuthorNameById(int authorId) {
		STAuthor author = FindByKey(_dataMap, authorId, null);
		if(author == null){
			return "Unknown";
		}else{
        	return author.name;
		}
    }
}
