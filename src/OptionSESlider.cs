/*
 * Sound-effect volume slider that loads the stored volume. On every change it saves the volume,
 * shows it times ten and applies it to the player.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class OptionSESlider : MonoBehaviour
{
	
	[SerializeField] private UILabel _valueLabel;
	
	private UISlider _slider;
	private bool _isSeEnable;
	
	private void Start ()
	{
		_slider = GetComponent<UISlider>();
		_slider.value = DataManager.SEVolume;
		// The first change callback after Start stays silent; later ones play a click at the new
		// volume.
		_isSeEnable = false;
	}
	

	public void OnValueChageCallBack()
	{
		float value = _slider.value;
		
		DataManager.SEVolume = value;
		// A slider value of 0.5 shows as "5".
		_valueLabel.text = (value * 10).ToString();
		MusicPlayer.Instance.SetSESound(value);
		
		if (_isSeEnable)
		{
			MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		}
		
		_isSeEnable = true;
	}
}
