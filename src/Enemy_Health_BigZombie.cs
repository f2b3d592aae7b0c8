/*
 * Big zombie health variant where a headshot knocks the head off: it shrinks the head, disables
 * its collider, plays headless particles and tells the animator and ragdoll. OnEnable restores the
 * head each time the enemy is reactivated.
 */
using UnityEngine;

public class Enemy_Health_BigZombie : Enemy_Health
{
	public Transform headTransform;
	public ParticleSystem headlessParticles;
	Animator _animator;
	private bool _hasHead = true;

	public float hitBulletTime = 1;


	public override void Awake()
	{
		base.Awake();

		if (!_animator)
		{
			_animator = GetComponent<Animator>();
		}
	}

	public override void Start()
	{
		base.Start();
	}

	void OnEnable()
	{
		_animator.SetBool(Animator.StringToHash("HasHead"), true);

		headCollider.enabled = true;
		headTransform.localScale = Vector3.one;
		_hasHead = true;

		headlessParticles.Stop();
	}

	public override void SetHit(IProjectile hitProjectile, int baseDamage, Collider hit, float distance)
	{
		_hitProjectile = hitProjectile;
		_hitCollider = hit;

		Player_Manager.Instance.ShotsHit++;

		if (hit == headCollider)
		{
			_curScore = headshotScore;
			_curBulletTime = headshotBulletTime;

			AdjustCurrentHealth((int)(-baseDamage * headshotModifier));

			OnHeadShot();
		}
		else if (BodyColliderHit(hit))
		{
			// Once headless, body hits keep the headshot score, so a later body-shot kill still
			// counts as a headshot kill in Kill.
			if (_hasHead)
			{
				_curScore = bodyshotScore;
				_curBulletTime = bodyshotBulletTime;
			}

			AdjustCurrentHealth(-baseDamage);
		}

		OnHit();
	}

	void OnHeadShot()
	{
		// With the collider disabled, further hits can no longer register on the head.
		headCollider.enabled = false;
		headTransform.localScale = Vector3.one * 0.02f;

		headlessParticles.Play();

		if (m_curRagdoll is Enemy_Ragdoll_BigZombie)
		{
			((Enemy_Ragdoll_BigZombie)m_curRagdoll).OnHeadShot();
		}

		_animator.SetBool(Animator.StringToHash("HasHead"), false);
		_hasHead = false;
	}
}
