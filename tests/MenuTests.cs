using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void PrivacyPanelShowsAloneUntilConsentIsSaved()
	{
		// On the first load the privacy panel is the only menu shown, and the main menu, level
		// menu, image and options stay hidden until consent is given.
		Load(0);
		Assert.True(O("PrivacyPolicy").activeSelf);
		Assert.All(new[] { "MainMenu", "MenuLevels", "MenuImage", "MenuOptions" }, name => Assert.False(O(name).activeSelf));
		Send("MenuManager", "GoToPrivacyPolicy");
		Assert.Contains("OpenURL " + AllStrings.privacyPolicy, output.ToString());
		Send("MenuManager", "AcceptPrivacyPolicy");
		Assert.True(O("MainMenu").activeSelf && O("MenuImage").activeSelf);
		Assert.False(O("PrivacyPolicy").activeSelf);

		// Loading the scene again after accepting must skip the privacy panel and open the main
		// menu directly, so acceptance has to outlive the reload.
		Load(0);
		Assert.True(O("MainMenu").activeSelf && O("MenuImage").activeSelf);
		Assert.False(O("PrivacyPolicy").activeSelf || O("MenuLevels").activeSelf);
	}

	[Fact]
	public void MenusSwitchWithTheClickSound()
	{
		Load(0);
		AudioSource click = C<AudioSource>("MenuManager");
		Send("MenuManager", "ContinueClick");
		Assert.True(click.isPlaying);
		Assert.False(O("MainMenu").activeSelf);
		Assert.True(O("MenuLevels").activeSelf);
		// The level menu must play through the AudioSource on its own object, not through the menu
		// manager's source.
		Assert.Same(C<AudioSource>("MenuLevels"), C<MenuLevelsManager>("MenuLevels").audioSource);
		Send("MenuManager", "HideMenuLevels");
		Assert.True(O("MainMenu").activeSelf);
		Assert.False(O("MenuLevels").activeSelf);
		Send("MenuManager", "HideShowMainMenu", false);
		Assert.False(O("MainMenu").activeSelf);
		Send("MenuManager", "ShowAllMenu", true);
		Assert.True(O("MenuOptions").activeSelf && O("MenuImage").activeSelf);
		// Pausing the click first means the next isPlaying check can only pass if PlayAudioOnClick
		// starts it again.
		click.Pause();
		Send("MenuManager", "PlayAudioOnClick");
		Assert.True(click.isPlaying);
	}

	[Fact]
	public void OptionsMapVolumesToDecibelsAndComeBackOnTheNextStart()
	{
		Load(0);
		MenuManager menu = C<MenuManager>("MenuManager");
		Assert.Equal("Blue", C<Renderer>("Banner1").material.name);
		// The expected decibel values are 0.5 to -20 and 0 to -80; the sliders must later read
		// back these same raw values.
		Send("MenuManager", "SetMusic", 0.5f);
		Send("MenuManager", "SetEffects", 0f);
		float music, effects;
		menu.masterMixer.GetFloat("musicVol", out music);
		menu.effectsMixer.GetFloat("effectsVol", out effects);
		Assert.Equal(-20f, music);
		Assert.Equal(-80f, effects);
		Send("MenuManager", "OptionsClick");
		Assert.Equal(0.5f, C<UISlider>("SliderMusic").value);
		Assert.Equal(0f, C<UISlider>("SliderEffects").value);
		Assert.True(C<UIToggle>("ToggleBlue").value);
		// Choosing green only takes effect when the options menu closes, which is why Banner2 is
		// checked after HideMenuOptions.
		C<UIToggle>("ToggleGreen").value = true;
		Send("MenuManager", "HideMenuOptions");
		Assert.Equal("Green", C<Renderer>("Banner2").material.name);
		Assert.True(O("MainMenu").activeSelf);
		Assert.False(O("MenuOptions").activeSelf);

		// After a reload, the mixer levels and the green colour on both banners must still hold.
		Load(0);
		menu = C<MenuManager>("MenuManager");
		menu.masterMixer.GetFloat("musicVol", out music);
		menu.effectsMixer.GetFloat("effectsVol", out effects);
		Assert.Equal(-20f, music);
		Assert.Equal(-80f, effects);
		Assert.All(new[] { "Banner1", "Banner2" }, name => Assert.Equal("Green", C<Renderer>(name).material.name));
	}

	[Fact]
	public void NewGameStartsLevelOneRateOpensTheStoreExitQuits()
	{
		Load(0);
		Send("MenuManager", "RateApp");
		Assert.Contains("OpenURL " + AllStrings.google_play, output.ToString());
		Send("MenuManager", "Exit");
		Assert.Contains("Application.Quit", output.ToString());
		// Setting the level to 5 first proves that NewGame resets it to 1.
		LevelManager.numLevel = 5;
		Send("MenuManager", "NewGame");
		Assert.NotNull(O("LevelManager"));
		Assert.Equal(1, LevelManager.numLevel);
	}
}
