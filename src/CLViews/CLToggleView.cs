/*
 * Wraps a Unity UI Toggle together with its background image, check image and label, so callers
 * work through one view object. Most methods forward straight to the wrapped Toggle or to the two
 * image views, so the serialized references must be assigned before use. The view also handles
 * pointer down, up and exit, relaying each event to its own UnityEvent, which callers subscribe to
 * through the Add, Remove and Clear methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace CLViews {
  /// <summary>
  /// チェックボックス
  /// </summary>
  public class CLToggleView : CLUIComponentView, IPointerDownHandler , IPointerUpHandler , IPointerExitHandler {
    /// <summary>
    /// チェックボックス
    /// </summary>
    [SerializeField]
    private Toggle _toggle;

    /// <summary>
    /// 対象の画像
    /// </summary>
    [SerializeField]
    private CLImageView _toggleImage;

    /// <summary>
    /// 対象の画像
    /// </summary>
    [SerializeField]
    private CLImageView _toggleSelectedImage;

    /// <summary>
    /// 対象のテキスト
    /// </summary>
    [SerializeField]
    private CLTextView _toggleText;

    /// <summary>
    /// ポインタが指定オブジェクト上で押された場合に呼ばれる関数
    /// </summary>
    protected UnityEvent _onPointerDown = new UnityEvent();

    /// <summary>
    /// ポインタが指定オブジェクト上で離された時に呼ばれる関数
    /// </summary>
    protected UnityEvent _onPointerUp = new UnityEvent();

    /// <summary>
    /// ポインタが指定オブジェクト外に出た場合に呼ばれる関数
    /// </summary>
    protected UnityEvent _onPointerExit = new UnityEvent();

    public Toggle toggle {
      get { return _toggle; }
      set { _toggle = value; }
    }

    /// <summary>
    /// toggleBgImage and toggleImage read and write the same field, as do toggleCheckImage and
    /// toggleSelectedImage, so setting either name of a pair replaces the image for both.
    /// </summary>
    public CLImageView toggleBgImage {
      get { return _toggleImage; }
      set { _toggleImage = value; }
    }

    public CLImageView toggleCheckImage {
      get { return _toggleSelectedImage; }
      set { _toggleSelectedImage = value; }
    }

    public CLImageView toggleImage {
      get { return _toggleImage; }
      set { _toggleImage = value; }
    }

    public CLImageView toggleSelectedImage {
      get { return _toggleSelectedImage; }
      set { _toggleSelectedImage = value; }
    }

    public CLTextView toggleText {
      get { return _toggleText; }
      set { _toggleText = value; }
    }


    /// <summary>
    /// UIタイプを返す。
    /// </summary>
    /// <returns></returns>
    public override CLUIType.UIType GetUiType () {
      // Reports the CLToggle kind of CLUIType.UIType for this view.
      return CLUIType.UIType.CLToggle;
    }

    /// <summary>
    /// 有効設定
    /// </summary>
    /// <param name="enable"></param>
    public override void SetEnable ( bool enable ) {
      // Enabling is expressed through Toggle.interactable, so a disabled toggle stays visible but
      // ignores input; IsEnable reads the same flag back.
      _toggle.interactable = enable;
    }

    /// <summary>
    /// 有効かを判定
    /// </summary>
    public override bool IsEnable () {
      return _toggle.interactable;
    }

    /// <summary>
    /// トグルのグループ設定
    /// </summary>
    /// <param name="group"></param>
    public void SetGroup ( ToggleGroup group ) {
      // Inside a ToggleGroup, Unity keeps at most one toggle of that group on; passing null takes
      // this toggle out of any group.
      _toggle.group = group;
    }

    /// <summary>
    /// トグルのグループ取得
    /// </summary>
    /// <returns></returns>
    public ToggleGroup GetGroup () {
      return _toggle.group;
    }

    /// <summary>
    /// トグルの背景画像設定
    /// </summary>
    /// <param name="sprite"></param>
    [System.Obsolete("Use GetToggleSprite() instead.")]
    public void SetBackGroundSprite ( Sprite sprite ) {
      // Same effect as SetToggleSprite: both write the background image view.
      _toggleImage.SetSprite(sprite);
    }

    /// <summary>
    /// トグルの背景画像取得
    /// </summary>
    [System.Obsolete("Use GetToggleSprite() instead.")]
    public Sprite GetBackGroundSprite () {
      return _toggleImage.GetSprite();
    }

    /// <summary>
    /// トグル自体の画像設定
    /// </summary>
    /// <param name="sprite"></param>
    [System.Obsolete("Use SetSelectedSprite() instead.")]
    public void SetFrontSprite ( Sprite sprite ) {
      // Same effect as SetSelectedSprite: both write the check image view.
      _toggleSelectedImage.SetSprite(sprite);
    }

    /// <summary>
    /// トグル自体の画像取得
    /// </summary>
    [System.Obsolete("Use GetSelectedSprite() instead.")]
    public Sprite GetFrontSprite () {
      return _toggleSelectedImage.GetSprite();
    }

    /// <summary>
    /// トグルの背景画像設定
    /// </summary>
    /// <param name="sprite"></param>
    public void SetToggleSprite ( Sprite sprite ) {
      _toggleImage.SetSprite(sprite);
    }

    /// <summary>
    /// トグルの背景画像取得
    /// </summary>
    public Sprite GetToggleSprite () {
      return _toggleImage.GetSprite();
    }

    /// <summary>
    /// トグル自体の画像設定
    /// </summary>
    /// <param name="sprite"></param>
    public void SetSelectedSprite ( Sprite sprite ) {
      _toggleSelectedImage.SetSprite(sprite);
    }

    /// <summary>
    /// トグル自体の画像取得
    /// </summary>
    public Sprite GetSelectedSprite () {
      return _toggleSelectedImage.GetSprite();
    }

    /// <summary>
    /// オンオフ設定
    /// </summary>
    /// <param name="isOn"></param>
    public void SetIsOn ( bool isOn, UnityAction onSet = null ) {
      // Assigning a new value makes the Toggle raise onValueChanged before onSet runs; assigning
      // the value it already has raises nothing.
      _toggle.isOn = isOn;
      // onSet runs after the assignment whether or not the value changed.
      if (onSet != null) onSet();
    }

    /// <summary>
    /// OnOf状態取得
    /// </summary>
    public bool IsOn () {
      return _toggle.isOn;
    }

    /// <summary>
    /// OnOff切り替え時に呼ばれるコールバック設定
    /// </summary>
    /// <param name="listener"></param>
    public void SetOnValueChangedListener(Toggle.ToggleEvent listener)
    {
      // Replaces the whole onValueChanged event object, so listeners added earlier through
      // AddOnValueChangedListener go away with the old one.
      _toggle.onValueChanged = listener;
    }

    /// <summary>
    /// OnOff切り替え時に呼ばれるコールバック追加
    /// </summary>
    /// <param name="listener"></param>
    public void AddOnValueChangedListener ( UnityAction<bool> listener ) {
      _toggle.onValueChanged.AddListener(listener);
    }

    /// <summary>
    /// OnOff切り替え時に呼ばれるコールバック削除
    /// </summary>
    /// <param name="listener"></param>
    public void RemoveOnValueChangedListener ( UnityAction<bool> listener ) {
      _toggle.onValueChanged.RemoveListener(listener);
    }

    /// <summary>
    /// OnOff切り替え時に呼ばれるコールバック全削除
    /// </summary>
    /// <param name="listener"></param>
    public void ClearOnValueChangedListener ( UnityAction<bool> listener ) {
      // RemoveAllListeners removes only listeners added at runtime; listeners set up in the
      // Inspector are persistent and stay.
      _toggle.onValueChanged.RemoveAllListeners();
    }

    /// <summary>
    /// トグル変化トランジション設定
    /// </summary>
    public void SetToggleTransition ( Toggle.ToggleTransition transition ) {
      // The transition chooses whether the check graphic fades or switches at once when isOn
      // changes.
      _toggle.toggleTransition = transition;
    }

    /// <summary>
    /// トグル変化トランジション取得
    /// </summary>
    public Toggle.ToggleTransition GetToggleTransition () {
      return _toggle.toggleTransition;
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で押された場合に呼ばれる関数
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
      // Called by the EventSystem when a pointer is pressed on this object; it invokes every
      // listener added through AddOnPointerDown.
      if(_onPointerDown!=null) {
        _onPointerDown.Invoke();
      }
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で離された時に呼ばれる関数
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
      if(_onPointerUp!=null) {
        // Unity sends pointer up to the object that received the pointer down, even when the
        // pointer is released elsewhere.
        _onPointerUp.Invoke();
      }
    }

    /// <summary>
    /// ポインタが指定オブジェクト外に出た場合に呼ばれる関数
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
      if(_onPointerExit!=null) {
        // Fires when the pointer leaves this object's area, which can happen while still pressed
        // and before OnPointerUp.
        _onPointerExit.Invoke();
      }
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で押された場合に呼ばれるコールバック追加
    /// </summary>
    public void AddOnPointerDown ( UnityAction listener ) {
      // These events are created in code and not serialized, so their listeners must be added
      // again whenever the component is recreated.
      _onPointerDown.AddListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で離された時に呼ばれるコールバック追加
    /// </summary>
    public void AddOnPointerUp ( UnityAction listener ) {
      _onPointerUp.AddListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト外に出た場合に呼ばれるコールバック追加
    /// </summary>
    public void AddOnPointerExit ( UnityAction listener ) {
      _onPointerExit.AddListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で押された場合に呼ばれるコールバック削除
    /// </summary>
    public void RemoveOnPointerDown ( UnityAction listener ) {
      // RemoveListener matches by delegate equality, so pass the same method or delegate that was
      // added; removing one never added does nothing.
      _onPointerDown.RemoveListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で離された時に呼ばれるコールバック削除
    /// </summary>
    public void RemoveOnPointerUp ( UnityAction listener ) {
      _onPointerUp.RemoveListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト外に出た場合に呼ばれるコールバック削除
    /// </summary>
    public void RemoveOnPointerExit ( UnityAction listener ) {
      _onPointerExit.RemoveListener(listener);
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で押された場合に呼ばれるコールバック全削除
    /// </summary>
    public void ClearOnPointerDown () {
      // Clears only the down event; up and exit listeners remain.
      _onPointerDown.RemoveAllListeners();
    }

    /// <summary>
    /// ポインタが指定オブジェクト上で離された時に呼ばれるコールバック全削除
    /// </summary>
    public void ClearOnPointerUp () {
      _onPointerUp.RemoveAllListeners();
    }

    /// <summary>
    /// ポインタが指定オブジェクト外に出た場合に呼ばれるコールバック全削除
    /// </summary>
    public void ClearOnPointerExit () {
      _onPointerExit.RemoveAllListeners();
    }
  }
}
