/*
 * Runs a gameplay level. Start applies the saved quality, waits for the intro cutscene to end,
 * then enables the level object for LevelNum, the saved character and the orbit camera. Fail and
 * complete flows pause every audio source, freeze time, show their panels and record progress in
 * PlayerPrefs key CompletedLevels. Next, skip and restart reload the scene with Global.Level set.
 * Pause/Resume and obj/OK share the audioSources field, so a resume call only unpauses what the
 * matching pause call captured. It also holds the pick button's target, the class-camera hand-off
 * and effect sounds for other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using IronSourceHelper;


public class Manager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake becomes the static manager; later instances leave it unchanged.
    /// </summary>
    public static Manager manager = null;

    public int CharacterIndex;
    public Transform[] Characters;

    public ThirdPersonOrbitCamBasic TPSCamControl;

    public int LevelNum;
    public GameObject[] levels;

    [Header("CutScene")]
    public bool showCutscene;
    public GameObject CutScene;
    public GameObject canvas;
    public bool EndCutScene;

    public GameObject ObjectivePenal;
    public GameObject PausePenal;
    public GameObject LevelCompletePenal;
    public GameObject LevelFailPenal;
    public GameObject RateUsPenal;
    public GameObject loading;
    public AudioClip levelCompleteSound;
    public AudioClip levelFailSound;
    public AudioSource source;
    public bool LevelCompSoundPlay=false;
    public AudioClip buttonClickSound;
    public GameObject nextLevelBtn;
    public AudioSource GamePlayMusic;
    public Sprite volOn;
    public Sprite volOff;
    public Button Volume;
    public GameObject vidNotPanel;

    public GameObject[] pauseVidBtns;
    public GameObject[] failVidBtns;

    public GameObject ResumePanel;
    public Image resumeLoading;

    public bool GPED;

    //PickBtn and its function

    public GameObject pickButton;
    public GameObject freezeBtn;

    public AudioClip PuzzleElementStickSound;
    public AudioClip QuizTypeSound;
    public AudioClip BellSound;


    public GameObject Arrow;


    public GameObject DirectionalLight;


    public AudioClip WrongQuesetionBuzzer;

    public GameObject[] ControlsToOff;
    bool oneTime;
    AudioSource[] audioSources;

    void Awake()
    {

        if (manager == null)
        {
            manager = this;
        }

    }

    IEnumerator Start()
    {
        int Quality = PlayerPrefs.GetInt("Quality");

        // Quality 0 turns the directional light off and uses flat white ambient light, 1 turns the
        // light on, and 2 leaves the scene lighting as authored.
        switch (Quality)
        {
            case 0:
                {
                    DirectionalLight.SetActive(false);
                    RenderSettings.ambientLight = Color.white;
                    break;
                }
            case 1:
                {
                    DirectionalLight.SetActive(true);
                    break;
                }
            case 2:
                {
                    break;
                }
        }

        GPED = false;
            // Without a cutscene, EndCutScene is set now so the wait below returns at once;
            // otherwise EndStarterCutScene must set it.
            if (!showCutscene)
        {
            EndCutScene = true;
            CutScene.SetActive(false);
        }
        if (GamePlayMusic)
        {
            GamePlayMusic.Play();
        }
        LevelCompSoundPlay = false;
        
             // LevelNum 0 in the inspector means the level comes from Global.Level, which level
             // selection or NextLevel sets before the scene loads.
             if (LevelNum == 0)
        {
            LevelNum = Global.Level;
        }
        canvas.SetActive(false);
        Arrow.SetActive(false);
        yield return new WaitUntil(() => EndCutScene == true);
        
        Camera.main.farClipPlane = 100;
        canvas.SetActive(true);


        CutScene.SetActive(false);
        Arrow.SetActive(true);

        // Levels are 1-based: LevelNum 3 enables levels[2]; numbers out of range enable no level
        // object.
        if (LevelNum > 0 &&LevelNum <= levels.Length)
        {
            levels[LevelNum - 1].SetActive(true);
        }
        
        // A missing key gives 0, so the first character is used by default.
        CharacterIndex = PlayerPrefs.GetInt("SelectedCharacter");

        Characters[CharacterIndex].gameObject.SetActive(true);

        TPSCamControl.player = Characters[CharacterIndex];

        TPSCamControl.enabled = true;
     
        source = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            Volume.GetComponent<Image>().sprite = volOff;
            Global.SoundOff();
        }
        if(Application.platform == RuntimePlatform.Android )
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                ConsoliAds.Instance.HideBanner();
                GA_Analytics.LogScreen("Level # " + LevelNum + " Started.");
            }
        }
        
    }

    public void OffControls()
    {
        for(int i=0; i<ControlsToOff.Length; i++)
        {
            ControlsToOff[i].SetActive(false);
        }
    }

    /// <summary>
    /// Zeroing both axes after the controls come back stops the character moving on input left over
    /// from before they were hidden.
    /// </summary>
    public void OnControls()
    {
        for (int i = 0; i < ControlsToOff.Length; i++)
        {
            ControlsToOff[i].SetActive(true);
        }
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
    }

    public void PlayWrongQuestionBuzzer()
    {
        source.PlayOneShot(WrongQuesetionBuzzer);
    }

    public void QuizTypeSoundPlay()
    {
        source.PlayOneShot(QuizTypeSound);
    }
    public void BellSoundPlay()
    {
        source.PlayOneShot(BellSound);
    }

    public void EndStarterCutScene()
    {
        EndCutScene = true;
    }

    public void checking()
    {
        GamePlayMusic.Play();
        Time.timeScale = 1.0f;
        GPED = false;
        ResumePanel.SetActive(false);
    }
    void Update()
    {
        if (LevelCompSoundPlay && !source.isPlaying)
        {
            source.PlayOneShot(levelCompleteSound);
        }
    }

    public void WatchVideoToResume()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            // The handler unsubscribes itself, so one watched video resumes the level once.
            ConsoliAds.onRewardedVideoAdCompletedEvent -= ResumeAfterVideo;
            ConsoliAds.onRewardedVideoAdCompletedEvent += ResumeAfterVideo;
            ConsoliAds.Instance.ShowRewardedVideo(0);
        }
        else
        {
            showVidNotPanel();
        }
    }

    public void ResumeAfterVideo()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= ResumeAfterVideo;
        ResumeLevel();
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= ResumeAfterVideo;
    }
    /// <summary>
    /// Clears the fail state and restarts time after a rewarded video; every level except 9 is sent
    /// EnemiesOffOnLevelResume, and the message needs no receiver.
    /// </summary>
    public void ResumeLevel()
    {
        LevelFailPenal.SetActive(false);
        GPED = false;
        // Undoes LevelFailProcessing's pause of every audio source and the music.
        AudioSource[] audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].UnPause();
        }
        GamePlayMusic.UnPause();
        if (LevelNum != 9)
        {
            levels[LevelNum - 1].transform.SendMessage("EnemiesOffOnLevelResume", SendMessageOptions.DontRequireReceiver);
        }
        Time.timeScale = 1.0f;
    }
    /// <summary>
    /// GPED is set at once and the fail screen follows after the given seconds, or 0.5 s when time
    /// is zero or negative.
    /// </summary>
    public void LevelFailed(float time)
    {
        GPED = true;
        if (time > 0)
        {
            Invoke("LevelFailProcessing", time);
        }
        else
        {
            Invoke("LevelFailProcessing", 0.5f);
        }
    }

    public void LevelFailProcessing()
    {
        // Cancels any other pending call, so several fail calls in quick succession do not queue
        // the fail screen again.
        CancelInvoke("LevelFailProcessing");
        AudioSource[] audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].Pause();
        }
        GamePlayMusic.Pause();
        source.PlayOneShot(levelFailSound);
        // Time is frozen after the fail sound starts; a zero time scale does not stop a one-shot
        // clip.
        Time.timeScale = 0.0f;
        LevelFailPenal.SetActive(true);
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                ConsoliAds.Instance.ShowInterstitial(4);
                ConsoliAds.Instance.ShowBanner(0);
                GA_Analytics.LogScreen("Level # " + LevelNum + " Failed.");
            }
        }
    }

    /// <summary>
    /// A delay of exactly 0 becomes 0.2 s; any other value is passed to Invoke as given.
    /// </summary>
    public void LevelComplete(float delay)
    {
        GPED = true;
        if (delay==0)
        {
            Invoke("LevelCompleteProcessing", 0.2f);
        }
        else
        {
            Invoke("LevelCompleteProcessing", delay);
        }
    }

    public void LevelCompleteProcessing()
    {
        AudioSource[] audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].Pause();
        }
        GamePlayMusic.Pause();
        // Makes Update replay the complete sound each time the source goes quiet, until the scene
        // is left.
        LevelCompSoundPlay = true;
        Global.Cash += 200;
        PlayerPrefs.SetInt("Cash", Global.Cash);
        Time.timeScale = 0.0f;
        // Level 5 hides the next-level button.
        if(LevelNum ==5)
        {
            nextLevelBtn.SetActive(false);
        }
        else
        {
            nextLevelBtn.SetActive(true);
        }
        LevelCompletePenal.SetActive(true);
        // The stored count only rises: finishing level 3 with 2 saved stores 3, while replaying
        // level 1 with 3 saved keeps 3.
        if (PlayerPrefs.HasKey("CompletedLevels"))
        {
            if (PlayerPrefs.GetInt("CompletedLevels") < LevelNum)
            {
                PlayerPrefs.SetInt("CompletedLevels", LevelNum);
            }
        }
        else
        {
            PlayerPrefs.SetInt("CompletedLevels", LevelNum);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                Global.GPE = 0;

                ConsoliAds.Instance.ShowInterstitial(3);

                ConsoliAds.Instance.ShowBanner(0);
                GA_Analytics.LogScreen("Level # " + LevelNum + " Completed.");


            }
        }
        

    }


    private void RatePanel()
    {
        RateUsPenal.SetActive(true);
    }
    /// <summary>
    /// Pauses all current audio, freezes time and opens the objectives panel; OK unpauses the same
    /// captured sources.
    /// </summary>
    public void obj()
    {
        audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].Pause();
        }

        Time.timeScale = 0.0f;
        ObjectivePenal.SetActive(true);
    }

    public void Pause()
    {
        audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].Pause();
        }
        if (GamePlayMusic != null)
        {
            GamePlayMusic.Pause();
        }
        Time.timeScale = 0.0f;
        PausePenal.SetActive(true);
    }

    public void Days()
    {
        SceneManager.LoadScene("LevelSelection");
    }
    /// <summary>
    /// Unpauses the sources captured by the last Pause or obj call, so one of those must run first.
    /// </summary>
    public void Resume()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].UnPause();
        }
        if (GamePlayMusic != null)
        {
            GamePlayMusic.Play();
        }
        source.Stop();
        Time.timeScale = 1.0f;
        PausePenal.SetActive(false);
    }
    public void OK()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].UnPause();
        }
        source.Stop();
        Time.timeScale = 1.0f;
        ObjectivePenal.SetActive(false);
    }

    public void NextLevel()
    {
        source.Stop();
        // Advances only if this level is recorded as complete, or is level 1; the scene is
        // reloaded with Global.Level set to the next number, and Start reads it when LevelNum in
        // the inspector is 0.
        if (LevelNum <= PlayerPrefs.GetInt("CompletedLevels") || LevelNum == 1)
        {
            Global.Level = LevelNum +1;
            Time.timeScale = 1.0f;
            Application.LoadLevel(Application.loadedLevel);
        }
    }
    public void MainMenu()
    {
        source.Stop();
        // Counts returns to the menu; Main_Menu shows its interstitial only when this reaches 1.
        Global.GP_MM++;
        SceneManager.LoadScene("MainMenu");
    }
    public void Restart()
    {
        source.Stop();
        Time.timeScale = 1.0f;

        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                ConsoliAds.Instance.ShowInterstitial(5);
            }
        }
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Reloads without the interstitial that Restart shows.
    /// </summary>
    public void RestartLCLF()
    {
        source.Stop();
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }





    public void RateUs()
    {
        RateUsPenal.SetActive(true);
    }
    public void Later()
    {
        RateUsPenal.SetActive(false);
    }
    public void Rate_yes()
    {
        Application.OpenURL("https://apps.example/details?id=com.example.schoolsim");
        Later();
    }
    public void buttonClickSoundPlay()
    {
        source.PlayOneShot(buttonClickSound);
    }

    public void VolumeOffOn()
    {
        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            Volume.GetComponent<Image>().sprite = volOn;
            Global.SoundOn();
        }
        else
        {
            Volume.GetComponent<Image>().sprite = volOff;
            Global.SoundOff();
        }
        Global.VolumeONOFF();
    }

    /// <summary>
    /// Records this level as complete the same way LevelCompleteProcessing does, so the next
    /// condition always holds afterwards: level 10 goes to the main menu, and any other level shows
    /// the loading panel and reloads one second later through snl with the next level number.
    /// </summary>
    public void skipNextLevel()
    {
        if (PlayerPrefs.HasKey("CompletedLevels"))
        {
            if (PlayerPrefs.GetInt("CompletedLevels") < LevelNum)
            {
                PlayerPrefs.SetInt("CompletedLevels", LevelNum);
            }
        }
        else
        {
            PlayerPrefs.SetInt("CompletedLevels", LevelNum);
        }

        if (LevelNum == 10)
        {
            Time.timeScale = 1.0f;
            Application.LoadLevel("MainMenu");
        }
        else if (LevelNum <= PlayerPrefs.GetInt("CompletedLevels") || LevelNum == 1)
        {
            Time.timeScale = 1.0f;
            Global.Level = LevelNum +1;
            loading.SetActive(true);
            Invoke("snl", 1.0f);
        }
    }

    public void snl()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void showVidNotPanel()
    {
        if(!vidNotPanel.activeSelf)
        {
            vidNotPanel.SetActive(true);
            vidNotPanel.GetComponent<TweenPosition>().ResetToBeginning();
            vidNotPanel.GetComponent<TweenPosition>().PlayForward();
            Invoke("vidNotPanelOff", 3.0f);
        }
    }

    public void vidNotPanelOff()
    {
        vidNotPanel.SetActive(false);
    }

    public void RemoveAds()
    {
        IAPPlugin.BuyProduct("removeads");
    }

    public void playEffect(AudioClip effect)
    {
        source.PlayOneShot(effect);
    }

    /// <summary>
    /// Remembers which object the pick button acts on; Pick calls ObjectPicked on the latest one
    /// passed in, so this must run before Pick.
    /// </summary>
    public void PickBtnON(PickAble pickableObject)
    {
        curPickableObject = pickableObject;
        pickButton.SetActive(true);
    }

    public void PickBtnOff()
    {
        pickButton.SetActive(false);
    }

    PickAble curPickableObject;
    public void Pick()
    {
        curPickableObject.ObjectPicked();
        PickBtnOff();

    }

    public ClassCameraController CCamCont;

    /// <summary>
    /// Hands the class camera its target and position, enables it and hides the player controls;
    /// OnControls brings them back.
    /// </summary>
    public void ShiftToClassCam(Transform target, Transform position)
    {
        CCamCont.Target = target;
        CCamCont.Position = position;
        CCamCont.enabled = true;
        OffControls();
    }
    /// <summary>
    /// True when the points are within threshold: (0,0,0) and (3,4,0) are 5 apart, so a threshold
    /// of 5 gives true and 4.9 gives false.
    /// </summary>
    public bool FastApproximatly(Vector3 a, Vector3 b, float threshold)
    {
        return Vector3.Distance(a, b) <= threshold ? true : false;
    }
}
