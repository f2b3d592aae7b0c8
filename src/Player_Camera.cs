using UnityEngine;

// Controller for the Player's gameplay camera.
// Applies the input euler angles to the aim camera every frame.
// The zoom feature toggles the camera between the default FOV and the zoom FOV over zoomTime.
public class Player_Camera : MonoBehaviour
{
	private static Player_Camera _instance;
	
	// Camera used for aiming.
	// Populated via Inspector, or the main camera if left empty
	public Camera aimCamera;
	
	// Default Target for the Camera to look at upon spawning
	// Populated via Inspector
	public Transform startLookTarget;
	
	// Different FOV values
	public float defaultFOV;
	public float minZoomFOV;
	
	// Blur amount for the camera when Player goes into bullet time
	private float _defaultBlurAmount;
	
	// Current Euler Angles of the Aim Camera
	private Vector3 _inputEulerAngles;
	
	// Different FOV values that are abstracted from the inspector
	private float _targetFOV;
	private float _normalFOV;
	// Determining the FOV of the camera
	public float zoomTime = 0.3f;
	
	// Booleans for zoom state
	private bool _zoomed;
	private bool _zooming;
	
	// Zoom Timer and float for the time usage on zoom
	private float _zoomTimer;

	// Current Zoom FOV
	private float m_curZoomFOV;

	// Property for the camera instance
	public static Player_Camera Instance
	{
		get { return _instance; }
	}

	// Property for the Current Euler Angles
	public Vector3 InputEulerAngles
	{
		get { return _inputEulerAngles; }
		set { _inputEulerAngles = value; }
	}

	// Property for zoom state
	public bool Zoomed
	{
		get { return _zoomed; }
	}

	// Get the instance of this class
	void Awake ()
	{
		_instance = this;
		if(!aimCamera)
		{
			aimCamera = Camera.main;
		}
	}

	// Initial setup for the booleans and the zoom fov
	void Start ()
	{
		_zoomed = false;
		_zooming = false;
		_zoomTimer = 0.0f;

		m_curZoomFOV = minZoomFOV;
	}
	
	// Move the Camera and lerp to the given targetFOV depending on the state of zoom
	void Update()
	{
		aimCamera.transform.localEulerAngles = _inputEulerAngles;
		
		if(_zooming)
		{
			if(_zoomTimer < zoomTime)
			{
				aimCamera.fieldOfView = Mathf.Lerp(_targetFOV, aimCamera.fieldOfView, 1.0f - _zoomTimer / zoomTime);
				_zoomTimer += Time.deltaTime;
			}
			else
			{
				aimCamera.fieldOfView= _targetFOV;
				_zooming = false;
				_zoomTimer = 0.0f;
			}
		}
	}

	// Function called externally to toggle the zoom
	// Picks the target FOV and starts the Lerp
	public void Zoom()
	{
		if(!_zooming)
		{
			_zoomed = !_zoomed;
			
			if(_zoomed)
			{
				_targetFOV = m_curZoomFOV;
				if(Player_BulletTime.Instance != null) Player_BulletTime.Instance.EnterBulletTime(zoomTime);
            }
            else
			{
				_targetFOV = _normalFOV;
				if(Player_BulletTime.Instance != null) Player_BulletTime.Instance.ExitBulletTime(zoomTime);
			}
			
			StartFOVLerp();
		}
	}
	
	private void StartFOVLerp()
	{
		_zooming = true;
		_zoomTimer = 0.0f;
	}

	public void ResetCamera()
	{
		aimCamera.transform.localEulerAngles= _inputEulerAngles;
		
		_normalFOV = defaultFOV;
		_targetFOV = _normalFOV;
	
		_zoomed = false;
		_zooming = false;

		m_curZoomFOV = minZoomFOV;

		aimCamera.fieldOfView = _targetFOV;
	}

	// Pass in the renderer and determine visibilty based on the frustum of the camera.
	public bool IsVisibleFrom (Renderer renderer)
	{
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(aimCamera);
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}
