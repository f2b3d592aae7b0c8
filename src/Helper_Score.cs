/*
 * Static PlayerPrefs store for per-level, per-event progress: best score, best star count and two
 * medal flags. Each is kept under a key such as "level_2_event_5_stars_", and totals scan
 * levelCount by eventsPerLevel slots. Every key is built in one shared StringBuilder that each
 * method empties first, so calls must not overlap across threads.
 */
using UnityEngine;
using System.Text;

public static class Helper_Score
{
    /// <summary>
    /// These two sizes bound every total below, and keys outside them are never summed.
    /// </summary>
    public static int levelCount = 8;
    public static int eventsPerLevel = 12;
    static StringBuilder m_str = new StringBuilder();
    public static void SetHighScore(int levelID, int eventID, int score)
    {
        // Length 0 clears the shared builder, and capacity is only a starting size that Append
        // grows as the key needs.
        m_str.Length = 0;
        m_str.Capacity = 24;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_score_");
        string key = m_str.ToString();

        // Keeps only the best value, so with 800 stored, a score of 600 leaves it unchanged.
        if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) < score)
        {
            PlayerPrefs.SetInt(key, score);
            PlayerPrefs.Save();
        }
    }

    public static int GetHighScore(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 24;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_score_");
        string key = m_str.ToString();

        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);

        // -1 marks a missing record and is distinct from a stored 0.
        return -1;
    }

    /// <summary>
    /// Sums best scores, which GUI_Win_Menu submits to the leaderboard.
    /// </summary>
    public static int GetAllHighScores()
    {
        int score = 0;
        // Scans 8 x 12 = 96 slots with the default sizes, and missing keys add nothing.
        for (int i = 0; i < levelCount; i++)
        {
            for (int j = 0; j < eventsPerLevel; j++)
            {
                m_str.Length = 0;
                m_str.Capacity = 24;
                m_str.Append("level_");
                m_str.Append(i);
                m_str.Append("_event_");
                m_str.Append(j);
                m_str.Append("_score_");
                string key = m_str.ToString();
                if (PlayerPrefs.HasKey(key))
                    score += PlayerPrefs.GetInt(key);
            }
        }
        return score;
    }

    public static void SetStars(int levelID, int eventID, int stars)
    {
        // Clamps to the range 0 to 3 before comparing, so 5 is saved as 3.
        if (stars > 3) stars = 3;
        if (stars < 0) stars = 0;

        m_str.Length = 0;
        m_str.Capacity = 24;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_stars_");
        string key = m_str.ToString();

        // Star counts, like scores, never go down.
        if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) < stars)
        {
            PlayerPrefs.SetInt(key, stars);
            PlayerPrefs.Save();
        }
    }

    public static int GetStars(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 24;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_stars_");
        string key = m_str.ToString();

        // A missing star record counts as 0, so unplayed events add nothing to the totals.
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
            return 0;
    }

    public static void SetAccuracyMedal(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 20;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_accuracy_medal");
        string key = m_str.ToString();


        // The key's presence is the flag. The stored 1 is never read, and nothing here clears it.
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }

    public static bool GetAccuracyMedal(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 20;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_accuracy_medal");
        string key = m_str.ToString();

        if (PlayerPrefs.HasKey(key))
            return true;

        return false;
    }

    public static void SetEfficiencyMedal(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 20;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_efficiency_medal");
        string key = m_str.ToString();

        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }

    public static bool GetEfficiencyMedal(int levelID, int eventID)
    {
        m_str.Length = 0;
        m_str.Capacity = 20;
        m_str.Append("level_");
        m_str.Append(levelID);
        m_str.Append("_event_");
        m_str.Append(eventID);
        m_str.Append("_efficiency_medal");
        string key = m_str.ToString();

        if (PlayerPrefs.HasKey(key))
            return true;
        return false;
    }

    public static int GetTotalStars()
    {
        int stars = 0;
        // With the default sizes and the 3-star cap, the total is at most 288.
        for (int i = 0; i < levelCount; i++)
        {
            for (int j = 0; j < eventsPerLevel; j++)
            {
                stars += GetStars(i, j);
            }
        }
        return stars;
    }

    /// <summary>
    /// Counts one level's medals, from 0 to eventsPerLevel, which GUI_Win_Menu turns into a
    /// percentage.
    /// </summary>
    public static int GetTotalAccuracyMedals(int level)
    {
        int medals = 0;
        for (int i = 0; i < eventsPerLevel; i++)
        {
            if (GetAccuracyMedal(level, i)) medals++;
        }
        return medals;
    }

    public static int GetTotalEfficiencyMedals(int level)
    {
        int medals = 0;
        for (int i = 0; i < eventsPerLevel; i++)
        {
            if (GetEfficiencyMedal(level, i)) medals++;
        }
        return medals;
    }
}
