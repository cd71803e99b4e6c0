/*
 * Runs the main menu: on start it restores saved volume, quality and dropdown state, plays menu
 * tweens and looping music, shows a one-time note and, on a first run, the character picker after
 * that note closes. It stores the chosen character in PlayerPrefs for the gameplay scene and
 * handles the quit panel, rate panel, settings and outbound links. Ads are shown unless RemoveAds
 * is 1; an interstitial is shown once, on the first return from gameplay, by reading Global.GP_MM.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CnControls;
using UnityEngine.Advertisements;
using IronSourceHelper;

public class Main_Menu : MonoBehaviour
{
    /// <summary>
    /// Reset to false on the first Update and not read anywhere else in this class.
    /// </summary>
    public static bool check = true;
    public GameObject panel;
    public GameObject RateUsPanel;
    public GameObject SettingsPanel;
    public GameObject CharacterPanel;
    public GameObject BoyCharacter;
    public GameObject GirlCharacter;
    public AudioClip buttonClip;
    public AudioClip bgm;
    AudioSource source;
    public TweenPosition[] positionTweenObjects;
    public TweenScale[] scaleTweenObjects;
    public Sprite volOn;
    public Sprite volOff;
    public Button[] Volume;

    public Dropdown QDropDown;
    public Image QImage;
    public Sprite[] QualitySprites;

    public Dropdown RDropDown;


    public GameObject removeAdBtn;

    public GameObject NotePenal;


    void OnEnable()
    {
        
    }
    void Start()
    {
        if (PlayerPrefs.HasKey("RemoveAds"))
        {
            if(PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                removeAdBtn.SetActive(false);
            }
        }
        // The quality dropdown set here is overwritten just below by the saved Quality value when
        // that key exists.
        RDropDown.value = Global.RIndex;
        QDropDown.value = Global.QIndex;
        // First run: volume defaults to on (1), so later checks of 0 mean the player muted it.
        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetInt("Volume", 1);
        }


        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            Volume[0].GetComponent<Image>().sprite = volOff;
            Volume[1].GetComponent<Image>().sprite = volOff;
            Global.SoundOff();
        }

        // Only values 0 to 2 are applied; any other stored value leaves the dropdown at the
        // Global.QIndex set above.
        if (PlayerPrefs.HasKey("Quality"))
        {
            switch(PlayerPrefs.GetInt("Quality"))
            {
                case 0:
                    {
                        QDropDown.value = 0;
                        break;
                    }
                case 1:
                    {
                        QDropDown.value = 1;
                        break;
                    }
                case 2:
                    {
                        QDropDown.value = 2;
                        break;
                    }
            }
        }
        else
        {
            PlayerPrefs.SetInt("Quality", 0);
            QDropDown.value = 0;
        }

        for (int i = 0; i < positionTweenObjects.Length; i++)
        {
            positionTweenObjects[i].ResetToBeginning();
            positionTweenObjects[i].PlayForward();
        }
        for (int i = 0; i < scaleTweenObjects.Length; i++)
        {
            scaleTweenObjects[i].ResetToBeginning();
            scaleTweenObjects[i].PlayForward();
        }
        Time.timeScale = 1.0f;
        source = GetComponent<AudioSource>();
        // Music is played as a one-shot, and Update replays it whenever the source falls silent,
        // which makes it loop.
        GetComponent<AudioSource>().PlayOneShot(bgm);

        // The note is shown only once per install, because the Note key is written as soon as it
        // appears.
        if(!PlayerPrefs.HasKey("Note"))
        {
            NotePenal.SetActive(true);
            PlayerPrefs.SetString("Note", "Shown");
        }

        // With no saved character, the picker opens after the note is closed.
        if(!PlayerPrefs.HasKey("SelectedCharacter"))
        {
            StartCoroutine(FirstTime());
        }

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            ConsoliAds.Instance.ShowBanner(0);
        }

        // Manager.MainMenu increments GP_MM on each return from gameplay; at exactly 1 an
        // interstitial is shown and the counter moves to 2, so later returns (3, 4, ...) never
        // show it again.
        if (Global.GP_MM == 1)
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                ConsoliAds.Instance.ShowInterstitial(0);
            }
            Global.GP_MM++;
        }

        GA_Analytics.LogScreen("Main Menu");
    }

    IEnumerator FirstTime()
    {
        // Waits until the note panel is inactive, which HideNote causes; if the note was not shown
        // and the panel starts inactive, the wait ends at once.
        yield return new WaitUntil(() => NotePenal.activeSelf == false);
        ShowCharacterPanel();
    }

    /// <summary>
    /// Saves the choice that Manager reads as SelectedCharacter, plays the panel tween out, hides
    /// both models and deactivates the panel after 0.5 s so the tween can finish.
    /// </summary>
    public void SelectCharacter(int selectedCharacterIndex)
    {
        PlayerPrefs.SetInt("SelectedCharacter", selectedCharacterIndex);
        CharacterPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
        BoyCharacter.SetActive(false);
        GirlCharacter.SetActive(false);
        Invoke("HideCharacterPanel", 0.5f);
    }
    public void ShowCharacterPanel()
    {
        CharacterPanel.SetActive(true);
        CharacterPanel.GetComponentInChildren<TweenPosition>().PlayForward();
        // The models appear 0.3 s after the panel opens; CharactersOnOff mirrors the panel's
        // active state, so if the panel closed in that time they stay hidden.
        Invoke("CharactersOnOff", 0.3f);
    }

    public void CharactersOnOff()
    {
        BoyCharacter.SetActive(CharacterPanel.activeSelf);
        GirlCharacter.SetActive(CharacterPanel.activeSelf);
    }

    public void HideCharacterPanel()
    {
        CharacterPanel.SetActive(false);
    }

    public void HideNote()
    {
        NotePenal.SetActive(false);
    }

    public void Play()
    {
        SceneManager.LoadScene("LevelSelection");
    }

    /// <summary>
    /// Shows an interstitial, replays the quit panel's slide-in and toggles that panel, so a second
    /// Back closes it.
    /// </summary>
    public void Back()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        panel.GetComponentInChildren<TweenPosition>(true).ResetToBeginning();
        panel.GetComponentInChildren<TweenPosition>(true).PlayForward();
        panel.SetActive(!panel.activeSelf);
    }
    public void No()
    {
        panel.SetActive(false);
    }
    public void Yes()
    {

        Application.Quit();
    }


    void Update()
    {
        if (check)
        {
            check = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the quit panel only when the rate, settings and note panels are all
            // closed.
            if (!RateUsPanel.active && !SettingsPanel.activeSelf && !NotePenal.activeSelf)
            {
                Back();
            }
        }
        if (!source.isPlaying)
        {
            source.PlayOneShot(bgm);
        }

        // Each frame the two models turn by their joystick axes, letting the player spin them in
        // the picker.
        BoyCharacter.transform.Rotate(Vector3.down, CnInputManager.GetAxis("BoyH"));
        GirlCharacter.transform.Rotate(Vector3.down, CnInputManager.GetAxis("GirlH"));
    }






    public void buttonClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClip);
    }

    public void RateUs()
    {
        RateUsPanel.SetActive(true);
    }
    public void Later()
    {
        RateUsPanel.SetActive(false);
    }


    public void Rate_yes()
    {
        Application.OpenURL("https://apps.example/details?id=com.example.schoolsim");
        Later();
    }



    public void MoreApps()
    {
        Application.OpenURL("https://apps.example/developer?id=example-studio");
    }
    public void YouTube()
    {
        Application.OpenURL("https://video.example/channel/example-channel");
    }
    public void FaceBook()
    {
        Application.OpenURL("https://social.example/profile/example-studio");
    }
    public void GPlus()
    {
        Application.OpenURL("https://plus.example/profile/example-studio");
    }
    /// <summary>
    /// The sprites on both volume buttons and the mute state follow the value read before
    /// Global.VolumeONOFF flips the stored flag.
    /// </summary>
    public void VolumeOffOn()
    {
        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            Volume[0].GetComponent<Image>().sprite = volOn;
            Volume[1].GetComponent<Image>().sprite = volOn;
            Global.SoundOn();
        }
        else
        {
            Volume[0].GetComponent<Image>().sprite = volOff;
            Volume[1].GetComponent<Image>().sprite = volOff;
            Global.SoundOff();
        }
        Global.VolumeONOFF();
    }

    public void Settings()
    {
        SettingsPanel.SetActive(true);
        SettingsPanel.GetComponentInChildren<TweenPosition>().ResetToBeginning();
        SettingsPanel.GetComponentInChildren<TweenPosition>().PlayForward();
    }


    public void SeetingsCancel()
    {
        SettingsPanel.SetActive(false);
    }





    /// <summary>
    /// Indexes 0 and 1 both set engine quality level 0 and differ only in the saved Quality value,
    /// which Manager reads to decide whether the directional light is on; index 2 saves 2 and
    /// leaves the engine level as it is.
    /// </summary>
    public void QualitySetting()
    {
        switch (QDropDown.value)
        {
            case 0:
                {
                    QualitySettings.SetQualityLevel(0);
                    PlayerPrefs.SetInt("Quality", 0);
                    QImage.sprite = QualitySprites[0];
                    break;
                }
            case 1:
                {
                    QualitySettings.SetQualityLevel(0);
                    PlayerPrefs.SetInt("Quality", 1);
                    QImage.sprite = QualitySprites[1];
                    break;
                }
            case 2:
                {
                    PlayerPrefs.SetInt("Quality", 2);
                    QImage.sprite = QualitySprites[2];
                    break;
                }
        }

        Global.QIndex = QDropDown.value;
    }

    /// <summary>
    /// Index 0 keeps the current screen size in fullscreen; 1 to 3 pick fixed sizes, for example
    /// index 2 gives 1024 by 600. The index is kept only in Global.RIndex for this session.
    /// </summary>
    public void ResolutionSetting()
    {
        switch (RDropDown.value)
        {
            case 0:
                { 
                    Screen.SetResolution(Screen.width, Screen.height, true);
                    break;
                }
            case 1:
                {
                    Screen.SetResolution(854, 480, true);
                    break;
                }
            case 2:
                {
                    Screen.SetResolution(1024, 600, true);
                    break;
                }
            case 3:
                {
                    Screen.SetResolution(1280, 800, true);
                    break;
                }


        }

        Global.RIndex = RDropDown.value;
    }

}
