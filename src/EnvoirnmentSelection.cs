/*
 * Drives the level-selection screen: on start it applies the saved mute state, plays the intro
 * tweens and background music, and unlocks level buttons up to Global.compLevels. Picking a level
 * stores it in LevelNum and Global.Level, and Play then loads the gameplay scene asynchronously
 * behind a progress bar. A rewarded video can unlock one more level, up to four, by raising and
 * saving the same completed-level count that Global loads at startup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using IronSourceHelper;
using UnityEngine.UI;

public class EnvoirnmentSelection : MonoBehaviour
{
    public GameObject PlayBtn;
    public AudioClip buttonClip;

    public GameObject loading;
    public Image lodingBar;
    public AudioClip bgm;
    public int LevelNum;
    public GameObject[] locks;
    public TweenPosition[] positionTweenObjects;

    public Sprite volOn;
    public Sprite volOff;
    public Button Volume;
    public GameObject WathBtn;

    AudioSource source;

    void Awake()
    {
        
    }
    void Start()
    {
        // A stored Volume of 0 means muted; the key is created with 1 on the main menu, so a
        // missing key also reads as 0 here.
        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            Volume.GetComponent<Image>().sprite = volOff;
            Global.SoundOff();
        }

        for (int i = 0; i < positionTweenObjects.Length; i++)
        {
            positionTweenObjects[i].ResetToBeginning();
            positionTweenObjects[i].PlayForward();
        }
        // Zero means no level was picked in the inspector, so level 1 is the default.
        if (LevelNum == 0)
        {
            LevelNum = 1;
        }
        Time.timeScale = 1.0f;
        // Lock i guards level i+1, so with compLevels = 2 the locks at 0 and 1 are hidden and
        // levels 1 and 2 become playable; other locks keep their scene state.
        for (int i = 0; i < locks.Length; i++)
        {         
            if (i <= Global.compLevels-1)
            {
                locks[i].SetActive(false);
                locks[i].GetComponentInParent<Button>().interactable = true;
            }
        }

        source = GetComponent<AudioSource>();
        source.clip = bgm;
        source.Play();

        // The unlock-by-video button is hidden once more than three levels are complete, which
        // matches UnlockNextLevel's cap of four.
        if(Global.compLevels>3)
        {
            WathBtn.SetActive(false);
        }

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }

        GA_Analytics.LogScreen("Level Selection");
    }

    public void Back()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Runs as a coroutine started by Play; each frame it copies the load progress (0 to 1) into
    /// the bar's fill until the load is done.
    /// </summary>
    IEnumerator LoadScene()
    {
        loading.SetActive(true);
        AsyncOperation asyn = Application.LoadLevelAsync("SchoolSceneDay");
        while (!asyn.isDone)
        {
            lodingBar.fillAmount = asyn.progress;
            yield return null;
        }

    }

    public void WatchVideoToUnlockLevel()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            ConsoliAds.Instance.ShowRewardedVideo(0);
            // The handler is added after the video is shown and removes itself in UnlockNextLevel,
            // so one completed video unlocks one level.
            ConsoliAds.onRewardedVideoAdCompletedEvent += UnlockNextLevel;
        }
    }

    public void UnlockNextLevel()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= UnlockNextLevel;
        // Only counts below 4 are raised, so a video can unlock at most up to level 4; the new
        // count is saved and the same lock loop as Start runs again.
        if(Global.compLevels<4)
        {
            Global.compLevels++;
            PlayerPrefs.SetInt("CompletedLevels", Global.compLevels);

            for (int i = 0; i < locks.Length; i++)
            {
                if (i <= Global.compLevels - 1)
                {
                    locks[i].SetActive(false);
                    locks[i].GetComponentInParent<Button>().interactable = true;
                }
            }
        }       
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to the main menu only while the loading panel is hidden, so a scene
            // load in progress is not interrupted.
            if(!loading.active)
            {
                SceneManager.LoadScene("MainMenu");
            }
        }

        // Copied every frame, so Global.Level always tracks the latest choice from Level().
        Global.Level = LevelNum;
    }

    public void playSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClip);
    }
    public void Play()
    {
        loading.SetActive(true);
        source.Stop();
        // Music stops before the load so it does not overlap the loading screen.
        StartCoroutine("LoadScene");
    }
    /// <summary>
    /// Bound to a level button: records the level number and reveals the Play button.
    /// </summary>
    public void Level(int levelnum)
    {
        Debug.Log(levelnum);
        PlayBtn.SetActive(true);
       LevelNum=levelnum;
        Global.Level = LevelNum;
    }

    public void VolumeOffOn()
    {
        // The sprite and mute state follow the value read before the toggle, and
        // Global.VolumeONOFF then flips the stored flag, so this order must be kept.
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
}
