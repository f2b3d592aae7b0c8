/*
 * Music on/off toggle that stores its state under the PlayerPrefs key "settings_music" as 1 for on
 * and 0 for off, shows it on the button label and reports the mute flag through onMusicButton. The
 * first run creates the key as 1. Start waits one frame before reporting the stored state, so
 * objects that subscribe in their own Start still receive it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Pause_Settings_Music: MonoBehaviour {
    public delegate void EventHandler(bool mute);
    public event EventHandler onMusicButton;

    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is returned.
    /// </summary>
    private static GUI_Pause_Settings_Music _instance;
    public Text buttonLabel;

    bool _mute;

    public static GUI_Pause_Settings_Music Instance {
        get { return _instance; }
    }

    void Awake () {
        _instance = this;
    }

    System.Collections.IEnumerator Start () {

        if (!PlayerPrefs.HasKey("settings_music")) {
            PlayerPrefs.SetInt("settings_music", 1);
            PlayerPrefs.Save();
            _mute = false;
            buttonLabel.text = "music on";
        }
        // A stored value other than 0 or 1 matches neither check, leaving _mute false and the
        // label as set in the inspector.
        if (PlayerPrefs.GetInt("settings_music") == 0) {
            _mute = true;
            buttonLabel.text = "music off";
        }
        if (PlayerPrefs.GetInt("settings_music") == 1)
        {
            _mute = false;
            buttonLabel.text = "music on";
        }

        yield return null;
        OnMusicButton(_mute);
    }

    public void OnClick() {
        // Listeners are told the new state before it is written to PlayerPrefs and saved.
        _mute = !_mute;
        OnMusicButton(_mute);
        if (_mute) {
            PlayerPrefs.SetInt("settings_music", 0);
            buttonLabel.text = "music off";
        } else {
            PlayerPrefs.SetInt("settings_music", 1);
            buttonLabel.text = "music on";
        }
        PlayerPrefs.Save();
    }


    void OnMusicButton(bool mute)
    {
        if (onMusicButton != null)
        {
            onMusicButton(mute);
        }
    }
}
