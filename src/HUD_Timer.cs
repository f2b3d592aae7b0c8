/*
 * Shows the remaining level time as minutes:seconds. At 10 seconds or less it loops a pulse
 * animation and plays a warning sound. Level and pause events stop the pulse, and closing the
 * pause menu restarts it if play continues under 10 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class HUD_Timer : MonoBehaviour
{

    public Text timer;
    public AudioSource soundSource;
    public GUI_Pause_Menu pauseGUI;
    public Animation scaleColorAnimator;

    float _time;

    StringBuilder m_str;

    void Awake()
    {
        m_str = new StringBuilder();
    }

    // Use this for initialization
    void Start()
    {
        ResetEffects();
        // Seeds _time so that ResumeEffects has a value before the first SetTimer call.
        _time = Level_Timer.Instance.levelTime;
        Level_Manager.Instance.onAllEnemiesKilled += ResetEffects;
        Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetEffects;
        Level_Manager.Instance.onLevelLoaded += ResetEffects;
        pauseGUI.onShowMenu += ResetEffects;
        pauseGUI.onHideMenu += ResumeEffects;
        soundSource.loop = false;
        soundSource.playOnAwake = false;
    }

    public void SetTimer(float time)
    {
        _time = time;

        if (time <= 10)
        {
            scaleColorAnimator.wrapMode = WrapMode.Loop;
            scaleColorAnimator.Play();
            // The source does not loop, so repeated calls replay the clip only after it has
            // finished.
            if (!soundSource.isPlaying)
                soundSource.Play();
        }

        // Both parts are floored, so 75.4 gives "1:15" and 9.7 gives "0:09".
        float minutes = Mathf.FloorToInt(time / 60);
        float seconds = Mathf.FloorToInt(time % 60);
        m_str.AppendFormat("{0:0}:{1:00}", minutes, seconds);
        timer.text = m_str.ToString();
        m_str.Length = 0;
        m_str.Capacity = 6;
    }

    void ResetEffects()
    {
        // Only the animation stops, and a sound already playing is left to finish.
        scaleColorAnimator.Stop();
    }

    void ResumeEffects()
    {
        if (_time <= 10 && Player_Manager.Instance.gameState == GameState.Play)
        {
            scaleColorAnimator.wrapMode = WrapMode.Loop;
            scaleColorAnimator.Play();
            if (!soundSource.isPlaying)
                soundSource.Play();
        }
    }
}
