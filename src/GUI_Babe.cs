using UnityEngine;

// The babe model on the win menu, cheering with a random emote.
public class GUI_Babe : MonoBehaviour
{
	public GameObject babeModel;
	public Animator babeAnimator;

	int[] m_emotes;

	void Awake()
	{
		m_emotes = new int[]
		{
			Animator.StringToHash("airkiss"),
			Animator.StringToHash("clap"),
			Animator.StringToHash("startled"),
			Animator.StringToHash("thumbsup")
		};
	}

	public void EnableBabe()
	{
		babeModel.SetActive(true);
	}

	public void DisableBabe()
	{
		babeModel.SetActive(false);
	}

	public void PlayRandomEmote()
	{
		babeAnimator.SetTrigger(m_emotes[Random.Range(0, m_emotes.Length)]);
	}
}
