/*
 * Reports each collider tagged "Enemy" that enters this trigger to Level_Manager as an enemy that
 * reached its target.
 */
using UnityEngine;

public class Level_EnemyTargetTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
		{
			Level_Manager.Instance.AddEnemiesReachedTarget();
		}
	}
}
