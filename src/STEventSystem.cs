using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UnityのEventSystemComponentのいじめて使うクラス。
/// </summary>
[RequireComponent(typeof(EventSystem))]
public class STEventSystem : MonoBehaviour
{
	/// <summary>
	/// The event system.
	/// </summary>
	[SerializeField]
	private EventSystem _eventSystem;

	/// <summary>
	/// Input.multiTouchEnabled is global, so this turns off multi-touch for the whole app, not just
	/// for one scene.
	/// </summary>
	private void Start ()
	{
		this.SetMultiTapEnabled(false);
	}

	/// <summary>
	/// マルチタップの有効化
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetMultiTapEnabled (bool enable)
	{
		Input.multiTouchEnabled = enable;
	}

	/// <summary>
	/// タッチ機能の有効化
	/// </summary>
	/// <param name="enable">タッチを有効にするならtrue.無効にするならfalse.</param>
	public void SetTouchEnable (bool enable)
	{
		// Disabling the EventSystem stops all UI input until it is enabled again.
		this._eventSystem.enabled = enable;
	}
}
