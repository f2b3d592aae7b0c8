// One test per job of SCOPE.md (jobs 1-11 and the purchase/restore test here, 12-23 in
// JobsLevel.cs), played through the host's scenes and read from `show` and PlayerPrefs.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Reads what `show` prints.
public static class See
{
	/// <summary>
	/// Every reader below parses one `show` text, so a test can read once and query several labels
	/// and lists from the same moment without frames advancing in between.
	/// </summary>
	public static string Show(Host h) { return h.Run("show"); }

	/// <summary>
	/// Reads the active scene's build index straight from SceneManager rather than from `show`;
	/// tests compare it with the Scenes constants.
	/// </summary>
	public static int Scene(Host h) { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }

	// The text of a visible label, or null.
	public static string Text(string show, string name)
	{
		// Multiline makes ^ and $ match at each line, and the escaped name matches literally. `.*`
		// stops before \n but keeps a trailing \r from CRLF output, so TrimEnd removes it. A
		// missing line gives null, which tests use to mean the label is hidden.
		Match m = Regex.Match(show, "^text " + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value.TrimEnd('\r') : null;
	}

	public static string[] Buttons(string show) { return List(show, "buttons"); }
	public static string[] Pictures(string show) { return List(show, "pictures"); }
	public static string[] Heard(string show) { return List(show, "hears"); }

	static string[] List(string show, string key)
	{
		// Takes the first line that starts with the key. With no such line, the failed group's
		// Value is an empty string, so the result is an empty array rather than null. For example
		// "buttons: Yes, No" gives ["Yes", "No"] and "buttons:" gives [].
		Match m = Regex.Match(show, "^" + key + ": ?(.*)$", RegexOptions.Multiline);
		return m.Groups[1].Value.TrimEnd('\r').Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
	}

	// Distance of a thing the camera sees, or -1.
	public static float Dist(string show, string name)
	{
		// Skips the two signed integer screen coordinates and captures the unsigned distance. For
		// example "sees Zombie at 480 320, 38.5 m" gives 38.5. Tests read > 0 as seen and -1 as
		// not seen.
		Match m = Regex.Match(show, "^sees " + Regex.Escape(name) + " at -?\\d+ -?\\d+, ([\\d.]+) m", RegexOptions.Multiline);
		return m.Success ? F(m.Groups[1].Value) : -1;
	}

	// Screen x of a thing the camera sees, or -1.
	public static float X(string show, string name)
	{
		// Captures the first, signed integer after "at", which is the screen x that Dist skips.
		Match m = Regex.Match(show, "^sees " + Regex.Escape(name) + " at (-?\\d+) ", RegexOptions.Multiline);
		return m.Success ? F(m.Groups[1].Value) : -1;
	}

	// Camera pitch and yaw in -180..180.
	public static Vector2 Look(string show)
	{
		// Only the first two numbers of the "looking" tuple are used, and each is folded by Angle.
		// With no match the empty group makes float.Parse throw.
		Match m = Regex.Match(show, "looking \\((-?[\\d.]+), (-?[\\d.]+), ");
		return new Vector2(Angle(F(m.Groups[1].Value)), Angle(F(m.Groups[2].Value)));
	}

	/// <summary>
	/// Adding 540 keeps the operand positive for inputs above -540, because C# % keeps the sign.
	/// For example 350 gives (350 + 540) % 360 - 180 = -10, and -190 gives (-190 + 540) % 360 - 180
	/// = 170; results lie in [-180, 180).
	/// </summary>
	public static float Angle(float a) { return (a % 360 + 540) % 360 - 180; }

	/// <summary>
	/// Unanchored, so it takes the first "camera fov" match anywhere in the text.
	/// </summary>
	public static float Fov(string show) { return F(Regex.Match(show, "camera fov ([\\d.]+)").Groups[1].Value); }

	/// <summary>
	/// InvariantCulture makes "." parse as the decimal point whatever the machine's culture is.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs frames until `show` meets the condition, looking every 0.1 s; returns the seconds
	// taken (fails past max).
	public static float Until(Host h, Func<string, bool> done, float max)
	{
		// The condition is checked before frames advance, so one that already holds returns 0.
		// Time advances in steps of three frames, and the returned seconds are the frames run
		// times Host.FrameTime. The predicate runs once per check, which Guard relies on to fire.
		// Past max, the exception carries the last `show` text.
		for (int i = 0; i * Host.FrameTime <= max; i += 3)
		{
			if (done(Show(h))) return i * Host.FrameTime;
			h.Frames(3);
		}
		throw new Xunit.Sdk.XunitException("not reached in " + max + " s:\n" + Show(h));
	}

	// Waits for the zombie to show on the centre line and shoots it in the head.
	public static void Headshot(Host h, string zombie = "Zombie")
	{
		// Up to 10 s for the zombie to be seen beyond 30 m, then a Play.Centre shot and half a
		// second for it to land. This counts on the aim already being at head height; Job14 swipes
		// back before calling it.
		Until(h, s => Dist(s, zombie) > 30, 10);
		h.Run(Play.Centre);
		h.Wait(0.5f);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so an absent or inactive name makes this throw
	/// a NullReferenceException.
	/// </summary>
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

public class Jobs
{
	/// <summary>
	/// Always appends tutorial_done = 1 to the given prefs, then runs two frames before the caller
	/// reads `show`.
	/// </summary>
	static Host Menu(params (string, int)[] saved)
	{
		Host h = Play.Start(Scenes.MainMenu, saved.Concat(new[] { ("tutorial_done", 1) }).ToArray());
		h.Frames(2);
		return h;
	}

	[Fact]
	public void Job01_BootLoadsIntroFirstThenMainMenu()
	{
		// Without tutorial_done the loader goes to Intro after 1.2 s and writes weapon 4 and
		// outfit 1 as the equipped defaults.
		Host h = Play.Start(Scenes.Loader);
		Assert.Equal("loading", See.Text(See.Show(h), "LoadingText"));
		h.Wait(1.2f);
		Assert.Equal(Scenes.Intro, See.Scene(h));
		Assert.Equal(4, PlayerPrefs.GetInt("equiped_weapon_id"));
		Assert.Equal(1, PlayerPrefs.GetInt("equiped_outfit_id"));

		// With tutorial_done saved it goes to MainMenu instead, and HasKey shows that no default
		// weapon was written on this path.
		h = Play.Start(Scenes.Loader, ("tutorial_done", 1));
		h.Wait(1.2f);
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
		Assert.False(PlayerPrefs.HasKey("equiped_weapon_id"));
	}

	[Fact]
	public void Job02_IntroBreaksFencesRunsAndLoadsTutorial()
	{
		Host h = Play.Start(Scenes.Intro);
		// The start distance is kept so the check after the fences break can prove this zombie has
		// not moved by 4.5 s.
		float start = See.Dist(See.Show(h), "CutsceneZombie2");
		h.Wait(2);
		Assert.StartsWith("fence_hit", See.Get<Animation>("CutsceneFence1").clip.name);
		Assert.Equal("panic", See.Get<Animator>("CutsceneBabe").currentState);
		h.Wait(2.5f);
		Assert.All(new[] { "CutsceneFence1", "CutsceneFence2", "CutsceneFence3" }, f => Assert.Equal("fence_break", See.Get<Animation>(f).clip.name));
		Assert.Equal(start, See.Dist(See.Show(h), "CutsceneZombie2"));
		h.Wait(4.5f);
		Assert.Equal("run", See.Get<Animator>("CutsceneBabe").currentState);
		// By 8.5 s the babe has switched to running and the zombie has closed to under 9.9 m; the
		// scene changes only 1.2 s later, at 9.7 s.
		Assert.InRange(See.Dist(See.Show(h), "CutsceneZombie2"), 0, 9.9f);
		Assert.Equal(Scenes.Intro, See.Scene(h));
		h.Wait(1.2f);
		Assert.Equal(Scenes.Tutorial, See.Scene(h));
	}

	[Fact]
	public void Job03_TutorialEndsWithLoadMenuButtonAfterDelay()
	{
		Host h = Play.Start(Scenes.Tutorial);
		h.Frames(2);
		Assert.NotNull(See.Text(See.Show(h), "InstructionText"));
		// Three seconds after starting, the instruction is gone and the zombie stands 35 to 40 m
		// away.
		h.Run("click StartTutorial");
		h.Wait(3);
		string s = See.Show(h);
		Assert.Null(See.Text(s, "InstructionText"));
		Assert.InRange(See.Dist(s, "Zombie"), 35, 40);
		// The seconds are counted from this point, after the 3 s wait, so the end text must appear
		// 25 to 32 s later. The finish button shows only about a second after that.
		Assert.InRange(See.Until(h, x => See.Text(x, "TutorialEndText") != null, 40), 25, 32);
		Assert.DoesNotContain("TutorialDone", See.Buttons(See.Show(h)));
		h.Wait(1.1f);
		Assert.Contains("TutorialDone", See.Buttons(See.Show(h)));
		h.Run("click TutorialDone");
		Assert.Equal(Scenes.Loader, See.Scene(h));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_done"));
		// The -1 default tells a stored 0 apart from a missing key; tutorial completion saves
		// weapon 0 as equipped and owned and outfit 0 as equipped.
		Assert.Equal(0, PlayerPrefs.GetInt("equiped_weapon_id", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked_weapon_id0"));
		Assert.Equal(0, PlayerPrefs.GetInt("equiped_outfit_id", -1));
	}

	[Fact]
	public void Job04_MainMenuPanelsMoreGamesAndQuitDialog()
	{
		Host h = Menu();
		h.Run("click MoreGames");
		string s = See.Show(h);
		Assert.Null(See.Text(s, "MenuTitle"));
		// The order is checked as well, since Equal compares arrays element by element.
		Assert.Equal(new[] { "MoreGamesBack", "AppStore" }, See.Buttons(s));
		// The host's output for the click is expected to hold an OpenURL line.
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=example", h.Run("click AppStore"));
		h.Run("click MoreGamesBack");
		s = See.Show(h);
		Assert.Null(See.Text(s, "MoreGamesTitle"));
		Assert.Contains("ShopButton", See.Buttons(s));
		h.Run("click ShopButton");
		Assert.Null(See.Text(See.Show(h), "MenuTitle"));
		h.Run("click ShopBack");
		Assert.NotNull(See.Text(See.Show(h), "MenuTitle"));
		// Escape opens the quit question, a second Escape closes it, and QuitCancel closes it too.
		// Only QuitYes sets Quit.
		h.Run("key Escape");
		Assert.Equal("quit the game?", See.Text(See.Show(h), "QuitQuestion"));
		h.Run("key Escape");
		Assert.Null(See.Text(See.Show(h), "QuitQuestion"));
		h.Run("key Escape");
		h.Run("click QuitCancel");
		Assert.Null(See.Text(See.Show(h), "QuitQuestion"));
		h.Run("key Escape");
		Assert.False(h.Quit);
		h.Run("click QuitYes");
		Assert.True(h.Quit);
	}

	[Fact]
	public void Job05_MenuSettingsToggleSaveAndMute()
	{
		// Music is saved off while the sound key is absent, so sound starts on.
		Host h = Menu(("settings_music", 0));
		string s = See.Show(h);
		Assert.Equal("music off", See.Text(s, "MusicOff"));
		Assert.Equal("sound on", See.Text(s, "SoundOn"));
		Assert.True(See.Get<AudioSource>("Music").mute);
		h.Run("click MusicButton");
		h.Run("click SoundButton");
		s = See.Show(h);
		Assert.Equal("music on", See.Text(s, "MusicOn"));
		Assert.Null(See.Text(s, "MusicOff"));
		Assert.Equal("sound off", See.Text(s, "SoundOff"));
		Assert.Null(See.Text(s, "SoundOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("settings_music"));
		// The default of 1 proves that a 0 was actually written.
		Assert.Equal(0, PlayerPrefs.GetInt("settings_sound", 1));
		Assert.False(See.Get<AudioSource>("Music").mute);
		Assert.True(See.Get<AudioSource>("ClickSound").mute);
		Assert.True(See.Get<AudioSource>("BabeAudio").mute);
	}

	[Fact]
	public void Job06_LevelButtonsFollowSavedStars()
	{
		// Level A is saved with 2 stars, yet B still shows as bought with a lock. Clicking B
		// starts a purchase instead of loading a scene.
		Host h = Menu(("level_3_event_0_stars_", 2));
		string s = See.Show(h);
		Assert.Equal("2 earned", See.Text(s, "PlayLevelAStars"));
		Assert.Equal("play", See.Text(s, "PlayLevelALabel"));
		Assert.Equal("1 to unlock", See.Text(s, "PlayLevelBStars"));
		Assert.Equal("buy", See.Text(s, "PlayLevelBLabel"));
		Assert.Contains("PlayLevelBLock", See.Pictures(s));
		h.Run("click PlayLevelB");
		Assert.Equal("purchase in progress", See.Text(See.Show(h), "PurchaseProgressText"));
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
		// The 1.1 s wait lets the purchase overlay clear, as in Job09, before A can be clicked.
		h.Wait(1.1f);
		h.Run("click PlayLevelA");
		Assert.Equal(Scenes.LoadScreenA, See.Scene(h));

		// With a star saved for event 1, B shows as playable with no lock, and loading the menu
		// writes unlocked_level_id4.
		h = Menu(("level_3_event_0_stars_", 2), ("level_3_event_1_stars_", 1));
		s = See.Show(h);
		Assert.Equal("0 earned", See.Text(s, "PlayLevelBStars"));
		Assert.Equal("play", See.Text(s, "PlayLevelBLabel"));
		Assert.DoesNotContain("PlayLevelBLock", See.Pictures(s));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked_level_id4"));
		h.Run("click PlayLevelB");
		Assert.Equal(Scenes.LoadScreenB, See.Scene(h));
	}

	[Fact]
	public void Job07_ShopPreviewsEquipsAndBuysWeapons()
	{
		Host h = Menu(("equiped_weapon_id", 0), ("unlocked_weapon_id0", 1), ("unlocked_weapon_id2", 1));
		h.Run("click ShopButton");
		string s = See.Show(h);
		Assert.Contains("WeaponPictureM40", See.Pictures(s));
		Assert.Equal("equipped", See.Text(s, "EquipM40Label"));
		h.Run("click WeaponL96");
		s = See.Show(h);
		// Previewing replaces the picture, so the list holds exactly one weapon picture.
		Assert.Equal(new[] { "WeaponPictureL96" }, See.Pictures(s));
		Assert.Equal("equip", See.Text(s, "EquipL96Label"));
		h.Run("click EquipL96");
		s = See.Show(h);
		Assert.Equal("equipped", See.Text(s, "EquipL96Label"));
		// Once equipped, the equip button is gone; the chosen weapon's label turns magenta and the
		// others turn white.
		Assert.DoesNotContain("EquipL96", See.Buttons(s));
		Assert.Equal(2, PlayerPrefs.GetInt("equiped_weapon_id"));
		Assert.Equal(Color.magenta, See.Get<Text>("WeaponL96Label").color);
		Assert.Equal(Color.white, See.Get<Text>("WeaponM40Label").color);
		h.Run("click WeaponM82");
		s = See.Show(h);
		// A weapon that is not owned offers Buy and no Equip.
		Assert.Contains("BuyM82", See.Buttons(s));
		Assert.DoesNotContain("EquipM82", See.Buttons(s));
		h.Run("click BuyM82");
		Assert.Equal("purchase in progress", See.Text(See.Show(h), "PurchaseProgressText"));
	}

	[Fact]
	public void Job08_ShopOutfitsPreviewEquipAndHide()
	{
		Host h = Menu(("unlocked_outfit_id1", 1));
		// Outfit models are hidden in the menu and appear only inside the shop.
		Assert.Equal(-1, See.Dist(See.Show(h), "BabeOutfit0"));
		h.Run("click ShopButton");
		string s = See.Show(h);
		Assert.True(See.Dist(s, "BabeOutfit0") > 0);
		Assert.Equal(-1, See.Dist(s, "BabeOutfit1"));
		h.Run("click Outfit1");
		s = See.Show(h);
		Assert.True(See.Dist(s, "BabeOutfit1") > 0);
		Assert.Equal(-1, See.Dist(s, "BabeOutfit0"));
		// The preview may play any of the four listed states.
		Assert.Contains(See.Get<Animator>("BabeOutfit1").currentState, new[] { "airkiss", "clap", "startled", "thumbsup" });
		Assert.Equal("equip", See.Text(s, "EquipOutfit1Label"));
		h.Run("click EquipOutfit1");
		Assert.Equal("equipped", See.Text(See.Show(h), "EquipOutfit1Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("equiped_outfit_id"));
		h.Run("click ShopBack");
		s = See.Show(h);
		// Leaving the shop hides every outfit model again.
		Assert.Equal(-1, See.Dist(s, "BabeOutfit0"));
		Assert.Equal(-1, See.Dist(s, "BabeOutfit1"));
	}

	[Fact]
	public void Job09_BuyingAnOutfitEndsUnpaid()
	{
		Host h = Menu();
		h.Run("click ShopButton");
		h.Run("click Outfit1");
		h.Run("click BuyOutfit1");
		string s = See.Show(h);
		Assert.Equal("purchase in progress", See.Text(s, "PurchaseProgressText"));
		// While the purchase runs every button is hidden; after 1.1 s they return and the outfit
		// stays locked.
		Assert.Empty(See.Buttons(s));
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.Null(See.Text(s, "PurchaseProgressText"));
		Assert.Contains("BuyOutfit1", See.Buttons(s));
		Assert.Contains("ShopBack", See.Buttons(s));
		Assert.Equal(0, PlayerPrefs.GetInt("unlocked_outfit_id1"));
	}

	[Fact]
	public void PurchaseAndRestoreEndUnpaid()
	{
		Host h = Menu();
		// The menu buttons are recorded before the purchase so they can be compared afterwards for
		// the same buttons in the same order.
		string[] menu = See.Buttons(See.Show(h));
		h.Run("click PlayLevelB");
		string s = See.Show(h);
		Assert.Equal("purchase in progress", See.Text(s, "PurchaseProgressText"));
		Assert.Empty(See.Buttons(s));
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.Null(See.Text(s, "PurchaseProgressText"));
		Assert.Equal(menu, See.Buttons(s));
		Assert.Equal("buy", See.Text(s, "PlayLevelBLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlocked_level_id4"));

		h.Run("click ShopButton");
		string[] shop = See.Buttons(See.Show(h));
		h.Run("click Restore");
		s = See.Show(h);
		Assert.Equal("restoring purchases", See.Text(s, "RestoreProgressText"));
		Assert.Empty(See.Buttons(s));
		h.Wait(1.1f);
		s = See.Show(h);
		Assert.Null(See.Text(s, "RestoreProgressText"));
		// After the restore, every button shown must be among those the shop showed before it.
		Assert.Subset(See.Buttons(s).ToHashSet(), shop.ToHashSet());
		// Missing keys read as 0, so a sum of 0 means none of the three unlocks was saved.
		Assert.Equal(0, PlayerPrefs.GetInt("unlocked_outfit_id1") + PlayerPrefs.GetInt("unlocked_weapon_id4") + PlayerPrefs.GetInt("unlocked_level_id4"));
	}

	[Fact]
	public void Job10_LoadScreenShowsWeaponThenTapToPlay()
	{
		Host h = Menu(("equiped_weapon_id", 3));
		h.Run("click PlayLevelA");
		string s = See.Show(h);
		Assert.Equal(Scenes.LoadScreenA, See.Scene(h));
		// Weapon id 3 appears on the load screen as Bise, with exactly one weapon sprite and one
		// babe sprite.
		Assert.Equal("Bise", See.Text(s, "WeaponName"));
		Assert.Equal(new[] { "WeaponSpriteBise" }, See.Pictures(s).Where(p => p.StartsWith("WeaponSprite")));
		Assert.Single(See.Pictures(s), p => p.StartsWith("BabeSprite"));
		Assert.Null(See.Text(s, "TapToPlay"));
		// After 3.5 s the level scene is loaded and waits for a tap. A centre tap clears the
		// overlay and shows the wave buttons.
		h.Wait(3.5f);
		s = See.Show(h);
		Assert.Equal(Scenes.LevelA, See.Scene(h));
		Assert.Equal("tap to play", See.Text(s, "TapToPlay"));
		Assert.Null(See.Text(s, "LoadingText"));
		h.Run(Play.Centre);
		s = See.Show(h);
		Assert.Null(See.Text(s, "TapToPlay"));
		Assert.DoesNotContain("LoadScreenBackground", See.Pictures(s));
		Assert.Contains("Wave1", See.Buttons(s));
	}

	[Fact]
	public void Job11_LevelSelectShowsSavedWavesAndStartsOne()
	{
		// With last unlocked event id 2, waves 1 to 3 are open, and the saved stars and medals
		// show on waves 1 and 2.
		Host h = Play.Start(Scenes.LevelA, ("tutorial_done", 1), ("3_last_unlocked_event_id", 2), ("level_3_event_0_stars_", 3), ("level_3_event_1_stars_", 1), ("level_3_event_0_accuracy_medal", 1), ("level_3_event_1_efficiency_medal", 1));
		h.Frames(2);
		string s = See.Show(h);
		Assert.Equal("*** 3 stars", See.Text(s, "Wave1Stars"));
		Assert.Equal("* 1 star", See.Text(s, "Wave2Stars"));
		Assert.Equal("open", See.Text(s, "Wave3Open"));
		Assert.Equal("locked", See.Text(s, "Wave4Locked"));
		Assert.Equal(new[] { "Wave1AccuracyMedal", "Wave2EfficiencyMedal" }, See.Pictures(s).Where(p => p.Contains("Medal")));
		// Wave 4 has no button, so the click on it does nothing and the level name comes from
		// Wave3.
		Assert.Equal(new[] { "LevelSelectMainMenu", "Wave1", "Wave2", "Wave3" }, See.Buttons(s).Where(b => b.StartsWith("Wave") || b.StartsWith("Level")));
		h.Run("click Wave4");
		h.Run("click Wave3");
		Assert.Equal("level 3", See.Text(See.Show(h), "LevelName"));
		// 2.6 s in, the Jerry zombie is seen beyond 35 m. Pause and then level select return to
		// the wave list.
		h.Wait(2.6f);
		Assert.True(See.Dist(See.Show(h), "JerryZombie") > 35);
		h.Run("click Pause");
		h.Run("click PauseLevelSelect");
		Assert.Contains("Wave3", See.Buttons(See.Show(h)));
		h.Run("click LevelSelectMainMenu");
		Assert.Equal(Scenes.MainMenu, See.Scene(h));
	}
}
