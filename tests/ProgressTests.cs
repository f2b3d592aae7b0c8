/*
 * Checks saved progress and end-of-wave scoring: per-level, per-wave high scores, stars and medals
 * through Helper_Score, and the stars, unlocked wave, zombie limit and medal checks of
 * Level_Manager and Player_Manager. Each test starts through Play, so it works on its own fresh
 * PlayerPrefs file.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void HighScoresAndStarsAreKeptPerLevelAndWaveAndOnlyRise()
	{
		Play.Start(Scenes.LevelA);
		Helper_Score.SetHighScore(3, 1, 500);
		Assert.Equal(500, Helper_Score.GetHighScore(3, 1));
		// A wave with no saved score reads -1, whether it is another wave of the level or another
		// level.
		Assert.Equal(-1, Helper_Score.GetHighScore(3, 2));
		Assert.Equal(-1, Helper_Score.GetHighScore(5, 1));
		// A lower score leaves 500 in place, and only a higher one replaces it.
		Helper_Score.SetHighScore(3, 1, 300);
		Assert.Equal(500, Helper_Score.GetHighScore(3, 1));
		Helper_Score.SetHighScore(3, 1, 700);
		Assert.Equal(700, Helper_Score.GetHighScore(3, 1));

		Helper_Score.SetStars(3, 1, 2);
		Assert.Equal(0, Helper_Score.GetStars(3, 2));
		Assert.Equal(0, Helper_Score.GetStars(5, 1));
		// Stars follow the same rise-only rule and read 0 when unsaved, and saved values are
		// clamped into 0 to 3.
		Helper_Score.SetStars(3, 1, 1);
		Assert.Equal(2, Helper_Score.GetStars(3, 1));
		Helper_Score.SetStars(3, 2, 9);
		Assert.Equal(3, Helper_Score.GetStars(3, 2));
		Helper_Score.SetStars(5, 0, -4);
		Assert.Equal(0, Helper_Score.GetStars(5, 0));
	}

	[Fact]
	public void TotalsAddUpEveryWaveAndMedalsAreSavedApart()
	{
		Play.Start(Scenes.LevelA);
		Helper_Score.SetHighScore(3, 0, 120);
		Helper_Score.SetHighScore(3, 11, 30);
		Helper_Score.SetHighScore(5, 4, 250);
		Helper_Score.SetStars(3, 0, 3);
		Helper_Score.SetStars(3, 11, 1);
		Helper_Score.SetStars(5, 4, 2);
		Helper_Score.SetStars(7, 2, 3);
		// Totals sum every saved level and wave: 120 + 30 + 250 = 400 points and 3 + 1 + 2 + 3 = 9
		// stars.
		Assert.Equal(400, Helper_Score.GetAllHighScores());
		Assert.Equal(9, Helper_Score.GetTotalStars());

		Assert.False(Helper_Score.GetAccuracyMedal(3, 1));
		// The two medals are separate flags per level and wave, and a level's totals count only
		// its own waves, so level 5's efficiency medal is not in level 3's count.
		Helper_Score.SetAccuracyMedal(3, 1);
		Helper_Score.SetEfficiencyMedal(3, 2);
		Helper_Score.SetEfficiencyMedal(5, 2);
		Assert.True(Helper_Score.GetAccuracyMedal(3, 1));
		Assert.False(Helper_Score.GetEfficiencyMedal(3, 1));
		Assert.False(Helper_Score.GetAccuracyMedal(3, 2));
		Assert.True(Helper_Score.GetEfficiencyMedal(3, 2));
		Assert.False(Helper_Score.GetAccuracyMedal(5, 1));
		Assert.Equal(1, Helper_Score.GetTotalAccuracyMedals(3));
		Assert.Equal(1, Helper_Score.GetTotalEfficiencyMedals(3));
		Assert.Equal(0, Helper_Score.GetTotalAccuracyMedals(5));
	}

	[Fact]
	public void StarsFollowTheActiveWavesThresholds()
	{
		Play.Wave(2);
		Level_Manager level = Level_Manager.Instance;
		// Scores accumulate, so the totals checked are 99, 100, 300, 499, 500 and 1500: 99 earns
		// no star and 499 only two.
		int[] expected = { 0, 1, 2, 2, 3, 3 };
		int[] add = { 99, 1, 200, 199, 1, 1000 };
		for (int i = 0; i < add.Length; i++)
		{
			level.AddScore(add[i]);
			Assert.Equal(expected[i], level.CalculateStars());
		}
		Assert.Equal(2, level.CalculateStars(0, 250));
		Assert.Equal(1, level.CalculateStars(2, 250));
	}

	[Fact]
	public void UnlockedWaveOnlyGrowsAndStaysAmongTheWaves()
	{
		Play.Wave(2);
		Level_Manager level = Level_Manager.Instance;
		// Starts at the saved 2. A lower value is ignored, 4 is kept, enemySpawnEvents.Length is
		// rejected, and Length - 1 gives 5, so this level has six waves.
		Assert.Equal(2, level.UnlockedSpawnEventID);
		level.UnlockedSpawnEventID = 1;
		Assert.Equal(2, level.UnlockedSpawnEventID);
		level.UnlockedSpawnEventID = 4;
		Assert.Equal(4, level.UnlockedSpawnEventID);
		level.UnlockedSpawnEventID = level.enemySpawnEvents.Length;
		Assert.Equal(4, level.UnlockedSpawnEventID);
		level.UnlockedSpawnEventID = level.enemySpawnEvents.Length - 1;
		Assert.Equal(5, level.UnlockedSpawnEventID);
	}

	[Fact]
	public void TooManyZombiesThroughEndTheWave()
	{
		Play.Wave(0);
		Level_Manager level = Level_Manager.Instance;
		// Four zombies through are counted and return true. The fifth reaches the limit of 5,
		// returns false and ends the wave in GameOver.
		Assert.Equal(5, level.activeSpawnEvent.maxEnemiesReachedTarget);
		for (int i = 1; i < 5; i++)
		{
			Assert.True(level.AddEnemiesReachedTarget());
			Assert.Equal(i, level.EnemiesReachedTarget);
			Assert.Null(GameObject.Find("GameOverPanel"));
		}
		Assert.Equal(GameState.Play, Player_Manager.Instance.gameState);
		Assert.False(level.AddEnemiesReachedTarget());
		Assert.NotNull(GameObject.Find("GameOverPanel"));
		Assert.Equal(GameState.GameOver, Player_Manager.Instance.gameState);
		Assert.False(Play.Zombie("Zombie").gameObject.activeSelf);
	}

	[Fact]
	public void MedalsNeedShotsAndKillsAndTheirThresholds()
	{
		Host host = Play.Wave(0);
		Player_Manager player = Player_Manager.Instance;
		Assert.False(player.CalculateAccuracy());
		Assert.False(player.CalculateEfficiency());
		// One tap on the scope's centre kills a zombie and meets both medal checks.
		host.Run(Play.Centre);
		host.Wait(0.5f);
		Assert.Equal(1, player.EnemiesKilled);
		Assert.True(player.CalculateAccuracy());
		Assert.True(player.CalculateEfficiency());

		// Accuracy fails with no shots whatever the hit count, passes at 4 hits in 5 shots and
		// fails at 3 in 4.
		player.ShotsFired = 0;
		player.ShotsHit = 2;
		Assert.False(player.CalculateAccuracy());
		player.ShotsFired = 5;
		player.ShotsHit = 4;
		Assert.True(player.CalculateAccuracy());
		player.ShotsFired = 4;
		player.ShotsHit = 3;
		Assert.False(player.CalculateAccuracy());

		// Efficiency fails with no kills, passes at 1 headshot in 2 kills and fails at 1 in 3.
		player.EnemiesKilled = 0;
		player.Headshots = 0;
		Assert.False(player.CalculateEfficiency());
		player.EnemiesKilled = 2;
		player.Headshots = 1;
		Assert.True(player.CalculateEfficiency());
		player.EnemiesKilled = 3;
		Assert.False(player.CalculateEfficiency());
	}
}
