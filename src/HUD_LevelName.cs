/*
 * Singleton banner that shows "level N" with a scale-and-colour animation and hides itself once
 * that animation stops playing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
public class HUD_LevelName : MonoBehaviour
{
    public Animation scaleColorAnimator;
    public Text label;
    static HUD_LevelName _instance;
    public static HUD_LevelName Instance { get { return _instance; } }
    bool m_isScaling;
    StringBuilder m_str;
    void Awake()
    {
        _instance = this;
        m_str = new StringBuilder();
    }
    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
        scaleColorAnimator.Stop();
        m_isScaling = false;
    }

    // Update is called once per frame
    void Update()
    {
        // m_isScaling limits the automatic hide to a banner opened by ShowGUI.
        if (m_isScaling && !scaleColorAnimator.isPlaying)
            HideGUI();
    }

    public void ShowGUI(int spawnEventID)
    {
        m_str.Append("level ");
        // IDs start at zero, so ID 4 shows "level 5".
        m_str.Append(spawnEventID + 1);
        label.text = m_str.ToString();
        // The builder is emptied after each use so that the next call starts blank.
        m_str.Length = 0;
        m_str.Capacity = 9;

        gameObject.SetActive(true);
        scaleColorAnimator.Play();
        m_isScaling = true;
    }

    public void HideGUI()
    {
        gameObject.SetActive(false);
        scaleColorAnimator.Stop();
        m_isScaling = false;
    }
}
