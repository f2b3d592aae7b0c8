using UnityEngine;

// Controller for the bullet time. Slows down the time while in Babe Mode.
// When bullet time is entered, the timescale lerps to a value to simulate bullet time and the bullet time meter decreases.
// Outside of bullet time the meter slowly refills.
// Once the meter reaches zero, the camera zoom is toggled.
public class Player_BulletTime : MonoBehaviour
{
	private static Player_BulletTime _instance;
	
	// HUD Icon to display percentage of Bulled Time meter
	public HUD_BulletTime hudIcon;

	// The value of time to be slowed, used in the Time.timeScale formula
	public float timeScaleAmount = 0.3f;
	
	// The max time the bullet time meter can hold
	public float maxTime = 5.0f;
	
	// The amount of time given on spawn
	public float timeOnStart = 2.5f;

    // Auto Gain of time per second
    public float timeGainSpeed = 0.1f;

	// To keep track of how long the current timeScale has gone, starting at timeOnStart
	private float _curTime;
	// Timer to keep track of the lerp between the normal time and bullet time, given by the math
	private float _fadeTime;
	private float _fadeTimer;
	
	// Property for keeping track if the player has entered bullet time, used outside of this class
	private bool _inBulletTime;
	
	private bool _entering;
	private bool _exiting;

    // Property for accessing external variable
    public bool InBulletTime
    {
        get { return _inBulletTime; }
    }

	// Property for the Instance variable. Used in an external class.
	public static Player_BulletTime Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;

		if(!hudIcon)
		{
			hudIcon = FindObjectOfType(typeof(HUD_BulletTime)) as HUD_BulletTime;
		}
	}

	void Start ()
	{
		_curTime = timeOnStart;
		_fadeTimer = 0;
		_inBulletTime = false;
	}
	
	void Update ()
	{
		// If Player is entering bullet time, lerp the Time's timescale to the set amount
		if(_entering)
		{
			Time.timeScale = Mathf.Lerp(Time.timeScale, timeScaleAmount, 1.0f - _fadeTimer / _fadeTime);
			
			// When the timer is below zero, true the "bulled time" bool for external access while negating the "entering" state
			// Set the Time's time scale to the amount again
			if(_fadeTimer < 0.0f)
			{
				_entering = false;
				_inBulletTime = true;
				Time.timeScale = timeScaleAmount;
			}
			_fadeTimer -= Time.deltaTime;
		}
		// If Player is exiting bullet time, lerp the Time's timescale to 1.0
		if(_exiting)
		{
			Time.timeScale = Mathf.Lerp(Time.timeScale, 1.0f, 1.0f - _fadeTimer / _fadeTime);
			
			// When the timer is below zero, false the "bulled time" bool for external access while negating the "exiting" state
			// Set the Time's time scale to one
			if(_fadeTimer < 0.0f)
			{
				_exiting = false;
				_inBulletTime = false;
				Time.timeScale = 1.0f;
			}
			_fadeTimer -= Time.deltaTime;
		}
		
		// Constantly decrease the time if player is in bullet time, but isn't in an exit sequence
		if(_inBulletTime && !_exiting)
		{
			RemoveBulletTime(Time.deltaTime);
		}
        else
        {
            AddBulletTime(Time.deltaTime * timeGainSpeed);
        }
	}

	public void EnterBulletTime(float fadeTime)
	{
		_fadeTimer = fadeTime;
		_fadeTime = fadeTime;
		_entering = true;
	}

	public void ExitBulletTime(float fadeTime)
	{
		_fadeTimer = fadeTime;
		_fadeTime = fadeTime;
		_exiting = true;
	}

	// Function called from an external class to add time to the current bulled time meter.
	// Checks if the time is about to go over max time and updates the hudIcon fillAmount
	public void AddBulletTime(float amount)
	{
		if(_curTime < maxTime - amount)
		{
			_curTime += amount;
		}
		hudIcon.SetProgress(_curTime / maxTime);
		
		if(_curTime > maxTime)
		{
			_curTime = maxTime;
		}
	}

	// Function called from an external class to remove time to the current bulled time meter.
	// Checks if the time is below zero and toggles the camera zoom
	public void RemoveBulletTime(float amount)
	{
		if(_curTime >= 0.0f)
		{
			_curTime -= amount;
		}
		hudIcon.SetProgress(_curTime / maxTime);
		
		if(_curTime < 0.0f)
		{
			Player_Camera.Instance.Zoom();
			_curTime = 0.0f;
		}
	}
}
