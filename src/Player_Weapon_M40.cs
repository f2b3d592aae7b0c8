/*
 * Drives one rifle. Start turns the fire rate into a delay between shots, gives the zoom settings
 * to the shared camera, builds a pool of inactive projectiles, and registers this rifle as the
 * player's active weapon. Each Fire call that gets past the cooldown takes a pooled projectile,
 * aims the muzzle at whatever the camera's centre ray hits, and launches the projectile from the
 * muzzle. It then counts the shot, plays the fire sound and starts a randomized recoil, while
 * Update only counts the cooldown down. The Player_Camera, HUD_Scope, Player_Manager and
 * Player_Recoil instances must already exist when Start runs.
 */
using UnityEngine;

/// <summary>
/// M40 weapon controller (active weapon script for m40 weapon type)
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class Player_Weapon_M40 : MonoBehaviour, IWeapon
{
    public Transform muzzleTransform;
    public GameObject projectilePrefab;
    public Player_Weapon_Tracer tracer;
    public ParticleSystem[] enemyHitParticles; //enemy hit
    public ParticleSystem[] enemyHeadHitParticles; //enemy head hit
    public MaterialHitParticles[] hitParticles; //hit materials
    /// <summary>
    /// Size of the pool. Shots cycle through these objects, so a projectile that is still in flight
    /// is moved and launched again when the cycle comes back to it.
    /// </summary>
    public int projectileCount = 3; //max bullets in memory at runtime
    public Sprite scopeSprite; //scope to display while aiming ahead
    public float defaultFOV = 20; //camera fov when not aiming ahead
    public float minZoomFOV = 3; //camera fov when aiming ahead
    public float maxZoomFOV = 6; //camera fov when aiming ahead
    public float zoomTime = 0.7f; //time to zoom in ahead aim
    public float fireRate = 60; //rate of fire in rpm
    public float recoilTime = 0.2f; //time of recoil back to aim for aiming ahead
    public float recoilEaseTime = 0.8f; //time to ease after recoil (back to normal aim)
    public AudioClip fireSound;
    public Vector2 recoil; //recoil (based on angle)
    public Vector2 recoilRandom; //recoil random modifier range
    public LayerMask aimHitLayers; //for aiming correct muzzle direction (to adjust projectile path)

    private Player_Projectile_M40[] _projectiles;
    /// <summary>
    /// Seconds between shots, set in Start as 60 / fireRate: 60 rpm gives 1 second and 120 rpm
    /// gives 0.5.
    /// </summary>
    private float _fireInterval; //1/fireRate*60
    private float _fireRateTimer;
    private int _availableProjectile;
    private Vector2 _actualRecoil;
    private AudioSource m_audio;

    void Awake()
    {
        m_audio = GetComponent<AudioSource>();
        m_audio.loop = false;
    }

    void Start()
    {
        //set rate of fire
	    _fireInterval = 60f / fireRate;

        _availableProjectile = 0;
        _fireRateTimer = 0;

        //update camera
        Player_Camera.Instance.defaultFOV = defaultFOV;
        Player_Camera.Instance.minZoomFOV = minZoomFOV;
        Player_Camera.Instance.zoomTime = zoomTime;
        Player_Camera.Instance.ResetCamera();

        InstantiateProjectiles();

        //hud scope to display while aiming ahead
        HUD_Scope.Instance.SetScope(scopeSprite);

        //register weapon
        Player_Manager.Instance.activeWeapon = this;

        //reinit recoil at this start
        Player_Recoil.Instance.Init(transform);
    }

	void Update ()
    {
	    //don't over fire, shoot slower
        if (_fireRateTimer > 0)
        {
            // Counts down by frame time and may end slightly below zero, which Fire treats the
            // same as zero.
            _fireRateTimer -= Time.deltaTime;
        }
	}

    /// <summary>
    /// Detaches the tracer and every hit particle system from the weapon so they stay where they
    /// are placed in the world instead of following the weapon's movement and recoil. It then
    /// creates projectileCount projectiles, hands each one the shared tracer and particle arrays,
    /// and deactivates them until they are fired.
    /// </summary>
    void InstantiateProjectiles()
    {
        //move muzzle stuff to scene root
        tracer.transform.parent = null;

        for (int i = 0; i < enemyHitParticles.Length; i++)
        {
            enemyHitParticles[i].transform.parent = null;
        }

        for (int i = 0; i < enemyHeadHitParticles.Length; i++)
        {
            enemyHeadHitParticles[i].transform.parent = null;
        }

        for (int i = 0; i < hitParticles.Length; i++)
        {
            hitParticles[i].particles.transform.parent = null;
        }

        //create projectiles in memory
        _projectiles = new Player_Projectile_M40[projectileCount];

        for (int i = 0; i < projectileCount; i++)
        {
            // Spawned at the world origin; Fire sets the real position and rotation before each
            // launch.
            GameObject go = Instantiate(projectilePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            _projectiles[i] = go.GetComponent<Player_Projectile_M40>();
        }

        //pass local data to projectiles
        for (int i = 0; i < _projectiles.Length; i++)
        {
            _projectiles[i].transform.parent = null;

            _projectiles[i].tracer = tracer;
            _projectiles[i].enemyHitParticles = enemyHitParticles;
            _projectiles[i].enemyHeadHitParticles = enemyHeadHitParticles;
            _projectiles[i].hitParticles = hitParticles;

            _projectiles[i].gameObject.SetActive(false);
        }
    }

    //fire pefromed, signal from upper class, or have this method injected
    //from keyboard controller for pc
    //or MFi (made for ipod)
    public void Fire()
    {
        // A shot requested during the cooldown is dropped, not queued.
        if (_fireRateTimer <= 0)
        {
            //select next projectil to fire
            Player_Projectile_M40 projectile;

            // Takes the pool slot at the current index and moves the index on; once the index is
            // past the end it takes slot 0 and moves the index on to slot 1.
            if (_availableProjectile < _projectiles.Length)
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

            //aim direction correction - change muzzle first
            RaycastHit hit;

            // Casts from the main camera along its view direction, with unlimited range, against
            // aimHitLayers. On a hit the muzzle turns toward the hit point so the projectile heads
            // where the crosshair points; with no hit the muzzle keeps its last orientation.
            if (Physics.Raycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), out hit, Mathf.Infinity, aimHitLayers))
            {
                muzzleTransform.LookAt(hit.point);
            }

            //position projectile on muzzle transfrom position... 
            projectile.transform.position = muzzleTransform.position;

            //... with rotation
            projectile.transform.rotation = muzzleTransform.rotation;

            //activate projectile
            projectile.gameObject.SetActive(true);

            //fire the projectile
            projectile.OnFire();

            //register shot
            Player_Manager.Instance.ShotsFired += 1;

            //fire sound
            if (m_audio != null)
            {
                // Play restarts the source, so a new shot cuts off the previous fire sound.
                m_audio.clip = fireSound;

                m_audio.Play();
            }

            //recoil
            _actualRecoil = recoil + new Vector2(Random.Range(-recoilRandom.x, recoilRandom.x), Random.Range(-recoilRandom.y, recoilRandom.y));
   
            // Recoil is the base value plus a separate random offset on each axis. With recoil (2,
            // 1) and recoilRandom (0.5, 0.2), the kick lands between (1.5, 0.8) and (2.5, 1.2).
            Player_Recoil.Instance.StartRecoil(_actualRecoil, recoilTime, recoilEaseTime);

            //fire rate
            _fireRateTimer = _fireInterval;
        }
    }
}
