/*
 * Runs the note-skin carousel of the customize panel. Start instantiates one panel per prefab
 * under a grid, creates one footer toggle per prefab, hooks the center-on callback and lets the
 * main view collect its preview views. It then centers the saved skin one frame later. Every
 * centering, whether from dragging or from the arrow buttons, reaches OnCenterCallBack, which
 * saves the centered skin as DataManager.noteSkinType. That callback also refreshes the arrows,
 * the footer toggle, the skin name and the two option toggle groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomPanelManager : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    GameObject _noteSkinPanelsParent;
    [SerializeField]
    GameObject[] _noteSkinPanelPrefabs;
    [SerializeField]
    UIGrid _noteSkinGrid;
    [SerializeField]
    UICenterOnChild _noteSkinCenterOnChild;
    #endregion
    /// <summary>
    /// Grid index of the centered skin; it is set from the saved skin during setup and read again
    /// from the grid on every centering.
    /// </summary>
    int _noteSkinIndex = 0;
    [SerializeField]
    CustomPanelSkinPanelToggleView _toggleView;
    [SerializeField]
	CustomPanelSideArrowBtnView _arrowView;
    [SerializeField]
    CustomPanelMainView _mainView;

	void Start ()
    {
        SetupCustomPanel();
	}

    /// <summary>
    /// Order matters: the panels must be added before the main view searches them for preview
    /// views, and the callback must be hooked before the first CenterOn so the saved skin's data
    /// gets shown.
    /// </summary>
    void SetupCustomPanel()
    {
        InitSkinPanels();
        _toggleView.InitToggle(_noteSkinPanelPrefabs.Length);
        SetupCenterOn();
        _mainView.SetupMainView(_noteSkinPanelsParent);

        // The saved enum value is used as a grid index, so the prefab order must follow the
        // NoteSkinType order.
        _noteSkinIndex = (int)DataManager.noteSkinType;
        StartCoroutine("MoveCenterIsSellectedNoteSkin",_noteSkinIndex);
    }

    IEnumerator MoveCenterIsSellectedNoteSkin(int toIndex)
    {
        if (toIndex > _noteSkinPanelsParent.transform.childCount)
        {
            Debug.Log("Note Skin Indexに異常な値が代入されております。CustmPanelManagerの_noteSkinPanelPrefabsの数とDataManagerのNoteSkinTypeのenumの数があっているか確認してください");
            toIndex = 0;
        }

        // Centers one frame later, after the newly added children have had a frame to be laid out.
        yield return null;
        _noteSkinCenterOnChild.CenterOn(_noteSkinGrid.GetChild(toIndex));

    }

    void InitSkinPanels()
    {
        for (int i = 0; i < _noteSkinPanelPrefabs.Length; i++)
        {
            NGUITools.AddChild(_noteSkinPanelsParent, _noteSkinPanelPrefabs[i]);
        }
    }

    void SetupCenterOn()
    {
        _noteSkinCenterOnChild.onCenter = OnCenterCallBack;
    }

    /// <summary>
    /// Reads the skin type from the centered object's CustomPanelItem, so every prefab needs one;
    /// because the type is saved here, centering a skin is enough to select it.
    /// </summary>
    void OnCenterCallBack(GameObject obj)
    {
        _noteSkinIndex = _noteSkinGrid.GetIndex(obj.transform);
		CustomPanelItem currentSkinItem = obj.GetComponent<CustomPanelItem> ();
		DataManager.noteSkinType = currentSkinItem._noteSkinType;
        // The arrows are bounded by 0 and the last prefab index; with three skins, index 2 hides
        // the right arrow.
        _arrowView.UpdateArrowIndex(_noteSkinIndex,0, _noteSkinPanelPrefabs.Length-1);
        _toggleView.UpdateToggle(_noteSkinIndex);

        //Panelを更新
		NoteSkinData.SkinData skinData = currentSkinItem.GetSkinData();

		_mainView.UpdateSkinNameLabel ( skinData.skinName  );
		_mainView.UpdateColorSchemeToggle (skinData.hasColorScheme);
        _mainView.UpdateHoldEffectToggle(skinData.hasHoldEffect);
    }

    //Buttonの関数
    public void OnClickRightButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        // This is only the requested target; the centering leads to OnCenterCallBack, which reads
        // the actual index back from the grid.
        _noteSkinIndex++;
        _noteSkinIndex = Mathf.Clamp(_noteSkinIndex,0, _noteSkinPanelsParent.transform.childCount);

        _noteSkinCenterOnChild.CenterOn(_noteSkinGrid.GetChild(_noteSkinIndex));
    }
    
    public void OnClickLeftButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        _noteSkinIndex--;
		_noteSkinIndex = Mathf.Clamp(_noteSkinIndex, 0, _noteSkinPanelsParent.transform.childCount);

        _noteSkinCenterOnChild.CenterOn(_noteSkinGrid.GetChild(_noteSkinIndex));
    }

   /// <summary>
   /// Each description button plays the button sound and shows its localized text in a consent
   /// alert.
   /// </summary>
   public  void OpenColorSchemeDescription ()
	{
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        string colorSchemeDescription = Localization.Get("LOCALAZATION_COLOR_SCHEME");

        AlertController.CreateConsentAlert(colorSchemeDescription);
	}

    public void OpenHoldEffectDescription()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        string holdEffectDescription = Localization.Get("LOCALIZATION_DESCRIPTION_HOLD_GUID");

        AlertController.CreateConsentAlert(holdEffectDescription);
    }

    public void OpenGuidEffectDescription()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        string guidEffectDescription = Localization.Get("LOCALIZATION_GUID_EFFECT");

        AlertController.CreateConsentAlert(guidEffectDescription);
    }
}
