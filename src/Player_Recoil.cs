/*
 * Kicks the player's aim away and then eases it back. StartRecoil records the current CamX/CamY
 * from Player_Targeting and a target offset by the recoil amount. Update lerps out over shotTime,
 * then back over easeTime, and finally snaps to the recorded start.
 */
using UnityEngine;

public class Player_Recoil : MonoBehaviour
{
	/// <summary>
	/// Set by the most recent Awake and exposed through Instance.
	/// </summary>
	static Player_Recoil _instance;
	
	void Awake()
	{
		_instance = this;
		_targeting = this.GetComponent<Player_Targeting>();
	}
	
	public static Player_Recoil Instance
	{
		get{return _instance;}
	}
	
	public Transform weaponTransform;
	
	private Player_Targeting _targeting;
	
	private float _recoilTime;
	private float _easeTime;
	private bool _inRecoil;
	private bool _inAddRecoil;
	private Vector3 _targetPos;
	private Vector3 _startPos;
	private float _recoilTimer;
	
	public void Init(Transform weaponT)
	{
		weaponTransform = weaponT;
		_startPos		= new Vector3(_targeting.CamX, _targeting.CamY);
		_targetPos		= _startPos;
	}
	
	void Update () 
	{
		if (_inRecoil) 
		{
			if(_inAddRecoil)
			{
				if (_recoilTimer > 0)
				{
						// Progress is 1 minus the remaining fraction; with shotTime 0.1 and 0.05
						// left, aim sits halfway to the target.
						_targeting.CamY = Mathf.Lerp(_startPos.y, _targetPos.y, 1f - _recoilTimer / _recoilTime);
						_targeting.CamX = Mathf.Lerp(_startPos.x, _targetPos.x, 1f - _recoilTimer / _recoilTime);
						_targeting.CalculateAimVector();
				}
				else
				{
					_recoilTimer 	= _easeTime;
					_inAddRecoil 	= false;
				}
			}
			else
			{
				if (_recoilTimer > 0)
				{
						_targeting.CamY = Mathf.Lerp(_targetPos.y, _startPos.y, 1f - (_recoilTimer / _easeTime));
						_targeting.CamX = Mathf.Lerp(_targetPos.x, _startPos.x, 1f - (_recoilTimer / _easeTime));
						_targeting.CalculateAimVector();
				}
				else
				{
					// Ending on the start values exactly means any aim moved during the recoil is
					// replaced.
					_targeting.CamX 	= _startPos.x;
					_targeting.CamY 	= _startPos.y;
					_targeting.CalculateAimVector();
					_inRecoil			= false;
				}
			}
		}
		// Runs every frame, so the timer keeps falling even when no recoil is active.
		_recoilTimer -= Time.deltaTime;
	}
	
	public void StartRecoil(Vector2 recoil, float shotTime, float easeTime)
	{
		_recoilTime 	= shotTime;
		_easeTime		= easeTime;
		_startPos		= new Vector3(_targeting.CamX, _targeting.CamY, 0);
		_targetPos		= new Vector3(_targeting.CamX - recoil.x, _targeting.CamY - recoil.y, 0);
		_recoilTimer	= _recoilTime;
		_inRecoil	 	= true;
		_inAddRecoil 	= true;
	}
}
