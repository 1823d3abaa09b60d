using CLViews;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ゲーム中の表示するオーブショップ画面の
/// 表示、制御、挙動などの管理を受け持ちます。
/// </summary>
public class STGameSceneOrbShopView : STOrbShopTabMenuView
{
    /// <summary>
    /// ゲーム中オーブショップの挙動を制御するアニメーションクラス
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    [SerializeField]
    private CLButtonView _cancelButton = null;

    /// <summary>
    /// ショップを終了した時に発生するイベント
    /// </summary>
    [SerializeField]
    private UnityAction _onShopClosed = null;

    // Use this for initialization
    void Start()
    {
        // Setup is inherited from STOrbShopTabMenuView.
        Setup();
    }

    /// <summary>
    /// オーブショップを表示させます
    /// </summary>
    public void ShowShop(UnityAction onClosed)
    {
        _animator.Play("ShopShow", 0, 0f);
        _cancelButton.SetButtonActive(true);
        // Stored at every show; HideShop invokes it, so the shop must be shown before it is
        // hidden.
        _onShopClosed = onClosed;
    }

    /// <summary>
    /// オーブショップを非表示にさせます
    /// </summary>
    public void HideShop()
    {
        // Disables cancel right away, so a second tap during the hide animation cannot fire the
        // callback again.
        _animator.Play("ShopHide", 0, 0f);
        _cancelButton.SetButtonActive(false);
        _onShopClosed.Invoke();
    }

    /// <summary>
    /// キャンセルボタンが押された時に呼ばれます
    /// </summary>
    public void OnCacelButtonClicked()
    {
        HideShop();
    }
}
