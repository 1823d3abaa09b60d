/*
 * Holds one shared paging state over a tips set. SetupTips loads a set and resets to page 1, and
 * GoNext and GoBack move through its content list, wrapping at either end when looping is on.
 * Pages are counted from 1, so the current entry sits at index page minus 1. Without looping,
 * moving past the last page clears the set, while moving before the first just returns null.
 */
using System;
using UnityEngine;

/// <summary>
/// チップス表示内容のマネージャのクラス
/// </summary>
public class STTipsManager
{
    /// <summary>
    /// チップス表示内容のマネージャのインスタンス
    /// </summary>
    private static STTipsManager _instance;

    /// <summary>
    /// チップスが纏めるデータのインスタンス
    /// </summary>
    private STTips _tips;

    /// <summary>
    /// ループ情報
    /// </summary>
    private bool _isLoop;

    /// <summary>
    /// ページ情報
    /// </summary>
    private int _currentPage = 1;

    /// <summary>
    /// チップス表示内容のマネージャのインスタンスの取得
    /// </summary>
    public static STTipsManager instance {
        get {
            // Created on first access and reused after that.
            if (_instance == null) {
                _instance = new STTipsManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// データのセットアップ
    /// </summary>
    /// <param name="tips">チップスが纏めるデータ</param>
    /// <param name="isLoop">ループ情報</param>
    public void SetupTips(STTips tips, bool isLoop = false) {
        _tips = tips;
        _currentPage = 1;
        _isLoop = isLoop;
    }

    /// <summary>
    /// データのセットアップ終了
    /// </summary>
    private void FinishTips() {
        _tips = null;
        _currentPage = 1;
    }

    /// <summary>
    /// ページ内容の取得
    /// </summary>
    public STTips tips {
        get {
            return _tips;
        }
    }

    /// <summary>
    /// ループ情報の取得
    /// </summary>
    public bool isLoop {
        get {
            return _isLoop;
        }
    }

    /// <summary>
    /// ページ情報を元に現在選択されているページの情報を返す
    /// </summary>
    public STTipsContent GetCurrentTipsContent() {
        if (_tips == null) {
            return null;
        }

        // Page 1 reads entry 0.
        return _tips.contentList [_currentPage - 1];
    }

    /// <summary>
    /// 選択ページを一つ進める
    /// </summary>
    public STTipsContent GoNext() {
        // With 5 entries and page 5 this branch runs: looping returns page 1; otherwise the set is
        // cleared and null is returned.
        if (_tips.contentList.Count <= _currentPage) {
            if (_isLoop) {
                _currentPage = 1;
                return this.GetCurrentTipsContent();
            }
            
            this.FinishTips();
            return null;
        }

        _currentPage ++;

        return this.GetCurrentTipsContent();
    }

    /// <summary>
    /// 選択ページを一つ戻す
    /// </summary>
    public STTipsContent GoBack() {
        if (_currentPage <= 1) {
            if (_isLoop) {
                // Looping back from page 1 jumps to the last page, for example page 5 of 5.
                _currentPage = _tips.contentList.Count;
            } else {
                return null;
            }
        } else {
            _currentPage --;
        }

        return this.GetCurrentTipsContent();
    }
}
