// The game's two scenes, built in code as their scene files would hold them, each script's fields wired as the
// inspector would. Art is a blank placeholder. The start registers them; the tests use them too.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
	/// <summary>
	/// Layer number put on each enemy below; the sword's mask is built from this same number (1
	/// &lt;&lt; 8 = 256), so the two stay matched only through this constant.
	/// </summary>
	public const int EnemyLayer = 8;

	/// <summary>
	/// Creates a named object, which the GameObject constructor adds to the scene's object list,
	/// and hangs it under parent when one is given. A child of an inactive parent keeps activeSelf
	/// true but is not activeInHierarchy, so its scripts get no Awake, Start or Update until the
	/// parent is shown.
	/// </summary>
	static GameObject Add(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	// Scene 0, the menu.
	public static void Menu()
	{
		GameObject root = Add("MenuManager");
		root.AddComponent<AudioSource>();
		MenuManager menu = root.AddComponent<MenuManager>();
		menu.mainMenu = Add("MainMenu", root);
		menu.menuLevels = Add("MenuLevels", root);
		menu.menuLevels.AddComponent<AudioSource>();
		MenuLevelsManager levels = menu.menuLevels.AddComponent<MenuLevelsManager>();
		levels.textureOpened = new Texture();
		levels.textureClosed = new Texture();
		menu.menuOptions = Add("MenuOptions", root);
		menu.menuImage = Add("MenuImage", root);
		// The only menu panel that starts inactive.
		menu.menuPrivacyPolicy = Add("PrivacyPolicy", root, false);
		menu.materialsEnvironment = new List<Material>();
		// One toggle a banner colour, in the order of materialsEnvironment.
		foreach (string colour in new[] { "Blue", "Red", "Green" })
		{
			menu.materialsEnvironment.Add(new Material { name = colour });
			// All three toggles share group 1, so turning one on turns the other two off (see
			// UIToggle.value). Toggle N stands for materialsEnvironment[N]: Blue 0, Red 1, Green
			// 2.
			Add("Toggle" + colour, menu.menuOptions).AddComponent<UIToggle>().group = 1;
		}
		menu.sliderMus = Add("SliderMusic", menu.menuOptions).AddComponent<UISlider>();
		menu.sliderEff = Add("SliderEffects", menu.menuOptions).AddComponent<UISlider>();
		menu.masterMixer = new AudioMixer();
		// Each mixer gets its parameter set to 0 up front, because this AudioMixer's GetFloat
		// returns false for a name that was never set.
		menu.masterMixer.SetFloat("musicVol", 0);
		menu.effectsMixer = new AudioMixer();
		menu.effectsMixer.SetFloat("effectsVol", 0);
		for (int i = 1; i <= 2; i++)
		{
			// Two root banners tagged Banner, both starting with the first material, Blue;
			// FindGameObjectsWithTag("Banner") returns them while they are active.
			GameObject banner = Add("Banner" + i);
			banner.tag = "Banner";
			banner.AddComponent<Renderer>().material = menu.materialsEnvironment[0];
		}
	}

	// Scene 1, a level.
	public static void Level()
	{
		// Every interface object of the level hangs under UI Root; the panels added inactive below
		// show only once something activates them.
		GameObject ui = Add("UI Root");
		ui.AddComponent<UIRoot>();
		Add("HUD", ui).AddComponent<HUD>();
		Add("joystickBG", ui);
		Add("joystickImage", ui);
		Add("Joystick", ui).AddComponent<Joystick>();
		// The drag area's TouchCamera is wired to the CameraNew on a separate root Camera object,
		// which turns by the deltaNorm it is given and zeroes it each Update.
		Add("TouchArea", ui).AddComponent<TouchCamera>().cameraNew = Add("Camera").AddComponent<CameraNew>();
		GameObject coins = Add("Coins", ui);
		// The gold colour is the label's starting value; the coins test changes it and expects
		// TweenStop to bring this value back.
		coins.AddComponent<UILabel>().color = new Color(1, 0.8f, 0, 1);
		coins.AddComponent<TweenColor>();
		coins.AddComponent<CoinsManager>();
		Add("FPS", ui).AddComponent<FPSDisplay>();
		// MP gets the progress bar on a sibling object; UIProgressBar clamps any value to the
		// range 0 to 1.
		Add("MP", ui).AddComponent<MP>().slider = Add("MPBar", ui).AddComponent<UIProgressBar>();
		GameObject fill = Add("HPFill", ui);
		fill.AddComponent<UITexture>().color = new Color(1, 0, 0, 1);
		fill.AddComponent<TweenColor>();
		fill.AddComponent<SliderFillHP>();
		GameObject buy = Add("BuyCount", ui);
		buy.AddComponent<UILabel>();
		buy.AddComponent<CountBuyManager>();
		GameObject icons = Add("SoldiersInGame", ui);
		icons.tag = "SoldiersInGame";
		icons.AddComponent<SoldiersInGame>();
		for (int i = 0; i < 2; i++)
		{
			// Icon i and its child SoldierLabel i go with index i of the soldier counts; the tests
			// read icons 0 and 1.
			GameObject icon = Add("SoldierIcon" + i, icons);
			icon.AddComponent<UITexture>();
			Add("SoldierLabel" + i, icon).AddComponent<UILabel>();
		}
		Add("Share", ui).AddComponent<NativeTextShare>();

		GameObject pauseObject = Add("PauseManager", ui);
		pauseObject.AddComponent<AudioSource>();
		PauseManager pause = pauseObject.AddComponent<PauseManager>();
		// Both buttons are bound to the PauseManager instance made just above: sending OnClick to
		// PauseButton or PlayButton runs PauseButtonPressed or Play through the trigger's delegate
		// list.
		Add("PauseButton", pauseObject).AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(pause.PauseButtonPressed));
		Add("PlayButton", pauseObject).AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(pause.Play));
		// The pause, game-over, rate and win panels all start inactive, and the pause panel's fade
		// tween starts disabled.
		pause.mainMenu = Add("PauseMenu", ui, false);
		pause.mainMenu.AddComponent<TweenAlpha>().enabled = false;
		pause.menuGameOverPlayer = Add("GameOverPlayer", ui, false);
		pause.menuGameOverKing = Add("GameOverKing", ui, false);
		pause.menuRateApp = Add("RateMenu", ui, false);
		pause.menuWin = Add("WinMenu", ui, false);
		// The winner's share sits under the inactive win panel, so it gets no Awake or Start until
		// WinMenu is shown. It is flagged to send the winner's text.
		Add("ShareWin", pause.menuWin).AddComponent<NativeTextShare>().isWinner = true;
		pause.labelGameObj = Add("LevelLabel", ui);
		pause.labelGameObj.AddComponent<UILabel>();
		pause.audioMain = Add("Music").AddComponent<AudioSource>();
		// Music is playing from the start, so pausing has something to stop.
		pause.audioMain.Play();
		pause.levelManager = Add("LevelManager").AddComponent<LevelManager>();
		pause.ads = Add("Ads").AddComponent<Ads>();
		pause.winParticles = Add("WinParticles", null, false);
		pause.winParticles.AddComponent<ParticleSystem>();
		// The respawn button lives inside the player's game-over panel, with both fades at 0.3.
		// Its RespawnButtonEnable shares the one Ads instance that the PauseManager holds.
		GameObject respawn = Add("RespawnButton", pause.menuGameOverPlayer);
		respawn.AddComponent<UIButton>();
		respawn.AddComponent<TweenAlpha>().to = 0.3f;
		RespawnButtonEnable respawnEnable = respawn.AddComponent<RespawnButtonEnable>();
		respawnEnable.ads = pause.ads;
		respawnEnable.label = Add("RespawnLabel", respawn).AddComponent<UILabel>();
		respawnEnable.label.gameObject.AddComponent<TweenAlpha>().to = 0.3f;

		GameObject player = Add("Player");
		player.AddComponent<Collider>();
		pause.playerHealth = player.AddComponent<Health>();
		Add("Soldier", player).AddComponent<SoldierOnUI>();
		GameObject swordObject = Add("Sword", player);
		swordObject.AddComponent<AudioSource>();
		Sword sword = swordObject.AddComponent<Sword>();
		sword.player = player;
		// 25 against Health's maxHealth of 100: four hits take a fresh enemy from 100 to 0.
		sword.damage = 25;
		sword.layerEnemy = 1 << EnemyLayer;
		GameObject king = Add("King");
		king.AddComponent<Collider>();
		pause.kingHealth = king.AddComponent<Health>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject enemy = Add("Enemy" + i);
			// LevelManager counts the level as won when every active object tagged Enemy has
			// health 0, so each enemy needs both this tag and a Health.
			enemy.tag = "Enemy";
			enemy.layer = EnemyLayer;
			enemy.AddComponent<Collider>();
			// Each enemy is worth 5 coins a hit, as Health.coins describes.
			enemy.AddComponent<Health>().coins = 5;
			enemy.AddComponent<HumanoidController>();
			Add("HitParticles" + i, enemy).AddComponent<ParticleSystem>();
		}
	}
}
