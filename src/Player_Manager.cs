/*
 * Holds one level's game state, active weapon and shot counts behind a static Instance set in
 * Awake. Start subscribes to Level_Manager's onLevelLoaded so each level load zeroes the shot,
 * hit, headshot and kill counts; the two Calculate methods turn those counts into medal checks.
 */
using UnityEngine;

// Per-level player state: game state, active weapon and the wave's shot statistics.
public class Player_Manager : MonoBehaviour
{
	static Player_Manager _instance;
	public static Player_Manager Instance { get { return _instance; } }

	public GameState gameState = GameState.Pause;
	public IWeapon activeWeapon;

	public float accuracyMedalPercent = 80f;
	public float efficiencyMedalPercent = 50f;

	public int ShotsFired { get; set; }
	public int ShotsHit { get; set; }
	public int Headshots { get; set; }
	public int EnemiesKilled { get; set; }
	public int BestCombo { get; set; }

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		Level_Manager.Instance.onLevelLoaded += HandleLevelLoaded;
	}

	public bool CalculateAccuracy()
	{
		if (ShotsFired <= 0)
		{
			return false;
		}

		// The percentage is truncated before comparing: 7 hits from 9 shots is 77.7, cut to 77,
		// which misses an 80 % medal.
		return (int)((float)ShotsHit / ShotsFired * 100) >= accuracyMedalPercent;
	}

	public bool CalculateEfficiency()
	{
		if (EnemiesKilled <= 0)
		{
			return false;
		}

		return (int)((float)Headshots / EnemiesKilled * 100) >= efficiencyMedalPercent;
	}

	void HandleLevelLoaded()
	{
		ShotsFired = 0;
		ShotsHit = 0;
		Headshots = 0;
		EnemiesKilled = 0;
	}
}
