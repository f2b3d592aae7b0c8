/*
 * Counts the level time down each frame only during play, sends it to the HUD and calls TimeOver
 * at zero; three level-manager events refill it to levelTime.
 */
using UnityEngine;

public class Level_Timer : MonoBehaviour {
	private static Level_Timer _instance;
	public static Level_Timer Instance {
		get {
			return _instance;
		}
	}

	public HUD_Timer timerGUI;

	private float _timer;
	public float Timer {
		get {
			return _timer;
		}
	}
	public float levelTime = 120f;
	
	void Awake () {
		_instance = this;
	}

	void Start () {
		ResetTimer();
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetTimer;
		Level_Manager.Instance.onAllEnemiesKilled += ResetTimer;
		Level_Manager.Instance.onLevelLoaded += ResetTimer;
	}

	void Update () {
		if (Player_Manager.Instance.gameState != GameState.Play) {
			return;
		}
		// Subtracting frame seconds can push the value below zero before the check.
		_timer -= Time.deltaTime;
		timerGUI.SetTimer(_timer);
		if (_timer <= 0f) {
			Level_Manager.Instance.TimeOver();
		}
	}

	public void ResetTimer() {
		_timer = levelTime;
	}
}
