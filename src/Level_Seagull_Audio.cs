/*
 * Plays a random clip from flyClips after a random pause, scheduling the next clip once the
 * previous Invoke has fired.
 */
using UnityEngine;

public class Level_Seagull_Audio : MonoBehaviour {
	public AudioSource flyAudio;
	public AudioClip[] flyClips;
	protected bool m_audioEnabled = false;
	public float maxAudioRandom = 2.0f;
	
	// Use this for initialization
	void Start () {
		if (flyClips != null && flyClips.Length > 0) {
			m_audioEnabled = true;
		}
	}
	void	Update ()	{
		// The IsInvoking check stops Update from queuing another call every frame.
		if( m_audioEnabled && !IsInvoking("PlayAudio") ) {
			Invoke( "PlayAudio", Random.Range(0.5f, maxAudioRandom) );
		}
	}
	
	void PlayAudio() {
		if (flyAudio.enabled) {
			flyAudio.clip = flyClips[Random.Range(0, flyClips.Length)];
			flyAudio.Play ();
		}
	}
}
