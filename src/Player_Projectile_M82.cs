/*
 * Flies a fired bullet that can pass through several targets, detecting hits by line-casting
 * between its previous and current positions each frame. OnFire must launch it: it sets the
 * velocity, schedules DestroyProjectile after lifetime and resets the position, timer and hit
 * counter state. Each linecast hit goes to CheckHit. Surfaces and matched enemies both add to
 * _hitEnemies, and the bullet continues until the count reaches maxHitEnemies. FixedUpdate adds
 * the delayed slowing and drop, and low forward speed or the lifetime timer also lead to
 * DestroyProjectile, which fades the tracer and deactivates the object.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(Rigidbody))]
public class Player_Projectile_M82 : MonoBehaviour, IProjectile
{
    public Player_Weapon_Tracer tracer;
    public ParticleSystem[] enemyHitParticles;
    public ParticleSystem[] enemyHeadHitParticles;
    public MaterialHitParticles[] hitParticles;
    public LayerMask obstacleLayers;
    public LayerMask enemyLayers;

    public float speed = 25f, lifetime = 1f, setVisibleDistance = 12f, startDropDistance = 10f,
    speedDrop = 1f, verticalDrop = 1f;
    /// <summary>
    /// maxHitEnemies caps all counted hits, surfaces included. With 3, two enemies and then a wall
    /// stop the bullet.
    /// </summary>
    public int baseDamage = 80, maxHitEnemies = 3;
    public string enemyColliderTag = "Enemy";
    private Vector3 _lastPosition, _startPosition;
    private float _distanceFromStart, _speedDropTimer;
    /// <summary>
    /// _hitEnemies counts hits since the last OnFire.
    /// </summary>
    private int _hitEnemies;
    /// <summary>
    /// Shared linecast result read by CheckHit, CheckHitEnemies and HitPoint.
    /// </summary>
    private RaycastHit _hit;
    private Renderer m_renderer;
    private Rigidbody m_rigidbody;

    void Awake()
    {
        _lastPosition = transform.position;
        m_renderer = GetComponent<Renderer>();
        m_rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // FixedUpdate reads this distance to decide when the drop starts.
            _distanceFromStart = Vector3.Distance(_startPosition, transform.position);
            if (_distanceFromStart > setVisibleDistance)
            {
                m_renderer.enabled = true;
            }
            tracer.SetTarget(_lastPosition);

            // The line from the last to the current position finds colliders crossed between
            // frames. Unlike the single-hit bullet, the tracer is not moved to the impact point.
            if (Physics.Linecast(_lastPosition, transform.position, out _hit, enemyLayers | obstacleLayers))
            {
                CheckHit(_hit.collider);
            }
            // Advancing the start point past a struck collider lets a bullet that is still flying
            // move on from it.
            _lastPosition = transform.position;
        }
    }

    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (_distanceFromStart > startDropDistance)
            {
                // Force is applied in bursts at most about every 0.1 seconds of accumulated time.
                if (_speedDropTimer >= 0.1)
                {
                    // This pushes back by speedDrop and down by verticalDrop × (1 − forward speed
                    // / speed). For example, speed 25 and forward speed 10 give 0.6 of
                    // verticalDrop.
                    m_rigidbody.AddForce(-transform.forward * speedDrop + -transform.up * verticalDrop * (1f - Mathf.Abs(Vector3.Dot(m_rigidbody.velocity, transform.forward)) / speed));
                    _speedDropTimer = 0;
                }
                _speedDropTimer += Time.deltaTime;
            }
            // A forward speed under 5 ends the flight, which can happen once repeated drop bursts
            // have slowed the bullet.
            if (Mathf.Abs(Vector3.Dot(m_rigidbody.velocity, transform.forward)) < 5)
            {
                DestroyProjectile();
            }
        }
    }

    void CheckHit(Collider other)
    {
        if (other.CompareTag(enemyColliderTag))
        {
            // A tagged collider that no enemy owns changes neither the count nor the flight.
            CheckHitEnemies(_hit.collider);
        }
        else
        {
            for (int i = 0; i < hitParticles.Length; i++)
            {
                // Each matching material entry plays its effect, turned toward the player camera.
                if (other.sharedMaterial == hitParticles[i].mat)
                {
                    hitParticles[i].particles.transform.LookAt(Player_Camera.Instance.transform);
                    hitParticles[i].particles.transform.position = _hit.point;
                    hitParticles[i].particles.Play();
                    Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(hitParticles[i].audioType);
                }
            }
            // A surface hit counts even when no material matched.
            _hitEnemies++;
            if (_hitEnemies >= maxHitEnemies)
            {
                DestroyProjectile();
            }
        }
    }

    public void OnFire()
    {
        tracer.StartDrawTracer(transform.position);
        m_rigidbody.velocity = transform.forward * speed;
        Invoke("DestroyProjectile", lifetime);
        _startPosition = transform.position;
        _lastPosition = _startPosition;
        m_renderer.enabled = false;
        _speedDropTimer = 0f;
        _distanceFromStart = 0f;
        // Resetting the counter gives each shot its full allowance of maxHitEnemies.
        _hitEnemies = 0;
    }

    void DestroyProjectile()
    {
        // Stops the pending lifetime call so it cannot run after an earlier end.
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
            Gizmos.DrawWireSphere(transform.position, 3f);
        }
    }

    void CheckHitEnemies(Collider other)
    {
        bool hitEnemy = false;
        // The first health script whose head or body owns the collider takes the hit, and then the
        // loop breaks.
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
                // Damage is applied before counting, so the hit that reaches maxHitEnemies still
                // deals damage.
                Enemy_Manager.Instance.healthScripts[i].SetHit(this, baseDamage, other, _distanceFromStart);
                _hitEnemies++;
                if (_hitEnemies >= maxHitEnemies)
                {
                    DestroyProjectile();
                }
                break;
            }
        }
    }

    public Vector3 HitPoint
    {
        get
        {
            // Returns the last linecast hit point.
            return _hit.point;
        }
    }

    public Vector3 Direction
    {
        get
        {
            // Returns the current flight direction, or a zero vector when the bullet is not
            // moving.
            return m_rigidbody.velocity.normalized;
        }
    }
}
