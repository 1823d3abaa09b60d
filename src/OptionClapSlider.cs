/*
 * Binds a UISlider from 0 to 1 to the stored clap volume, scaled so that a full slider means 0.8.
 * A stored 0.4 shows the slider at 0.5 and the label as "5".
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class OptionClapSlider : MonoBehaviour
{
    [SerializeField]UILabel _valueLabel;
    UISlider _slider;

    readonly float maxVolume = 0.8f;

    bool _isSeEnable;

    void Start(){
        _slider = GetComponent<UISlider>();
        _slider.value = DataManager.ClapSoundVolume / maxVolume;
        _isSeEnable = false;
    }

    public void OnValueChageCallBack(){
        var clapVolume = _slider.value;
        DataManager.ClapSoundVolume = clapVolume * maxVolume;
        _valueLabel.text = (clapVolume * 10.0f).ToString();
        MusicPlayer.Instance.SetClapSound(clapVolume * maxVolume);

        // Clapping is turned on only when the slider is above zero.
        if (clapVolume > 0.0f) {
            DataManager.ClapFlag = true;
        } else {
            DataManager.ClapFlag = false;
        }

        // The first call after Start only saves the setting. Later calls also play the selected
        // clap sample at the new volume, falling back to the default sample name when none is
        // stored.
        if(_isSeEnable){
            MusicPlayer.Instance.PlayClap (PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE,"se_tap_perfect_note_01"),DataManager.ClapSoundVolume);
        }

        _isSeEnable = true;
    }
}
