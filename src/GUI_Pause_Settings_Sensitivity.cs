/*
 * Sensitivity setting from 1 to 10, stored under the PlayerPrefs key "settings_sensitivity" with a
 * default of 5, shown on a label and changed by plus and minus buttons. Each press clamps the
 * value, updates the label and saves right away. Other code reads it through the static Instance,
 * either as the raw integer or scaled into 0.2 to 2.0.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUI_Pause_Settings_Sensitivity : MonoBehaviour {
	
	static GUI_Pause_Settings_Sensitivity _instance;
	public Button plusButton;
	public Button minusButton;
	public Text sensitivityLabel;
	int _curSensitivity;

    public int CurSensitivity
    {
        get { return _curSensitivity; }
    }

    public float NormalizedCurSensitivity
    {
        // For example, 5 gives 1.0 and 10 gives 2.0.
        get { return _curSensitivity * 0.2f; }
    }
	
	public static GUI_Pause_Settings_Sensitivity Instance {
		get{ return _instance; }
	}
	
	void Awake() {
		// Loading in Awake makes the value ready before other components run Start.
		_instance = this;
		if (PlayerPrefs.HasKey ("settings_sensitivity")) {
				_curSensitivity = PlayerPrefs.GetInt ("settings_sensitivity");
				// Only the lower bound is enforced here, so a stored value above 10 is used as it
				// is.
				if (_curSensitivity < 1) {
					_curSensitivity = 1;
				}
			    sensitivityLabel.text = _curSensitivity.ToString ();
		} else {
			_curSensitivity = 5;
			sensitivityLabel.text = _curSensitivity.ToString ();
			PlayerPrefs.SetInt ("settings_sensitivity", _curSensitivity);
			PlayerPrefs.Save ();
		}

	}
	
	void Start() {
        // Each press goes through the clamping methods below, which also save the value.
        plusButton.onClick.AddListener(() =>
        {
            AddSensitivity();
        });
        minusButton.onClick.AddListener(() =>
        {
            SubSensitivity();
        });
    }
	
	void AddSensitivity () {
		_curSensitivity = _curSensitivity + 1;
		// At 10, further presses keep the value at 10 but still save it.
		if (_curSensitivity > 10) {
					_curSensitivity = 10;
		}
		sensitivityLabel.text = _curSensitivity.ToString ();
		PlayerPrefs.SetInt ("settings_sensitivity", _curSensitivity);
		PlayerPrefs.Save ();
		
	}
	
	void SubSensitivity () {
		_curSensitivity = _curSensitivity - 1;
		if (_curSensitivity < 1) {
				_curSensitivity = 1;
		}
		sensitivityLabel.text = _curSensitivity.ToString ();
		PlayerPrefs.SetInt ("settings_sensitivity", _curSensitivity);
		PlayerPrefs.Save ();
	}

	
}
