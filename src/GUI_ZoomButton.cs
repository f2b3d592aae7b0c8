/*
 * Button handler that asks the player camera to zoom only while the game state is Play; the other
 * Unity callbacks are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ZoomButton : MonoBehaviour {

	public float zoomSpeed = 1f;
	Vector2 m_startDragPos, m_curDragPos;

	void Awake () {

	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

	// Use this for initialization
	void Start () {
		
	}

    public void OnButtonClick()
    {
        if (Player_Manager.Instance.gameState == GameState.Play)
            Player_Camera.Instance.Zoom();
    }
}
