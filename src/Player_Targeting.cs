/*
 * Turns left-half-screen touch drags into clamped camera angles for Player_Camera. The angles also
 * change through CameraLookAt and through CalculateAimVector, which Player_Recoil calls after
 * writing CamX and CamY directly. Every path clamps to cameraBounds and pushes (camY, -camX, 0) as
 * the camera's Euler angles.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Targeting : MonoBehaviour 
{
	public float CamX{
		get{return _camX;}
		set{_camX = value;}
		}
	public float CamY{
		get{return _camY;}
		set{_camY = value;}
		}
	
	
	// Touchpad/Touch support
	const	bool			m_splitScreenEnabled		= true;
	public 	GUI_ZoomButton	zoomButton;
	public 	GUI_FocusButton	focusButton;
	

	// Private
	Vector3		_startScreenPos;
	
	/// <summary>
	/// Inspector start angles, copied into the working values at Start and again on game over.
	/// </summary>
	public float 	camX;
	public float	camY;
	
	float 			_camX;
	float 			_camY;
	float 			_actualSensitivity;
	// Public
	
	public float	normalSensitivity 		= 0.025f;
	public float 	minZoomedSensitivity 	= 0.012f;
	public float 	maxZoomedSensitivity	= 0.006f;

	public Vector2	cameraBounds 			= new Vector2 ( 45f, 45f );
	
	public float 	camSmoothing = 15f;
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		Level_Manager.Instance.winMenu.onShowMenu += OnGameOver;
		Level_Manager.Instance.gameOverMenu.onShowMenu += OnGameOver;
		_camX = camX;
		_camY = camY;
		_actualSensitivity = normalSensitivity;
		
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY,-_camX,0);
		Player_Camera.Instance.ResetCamera();
		
		// initialize _startScreenPos:
		if (SystemInfo.deviceType == DeviceType.Desktop)
			_startScreenPos			= Input.mousePosition;
	}

	void Update () 
	{
		
		if (Player_Manager.Instance.gameState != GameState.Play)
			return;
		
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				// Only touches on the left half of the screen steer aim. Each Moved touch uses the
				// delta since the previous frame, then stores its position.
				if (Input.GetTouch(i).position.x <= Screen.width / 2)
				{
					if (Input.GetTouch(i).phase == TouchPhase.Began)
					{
						_startScreenPos		= Input.GetTouch(i).position;
					}
		
					if (Input.GetTouch(i).phase == TouchPhase.Moved)
					{
						// Start minus current, so the drag is sign-flipped before it reaches
						// CalculateAimInput.
						Vector2 direction = (Vector2)_startScreenPos - Input.GetTouch(i).position;
						
						if (!focusButton.InFocus)
							CalculateAimInput(direction);
						
						_startScreenPos		= Input.GetTouch(i).position;
					}
				}
			}
		}
	}
	
	public void CalculateAimVector()
	{
		_camX = Mathf.Clamp(_camX, -cameraBounds.x, cameraBounds.x);
		_camY = Mathf.Clamp(_camY, -cameraBounds.y, cameraBounds.y);
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY,-_camX,0);
	}
		
	public void CalculateAimInput(Vector3 aimVector)
	{	
		if (Player_Camera.Instance.Zoomed)
		{
			// The lerp factor is the zoom FOV ratio, not the current FOV. For example, 20/60 gives
			// 0.012 + (0.006 - 0.012) × 0.333 ≈ 0.010.
			_actualSensitivity = Mathf.Lerp(minZoomedSensitivity, maxZoomedSensitivity, Player_Camera.Instance.minZoomFOV / Player_Camera.Instance.defaultFOV);
		}
		else
		{
			_actualSensitivity = normalSensitivity;
		}
		
		_camX += aimVector.x * _actualSensitivity * GUI_Pause_Settings_Sensitivity.Instance.NormalizedCurSensitivity;
		_camY += aimVector.y * _actualSensitivity * GUI_Pause_Settings_Sensitivity.Instance.NormalizedCurSensitivity;
		
		_camX = Mathf.Clamp(_camX, -cameraBounds.x, cameraBounds.x);
		_camY = Mathf.Clamp(_camY, -cameraBounds.y, cameraBounds.y);
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY,-_camX,0);
	}
		
	public bool CameraLookAt(Vector3 pos, float speed)
	{
		bool xComplete 		= false;
		bool yComplete 		= false;
		
		Vector3 targetDir	= Vector3.zero;
		
		// The target is moved into aim-camera space, so its x and y signs tell which way to turn.
		// Each call moves aim by a step proportional to the offset.
		var localTarget = Player_Camera.Instance.aimCamera.transform.InverseTransformPoint(pos);
		
		// When zoomed, speed is multiplied by defaultFOV/minZoomFOV, e.g. 60/20 = 3, to offset the
		// lower zoomed sensitivity.
		if (Player_Camera.Instance.Zoomed)
			speed *= (Player_Camera.Instance.defaultFOV / Player_Camera.Instance.minZoomFOV);
		// x
		if (Round(localTarget.x, 1) < 0f)
		{
			targetDir.x += Mathf.Abs(localTarget.x) * speed * Time.deltaTime;
		}
		else if	(Round(localTarget.x, 1) > 0f)
		{
			targetDir.x -= Mathf.Abs(localTarget.x) * speed * Time.deltaTime;
		}
		else
		{
			xComplete = true;
		}
		
		// y
		if (Round(localTarget.y, 1) < 0f)
		{
			targetDir.y += Mathf.Abs(localTarget.y) * speed * Time.deltaTime;
		}
		else if	(Round(localTarget.y, 1) > 0f)
		{
			targetDir.y -= Mathf.Abs(localTarget.y) * speed * Time.deltaTime;
		}
		else
		{
			yComplete = true;
		}
		
		CalculateAimInput(targetDir);
		
		// True only when both offsets round to zero at one decimal, i.e. within about ±0.05, so
		// callers repeat this each frame until done.
		return (xComplete && yComplete);
	}
	
	public float Round(float value, int digits)
	{
	    // Scales, rounds and scales back; Round(-0.06, 1) gives -0.6, rounded to -1, then -0.1.
	    float mid = Mathf.Pow (10.0f, digits);
	    float work = mid * value;
	    work = Mathf.Round(work);
	    return work / mid;
	}
	
	void OnGameOver()
	{
		_camX = camX;
		_camY = camY;
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY,-_camX,0);
		Player_Camera.Instance.ResetCamera();
	}
	
}
