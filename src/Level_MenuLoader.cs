/*
 * Startup loader that picks the tutorial scene until the "tutorial_done" key exists or loading is
 * forced. It waits one second, loads the scene asynchronously and waits for Level_Manager to exist
 * before hiding the loading sprite. Update then destroys the panel and this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level_MenuLoader : MonoBehaviour {
  public int menuLevelID=1;
  public int tutorialLevelID=9;
  public int tutorialWeaponID=4;
  public GameObject guiPanel;
  public GameObject loadingSprite;
  public bool forceLoadTutorial;
  int _levelToLoad;
  bool _levelLoaded;
  bool _tutorialDone;

  void Start ()
  {
    if (PlayerPrefs.HasKey("tutorial_done")) 
    {
    _tutorialDone=true;
    }
    if (forceLoadTutorial) 
    {
      _tutorialDone=false;
    }
    if(_tutorialDone) 
    {
      _levelToLoad=menuLevelID;
    }
    else 
    {
      _levelToLoad=tutorialLevelID;
      // The tutorial starts with a fixed weapon and outfit, and Tutorial_Level_Manager resets
      // these and writes the flag when it ends.
      PlayerPrefs.SetInt("equiped_weapon_id",tutorialWeaponID);
      PlayerPrefs.SetInt("equiped_outfit_id",1);
      PlayerPrefs.Save();
    }
    StartCoroutine(StartLoadProcess ());
  }

  void Update ()
  {
    if (_levelLoaded) 
    {
      Destroy (guiPanel);
      Destroy (gameObject);
    }
  }

  System.Collections.IEnumerator StartLoadProcess ()
  {
    yield return new WaitForSeconds (1f);
    AsyncOperation _loadProcess = SceneManager.LoadSceneAsync (_levelToLoad);
    while (!_loadProcess.isDone) 
    {
      yield return null;
    }
    while (Level_Manager.Instance == null) 
    {
      yield return null;
    }
    loadingSprite.SetActive (false);
    _levelLoaded = true;
  }
}
