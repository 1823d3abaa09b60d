/*
 * Binds a UISlider to the stored BGM volume. Changes are saved, shown at ten times the value (0.5
 * reads "5") and applied to MusicPlayer straight away.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class OptionBGMSlider : MonoBehaviour
{
    [SerializeField]UILabel _valueLabel;
    UISlider _slider;

    void Start(){
        _slider = GetComponent<UISlider>();
        _slider.value = DataManager.BGMVolume;
    }

    public void OnValueChageCallBack(){
        var bgmVolume = _slider.value;
        DataManager.BGMVolume = bgmVolume;
        _valueLabel.text = (bgmVolume * 10.0f).ToString();
        MusicPlayer.Instance.SetBGMSound(bgmVolume);
    }
}
