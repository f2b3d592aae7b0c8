/*
 * Controls one rifle from firing input to launch. Start works out the shot delay, sets the
 * camera's zoom values, creates the projectile pool and registers this rifle with the player
 * manager and the recoil system. Fire, when the cooldown has expired, takes the next pooled
 * projectile and turns the muzzle toward the camera-centre hit point. It then places, activates
 * and launches the projectile, counts the shot, plays the fire clip and starts a randomized
 * recoil, and Update winds the cooldown back down. The Player_Camera, HUD_Scope, Player_Manager
 * and Player_Recoil instances have to exist before Start.
 */
using UnityEngine;

/// <summary>
/// M82 weapon controller (active weapon script for m82 weapon type)
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class Player_Weapon_M82 : MonoBehaviour, IWeapon
{
    public Transform muzzleTransform;
    public GameObject projectilePrefab;
    public Player_Weapon_Tracer tracer;
    public ParticleSystem[] enemyHitParticles; //enemy hit
    public ParticleSystem[] enemyHeadHitParticles; //enemy head hit
    public MaterialHitParticles[] hitParticles; //hit materials
    /// <summary>
    /// Number of pooled projectiles. Firing cycles through them, so a projectile that has not
    /// finished its flight is relaunched when its turn comes round again.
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

    private Player_Projectile_M82[] _projectiles;
    /// <summary>
    /// Delay in seconds between shots, computed in Start as 60 / fireRate: 30 rpm gives 2 seconds
    /// and 60 rpm gives 1.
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

	// Use this for initialization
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
	
	// Update is called once per frame
    void Update()
    {
	    //don't over fire, shoot slower
        if (_fireRateTimer > 0)
        {
            // Ticks the cooldown down by frame time; it can overshoot below zero, which Fire
            // accepts as ready.
            _fireRateTimer -= Time.deltaTime;
        }
	}

    /// <summary>
    /// Unparents the tracer and all hit particle systems so they stay in world space instead of
    /// moving with the weapon and its recoil. It then instantiates projectileCount projectiles,
    /// gives each one the shared tracer and particle arrays, and leaves them inactive until Fire
    /// uses them.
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
        _projectiles = new Player_Projectile_M82[projectileCount];

        for (int i = 0; i < projectileCount; i++)
        {
            // Created at the origin; the real position and rotation are applied on each shot.
            GameObject go = Instantiate(projectilePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            _projectiles[i] = go.GetComponent<Player_Projectile_M82>();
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
        // Fire calls that arrive while the cooldown is running do nothing.
        if (_fireRateTimer <= 0)
        {
            //select next projectil to fire
            Player_Projectile_M82 projectile;

            // Uses the slot at the current index and then advances the index; past the last slot
            // it uses slot 0 and advances the index to slot 1.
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

            // Casts an unlimited-range ray from the main camera straight ahead against
            // aimHitLayers. A hit turns the muzzle toward that point so the shot converges on the
            // crosshair; without a hit the muzzle keeps its previous rotation.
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
                m_audio.clip = fireSound;

                // Play restarts the clip from the beginning, so rapid shots cut each other's sound
                // short.
                m_audio.Play();
            }

            //recoil
            _actualRecoil = recoil + new Vector2(Random.Range(-recoilRandom.x, recoilRandom.x), Random.Range(-recoilRandom.y, recoilRandom.y));
   
            // Recoil adds a random offset per axis to the base. For example, recoil (3, 1) with
            // recoilRandom (1, 0.5) yields a kick from (2, 0.5) to (4, 1.5).
            Player_Recoil.Instance.StartRecoil(_actualRecoil, recoilTime, recoilEaseTime);

            //fire rate
            _fireRateTimer = _fireInterval;
        }
    }
}
