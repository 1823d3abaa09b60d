/*
 * Store controller reached through a static instance. Album clicks open a detail panel,
 * BuyItemAction starts a purchase through IAPManager, and purchase errors show a connection alert.
 * An HTTP completion shows an unlock alert whose OK records the payment and reloads the list scene
 * with the album's first song selected.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BestHTTP;

public class StoreManager : MonoBehaviour
{
	private static StoreManager _instance;
	
	
	[SerializeField] private GameObject _storeAlbumDetailPanelPrefab;
	private StoreAlbumDetailPanel _storeAlbumDetailPanel;
	
	[SerializeField] private GameObject _selectionAlertPrefab;
	
	[SerializeField] private GameObject _consentAlertPrefab;
	
	private StoreAlbumMusicButton _storeAlbumMusicButton;
	
  Product _pendingProduct;
  SubChapter _subChapter;

	public static StoreManager s_instance
	{
		get
		{
			return _instance;
		}
	}
	
	public StoreAlbumDetailPanel storeAlbumDetailPanel
	{
		get
		{
			return _storeAlbumDetailPanel;
		}
	}
	
	public StoreAlbumMusicButton storeAlbumMusicButton
	{
		get
		{
			return _storeAlbumMusicButton;
		}

    set
    {
      _storeAlbumMusicButton = value;
    }
	}
	
	private void Awake()
	{
		// Only the first instance becomes the static one; OnDestroy clears it whichever instance
		// is destroyed.
		if (_instance == null)
		{
			_instance = this;	
		}

	}

	private void OnDestroy()
	{
		_instance = null;
	}
	
	public void OnClickAlbumButtonCallBack( SubChapter data, GameObject coverImage )
	{
		// The panel is created under the object named "UI Root", which must exist, and is pushed
		// onto the list scene's panel stack.
		_storeAlbumDetailPanel = NGUITools.AddChild(GameObject.Find( "UI Root" ), _storeAlbumDetailPanelPrefab).GetComponent<StoreAlbumDetailPanel>();

		_storeAlbumDetailPanel.SetUp( data, coverImage );
		
		ListSceneManager.s_instance.panelManager.Push(_storeAlbumDetailPanel.gameObject);
		MusicPlayer.Instance.StopMusicSample();
	}

  /// <summary>
  /// Stores the album so the completion handler can unlock it, and starts its purchase with the player's name as payload.
  /// </summary>
  public void BuyItemAction(SubChapter item)
  {
	  _subChapter = item;
	  IAPManager.s_instance.BuyNonConsumable(item.productId, PlayerPrefs.GetString(NetworkConstants.USERNAME), BuySucces, BuyError);
  }
	
	void BuySucces( Product p )
	{
		Debug.Log("商品ID" + p.definition.id);
		// Keeps the purchased product; success shows no alert here.
		_pendingProduct = p;
	}
	
	void BuyError( Product p, PurchaseFailureReason error )
	{
		Debug.Log("購入商品 : " + p.definition.id + ", error : " + error);
		ErrorFunc();
	}

	
	
	
    void ErrorFunc()
	{
		var text = Localization.Get("LOCALAZATION_CONNECTION_ERROR");
		AlertController.CreateConsentAlert(text);
  }

	private void OnCompleted( HTTPRequest request, HTTPResponse response )
	{
		var text = "アルバム名を解放しました。";
		AlertController.CreateConsentAlert(text,() =>	{
			OkFunc();
		}, true );
	}

    private void OkFunc()
    {
      // Depends on _subChapter from BuyItemAction and needs a non-empty musicList. A fresh
      // PlayData is built, so the list scene opens on the album's first song at the current
      // difficulty.
      UserPaymentModel.AddData(_subChapter.id);
      DataManager.GetInstance().playData = new PlayData();
      DataManager.GetInstance().playData.music = _subChapter.musicList[0];
      DataManager.GetInstance().playData.score = _subChapter.musicList[0].GetScoreData(DataManager.difficultyType);

      FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE, 0.5f);
    }

}
