using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]

public class Level_ZombieAlarmTrigger : MonoBehaviour {

	private const string m_enemyTag = "Enemy";

	public GameObject				warningGUIAnchor;

	public GUI_Pause_Menu			pauseMenu;

	// Enemy lists
	private List<Enemy_Health>		_enemies;
	private Queue<Enemy_Health>		_deadEnemies;

	// Active?
	private bool					_active = false;

	// Audio
	private AudioSource				m_audio;

	// Init
	void Awake(){
		m_audio = this.GetComponent<AudioSource>();
	}

	// Init
	void Start () {
		_enemies = new List<Enemy_Health>();
		_deadEnemies = new Queue<Enemy_Health>();

		Level_Manager.Instance.onAllEnemiesKilled +=  ResetValues;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetValues;
		Level_Manager.Instance.onLevelLoaded += ResetValues;

		pauseMenu.onShowMenu += DisableTexture;
		pauseMenu.onHideMenu += EnableTexture;

		
		warningGUIAnchor.SetActive(false);
	}

	// Enemy enters the trigger
	void OnTriggerEnter(Collider other){
		if(other.CompareTag(m_enemyTag)){
			// Find the appropriate enemy health script for this collider
			for(int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++){
				if(Enemy_Manager.Instance.healthScripts[i].bodyCollider[0] == other){
					_enemies.Add(Enemy_Manager.Instance.healthScripts[i]);

					// Start alarm sound if hasn't already started
					if(!m_audio.isPlaying){
						m_audio.Play();
					}

					if(!_active){
						StartCoroutine(CheckEnemies());
					}
				}
			}
		}
	}

	// Coroutine for checking on how many enemies are in the trigger
	IEnumerator CheckEnemies(){

		_active = true;
		warningGUIAnchor.SetActive(true);

		while(_active){

			// Check each enemy if it's dead
			for(int i = 0; i < _enemies.Count; i++){
				if(_enemies[i].CurHealth <= 0){
					_deadEnemies.Enqueue(_enemies[i]);
				}
			}

			// Remove the dead enemies from the main list
			while(_deadEnemies.Count > 0){
				_enemies.Remove(_deadEnemies.Dequeue());
			}

			// If there are no enemies left in the list, stop alarm sound and disable
			if(_enemies.Count <= 0){
				m_audio.Stop();

				warningGUIAnchor.SetActive(false);
				_active = false;
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	// Start sound and GUI manually
	public void StartAlarm(){
		if(!m_audio.isPlaying){
			m_audio.Play();
		}
		warningGUIAnchor.SetActive(true);
	}

	// Stop sound and GUI manually
	public void StopAlarm(){
		m_audio.Stop();
		warningGUIAnchor.SetActive(false);
	}

	// Reset
	void ResetValues(){
		StopAllCoroutines();
		warningGUIAnchor.SetActive(false);
		_enemies.Clear();
		_deadEnemies.Clear();
		this.GetComponent<AudioSource>().Stop();
		_active = false;
	}

	// Disable the GUI texture
	void DisableTexture(){
		warningGUIAnchor.SetActive(false);
		this.GetComponent<AudioSource>().Stop();
	}

	// Enable the GUI texture
	void EnableTexture(){
		if(_active){
			warningGUIAnchor.SetActive(true);
			this.GetComponent<AudioSource>().Play();
		}
	}
}
