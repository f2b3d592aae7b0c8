/*
 * Shows a loading screen while it loads a scene asynchronously by build index. Start first seeds
 * the default weapon on the first run, then shows the sprite and name of the equipped weapon and
 * one random "babe" sprite. If autoDestroy is off, it keeps itself and guiPanel alive through the
 * load, then starts StartLoadProcess. StartLoadProcess waits three seconds, loads the scene and
 * waits until Level_Manager.Instance exists. It then sets _levelLoaded. Update reads that flag to
 * close the screen and call GUI_LevelSelect_Menu.ShowMenu. It does this at once, or on the first
 * touch if autoDestroy is off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level_LoadScreen : MonoBehaviour 
{

    public GameObject guiPanel;
    public GameObject tapToPlayText;
    public GameObject loadingSprite;
    public GameObject loadingText;
    public Text weaponNameLabel;
    public LoadScreenWeapon[] weaponSprites;
    public GameObject[] babeSprites;
    public int levelToLoad = 2;
    public bool autoDestroy;
    public bool tutorialDoneOverride = true;

    bool _levelLoaded;

	void Start () 
	{
        if (tutorialDoneOverride)
        {
            // The first-run defaults are written only when tutorial_done is not yet 1, so later
            // starts keep the weapon the player chose.
            if (PlayerPrefs.GetInt("tutorial_done") != 1)
            {
                PlayerPrefs.SetInt("equiped_weapon_id", 0);

                PlayerPrefs.SetInt("unlocked_weapon_id0", 1);

                PlayerPrefs.SetInt("tutorial_done", 1);
            }
        }

        PlayerPrefs.Save();

        int weaponID = PlayerPrefs.GetInt("equiped_weapon_id");

        foreach (LoadScreenWeapon weapon in weaponSprites)
        {
            // Every weapon sprite except the one whose weaponID matches the equipped id is hidden.
            // If several match, the label ends with the last name.
            if (weaponID != weapon.weaponID)
            {
                weapon.weaponSprite.SetActive(false);
            }
            else 
            {
                weapon.weaponSprite.SetActive(true);
                weaponNameLabel.text = weapon.weaponName;
            }
        }

        for (int i = 0; i < babeSprites.Length; i++)
        {
            babeSprites[i].SetActive(false);
        }

        // All the sprites are hidden first so only this randomly chosen one stays visible.
        // babeSprites must not be empty.
        babeSprites[Random.Range(0, babeSprites.Length)].SetActive(true);



        if (!autoDestroy)
        {
            // The scene is loaded in Single mode, which would unload both objects, so they are
            // kept to wait for the tap that follows loading.
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(guiPanel);
        }


        tapToPlayText.SetActive(false);

        StartCoroutine(StartLoadProcess());

	}
	
	void Update () 
	{
	    if (_levelLoaded)
        {
            if (!autoDestroy)
            {
                if (Input.touchCount > 0)
                {
                    // Only a touch that begins in this frame counts, so a finger already held down
                    // when loading ends does not close the screen.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        guiPanel.SetActive(false);
                        Destroy(gameObject);

                        ((GUI_LevelSelect_Menu)FindObjectOfType(typeof(GUI_LevelSelect_Menu))).ShowMenu();

                    }
                }
            }
            else 
            {
                guiPanel.SetActive(false);
                Destroy(gameObject);

                ((GUI_LevelSelect_Menu)FindObjectOfType(typeof(GUI_LevelSelect_Menu))).ShowMenu();
            }
        }
	}

    IEnumerator StartLoadProcess()
    { 
        // A fixed three-second pause comes before the load starts.
        yield return new WaitForSeconds(3.0f);

        AsyncOperation loadProcess = SceneManager.LoadSceneAsync(levelToLoad, LoadSceneMode.Single);
        
        while (loadProcess == null)
        {
            yield return null;
        }

        while (!loadProcess.isDone)
        {
            yield return null;
        }

        // The wait ends when the new scene's Level_Manager has run Awake, which sets Instance.
        while (Level_Manager.Instance == null)
        {
            yield return null;
        }

        loadingSprite.SetActive(false);
        loadingText.SetActive(false);

        _levelLoaded = true;
    
        tapToPlayText.SetActive(true);
    }


}
