/*
 * Loads the stored music, effects, volume and vibration preferences into the UI controls on Awake,
 * and writes each control change back through PrefManager. Music and volume changes are also
 * passed to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreen : GenericScreen
{
	public Toggle musicValue;
	public Toggle fxValue;
	public Slider volumeValue;
	public Toggle vibrateValue;
	public Text volumeLabel;

	void Awake() {
		musicValue.isOn = PrefManager.GetMusicSetting ();
		fxValue.isOn = PrefManager.GetFXSetting ();
		volumeValue.value = PrefManager.GetVolumeSetting ();
		// The label is refreshed after the slider is set, so it shows the stored volume rather
		// than the slider's default.
		UpdateVolumeLabel();
		vibrateValue.isOn = PrefManager.GetVibrateSetting ();
	}//end of Awake()

	public void BackButtonPressed(){
		VibrateManager.Vibrate ();
		Application.LoadLevel("MainMenu");
	} //end of BackButtonPressed()

	public void MusicValueChanged(){
		VibrateManager.Vibrate ();
		PrefManager.SetMusicSetting (musicValue.isOn);
		SoundManager.PlaySound (musicValue.isOn);
	} //end of MusicValueChanged()

	public void FXValueChanged(){
		VibrateManager.Vibrate ();
		PrefManager.SetFXSetting (fxValue.isOn);
	} //end of FXValueChanged()

	public void VolumeValueChanged(){
		UpdateVolumeLabel ();
		PrefManager.SetVolumeSetting (volumeValue.value);
		SoundManager.ChangeVolume (volumeValue.value);
	}//end of VolumeValueChanged()

	private void UpdateVolumeLabel() {
		// The slider value is shown as a rounded percentage, so 0.456 becomes 46 and the label
		// reads "46%".
		int volumeInPercentage = Mathf.RoundToInt (volumeValue.value * 100);
		volumeLabel.text = volumeInPercentage.ToString() + "%";
	} //end of UpdateVolumeLabel()

	public void VibrateValueChanged(){
		// The preference is stored before the vibrate call.
		PrefManager.SetVibrateSetting (vibrateValue.isOn);
		VibrateManager.Vibrate ();
	} //end of VibrateValueChanged()
} //end of Settings screen
