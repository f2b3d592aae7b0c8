/*
 * Starts or stops particle systems by their index in the particles array. Start stops any that
 * were already playing.
 */
using UnityEngine;

public class Enemy_Animator_PlayParticles : MonoBehaviour {
	public ParticleSystem[] particles;

	private void Awake()
	{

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

		for(int i = 0; i < particles.Length; i++)
		{
			if(particles[i].isPlaying)
			{
				particles[i].Stop();
			}
		}
		
	}
	

	public void Play(int id)
	{
		// The guard keeps a repeated call from restarting a system that is already playing.
		if(!particles[id].isPlaying)
		{
			particles[id].Play();
		}
	}

	public void Stop(int id)
	{
		if(particles[id].isPlaying)
		{
			particles[id].Stop();
		}
	}

	/// <summary>
	/// This calls Stop on each system without checking isPlaying.
	/// </summary>
	public void StopAll()
	{
		for(int i = 0; i < particles.Length; i++)
		{
			particles[i].Stop();
		}
	}
}
