/*
 * Adds up, for each enemy that enters this trigger, the largest score that enemy could give. That
 * is its headshot score multiplied by the current combo plus 2. The total is reset at the start
 * and whenever a round ends by either route.
 */
using UnityEngine;

public class Level_ScoreController : MonoBehaviour 
{
    const string m_enemyTag = "Enemy";

    int _curMaxScore;

    public int CurMaxScore { get { return _curMaxScore; } }

    void Start()
    {
        ResetMaxScore();
        Level_Manager.Instance.onAllEnemiesKilled += ResetMaxScore;
        Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetMaxScore;
    }


	void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag(m_enemyTag))
		{
            for (int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++)
            {
                if (Enemy_Manager.Instance.healthScripts[i].bodyCollider[0] == other)
                {
                    // For example, with a headshotScore of 10 and a current combo of 1, this adds
                    // 10 × 3 = 30.
                    _curMaxScore += Enemy_Manager.Instance.healthScripts[i].headshotScore * (Player_ComboController.Instance.CurCombo + 2);
                }
            }
		}
	}


    void ResetMaxScore()
    {
        _curMaxScore = 0;
    }
}
