/*
 * Keeps the babe model pinned to its parent's pose in place of root motion, and plays footstep
 * clips in a fixed rotating order.
 */
using UnityEngine;

public class Cutscene_BabeController : MonoBehaviour {
	public AudioSource feetAudio;
	public AudioClip[] feetClips;

	private int m_curFeetClipID;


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
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnAnimatorMove()
	{
		transform.position = transform.parent.position;
		transform.rotation = transform.parent.rotation;
	}

	public void PlayFeetAudio()
	{
		feetAudio.clip = feetClips[m_curFeetClipID];
		m_curFeetClipID++;
		// After the last clip this wraps to the first; with 3 clips the order is 0, 1, 2, 0.
		if(m_curFeetClipID >= feetClips.Length)
		{
			m_curFeetClipID = 0;
		}
		feetAudio.Play();
	}
}
