/*
 * Adds headshotScore times the current combo whenever an enemy trigger enters, keeping a running
 * total. The total is reset at Start and on the level's all-killed and max-enemies events.
 */
using UnityEngine;

public class Player_ScoreController : MonoBehaviour 
{
	
		// Use this for initialization
	void Start () 
	{
		ResetMaxScore();
		Level_Manager.Instance.onAllEnemiesKilled += ResetMaxScore;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetMaxScore;
		
	}
	
	public int CurMaxScore
	{
		get{return _curMaxScore;}
	}

	
	const string 	m_enemyTag 	= "Enemy";
	
	
	int _curMaxScore;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(m_enemyTag))
		{
			for (int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++)
			{
				// Only the first body collider of each health script is compared.
				if (Enemy_Manager.Instance.healthScripts[i].bodyCollider[0] == other)
				{
					_curMaxScore += Enemy_Manager.Instance.healthScripts[i].headshotScore * Player_ComboController.Instance.CurCombo;
				}
			}
		}
	}
	
	void ResetMaxScore ()
	{
		_curMaxScore = 0;
	}
	
}
