// Jobs 12-23: a level's waves, shooting, menus, hazards, sound and the small parts.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobsLevel
{
	/// <summary>
	/// Most tests start from Play.Wave, whose first argument is the zero-based wave (0 shows "level
	/// 1", 4 shows "level 5") and whose second, where given, is the weapon id.
	/// </summary>
	[Fact]
	public void Job12_WaveZombiesWalkBreakFenceBabeHidesTimerCounts()
	{
		Host h = Play.Start(Scenes.LevelA, ("tutorial_done", 1));
		h.Frames(2);
		h.Run("click Wave1");
		Assert.Equal("level 1", See.Text(See.Show(h), "LevelName"));
		// The wave's zombie first appears 2.3 to 3 s after the click, 39 to 40 m away, while the
		// timer counts down from 0:59.
		Assert.InRange(See.Until(h, s => See.Dist(s, "Zombie") > 0, 5), 2.3f, 3);
		Assert.InRange(See.Dist(See.Show(h), "Zombie"), 39, 40);
		Assert.Equal("0:59", See.Text(See.Show(h), "Timer"));
		h.Wait(5);
		Assert.Equal("0:54", See.Text(See.Show(h), "Timer"));
		// Once within 11.1 m, the zombie holds near 11 m for 5 s, which is the fence, and then
		// closes to under 10 m.
		See.Until(h, s => See.Dist(s, "Zombie") < 11.1f, 30);
		h.Wait(5);
		Assert.InRange(See.Dist(See.Show(h), "Zombie"), 10.9f, 11.1f);
		See.Until(h, s => See.Dist(s, "Zombie") is > 0 and < 10, 10);

		h = Play.Wave(0);
		// Focus turns the camera to the babe; her hiding place changes over 30 s, so the yaw moves
		// from below -10 to above 10.
		h.Run("click Focus");
		h.Wait(1.5f);
		string first = See.Show(h);
		Assert.True(See.Dist(first, "Babe") > 0);
		Assert.True(See.Look(first).y < -10);
		h.Wait(30);
		h.Run("click Focus");
		h.Wait(1.5f);
		string later = See.Show(h);
		Assert.True(See.Dist(later, "Babe") > 0);
		Assert.True(See.Look(later).y > 10);

		// Wave 4's two zombies at a fence with one attack position: one waits, the other breaks it.
		h = Play.Start(Scenes.LevelA, ("3_last_unlocked_event_id", 3), ("tutorial_done", 1));
		// The predicate ignores `show` and polls the fence's health directly. Cutting the attack
		// positions to one makes one zombie wait while the other breaks it.
		h.Frames(2);
		Level_Fence fence = Level_Manager.Instance.fences[0];
		fence.attackPositions = new[] { fence.attackPositions[0] };
		h.Run("click Wave4");
		See.Until(h, s => fence.CurHealth == 0, 60);
	}

	[Fact]
	public void Job13_SwipeAimsZoomFiresRecoilsFocusTurnsToBabeInputWaits()
	{
		Host h = Play.Wave(0);
		// A 100 px swipe turns the yaw by half the sensitivity in degrees: 2.5 at the default, 5
		// at sensitivity 10 and 3.5 at 7 in Job19.
		h.Run("swipe 700 320 600 320");
		Assert.Equal(-2.5f, See.Look(See.Show(h)).y, 1);
		h.Run("swipe 600 320 700 320");
		Assert.Equal(0, See.Look(See.Show(h)).y, 1);
		// Zoom narrows the fov to 5 within 1.2 s, and a second click returns it to 20 within 0.5
		// s.
		h.Run("click Zoom");
		h.Wait(1.2f);
		Assert.Equal(5, See.Fov(See.Show(h)), 1);
		h.Run("click Zoom");
		h.Wait(0.5f);
		Assert.Equal(20, See.Fov(See.Show(h)), 1);
		// A tap in this corner fires no shot.
		h.Run("tap 880 80");
		Assert.Equal(0, Player_Manager.Instance.ShotsFired);
		h.Run(Play.Centre);
		h.Frames(3);
		Assert.True(See.Dist(See.Show(h), "M40Bullet(Clone)") > 0);
		h.Frames(3);
		// The bullet is seen three frames after the shot, recoil pitches the view below -0.5 and
		// 1.5 s later it is back at 0.
		Assert.True(See.Look(See.Show(h)).x < -0.5f);
		h.Wait(1.5f);
		Assert.Equal(0, See.Look(See.Show(h)).x, 1);
		// Five 460 px swipes would reach 5 × 460 × 0.025 = -57.5 degrees, but the yaw stops at
		// -45, so yaw is clamped there.
		for (int i = 0; i < 5; i++) h.Run("swipe 950 320 490 320");
		Assert.Equal(-45, See.Look(See.Show(h)).y, 1);

		h = Play.Wave(0, 0, ("settings_sensitivity", 10));
		h.Run("swipe 700 320 600 320");
		Assert.Equal(-5, See.Look(See.Show(h)).y, 1);

		// The focus turn to the babe, alone and with a swipe and a tap during it on the tutorial's
		// split-screen controls (same seed).
		h = Tutorial();
		h.Run("click Focus");
		h.Frames(10);
		// The yaw 10 frames into the turn is the reference; input during the turn must leave it
		// unchanged and fire nothing.
		float alone = See.Look(See.Show(h)).y;
		h.Wait(1.5f);
		Assert.InRange(See.X(See.Show(h), "Babe"), 380, 580);
		h = Tutorial();
		h.Run("click Focus");
		h.Run("swipe 300 320 100 320");
		h.Run("tap 700 320");
		Assert.Equal(alone, See.Look(See.Show(h)).y, 1);
		Assert.Equal(0, Player_Manager.Instance.ShotsFired);

		// Both thumbs down, the left one lifts first, then the right one's tap fires.
		h = Tutorial();
		Vector2 left = new Vector2(200, 320), right = new Vector2(700, 320);
		// A touch's phases are queued for each frame: both begin, the left ends while the right
		// holds, then the right ends and fires exactly one shot.
		Input.AddTouch(0, left, TouchPhase.Began);
		Input.AddTouch(1, right, TouchPhase.Began);
		h.Frames(1);
		Input.AddTouch(0, left, TouchPhase.Ended);
		Input.AddTouch(1, right, TouchPhase.Stationary);
		h.Frames(1);
		Input.AddTouch(1, right, TouchPhase.Ended);
		h.Frames(1);
		Assert.Equal(1, Player_Manager.Instance.ShotsFired);
	}

	/// <summary>
	/// Starts the tutorial and waits the same 3 s as Job03, by which point the instruction is gone.
	/// </summary>
	static Host Tutorial()
	{
		Host h = Play.Start(Scenes.Tutorial);
		h.Frames(2);
		h.Run("click StartTutorial");
		h.Wait(3);
		return h;
	}

	[Fact]
	public void Job14_BodyAndHeadHitsScoreComboRagdollHitmarker()
	{
		Host h = Play.Wave(0);
		// This 60 px upward swipe moves the aim off the head, so one shot leaves the zombie
		// standing and the second kills it for 10 points with a combo of 2.
		h.Run("swipe 700 380 700 320");
		h.Run(Play.Centre);
		h.Wait(1.1f);
		string s = See.Show(h);
		Assert.True(See.Dist(s, "Zombie") > 0);
		Assert.Equal("0", See.Text(s, "Score"));
		Assert.DoesNotContain("Hitmarker", See.Pictures(s));
		h.Run(Play.Centre);
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.True(See.Dist(s, "ZombieRagdoll") > 0);
		Assert.Equal("10", See.Text(s, "Score"));
		Assert.Equal("2", See.Text(s, "ComboCount"));
		// The reverse swipe restores head height for a headshot worth 100, giving 110. The star
		// bar fills 110 / 300 ≈ 0.37, so it spans 300 points.
		h.Run("swipe 700 320 700 380");
		See.Headshot(h);
		Assert.Contains("Hitmarker", See.Pictures(See.Show(h)));
		h.Wait(1);
		s = See.Show(h);
		Assert.DoesNotContain("Hitmarker", See.Pictures(s));
		Assert.Equal("110", See.Text(s, "Score"));
		Assert.Equal(110f / 300, See.Get<Image>("StarsBar").fillAmount, 2);

		h = Play.Wave(1);
		// The first centre shot leaves the helmeted zombie alive with no score; the second kills
		// it for 100.
		h.Run(Play.Centre);
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.True(See.Dist(s, "HelmetZombie") > 0);
		Assert.Equal("0", See.Text(s, "Score"));
		h.Run(Play.Centre);
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.True(See.Dist(s, "HelmetZombieRagdoll") > 0);
		Assert.Equal("100", See.Text(s, "Score"));
	}

	[Fact]
	public void Job15_WeaponsDamageAndEtx50Explodes()
	{
		// With a 108 px swipe, weapon 4 blows the zombie apart while weapon 0 leaves it standing;
		// weapon 2 kills with one shot at the 60 px aim.
		foreach (int weapon in new[] { 4, 0 })
		{
			Host g = Play.Wave(0, weapon);
			g.Run("swipe 700 428 700 320");
			g.Run(Play.Centre);
			g.Wait(1);
			string s = See.Show(g);
			Assert.Equal(weapon == 4, See.Dist(s, "ZombieBlown") > 0);
			Assert.Equal(weapon == 0, See.Dist(s, "Zombie") > 0);
		}
		Host h = Play.Wave(0, 2);
		h.Run("swipe 700 380 700 320");
		h.Run(Play.Centre);
		h.Wait(1);
		Assert.True(See.Dist(See.Show(h), "ZombieRagdoll") > 0);

		// A Bise shot hits the zombie it nears once.
		h = Play.Wave(0, 3);
		h.Run("swipe 700 380 700 320");
		h.Run(Play.Centre);
		h.Wait(1);
		Assert.Equal(1, Player_Manager.Instance.ShotsHit);
	}

	[Fact]
	public void Job16_WinMenuCountsScoreSavesStarsMedalsUnlockAndLeaves()
	{
		// The saved high score of 500 is above this run's 120, so it stays. The score counts up on
		// the win menu, below 120 at first and 120 after 2.5 s.
		Host h = Play.Wave(0, 0, ("level_3_event_0_score_", 500));
		h.Run(Play.Centre);
		h.Wait(1.1f);
		h.Run(Play.Centre);
		Guard(h, s => See.Text(s, "WinScore") != null);
		Assert.True(int.Parse(See.Text(See.Show(h), "WinScore")) < 120);
		h.Wait(2.5f);
		string w = See.Show(h);
		Assert.Equal("120", See.Text(w, "WinScore"));
		Assert.Equal("500", See.Text(w, "WinHighScore"));
		Assert.Equal("2", See.Text(w, "WinBestCombo"));
		Assert.Equal("33%", See.Text(w, "WinHeadshots"));
		Assert.Equal("83%", See.Text(w, "WinAccuracy"));
		Assert.Equal("level 1", See.Text(w, "WinLevelName"));
		string[] pics = See.Pictures(w);
		Assert.Contains("MenuStar1", pics);
		Assert.DoesNotContain("MenuStar2", pics);
		Assert.Contains("AccuracyMedal", pics);
		Assert.DoesNotContain("EfficiencyMedal", pics);
		// This run earns 1 star and the accuracy medal, unlocks event 1 and writes no efficiency
		// medal key.
		Assert.Equal(1, PlayerPrefs.GetInt("level_3_event_0_stars_"));
		Assert.Equal(500, PlayerPrefs.GetInt("level_3_event_0_score_"));
		Assert.Equal(1, PlayerPrefs.GetInt("3_last_unlocked_event_id"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_3_event_0_accuracy_medal"));
		Assert.False(PlayerPrefs.HasKey("level_3_event_0_efficiency_medal"));
		h.Run("click WinMainMenu");
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
	}

	/// <summary>
	/// A win is reached when the Retry button appears.
	/// </summary>
	static void Win(Host h) { Guard(h, s => See.Buttons(s).Contains("Retry")); }

	// Once the recoil has settled, aims low and shoots each zombie that nears the fence in the
	// body (10 points a kill), so that none reaches the babe, until done.
	static void Guard(Host h, System.Func<string, bool> done)
	{
		// Waits 1.5 s, the recoil settle time from Job13, and then uses the same 60 px body aim as
		// Job14. Inside 16 m the predicate fires on every check, every three frames, which covers
		// the zombie's stop near 11 m; the cap is 65 s.
		h.Wait(1.5f);
		h.Run("swipe 700 380 700 320");
		See.Until(h, s =>
		{
			if (See.Dist(s, "Zombie") is > 0 and < 16) h.Run(Play.Centre);
			return done(s);
		}, 65);
	}

	[Fact]
	public void Job17_WinMenuNextRetryAndBetterWeaponPopup()
	{
		Host h = Play.Wave(0);
		See.Headshot(h);
		Win(h);
		// After one headshot, Retry shows a weapon offer whose picture is named "Offer" plus the
		// weapon name. No restarts level 1, and Yes opens that weapon in the menu shop.
		h.Run("click Retry");
		string s = See.Show(h);
		Assert.Contains("Yes", See.Buttons(s));
		Assert.DoesNotContain("Retry", See.Buttons(s));
		string offer = See.Text(s, "BetterWeaponName");
		Assert.Contains("Offer" + offer, See.Pictures(s));
		h.Run("click No");
		s = See.Show(h);
		Assert.Equal("level 1", See.Text(s, "LevelName"));
		Assert.Null(See.Text(s, "BetterWeaponName"));

		h = Play.Wave(0);
		See.Headshot(h);
		Win(h);
		h.Run("click Retry");
		offer = See.Text(See.Show(h), "BetterWeaponName");
		h.Run("click Yes");
		h.Frames(3);
		s = See.Show(h);
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
		Assert.Equal(offer, See.Text(s, "WeaponTitle" + offer));
		Assert.Null(See.Text(s, "MenuTitle"));

		h = Play.Wave(0);
		See.Headshot(h);
		// After two headshots, Retry restarts at once with no offer, and Next moves on to level 2
		// and its helmeted zombie.
		See.Headshot(h);
		Win(h);
		h.Run("click Retry");
		s = See.Show(h);
		Assert.Equal("level 1", See.Text(s, "LevelName"));
		Assert.Null(See.Text(s, "BetterWeaponName"));
		Win(h);
		h.Run("click Next");
		Assert.Equal("level 2", See.Text(See.Show(h), "LevelName"));
		See.Until(h, x => See.Dist(x, "HelmetZombie") > 0, 4);
	}

	[Fact]
	public void Job18_GameOverWhenRunnersGetThroughOrBabeIsCaught()
	{
		Host h = Play.Wave(4);
		// Level 5's runners end the game within 8 to 20 s when nothing is shot, and Retry replays
		// it with the title cleared.
		Assert.InRange(See.Until(h, s => See.Text(s, "GameOverTitle") == "game over", 25), 8, 20);
		Assert.Contains("GameOverLevelSelect", See.Buttons(See.Show(h)));
		h.Run("click GameOverRetry");
		string r = See.Show(h);
		Assert.Equal("level 5", See.Text(r, "LevelName"));
		Assert.Null(See.Text(r, "GameOverTitle"));
		See.Until(h, s => See.Text(s, "GameOverTitle") != null, 25);
		h.Run("click GameOverLevelSelect");
		Assert.Contains("Wave5", See.Buttons(See.Show(h)));

		h = Play.Wave(5);
		// The Pause button vanishes when the babe is caught; the camera then faces her, and the
		// game-over title follows within 5 to 20 s.
		See.Until(h, s => !See.Buttons(s).Contains("Pause"), 30);
		h.Wait(1.5f);
		string caught = See.Show(h);
		Assert.True(See.Look(caught).y < -10);
		Assert.True(See.Dist(caught, "Babe") > 0, "the camera turns to her ragdoll:\n" + caught);
		// Five seconds of the kill cutscene, slowed by the bullet time its zoom starts.
		Assert.InRange(See.Until(h, s => See.Text(s, "GameOverTitle") != null, 25), 5, 20);

		// Wave 1 left alone: the zombie breaks the fence late in the wave and still catches her.
		h = Play.Wave(0);
		Assert.InRange(See.Until(h, s => See.Text(s, "GameOverTitle") != null, 70), 40, 70);
		// So too when her time at the last hiding point runs out early: she stays there.
		h = Play.Wave(0);
		// Every hiding point's time on the spawner is set to 5 s before the wave plays on.
		foreach (Player_Babe_Controller.HidingPoint p in ((Player_Babe_Spawner)Object.FindObjectOfType(typeof(Player_Babe_Spawner))).hidingPoints) p.time = 5;
		See.Until(h, s => See.Text(s, "GameOverTitle") != null, 70);
	}

	[Fact]
	public void Job19_PauseStopsTimeAndSavesSettings()
	{
		Host h = Play.Wave(0);
		h.Run("click Pause");
		string s = See.Show(h);
		float d = See.Dist(s, "Zombie");
		// Pausing sets timeScale to 0, so a second of waiting leaves the zombie's distance
		// unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("Zoom", See.Buttons(s));
		Assert.Equal("music on", See.Text(s, "MusicLabel"));
		h.Run("click MusicToggle");
		h.Run("click SoundToggle");
		// Two clicks take sensitivity from 5 to 7, so after resuming a 100 px swipe gives -3.5.
		h.Run("click SensitivityPlus");
		h.Run("click SensitivityPlus");
		h.Wait(1);
		s = See.Show(h);
		Assert.Equal(d, See.Dist(s, "Zombie"));
		Assert.Equal("music off", See.Text(s, "MusicLabel"));
		Assert.Equal("sound off", See.Text(s, "SoundLabel"));
		Assert.Equal("7", See.Text(s, "SensitivityLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("settings_music", 1) + PlayerPrefs.GetInt("settings_sound", 1));
		Assert.Equal(7, PlayerPrefs.GetInt("settings_sensitivity"));
		Assert.True(See.Get<AudioSource>("Music").mute);
		// Sound off mutes every AudioSource in the scene, including the weapon's.
		Assert.All(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), a => Assert.True(a.mute, a.name));
		Assert.True(See.Get<AudioSource>("M40(Clone)").mute);
		h.Run("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Zoom", See.Buttons(See.Show(h)));
		h.Run("swipe 700 320 600 320");
		Assert.Equal(-3.5f, See.Look(See.Show(h)).y, 1);
		h.Run("click Pause");
		// Eight clicks from 7 would give -1, but the label shows 1, so sensitivity stops at 1.
		for (int i = 0; i < 8; i++) h.Run("click SensitivityMinus");
		Assert.Equal("1", See.Text(See.Show(h), "SensitivityLabel"));
		h.Run("click PauseLevelSelect");
		s = See.Show(h);
		Assert.Contains("Wave1", See.Buttons(s));
		// Level select clears the wave, and leaving for the main menu restores timeScale to 1.
		Assert.Equal(-1, See.Dist(s, "Zombie"));
		h.Run("click Wave1");
		h.Wait(3);
		h.Run("click Pause");
		h.Run("click PauseMainMenu");
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job20_ZoomEntersBulletTimeMeterDrainsAndEmptyMeterZoomsOut()
	{
		Host h = Play.Wave(0);
		Slider meter = See.Get<Slider>("BulletTimeSlider");
		float full = meter.value;
		h.Run("click Zoom");
		h.Wait(2);
		// Zooming sets bullet time to 0.3 and drains the meter; zooming out restores 1 and the
		// meter refills.
		Assert.Equal(0.3f, Time.timeScale, 2);
		Assert.True(meter.value < full - 0.03f);
		h.Run("click Zoom");
		h.Wait(1);
		Assert.Equal(1, Time.timeScale);
		float low = meter.value;
		h.Wait(3);
		Assert.True(meter.value > low + 0.03f);
		h.Run("click Zoom");
		h.Wait(1);
		// Kept zoomed, the meter runs empty and forces the fov back to 20 with normal time.
		See.Until(h, s => See.Fov(s) == 20, 15);
		Assert.Equal(1, Time.timeScale);
		Assert.True(meter.value < 0.05f);
	}

	[Fact]
	public void Job21_JerryCanFireGooAndAlarm()
	{
		Host h = Play.Wave(2);
		// A centre shot on level 3 sets off fire that kills the Jerry zombie and adds over 100
		// points; the fire dies within 16 s.
		h.Run(Play.Centre);
		h.Wait(0.5f);
		string s = See.Show(h);
		Assert.True(See.Dist(s, "Fire(Clone)") > 0);
		Assert.True(See.Dist(s, "JerryZombieRagdoll") > 0);
		h.Wait(4);
		Assert.True(int.Parse(See.Text(See.Show(h), "Score")) > 100);
		See.Until(h, x => See.Dist(x, "Fire(Clone)") < 0, 16);

		h = Play.Wave(0);
		s = See.Show(h);
		Assert.True(See.Dist(s, "GooPile") > 0);
		float d0 = See.Dist(s, "Zombie");
		h.Wait(1);
		// Precision 0 rounds both values to integers. The zombie covers 2 m in 1 s but only 2 m in
		// 2 s once under 32 m, so it moves at half speed there. The goo pile goes within 40 s.
		Assert.Equal(2, d0 - See.Dist(See.Show(h), "Zombie"), 0);
		See.Until(h, x => See.Dist(x, "Zombie") < 32, 10);
		d0 = See.Dist(See.Show(h), "Zombie");
		h.Wait(2);
		Assert.Equal(2, d0 - See.Dist(See.Show(h), "Zombie"), 0);
		See.Until(h, x => See.Dist(x, "GooPile") < 0, 40);

		h = Play.Wave(5);
		// On level 6 the warning is hidden at first and appears with the alarm sound within 20 s.
		Assert.Null(See.Text(See.Show(h), "AlarmWarning"));
		See.Until(h, x => See.Text(x, "AlarmWarning") == "zombies near the babe!", 20);
		Assert.True(See.Get<AudioSource>("AlarmZone").isPlaying);
	}

	[Fact]
	public void Job22_MusicThemesHordeFadeAndBabeVoice()
	{
		Host h = Play.Wave(0);
		AudioSource music = See.Get<AudioSource>("Music"), horde = See.Get<AudioSource>("Horde");
		AudioSource babe = See.Get<AudioSource>("Babe0(Clone)");
		Assert.Equal("start_theme", music.clip.name);
		// The `hears` list names the source and clip of what is playing.
		Assert.Contains("Music start_theme", See.Heard(See.Show(h)));
		Assert.True(music.isPlaying && horde.isPlaying && horde.volume == 1);
		h.Run(Play.Centre);
		h.Wait(0.8f);
		// A shot brings a cheer clip within 0.8 s, then a fail clip 3 s later; the buildup theme
		// starts within 50 s.
		Assert.StartsWith("babe_Cheer", babe.clip.name);
		h.Wait(3);
		Assert.StartsWith("babe_Fail", babe.clip.name);
		See.Until(h, s => music.clip.name == "buildup_theme", 50);
		Win(h);
		// After the win the horde is faded to 0 and the end theme plays.
		Assert.Equal(0, horde.volume, 3);
		See.Until(h, s => music.clip.name == "end_theme" && music.isPlaying, 32);

		h = Play.Start(Scenes.Intro);
		h.Wait(1.2f);
		// In the intro the babe screams by 1.2 s and has switched to her running voice by 5.7 s.
		Assert.Equal("babe_panic_scream", See.Get<AudioSource>("Babe").clip.name);
		h.Wait(4.5f);
		Assert.StartsWith("babe_run_voice", See.Get<AudioSource>("Babe").clip.name);
	}

	[Fact]
	public void Job23_ViewerCyclesAnimationsWindmillSpinsFrameRate60()
	{
		Host h = Play.Start(Scenes.Viewer);
		h.Frames(2);
		Assert.Contains("label: Social_Angry_01", See.Show(h));
		h.Run("click >");
		Assert.Contains("label: Social_Angry_02", See.Show(h));
		// Two steps back from the second entry pass the first and wrap to Social_Sorrow_03, and
		// all three characters play it.
		h.Run("click <");
		h.Run("click <");
		Assert.Contains("label: Social_Sorrow_03", See.Show(h));
		Assert.All(new[] { "Character1", "Character2", "Character3" }, c => Assert.Equal("Social_Sorrow_03", See.Get<Animator>(c).currentState));

		h = Play.Wave(0);
		Assert.Equal(60, Application.targetFrameRate);
		Transform mill = GameObject.Find("Windmill").transform;
		float z = mill.eulerAngles.z;
		h.Wait(1);
		// Angle folds the wrap at 360, so the windmill must turn 48 to 53 degrees in one second.
		Assert.InRange(See.Angle(mill.eulerAngles.z - z), 48, 53);

		// The walking zombie's legacy animation at its speed, its steps starting and stopping the dust.
		Transform model = GameObject.Find("Zombie").transform.Find("Model");
		Animation legacy = model.GetComponent<Animation>();
		ParticleSystem dust = model.Find("FootDust").GetComponent<ParticleSystem>();
		Assert.True(legacy.isPlaying);
		Assert.Equal(2, legacy["shamble"].speed);
		bool played = false, stopped = false;
		// Over 30 frames the dust must start and later stop, which the shamble played at speed 2
		// drives.
		for (int i = 0; i < 30; i++)
		{
			h.Frames(1);
			played |= dust.isPlaying;
			stopped |= played && !dust.isPlaying;
		}
		Assert.True(played && stopped);

		// With true the rect comes back unchanged. With false at width 1920 against 960, x, width
		// and height double (96→192, 192→384, 128→256) while y stays 64. Width is set back to 960
		// before the assertion so a failure cannot leave it at 1920.
		Assert.Equal(new Rect(96, 64, 192, 128), GUI_Helper.CalculateOffset(new Rect(96, 64, 192, 128), true));
		Screen.width = 1920;
		Rect wide = GUI_Helper.CalculateOffset(new Rect(96, 64, 192, 128), false);
		Screen.width = 960;
		Assert.Equal(new Rect(192, 64, 384, 256), wide);
	}
}
