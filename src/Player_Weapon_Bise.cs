/*
 * Fires sniper shots from a fixed pool of reused bullet objects, paced by a cooldown timer. Start
 * converts the rate of fire to seconds per shot, builds and hides the pool, and pushes zoom and
 * scope settings to the shared camera, HUD, manager and recoil singletons. Update counts the
 * cooldown down. Fire is called from outside through IWeapon and acts only once the cooldown
 * reaches zero. It then takes the next bullet in turn, aims the muzzle at the crosshair target,
 * launches the bullet, plays the sound and starts a randomised recoil.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Player_Weapon_Bise : MonoBehaviour, IWeapon
{
    public Transform muzzleTransform;
    public GameObject projectilePrefab;
    /// <summary>
    /// Pool size; it must be at least 1, because Fire indexes the array without checking for empty.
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

    Player_Projectile_Bise[] _projectiles;
    float _fireInterval;
    float _fireRateTimer;
    /// <summary>
    /// Index of the pool slot the next shot uses; it wraps back to 0 after the last slot.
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
        // Shots per minute to seconds per shot: fireRate 60 gives 1 s, fireRate 40 gives 1.5 s.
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
            // The cooldown runs in game time; it may end slightly below zero, which Fire still
            // treats as ready.
            _fireRateTimer -= Time.deltaTime;
        }
    }

    void InstantiateProjectiles()
    {
        // Detaches the tracer and hit particles so they no longer move with the weapon's
        // transform.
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

        _projectiles = new Player_Projectile_Bise[projectileCount];
        for ( int i = 0; i < projectileCount; ++i )
        {
            GameObject objProjectile = Instantiate( projectilePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
            // The prefab must carry this component; otherwise the slot is null and the setup loop
            // below throws.
            _projectiles[i] = objProjectile.GetComponent<Player_Projectile_Bise>();
        }

        for ( int i = 0; i < _projectiles.Length; ++i )
        {
            _projectiles[i].transform.parent = null;
            _projectiles[i].tracer = tracer;
            _projectiles[i].enemyHitParticles = enemyHitParticles;
            _projectiles[i].enemyHeadHitParticles = enemyHeadHitParticles;
            _projectiles[i].hitParticles = hitParticles;
            _projectiles[i].gameObject.SetActive( false );
        }
    }

    public void Fire()
    {
        // Calls made during the cooldown do nothing at all: no bullet, sound or recoil.
        if ( _fireRateTimer <= 0.0f )
        {
            Player_Projectile_Bise projectile;
            // Round-robin: with 3 bullets, shots use slots 0, 1, 2 and then wrap to 0, reusing the
            // oldest bullet even if it is still active.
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
                // Points the muzzle at what the screen centre hits on aimHitLayers; with no hit,
                // the muzzle keeps its last orientation.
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

            // Each axis gets a uniform offset within ±recoilRandom: recoil (2, 1) with
            // recoilRandom (0.5, 0.2) gives x in 1.5–2.5 and y in 0.8–1.2.
            _actualRecoil = recoil + new Vector2( Random.Range( -recoilRandom.x, recoilRandom.x ), Random.Range( -recoilRandom.y, recoilRandom.y ) );
            Player_Recoil.Instance.StartRecoil( _actualRecoil, recoilTime, recoilEaseTime );

            //Cooldown
            _fireRateTimer = _fireInterval;
        }
    }
}
