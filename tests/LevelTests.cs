/*
 * Drives the level that Scenes.Level builds, as a player would: messages sent to named objects
 * stand for clicks, touches, drags and sword contacts, and direct calls on Health, MP and
 * Sword.state set up each situation. Each test checks active panels, component fields,
 * Time.timeScale, the static counters and the captured output. Send and Pause run one frame after
 * their message, Contact runs none and Hit runs ten, so the frame count between steps decides what
 * each assertion sees.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// LoadScene only queues scene 1; the frame that Load runs swaps it in and gives every active
	/// script its Awake, Start, Update and OnGUI once.
	/// </summary>
	public LevelTests() { Load(1); }

	static Sword Sword { get { return C<Sword>("Sword"); } }
	static AudioSource Music { get { return C<AudioSource>("Music"); } }
	/// <summary>
	/// Reports the named object's collider to the sword as a trigger contact, without running a
	/// frame.
	/// </summary>
	static void Contact(string name) { O("Sword").SendMessage("OnTriggerStay", C<Collider>(name)); }
	// One swing: a contact, then the frames until the sword may hit again (timeBetweenBullets, 0.15 s).
	static void Hit(string name) { Contact(name); Frames(10); }
	static void Pause() { Send("PauseButton", "OnClick"); }

	[Fact]
	public void PauseTogglesTimeMusicAndMenu()
	{
		Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.False(Music.isPlaying);
		Assert.True(O("PauseMenu").activeSelf);
		Pause();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Music.isPlaying);
		Assert.False(O("PauseMenu").activeSelf);
		Pause();
		// Hide, sent with the panel itself as its argument, must both deactivate the panel and
		// turn its fade tween on.
		Send("PauseManager", "Hide", O("PauseMenu"));
		Assert.False(O("PauseMenu").activeSelf);
		Assert.True(C<TweenAlpha>("PauseMenu").enabled);
		Send("PlayButton", "OnClick");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void ReloadKeepsTheLevelAndMenusLeaveTheLevel()
	{
		int level = LevelManager.numLevel;
		Pause();
		Send("PauseManager", "ReloadLevel");
		// Equal before and after: the reload took one off, and the new level's Start added it
		// back.
		Assert.Equal(level, LevelManager.numLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(O("PauseMenu").activeSelf);
		Send("PauseManager", "RateApp");
		Assert.Contains("OpenURL " + AllStrings.google_play, output.ToString());
		Assert.Equal(0, Time.timeScale);
		Send("PauseManager", "Exit");
		Assert.Contains("Application.Quit", output.ToString());
		Send("PauseManager", "GoToMainMenu");
		Assert.NotNull(O("MenuManager"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayerDownEndsTheGameUntilTheVideoRespawnsThePlayer()
	{
		C<Health>("Player").TakeDamage(1000);
		// 1000 damage clamps health to 0 and sets isDown; two frames let the scripts react and
		// open the player's game-over panel.
		Frames(2);
		Assert.True(O("GameOverPlayer").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Pause();
		Assert.False(O("PauseMenu").activeSelf);
		UIButton respawn = C<UIButton>("RespawnButton");
		Assert.False(respawn.enabled);
		Assert.Equal(0.3f, C<TweenAlpha>("RespawnLabel").to);
		// Ads waits 2 s of unscaled time from its creation. 120 frames of 1/60 s make 2 s by
		// themselves, and they count even though timeScale is 0, so the video is then loaded and
		// the button is enabled with its fade at 1.
		Frames(120);
		Assert.True(respawn.enabled);
		Assert.Equal(1f, C<TweenAlpha>("RespawnButton").to);
		Send("PauseManager", "Respawn");
		Assert.Contains("rewarded video shown", output.ToString());
		Assert.Equal(100, C<Health>("Player").health);
		Assert.False(O("GameOverPlayer").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Music.isPlaying);
		Pause();
		Assert.True(O("PauseMenu").activeSelf);
	}

	[Fact]
	public void KingAtZeroShowsTheKingsGameOver()
	{
		C<Health>("King").TakeDamage(100);
		Frames(1);
		Assert.True(O("GameOverKing").activeSelf);
		Assert.False(O("GameOverPlayer").activeSelf);
	}

	[Fact]
	public void KillingEveryEnemyWinsTheLevel()
	{
		Sword.state = Sword.State.PlayerFight;
		// Four hits of 25 take Enemy1 from 100 to 0. Hit's 10 frames (about 0.167 s) outlast the
		// 0.15 s gap between hits, so each hit counts.
		for (int i = 0; i < 4; i++)
			Hit("Enemy1");
		Frames(2);
		Assert.False(O("WinMenu").activeSelf);
		for (int i = 0; i < 4; i++)
			Hit("Enemy2");
		Frames(2);
		Assert.True(O("WinMenu").activeSelf);
		Assert.True(C<ParticleSystem>("WinParticles").isPlaying);
		Assert.Equal(0, Time.timeScale);
		Pause();
		Assert.False(O("PauseMenu").activeSelf);
	}

	[Fact]
	public void PlayerSwordEarnsCoinsAndAggroOnlyWhileBothLive()
	{
		Sword.state = Sword.State.PlayerFight;
		// A contact over several steps of one swing hits once.
		Contact("Enemy1");
		Frames(1);
		Contact("Enemy1");
		// 100 − 25 = 75 and 0 + 5 = 5: the second contact, one frame into the same swing, added
		// neither damage nor coins.
		Assert.Equal(75, C<Health>("Enemy1").health);
		Assert.Equal(5, CoinsManager.coins);
		Frames(10);
		Hit("Enemy1");
		// After Frames(10) a new swing lands: 75 − 25 = 50 and 5 + 5 = 10 coins, and Enemy1 now
		// lists the player as its foe.
		Assert.Equal(50, C<Health>("Enemy1").health);
		Assert.True(C<ParticleSystem>("HitParticles1").isPlaying);
		Assert.Equal(10, CoinsManager.coins);
		Assert.Equal(new[] { O("Player") }, C<HumanoidController>("Enemy1").enemies);
		Hit("Enemy1");
		Hit("Enemy1");
		// Four hits in all take Enemy1 to 0 (100 − 4 × 25), yet the total is expected to be 15,
		// not 20.
		Assert.Equal(15, CoinsManager.coins);
		// With the player down, a hit still costs Enemy2 25 health but earns no coins and gives it
		// no foe.
		C<Health>("Player").TakeDamage(1000);
		Hit("Enemy2");
		Assert.Equal(75, C<Health>("Enemy2").health);
		Assert.Equal(15, CoinsManager.coins);
		Assert.Empty(C<HumanoidController>("Enemy2").enemies);
		Hit("King");
		Assert.Equal(100, C<Health>("King").health);
	}

	[Fact]
	public void SwordStateChoosesWhatIsHit()
	{
		Sword.state = Sword.State.KingFight;
		Hit("Enemy1");
		Assert.Equal(75, C<Health>("Enemy1").health);
		Assert.Equal(0, CoinsManager.coins);
		Assert.Empty(C<HumanoidController>("Enemy1").enemies);
		Sword.state = Sword.State.OtherFight;
		Sword.enemy = O("King");
		Hit("Enemy2");
		Hit("King");
		Assert.Equal(100, C<Health>("Enemy2").health);
		Assert.Equal(75, C<Health>("King").health);
		// Under BossFight the King is not hit again and stays at 75, while Enemy2 drops to 75;
		// under NoFight it stays there.
		Sword.state = Sword.State.BossFight;
		Hit("King");
		Hit("Enemy2");
		Assert.Equal(75, C<Health>("King").health);
		Assert.Equal(75, C<Health>("Enemy2").health);
		Sword.state = Sword.State.NoFight;
		Hit("Enemy2");
		Assert.Equal(75, C<Health>("Enemy2").health);
	}

	[Fact]
	public void CoinsLabelShowsTheTotalFromZero()
	{
		CoinsManager.coins = 7;
		// A level load starts the coin label at 0 whatever the static held (7 here); setting 12
		// shows after one frame.
		Load(1);
		UILabel label = C<UILabel>("Coins");
		Assert.Equal("0", label.text);
		CoinsManager.coins = 12;
		Frames(1);
		Assert.Equal("12", label.text);
		Color original = label.color;
		label.color = new Color(1, 1, 1, 1);
		Send("Coins", "TweenStop");
		Assert.False(C<TweenColor>("Coins").enabled);
		Assert.Equal(original, label.color);
	}

	[Fact]
	public void HudRaisesItsButtonEvents()
	{
		Send("HUD", "AttackButtonPressed");
		string raised = "";
		HUD hud = HUD.Instance();
		hud.OnAttackButtonPressed += () => raised += "attack ";
		hud.OnHealButtonPressed += () => raised += "heal ";
		hud.OnBoomAttackButtonPressed += () => raised += "boom";
		// A release of W in one frame counts as the attack button. The handlers added after the
		// first press fire in order, giving "attack heal boom".
		Engine.keysUp.Add(KeyCode.W);
		Frames(1);
		Send("HUD", "HealButtonPressed");
		Send("HUD", "BoomAttackButtonPressed");
		Assert.Equal("attack heal boom", raised);
	}

	[Fact]
	public void JoystickFollowsOneFingerWithinItsReach()
	{
		Joystick joystick = C<Joystick>("Joystick");
		Transform knob = O("joystickImage").transform;
		// Screen pixels scale by 640/1080 ≈ 0.593. A press at (1060, 640) is 100 pixels right of
		// and above the centre (960, 540) of the screen, so the pad and knob go to about (59.3,
		// 59.3), and the 180-pixel reach is about 106.7.
		float scale = 640f / 1080, maxDist = 180 * scale;
		Touch(0, 1060, 640);
		Send("Joystick", "OnPress", true);
		Vector3 press = new Vector3(100 * scale, 100 * scale);
		Assert.Equal(press, O("joystickBG").transform.localPosition);
		Assert.Equal(press, knob.localPosition);
		Touch(0, 1960, 640);
		Send("Joystick", "OnDrag", Vector2.zero);
		// The drag to x 1960 is 1000 pixels away, beyond reach: the knob stops at the reach and
		// the direction has length 1.
		Assert.Equal(maxDist, (press - knob.localPosition).magnitude, 3);
		Assert.Equal(1, ((Vector3)joystick.GetDirection()).magnitude, 3);
		Vector3 dragged = knob.localPosition;
		Touch(1, 0, 0);
		Send("Joystick", "OnPress", true);
		Send("Joystick", "OnDrag", Vector2.zero);
		// A second finger, id 1, can neither press nor drag the knob away from finger 0.
		Assert.Equal(dragged, knob.localPosition);
		Touch(0, 0, 0);
		Send("Joystick", "OnPress", false);
		Assert.Equal(press, knob.localPosition);
		Assert.Equal(Vector2.zero, joystick.GetDirection());
		Touch(1, 960, 540);
		Send("Joystick", "OnPress", true);
		// Reset zeroes the direction while finger 1 holds the pad; afterwards a press by a new
		// finger, id 2, is taken and re-centres the knob at the press point.
		joystick.Reset();
		Assert.Equal(Vector2.zero, joystick.GetDirection());
		Touch(2, 1060, 640);
		Send("Joystick", "OnPress", true);
		Assert.Equal(press, knob.localPosition);
	}

	static void Touch(int id, float x, float y)
	{
		UICamera.currentTouchID = id;
		UICamera.currentTouch.pos = new Vector2(x, y);
	}

	[Fact]
	public void DragTurnsTheCamera()
	{
		Send("TouchArea", "OnDrag", new Vector2(30, 15));
		Vector3 turn = O("Camera").transform.localEulerAngles;
		// A (30, 15) drag gives 30 / 19.2 × 3 ≈ 4.69° about the vertical axis and −15 / 19.2 × 3 ≈
		// −2.34° about the horizontal one.
		Assert.Equal(30 / 19.2f * 3, turn.y, 2);
		Assert.Equal(-15 / 19.2f * 3, turn.x, 2);
	}

	[Fact]
	public void FpsShowsTheSmoothedUnscaledFrameTime()
	{
		// After the first frame the reading is a tenth of the 1/60 s step, 1.7 ms. With time
		// stopped it still reaches 16.7 ms (60 fps) within 200 frames, because the frame time is
		// unscaled.
		Assert.Equal(new[] { "1.7 ms (600 fps)" }, Engine.labels);
		Time.timeScale = 0;
		Frames(200);
		Assert.Equal(new[] { "16.7 ms (60 fps)" }, Engine.labels);
	}

	[Fact]
	public void ManaBarFollowsManaWithinItsBounds()
	{
		MP mp = C<MP>("MP");
		mp.TakeMP(30);
		Frames(1);
		// 70 left of 100 shows as 0.7. A cost of 500 stops at 0, and 150 set directly is cut back
		// to 100 by the next frame.
		Assert.Equal(0.7f, C<UIProgressBar>("MPBar").value, 3);
		mp.TakeMP(500);
		Assert.Equal(0, mp.health);
		mp.health = 150;
		Frames(1);
		Assert.Equal(100, mp.health);
	}

	[Fact]
	public void SoldierIconsCountDownToZeroAndDim()
	{
		// The level starts with one soldier of type 0 and none of type 1; an empty slot shows at
		// alpha 170/255.
		Assert.Equal(new[] { 1, 0 }, SoldiersInGame.countSoldiersOnScene);
		Assert.Equal("x 1", C<UILabel>("SoldierLabel0").text);
		Assert.Equal(1f, C<UITexture>("SoldierIcon0").color.a);
		Assert.Equal(170 / 255f, C<UITexture>("SoldierIcon1").color.a);
		Send("Soldier", "RemoveSoldierOnUI");
		Send("Soldier", "RemoveSoldierOnUI");
		Assert.Equal("x 0", C<UILabel>("SoldierLabel0").text);
		Assert.Equal(0, SoldiersInGame.countSoldiersOnScene[0]);
		Assert.Equal(170 / 255f, C<UITexture>("SoldierIcon0").color.a);
	}

	[Fact]
	public void BuyCountShowsPlusN()
	{
		Send("BuyCount", "SetCountPlus", 3);
		Assert.Equal("+ 3", C<UILabel>("BuyCount").text);
	}

	[Fact]
	public void HpFillFlashesAndGetsItsColourBack()
	{
		UITexture fill = C<UITexture>("HPFill");
		Color original = fill.color;
		Send("HPFill", "TweenColor", true);
		Assert.True(C<TweenColor>("HPFill").enabled);
		fill.color = new Color(1, 1, 1, 1);
		Send("HPFill", "TweenColor", false);
		Assert.False(C<TweenColor>("HPFill").enabled);
		Assert.Equal(original, fill.color);
	}

	[Fact]
	public void ShareSendsOneIntentUntilFocusReturns()
	{
		Send("Share", "ShareText");
		// The second ShareText, sent before focus comes back, sends nothing, so the output holds a
		// single putExtra.
		Send("Share", "ShareText");
		Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, " + AllStrings.http_app + ")", output.ToString());
		Assert.Contains("setType(text/plain)", output.ToString());
		Assert.Contains("createChooser(android.content.Intent, Share your high score)", output.ToString());
		Assert.Single(Regex.Matches(output.ToString(), "putExtra"));
		Send("Share", "OnApplicationFocus", true);
		// ShareWin sits under the win panel, so the panel is shown and a frame is run to wake it
		// before it shares the winner's text, with AllStrings.win placed ahead of the link.
		O("WinMenu").SetActive(true);
		Frames(1);
		Send("ShareWin", "ShareText");
		Assert.Contains("EXTRA_TEXT, " + AllStrings.win + AllStrings.http_app + ")", output.ToString());
	}
}
