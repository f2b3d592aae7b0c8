/*
 * Mutes this object's AudioSource from the stored sound setting at start, and keeps it in step
 * with the pause menu's sound toggle until the object is destroyed.
 */
using UnityEngine;

public class Level_SoundSource : MonoBehaviour {
	
	// Init
	void Start(){
		GUI_Pause_Settings_Sound.Instance.onSoundButton += SetVolume;

		bool mute = false;
		
		// A missing key, or any stored value besides 0, leaves sound on.
		if(!PlayerPrefs.HasKey("settings_sound")){
			mute = false;
		}
		else{
			if(PlayerPrefs.GetInt("settings_sound") == 0){ 
				mute = true;
			}
			if(PlayerPrefs.GetInt("settings_sound") == 1){ 
				mute = false;
			} 
		}
		SetVolume(mute);
	}

	// Make sure there are no subscriptions hanging
    void OnDestroy(){
		if(GUI_Pause_Settings_Sound.Instance != null){
			GUI_Pause_Settings_Sound.Instance.onSoundButton -= SetVolume;
		}
    }
	
	// Set audio volume
	void SetVolume(bool mute){
		if(mute){
			this.GetComponent<AudioSource>().mute = true;
		}
		else{
			this.GetComponent<AudioSource>().mute = false;
		}			
	}
}
