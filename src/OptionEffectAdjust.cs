/*
 * Lets the player pick one of three effect types, indexes 0 to 2, by centering a grid child.
 * Centering, whether by drag or by the arrow buttons, saves the index to DataManager and hides the
 * arrow at whichever end is reached.
 */
using UnityEngine;

public class OptionEffectAdjust : MonoBehaviour
{
    [SerializeField]UIGrid _grid;
    [SerializeField]UICenterOnChild _uiCenterOnChild;
    [SerializeField]GameObject _adjsutRightButton;
    [SerializeField]GameObject _adjsutLeftButton;

    int _effectIndex;

    bool _isSeEnable;

    /// <summary>
    /// Re-armed on each enable, so the first centering after the panel appears plays no sound.
    /// </summary>
    void OnEnable(){
        _isSeEnable = false;
    }

    void Start(){
        // SetUpCenterOn is deferred through Invoke instead of being called directly inside Start.
        Invoke("SetUpCenterOn",0.0f);
    }

    void SetUpCenterOn(){
        _uiCenterOnChild.onCenter = OnCenterCallBack;
        _uiCenterOnChild.onFinished = OnSe;
        // The stored effect type is cast to a child index, so the enum values must match the grid
        // order.
        _effectIndex = (int)DataManager.effectType;
        _uiCenterOnChild.CenterOn (_grid.GetChild (_effectIndex));
    }

    void OnCenterCallBack(GameObject obj){
        _effectIndex = _grid.GetIndex(obj.transform);
        DataManager.effectType = (DataManager.EffectType)_effectIndex;

        _adjsutLeftButton.SetActive(true);
        _adjsutRightButton.SetActive(true);

        // At index 2 only the left arrow remains, and at index 0 only the right arrow.
        if(_effectIndex >= 2){
            _adjsutLeftButton.SetActive(true);
            _adjsutRightButton.SetActive(false);
        }else if(_effectIndex <= 0){
            _adjsutLeftButton.SetActive(false);
            _adjsutRightButton.SetActive(true);
        }
    }

    void OnSe(){
        if(_isSeEnable){
            MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
        }

        _isSeEnable = true;
    }

    public void OnClickAdjustRightButtonCallBack(){
        _effectIndex++;
        // The index is clamped so a click at either end re-centers the same child.
        _effectIndex = Mathf.Clamp(_effectIndex,0,2);
        _uiCenterOnChild.CenterOn (_grid.GetChild (_effectIndex));
    }

    public void OnClickAdjustLeftButtonCallBack(){
        _effectIndex--;
        _effectIndex = Mathf.Clamp(_effectIndex,0,2);
        _uiCenterOnChild.CenterOn (_grid.GetChild (_effectIndex));
    }
}
