/*
 * Plays a random clip for a given hit surface type through one shared audio source, which is
 * reached through a static instance set by the most recent Awake.
 */
using UnityEngine;

[System.Serializable]
public class Audio_HitSurface
{
    public Audio_HitSurfaceType type;
    public AudioClip[] clips;
}

[RequireComponent(typeof(AudioSource))]
public class Player_Weapon_SoundEffects : MonoBehaviour
{
    private static Player_Weapon_SoundEffects _instance;
    public static Player_Weapon_SoundEffects Instance
    {
        get { return _instance; }
    }

    public Audio_HitSurface[] surfaces;

    AudioSource m_audio;

    void Awake()
    {
        _instance = this;
        m_audio = GetComponent<AudioSource>();
    }

    public void PlayHitSurfaceClip(Audio_HitSurfaceType type)
    {
        for (int i = 0; i < surfaces.Length; i++)
        {
            if (surfaces[i].type == type)
            {
                // A hit that arrives while a clip is still playing is skipped, so hit sounds never
                // overlap or cut each other off.
                if (m_audio.isPlaying == false)
                {
                    m_audio.clip = surfaces[i].clips[Random.Range(0, surfaces[i].clips.Length)];
                    m_audio.Play();
                }
            }
        }
    }
}
