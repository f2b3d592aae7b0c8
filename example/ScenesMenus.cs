// Scenes 0 (boot loader), 1 (main menu with settings, level buttons, shop, purchases and quit),
// 2/4 (level load screens) and 8 (animation viewer).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The array index doubles as the weapon ID: shop panels get weaponID = i, the load screen
	/// pairs each sprite with its index, and store items are built from indices 1 to 4. The store
	/// loop starts at 1, so index 0 ("M40") never becomes a store item. Each remaining name is
	/// lowercased into a product ID, for example "L96" becomes "weapon_l96".
	/// </summary>
	static readonly string[] MenuWeaponNames = { "M40", "M82", "L96", "Bise", "ETX50" };
	/// <summary>
	/// Each entry is used directly as an animator state name, and with the "babe_" prefix as that
	/// state's clip name, for example "clap" plays "babe_clap".
	/// </summary>
	static readonly string[] MenuEmotes = { "airkiss", "clap", "startled", "thumbsup" };

	// Scene 0: the loading panel while the loader picks the intro (first run) or the main menu.
	static void BuildLoader()
	{
		// The panel and the loading sprite are handed to the loader below, so it can show or hide
		// them while it decides which scene to open.
		GameObject gui = Kit.Panel("LoaderGUI");
		Image loading = Kit.Picture("LoadingSprite", gui.transform);
		Kit.Label("LoadingText", loading.transform, "loading");
		Level_MenuLoader loader = Kit.Add<Level_MenuLoader>(Kit.Obj("MenuLoader"));
		loader.menuLevelID = MainMenu;
		loader.tutorialLevelID = Intro;
		// Weapon ID 4 indexes MenuWeaponNames, which gives "ETX50".
		loader.tutorialWeaponID = 4;
		loader.guiPanel = gui;
		loader.loadingSprite = loading.gameObject;
	}

	// Scene 1: the main menu. Roots in lifecycle order: the restore button (in the shop) wakes before the purchase manager.
	static void BuildMainMenu()
	{
		// The camera sits one unit up and four units back from the origin.
		GameObject cam = Kit.Obj("Main Camera", null, 0, 1, -4);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		// Music and sound sources; sound sources follow the sound setting.
		AudioSource music = Kit.Audio(Kit.Obj("Music"), Kit.Sound("menu_theme", 90f), true);
		music.playOnAwake = true;
		AudioSource babeAudio = Kit.Audio(Kit.Obj("BabeAudio"));
		// The same babeAudio source is given to the shop later, so the shop's voice clips go
		// through this sound-setting component.
		Kit.Add<MainMenu_SoundSource>(babeAudio.gameObject);
		Kit.Add<MainMenu_SoundSource>(Kit.Audio(Kit.Obj("ClickSound"), Kit.Sound("button_click", 0.2f)).gameObject);

		// Main menu panel with the settings toggles.
		GameObject menuRoot = Kit.Obj("MainMenu");
		// The menu and settings components share one root object, and the panel is created as that
		// root's child.
		MainMenu_Menu mainMenu = Kit.Add<MainMenu_Menu>(menuRoot);
		MainMenu_Settings settings = Kit.Add<MainMenu_Settings>(menuRoot);
		GameObject menuPanel = Kit.Panel("MainMenuPanel", menuRoot.transform);
		mainMenu.menuParents = new[] { menuPanel };
		Kit.Label("MenuTitle", menuPanel.transform, "main menu");
		settings.musicAudio = music;
		// The click action is passed straight to Kit.Btn. The on and off labels below are both
		// children of the button and are handed to the settings component.
		Button musicButton = Kit.Btn("MusicButton", menuPanel.transform, 800, 80, () => settings.OnMusicButton());
		settings.musicOnText = Kit.Label("MusicOn", musicButton.transform, "music on");
		settings.musicOffText = Kit.Label("MusicOff", musicButton.transform, "music off");
		Button soundButton = Kit.Btn("SoundButton", menuPanel.transform, 660, 80, () => settings.OnSoundButton());
		settings.soundOnText = Kit.Label("SoundOn", soundButton.transform, "sound on");
		settings.soundOffText = Kit.Label("SoundOff", soundButton.transform, "sound off");

		// Level buttons: A is free, B opens at 3 stars or by purchase.
		MenuLevel("PlayLevelA", "Level A", menuPanel.transform, 300, 380, LoadScreenA, 0, mainMenu);
		// The Level B button is kept in a variable because its store item further down points at
		// it. Level A needs 0 stars, Level B needs 3.
		MainMenu_Menu_Play levelB = MenuLevel("PlayLevelB", "Level B", menuPanel.transform, 660, 380, LoadScreenB, 3, mainMenu);

		// More games: a panel sliding in, with a back button and a store link.
		GameObject more = Kit.Panel("MoreGamesPanel");
		Animation moreTween = Kit.Tween(more, "more_games_slide_in", 0.5f);
		Kit.Label("MoreGamesTitle", more.transform, "more games");
		// This button is created without an action, because its listener calls a component that is
		// only added to the button afterwards.
		Button moreButton = Kit.Btn("MoreGames", menuPanel.transform, 160, 80);
		Kit.Caption(moreButton, "more games");
		MainMenu_MoreGamesButton moreGames = Kit.Add<MainMenu_MoreGamesButton>(moreButton.gameObject);
		moreButton.onClick.AddListener(() => moreGames.OnClick());
		Button back = Kit.Btn("MoreGamesBack", more.transform, 80, 590);
		Kit.Caption(back, "back");
		MainMenu_MoreGames_BackButton moreBack = Kit.Add<MainMenu_MoreGames_BackButton>(back.gameObject);
		moreBack.mainMenu = mainMenu;
		moreBack.moreGames = moreGames;
		back.onClick.AddListener(() => moreBack.OnClick());
		Button store = Kit.Btn("AppStore", more.transform, 480, 320);
		Kit.Caption(store, "get more games");
		MainMenu_MoreGames_AppstoreButton appstore = Kit.Add<MainMenu_MoreGames_AppstoreButton>(store.gameObject);
		appstore.url = "https://play.google.com/store/apps/developer?id=example";
		store.onClick.AddListener(() => appstore.OnClick());
		// The panel is wired to the back button only after that button exists, so the panel and
		// its back button end up referencing each other.
		moreGames.guiParent = more;
		moreGames.mainMenu = mainMenu;
		moreGames.positionTween = moreTween;
		moreGames.backButton = moreBack;

		// Shop: weapon and outfit lists, each with a preview panel holding equip and buy buttons.
		GameObject shopRoot = Kit.Obj("Shop");
		MainMenu_Shop_Menu shop = Kit.Add<MainMenu_Shop_Menu>(shopRoot);
		GameObject shopPanel = Kit.Panel("ShopPanel", shopRoot.transform);
		shop.shopParents = new[] { shopPanel };
		shop.babeAudio = babeAudio;
		// Each Kit.Sounds call is given the count 3, so the shop gets that many clips for each
		// reaction.
		shop.betterWeaponClips = Kit.Sounds("babe_better_weapon", 3, 1.5f);
		shop.outfitClips = Kit.Sounds("babe_nice_outfit", 3, 1.5f);
		Kit.Label("ShopTitle", shopPanel.transform, "shop");
		// Both actions go to the back button: the shop hides and the main menu is shown again.
		Kit.Caption(Kit.Btn("ShopBack", shopPanel.transform, 80, 590, () => shop.HideMenu(), () => mainMenu.ShowMenu()), "back");
		Button shopButton = Kit.Btn("ShopButton", menuPanel.transform, 480, 200);
		Kit.Caption(shopButton, "shop");
		MainMenu_Menu_Shop menuShop = Kit.Add<MainMenu_Menu_Shop>(shopButton.gameObject);
		menuShop.button = shopButton.gameObject;
		menuShop.shopMenu = shop;
		menuShop.mainMenu = mainMenu;
		shopButton.onClick.AddListener(() => menuShop.OnClick());

		// Collects the buy button of every weapon and outfit, which is five plus two, seven
		// buttons in all.
		List<Button> buyButtons = new List<Button>();
		// The weapon components are kept by index so the purchase setup can match them to product
		// IDs.
		MainMenu_Shop_Weapon[] weapons = new MainMenu_Shop_Weapon[MenuWeaponNames.Length];
		shop.weaponButtons = new MainMenu_Shop_WeaponButton[MenuWeaponNames.Length];
		for (int i = 0; i < MenuWeaponNames.Length; i++)
		{
			string name = MenuWeaponNames[i];
			GameObject panel = Kit.Panel("WeaponPanel" + name, shopPanel.transform);
			MainMenu_Shop_Weapon weapon = Kit.Add<MainMenu_Shop_Weapon>(panel);
			weapon.weaponParent = panel;
			weapon.weaponID = i;
			weapon.positionTween = Kit.Tween(panel, "weapon_slide_in", 0.5f);
			Kit.Picture("WeaponPicture" + name, panel.transform);
			Kit.Label("WeaponTitle" + name, panel.transform, name);
			Button equip = Kit.Btn("Equip" + name, panel.transform, 480, 120);
			MainMenu_Shop_EquipWeapon equipScript = Kit.Add<MainMenu_Shop_EquipWeapon>(equip.gameObject);
			equipScript.weapon = weapon;
			equipScript.buttonLabel = Kit.Caption(equip, "equip");
			equipScript.button = equip;
			equip.onClick.AddListener(() => equipScript.OnClick());
			weapon.equipButton = equipScript;
			// The buy button is placed at the same coordinates as the equip button on this panel.
			weapon.buyButton = MenuBuyButton("Buy" + name, panel.transform, 480, 120, buyButtons);
			weapons[i] = weapon;

			// The list buttons stack downward 80 units apart: i = 0 sits at y 500 and i = 4 at y
			// 180.
			Button listButton = Kit.Btn("Weapon" + name, shopPanel.transform, 100, 500 - i * 80);
			MainMenu_Shop_WeaponButton weaponButton = Kit.Add<MainMenu_Shop_WeaponButton>(listButton.gameObject);
			weaponButton.label = Kit.Caption(listButton, name);
			weaponButton.buttonBG = listButton.image;
			weaponButton.weapon = weapon;
			// weaponButton is declared inside the loop body, so each lambda captures its own
			// instance rather than the last one.
			listButton.onClick.AddListener(() => weaponButton.OnClick());
			shop.weaponButtons[i] = weaponButton;
		}

		// The shop has exactly two outfits, and every outfit loop below uses this array's length.
		MainMenu_Shop_BabeOutfit[] outfits = new MainMenu_Shop_BabeOutfit[2];
		shop.outfitButtons = new MainMenu_Shop_BabeOutfitButton[outfits.Length];
		for (int i = 0; i < outfits.Length; i++)
		{
			GameObject panel = Kit.Panel("OutfitPanel" + i, shopPanel.transform);
			MainMenu_Shop_BabeOutfit outfit = Kit.Add<MainMenu_Shop_BabeOutfit>(panel);
			outfit.guiPanel = panel;
			outfit.outfitID = i;
			outfit.positionTween = Kit.Tween(panel, "outfit_slide_in", 0.5f);
			Kit.Label("OutfitTitle" + i, panel.transform, "outfit " + i);
			Button equip = Kit.Btn("EquipOutfit" + i, panel.transform, 760, 120);
			MainMenu_Shop_EquipBabeOutfit equipScript = Kit.Add<MainMenu_Shop_EquipBabeOutfit>(equip.gameObject);
			equipScript.outfit = outfit;
			equipScript.buttonLabel = Kit.Caption(equip, "equip");
			equipScript.button = equip;
			equip.onClick.AddListener(() => equipScript.OnClick());
			outfit.equipButton = equipScript;
			outfit.buyButton = MenuBuyButton("BuyOutfit" + i, panel.transform, 760, 120, buyButtons);
			outfits[i] = outfit;

			// The outfit list sits on the right side. i = 0 is at y 420 and i = 1 at y 340.
			Button listButton = Kit.Btn("Outfit" + i, shopPanel.transform, 860, 420 - i * 80);
			MainMenu_Shop_BabeOutfitButton outfitButton = Kit.Add<MainMenu_Shop_BabeOutfitButton>(listButton.gameObject);
			outfitButton.label = Kit.Caption(listButton, "outfit " + i);
			outfitButton.buttonBG = listButton.image;
			outfitButton.outfit = outfit;
			listButton.onClick.AddListener(() => outfitButton.OnClick());
			shop.outfitButtons[i] = outfitButton;
		}

		Button restoreButton = Kit.Btn("Restore", shopPanel.transform, 880, 590);
		Kit.Caption(restoreButton, "restore purchases");
		MainMenu_Shop_Restore restore = Kit.Add<MainMenu_Shop_Restore>(restoreButton.gameObject);
		// The restore component gets a one-element array that holds only its own button.
		restore.buttons = new[] { restoreButton };
		restoreButton.onClick.AddListener(() => restore.OnClick());

		// The babe models shown in the shop, one per outfit, with emotes.
		GameObject babeRoot = Kit.Obj("Babe");
		MainMenu_Babe babe = Kit.Add<MainMenu_Babe>(babeRoot);
		babe.shopMenu = shop;
		// Model i is paired with outfit panel i and list button i. This only works because
		// shop.outfitButtons was filled in the outfit loop above.
		babe.outfits = new MainMenu_Babe.Outfits[outfits.Length];
		for (int i = 0; i < outfits.Length; i++)
		{
			GameObject model = Kit.Obj("BabeOutfit" + i, babeRoot.transform);
			Kit.Model(model, 0.5f, 1.7f, 0.4f);
			Animator anim = Kit.Add<Animator>(model);
			// "idle" is the only looping clip. The emote clips are 1.5 seconds long and do not
			// loop.
			anim.defaultState = "idle";
			anim.AddState("idle", Kit.Clip("babe_idle", 2f, true));
			foreach (string emote in MenuEmotes)
			{
				anim.AddState(emote, Kit.Clip("babe_" + emote, 1.5f));
				anim.AddTransition(emote, emote);
			}
			babe.outfits[i] = new MainMenu_Babe.Outfits { model = model, menuObject = outfits[i], menuOutfitButton = shop.outfitButtons[i], babeAnimator = anim };
		}

		// Purchases: progress panels and the store items (weapons 1-4, level B, outfit 1).
		GameObject purchaseRoot = Kit.Obj("Purchase");
		MainMenu_Purchase purchase = Kit.Add<MainMenu_Purchase>(purchaseRoot);
		purchase.purchaseProgressAnchor = Kit.Panel("PurchaseProgress", purchaseRoot.transform);
		Kit.Label("PurchaseProgressText", purchase.purchaseProgressAnchor.transform, "purchase in progress");
		purchase.restoreProgressAnchor = Kit.Panel("RestoreProgress", purchaseRoot.transform);
		Kit.Label("RestoreProgressText", purchase.restoreProgressAnchor.transform, "restoring purchases");
		// The array has one slot fewer than there are weapon names, because weapon 0 is not sold.
		// Weapon i goes into slot i - 1.
		purchase.weapons = new StoreItem_Weapon[MenuWeaponNames.Length - 1];
		for (int i = 1; i < MenuWeaponNames.Length; i++)
		{
			purchase.weapons[i - 1] = new StoreItem_Weapon { productID = "weapon_" + MenuWeaponNames[i].ToLowerInvariant(), weapon = weapons[i] };
		}
		purchase.levels = new[] { new StoreItem_Level { productID = "level_b", level = levelB } };
		// Only outfit index 1 is sold. Outfit 0 has no store item.
		purchase.outfits = new[] { new StoreItem_Babe { productID = "outfit_1", babe = outfits[1] } };

		// Quit dialog, toggled by Escape.
		GameObject quitRoot = Kit.Obj("Quit");
		MainMenu_Quit quit = Kit.Add<MainMenu_Quit>(quitRoot);
		// The dialog panel is a child of the quit root, and its yes and cancel buttons call back
		// into the quit component.
		quit.guiPanel = Kit.Panel("QuitDialog", quitRoot.transform);
		Kit.Label("QuitQuestion", quit.guiPanel.transform, "quit the game?");
		Kit.Caption(Kit.Btn("QuitYes", quit.guiPanel.transform, 400, 280, () => quit.OnQuitClick()), "yes");
		Kit.Caption(Kit.Btn("QuitCancel", quit.guiPanel.transform, 560, 280, () => quit.OnCancelClick()), "cancel");
	}

	// A level button with its labels and lock art.
	static MainMenu_Menu_Play MenuLevel(string name, string title, Transform parent, float x, float y, int levelID, int starsToUnlock, MainMenu_Menu mainMenu)
	{
		// Builds the button, attaches the play component, and fills in the level ID, the star
		// threshold, the labels and both sets of locked and unlocked art. The component is
		// returned so callers can refer to it later.
		Button b = Kit.Btn(name, parent, x, y);
		MainMenu_Menu_Play play = Kit.Add<MainMenu_Menu_Play>(b.gameObject);
		play.button = b.gameObject;
		play.mainMenu = mainMenu;
		play.levelID = levelID;
		play.starsToUnlock = starsToUnlock;
		play.buttonLabel = Kit.Caption(b, "play");
		// The stars label is created without text, unlike the name label, which gets the title.
		play.starsLabel = Kit.Label(name + "Stars", b.transform);
		play.nameLabel = Kit.Label(name + "Name", b.transform, title);
		// White is the label color when the level is unlocked, gray when it is locked.
		play.labelUnlockedColor = Color.white;
		play.labelLockedColor = Color.gray;
		play.gradientSprite = Kit.Picture(name + "Gradient", b.transform);
		play.lockSprite = Kit.Picture(name + "Lock", b.transform);
		play.unlockedBackground = Kit.Picture(name + "UnlockedBackground", b.transform);
		play.lockedBackground = Kit.Picture(name + "LockedBackground", b.transform);
		b.onClick.AddListener(() => play.OnClick());
		return play;
	}

	// A shop buy button (weapons and outfits share the class).
	static MainMenu_Shop_BuyBabeOutfit MenuBuyButton(string name, Transform parent, float x, float y, List<Button> all)
	{
		Button b = Kit.Btn(name, parent, x, y);
		Kit.Caption(b, "buy");
		// The same component type is used for weapon buy buttons as well as outfit buy buttons.
		MainMenu_Shop_BuyBabeOutfit buy = Kit.Add<MainMenu_Shop_BuyBabeOutfit>(b.gameObject);
		b.onClick.AddListener(() => buy.OnClick());
		// Adds the button to the caller's list, so one list gathers the buy buttons from both shop
		// loops.
		all.Add(b);
		return buy;
	}

	// Scenes 2 and 4: the load screen of a level; its GUI survives the load until a tap.
	static void BuildLoadScreen(int level)
	{
		// Every element is created under one panel, which the load screen component holds as
		// guiPanel.
		GameObject gui = Kit.Panel("LoadScreenGUI");
		Kit.Picture("LoadScreenBackground", gui.transform);
		Text tap = Kit.Label("TapToPlay", gui.transform, "tap to play");
		Image loading = Kit.Picture("LoadingSprite", gui.transform);
		Text loadingText = Kit.Label("LoadingText", gui.transform, "loading...");
		Text weaponName = Kit.Label("WeaponName", gui.transform);
		// Builds one entry per weapon name, each pairing the weapon ID, its display name and a
		// sprite. The screen can then show the sprite and name for a given ID.
		LoadScreenWeapon[] weapons = new LoadScreenWeapon[MenuWeaponNames.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i] = new LoadScreenWeapon { weaponID = i, weaponName = MenuWeaponNames[i], weaponSprite = Kit.Picture("WeaponSprite" + MenuWeaponNames[i], gui.transform).gameObject };
		}
		// Three character sprites are created, named BabeSprite0 to BabeSprite2.
		GameObject[] babes = new GameObject[3];
		for (int i = 0; i < babes.Length; i++) babes[i] = Kit.Picture("BabeSprite" + i, gui.transform).gameObject;

		Level_LoadScreen screen = Kit.Add<Level_LoadScreen>(Kit.Obj("LoadScreen"));
		screen.guiPanel = gui;
		screen.tapToPlayText = tap.gameObject;
		screen.loadingSprite = loading.gameObject;
		screen.loadingText = loadingText.gameObject;
		screen.weaponNameLabel = weaponName;
		screen.weaponSprites = weapons;
		screen.babeSprites = babes;
		// level is the scene ID the screen loads; the calling code supplies it.
		screen.levelToLoad = level;
		// Both flags are set on every load screen built here.
		screen.autoDestroy = false;
		screen.tutorialDoneOverride = true;
	}

	// Scene 8: three characters under PlayerGroup with the social animations, and the viewer's buttons.
	static void BuildViewer()
	{
		GameObject cam = Kit.Obj("Main Camera", null, 0, 1, -5);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject group = Kit.Obj("PlayerGroup");
		for (int i = 0; i < 3; i++)
		{
			// The three characters are spaced 1.2 units apart along x: i = 0, 1, 2 gives -1.2, 0
			// and 1.2.
			GameObject c = Kit.Obj("Character" + (i + 1), group.transform, (i - 1) * 1.2f, 0, 0);
			Kit.Model(c, 0.5f, 1.8f, 0.4f);
			Animator anim = Kit.Add<Animator>(c);
			anim.defaultState = "Idle";
			anim.AddState("Idle", Kit.Clip("Idle", 2f, true));
			// Each pair gives a mood and how many numbered clips it has. That is 5 + 9 + 6 + 3 =
			// 23 social states, plus Idle, for 24 states per character.
			foreach (var (kind, count) in new[] { ("Angry", 5), ("Happy", 9), ("Negative", 6), ("Sorrow", 3) })
			{
				for (int n = 1; n <= count; n++)
				{
					// The "00" format pads the number to two digits, so mood Happy with n = 3
					// gives "Social_Happy_03". The state name is also used as the clip name.
					string state = "Social_" + kind + "_" + n.ToString("00");
					anim.AddState(state, Kit.Clip(state, 3f, true));
				}
			}
		}
		// The play manager is added on its own object after all three characters have been
		// created.
		Kit.Add<PlayManager>(Kit.Obj("PlayManager"));
	}
}
