// Stand-in for the iTweenEvent component of the iTween plug-in: a named tween on an object that
// plays for its time (nothing moves), may start when its object is enabled, and sends its
// completion message to its target when it ends.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";
	public bool playAutomatically;
	public float time = 1f;
	public string oncomplete;
	public GameObject oncompletetarget;
	float m_left = -1f;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>()) if (e.tweenName == name) return e;
		return null;
	}

	public void Play() { m_left = time; }

	void OnEnable()
	{
		if (playAutomatically) Play();
	}

	void Update()
	{
		if (m_left < 0f) return;
		m_left -= Time.deltaTime;
		if (m_left >= 0f) return;
		if (!string.IsNullOrEmpty(oncomplete)) (oncompletetarget != null ? oncompletetarget : gameObject).SendMessage(oncomplete);
	}
}
