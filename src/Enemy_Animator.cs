/*
 * Picks a legacy Animation clip each frame from the enemy controller's state. Move cross-fades the
 * move clip at the speed set through MoveSpeed. Hit cross-fades a hit clip chosen at random when
 * the hit starts and kept until the next Move. Other controller states leave the last animation
 * state playing. Start puts the move clip and the first hit clip on layer 1.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Enemy_Animator : MonoBehaviour {
	public EnemyAnimationState state;
	public Transform modelMesh;
	public AnimationClip moveAnimation;
	public AnimationClip[] hitAnimations;
	public bool runMovementAnimation;

	private Enemy_Controller _controller;
	private float _moveSpeed;
	private Animation m_animation;

	private bool _inHit;
	private AnimationClip _hitAnimation;

	/// <summary>
	/// This is write-only. Start reads it, and so does every Walk or Run frame, so later changes
	/// apply live.
	/// </summary>
	public float MoveSpeed
	{
		set{
			_moveSpeed = value;
		}
	}



	//  Unity functions.

	private void Awake()
	{
		_controller = GetComponent<Enemy_Controller>();
		m_animation = modelMesh.GetComponent<Animation>();
	}

	private void Start()
	{
		_inHit = false;
		_hitAnimation = hitAnimations[0];
		m_animation[moveAnimation.name].layer = 1;
		m_animation[_hitAnimation.name].layer = 1;
		m_animation[moveAnimation.name].speed = _moveSpeed;
	}

	private void Update()
	{
		//  Configure state.
		DetermineAnimationState();

		//  Process state.
		ProcessAnimationState();
	}

	private void DetermineAnimationState()
	{
		if(_controller.State == EnemyState.Move)
		{
			_inHit = false;

			if(runMovementAnimation)
			{
				state = EnemyAnimationState.Run;
			}
			else
			{
				state = EnemyAnimationState.Walk;
			}
		}
		else if(_controller.State == EnemyState.Hit)
		{
			// _inHit latches the random choice, so a clip is picked once per hit rather than every
			// frame; Move clears it.
			if(!_inHit)
			{
				_hitAnimation = hitAnimations[Random.Range(0, hitAnimations.Length)];
				_inHit = true;
			}

			state = EnemyAnimationState.Hit;
		}
	}

	private void ProcessAnimationState()
	{
		// Walk and Run play the same clip at the same speed; runMovementAnimation only changes the
		// state label.
		if(state == EnemyAnimationState.Walk)
		{
			m_animation[moveAnimation.name].speed = _moveSpeed;
			m_animation.CrossFade(moveAnimation.name);
		}
		else if(state == EnemyAnimationState.Run)
		{
			m_animation[moveAnimation.name].speed = _moveSpeed;
			m_animation.CrossFade(moveAnimation.name);
		}
		else if(state == EnemyAnimationState.Hit)
		{
			m_animation.CrossFade(_hitAnimation.name);
		}
	}
}
