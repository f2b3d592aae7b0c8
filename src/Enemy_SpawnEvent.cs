using UnityEngine;
using System.Collections.Generic;

// One wave: its enemies, its spawners and the babe. Hands free spawners to enemies that ask to
// spawn; an enemy that finds none waits in line for the next spawner to free up.
public class Enemy_SpawnEvent : MonoBehaviour
{
	public Enemy_Controller[] enemies;
	public Enemy_Spawner[] spawners;
	public Player_Babe_Controller babeController;
	public int maxEnemiesReachedTarget = 5;
	public int[] starsScores;

	Queue<Enemy_Controller> _waitingEnemies = new Queue<Enemy_Controller>();
	Queue<float> _waitingDelays = new Queue<float>();

	void Update()
	{
		while (_waitingEnemies.Count > 0)
		{
			Enemy_Spawner spawner = GetFreeSpawner();

			if (spawner == null)
			{
				break;
			}

			AssignSpawner(_waitingEnemies.Dequeue(), _waitingDelays.Dequeue(), spawner);
		}
	}

	public void OnLevelLoaded()
	{
		FreeSpawners();
		ClearWaiting();

		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].ActiveSpawnEvent = this;
			enemies[i].OnLevelLoaded();
		}

		babeController.ActiveSpawnEvent = this;
		babeController.OnLevelLoaded();
	}

	public void OnGameOver()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].OnGameOver();
		}

		babeController.OnGameOver();

		ClearWaiting();
		FreeSpawners();
	}

	// Enemies already waiting go first, so a killed enemy cannot take back its own spawner ahead of them.
	public void RequestRespawn(Enemy_Controller enemy, float delay)
	{
		Enemy_Spawner spawner = _waitingEnemies.Count == 0 ? GetFreeSpawner() : null;

		if (spawner != null)
		{
			AssignSpawner(enemy, delay, spawner);
		}
		else
		{
			_waitingEnemies.Enqueue(enemy);
			_waitingDelays.Enqueue(delay);
		}
	}

	void AssignSpawner(Enemy_Controller enemy, float delay, Enemy_Spawner spawner)
	{
		spawner.Occupied = true;
		enemy.spawner = spawner;
		enemy.SpawnAfterDelay(delay);
	}

	// Looks through the spawners from a random one onwards and returns the first free one.
	Enemy_Spawner GetFreeSpawner()
	{
		int start = Random.Range(0, spawners.Length);

		for (int i = 0; i < spawners.Length; i++)
		{
			Enemy_Spawner spawner = spawners[(start + i) % spawners.Length];

			if (!spawner.Occupied)
			{
				return spawner;
			}
		}

		return null;
	}

	void FreeSpawners()
	{
		for (int i = 0; i < spawners.Length; i++)
		{
			spawners[i].Occupied = false;
		}
	}

	void ClearWaiting()
	{
		_waitingEnemies.Clear();
		_waitingDelays.Clear();
	}
}
