/*
 * Fills a bar with the score's share of the last star threshold of the active spawn event. The
 * fill eases over scoreAddTime seconds after each score event and moves the score-text arrow to
 * the fill height. The bar empties when all enemies are killed or the max-enemies event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD_StarsProgress : MonoBehaviour
{

    public Image progressBar;
    float _targetValue;
    Level_Manager _levelManager;
    bool m_scoreAdded;
    float m_scoreAddTimer;
    public float scoreAddTime = 1f;

    // Use this for initialization
    void Start()
    {
        ResetProgressBar();
        Level_Manager.Instance.onAllEnemiesKilled += ResetProgressBar;
        Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetProgressBar;
        Level_Manager.Instance.onScoreAdded += HandleScoreAdded;
        _levelManager = Level_Manager.Instance;
    }

    void Update()
    {
        if (m_scoreAdded)
        {
            // A score of 1500 against a last threshold of 3000 gives 0.5.
            _targetValue = (float)_levelManager.Score / _levelManager.activeSpawnEvent.starsScores[_levelManager.activeSpawnEvent.starsScores.Length - 1];
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, _targetValue, m_scoreAddTimer / scoreAddTime);
            // With a bar 200 units high and a fill of 0.5, the arrow rises 100.
            HUD_ScoreText.Instance.UpdateArrow(progressBar.rectTransform.rect.height * progressBar.fillAmount);

            if (m_scoreAddTimer >= scoreAddTime)
            {
                m_scoreAdded = false;
            }

            m_scoreAddTimer += Time.deltaTime;
        }
    }

    void ResetProgressBar()
    {
        progressBar.fillAmount = 0;
    }

    void HandleScoreAdded()
    {
        m_scoreAddTimer = 0;
        m_scoreAdded = true;
    }


}
