/*
 * Models a barrier with health that enemies attack. While it stands, its OffMeshLinks are turned
 * off. When its health reaches zero, they are turned on and it plays a kill animation and a
 * delayed sound. Init restores the standing state: Start calls it, and it can be called again to
 * reset the fence for a new round. SetDamage is the only path that lowers health and the only one
 * that leads to the private Destroy method.
 */
using UnityEngine;

public class Level_Fence : MonoBehaviour 
{
    public Level_Fence_AttackPosition[] attackPositions;
    public OffMeshLink[] offMeshLinks;
    public Animation fenceAnimator;
    public AnimationClip[] hitClips;
    public AnimationClip killClip;
    public AudioSource fenceAudio;
    public AudioClip[] hitAudioClips;
    public AudioClip killAudioClip;
	

	private int m_curHealth;
    private bool m_killed;
	
	public int maxHealth = 100;
    public float killAudioDelay = 0.3f;
	
	public int CurHealth
	{
		get { return m_curHealth; }	
	}
	
	void Awake() 
    {	
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy() 
    {
	}
	
	void Start () 
	{ 
		Init(); 
	}
	
	void Update() 
	{ 
	}

    public void Init()
    {
        for (int i = 0; i < offMeshLinks.Length; i++)
        {
            // UpdatePositions is called after each change of activated so the link's endpoints are
            // refreshed along with its state.
            offMeshLinks[i].activated = false;

            offMeshLinks[i].UpdatePositions();
        }

        m_curHealth = maxHealth;

        m_killed = false;

        // Random.Range with int arguments excludes the upper bound, so this picks any clip in
        // hitClips. The array must not be empty.
        fenceAnimator.clip = hitClips[Random.Range(0, hitClips.Length)];

        fenceAnimator.Play();
    }
    /// <summary>
    /// This is a private, parameterless method of this class and does not remove the GameObject. It
    /// only switches the fence into its broken state.
    /// </summary>
    void Destroy()
    {
        m_killed = true;

        for (int i = 0; i < offMeshLinks.Length; i++)
        {
            offMeshLinks[i].activated = true;
            offMeshLinks[i].UpdatePositions();
        }

        fenceAnimator.clip = killClip;

        fenceAnimator.Play();

        fenceAudio.clip = killAudioClip;

        fenceAudio.PlayDelayed(killAudioDelay);
    }

	/// <summary>
	/// Calls made after the fence is killed are ignored. A negative amount heals the fence, and
	/// healing is capped at maxHealth. For example, at health 30 an amount of 50 gives -20; that is
	/// clamped to 0 and the fence is killed, with no hit animation. An amount of 10 leaves it at 20
	/// and plays a random hit clip and sound.
	/// </summary>
	public void SetDamage(int amount)
	{
        if (!m_killed)
        {
            m_curHealth -= amount;

            if (m_curHealth > maxHealth)
            {
                m_curHealth = maxHealth;
            }

            if (m_curHealth <= 0)
            {
                m_curHealth = 0;
                m_killed = true;
                Destroy();
            }
            else 
            {
                fenceAnimator.clip = hitClips[Random.Range(0, hitClips.Length)];

                fenceAnimator.Play();

                fenceAudio.clip = hitAudioClips[Random.Range(0, hitAudioClips.Length)];

                fenceAudio.Play();
            }
        }
	}
}
