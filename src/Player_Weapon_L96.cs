/*
 * Runs the L96 rifle by cycling a fixed set of bullet objects under a rate-of-fire cooldown. Start
 * sets the cooldown length from shots per minute, instantiates and deactivates the bullets, and
 * configures the camera zoom, HUD scope, player manager and recoil singletons. Update only ticks
 * the cooldown. Fire, reached through IWeapon, does nothing until the cooldown has run out. It
 * then reuses the next bullet in order, aims at the crosshair's hit point, fires with sound and
 * randomised recoil, and resets the cooldown.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Player_Weapon_L96 : MonoBehaviour, IWeapon
{
    public Transform muzzleTransform;
    public GameObject projectilePrefab;
    /// <summary>
    /// Must be 1 or more, since Fire indexes the pool without an empty check.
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

    Player_Projectile_L96[] _projectiles;
    float _fireInterval;
    float _fireRateTimer;
    /// <summary>
    /// Slot used by the next shot; it is reset to 0 once it passes the last slot.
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
        // Seconds per shot from shots per minute: fireRate 120 gives 0.5 s.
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
            // Ticks down by frame time; a value just under zero still counts as ready in Fire.
            _fireRateTimer -= Time.deltaTime;
        }
    }

    void InstantiateProjectiles()
    {
        // Frees the tracer and particle objects from the weapon hierarchy so the weapon's movement
        // no longer carries them.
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

        _projectiles = new Player_Projectile_L96[projectileCount];
        for ( int i = 0; i < projectileCount; ++i )
        {
            GameObject objProjectile = Instantiate( projectilePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
            // The prefab needs a Player_Projectile_L96 component, or this slot stays null and the
            // next loop fails.
            _projectiles[i] = objProjectile.GetComponent<Player_Projectile_L96>();
        }

        for ( int i = 0; i < _projectiles.Length; ++i )
        {
            _projectiles[i].transform.parent = null;
            _projectiles[i].tracer = tracer;
            _projectiles[i].enemyHitParticles = enemyHitParticles;
            _projectiles[i].enemyHeadHitParticles = enemyHeadHitParticles;
            _projectiles[i].hitParticles = hitParticles;
            // Bullets start hidden; Fire activates one per shot.
            _projectiles[i].gameObject.SetActive( false );
        }
    }

    public void Fire()
    {
        // While cooling down, Fire returns without firing, playing sound or adding recoil.
        if ( _fireRateTimer <= 0.0f )
        {
            Player_Projectile_L96 projectile;
            // Hands out slots in order 0, 1, 2 and then wraps, so with 3 bullets the fourth shot
            // takes over a possibly still-flying bullet.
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
                // Aims at the point under the crosshair on aimHitLayers; if the ray hits nothing,
                // the muzzle's previous aim stays.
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

            // Randomises recoil per axis within ±recoilRandom: recoil (3, 2) and recoilRandom (1,
            // 0.5) give x 2–4 and y 1.5–2.5.
            _actualRecoil = recoil + new Vector2( Random.Range( -recoilRandom.x, recoilRandom.x ), Random.Range( -recoilRandom.y, recoilRandom.y ) );
            Player_Recoil.Instance.StartRecoil( _actualRecoil, recoilTime, recoilEaseTime );

            //Cooldown
            _fireRateTimer = _fireInterval;
        }
    }
}
