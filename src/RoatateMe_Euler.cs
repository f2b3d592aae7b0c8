/*
 * Spins its object every frame by speed × frame time along rotationDirection. When unscaledTime is
 * set it uses unscaled time, so it keeps turning while the game is slowed or paused.
 */
using UnityEngine;

public class RoatateMe_Euler : MonoBehaviour
{
    public Vector3 rotationDirection;
    public float speed = 50.0f;
    public bool unscaledTime = false;
    private Transform m_transform;
    private float m_dt;

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable ()
    {

    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {

    }

	// Use this for initialization
	void Start ()
    {
        // A direction of (0, 2, 0) becomes (0, 1, 0), so speed 50 turns the object 50 degrees per
        // second about its Y axis.
        rotationDirection.Normalize();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (unscaledTime)
            m_dt = Time.unscaledDeltaTime;
        else
            m_dt = Time.deltaTime;

            m_transform.Rotate(rotationDirection * speed * m_dt);
	}
}
