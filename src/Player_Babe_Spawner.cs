using UnityEngine;

// Spawner for BabeMode.
// Holds the different Babe types inside an array and is populated via inspector.
// SpawnBabe instantiates the Babe type with the given id and sets up its scene references.
public class Player_Babe_Spawner : MonoBehaviour
{
	// Basic container for the different Babe types
	[System.Serializable]
	public class BabePrefab
	{
		public GameObject babe;
		public int id;
	}
	
	// Array for the different Babe types that are populated via inspector:
	public BabePrefab[] babePrefabs;
	public Player_Babe_Controller.HidingPoint[] hidingPoints;
	
	// SpawnPoint Transform, populated via inspector
	public Transform spawnPoint;
	
	// Trigger for the Zombie Alarm used in the HUD
	public Level_ZombieAlarmTrigger alarmTrigger;
	
	// focusButton GUI for the focusing system
	public GUI_FocusButton focusButton;
	
	// Combo Controller handed to the Babe's audio. Set via inspector.
	public Player_ComboController comboController;
	
	// Do nothing.
	void Awake ()
	{
		// Nothing.
	}

	void OnEnable()
	{
		//Nothing.
	}

	void OnDisable()
	{
		// Nothing.
	}

	void OnDestroy()
	{
		// Nothing.
	}

	// Do nothing.
	void Start ()
	{
		// Nothing.
	}

	// Do nothing.
	void Update ()
	{
		// Nothing.
	}

	// Instantiates the Babe whose ID is passed into the parameters and sets the new Babe's variables
	public Player_Babe_Controller SpawnBabe(int id)
	{
		// Instance of the Spawned Character
		Player_Babe_Controller babe = null;

		// For-loop to find the Babe to then instantiate
		for(int i = 0; i < babePrefabs.Length; i++)
		{
			if(babePrefabs[i].id == id)
			{
				var babeObject = Instantiate(babePrefabs[i].babe, Vector3.zero, Quaternion.identity) as GameObject;
				babe = babeObject.GetComponent<Player_Babe_Controller>();

				babe.hidingPoints = hidingPoints;
				babe.spawnPoint = spawnPoint;
				babe.alarmTrigger = alarmTrigger;

				focusButton.focusTargetRenderer = babe.modelRenderer;

				// Get the BabeAudio component and apply the comboController to Player_Babe.
				babe.GetComponent<Player_Babe_Audio>().comboController = comboController;
			}
		}
		return babe;
	}
}
