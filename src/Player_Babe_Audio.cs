/*
 * Plays a random voice clip for a given state through the required AudioSource. Clips are set per
 * state in the inspector and copied into a dictionary in Awake. Update stops the voice when the
 * game leaves Play or the excellent sound plays, and PlayClip won't start while either sound is
 * playing.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class Player_Babe_Audio : MonoBehaviour 
{
    public AudioClipState[] states;
    public Player_ComboController comboController;

    private Dictionary<AudioState, AudioClip[]> m_states;
    private AudioSource m_audio;

    private void Awake()
    {
        m_audio = GetComponent<AudioSource>();

        m_states = new Dictionary<AudioState, AudioClip[]>();

        for (int i = 0; i < states.Length; i++)
        {
            // Duplicate states are skipped, so only the first entry for a state is used.
            if (!m_states.ContainsKey(states[i].state))
            {
                m_states.Add(states[i].state, states[i].clips);
            }
        }
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    private void OnDestroy()
    {

    }

    void Start () 
    {
	
	}
	
	void Update ()
    {
        if (m_audio.isPlaying && Player_Manager.Instance.gameState != GameState.Play)
        {
            m_audio.Stop();
        }

        if (comboController.excellentSoundSource.isPlaying)
        {
            m_audio.Stop();
        }
	}

    public void PlayClip(AudioState state)
    {
        if (!m_audio.isPlaying && !comboController.ExcellentAudio)
        {
            // Integer Random.Range excludes its upper bound, so three clips give index 0, 1 or 2.
            // A state missing from the dictionary throws.
            m_audio.clip = m_states[state][Random.Range(0, m_states[state].Length)];
            m_audio.Play();
        }
    }

    #region enums
    [System.Serializable]
    public class AudioClipState
    {
        public AudioState state;
        public AudioClip[] clips;
    }

    public enum AudioState
    {
        Cheer,
        Fear,
        Fail,
        Run
    }
    #endregion
}
