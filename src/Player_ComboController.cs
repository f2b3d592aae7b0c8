using UnityEngine;

using UnityEngine.UI;

public class Player_ComboController : MonoBehaviour
{
	// How fast the Combo counter is decremented
	public float comboReduceTime = 3.0f;

	// How long the 'Excellent' labels stay on screen
	public float excellentHideTime = 2.0f;

	// GameObjects to be turned on when the Combo is above 1
	public GameObject[] guiObjects;
	
	// UI Text for the Combo Counter
	public Text comboCounter;

	// UI Image for the Slider, which is used through fillAmount
	public Image comboSlider;

	// Reference to the Ingame GUI to get updates for when it appears
	public GUI_Ingame ingameGUI;

	// Private instance of the Combo Controller
	private static Player_ComboController _instance;

	// Audio source responsible for fidgeting the audio output of the clips
	public AudioSource excellentSoundSource;

	// Text to display for the user after x amount of goals.
	// Populated in Inspector
	public Text excellentLabel;
	public string[] excellentTexts;

	// Clips to iterate through along the Excellent Texts for the audio when each combo happens
	// Populated in Inspector
	public ExcellentClips[] excellentClips;

	// Audio clip for the first kill combo
	public AudioClip[] firstKillClips;

	// Animation component for when excellent text appears
	public Animation excellentTexxtAnimator;

	// Timer and private values for the current combo count and amount of Excellent labels displayed.
	private float _timer;
	private int _curCombo;
	private int _excellentCounter;

	// Bool to check to play Excellent Audio
	private bool m_shouldPlayAudio;

	// Highest and temporary Combo
	private int _bestCombo;
	private int m_tempCombo;

	// Basic class to hold the different clip variations for the Excellent AudioClips
	[System.Serializable]
	public class ExcellentClips
	{
		public AudioClip[] variations;
	}

	// Property for the Combo Controller instance
	public static Player_ComboController Instance
	{
		get {return _instance;}
	}

	// Property for the current combo
	public int CurCombo
	{
		get { return _curCombo; }
	}

	// Property for play Excelllent Audio
	public bool ExcellentAudio
	{
		get { return m_shouldPlayAudio; }
	}

	// Set Instance
	void Awake ()
	{
		_instance = this;
	}

	// Set the combo to the default values, and add a listener to the GUI system
	void Start ()
	{
		_bestCombo = 0;
		ResetCombo();

		Level_Manager.Instance.onLevelLoaded += ResetCombo;
		Level_Manager.Instance.onAllEnemiesKilled += ResetCombo;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetCombo;

		ingameGUI.onEnableGUI += OnGUIEnable;
	}
	
	void Update ()
	{
		// If the current combo is greater than 1, start processing and fading out the Excellent texts if necessary.
		
		if(_curCombo > 1)
		{
			if(_timer < 0)
			{
				ResetCombo();
			}
			
			// Hide the label once it has been on screen for excellentHideTime
			if(excellentLabel.enabled && _timer < comboReduceTime - excellentHideTime)
			{
				excellentTexxtAnimator.Rewind();
				excellentLabel.enabled = false;
			}
			
			// Play Excellent Audio depending on the bool once the timer has started counting down since the last kill
			if(m_shouldPlayAudio && _timer < comboReduceTime)
			{
				m_shouldPlayAudio = false;
				excellentSoundSource.Play ();
			}
			
			_timer -= Time.deltaTime;
			comboSlider.fillAmount = _timer / comboReduceTime;
		}
	}
	
	// Handle the adding of the combo count
	public void AddCombo(int amount)
	{
		for(int i = 0; i < guiObjects.Length; i++)
		{
			guiObjects[i].SetActive(true);
		}
		
		// Reset the combo timer to the first count
		_timer = comboReduceTime;
		_curCombo += amount;
		m_tempCombo += amount;
		
		// Control flow statement to max/min the combo
		if(_curCombo > 99)
		{
			_curCombo = 99;
		}
		if(_curCombo < 1)
		{
			_curCombo = 1;
		}
		
		// Assign the Excellent texts and play the animation if the temporary combo is equal to the modulo amount
		if(m_tempCombo % 5 == 0)
		{
			if(_excellentCounter < excellentTexts.Length-1)
			{
				_excellentCounter++;

			}

			// Assign the audio clip and play the animation and label
			excellentSoundSource.clip = excellentClips[_excellentCounter].variations[UnityEngine.Random.Range(0, excellentClips[_excellentCounter].variations.Length)];
			excellentTexxtAnimator.Play ();
			excellentLabel.text = excellentTexts[_excellentCounter];
			// Turn on the label
			excellentLabel.enabled = true;
			// Flag the Excellent Audio
			m_shouldPlayAudio = true;
		}
		
		if(_curCombo == 2)
		{
			excellentSoundSource.clip = firstKillClips[UnityEngine.Random.Range(0, firstKillClips.Length)];
			m_shouldPlayAudio = true;
		}
		
		// Text assignment
		comboCounter.text = _curCombo.ToString();
	}
	
	// Function to reset the combo to default, turn off the GUI Text (since that the minimum combo), and reset the temp combo
	public void ResetCombo()
	{
		// Global combo check
		if(_curCombo > _bestCombo)
		{
			_bestCombo = _curCombo;
		}
		Player_Manager.Instance.BestCombo = _bestCombo;
		
		_curCombo = 1;
		m_tempCombo = 1;
		_timer = comboReduceTime;
		
		// GUI for each gameObject
		for(int i = 0; i < guiObjects.Length; i++)
		{
			guiObjects[i].SetActive(false);
		}
		
		comboCounter.text = _curCombo.ToString();
		comboSlider.fillAmount = 0.0f;
		
		// Turn off the Excellent text and animations and reset the counter
		excellentLabel.enabled = false;
		excellentTexxtAnimator.Rewind();
		_excellentCounter = -1;
	}

	public void OnGUIEnable()
	{
		if(_curCombo > 1)
		{
			for(int i = 0; i < guiObjects.Length; i++)
			{
				guiObjects[i].SetActive(true);
			}
		}
		else
		{
			for(int i = 0; i < guiObjects.Length; i++)
			{
				guiObjects[i].SetActive(false);
			}
		}
	}
}
