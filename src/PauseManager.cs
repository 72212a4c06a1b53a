/*
 * Runs in-game pause and end states. Each frame it checks whether the player is down or the king
 * has no health left, or whether the level reports a win; it then freezes time, opens the matching
 * menu and detaches the pause button's click handlers. Most actions go through PausePlayGameTime,
 * which flips timeScale between 0 and 1 and toggles the main music, so its calls must pair up.
 * Respawn restores the saved click list and resumes play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject menuGameOverPlayer;
    public GameObject menuGameOverKing;
    public GameObject menuRateApp;
    public GameObject menuWin;

    public Health playerHealth;
    public Health kingHealth;

    public AudioSource audioMain;
    public GameObject labelGameObj;
    public LevelManager levelManager;

    public GameObject winParticles;

    UIEventTrigger pauseEvent;
    /// <summary>
    /// Saved at Start so it can be put back after a game over or a win has cleared the pause
    /// button's onClick.
    /// </summary>
    List<EventDelegate> onPauseClick;
    bool isGameOver;
    bool isGameWin;
    GameObject pause;
    GameObject play;
    AudioSource audioSource;

    public Ads ads;
    RespawnButtonEnable respawnScript;
    ParticleSystem ps;

    void Start()
    {
        // Takes the first child as the pause control and the second as the play control.
        pause = transform.GetChild(0).gameObject;
        play = transform.GetChild(1).gameObject;
        pauseEvent = pause.GetComponent<UIEventTrigger>();
        onPauseClick = pause.GetComponent<UIEventTrigger>().onClick;
        audioSource = GetComponent<AudioSource>();
        ps = winParticles.GetComponent<ParticleSystem>();
        respawnScript = menuGameOverPlayer.GetComponentInChildren<RespawnButtonEnable>();
    }

    void Update()
    {
        // isGameOver latches so the menus open once; a win is only checked in frames without a new
        // game over.
        if ((playerHealth.isDown || kingHealth.health <= 0) && !isGameOver)
        {
            isGameOver = true;
            PausePlayGameTime();

            pauseEvent.onClick = null;
            // Both menus can open in the same frame when the player and the king fall together.
            if (playerHealth.isDown)
            {
                menuGameOverPlayer.SetActive(true);
                respawnScript.ResetParams();
            }
            if (kingHealth.health <= 0)
                menuGameOverKing.SetActive(true);
        }
        else if (levelManager.gameIsWin && !isGameWin)
        {
            winParticles.SetActive(true);
            // Simulate with the unscaled delta advances the particles while timeScale is 0, when
            // normal playback would stand still.
            ps.Simulate(Time.unscaledDeltaTime, true, false);
            isGameWin = true;
            PausePlayGameTime();
            menuWin.SetActive(true);
            pauseEvent.onClick = null;
        }
        if (winParticles.activeSelf)
        {
            ps.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    public void Respawn()
    {
        // Starts the rewarded video and respawns straight away, without waiting for the video's
        // outcome.
        ads.StartVideoRewarded();

        respawnScript.ResetParams();
        pauseEvent.onClick = onPauseClick;
        audioMain.volume = 1;
        audioSource.Play();
        // This second flip undoes the pause made when the game over was detected.
        PausePlayGameTime();
        menuGameOverPlayer.SetActive(false);
        playerHealth.Respawn();
        isGameOver = false;
    }

    IEnumerator CoroutineRespawn()
    {
        audioSource.Play();
        ads.StartVideoRewarded();
        yield return new WaitForSeconds(1f);
        respawnScript.ResetParams();
        pauseEvent.onClick = onPauseClick;
        audioMain.volume = 1;
        PausePlayGameTime();
        menuGameOverPlayer.SetActive(false);
        playerHealth.Respawn();
        isGameOver = false;
    }

    public void RateApp()
    {
        Application.OpenURL(AllStrings.google_play);
        // Flips time, so the game is expected to be paused while the rate menu is shown.
        PausePlayGameTime();
        menuRateApp.SetActive(false);
    }
    // UI
    public void PauseButtonPressed()
    {
        PausePlayGameTime();
        mainMenu.SetActive(!mainMenu.activeSelf);
        audioSource.Play();
    }

    void PausePlayGameTime()
    {
        // Toggles rather than sets: 0 becomes 1 and any other scale becomes 0, and the main music
        // pauses or resumes with it.
        Time.timeScale = (Time.timeScale == 0) ? 1 : 0;
        if (audioMain.isPlaying)
            audioMain.Pause();
        else
            audioMain.Play();
    }

    public void Hide(GameObject obj)
    {
        // The object is hidden first, then its TweenAlpha, if present, is enabled so the fade runs
        // when the object is next activated.
        obj.SetActive(false);
        TweenAlpha tween = obj.GetComponent<TweenAlpha>();
        if (tween != null)
            tween.enabled = true;
    }

    public void Play()
    {
        Time.timeScale = 1;
        audioMain.Play();
    }

    public void ReloadLevel()
    {
        audioSource.Play();
        LevelManager.numLevel--;
        // LoadScene completes later in the frame, so the flip below still runs; timeScale is
        // global and would otherwise stay 0 in the reloaded scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        PausePlayGameTime();
    }

    public void GoToMainMenu()
    {
        audioSource.Play();
        SceneManager.LoadScene(0);
        PausePlayGameTime();
    }

    public void Exit()
    {
        audioSource.Play();
        Application.Quit();
    }
}
