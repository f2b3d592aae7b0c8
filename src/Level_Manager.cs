/*
 * Coordinates one level. It is a singleton that holds the active spawn event, the fences, the
 * score and the counts of enemies killed and enemies that reached the target. It raises
 * parameterless events that other level scripts subscribe to. OnLoadLevel resets a round and
 * schedules StartSpawnEvent. A round ends by one of three routes: TimeOver as the win, or
 * AddEnemiesReachedTarget or the kill cutscene as game over. The unlocked spawn event index is
 * read per scene from PlayerPrefs in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level_Manager : MonoBehaviour 
{
	/// <summary>
	/// Awake sets this field, so the last manager to wake becomes Instance.
	/// </summary>
	static Level_Manager _instance;
	public delegate void EventHandler();
	
	public event EventHandler onEnemyReachedTarget;
	public event EventHandler onMaxEnemiesReachedTarget;
	public event EventHandler onEnemyKilled;
	public event EventHandler onAllEnemiesKilled;
	public event EventHandler onScoreAdded;
    public event EventHandler onLevelLoaded;
	
	public Enemy_SpawnEvent[] enemySpawnEvents;
    public Player_Babe_Spawner babeSpawner;
    public Level_Fence[] fences;
    public GUI_Ingame inGameGUI;
    public GUI_GameOver_Menu gameOverMenu;
    public GUI_Win_Menu winMenu;
    public Player_Targeting targeting;

    public bool isTutorial;

    public Enemy_SpawnEvent activeSpawnEvent;

    public float startEventDelay = 2.0f;
    public float winMenuDelay = 2.0f;
	
	int _enemiesReachedTarget;
	int _enemiesKilled;
	int _activeSpawnEventID;
	int _unlockedSpawnEventID;
	int _score;
    int _bonusScore;

    /// <summary>
    /// This is set in Awake from the babe spawner and given to the active spawn event when that
    /// event has no controller.
    /// </summary>
    Player_Babe_Controller m_curBabe;

    Renderer m_babeRagdoll;

    /// <summary>
    /// While this is true, Update turns the camera toward m_babeRagdoll each frame until
    /// CameraLookAt reports it is done.
    /// </summary>
    bool m_inFocus;
	
	public static Level_Manager Instance { get { return _instance; } }
	public int EnemiesReachedTarget { get { return _enemiesReachedTarget; } }
	public int ActiveSpawnEventID { get { return _activeSpawnEventID; } }

	public int UnlockedSpawnEventID 
	{ 
		get { return _unlockedSpawnEventID; } 
		// This value can only be raised, and only to an index that exists in enemySpawnEvents.
		// With 5 events and a current value of 2, setting 4 gives 4, while setting 1 or 5 changes
		// nothing.
		set 
		{ 
			if (value < enemySpawnEvents.Length && value > _unlockedSpawnEventID)
			{
				_unlockedSpawnEventID = value;
			}
		}	
	}

	public int EnemiesKilled { get { return _enemiesKilled; } }
	public int Score { get { return _score; } }
    public int BonusScore { get { return _bonusScore; } }
    public int PreviousScore { get; set; }

	
	void Awake() 
	{
		_instance = this;

        if (!gameOverMenu)
        {
                gameOverMenu = FindObjectOfType(typeof(GUI_GameOver_Menu)) as GUI_GameOver_Menu;
        }

        if (!winMenu)
        {
            winMenu = FindObjectOfType(typeof(GUI_Win_Menu)) as GUI_Win_Menu;
        }


        // The key joins the active scene's build index with a fixed suffix, for example
        // "3_last_unlocked_event_id", so each scene keeps its own progress.
        if (PlayerPrefs.HasKey(SceneManager.GetActiveScene().buildIndex + "_last_unlocked_event_id"))
        {
            _unlockedSpawnEventID = PlayerPrefs.GetInt(SceneManager.GetActiveScene().buildIndex + "_last_unlocked_event_id");
        }
        else 
        {
            _unlockedSpawnEventID = 0;
        }


        if (m_curBabe == null)
        {
            m_curBabe = babeSpawner.SpawnBabe(PlayerPrefs.GetInt("equiped_outfit_id"));
        }

    }
	
	void Start () 
	{
	}
	
	void Update () 
	{
		
        if (m_inFocus)
        {
            // m_babeRagdoll must be set through SetFocusTarget before m_inFocus is turned on,
            // because its bounds are read here.
            if (targeting.CameraLookAt(m_babeRagdoll.bounds.center, babeSpawner.focusButton.lookSpeed))
            {
                m_inFocus = false;
            }
        }

	}

	
	/// <summary>
	/// Resets the round in a paused state. The event itself starts startEventDelay seconds later,
	/// in StartSpawnEvent. AddScore(0) resets PreviousScore to the current zero score and raises
	/// onScoreAdded so listeners show the cleared score. onLevelLoaded is raised last, after all
	/// the resets.
	/// </summary>
	public void OnLoadLevel()
	{
		
		Player_Manager.Instance.gameState = GameState.Pause;

        _enemiesReachedTarget = 0;
		_enemiesKilled = 0;
		
		for (int i = 0; i < fences.Length; i++)
		{
			fences[i].Init();
		}

        if (activeSpawnEvent.babeController == null)
        {
            activeSpawnEvent.babeController = m_curBabe;
        }

        HUD_LevelName.Instance.ShowGUI(ActiveSpawnEventID);

        inGameGUI.HideGUI(true);

		Invoke("StartSpawnEvent", startEventDelay);
		
        _score = 0;
        PreviousScore = 0;
        AddScore(0);

		OnLevelLoaded();
	}
	
	public void StartSpawnEvent()
	{
        Player_Manager.Instance.gameState = GameState.Play;

        HUD_LevelName.Instance.HideGUI();

        if (activeSpawnEvent.babeController == null)
        {
            activeSpawnEvent.babeController = m_curBabe;
        }

        activeSpawnEvent.OnLevelLoaded();

		inGameGUI.OnLevelLoaded();
		
        inGameGUI.ShowGUI();
		
	}
	
	public bool AddEnemiesReachedTarget()
	{
        
		// Game over comes on the arrival that would bring the count up to maxEnemiesReachedTarget,
		// so the stored count stops one short of it. With a maximum of 3, the first two arrivals
		// count to 1 and 2, and the third ends the game. Every arrival after that runs the
		// game-over branch again.
		if (_enemiesReachedTarget < activeSpawnEvent.maxEnemiesReachedTarget - 1)
		{
			_enemiesReachedTarget ++;
			
			OnEnemyReachedTarget();
			
			return true;
		}
		else 
		{
            activeSpawnEvent.OnGameOver();

            _bonusScore = 0;

			OnMaxEnemiesReachedTarget();

            gameOverMenu.ShowMenu();
			
			return false;
		}
	
	}

    public void KillBabeGameOver()
    {
        StartCoroutine(KillCutscene());
    }

    /// <summary>
    /// The camera focuses on the babe ragdoll for five seconds. Then the game ends in the same
    /// order as when too many enemies reach the target: the event ends, the bonus is cleared,
    /// onMaxEnemiesReachedTarget is raised and the menu is shown.
    /// </summary>
    public IEnumerator KillCutscene()
    {
        inGameGUI.HideGUI();
      
        m_inFocus = true;

        if (!Player_Camera.Instance.Zoomed)
        {
            Player_Camera.Instance.Zoom();
        }

        yield return new WaitForSeconds(5.0f);

        activeSpawnEvent.OnGameOver();

        _bonusScore = 0;

        OnMaxEnemiesReachedTarget();

        gameOverMenu.ShowMenu();
    
    }
	
	public bool AddEnemiesKilled()
	{
		
		_enemiesKilled ++;
		
		OnEnemyKilled();
		
		return true;
	
	}

   	/// <summary>
   	/// This is the winning end of a round. In the tutorial, the event ends without adding a score,
   	/// setting a high score or showing the win menu.
   	/// </summary>
   	public void TimeOver()
	{
        
        m_curBabe.gameObject.SetActive(false);

        OnAllEnemiesKilled();

        activeSpawnEvent.OnGameOver();

        if (!isTutorial)
        {
            AddScore(_bonusScore);

            CalculateStars();

            winMenu.ShowStars();

            // The high score is stored per scene build index and spawn event id, and includes the
            // bonus added just before.
            Helper_Score.SetHighScore(SceneManager.GetActiveScene().buildIndex, _activeSpawnEventID, _score);

      
            Invoke("ShowWinMenu", winMenuDelay);
        
        }
        
	}

    void ShowWinMenu()
    {
        winMenu.ShowMenu();
    }

    public void CancelActiveEvent()
    {
        activeSpawnEvent.OnGameOver();

        OnMaxEnemiesReachedTarget();

    }

    /// <summary>
    /// The active id is stored even when it is past the end of enemySpawnEvents. In that case
    /// activeSpawnEvent keeps its previous value. A higher id also raises the unlocked id and is
    /// saved through the win menu.
    /// </summary>
    public void ChangeSpawnEvent(int id)
    {
        _activeSpawnEventID = id;

        if (id > _unlockedSpawnEventID)
        {
            _unlockedSpawnEventID = id;
            winMenu.SaveUnlockedEvent(_unlockedSpawnEventID);
        }

        if (id < enemySpawnEvents.Length)
        {
            activeSpawnEvent = enemySpawnEvents[_activeSpawnEventID];
        }
    } 

    public void AddScore(int score)
    {
        // PreviousScore keeps the score from before this addition, so onScoreAdded listeners can
        // read both values.
        PreviousScore = _score;

        _score += score;

        OnScoreAdded();

    }

    /// <summary>
    /// Returns one more than the index of the last threshold the score reaches. With starsScores
    /// {100, 250, 500} and a score of 300, the result is 2. A score under 100 gives 0.
    /// </summary>
    public int CalculateStars()
    {
        int result = 0;

        for (int i = 0; i < activeSpawnEvent.starsScores.Length; i++)
        {
            if (_score >= activeSpawnEvent.starsScores[i])
            {
                result = i + 1;
            }
        }


        return result;

    }

    /// <summary>
    /// This works the same way, but for any spawn event and score. spawnEventID must be a valid
    /// index into enemySpawnEvents.
    /// </summary>
    public int CalculateStars(int spawnEventID, int score)
    {
        int result = 0;

        for (int i = 0; i < enemySpawnEvents[spawnEventID].starsScores.Length; i++)
        {
            if (score >= enemySpawnEvents[spawnEventID].starsScores[i])
            {
                result = i + 1;
            }
        }


        return result;
    }

    public void SetFocusTarget(Renderer target)
    {
        m_babeRagdoll = target;
    }
	
	
	/// <summary>
	/// Each raiser checks for null, because an event with no subscribers is null.
	/// </summary>
	void OnEnemyReachedTarget()
	{
		if (onEnemyReachedTarget != null)
		{
			onEnemyReachedTarget();
		}
	}
	
	void OnMaxEnemiesReachedTarget()
	{
		if (onMaxEnemiesReachedTarget != null)
		{
			onMaxEnemiesReachedTarget();
		}
	}
	
	void OnEnemyKilled()
	{
		if (onEnemyKilled != null)
		{
			onEnemyKilled();
		}
	}
	
	void OnAllEnemiesKilled()
	{
		if (onAllEnemiesKilled != null)
		{
			onAllEnemiesKilled();
		}
	}
	
	void OnScoreAdded()
	{
		if (onScoreAdded != null)
		{
			onScoreAdded();
		}
	}

    void OnLevelLoaded()
    {
        if (onLevelLoaded != null)
        {
            onLevelLoaded();
        }
    }
	
}
