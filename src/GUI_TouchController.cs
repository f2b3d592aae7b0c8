/*
 * Reads touches every frame and turns them into aiming and firing. A touch that begins on any
 * Button under the in-game GUI anchor is ignored; other touches are tracked in a TouchInfo slot
 * chosen by finger ID. While playing, each move sends the movement since the last frame to
 * Player_Targeting and adds its length to a running swipe total. When the touch ends, a total
 * below tapDeadZone counts as a tap and fires the active weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_TouchController : MonoBehaviour
{
    public delegate void EventHandler();

    public GameObject ingameGUIAnchor;
    public Player_Targeting playerTargeting;    
    
    /// <summary>
    /// Collected once in Awake, so buttons added under the anchor later are not checked.
    /// </summary>
    Button[] _buttons;
    
    public float swipeDeadZone = 5;
    public float tapDeadZone = 20;

    /// <summary>
    /// Two slots for finger IDs 0 and 1; null means that finger is not being tracked.
    /// </summary>
    TouchInfo[] _touches;

    void Awake()
    {
        // With no anchor assigned, the object holding a GUI_Ingame is used.
        if (!ingameGUIAnchor)
        {
            GUI_Ingame ingameGUI = FindObjectOfType(typeof(GUI_Ingame)) as GUI_Ingame;
            if (ingameGUI)
            {
                ingameGUIAnchor = ingameGUI.gameObject;
            }
        }
        _buttons = ingameGUIAnchor.GetComponentsInChildren<Button>();
        _touches = new TouchInfo[2];        
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {

                Touch touch = Input.touches[i];

               
                // Finger IDs above 1 have no slot. The break also skips every later touch in this
                // frame's list.
                if (touch.fingerId > 1)
                {
                    break;
                }

                
                if (touch.phase == TouchPhase.Began)
                {
                    bool tapOriginIsUI = false;

                    //check if taps in UI
                    for (int j = 0; j < _buttons.Length; j++)
                    {
                        // A touch counts as UI if it falls inside the image rect of any collected
                        // button.
                        if (RectTransformUtility.RectangleContainsScreenPoint(_buttons[j].image.rectTransform, touch.position))
                        {
                            tapOriginIsUI = true;
                            break;
                        }
                    }

                    if (!tapOriginIsUI)
                    {

                        _touches[touch.fingerId] = new TouchInfo(touch.position);
                    }
                }


                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    // Touches that began on UI, or whose start was never recorded, are skipped
                    // here.
                    if (_touches[touch.fingerId] == null)
                    {
                        continue;
                    }


                    if (Player_Manager.Instance.gameState == GameState.Play)
                    {
                        // With tapDeadZone 20, moves of 8 and 9 pixels add up to 17, so the touch
                        // fires.
                        if (_touches[touch.fingerId].totalSwipeDistance < tapDeadZone)
                        {
                            Player_Manager.Instance.activeWeapon.Fire();
                        }
                    }

                    // The slot is cleared even outside Play, so an old touch is never carried
                    // over.
                    _touches[touch.fingerId] = null;
                }


                if (touch.phase == TouchPhase.Moved)
                {
                    if (_touches[touch.fingerId] == null)
                    {
                        continue;
                    }


                    if (Player_Manager.Instance.gameState == GameState.Play)
                    {
                        // The vector runs from the current position to the previous one, so a drag
                        // from (100,100) to (110,100) gives (-10,0).
                        _touches[touch.fingerId].swipeVector = _touches[touch.fingerId].beganPos - touch.position;
                        playerTargeting.CalculateAimInput(_touches[touch.fingerId].swipeVector);
                        _touches[touch.fingerId].totalSwipeDistance += _touches[touch.fingerId].swipeVector.magnitude;
                        // Moving the start point to this frame's position makes the next move
                        // measure only new movement.
                        _touches[touch.fingerId].beganPos = touch.position;
                    }
                }

            }
            
        }
    }
}
