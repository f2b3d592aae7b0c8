/*
 * Switches the level music among three clips as the round moves on. StartPlayer, which runs on
 * onLevelLoaded, loops the start theme. Update waits for Level_Timer to drop low, lets the current
 * clip finish, and then loops the buildup theme. Either ending event sets _setEnd, after which the
 * current clip plays to its end and the end theme plays once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Level_MusicPlayer : MonoBehaviour 
{
	public AudioClip startTheme;
	public AudioClip buildupTheme;
	public AudioClip endTheme;
	public float switchTime = 36.0f;

	bool _setEnd;

	AudioSource m_audio;

	void Awake()
	{
		m_audio = GetComponent<AudioSource>();
	}

	void Start () 
	{
		Level_Manager.Instance.onLevelLoaded += StartPlayer;

        Level_Manager.Instance.onAllEnemiesKilled += EndPlayer;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += EndPlayer;
	}
	
	void StartPlayer()
    {   
		m_audio.clip = startTheme;
		m_audio.loop = true;
		m_audio.Play();

		_setEnd = false;
	}

	void EndPlayer()
	{
		_setEnd = true;
	}

	void Update () 
	{
		if (!_setEnd)
		{
			// With the default switchTime of 36, this applies once the timer is below 35.
			if (Level_Timer.Instance.Timer < switchTime - 1.0f)
			{
				// Turning off looping lets the start theme finish its current pass before the
				// buildup theme starts, instead of being cut off.
				m_audio.loop = false;
				
				if (!m_audio.isPlaying)
				{
					m_audio.loop = true;
					m_audio.clip = buildupTheme;
					m_audio.Play();
				}
			}
		}
		else 
		{
			m_audio.loop = false;

			// Comparing the clip with endTheme stops the end theme from restarting after it
			// finishes.
			if(!m_audio.isPlaying && m_audio.clip != endTheme)
			{
				m_audio.clip = endTheme;
				m_audio.Play();
			}
		}
	}
}
