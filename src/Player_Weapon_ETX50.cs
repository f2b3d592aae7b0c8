/*
 * Drives the ETX50 sniper rifle: a cooldown-limited Fire that recycles a small pool of hidden
 * bullet objects. Start turns shots per minute into a seconds-per-shot cooldown, creates the pool,
 * and hands zoom, scope, active-weapon and recoil setup to shared singletons. Update decrements
 * the cooldown each frame. When Fire finds it expired, it picks the next pooled bullet, aims the
 * muzzle along the crosshair ray, launches the bullet with sound and randomised recoil, and
 * restarts the cooldown.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Player_Weapon_ETX50 : MonoBehaviour, IWeapon
{
    public Transform muzzleTransform;
    public GameObject projectilePrefab;
    /// <summary>
    /// At least one bullet is required; Fire reads slot 0 of the array with no emptiness check.
    /// </summary>
    public int projectileCount = 3;

    public Player_Weapon_Tracer tracer;
    public ParticleSystem[] enemyHitParticles;
    public ParticleSystem[] enemyHeadHitParticles;
    public MaterialHitParticles[] hitParticles;

    public Sprite scopeSprite;

    public float defaultFOV = 15.0f;
    public float minZoomFOV = 1.5f;
    public float maxZoomFOV = 3.0f;
    public float zoomTime = 0.3f;

    //Time of a Minute / Rate of Fire
    public float fireRate = 60.0f;

    public AudioClip fireSound;

    public Vector2 recoil;
    public Vector2 recoilRandom;
    public float recoilTime = 0.2f;
    public float recoilEaseTime = 0.8f;

    public LayerMask aimHitLayers;

    Player_Projectile_ETX50[] _projectiles;
    float _fireInterval;
    float _fireRateTimer;
    /// <summary>
    /// Next pool slot to use; it cycles 0 to projectileCount − 1.
    /// </summary>
    int _availableProjectile;

    Vector2 _actualRecoil;

    AudioSource m_audio;

    void Awake()
    {
        m_audio = GetComponent<AudioSource>();
        m_audio.loop = false;
    }

    // Use this for initialization
    void Start()
    {
        // Sixty divided by shots per minute: fireRate 30 means 2 s between shots.
        _fireInterval = 60.0f / fireRate;
        _availableProjectile = 0;
        _fireRateTimer = 0.0f;
        InstantiateProjectiles();

        Player_Camera.Instance.defaultFOV = defaultFOV;
        Player_Camera.Instance.minZoomFOV = minZoomFOV;
        Player_Camera.Instance.zoomTime = zoomTime;

        Player_Camera.Instance.ResetCamera();
        HUD_Scope.Instance.SetScope( scopeSprite );

        Player_Manager.Instance.activeWeapon = this;

        Player_Recoil.Instance.Init( transform );
    }

    // Update is called once per frame
    void Update()
    {
        if ( _fireRateTimer > 0.0f )
        {
            // Counts down in game time; the timer can overshoot below zero, and Fire's <= 0 test
            // still accepts that.
            _fireRateTimer -= Time.deltaTime;
        }
    }

    void InstantiateProjectiles()
    {
        // The effects are unparented so they stay independent of the weapon's movement.
        tracer.transform.parent = null;

        for ( int i = 0; i < enemyHitParticles.Length; ++i )
        {
            enemyHitParticles[i].transform.parent = null;
        }
        for ( int i = 0; i < enemyHeadHitParticles.Length; ++i )
        {
            enemyHeadHitParticles[i].transform.parent = null;
        }
        for ( int i = 0; i < hitParticles.Length; ++i )
        {
            hitParticles[i].particles.transform.parent = null;
        }

        _projectiles = new Player_Projectile_ETX50[projectileCount];
        for ( int i = 0; i < projectileCount; ++i )
        {
            GameObject objProjectile = Instantiate( projectilePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
            // GetComponent returns null if the prefab lacks Player_Projectile_ETX50, and the loop
            // below would then throw.
            _projectiles[i] = objProjectile.GetComponent<Player_Projectile_ETX50>();
        }

        for ( int i = 0; i < _projectiles.Length; ++i )
        {
            _projectiles[i].transform.parent = null;
            // All bullets share one tracer and the same particle arrays.
            _projectiles[i].tracer = tracer;
            _projectiles[i].enemyHitParticles = enemyHitParticles;
            _projectiles[i].enemyHeadHitParticles = enemyHeadHitParticles;
            _projectiles[i].hitParticles = hitParticles;
            _projectiles[i].gameObject.SetActive( false );
        }
    }

    public void Fire()
    {
        // Shots requested before the cooldown ends are dropped, not queued.
        if ( _fireRateTimer <= 0.0f )
        {
            Player_Projectile_ETX50 projectile;
            // Cycles through the pool: with 3 bullets, the fourth shot reuses slot 0 whether or
            // not that bullet has finished.
            if ( _availableProjectile < _projectiles.Length )
            {
                projectile = _projectiles[_availableProjectile];
                _availableProjectile++;
            }
            else
            {
                _availableProjectile = 0;
                projectile = _projectiles[_availableProjectile];
                _availableProjectile++;
            }


            RaycastHit aimHit;
            if ( Physics.Raycast( new Ray( Camera.main.transform.position, Camera.main.transform.forward ), out aimHit, Mathf.Infinity, aimHitLayers ) )
            {
                // Aims the muzzle at the first aimHitLayers surface on the camera's forward ray,
                // at any distance; a miss leaves the previous aim.
                muzzleTransform.LookAt( aimHit.point );
            }

            projectile.transform.position = muzzleTransform.position;
            projectile.transform.rotation = muzzleTransform.rotation;
            projectile.gameObject.SetActive( true );

            projectile.OnFire();

            Player_Manager.Instance.ShotsFired++;

            if ( m_audio != null )
            {
                m_audio.clip = fireSound;
                m_audio.Play();
            }

            // Base recoil plus a random offset in ±recoilRandom per axis: recoil (1, 3) with
            // recoilRandom (0.2, 0.5) yields x 0.8–1.2 and y 2.5–3.5.
            _actualRecoil = recoil + new Vector2( Random.Range( -recoilRandom.x, recoilRandom.x ), Random.Range( -recoilRandom.y, recoilRandom.y ) );
            Player_Recoil.Instance.StartRecoil( _actualRecoil, recoilTime, recoilEaseTime );

            //Cooldown
            _fireRateTimer = _fireInterval;
        }
    }
}
