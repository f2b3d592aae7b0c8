/*
 * Loads the sound and music mute flags from PlayerPrefs, where 0 means muted and 1 means on, shows
 * the matching on/off labels, and applies music muting at wake. Each button handler flips its
 * flag, stores it and swaps its labels. The music handler mutes musicAudio directly, while the
 * sound handler only broadcasts the new state through the static onSoundButton event for listeners
 * to apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Settings : MonoBehaviour {
	
	// Event
	public delegate void EventHandler(bool mute);
	/// <summary>
	/// Static, so listeners subscribe without a reference to this object and stay attached until
	/// they remove themselves.
	/// </summary>
	public static event EventHandler onSoundButton;

	// Music audio source
	public AudioSource				musicAudio;

	// Sound/Music text toggles
	public Text						soundOnText, soundOffText;
	public Text						musicOnText, musicOffText;

	// States
	private bool					m_muteMusic, m_muteSound;

	// Init
	void Awake(){

		// Sound PlayerPrefs
		if(!PlayerPrefs.HasKey("settings_sound")){
			// With no saved key, sound defaults to on.
			m_muteSound = false;
			soundOnText.enabled = true;
			soundOffText.enabled = false;
		}
		else{
			if(PlayerPrefs.GetInt("settings_sound") == 0){ 
				m_muteSound = true;
				soundOnText.enabled = false;
				soundOffText.enabled = true;
			}
			if(PlayerPrefs.GetInt("settings_sound") == 1){ 
				m_muteSound = false;
				soundOnText.enabled = true;
				soundOffText.enabled = false;
			} 
		}

		// Music PlayerPrefs
		if(!PlayerPrefs.HasKey("settings_music")){
			m_muteMusic = false;
			musicOnText.enabled = true;
			musicOffText.enabled = false;
		}
		else{
			if(PlayerPrefs.GetInt("settings_music") == 0){
				m_muteMusic = true;
				musicOnText.enabled = false;
				musicOffText.enabled = true;
			}
			if(PlayerPrefs.GetInt("settings_music") == 1){ 
				m_muteMusic = false;
				musicOnText.enabled = true;
				musicOffText.enabled = false;
			} 
		}
		// Only music is applied at wake; sound sources read settings_sound themselves.
		SetMusicVolume(m_muteMusic);
	}

	void OnEnable () {			
	}
	
	void OnDisable(){		
	}

	void OnDestroy () {		
	}
	
	void Start () {
	}		

	// Background volume
	void SetMusicVolume(bool mute){
		musicAudio.mute = mute;		
	}

	// Toggle background music
	public void OnMusicButton(){

		m_muteMusic = !m_muteMusic;
		
		if(m_muteMusic){
			PlayerPrefs.SetInt("settings_music", 0);
			musicOnText.enabled = false;
			musicOffText.enabled = true;
		}
		else{
			PlayerPrefs.SetInt("settings_music", 1);
			musicOnText.enabled = true;
			musicOffText.enabled = false;
		}
		PlayerPrefs.Save();
		
		SetMusicVolume(m_muteMusic);
	}

	// Toggle sound
	public void OnSoundButton(){

		m_muteSound = !m_muteSound;
		
		if(m_muteSound){
			PlayerPrefs.SetInt("settings_sound", 0);
			soundOnText.enabled = false;
			soundOffText.enabled = true;
		}
		else{
			PlayerPrefs.SetInt("settings_sound", 1);
			soundOnText.enabled = true;
			soundOffText.enabled = false;
		}
		// The event fires after the value is stored, so with no subscribers the toggle still
		// persists.
		PlayerPrefs.Save();

		// See if anyone is listening
		if(onSoundButton != null){
			// Invoke
			onSoundButton(m_muteSound);
		}
	}
}
