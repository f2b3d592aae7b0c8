/*
 * Gives an enemy a hat that absorbs its first headshot. While the hat is on, headshot damage is
 * zeroed through the health script's headshotModifier. The first hit scored as a headshot restores
 * the cached modifier, hides the model hat and launches a physics copy that is hidden a second
 * later. Respawn puts the hat back, and on death the ragdoll's hat is hidden if it was knocked
 * off.
 */
using UnityEngine;

public class Enemy_HeadGear : MonoBehaviour
{
	public GameObject modelHeadGear;
	public Transform headGearTransform;
	public Transform ragdollHeadGear;

	public Enemy_Health health;

	public AudioClip[] clips;

	private Rigidbody _rigidbody;
	private Animator _animator;

	private float _headShotMod;

	private bool _hit;

	public float force = 100f;
	public bool reduceHeadDamage = true;

	void Awake()
	{
		_animator = GetComponent<Animator>();
		_rigidbody = headGearTransform.GetComponent<Rigidbody>();

		// Cached before AddHat can zero it, so RemoveHat can put the configured value back.
		_headShotMod = health.headshotModifier;
	}

	// Use this for initialization
	void Start()
	{
		health.onHit += RemoveHat;
		health.onRespawn += AddHat;
		health.onDeath += SetRagdollHeadGear;

		AddHat();
	}

	void DisableHeadGear()
	{
		headGearTransform.gameObject.SetActive(false);
	}

	void RemoveHat()
	{
		// SetHit applies damage before raising onHit, so the shot that knocks the hat off already
		// used modifier 0: base damage 50 deals (int)(-50 * 0) = 0.
		if (health.CurScore == health.headshotScore)
		{
			if (!_hit)
			{
				_hit = true;

				headGearTransform.position = modelHeadGear.transform.position;
				headGearTransform.rotation = modelHeadGear.transform.rotation;

				if (health.HitProjectile != null)
				{
					_rigidbody.AddExplosionForce(force, health.HitProjectile.HitPoint, 5f, 2f);
				}
				else
				{
					_rigidbody.AddExplosionForce(force, headGearTransform.position, 5f, 2f);
				}

				health.headshotModifier = _headShotMod;
				modelHeadGear.SetActive(false);
				headGearTransform.gameObject.SetActive(true);

				GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
				GetComponent<AudioSource>().Play();

				Invoke("DisableHeadGear", 1f);
			}

			_animator.SetBool("Headshot", true);
			_animator.SetBool("Hit", true);
		}
	}

	void AddHat()
	{
		_hit = false;

		modelHeadGear.SetActive(true);
		headGearTransform.gameObject.SetActive(false);
		ragdollHeadGear.gameObject.SetActive(true);

		_animator.SetBool("Headshot", false);

		if (reduceHeadDamage)
		{
			health.headshotModifier = 0;
		}
	}

	void SetRagdollHeadGear()
	{
		if (_hit)
		{
			ragdollHeadGear.gameObject.SetActive(false);
		}
	}
}
