/*
 * Makes a cutscene zombie shout a random clip at random intervals between minAudioDelay and
 * maxAudioDelay seconds. It also applies the Animator's root motion to its transform by hand.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Cutscene_ZombieController : MonoBehaviour {
	public AudioClip[] shoutClips;
	public float minAudioDelay = 0.3f;
	public float maxAudioDelay = 0.7f;

	private Animator m_animator;
	private AudioSource m_audio;
	private float m_timer;

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
		m_audio = GetComponent<AudioSource>();
		// The first shout is delayed randomly too, so zombies spawned together start out of step.
		m_timer = Random.Range(minAudioDelay, maxAudioDelay);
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
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_timer <= 0f)
		{
			m_audio.clip = shoutClips[Random.Range(0, shoutClips.Length)];
			m_audio.Play();
			m_timer = Random.Range(minAudioDelay, maxAudioDelay);
		}

		m_timer -= Time.deltaTime;
	}

	/// <summary>
	/// Defining OnAnimatorMove stops Unity applying root motion itself, so it is copied here.
	/// </summary>
	private void OnAnimatorMove()
	{
		transform.position = m_animator.rootPosition;
		transform.rotation = m_animator.rootRotation;
	}
}
