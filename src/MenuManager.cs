/*
 * Drives the main menu. On Start it shows the privacy notice or the main menu, depending on
 * whether acceptance was saved, then applies the saved music and effects volumes and the chosen
 * banner material. Button handlers switch between the main, levels and options panels. Closing
 * options reads the toggles and sliders back and saves them. Slider values from 0 to 1 map to
 * mixer decibels through GetVolume and back through SliderValue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MenuManager : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject menuLevels;
	public GameObject menuOptions;
	public GameObject menuImage;
	public GameObject menuPrivacyPolicy;

	float musVol;
	public AudioMixer masterMixer;
	public AudioMixer effectsMixer;
	public UISlider sliderMus;
	public UISlider sliderEff;
	public List<Material> materialsEnvironment;
	int numColor;

	AudioSource audioSource;
	bool isNeedAudio;

	GameObject[] banners;

	void Start () {
		audioSource = GetComponent<AudioSource>();

		// When acceptance was saved, HideMenuLevels runs here while isNeedAudio is still false, so
		// startup plays no click sound.
		if (SaveSystem.LoadPrivacy())
		{
			menuImage.SetActive(true);
			HideMenuLevels();
		}
		else
		{
			menuPrivacyPolicy.SetActive(true);
			ShowAllMenu(false);
		}
		

		isNeedAudio = true;

		banners = GameObject.FindGameObjectsWithTag("Banner");

		OptionsData options = SaveSystem.LoadOptions();
		// Without saved options the mixers keep their current values and the banners are not
		// recoloured.
		if (options == null)
			return;
		SetMusic(options.musicVol);
		SetEffects(options.effectsVol);
		// A negative saved index leaves numColor at its current value, zero on a fresh start.
		if (options.numMaterial >= 0)
			numColor = options.numMaterial;
		for (int i = 0; i < banners.Length; i++)
		{
			banners[i].GetComponent<Renderer>().material = materialsEnvironment[numColor];
		}
	}

	public void GoToPrivacyPolicy()
    {
		Application.OpenURL(AllStrings.privacyPolicy);
    }

	public void AcceptPrivacyPolicy()
    {
		SaveSystem.SavePrivacy();
		menuImage.SetActive(true);
		HideMenuLevels();
	}

	//вызов из UI Button
	public void PlayAudioOnClick()
	{
		audioSource.Play();
	}

	public void ShowAllMenu(bool isNeedShow)
    {
		mainMenu.SetActive(isNeedShow);
		menuLevels.SetActive(isNeedShow);
		menuImage.SetActive(isNeedShow);
		menuOptions.SetActive(isNeedShow);
	}

	public void HideMenuLevels()
	{
		if (isNeedAudio)
		{
			audioSource.Play();
		}
		menuLevels.SetActive(false);
		menuOptions.SetActive(false);
		menuPrivacyPolicy.SetActive(false);
		mainMenu.SetActive(true);
	}

	public void HideMenuOptions()
	{
		audioSource.Play();
		UIToggle[] toggles = GetComponentsInChildren<UIToggle>();
		Debug.Log(toggles.Length);
		// If several toggles are on, the last one wins; if none is on, numColor keeps its previous
		// value.
		for(int i = 0;i < toggles.Length; i++)
		{
			if (toggles[i].value)
			{
				numColor = i;
			}
			
		}
		for (int i = 0; i < banners.Length; i++)
		{
			banners[i].GetComponent<Renderer>().material = materialsEnvironment[numColor];
		}

		// Saves the slider positions from 0 to 1, not decibels; Start turns them back into
		// decibels through SetMusic and SetEffects.
		SaveSystem.SaveOptions(numColor,sliderMus.value, sliderEff.value);
		
		menuOptions.SetActive(false);
		mainMenu.SetActive(true);
	}

	public void HideShowMainMenu(bool isNeedShow)
	{
		mainMenu.SetActive(isNeedShow);
	}

	public void ContinueClick()
	{
		audioSource.Play();
		mainMenu.SetActive(false);
		menuLevels.SetActive(true);
	}

	public void OptionsClick()
	{
		audioSource.Play();
		mainMenu.SetActive(false);
		menuOptions.SetActive(true);

		float valueMus, valueEff;
		masterMixer.GetFloat("musicVol", out valueMus);
		sliderMus.value = SliderValue(valueMus);
		effectsMixer.GetFloat("effectsVol", out valueEff);
		sliderEff.value = SliderValue(valueEff);
		// Uses the same child-order toggle index that HideMenuOptions reads back into numColor.
		GetComponentsInChildren<UIToggle>()[numColor].value = true;
	}

	float SliderValue(float mixerValue)
	{
		// Inverse of GetVolume: -80 dB gives 0, and -40 to 0 dB give 0 to 1; for example, -20 dB
		// gives 0.5.
		return mixerValue == -80 ? 0 : (mixerValue + 40) / 40;
	}

	public void SetMusic(float musicLvl)
	{ 
		masterMixer.SetFloat("musicVol", GetVolume(musicLvl)); 
	}

	float GetVolume(float sliderValue)
	{
		// A slider at 0 mutes at -80 dB; other values map linearly onto -40 to 0 dB, so 0.5 gives
		// -20 dB and 1 gives 0 dB.
		return sliderValue == 0 ? -80f : sliderValue * 40f - 40f;
	}


	public void SetEffects(float effectsLvl)
	{
		effectsMixer.SetFloat("effectsVol", GetVolume(effectsLvl)); 
	}

	public void NewGame()
	{
		audioSource.Play();
		// Resets the static level index before loading build scene 1.
		LevelManager.numLevel = 0;
		SceneManager.LoadScene(1);
	}

	public void RateApp()
	{
		Application.OpenURL(AllStrings.google_play);
	}

	public void Exit()
	{
		audioSource.Play();
		Application.Quit();
	}
}
