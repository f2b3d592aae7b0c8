/*
 * Tracks one finger on the right half of the screen. Vertical swipes can adjust ZoomAmount between
 * 0 and 1, and a short tap fires the active weapon. _touchID is -1 while no finger is tracked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Player_ZoomAndFireOnTouch : MonoBehaviour 
{
	// Touchpad/Touch support
	const 	bool			m_splitScreenEnabled	= true;
	public 	GUI_FocusButton	focusButton;
	public 	bool zoomOnSwipe;
	
	Vector2 	m_startScreenPos;
	Vector2 	m_previousPos;
	float 		m_curScroll;
	
	public int 	deadzone		= 20;
	public float sensitivity	= 3;
	
	public float ZoomAmount
	{
		get{return m_curScroll;}
	}
	
	int _touchID = -1;
	
	void Awake()
	{
		
	}
	
	void OnEnable() 
    {
        
    }
    void OnDisable() 
    {
        
    }
	void OnDestroy()
	{
		
	}
	void Start () 
	{
		Level_Manager.Instance.onLevelLoaded += HandleLevelLoaded;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Player_Manager.Instance.gameState != GameState.Play)
			return;
		
		if (_touchID == -1)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				// A finger that has just touched down is taken; if several begin in one frame, the
				// last one wins.
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					_touchID = Input.GetTouch(i).fingerId;
					var touch = Input.GetTouch(i);
					m_startScreenPos	= touch.position;
					m_previousPos 		= m_startScreenPos;
				}
			}
		}
		else	
		{
			int index = 0;
			while (index < Input.touchCount && Input.GetTouch(index).fingerId != _touchID)
				index++;
			// The tracked finger has gone from the touch list, so tracking is dropped.
			if (index == Input.touchCount)
			{
				_touchID = -1;
				return;
			}
			var touch = Input.GetTouch(index);
			
			// Sliding into the left, aiming half releases the finger without firing.
			if (touch.position.x < Screen.width / 2)
			{
				_touchID = -1;
				return;
			}
			
			if(zoomOnSwipe)
				if (touch.phase == TouchPhase.Moved)
				{
					Vector2 direction = m_previousPos - touch.position;
					// With height 1000 and sensitivity 3, a 100-pixel downward swipe adds
					// 100/333.3 ≈ 0.3.
					m_curScroll = Mathf.Clamp(m_curScroll + direction.y / (Screen.height / sensitivity), 0f, 1f);
					m_previousPos = touch.position;
				}
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Fires only if the finger ended within deadzone pixels of where it began, the
				// focus button is not held and the finger is not over UI.
				if ((touch.position - m_startScreenPos).magnitude < deadzone)
				{
					if (!focusButton.InFocus && !EventSystem.current.IsPointerOverGameObject (touch.fingerId))
					{
						Player_Manager.Instance.activeWeapon.Fire();
					}
				}
				_touchID = -1;
			}
		}
	}
	
	void HandleLevelLoaded()
	{
		m_curScroll = 0f;
	}
}
