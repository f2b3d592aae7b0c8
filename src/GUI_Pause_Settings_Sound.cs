/*
 * Sound on/off toggle that stores its state under the PlayerPrefs key "settings_sound" as 1 for on
 * and 0 for off, shows it on the button label and reports the mute flag through onSoundButton. The
 * first run creates the key as 1. Start waits one frame before reporting the stored state, so
 * objects that subscribe in their own Start still receive it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Pause_Settings_Sound: MonoBehaviour {
    public delegate void EventHandler(bool mute);
    public event EventHandler onSoundButton;

    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is returned.
    /// </summary>
    private static GUI_Pause_Settings_Sound _instance;
    public Text buttonLabel;
    bool _mute;

    public static GUI_Pause_Settings_Sound Instance
    {
        get { return _instance; }
    }	

    void Awake() {
        _instance = this;
    }

    System.Collections.IEnumerator Start () {
      if (!PlayerPrefs.HasKey("settings_sound")) {
            PlayerPrefs.SetInt("settings_sound", 1);
            PlayerPrefs.Save();
            _mute = false;
            buttonLabel.text = "sound on";
        }
	      // A stored value other than 0 or 1 matches neither check, leaving _mute false and the
	      // label as set in the inspector.
	      if (PlayerPrefs.GetInt("settings_sound") == 0) {
            _mute = true;
            buttonLabel.text = "sound off";
        }
        if (PlayerPrefs.GetInt("settings_sound") == 1)
        {
            _mute = false;
            buttonLabel.text = "sound on";
        }
        yield return null;
        OnSoundButton(_mute);
    }

    public void OnClick() {
        // Listeners are told the new state before it is written to PlayerPrefs and saved.
        _mute = !_mute;
        OnSoundButton(_mute);
        if (_mute) {
            PlayerPrefs.SetInt("settings_sound", 0);
            buttonLabel.text = "sound off";
        } else {
            PlayerPrefs.SetInt("settings_sound", 1);
            buttonLabel.text = "sound on";
        }
        PlayerPrefs.Save();
    }


    void OnSoundButton(bool mute) {
        if (onSoundButton != null) {
            onSoundButton(mute);
        }
    }

}
