/*
 * Stores chapters in a singleton dictionary keyed by chapter id and attaches sub-chapters to
 * chapters already registered. Chapters must be registered before their sub-chapters, because
 * RegisterSubChapter only looks them up.
 */
using System.Collections.Generic;
using UnityEngine;

public class STChapterMaster : STModelManager<STChapterMaster> {

	private Dictionary<int, STChapter> _dataMap = new Dictionary<int, STChapter>();

	//チャプター情報
	public Dictionary<int, STChapter> chapterList {
		get { return _dataMap; }
	}
		
	//チャプター情報をクリア
	public void Clear() {
		_dataMap.Clear();
	}

	//チャプター情報を登録
	public bool RegisterChapter(STChapter chapter, bool isOverride) {
		return Register(_dataMap, chapter.id, chapter, isOverride);
	}

	//サブチャプターを追加
	public bool RegisterSubChapter(STSubChapter subChapter) {
		// A sub-chapter whose parent chapter id is not registered is dropped and reported with
		// false.
		if(!_dataMap.ContainsKey(subChapter.chapter)) {
			return false;
		}
		STChapter chapter = _dataMap[subChapter.chapter];
		chapter.AddSubChapter(subChapter);
		return true;
	}

	//チャプターを取得
	public STChapter FindChapterById(int chapterId) {
		return FindByKey(_dataMap, chapterId, null);
	}
}
