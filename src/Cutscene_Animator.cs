/*
 * Drives a cutscene from one Update loop plus public methods called from outside: fence hits, babe
 * and zombie triggers, babe audio and the final scene load. Awake queues every fence index and
 * gives each zombie animator a random Attackspeed. Until KillFence is called, every 0.2 seconds
 * the first idle fence plays a random hit clip and sound. After that, every 0.2 seconds the next
 * queued fence plays the kill clip, with its sound delayed 1.8 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cutscene_Animator : MonoBehaviour {
	public Animator babeAnimator;
	public AudioSource babeAudio;
	public AudioClip babePanicClip;
	public AudioClip[] babeRunClips;

	public Animator[] zombieAnimators;

	public Animation[] fenceAnimators;
	public AnimationClip[] hitClips;
	public AnimationClip killClip;

	public AudioSource[] fenceAudio;
	public AudioClip[] hitAudioClips;
	public AudioClip killAudioClip;

	public int nextLevelID;

	/// <summary>
	/// Seconds until the next fence step. Both phases share it, and it may go below zero, which
	/// simply lets the next step run.
	/// </summary>
	private float m_fenceTimer;
	private bool m_fenceKilled;
	/// <summary>
	/// Fence indices still to be destroyed, in array order. Each is dequeued once, so no fence
	/// plays the kill clip twice.
	/// </summary>
	private Queue<int> m_killFenceQueue;

	private int m_attackSpeedHash;

	private void Awake()
	{
		m_killFenceQueue = new Queue<int>();

		for(int i = 0; i < fenceAnimators.Length; i++)
		{
			m_killFenceQueue.Enqueue(i);
		}

		m_attackSpeedHash = Animator.StringToHash("Attackspeed");

		for(int i = 0; i < zombieAnimators.Length; i++)
		{
			// Random.value is in 0 to 1, so the zombies' attack speeds differ.
			zombieAnimators[i].SetFloat(m_attackSpeedHash, Random.value);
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

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_fenceKilled)
		{
			if(m_fenceTimer <= 0f)
			{
				// Both phases reset to 0.2 seconds. With 4 fences, the kill phase destroys them
				// over about 0.8 seconds.
				m_fenceTimer = 0.2f;

				for(int i = 0; i < fenceAnimators.Length; i++)
				{
					// Only a fence whose current clip has finished gets a new hit, so no hit is
					// cut off.
					if(!fenceAnimators[i].isPlaying)
					{
						fenceAnimators[i].clip = hitClips[Random.Range(0, hitClips.Length)];
						fenceAnimators[i].Play();
						fenceAudio[i].clip = hitAudioClips[Random.Range(0, hitAudioClips.Length)];
						fenceAudio[i].Play();
						// The break limits each tick to one fence, even when several are idle.
						break;
					}
				}
			}
		}
		else
		{
			if(m_fenceTimer <= 0f)
			{
				m_fenceTimer = 0.2f;

				if(m_killFenceQueue.Count > 0)
				{

					int id = m_killFenceQueue.Dequeue();

					fenceAudio[id].clip = killAudioClip;
					// The kill sound starts 1.8 seconds after the kill clip.
					fenceAudio[id].PlayDelayed(1.8f);

					
					fenceAnimators[id].clip = killClip;
					fenceAnimators[id].Play();
				}
			}
		}

		// This counts down every frame in both phases.
		m_fenceTimer -= Time.deltaTime;
	}


	public void SetRun()
	{
		babeAnimator.SetTrigger("run");
	}

	public void SetPanic()
	{
		babeAnimator.SetTrigger("panic");
	}

	public void SetZombieRun()
	{
		for(int i = 0; i < zombieAnimators.Length; i++)
		{
			zombieAnimators[i].SetTrigger("run");
		}
	}

	public void KillFence()
	{
		m_fenceKilled = true;
	}

	public void PlayPanicAudio()
	{
		babeAudio.clip = babePanicClip;
		babeAudio.Play();
	}

	public void PlayRunAudio()
	{
		babeAudio.clip = babeRunClips[Random.Range(0, babeRunClips.Length)];
		babeAudio.Play();
	}

	public void LoadLevel()
	{
		SceneManager.LoadScene(nextLevelID);
	}
}
