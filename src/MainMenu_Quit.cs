using UnityEngine;

public class MainMenu_Quit : MonoBehaviour {

	// Quit GUI
	public GameObject				guiPanel;

	// GUI state
	private bool					m_guiEnabled;

	// Init
	void Awake(){
		guiPanel.SetActive(false);
	}

	void OnEnable(){
	}
	
	void OnDisable(){
	}

	void OnDestroy(){
	}

	void Start () {
	}
	
	// Show GUI on Android escape press
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			m_guiEnabled = !m_guiEnabled;

			if(m_guiEnabled){
				guiPanel.SetActive(true);
			}else{
				guiPanel.SetActive(false);
			}
		}
	}

	// Button
	public void OnQuitClick(){
		Application.Quit();
	}

	// Button
	public void OnCancelClick(){
		m_guiEnabled = false;
		guiPanel.SetActive(false);
	}
}
