/*
 * Play-through tests for the school level scene, scene 3, built on the Play helpers. Each test
 * loads a level, drives it with typed commands such as wait, move and call, and then checks shown
 * objects, printed lines, PlayerPrefs and the static Global values. Waits add up from the scene
 * start, so changing one wait shifts every later assertion in that test. Level already plays past
 * the 33-second bus cutscene, while the cutscene test starts scene 3 directly so it can watch it.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelStartsWithTheSavedQualityCharacterLevelAndSound()
    {
        // Quality 0 is expected to turn off the directional light and use white ambient light;
        // SelectedCharacter 1 gives the girl, and Volume 0 starts the music playing but muted.
        Level(2, ("Quality", 0), ("SelectedCharacter", 1), ("Volume", 0));
        Assert.False(Shown("Directional Light"));
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        Assert.True(Shown("Girl") && Shown("Level2"));
        Assert.False(Shown("Boy") || Shown("Level1"));
        Assert.Equal("Girl", Get<ThirdPersonOrbitCamBasic>().player.name);
        Assert.True(Manager.manager.GamePlayMusic.isPlaying && Manager.manager.GamePlayMusic.mute);
        Assert.Equal("VolumeOff", Sprite("VolumeButton"));
        // Toggling through Manager flips both the mute flag and the button sprite.
        Do("call Manager.VolumeOffOn");
        Assert.False(Manager.manager.GamePlayMusic.mute);
        Assert.Equal("VolumeOn", Sprite("VolumeButton"));
        // Only Quality is passed here, yet the girl still shows, so SelectedCharacter 1 from the
        // first load carries over within the test; light and ambient follow the new quality.
        Level(1, ("Quality", 1));
        Assert.True(Shown("Directional Light") && Shown("Girl") && Shown("Level1"));
        Assert.NotEqual(Color.white, RenderSettings.ambientLight);
    }

    [Fact]
    public void BusCutsceneBoardsEveryoneThenFadesToTheLevel()
    {
        // Start is used instead of Level so the cutscene is seen from its first frame;
        // Global.Level is set before loading, as Level does.
        Global.Level = 1;
        Start(3);
        Assert.False(Shown("Canvas") || Shown("Arrow"));
        // At 8.5 seconds the bus has stopped and the gates are still closed; the door animator is
        // running by 9.5.
        Do("wait 8.5");
        Assert.Equal(0, Find("Bus").GetComponent<splineMove>().speed);
        Assert.Equal(0, Find("SchoolGateLeft").transform.localEulerAngles.y);
        Assert.False(Find("BusGate").GetComponent<Animator>().enabled);
        Do("wait 1");
        Assert.True(Find("BusGate").GetComponent<Animator>().enabled && Printed("DoorSound"));
        // The kids board in turn: Kid1 is out by 12 seconds and Kid4 only by 14, when the hooting
        // volume is expected to be 0.75.
        Do("wait 2.5");
        Assert.True(Shown("Kid1") && Find("Hooting").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("Kid4"));
        Do("wait 2");
        Assert.True(Shown("Kid4") && Shown("BusBoy"));
        Assert.Equal(0.75f, Find("Hooting").GetComponent<AudioSource>().volume);
        Do("wait 3");
        Assert.True(Find("BusGate").GetComponent<Animator>().GetBool("Close"));
        // By 25 seconds the bus is moving again at speed 10 (to 3 decimal places), the left school
        // gate has turned to 90 degrees and the fade is partway, between 0.1 and 0.9 alpha.
        Do("wait 8");
        Assert.Equal(10, Find("Bus").GetComponent<splineMove>().speed, 3);
        Assert.Equal(90, Find("SchoolGateLeft").transform.localEulerAngles.y);
        Assert.InRange(Find("Fade").GetComponent<Image>().color.a, 0.1f, 0.9f);
        Assert.False(Shown("Canvas") || Shown("Boy"));
        // At 28 seconds the cutscene is gone and the canvas, arrow and boy appear; the fade is
        // fully clear by 33 seconds, the same wait Level uses.
        Do("wait 3");
        Assert.True(Shown("Canvas") && Shown("Arrow") && Shown("Boy"));
        Assert.False(Shown("CutScene"));
        Do("wait 5");
        Assert.Equal(0, Find("Fade").GetComponent<Image>().color.a);
    }

    [Fact]
    public void SpotsLeadOneAtATimeWithDialogueArrowAndSeatThenTheLevelCompletes()
    {
        // Level 5 has two spots in order, the class door and then the school gate, and the arrow
        // and dialogue move on when the boy reaches the current spot.
        Level(5);
        Assert.True(Shown("ClassDoor"));
        Assert.False(Shown("SchoolGate"));
        Assert.Equal("Go To Your Class.", Find("Dialogue").GetComponent<Text>().text);
        Assert.Equal("ClassDoor", DirectionArrow.arrow.target.name);
        // Moving to (0,0,10) and waiting a tenth of a second lets the trigger run; the door's
        // particles go once the spot is done.
        Do("move Boy 0 0 10", "wait 0.1");
        Assert.False(Shown("ClassDoorParticles"));
        Assert.True(Shown("SchoolGate") && Shown("Arrow"));
        Assert.Equal("SchoolGate", DirectionArrow.arrow.target.name);
        Assert.Equal("Go Home Through The Gate.", Find("Dialogue").GetComponent<Text>().text);
        // Reaching the gate finishes the last spot, which prints AllDone at once but shows the
        // level-complete panel only after about 4 seconds.
        Do("move Boy 0 0 -5", "wait 0.1");
        Assert.True(Printed("AllDone"));
        Assert.False(Shown("LevelCompletePanel"));
        Do("wait 4");
        Assert.True(Shown("LevelCompletePanel"));

        // In level 1 the door spot leads on to the seat at (10,0,10); sitting turns off the
        // collider, user control and joystick and makes the rigidbody kinematic.
        Level(1);
        Do("move Boy 0 0 10", "wait 0.1", "move Boy 10 0 10");
        var boy = Find("Boy");
        Assert.True(boy.GetComponent<Animator>().GetBool("Sit") && boy.GetComponent<Rigidbody>().isKinematic);
        Assert.False(boy.GetComponent<BoxCollider>().enabled || boy.GetComponent<ThirdPersonUserControl>().enabled || Shown("Joystick"));
        Assert.True(Camera.main.GetComponent<ClassCameraController>().enabled);
        // The class camera is expected at (10,3,6) right away, and after about 3.2 seconds the boy
        // is seated at z of about 10.4, to 1 decimal place.
        Assert.Equal(new Vector3(10, 3, 6), Camera.main.transform.position);
        Do("wait 3.2");
        Assert.True(Find("QuizDesk").GetComponent<PositioningEventTrigger>().isSeated);
        Assert.Equal(10.4f, boy.transform.position.z, 1);
    }

    [Fact]
    public void PauseAndObjectiveStopTimeAndAudioUntilResumed()
    {
        Level(1);
        Do("call Manager.Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        Assert.False(Manager.manager.GamePlayMusic.isPlaying);
        Do("call Manager.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Assert.True(Manager.manager.GamePlayMusic.isPlaying);
        // includeInactive is true because the objective panel stays hidden until Manager.obj opens
        // it.
        var objective = Manager.manager.ObjectivePenal.GetComponentInChildren<Text>(true);
        // After 0.04 seconds only "Pro" shows, so the text is written out over time even though
        // timeScale is 0; OK fills it in full and restores time.
        Do("call Manager.obj", "wait 0.04");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Pro", objective.text);
        Do("call Manager.OK");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("ObjectivePanel"));
        Assert.Equal("Provide Fuel Services In City.", objective.text);
    }

    [Fact]
    public void LevelCompleteSavesProgressAndItsButtonsLeadOn()
    {
        // Starting from 100 cash, the expected 300 means finishing level 2 adds 200.
        // CompletedLevels stays 3 here but becomes 5 after level 5 below, so a lower level does
        // not reduce it.
        Start(1, ("Cash", 100));
        Level(2, ("CompletedLevels", 3));
        Do("call Manager.LevelComplete 0", "wait 0.2");
        Assert.True(Shown("LevelCompletePanel") && Shown("NextButton"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(300, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("CompletedLevels"));
        Do("wait 5");
        // The completion clip is expected to be playing 5 seconds after the panel opens.
        Assert.True(Manager.manager.source.isPlaying);
        Assert.Equal("LevelComplete", Manager.manager.source.lastClip.name);
        // NextLevel moves Global.Level to 3 and restores time; after that level's 33-second
        // cutscene, skipNextLevel moves on to 4 and the bus shows again.
        Do("call Manager.NextLevel");
        Assert.Equal(3, Global.Level);
        Assert.Equal(1, Time.timeScale);
        Do("wait 33", "call Manager.skipNextLevel", "wait 1.1");
        Assert.Equal(4, Global.Level);
        Assert.True(Shown("Bus"));
        // Days is expected to load scene 2, the level selection, after the rating calls open the
        // store page.
        Do("call Manager.RateUs", "call Manager.Rate_yes", "call Manager.Days");
        Assert.True(Printed("OpenURL https://apps.example/details?id=com.example.schoolsim"));
        Assert.Equal(2, Application.loadedLevel);

        Level(5);
        // Level 5 offers no next button on completion.
        Do("call Manager.LevelComplete 1", "wait 1");
        Assert.False(Shown("NextButton"));
        Assert.Equal(5, PlayerPrefs.GetInt("CompletedLevels"));
        // RestartLCLF reloads scene 3 and keeps Global.Level at 5; MainMenu sets GP_MM to 1 and
        // loads scene 1.
        Do("call Manager.RestartLCLF");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(5, Global.Level);
        Do("wait 33", "call Manager.MainMenu");
        Assert.Equal(1, Global.GP_MM);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelFailPausesUntilResumedOrAVideoIsWatched()
    {
        Level(1);
        // The platform is set to Android before the failure, and the ad and analytics lines are
        // expected to print on it.
        Application.platform = RuntimePlatform.Android;
        // The fail panel appears between 0.4 and 0.5 seconds after LevelFailed.
        Do("call Manager.LevelFailed 0", "wait 0.4");
        Assert.False(Shown("LevelFailPanel"));
        Do("wait 0.1");
        Assert.True(Shown("LevelFailPanel") && Printed("Ad: interstitial 4") && Printed("Analytics: Level # 1 Failed."));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Manager.manager.GamePlayMusic.isPlaying);
        // The rewarded video ends after about 3 seconds: the panel is still up at 2.9 and gone at
        // 3.1, with time running again.
        Do("call Manager.WatchVideoToResume", "wait 2.9");
        Assert.True(Shown("LevelFailPanel"));
        Do("wait 0.2");
        Assert.False(Shown("LevelFailPanel"));
        Assert.Equal(1, Time.timeScale);
        // The second call shows the panel again, and it is gone one second later.
        Do("call Manager.showVidNotPanel", "wait 2", "call Manager.showVidNotPanel");
        Assert.True(Shown("VidNotPanel"));
        Do("wait 1");
        Assert.False(Shown("VidNotPanel"));
        // This run only has to finish without an Exception line, which Dispose checks: fail, start
        // a video, then restart before the video ends.
        Do("call Manager.LevelFailed 0", "wait 0.5", "call Manager.WatchVideoToResume", "call Manager.RestartLCLF", "wait 3.1");
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaidAndAdsKeepShowing()
    {
        Start(1);
        // Purchase and restore are both answered as not bought, so RemoveAds stays unset and Back
        // still brings an interstitial.
        Do("call MyIAP.MyBuyProduct removeads", "call MyIAP.Restore", "call Main_Menu.Back");
        Assert.True(Printed("Billing: removeads not bought") && Printed("Billing: nothing to restore"));
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        Assert.True(Printed("Ad: interstitial 1"));
        Level(1);
        Do("call Manager.RemoveAds");
        // Counting the refusal lines shows Manager's RemoveAds goes through the same purchase and
        // is turned down a second time.
        Assert.Equal(2, Engine.Printed.FindAll(l => l == "Billing: removeads not bought").Count);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
    }
}
