/*
 * Runs the end-of-level results panel. ShowMenu switches the game to GameOver, saves unlock
 * progress, stars and medals through Helper_Score and PlayerPrefs, fills the stat labels and
 * starts a two-second score count-up, which Update animates with a rising sound. ShowStars is a
 * separate, later call that reveals the earned stars one by one, so ShowMenu hides them first.
 * Start builds the star animator array, so it must run before ShowMenu or ShowStars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(AudioSource))]
public class GUI_Win_Menu : MonoBehaviour
{
    public Text scoreText;
    public Text highscoreText;
    public Text bestComboText;
    public Text headshotText;
    public Text accuracyText;
    public Image[] stars;
    public Image[] starsBG;
    public Image[] menuStars;
    public AudioSource starsSoundSource;
    public Image efficiencyMedal;
    public string efficiencyMedalAchievementID;
    public Image accuracyMedal;
    public string accuracyMedalAchievementID;
    public GameObject[] winMenu;
    public GameObject nextButton;
    public Text levelNameLabel;
    public delegate void EventHendler();
    public event EventHendler onShowMenu;
    public event EventHendler onHideMenu;
    public GUI_Win_Retry retryButton;
    public GUI_Babe babe;
    public Animation panelPositionAnimator;
    Animation[] m_starAnimators;
    /// <summary>
    /// _timer counts down from 2 while the score label animates, and a negative value means idle.
    /// </summary>
    float _score, _timer, _targetScore;
    AudioSource m_audio;

    void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        HideMenu();

        // starsBG must be at least as long as stars, because both are indexed by the same i here
        // and in ShowMenu.
        m_starAnimators = new Animation[stars.Length];
        for (int i = 0; i < stars.Length; i++)
        {
            m_starAnimators[i] = stars[i].GetComponent<Animation>();
            stars[i].enabled = false;
            starsBG[i].enabled = false;
            m_starAnimators[i].Stop();
        }

        _timer = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (_timer >= 0)
        {
            // Eases the shown score toward _targetScore by the factor _timer/2, compounding
            // because _score feeds back in. With a target of 1000, a start of 0 and _timer 1.5,
            // Lerp(1000, 0, 0.75) gives 250. At _timer 0 the result is the target, and CeilToInt
            // rounds up so the count reaches it.
            _score = Mathf.CeilToInt(Mathf.Lerp(_targetScore, _score, _timer / 2));
            scoreText.text = _score.ToString();

            if (_score < _targetScore)
            {
                // Pitch climbs from the 0.7 set in ShowMenu toward 1.3 as _timer runs out, and the
                // clip restarts on every frame the count is still below target.
                m_audio.pitch = Mathf.Lerp(1.3f, GetComponent<AudioSource>().pitch, _timer / 2);
                m_audio.Play();
            }

            _timer -= Time.deltaTime;
        }
    }

    public void ShowMenu()
    {
        OnShowMenu();

        Player_Manager.Instance.gameState = GameState.GameOver;
        GUI_FadePlane.Instance.ShowGUI();
        m_audio.pitch = 0.7f;
        starsSoundSource.pitch = 0.9f;
        panelPositionAnimator.Play();
        _score = 0;
        _targetScore = Level_Manager.Instance.Score;
        _timer = 2;
        // Spawn event IDs start at zero, so ID 0 is shown as "level 1".
        levelNameLabel.text = "level " + (Level_Manager.Instance.ActiveSpawnEventID + 1);

        for (int i = 0; i < winMenu.Length; i++)
        {
            winMenu[i].SetActive(true);
        }
        // On the last spawn event there is no next level, so the button is hidden and the current
        // ID is passed, which SaveUnlockedEvent ignores unless it exceeds the stored one.
        // Otherwise the following event is unlocked.
        if (Level_Manager.Instance.ActiveSpawnEventID >= Level_Manager.Instance.enemySpawnEvents.Length - 1)
        {
            nextButton.SetActive(false);
            SaveUnlockedEvent(Level_Manager.Instance.ActiveSpawnEventID);
        }
        else
        {
            nextButton.SetActive(true);
            SaveUnlockedEvent(Level_Manager.Instance.ActiveSpawnEventID + 1);
        }

        int starCount = Level_Manager.Instance.CalculateStars();

        Helper_Score.SetStars(SceneManager.GetActiveScene().buildIndex,
        Level_Manager.Instance.ActiveSpawnEventID, starCount);

        // GetHighScore returns -1 when no key exists, so the test below falls back to the score
        // label's text as it stands at this moment.
        int highScore = Helper_Score.GetHighScore(SceneManager.GetActiveScene().buildIndex,
        Level_Manager.Instance.ActiveSpawnEventID);

        // Submits the sum of all stored best scores across every level and event, not this run's
        // score.
        ReportScore(Helper_Score.GetAllHighScores(), "deadshot_main");

        if (highScore > 0)
            highscoreText.text = highScore.ToString();
        else
            highscoreText.text = scoreText.text;

        // The float cast avoids integer division, so 7 headshots out of 10 kills gives 0.7 * 100 =
        // 70, shown as "70%".
        headshotText.text =
        ((int)((float)Player_Manager.Instance.Headshots / Player_Manager.Instance.EnemiesKilled * 100))
        .ToString() + "%";

        accuracyText.text =
        ((int)((float)Player_Manager.Instance.ShotsHit / Player_Manager.Instance.ShotsFired * 100))
        .ToString() + "%";

        bestComboText.text = Player_Manager.Instance.BestCombo.ToString();

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].enabled = false;
            starsBG[i].enabled = false;
            m_starAnimators[i].Stop();
        }

        retryButton.StarCount = starCount;

        // Lights the first starCount menu stars; for example, 2 stars enables indices 0 and 1.
        for (int i = 0; i < menuStars.Length; i++)
        {
            if (i < starCount)
                menuStars[i].enabled = true;
            else
                menuStars[i].enabled = false;
        }

        accuracyMedal.enabled = false;
        this.efficiencyMedal.enabled = false;
        // A stored medal is only shown, while a newly earned one is saved and reported, so
        // achievement progress is sent once per event.
        if (Helper_Score.GetAccuracyMedal(SceneManager.GetActiveScene().buildIndex,
        Level_Manager.Instance.ActiveSpawnEventID))
        {
            accuracyMedal.enabled = true;
        }
        else if (Player_Manager.Instance.CalculateAccuracy())
        {
            Helper_Score.SetAccuracyMedal(
                SceneManager.GetActiveScene().buildIndex, Level_Manager.Instance.ActiveSpawnEventID);

            accuracyMedal.enabled = true;

            // Progress is the share of this level's events that hold the medal, so 3 of 12 gives
            // 25.
            ReportAchievement(
                (long)(((float)Helper_Score.GetTotalAccuracyMedals(SceneManager.GetActiveScene().buildIndex) /
                Helper_Score.eventsPerLevel) * 100),
                accuracyMedalAchievementID
            );
        }

        if (Helper_Score.GetEfficiencyMedal(SceneManager.GetActiveScene().buildIndex,
        Level_Manager.Instance.ActiveSpawnEventID))
        {
            this.efficiencyMedal.enabled = true;
        }
        else if (Player_Manager.Instance.CalculateEfficiency())
        {
            Helper_Score.SetEfficiencyMedal(
                SceneManager.GetActiveScene().buildIndex, Level_Manager.Instance.ActiveSpawnEventID);

            this.efficiencyMedal.enabled = true;

            ReportAchievement(
                (long)(((float)Helper_Score.GetTotalEfficiencyMedals(SceneManager.GetActiveScene().buildIndex) /
                Helper_Score.eventsPerLevel) * 100),
                efficiencyMedalAchievementID
            );
        }
    }

    public void HideMenu()
    {
        OnHideMenu();
        panelPositionAnimator.Stop();
        babe.DisableBabe();
        m_audio.pitch = 1;

        for (int i = 0; i < winMenu.Length; i++)
        {
            winMenu[i].SetActive(false);
        }
    }

    public void SaveUnlockedEvent(int eventID)
    {
        // Only ever raises the unlocked ID. The key depends on the scene build index, so build
        // index 3 gives "3_last_unlocked_event_id".
        if (Level_Manager.Instance.UnlockedSpawnEventID < eventID)
        {
            //save the player scene && update the highest achieved level
            Level_Manager.Instance.UnlockedSpawnEventID = eventID;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().buildIndex +
            "_last_unlocked_event_id", eventID);
            PlayerPrefs.Save();
        }
    }

    public void ShowStars()
    {
        babe.EnableBabe();
        babe.PlayRandomEmote();

        for (int i = 0; i < starsBG.Length; i++)
        {
            starsBG[i].enabled = true;
        }

        int starsCount = Level_Manager.Instance.CalculateStars();
        // Passes the last star index, so a count of 0 stars runs no loop steps.
        StartCoroutine(ShowStars(starsCount - 1, 0.5f));
    }

    System.Collections.IEnumerator ShowStars(int lastStarIndex, float delay)
    {
        // Stars appear after one second, then one every delay seconds. Each sound plays before its
        // pitch step, so starting from the 0.9 set in ShowMenu, three stars play at 0.9, 1.0 and
        // 1.1.
        yield return new WaitForSeconds(1);

        for (int i = 0; i <= lastStarIndex; i++)
        {
            stars[i].enabled = true;
            m_starAnimators[i].Play();
            starsSoundSource.Play();
            starsSoundSource.pitch += 0.1f;
            yield return new WaitForSeconds(delay);
        }
    }

    void OnShowMenu()
    {
        if (onShowMenu != null)
            onShowMenu();
    }

    void OnHideMenu()
    {
        if (onHideMenu != null)
            onHideMenu();
    }

    public void ReportScore(long score, string leaderboardID)
    {
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {

        });
    }

    public void ReportAchievement(long percent, string achievementID)
    {
        Social.ReportProgress(achievementID, percent, (result) =>
        {

        });
    }
}
