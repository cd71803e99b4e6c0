/*
 * Tests for the splash (scene 0), the main menu (scene 1) and the level selection (scene 2). Each
 * test loads a scene through Play.Start, sometimes with PlayerPrefs set first, then drives
 * buttons, axes and keys with Do. Checks cover panels, saved prefs, audio and the printed ad, URL,
 * resolution and quit lines. Several tests load a scene again within the same test to see what
 * carries over through PlayerPrefs and Global.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashGoesToLevelOneOnFirstLaunchAndToTheMenuLater()
    {
        Start(0);
        float filled = 0;
        // Frames are stepped one at a time, at most 100, until the splash leaves scene 0, keeping
        // the last loading-bar fill seen; a fill between 0.5 and 0.99 shows the bar was caught
        // partway.
        for (int frame = 0; frame < 100 && Application.loadedLevel == 0; frame++)
        {
            Engine.Frame();
            if (Shown("LoadingBar")) filled = Find("LoadingBar").GetComponent<Image>().fillAmount;
        }
        Assert.InRange(filled, 0.5f, 0.99f);
        // The first launch goes straight to scene 3 on level 1; starting the splash again in the
        // same test reaches the menu within 1.2 seconds instead.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(1, Global.Level);
        Start(0);
        Do("wait 1.2");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MenuShowsTheNoteOnceThenThePickerAndKeepsTheMusicAndAds()
    {
        Start(1);
        // On a first visit the note panel shows, Volume is saved as 1 and a banner ad is
        // requested.
        Assert.True(Shown("NotePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        Assert.True(Printed("Ad: banner 0"));
        Do("call Main_Menu.HideNote", "wait 0.5");
        Assert.True(Shown("CharacterPanel") && Shown("BoyPreview"));
        // The menu music is expected to still be playing after 25 seconds.
        Do("wait 25");
        Assert.True(Get<Main_Menu>().GetComponent<AudioSource>().isPlaying);
        // With GP_MM at 1, the value MainMenu in a level sets, the menu skips the note, shows an
        // interstitial and moves GP_MM to 2.
        Global.GP_MM = 1;
        Start(1);
        Assert.False(Shown("NotePanel"));
        Assert.True(Printed("Ad: interstitial 0"));
        Assert.Equal(2, Global.GP_MM);
        // Clearing the printed lines lets the next check prove that no banner is requested when
        // RemoveAds is 1; with a character already saved, the picker stays closed.
        Engine.Printed.Clear();
        Start(1, ("RemoveAds", 1), ("SelectedCharacter", 0));
        Assert.False(Shown("RemoveAdsButton") || Printed("Ad: banner 0"));
        Do("wait 1");
        Assert.False(Shown("CharacterPanel"));
    }

    [Fact]
    public void ChoosingACharacterSavesItAndClosesThePickerWhilePreviewsTurn()
    {
        Start(1, ("RemoveAds", 0));
        // Holding the BoyH axis at 5 for 0.1 seconds is expected to turn the preview to -30
        // degrees.
        Do("call Main_Menu.HideNote", "wait 0.5", "axis BoyH 5", "wait 0.1", "axis BoyH 0");
        Assert.Equal(-30, Find("BoyPreview").transform.localEulerAngles.y, 3);
        // Selecting saves the choice and hides the preview at once; the panel closes half a second
        // later.
        Do("call Main_Menu.SelectCharacter 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
        Assert.False(Shown("BoyPreview"));
        Do("wait 0.5");
        Assert.False(Shown("CharacterPanel"));
    }

    [Fact]
    public void QualityAndResolutionSettingsApply()
    {
        Start(1);
        // Quality 5 is set first so the test can see that choosing option 2 saves the pref and the
        // High sprite while the engine level stays 5, whereas option 1 applies level 0.
        QualitySettings.SetQualityLevel(5);
        Do("call Main_Menu.Settings", "type QualityDropDown 2");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.Equal("High", Sprite("QualityImage"));
        Do("type QualityDropDown 1");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
        // Option 3 is expected to give 1280x800; option 0 then prints that size as fullscreen and
        // stores index 0 in Global.RIndex.
        Do("type ResolutionDropDown 3");
        Assert.Equal((1280, 800), (Screen.width, Screen.height));
        Do("type ResolutionDropDown 0");
        Assert.True(Printed("Resolution 1280x800 fullscreen"));
        Assert.Equal(0, Global.RIndex);
        // Reloading the menu sets the dropdown back from the saved Quality pref.
        Start(1);
        Assert.Equal(1, Get<Main_Menu>().QDropDown.value);
    }

    [Fact]
    public void SoundToggleMutesEverySourceInMenuAndLevelSelection()
    {
        Start(1);
        // The Volume pref written in the menu is read by the level selection, which starts muted;
        // toggling there sets it back to 1.
        Do("call Main_Menu.VolumeOffOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
        Assert.True(Get<Main_Menu>().GetComponent<AudioSource>().mute);
        Assert.Equal("VolumeOff", Sprite("VolumeButton"));
        Start(2);
        Assert.True(Get<EnvoirnmentSelection>().GetComponent<AudioSource>().mute);
        Assert.Equal("VolumeOff", Sprite("VolumeButton"));
        Do("call EnvoirnmentSelection.VolumeOffOn");
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        Assert.False(Get<EnvoirnmentSelection>().GetComponent<AudioSource>().mute);
        Assert.Equal("VolumeOn", Sprite("VolumeButton"));
    }

    [Fact]
    public void QuitPanelOpensOnBackAndEscapeButNotOverAnotherPanel()
    {
        Start(1, ("RemoveAds", 0));
        // With ads not removed, Back opens the quit panel along with an interstitial.
        Do("call Main_Menu.HideNote", "call Main_Menu.Back");
        Assert.True(Shown("QuitPanel"));
        Assert.True(Printed("Ad: interstitial 1"));
        // With the rate panel open, escape does not open the quit panel; once Later closes it,
        // escape toggles the quit panel open and then shut.
        Do("call Main_Menu.No", "call Main_Menu.RateUs", "key escape");
        Assert.False(Shown("QuitPanel"));
        Do("call Main_Menu.Later", "key escape");
        Assert.True(Shown("QuitPanel"));
        Do("key escape");
        Assert.False(Shown("QuitPanel"));
        Do("call Main_Menu.Yes");
        Assert.True(Printed("Quit"));
    }

    [Fact]
    public void RatePanelAndLinksOpenTheirPages()
    {
        Start(1);
        Do("call Main_Menu.RateUs");
        Assert.True(Shown("RateUsPanel"));
        Do("call Main_Menu.Rate_yes", "call Main_Menu.MoreApps", "call Main_Menu.YouTube", "call Main_Menu.FaceBook", "call Main_Menu.GPlus");
        Assert.False(Shown("RateUsPanel"));
        // Each of the five calls opens an https page, and Rate_yes also closes the rate panel.
        Assert.Equal(5, Engine.Printed.Count(l => l.StartsWith("OpenURL https://")));
        Assert.True(Printed("OpenURL https://apps.example/details?id=com.example.schoolsim"));
    }

    [Fact]
    public void LevelSelectionOpensFinishedLevelsAndPlaysTheChosenOne()
    {
        // With CompletedLevels 2, levels 1 to 3 are open and level 4 is locked, so one level past
        // the completed count is playable.
        Start(2, ("CompletedLevels", 2));
        Assert.False(Shown("Lock2") || Shown("Lock3"));
        Assert.True(Shown("Lock4"));
        Assert.True(Find("Level1").GetComponent<Button>().interactable && Find("Level3").GetComponent<Button>().interactable);
        Assert.False(Find("Level4").GetComponent<Button>().interactable);
        Do("key escape");
        Assert.Equal(1, Application.loadedLevel);
        Start(2);
        // Choosing the locked level 4 is refused with a printed line, and Play then shows nothing.
        Do("call EnvoirnmentSelection.Level 4", "call EnvoirnmentSelection.Play");
        Assert.True(Printed("The button for EnvoirnmentSelection.Level 4 is not on screen"));
        Assert.False(Shown("PlayButton") || Shown("Loading"));
        // After level 2 and Play, the loading bar is filling, and the escape does not take the
        // selection back to the menu.
        Do("call EnvoirnmentSelection.Level 2", "call EnvoirnmentSelection.Play", "key escape");
        Assert.True(Shown("PlayButton") && Shown("Loading"));
        Assert.True(Find("LoadingBar").GetComponent<Image>().fillAmount > 0);
        Do("wait 0.1");
        // Scene 3 loads within 0.1 seconds with Global.Level set to the chosen 2.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(2, Global.Level);
        Start(2);
        Do("call EnvoirnmentSelection.Back");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AWatchedVideoUnlocksOneMoreLevelUpToFour()
    {
        // Each rewarded video takes about 3 seconds and raises CompletedLevels by one: 2 becomes 3
        // and unlocks level 4.
        Start(2, ("CompletedLevels", 2));
        Do("call EnvoirnmentSelection.WatchVideoToUnlockLevel", "wait 2");
        Assert.True(Shown("Lock4"));
        Do("wait 1.1");
        Assert.False(Shown("Lock4"));
        Assert.True(Find("Level4").GetComponent<Button>().interactable);
        Assert.Equal(3, PlayerPrefs.GetInt("CompletedLevels"));
        // Two more videos leave compLevels at 4 with level 5 unlocked, and after a reload the
        // video button is no longer shown.
        Do("call EnvoirnmentSelection.WatchVideoToUnlockLevel", "wait 3.1", "call EnvoirnmentSelection.WatchVideoToUnlockLevel", "wait 3.1");
        Assert.Equal(4, Global.compLevels);
        Assert.False(Shown("Lock5"));
        Start(2);
        Assert.False(Shown("WatchVideoButton"));
    }
}
