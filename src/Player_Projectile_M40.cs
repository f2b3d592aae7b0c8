/*
 * Flies a fired bullet with its rigidbody and finds hits by line-casting along the path it moved
 * each frame. OnFire must be called to launch it: it sets the velocity, schedules
 * DestroyProjectile after lifetime and resets the start point, last point and timer that Update
 * and FixedUpdate then read. Update measures travel distance, reveals the renderer and casts from
 * the previous position to the current one. A hit goes to CheckHit, which plays surface effects or
 * passes tagged colliders to CheckHitEnemies. A surface hit, a matched enemy, low forward speed or
 * the lifetime timer all end in DestroyProjectile, which fades the tracer and deactivates the
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Renderer))]
public class Player_Projectile_M40 : MonoBehaviour, IProjectile
{
    public Player_Weapon_Tracer tracer;
    public ParticleSystem[] enemyHitParticles;
    public ParticleSystem[] enemyHeadHitParticles;
    public MaterialHitParticles[] hitParticles;
    public LayerMask obstacleLayers;
    public LayerMask enemyLayers;

    /// <summary>
    /// Distances are straight-line units from the launch point. Speed is both the launch speed and
    /// the reference for the drop formula in FixedUpdate.
    /// </summary>
    public float speed = 25f, lifetime = 1f, setVisibleDistance = 12f, startDropDistance = 10f,
    speedDrop = 1f, verticalDrop = 1f;
    public int baseDamage = 80;
    public string enemyColliderTag = "Enemy";

    /// <summary>
    /// _lastPosition is where the previous linecast ended and the next one starts.
    /// </summary>
    private Vector3 _lastPosition, _startPosition;
    private float _distanceFromStart, _speedDropTimer;
    /// <summary>
    /// Holds the latest linecast result, which CheckHit, CheckHitEnemies and HitPoint all read.
    /// </summary>
    private RaycastHit _hit;
    private Renderer m_renderer;
    private Rigidbody m_rigidbody;
    private Transform m_transform;

    void Awake()
    {
        m_transform = transform;
        _lastPosition = m_transform.position;
        m_renderer = GetComponent<Renderer>();
        m_rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // Written here and read by FixedUpdate and SetHit, so the physics step uses the value
            // from the last rendered frame.
            _distanceFromStart = Vector3.Distance(_startPosition, m_transform.position);
            // With the defaults, 12 units at 25 units per second reveals the bullet after about
            // 0.48 seconds.
            if (_distanceFromStart > setVisibleDistance)
            {
                m_renderer.enabled = true;
            }
            tracer.SetTarget(_lastPosition);

            // Casting from the last to the current position catches colliders the bullet crossed
            // within one frame instead of only where it ended up.
            if (Physics.Linecast(_lastPosition, m_transform.position, out _hit, enemyLayers | obstacleLayers))
            {
                CheckHit(_hit.collider);
                // On a hit the tracer ends at the impact point rather than the previous position.
                tracer.SetTarget(_hit.point);
            }
            _lastPosition = m_transform.position;
        }
    }

    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (_distanceFromStart > startDropDistance)
            {
                // Force is applied in bursts once the accumulated time reaches 0.1 seconds. The
                // timer is reset before the increment, so each burst starts a new count.
                if (_speedDropTimer >= 0.1f)
                {
                    // This pushes back by speedDrop and down by verticalDrop, scaled by the share
                    // of speed lost. For example, speed 25 and forward speed 20 give 1 - 20/25 =
                    // 0.2, so the downward push is 0.2 × verticalDrop. At full speed there is no
                    // downward push.
                    m_rigidbody.AddForce(-m_transform.forward * speedDrop + -m_transform.up * verticalDrop * (1f - Mathf.Abs(Vector3.Dot(m_rigidbody.velocity, m_transform.forward)) / speed));
                    _speedDropTimer = 0f;
                }
                _speedDropTimer += Time.deltaTime;
            }
            // A forward speed under 5 units per second ends the flight, whether the bullet was
            // slowed by the drop force or by a collision.
            if (Mathf.Abs(Vector3.Dot(m_rigidbody.velocity, m_transform.forward)) < 5f)
            {
                DestroyProjectile();
            }
        }
    }

    void CheckHit(Collider other)
    {
        if (other.CompareTag(enemyColliderTag))
        {
            // If no enemy health script owns the tagged collider, nothing is destroyed and the
            // bullet keeps flying.
            CheckHitEnemies(_hit.collider);
        }
        else
        {
            for (int i = 0; i < hitParticles.Length; i++)
            {
                // Every entry whose material matches plays its effect. If none matches, no effect
                // plays, but the bullet is still destroyed.
                if (other.sharedMaterial == hitParticles[i].mat)
                {
                    hitParticles[i].particles.transform.LookAt(Player_Camera.Instance.transform);
                    hitParticles[i].particles.transform.position = _hit.point;
                    hitParticles[i].particles.Play();
                    Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(hitParticles[i].audioType);
                }
            }
            DestroyProjectile();
        }
    }

    public void OnFire()
    {
        tracer.StartDrawTracer(m_transform.position);
        m_rigidbody.velocity = m_transform.forward * speed;
        // The string must match the method name for Invoke, IsInvoking and CancelInvoke to find
        // it.
        Invoke("DestroyProjectile", lifetime);
        _startPosition = m_transform.position;
        _lastPosition = _startPosition;
        // The renderer stays hidden until the bullet passes setVisibleDistance.
        m_renderer.enabled = false;
        _speedDropTimer = 0f;
        _distanceFromStart = 0f;
    }

    void DestroyProjectile()
    {
        // Cancels the timed call so that, after an early hit, it cannot fire later on this object.
        if (IsInvoking("DestroyProjectile"))
        {
            CancelInvoke("DestroyProjectile");
        }
        tracer.StartFade();
        gameObject.SetActive(false);
    }

    void OnDrawGizmos()
    {
        if (m_renderer != null && m_renderer.enabled == true)
        {
            Gizmos.DrawWireSphere(m_transform.position, 3f);
        }
    }

    void CheckHitEnemies(Collider other)
    {
        bool hitEnemy = false;
        // Scans every registered enemy and checks the head collider before the body. The first
        // match applies damage and stops the loop.
        for (int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++)
        {
            if (other == Enemy_Manager.Instance.healthScripts[i].headCollider)
            {
                for (int x = 0; x < enemyHeadHitParticles.Length; x++)
                {
                    enemyHeadHitParticles[x].transform.position = _hit.point;
                    enemyHeadHitParticles[x].Play();
                    Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.EnemyHead);
                }
                hitEnemy = true;
            }
            else if (Enemy_Manager.Instance.healthScripts[i].BodyColliderHit(other) == true)
            {
                for (int x = 0; x < enemyHitParticles.Length; x++)
                {
                    enemyHitParticles[x].transform.position = _hit.point;
                    enemyHitParticles[x].Play();
                    Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.Enemy);
                }
                hitEnemy = true;
            }

            if (hitEnemy)
            {
                // Passes this instance, whose HitPoint and Direction are public, and the distance
                // travelled at the moment of impact.
                Enemy_Manager.Instance.healthScripts[i].SetHit(this, baseDamage, other, _distanceFromStart);
                DestroyProjectile();
                break;
            }
        }
    }

    public Vector3 HitPoint
    {
        get
        {
            // Returns the point from the last linecast that hit, or a default value before any
            // hit.
            return _hit.point;
        }
    }

    public Vector3 Direction
    {
        get
        {
            // A zero velocity normalizes to a zero vector.
            return m_rigidbody.velocity.normalized;
        }
    }
}
