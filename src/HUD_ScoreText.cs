/*
 * Singleton score label in which each onScoreAdded event restarts a one-second count from the
 * level's previous score to its current one. UpdateArrow moves a marker image vertically from its
 * starting position.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD_ScoreText : MonoBehaviour
{
	public Text scoreText;
	static HUD_ScoreText _instance;
	public static HUD_ScoreText Instance { get { return _instance; } }
	Level_Manager _levelManager;
	int _previousScore;
	int _targetScore;
	int _score;
	float _timer;
	Image m_arrow;
	Vector2 m_arrowStartPos;
	public Transform arrowTransform;


	void Awake()
	{
		_instance = this;
        m_arrow = arrowTransform.GetComponent<Image>();
	}

	// Use this for initialization
	void Start()
	{
		_levelManager = Level_Manager.Instance;
		Level_Manager.Instance.onScoreAdded += SetScore;
		_previousScore = _levelManager.Score;
		_targetScore = _levelManager.Score;
        m_arrowStartPos = m_arrow.rectTransform.anchoredPosition;
		_timer = -1;
    }

	// Update is called once per frame
	void Update()
	{
		if (_timer >= 0)
		{
			// At _timer 1 the factor leaves _score unchanged, and as _timer falls to 0 the value
			// reaches the target; for example, counting 100 to 200 at _timer 0.5 gives 150.
			_score = Mathf.CeilToInt(Mathf.Lerp(_targetScore, _score, _timer));
			scoreText.text = _score.ToString();
			_timer -= Time.deltaTime;
		}
	}

	public void SetScore()
	{
		_timer = 1;
		_targetScore = _levelManager.Score;
		_previousScore = _levelManager.PreviousScore;
		_score = _previousScore;
		scoreText.text = _score.ToString();
	}

    public void UpdateArrow(float pos)
    {
        // pos is an upward offset in anchored units from the arrow's starting position.
        m_arrow.rectTransform.anchoredPosition = m_arrowStartPos + Vector2.up * pos;
    }
}
