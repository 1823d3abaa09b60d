/*
 * Singleton that holds the prefabs for the item-count, sprite-pager and text-input dialog bodies
 * and exposes them read-only.
 */
using UnityEngine;

/// <summary>
/// アプリ起動時 ダイアログ用のPrefabを保持したGameObjectを初期化する
/// </summary>
public class STDialogPrefabStore : SingletonMonoBehaviour<STDialogPrefabStore>
{
	[SerializeField] private GameObject _itemCountDialogBodyPrefab;
	[SerializeField] private GameObject _spritePagerDialogBodyPrefab;
	[SerializeField] private GameObject _inputTextDialogBodyPrefab;

	public GameObject itemCountDialogBodyPrefab { get { return _itemCountDialogBodyPrefab; } }

	public GameObject spritePagerDialogBodyPrefab { get { return _spritePagerDialogBodyPrefab; } }

	public GameObject inputTextDialogBodyPrefab { get { return _inputTextDialogBodyPrefab; } }

	public void Awake()
	{
		// An instance that is not the singleton's Instance destroys only this component, leaving
		// its GameObject in place.
		if (this != STDialogPrefabStore.Instance) {
			Destroy(this);
			return;            
		}
	}
}
