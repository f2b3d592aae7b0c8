/*
 * Loops the horde clip from each level load at its starting volume and fades it out over about one
 * second once the wave ends.
 */
using UnityEngine;
[RequireComponent (typeof(AudioSource))]
public class Level_AudioZombieHorde : MonoBehaviour {

	float _timer;
	float _startVolume;
	bool _endSet;
    AudioSource m_audio;

    void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

	void Start(){
		Level_Manager.Instance.onLevelLoaded += StartPlayer;
		Level_Manager.Instance.onAllEnemiesKilled += EndPlayer;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += EndPlayer;
		_startVolume = m_audio.volume;
        m_audio.playOnAwake = false;
        m_audio.Stop();
    }

	void StartPlayer(){
		_endSet = false;
		m_audio.volume=_startVolume;
		m_audio.loop = true;
		m_audio.Play ();
		_timer = 1f;
	}

	void EndPlayer(){
		_endSet = true;	
	}

	void Update(){
		if (_endSet) {
			if (_timer >= 0) {
				// The factor 1 - _timer grows from 0 to 1, and each frame starts from the current
				// volume, so the fade speeds up and reaches 0 at _timer 0.
				m_audio.volume = Mathf.Lerp (m_audio.volume, 0, 1f - _timer);
			} else {
				_endSet = false;
			}
			_timer -= Time.deltaTime;
		}
	}
}
