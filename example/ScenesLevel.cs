// Scenes 3 and 5 (a level) and 7 (the tutorial on the same map). The player shoots from a
// platform at (0, 1.7, 0) looking down +z; zombies come from 40 m away to a fence at 10 m, or
// run at the babe who hides behind it. The centre spawner's zombies walk on the camera's line.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Static, so the ground's and fence's colliders and the weapon prefabs' hit-particle entries
	/// all hold these same two instances.
	/// </summary>
	static readonly PhysicMaterial Concrete = new PhysicMaterial { name = "Concrete" };
	static readonly PhysicMaterial Wood = new PhysicMaterial { name = "Wood" };
	/// <summary>
	/// Bit masks from Kit's layer numbers: Default 0 gives 1, Enemy 8 gives 256, EnemyHead 9 gives
	/// 512 and Ragdoll 10 gives 1024. EnemyMask | HeadMask is 768.
	/// </summary>
	const int EnemyMask = 1 << Kit.Enemy, HeadMask = 1 << Kit.EnemyHead, ObstacleMask = 1 << Kit.Default, RagdollMask = 1 << Kit.Ragdoll;

	/// <summary>
	/// Builds scenes 3 and 5 with tutorial false and scene 7 with true. The tutorial flag changes
	/// the timer length, the touch control component and the extra Tutorial_Level_Manager with its
	/// panels.
	/// </summary>
	static void BuildLevel(bool tutorial)
	{
		// Managers first: Level_Manager's Awake spawns the babe.
		GameObject managers = Kit.Obj("Managers");
		Level_Manager level = Kit.Add<Level_Manager>(managers);
		Kit.Add<Player_Manager>(managers);
		Kit.Add<Enemy_Manager>(managers);
		Level_Timer timer = Kit.Add<Level_Timer>(managers);
		Kit.Add<CinematicFrameRate>(managers);
		// Matches the starting timer text set further down: "0:30" for 30 s, "1:00" for 60 s.
		timer.levelTime = tutorial ? 30f : 60f;
		level.isTutorial = tutorial;

		// Map.
		GameObject ground = Kit.Obj("Ground");
		// A 100 × 1 × 100 box centred at y −0.5, z 30, so its top is at y 0 and it spans x −50..50
		// and z −20..80, covering both the platform and the spawners at z 40.
		Kit.Box(ground, new Vector3(0, -0.5f, 30), new Vector3(100, 1, 100)).sharedMaterial = Concrete;
		GameObject windmill = Kit.Obj("Windmill", null, -20, 0, 45);
		Kit.Model(windmill, 2, 8, 2);
		// The windmill spins about its local z axis.
		Kit.Add<RoatateMe_Euler>(windmill).rotationDirection = new Vector3(0, 0, 1);

		// Fence with its attack positions, facing the zombies.
		GameObject fenceGo = Kit.Obj("Fence", null, 0, 0, 10);
		Kit.Model(fenceGo, 8, 1, 0.3f);
		// Centred at half height, so the collider spans y 0..1 and x −4..4 at z 10, matching the
		// model's size.
		Kit.Box(fenceGo, new Vector3(0, 0.5f, 0), new Vector3(8, 1, 0.3f)).sharedMaterial = Wood;
		Level_Fence fence = Kit.Add<Level_Fence>(fenceGo);
		fence.fenceAnimator = Kit.Add<Animation>(fenceGo);
		fence.fenceAnimator.playAutomatically = false;
		fence.hitClips = new[] { Kit.Clip("fence_hit_0", 0.5f), Kit.Clip("fence_hit_1", 0.5f) };
		fence.killClip = Kit.Clip("fence_kill", 1f);
		// Each clip is added under its own name, so the fence can play any of them by clip name.
		foreach (AnimationClip c in fence.hitClips) fence.fenceAnimator.AddClip(c, c.name);
		fence.fenceAnimator.AddClip(fence.killClip, fence.killClip.name);
		fence.fenceAudio = Sfx(fenceGo);
		fence.hitAudioClips = Kit.Sounds("fence_hit", 2, 0.4f);
		fence.killAudioClip = Kit.Sound("fence_break", 1f);
		fence.offMeshLinks = new[] { Kit.Add<OffMeshLink>(Kit.Obj("FenceLink", fenceGo.transform)) };
		fence.attackPositions = new Level_Fence_AttackPosition[3];
		for (int i = 0; i < 3; i++)
		{
			// Local x is 0, −2.5 and 2.5 with z +1, giving world z 11 on the zombies' side of the
			// fence. A 180° turn faces each spot back toward the fence.
			GameObject p = Kit.Obj("AttackPos" + i, fenceGo.transform, i == 0 ? 0 : i == 1 ? -2.5f : 2.5f, 0, 1);
			p.transform.localRotation = Quaternion.Euler(0, 180, 0);
			fence.attackPositions[i] = Kit.Add<Level_Fence_AttackPosition>(p);
		}
		level.fences = new[] { fence };

		// Spawners.
		Enemy_Spawner center = Spawner("SpawnCenter", 0, 40, Enemy_Spawner.MoveTargetType.Fence, fenceGo.transform);
		Enemy_Spawner left = Spawner("SpawnLeft", -6, 40, Enemy_Spawner.MoveTargetType.Fence, fenceGo.transform);
		Enemy_Spawner babeLeft = Spawner("SpawnBabeLeft", -15, 30, Enemy_Spawner.MoveTargetType.Babe, null);
		Enemy_Spawner babeRight = Spawner("SpawnBabeRight", 15, 30, Enemy_Spawner.MoveTargetType.Babe, null);

		// Zones: target, alarm, score and goo.
		GameObject target = Zone("TargetZone", new Vector3(0, 1, 4), new Vector3(40, 2, 8));
		Kit.Add<Level_EnemyTargetTrigger>(target);
		GameObject alarmGo = Zone("AlarmZone", new Vector3(0, 1, 5), new Vector3(12, 2, 6));
		Level_ZombieAlarmTrigger alarm = Kit.Add<Level_ZombieAlarmTrigger>(alarmGo);
		Sfx(alarmGo, Kit.Sound("alarm", 2f), true);
		// A 2 m thick band at z 29..31, which zombies from z 40 cross soon after spawning.
		GameObject scoreZone = Zone("ScoreZone", new Vector3(0, 1, 30), new Vector3(40, 2, 2));
		Kit.Add<Level_ScoreController>(scoreZone);
		Kit.Add<Player_ScoreController>(scoreZone);
		GameObject goo = Kit.Obj("GooPile", null, 0, 0, 33);
		// On the Zone layer, so the layer rules set in Kit.DefineLayers let heads and ragdolls
		// pass through it without counting.
		goo.layer = Kit.Zone;
		Kit.Model(goo, 4, 0.1f, 4);
		Kit.Sphere(goo, Vector3.zero, 2f, true);
		Level_SlowingGooPile gooPile = Kit.Add<Level_SlowingGooPile>(goo);
		// The goo reacts only to the Enemy layer (256).
		gooPile.enemyLayers = EnemyMask;
		gooPile.lifeTime = 40f;
		iTweenEvent gooOff = Kit.Add<iTweenEvent>(goo);
		gooOff.tweenName = "off";
		gooOff.time = 1f;

		// HUD, menus and the player's rig.
		GameObject canvas = Kit.Panel("Canvas");
		GameObject hud = Kit.Panel("HUD", canvas.transform);
		GUI_Ingame ingame = Kit.Add<GUI_Ingame>(Kit.Obj("InGameGUI"));
		GameObject fade = Kit.Obj("FadePlane");
		Kit.Add<GUI_FadePlane>(fade).fadePlane = Kit.Picture("Fade", fade.transform).gameObject;

		// Stands on the platform at eye height 1.7 m. The MainCamera tag makes it Camera.main,
		// which the host's show command reads.
		GameObject rig = Kit.Obj("AimCamera", null, 0, 1.7f, 0);
		rig.tag = "MainCamera";
		Camera cam = Kit.Add<Camera>(rig);
		cam.fieldOfView = 20;
		Player_Camera playerCamera = Kit.Add<Player_Camera>(rig);
		playerCamera.aimCamera = cam;
		playerCamera.defaultFOV = 20;
		playerCamera.minZoomFOV = 5;
		Player_Targeting targeting = Kit.Add<Player_Targeting>(rig);
		Kit.Add<Player_Recoil>(rig);
		Player_BulletTime bulletTime = Kit.Add<Player_BulletTime>(rig);
		level.targeting = targeting;

		Text score = Kit.Label("Score", hud.transform, "0");
		HUD_ScoreText scoreText = Kit.Add<HUD_ScoreText>(score.gameObject);
		scoreText.scoreText = score;
		scoreText.arrowTransform = Kit.Picture("ScoreArrow", score.transform).transform;
		HUD_StarsProgress stars = Kit.Add<HUD_StarsProgress>(Kit.Obj("StarsProgress", hud.transform));
		stars.progressBar = Kit.Picture("StarsBar", stars.transform);
		// A tall, thin bar of 20 × 200.
		stars.progressBar.rectTransform.sizeDelta = new Vector2(20, 200);
		Text timerText = Kit.Label("Timer", hud.transform, tutorial ? "0:30" : "1:00");
		HUD_Timer hudTimer = Kit.Add<HUD_Timer>(timerText.gameObject);
		hudTimer.timer = timerText;
		hudTimer.soundSource = Sfx(Kit.Obj("TimerBeep", hud.transform), Kit.Sound("beep", 1f));
		hudTimer.scaleColorAnimator = Kit.Tween(timerText.gameObject, "timer_pulse", 1f);
		timer.timerGUI = hudTimer;
		HUD_BulletTime bulletHud = Kit.Add<HUD_BulletTime>(Kit.Obj("BulletTime", hud.transform));
		bulletHud.progress = Kit.Add<Slider>(Kit.Panel("BulletTimeSlider", bulletHud.transform));
		bulletTime.hudIcon = bulletHud;
		HUD_Scope scope = Kit.Add<HUD_Scope>(Kit.Obj("ScopeHUD", canvas.transform));
		scope.scopeImage = Kit.Picture("Scope", scope.transform);
		scope.ingameGUI = ingame;
		HUD_HeadshotHitmarker hitmarkerHud = Kit.Add<HUD_HeadshotHitmarker>(Kit.Obj("HitmarkerHUD", canvas.transform));
		hitmarkerHud.hitmarker = Kit.Picture("Hitmarker", hitmarkerHud.transform).gameObject;
		iTweenEvent hitTween = Kit.Add<iTweenEvent>(hitmarkerHud.hitmarker);
		hitTween.tweenName = "hitmarker";
		hitTween.playAutomatically = true;
		hitTween.time = 0.5f;
		hitTween.oncomplete = "OnTweenEnded";
		hitTween.oncompletetarget = hitmarkerHud.gameObject;
		Text levelName = Kit.Label("LevelName", canvas.transform);
		HUD_LevelName levelNameHud = Kit.Add<HUD_LevelName>(levelName.gameObject);
		levelNameHud.label = levelName;
		levelNameHud.scaleColorAnimator = Kit.Tween(levelName.gameObject, "level_name", 1.5f);
		Text warning = Kit.Label("AlarmWarning", canvas.transform, "zombies near the babe!");
		// The label carries its warning text from the start and is handed to the alarm as its
		// anchor.
		alarm.warningGUIAnchor = warning.gameObject;

		// Combo.
		Player_ComboController combo = Kit.Add<Player_ComboController>(rig);
		GameObject comboPanel = Kit.Obj("Combo", hud.transform);
		combo.guiObjects = new[] { comboPanel };
		combo.comboCounter = Kit.Label("ComboCount", comboPanel.transform, "1");
		combo.comboSlider = Kit.Picture("ComboSlider", comboPanel.transform);
		combo.ingameGUI = ingame;
		combo.excellentSoundSource = Sfx(Kit.Obj("ExcellentSound", rig.transform));
		combo.excellentLabel = Kit.Label("Excellent", canvas.transform);
		combo.excellentTexts = new[] { "excellent", "awesome", "unstoppable" };
		combo.excellentClips = new Player_ComboController.ExcellentClips[3];
		// One entry per text, each with two clip variations named after that text, e.g.
		// "excellent_0" and "excellent_1".
		for (int i = 0; i < 3; i++) combo.excellentClips[i] = new Player_ComboController.ExcellentClips { variations = Kit.Sounds(combo.excellentTexts[i], 2, 1.5f) };
		combo.firstKillClips = Kit.Sounds("first_kill", 2, 1f);
		combo.excellentTexxtAnimator = Kit.Tween(combo.excellentLabel.gameObject, "excellent", 1f);

		// HUD buttons: zoom, focus, pause (screen corners, so a tap elsewhere fires).
		GUI_ZoomButton zoom = Kit.Add<GUI_ZoomButton>(Kit.Obj("ZoomControl", hud.transform));
		// Kit.Btn makes each button 120 × 60. Zoom sits at (880, 80), Focus at (880, 180) and
		// Pause at (880, 580).
		Kit.Btn("Zoom", hud.transform, 880, 80, zoom.OnButtonClick);
		GUI_FocusButton focus = Kit.Add<GUI_FocusButton>(Kit.Obj("FocusControl", hud.transform));
		focus.targeting = targeting;
		focus.lookSpeed = 1000f;
		Kit.Btn("Focus", hud.transform, 880, 180, focus.OnClick);
		targeting.zoomButton = zoom;
		targeting.focusButton = focus;
		// Only the HUD panel is listed as the in-game GUI.
		ingame.ingameGUI = new[] { hud };

		// Pause menu with its settings.
		GameObject pausePanel = Kit.Panel("PausePanel", canvas.transform);
		// The button is created first and the component is added to its object afterwards. That is
		// why its OnClick is attached as a listener only once the component exists.
		GUI_Pause_Settings_Music music = Kit.Add<GUI_Pause_Settings_Music>(Kit.Btn("MusicToggle", pausePanel.transform, 480, 400).gameObject);
		music.buttonLabel = Kit.Label("MusicLabel", music.transform);
		music.GetComponent<Button>().onClick.AddListener(music.OnClick);
		GUI_Pause_Settings_Sound sound = Kit.Add<GUI_Pause_Settings_Sound>(Kit.Btn("SoundToggle", pausePanel.transform, 480, 330).gameObject);
		sound.buttonLabel = Kit.Label("SoundLabel", sound.transform);
		sound.GetComponent<Button>().onClick.AddListener(sound.OnClick);
		GUI_Pause_Settings_Sensitivity sensitivity = Kit.Add<GUI_Pause_Settings_Sensitivity>(Kit.Obj("Sensitivity", pausePanel.transform));
		// These two buttons get no listeners here. They are only handed to the sensitivity
		// component.
		sensitivity.plusButton = Kit.Btn("SensitivityPlus", sensitivity.transform, 560, 260);
		sensitivity.minusButton = Kit.Btn("SensitivityMinus", sensitivity.transform, 400, 260);
		sensitivity.sensitivityLabel = Kit.Label("SensitivityLabel", sensitivity.transform);
		GUI_Pause_Menu pause = Kit.Add<GUI_Pause_Menu>(Kit.Obj("PauseMenu", canvas.transform));
		pause.inGameGUI = ingame;
		pause.pauseMenu = new[] { pausePanel };
		pause.panelPositionAnimator = Kit.Tween(pausePanel, "pause_slide", 0.5f);
		Kit.Btn("Pause", hud.transform, 880, 580, pause.ShowMenu);
		// Listeners run in the order given: the pause menu hides, then the in-game GUI shows.
		Kit.Btn("Resume", pausePanel.transform, 480, 470, pause.HideMenu, ingame.ShowGUI);
		GUI_Pause_MainMenu pauseMain = Kit.Add<GUI_Pause_MainMenu>(Kit.Btn("PauseMainMenu", pausePanel.transform, 480, 120).gameObject);
		pauseMain.pauseMenu = pause;
		pauseMain.mainMenuLevelID = MainMenu;
		pauseMain.GetComponent<Button>().onClick.AddListener(pauseMain.OnClick);
		hudTimer.pauseGUI = pause;
		// The timer and the alarm share the same pause menu instance.
		alarm.pauseMenu = pause;

		// Level select: one button per wave.
		GameObject selectPanel = Kit.Panel("LevelSelectPanel", canvas.transform);
		GUI_LevelSelect_Menu select = Kit.Add<GUI_LevelSelect_Menu>(Kit.Obj("LevelSelect", canvas.transform));
		select.levelSelectMenu = new[] { selectPanel };
		select.panelPositionAnimator = Kit.Tween(selectPanel, "select_slide", 0.5f);
		// In order, this hides the pause menu, cancels the level's active event and opens the wave
		// select.
		Kit.Btn("PauseLevelSelect", pausePanel.transform, 480, 190, pause.HideMenu, () => level.CancelActiveEvent(), select.ShowMenu);
		GUI_LevelSelect_MainMenu selectMain = Kit.Add<GUI_LevelSelect_MainMenu>(Kit.Btn("LevelSelectMainMenu", selectPanel.transform, 480, 60).gameObject);
		selectMain.levelSelectMenu = select;
		selectMain.mainMenuLevelID = MainMenu;
		selectMain.GetComponent<Button>().onClick.AddListener(selectMain.OnClick);

		// Game over and win menus, with the better-weapon popup.
		GameObject overPanel = Kit.Panel("GameOverPanel", canvas.transform);
		Kit.Label("GameOverTitle", overPanel.transform, "game over");
		GUI_GameOver_Menu over = Kit.Add<GUI_GameOver_Menu>(Kit.Obj("GameOverMenu", canvas.transform));
		over.gameOverMenu = new[] { overPanel };
		over.panelPositionAnimator = Kit.Tween(overPanel, "over_slide", 0.5f);
		// The fade plane is looked up through GUI_FadePlane.Instance when the button is clicked,
		// not while the scene is built.
		Kit.Btn("GameOverRetry", overPanel.transform, 400, 200, over.HideMenu, level.OnLoadLevel, () => GUI_FadePlane.Instance.HideGUI());
		Kit.Btn("GameOverLevelSelect", overPanel.transform, 560, 200, over.HideMenu, select.ShowMenu);
		level.gameOverMenu = over;

		GameObject winPanel = Kit.Panel("WinPanel", canvas.transform);
		GUI_Win_Menu win = Kit.Add<GUI_Win_Menu>(Kit.Obj("WinMenu", canvas.transform));
		win.winMenu = new[] { winPanel };
		win.scoreText = Kit.Label("WinScore", winPanel.transform);
		win.highscoreText = Kit.Label("WinHighScore", winPanel.transform);
		win.bestComboText = Kit.Label("WinBestCombo", winPanel.transform);
		win.headshotText = Kit.Label("WinHeadshots", winPanel.transform);
		win.accuracyText = Kit.Label("WinAccuracy", winPanel.transform);
		win.levelNameLabel = Kit.Label("WinLevelName", winPanel.transform);
		win.stars = new Image[3];
		win.starsBG = new Image[3];
		win.menuStars = new Image[3];
		// Each of the three stars gets a "star_pop" tween, a slot picture and a menu star, all
		// under the win panel.
		for (int i = 0; i < 3; i++)
		{
			win.stars[i] = Kit.Picture("WinStar" + (i + 1), winPanel.transform);
			Kit.Tween(win.stars[i].gameObject, "star_pop", 0.5f);
			win.starsBG[i] = Kit.Picture("WinStarSlot" + (i + 1), winPanel.transform);
			win.menuStars[i] = Kit.Picture("MenuStar" + (i + 1), winPanel.transform);
		}
		win.starsSoundSource = Sfx(Kit.Obj("StarsSound", win.transform), Kit.Sound("star", 0.5f));
		// A score-tick sound on the win menu's own object, held by no field here.
		Sfx(win.gameObject, Kit.Sound("score_tick", 0.1f));
		win.accuracyMedal = Kit.Picture("AccuracyMedal", winPanel.transform);
		win.efficiencyMedal = Kit.Picture("EfficiencyMedal", winPanel.transform);
		win.accuracyMedalAchievementID = "accuracy_medals";
		win.efficiencyMedalAchievementID = "efficiency_medals";
		win.panelPositionAnimator = Kit.Tween(winPanel, "win_slide", 0.5f);
		win.babe = Kit.Add<GUI_Babe>(win.gameObject);
		// Placed with no parent at z 30 on the camera's line, so the camera can see the win babe.
		win.babe.babeModel = Kit.Obj("WinBabe", null, 0, 0, 30);
		Kit.Model(win.babe.babeModel, 0.5f, 1.7f, 0.3f);
		win.babe.babeAnimator = Emoting(win.babe.babeModel);
		GUI_Win_Next next = Kit.Add<GUI_Win_Next>(Kit.Btn("Next", winPanel.transform, 640, 100).gameObject);
		next.winMenu = win;
		next.GetComponent<Button>().onClick.AddListener(next.OnClick);
		win.nextButton = next.gameObject;
		GameObject popup = Kit.Panel("BetterWeaponPopup", canvas.transform);
		GUI_Win_BuyBetterWeapon better = Kit.Add<GUI_Win_BuyBetterWeapon>(Kit.Obj("BetterWeapon", canvas.transform));
		better.buyWeaponMenu = new[] { popup };
		better.weaponNameLabel = Kit.Label("BetterWeaponName", popup.transform);
		// These names match the prefab names of weapon IDs 2, 3 and 4 set up below.
		string[] offered = { "L96", "Bise", "ETX50" };
		better.weapons = new GUI_Win_BuyBetterWeapon.WeaponIcon[3];
		for (int i = 0; i < 3; i++) better.weapons[i] = new GUI_Win_BuyBetterWeapon.WeaponIcon { name = offered[i], sprite = Kit.Picture("Offer" + offered[i], popup.transform).gameObject };
		better.yesButton = Kit.Btn("Yes", popup.transform, 400, 200, better.YesPressed).gameObject;
		better.noButton = Kit.Btn("No", popup.transform, 560, 200, better.NoPressed).gameObject;
		better.shopLoaderPrefab = Kit.Prefab("ShopLoader");
		// The shop loader is a prefab object carrying GUI_GoToShop.
		Kit.Add<GUI_GoToShop>(better.shopLoaderPrefab);
		better.mainMenuLevelID = MainMenu;
		GUI_Win_Retry retry = Kit.Add<GUI_Win_Retry>(Kit.Btn("Retry", winPanel.transform, 480, 100).gameObject);
		retry.winMenu = win;
		retry.inGameGUI = ingame;
		retry.betterWeaponPopup = better;
		retry.GetComponent<Button>().onClick.AddListener(retry.OnClick);
		win.retryButton = retry;
		GUI_Win_MainMenu winMain = Kit.Add<GUI_Win_MainMenu>(Kit.Btn("WinMainMenu", winPanel.transform, 320, 100).gameObject);
		winMain.winMenu = win;
		winMain.mainMenuLevelID = MainMenu;
		winMain.GetComponent<Button>().onClick.AddListener(winMain.OnClick);
		level.winMenu = win;
		level.inGameGUI = ingame;

		// Sound: music, horde, seagulls, hit sounds. Every source but the music's is a sound effect.
		GameObject musicGo = Kit.Obj("Music");
		Level_MusicPlayer musicPlayer = Kit.Add<Level_MusicPlayer>(musicGo);
		musicPlayer.startTheme = Kit.Sound("start_theme", 20f);
		musicPlayer.buildupTheme = Kit.Sound("buildup_theme", 30f);
		musicPlayer.endTheme = Kit.Sound("end_theme", 5f);
		musicPlayer.switchTime = 36f;
		// A plain source from Kit.Audio with no Level_SoundSource, so the sound toggle does not
		// reach it. Level_MusicSource is added instead.
		Kit.Audio(musicGo);
		Kit.Add<Level_MusicSource>(musicGo);
		GameObject horde = Kit.Obj("Horde");
		Sfx(horde, Kit.Sound("horde", 10f));
		Kit.Add<Level_AudioZombieHorde>(horde);
		GameObject gulls = Kit.Obj("Seagulls", null, 0, 20, 50);
		Level_Seagull_Audio seagulls = Kit.Add<Level_Seagull_Audio>(gulls);
		seagulls.flyAudio = Sfx(gulls);
		seagulls.flyClips = Kit.Sounds("seagull", 3, 1.2f);
		GameObject hits = Kit.Obj("HitSounds");
		Player_Weapon_SoundEffects hitSounds = Kit.Add<Player_Weapon_SoundEffects>(hits);
		Sfx(hits);
		hitSounds.surfaces = new Audio_HitSurface[4];
		Audio_HitSurfaceType[] surfaceTypes = { Audio_HitSurfaceType.Enemy, Audio_HitSurfaceType.EnemyHead, Audio_HitSurfaceType.Concrete, Audio_HitSurfaceType.Wood };
		// Clip names come from the enum names, e.g. "hit_Enemy_0" and "hit_Wood_1".
		for (int i = 0; i < 4; i++) hitSounds.surfaces[i] = new Audio_HitSurface { type = surfaceTypes[i], clips = Kit.Sounds("hit_" + surfaceTypes[i], 2, 0.3f) };

		// Babe: a prefab per outfit, spawned by Level_Manager; hiding points behind the fence.
		Player_Babe_Spawner babes = Kit.Add<Player_Babe_Spawner>(Kit.Obj("BabeSpawner"));
		// Two outfit prefabs with ids 0 and 1.
		babes.babePrefabs = new[] { new Player_Babe_Spawner.BabePrefab { babe = Babe("Babe0"), id = 0 }, new Player_Babe_Spawner.BabePrefab { babe = Babe("Babe1"), id = 1 } };
		// The babe starts at z 2, between the platform and the fence at z 10.
		babes.spawnPoint = Kit.Obj("BabeStart", null, 0, 0, 2).transform;
		// Both hiding spots are at z 5 on the player's side of the fence, 3 m left and right.
		// Their cover blends differ only in x: 0.2 and 0.8.
		babes.hidingPoints = new[]
		{
			new Player_Babe_Controller.HidingPoint { hidingPosTransform = Kit.Obj("HideLeft", null, -3, 0, 5).transform, time = 30f, coverAnimBlend = new Vector2(0.2f, 1f) },
			new Player_Babe_Controller.HidingPoint { hidingPosTransform = Kit.Obj("HideRight", null, 3, 0, 5).transform, time = 30f, coverAnimBlend = new Vector2(0.8f, 1f) }
		};
		babes.alarmTrigger = alarm;
		babes.focusButton = focus;
		babes.comboController = combo;
		level.babeSpawner = babes;

		// Weapons: the slot spawns the saved one and the aim camera rides on it.
		Player_Weapon_Slot slot = Kit.Add<Player_Weapon_Slot>(Kit.Obj("WeaponSlot", null, 0, 1.7f, 0));
		// Each entry is (ID, damage, fire rate). Only Bise and ETX50 get an explosion prefab for
		// their projectiles.
		slot.weapons = new[]
		{
			new SelectableWeapons { weaponID = 0, weaponPrefab = Weapon<Player_Weapon_M40, Player_Projectile_M40>("M40", 80, 60, null) },
			new SelectableWeapons { weaponID = 1, weaponPrefab = Weapon<Player_Weapon_M82, Player_Projectile_M82>("M82", 100, 40, null) },
			new SelectableWeapons { weaponID = 2, weaponPrefab = Weapon<Player_Weapon_L96, Player_Projectile_L96>("L96", 120, 60, null) },
			new SelectableWeapons { weaponID = 3, weaponPrefab = Weapon<Player_Weapon_Bise, Player_Projectile_Bise>("Bise", 80, 60, Explosion("BiseBlast")) },
			new SelectableWeapons { weaponID = 4, weaponPrefab = Weapon<Player_Weapon_ETX50, Player_Projectile_ETX50>("ETX50", 80, 40, Explosion("ETX50Blast")) }
		};

		// Touch controls: the whole screen, or split screen in the tutorial.
		if (tutorial)
		{
			// The tutorial fires on touches read by the rig itself. The other levels use a
			// separate touch controller anchored to the HUD.
			Player_ZoomAndFireOnTouch fireOnTouch = Kit.Add<Player_ZoomAndFireOnTouch>(rig);
			fireOnTouch.focusButton = focus;
		}
		else
		{
			GUI_TouchController touch = Kit.Add<GUI_TouchController>(Kit.Obj("TouchController"));
			touch.ingameGUIAnchor = hud;
			touch.playerTargeting = targeting;
		}

		// Waves: one kind of zombie on the camera's line each, then runners for the babe.
		GameObject wavesGo = Kit.Obj("Waves");
		// Six waves, each with three star score thresholds. Wave 5 lets only 1 zombie reach its
		// target, the others 5. Each Zombie call builds a fresh template object at (0, 0, 40).
		level.enemySpawnEvents = new[]
		{
			Wave(wavesGo, "Wave1", 5, new[] { 100, 200, 300 }, new[] { center }, Zombie("Zombie", 0)),
			Wave(wavesGo, "Wave2", 5, new[] { 100, 200, 300 }, new[] { center }, Zombie("HelmetZombie", 1)),
			Wave(wavesGo, "Wave3", 5, new[] { 100, 300, 500 }, new[] { center }, Zombie("JerryZombie", 2)),
			Wave(wavesGo, "Wave4", 5, new[] { 100, 300, 500 }, new[] { center, left }, Zombie("BigZombie", 3), Zombie("Walker", 0)),
			Wave(wavesGo, "Wave5", 1, new[] { 100, 200, 300 }, new[] { babeLeft, babeRight }, Zombie("RunnerLeft", 0), Zombie("RunnerRight", 0)),
			Wave(wavesGo, "Wave6", 5, new[] { 100, 200, 300 }, new[] { babeLeft }, Zombie("Stalker", 0))
		};
		// The select buttons are sized from the wave array, so there is always one button per
		// wave.
		select.buttons = new GUI_LevelSelect_Button[level.enemySpawnEvents.Length];
		for (int i = 0; i < select.buttons.Length; i++) select.buttons[i] = WaveButton(select, selectPanel.transform, i);

		if (tutorial)
		{
			Tutorial_Level_Manager tut = Kit.Add<Tutorial_Level_Manager>(Kit.Obj("Tutorial"));
			tut.instructionGUIAnchor = Kit.Panel("Instructions", canvas.transform);
			Kit.Label("InstructionText", tut.instructionGUIAnchor.transform, "swipe on the left half to aim, tap the right half to fire");
			Kit.Btn("StartTutorial", tut.instructionGUIAnchor.transform, 480, 200, tut.OnStartLevelClick);
			tut.endGUIAnchor = Kit.Panel("TutorialEnd", canvas.transform);
			Kit.Label("TutorialEndText", tut.endGUIAnchor.transform, "well done!");
			tut.loadMenuButton = Kit.Btn("TutorialDone", tut.endGUIAnchor.transform, 480, 200, tut.OnLoadMenuClick).gameObject;
			tut.endDelay = 1f;
			tut.levelSelectMenu = select;
			tut.inGameGUI = ingame;
			// Scene 0, the loader, is where the tutorial sends the player when it is done.
			tut.menuLoaderID = Loader;
		}
	}

	static Enemy_Spawner Spawner(string name, float x, float z, Enemy_Spawner.MoveTargetType type, Transform target)
	{
		Enemy_Spawner s = Kit.Add<Enemy_Spawner>(Kit.Obj(name, null, x, 0, z));
		// A 180° turn makes each spawner face −z, toward the fence and the platform.
		s.transform.rotation = Quaternion.Euler(0, 180, 0);
		s.moveTargetType = type;
		s.moveTarget = target;
		return s;
	}

	static GameObject Zone(string name, Vector3 center, Vector3 size)
	{
		GameObject go = Kit.Obj(name);
		go.layer = Kit.Zone;
		// The box is always a trigger, and the object is on the Zone layer.
		Kit.Box(go, center, size, true);
		return go;
	}

	static Enemy_SpawnEvent Wave(GameObject parent, string name, int maxThrough, int[] starsScores, Enemy_Spawner[] spawners, params Enemy_Controller[] enemies)
	{
		Enemy_SpawnEvent wave = Kit.Add<Enemy_SpawnEvent>(Kit.Obj(name, parent.transform));
		wave.maxEnemiesReachedTarget = maxThrough;
		wave.starsScores = starsScores;
		wave.spawners = spawners;
		wave.enemies = enemies;
		return wave;
	}

	static GUI_LevelSelect_Button WaveButton(GUI_LevelSelect_Menu menu, Transform panel, int id)
	{
		string n = "Wave" + (id + 1);
		// The x position steps by 140 with the wave index: waves 1 to 6 sit at x 120, 260, … 820,
		// all at y 400.
		Button b = Kit.Btn(n, panel, 120 + id * 140, 400);
		GUI_LevelSelect_Button w = Kit.Add<GUI_LevelSelect_Button>(b.gameObject);
		w.button = b;
		w.levelSelectMenu = menu;
		w.spawnEventID = id;
		w.levelIDText = Kit.Label(n + "Number", b.transform, (id + 1).ToString());
		w.lockedButton = Kit.Label(n + "Locked", b.transform, "locked").gameObject;
		w.unlockedButton = Kit.Label(n + "Open", b.transform, "open").gameObject;
		w.starsButtons = new GameObject[3];
		// Three labels that all share the name n + "Stars", reading "* 1 star", "** 2 stars" and
		// "*** 3 stars".
		for (int s = 0; s < 3; s++) w.starsButtons[s] = Kit.Label(n + "Stars", b.transform, new string('*', s + 1) + " " + (s + 1) + (s == 0 ? " star" : " stars")).gameObject;
		w.accuracyMedal = Kit.Picture(n + "AccuracyMedal", b.transform);
		w.efficiencyMedal = Kit.Picture(n + "EfficiencyMedal", b.transform);
		// Attached after the component exists, as with the other component buttons.
		b.onClick.AddListener(w.OnClick);
		return w;
	}

	// An animator that plays the win/menu emotes.
	static Animator Emoting(GameObject go)
	{
		Animator a = Kit.Add<Animator>(go);
		a.defaultState = "idle";
		a.AddState("idle", Kit.Clip("idle", 2f, true));
		// Each emote gets a 1.5 s clip that plays once and a transition of the same name, next to
		// a looping 2 s idle.
		foreach (string emote in new[] { "airkiss", "clap", "startled", "thumbsup" })
		{
			a.AddState(emote, Kit.Clip(emote, 1.5f));
			a.AddTransition(emote, emote);
		}
		return a;
	}

	// Bones shared by models and ragdolls, so poses copy by name.
	static Transform Skeleton(GameObject model, bool bodies)
	{
		// Bone heights add up: Hips at 1, Spine at 1.4 and Head at 1.75, the same height as a
		// zombie's head collider. Other code finds bones by the names Hips, Spine and Head.
		Transform hips = Kit.Obj("Hips", model.transform, 0, 1f, 0).transform;
		Transform spine = Kit.Obj("Spine", hips, 0, 0.4f, 0).transform;
		Transform head = Kit.Obj("Head", spine, 0, 0.35f, 0).transform;
		if (bodies)
		{
			foreach (Transform bone in new[] { hips, spine, head })
			{
				// With bodies, each bone is on the Ragdoll layer with a gravity-free Rigidbody and
				// a 0.4 × 0.4 × 0.3 box.
				bone.gameObject.layer = Kit.Ragdoll;
				Kit.Add<Rigidbody>(bone.gameObject).useGravity = false;
				Kit.Box(bone.gameObject, Vector3.zero, new Vector3(0.4f, 0.4f, 0.3f));
			}
		}
		return head;
	}

	static T Ragdoll<T>(string name, bool big) where T : Enemy_Ragdoll
	{
		GameObject go = Kit.Obj(name);
		// The bounds are 1.9 deep and 0.5 high, so the ragdoll lies flat.
		Kit.Model(go, 0.6f, 0.5f, 1.9f);
		T ragdoll = Kit.Add<T>(go);
		GameObject model = Kit.Obj("Model", go.transform);
		Transform head = Skeleton(model, true);
		ragdoll.modelMesh = model.transform;
		// The cast goes through Enemy_Ragdoll to reach the big-zombie class. Only the big-zombie
		// call passes true.
		if (big) ((Enemy_Ragdoll_BigZombie)(Enemy_Ragdoll)ragdoll).headTransform = head;
		// Ragdolls start inactive.
		go.SetActive(false);
		return ragdoll;
	}

	// kind: 0 plain, 1 helmet, 2 jerry can, 3 big zombie.
	static Enemy_Controller Zombie(string name, int kind)
	{
		GameObject go = Kit.Obj(name, null, 0, 0, 40);
		Kit.Model(go, kind == 3 ? 1f : 0.6f, 1.9f, 0.4f);
		// Only the big zombie adds its health class itself, before the controller. The other kinds
		// take whatever Enemy_Health the object holds once Enemy_Controller is on it.
		Enemy_Health health = kind == 3 ? Kit.Add<Enemy_Health_BigZombie>(go) : null;
		Enemy_Controller zombie = Kit.Add<Enemy_Controller>(go);
		health = health ?? go.GetComponent<Enemy_Health>();
		zombie.respawnDelay = 3f;
		zombie.spawnDelay = 0.5f;
		zombie.shouts = Kit.Sounds("shout", 3, 1f);
		zombie.animProperties = new AnimationProperties { hitAnims = new[] { Kit.Clip("hit_0", 0.6f) } };
		// Enemy_Movement, NavMeshAgent and Animator are read, not added. This works only after
		// Enemy_Controller is on the object.
		go.GetComponent<Enemy_Movement>().moveSpeed = kind == 3 ? 1.5f : 2f;
		NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
		agent.speed = 2f;
		agent.stoppingDistance = 0.5f;
		Sfx(go);

		Animator anim = go.GetComponent<Animator>();
		anim.defaultState = "walk";
		anim.AddState("walk", Kit.Clip("walk", 1f, true));
		// Kick and punch call OnAttackFence with 10 partway through, at 0.5 s and 0.4 s.
		anim.AddState("kick", Kit.Clip("kick", 1f, false, (0.5f, "OnAttackFence", 10)));
		anim.AddState("punch", Kit.Clip("punch", 1f, false, (0.4f, "OnAttackFence", 10)));
		anim.AddState("bite", Kit.Clip("bite", 1f));
		anim.AddState("feed", Kit.Clip("feed", 2f, true));
		anim.AddState("hit_0", zombie.animProperties.hitAnims[0]);
		anim.AddTransition("kick", "kick");
		anim.AddTransition("punch", "punch");
		anim.AddTransition("bite", "bite");
		anim.AddTransition("feed", "feed", true);
		anim.AddTransition("Hit", "hit_0", true, "HitAnimRandom", 0);

		GameObject body = Kit.Obj("Body", go.transform);
		body.tag = "Enemy";
		body.layer = Kit.Enemy;
		// The body box spans y 0..1.6. The big zombie's box is 1 m wide, the others 0.6.
		Collider bodyCollider = Kit.Box(body, new Vector3(0, 0.8f, 0), new Vector3(kind == 3 ? 1f : 0.6f, 1.6f, 0.4f));
		GameObject headGo = Kit.Obj("Head", go.transform);
		headGo.tag = "Enemy";
		headGo.layer = Kit.EnemyHead;
		// The head sphere spans y 1.6..1.9, just above the body box and up to the model's 1.9 m
		// height.
		health.headCollider = Kit.Sphere(headGo, new Vector3(0, 1.75f, 0), 0.15f);
		health.bodyCollider = new[] { bodyCollider };
		GameObject model = Kit.Obj("Model", go.transform);
		Transform head = Skeleton(model, false);
		health.modelMesh = model.transform;
		// The model's legacy animation follows the zombie's state; its steps kick up dust.
		Animation legacy = Kit.Add<Animation>(model);
		legacy.playAutomatically = false;
		Enemy_Animator legacyAnimator = Kit.Add<Enemy_Animator>(go);
		legacyAnimator.modelMesh = model.transform;
		// The shamble clip calls Play at 0.1 s and Stop at 0.6 s. Enemy_Animator_PlayParticles on
		// the model drives the foot dust with these calls.
		legacyAnimator.moveAnimation = Kit.Clip("shamble", 1f, true, (0.1f, "Play", 0), (0.6f, "Stop", 0));
		legacyAnimator.hitAnimations = new[] { Kit.Clip("flinch", 0.6f) };
		legacy.AddClip(legacyAnimator.moveAnimation, "shamble");
		legacy.AddClip(legacyAnimator.hitAnimations[0], "flinch");
		Kit.Add<Enemy_Animator_PlayParticles>(model).particles = new[] { Kit.Add<ParticleSystem>(Kit.Obj("FootDust", model.transform)) };
		// Each zombie gets its own normal ragdoll (name + "Ragdoll") and exploding ragdoll (name +
		// "Blown").
		health.normalRagdoll = kind == 3 ? Ragdoll<Enemy_Ragdoll_BigZombie>(name + "Ragdoll", true) : Ragdoll<Enemy_Ragdoll>(name + "Ragdoll", false);
		health.explosiveRagdoll = Ragdoll<Enemy_Ragdoll_Exploding>(name + "Blown", false);

		if (kind == 1)
		{
			Enemy_HeadGear gear = Kit.Add<Enemy_HeadGear>(go);
			gear.health = health;
			gear.modelHeadGear = Kit.Obj("Helmet", head);
			gear.headGearTransform = Kit.Obj(name + "HelmetLoose").transform;
			Kit.Add<Rigidbody>(gear.headGearTransform.gameObject);
			// Reaches the ragdoll's head by the bone names Skeleton creates, so those names must
			// stay the same.
			gear.ragdollHeadGear = Kit.Obj("Helmet", health.normalRagdoll.modelMesh.Find("Hips").Find("Spine").Find("Head")).transform;
			gear.clips = Kit.Sounds("helmet_ping", 2, 0.5f);
			anim.AddState("headshot", Kit.Clip("headshot_stagger", 0.5f));
			anim.AddTransition("Headshot", "headshot", true);
		}
		else if (kind == 2)
		{
			// The can is held up in front of the face, so a shot on the camera's line hits it.
			GameObject can = Kit.Obj("JerryCan", go.transform);
			can.tag = "Enemy";
			can.layer = Kit.Enemy;
			// The box spans y 1.5..1.9 and sits 0.35 m ahead of the body, covering the head
			// sphere's height. The can is added to the health's body colliders next to the body
			// box.
			Collider canCollider = Kit.Box(can, new Vector3(0, 1.7f, 0.35f), new Vector3(0.4f, 0.4f, 0.2f));
			health.bodyCollider = new[] { bodyCollider, canCollider };
			Enemy_JerryCan jerry = Kit.Add<Enemy_JerryCan>(go);
			jerry.healthScript = health;
			jerry.jerryCanColliders = new[] { canCollider };
			jerry.explosionPrefab = Kit.Prefab("JerryCanExplosion");
			Sfx(jerry.explosionPrefab, Kit.Sound("explosion", 2f));
			Level_ExplosionSimple blast = Kit.Add<Level_ExplosionSimple>(jerry.explosionPrefab);
			// The can's blast reaches enemies (256) and ragdolls (1024). The fire below reaches
			// bodies and heads (768).
			blast.explosionLayers = EnemyMask;
			blast.ragdollLayers = RagdollMask;
			jerry.firePrefab = Kit.Prefab("Fire");
			Kit.Model(jerry.firePrefab, 4, 1, 4);
			Level_FireZone fire = Kit.Add<Level_FireZone>(jerry.firePrefab);
			fire.enemyLayers = EnemyMask | HeadMask;
			fire.lifeTime = 15f;
		}
		else if (kind == 3)
		{
			// The cast holds because kind 3 added Enemy_Health_BigZombie earlier.
			Enemy_Health_BigZombie big = (Enemy_Health_BigZombie)health;
			big.maxHealth = 300;
			big.headTransform = head;
			big.headlessParticles = Kit.Add<ParticleSystem>(Kit.Obj("NeckBlood", head));
		}
		return zombie;
	}

	static GameObject Babe(string name)
	{
		GameObject go = Kit.Prefab(name);
		Player_Babe_Controller babe = Kit.Add<Player_Babe_Controller>(go);
		// As with zombies, the agent and animator are read after Player_Babe_Controller is added.
		NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
		agent.speed = 3f;
		agent.stoppingDistance = 0.3f;
		Animator anim = go.GetComponent<Animator>();
		anim.defaultState = "locomotion";
		anim.AddState("locomotion", Kit.Clip("locomotion", 1f, true));
		anim.AddState("cover", Kit.Clip("cover", 2f, true));
		anim.AddState("scared", Kit.Clip("scared", 2f, true));
		anim.AddTransition("cover", "cover");
		anim.AddTransition("scared", "scared", true);
		Player_Babe_Audio voice = Kit.Add<Player_Babe_Audio>(go);
		Sfx(go);
		voice.states = new Player_Babe_Audio.AudioClipState[4];
		// The four states are the enum values 0 to 3, with clips named after each state, e.g.
		// "babe_" + state + "_0".
		for (int i = 0; i < 4; i++) voice.states[i] = new Player_Babe_Audio.AudioClipState { state = (Player_Babe_Audio.AudioState)i, clips = Kit.Sounds("babe_" + (Player_Babe_Audio.AudioState)i, 2, 1f) };
		babe.babeAudio = voice;
		GameObject model = Kit.Obj("Babe", go.transform);
		babe.modelRenderer = Kit.Model(model, 0.5f, 1.7f, 0.3f);
		Skeleton(model, false);
		babe.modelMesh = model.transform;
		// The ragdoll lies in the babe's own hierarchy, as the prefab holds it.
		GameObject rag = Kit.Obj("BabeRagdoll", go.transform);
		Player_Babe_Ragdoll ragdoll = Kit.Add<Player_Babe_Ragdoll>(rag);
		GameObject ragModel = Kit.Obj("Babe", rag.transform);
		// The ragdoll model is 0.3 high and 1.7 deep, lying flat, and stays inactive until used.
		ragdoll.modelRenderer = Kit.Model(ragModel, 0.5f, 0.3f, 1.7f);
		Skeleton(ragModel, true);
		ragdoll.modelMesh = ragModel.transform;
		rag.SetActive(false);
		babe.ragdoll = ragdoll;
		return go;
	}

	static GameObject Explosion(string name)
	{
		GameObject go = Kit.Prefab(name);
		Sfx(go, Kit.Sound("blast", 1.5f));
		Level_BiseProjectileExplosion blast = Kit.Add<Level_BiseProjectileExplosion>(go);
		blast.particles = new[] { Kit.Add<ParticleSystem>(Kit.Obj("Smoke", go.transform)) };
		blast.enemyLayers = EnemyMask;
		// The blast reaches enemies (256) and ragdolls (1024).
		blast.ragdollLayers = RagdollMask;
		return go;
	}

	// A weapon prefab with its muzzle, tracer, hit particles and projectile prefab.
	static GameObject Weapon<W, P>(string name, int damage, float fireRate, GameObject explosion) where W : MonoBehaviour where P : MonoBehaviour
	{
		GameObject go = Kit.Prefab(name);
		// W and P are only known to be MonoBehaviours, so their fields are filled through Set by
		// name below.
		W weapon = Kit.Add<W>(go);
		Sfx(go);
		Transform muzzle = Kit.Obj("Muzzle", go.transform, 0, -0.05f, 0.6f).transform;
		GameObject tracerGo = Kit.Obj("Tracer", go.transform);
		Kit.Add<LineRenderer>(tracerGo);
		Player_Weapon_Tracer tracer = Kit.Add<Player_Weapon_Tracer>(tracerGo);
		tracer.startColor = new Color(1, 1, 0.8f, 0.8f);
		tracer.fadedColor = new Color(1, 1, 0.8f, -0.1f);
		ParticleSystem[] bodyHit = { Kit.Add<ParticleSystem>(Kit.Obj("BloodHit", go.transform)) };
		ParticleSystem[] headHit = { Kit.Add<ParticleSystem>(Kit.Obj("HeadHit", go.transform)) };
		MaterialHitParticles[] surfaces =
		{
			new MaterialHitParticles { mat = Concrete, particles = Kit.Add<ParticleSystem>(Kit.Obj("DustHit", go.transform)), audioType = Audio_HitSurfaceType.Concrete },
			new MaterialHitParticles { mat = Wood, particles = Kit.Add<ParticleSystem>(Kit.Obj("SplinterHit", go.transform)), audioType = Audio_HitSurfaceType.Wood }
		};
		// The bullet is a separate prefab with gravity off.
		GameObject bullet = Kit.Prefab(name + "Bullet");
		Kit.Add<Rigidbody>(bullet).useGravity = false;
		Kit.Model(bullet, 0.05f, 0.05f, 0.3f);
		Kit.Add<P>(bullet);
		// The weapon and projectile classes share their inspector field names.
		Set(weapon, "muzzleTransform", muzzle);
		Set(weapon, "projectilePrefab", bullet);
		Set(weapon, "tracer", tracer);
		Set(weapon, "enemyHitParticles", bodyHit);
		Set(weapon, "enemyHeadHitParticles", headHit);
		Set(weapon, "hitParticles", surfaces);
		Set(weapon, "scopeSprite", Kit.Art(name + "Scope"));
		Set(weapon, "fireSound", Kit.Sound(name + "_shot", 0.8f));
		Set(weapon, "fireRate", fireRate);
		Set(weapon, "defaultFOV", 20f);
		Set(weapon, "minZoomFOV", 5f);
		Set(weapon, "zoomTime", 0.3f);
		Set(weapon, "recoil", new Vector2(0.5f, 1f));
		Set(weapon, "recoilRandom", new Vector2(0.2f, 0.2f));
		// Aiming hits obstacles, bodies and heads: 1 | 256 | 512 = 769. The projectile sees
		// obstacles (1) and enemies (768) separately.
		Set(weapon, "aimHitLayers", (LayerMask)(ObstacleMask | EnemyMask | HeadMask));
		P projectile = bullet.GetComponent<P>();
		Set(projectile, "speed", 150f);
		Set(projectile, "startDropDistance", 200f);
		Set(projectile, "baseDamage", damage);
		Set(projectile, "obstacleLayers", (LayerMask)ObstacleMask);
		Set(projectile, "enemyLayers", (LayerMask)(EnemyMask | HeadMask));
		// Set only for weapons given an explosion prefab.
		if (explosion != null) Set(projectile, "explosionPrefab", explosion);
		return go;
	}

	// A sound effect's source, which the pause menu's sound toggle mutes.
	static AudioSource Sfx(GameObject go, AudioClip clip = null, bool loop = false)
	{
		// Kit.Audio reuses an AudioSource already on the object, so calling Sfx twice on one
		// object still leaves a single source.
		Kit.Add<Level_SoundSource>(go);
		return Kit.Audio(go, clip, loop);
	}

	static void Set(object target, string field, object value)
	{
		// Sets a public instance field by name. If the class has no field of that name, GetField
		// returns null and this call throws.
		target.GetType().GetField(field).SetValue(target, value);
	}
}
