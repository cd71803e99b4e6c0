/*
 * Tests for the tasks inside the levels: the picture quiz, freeze tag, the puzzle, picking up the
 * bag, lunch, the assignment and the sports-hall hint. Each test enters a level with Level and
 * walks the boy onto trigger spots with move commands. It waits for the task screen, then plays it
 * through with answers, drags and calls. Checks cover scores, hints, the sounds played and the
 * return to free movement.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests : Play
{
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// The expected name is the picture's sprite name with the word Picture removed, so a sprite
    /// named PictureCat gives Cat.
    /// </summary>
    static string Answer(int slot) { return Sprite("Picture" + slot).Replace("Picture", ""); }

    /// <summary>
    /// Walks past the class door to the seat and waits 5.2 seconds, by which time the quiz screen
    /// is up.
    /// </summary>
    static void SitAtQuiz()
    {
        Level(1);
        Do("move Boy 0 0 10", "wait 0.1", "move Boy 10 0 10", "wait 5.2");
    }

    [Fact]
    public void QuizAcceptsEitherNameInAnyCaseAndCompletesAfterTheRightAnswers()
    {
        SitAtQuiz();
        Assert.True(Shown("QuizScreen"));
        Assert.Equal(new Vector3(10, 2, 12), Camera.main.transform.position);
        Assert.NotEqual(Answer(1), Answer(2));
        // An empty answer shows no cross; a wrong one shows a cross and plays the buzzer.
        Do("type Answer1", "wait 1.1");
        Assert.False(Shown("Cross1"));
        Do("type Answer1 Zebra", "wait 1.1");
        Assert.True(Shown("Cross1"));
        Assert.Equal("Buzzer", Manager.manager.source.lastClip.name);
        string first = Answer(1);
        // The right name in upper case gets a tick and clears the field, and 0.3 seconds later a
        // new picture replaces it.
        Do("type Answer1 " + first.ToUpper(), "wait 1.1");
        Assert.True(Shown("Tick1"));
        Assert.Equal("", Find("Answer1").GetComponent<InputField>().text);
        Do("wait 0.3");
        Assert.NotEqual(first, Answer(1));
        // For a cat the answer kitten is given to try the other accepted name; two more right
        // answers close the quiz within 4 seconds.
        Do("type Answer2 " + (Answer(2) == "Cat" ? "kitten" : Answer(2)), "type Answer1 " + Answer(1), "wait 4");
        Assert.False(Shown("QuizScreen"));
        Assert.True(Shown("Joystick"));
        // The class camera turns off within 2 seconds along with the bell, and the boy stands up a
        // second later.
        Do("wait 2");
        Assert.False(Camera.main.GetComponent<ClassCameraController>().enabled);
        Assert.Equal("Bell", Manager.manager.source.lastClip.name);
        Do("wait 1");
        Assert.False(Find("Boy").GetComponent<Animator>().GetBool("Sit"));
    }

    [Fact]
    public void QuizHintSpellsTheNameThenHintsComeBackByVideo()
    {
        SitAtQuiz();
        string name = Answer(1);
        // A hint puts the name's first two letters in the field and leaves 2 hints; the
        // placeholder returns after 3 seconds.
        Do("call NamePictureQuiz.ShowHint", "wait 0.1");
        Assert.Equal(name.Substring(0, 2), Text("Hint1"));
        Assert.Equal("2", Text("HintCount"));
        Do("wait 3");
        Assert.Equal("Enter Name...", Text("Hint1"));
        // Three more calls use up the hints and hide the hint button; a video gives 2 back and
        // hides the video button.
        Do("call NamePictureQuiz.ShowHint", "call NamePictureQuiz.ShowHint", "call NamePictureQuiz.ShowHint");
        Assert.Equal("0", Text("HintCount"));
        Assert.False(Shown("HintButton"));
        Do("call NamePictureQuiz.WatchVideoToGetHints", "wait 3.1");
        Assert.Equal("2", Text("HintCount"));
        Assert.True(Shown("HintButton"));
        Assert.False(Shown("HintVideoButton"));
        // Leaving for the menu while a hint video is still running must not print an exception.
        Do("call NamePictureQuiz.ShowHint", "call NamePictureQuiz.ShowHint", "call NamePictureQuiz.WatchVideoToGetHints", "call Manager.MainMenu", "wait 3.1");
    }

    [Fact]
    public void FreezeTagIntroThenEveryFriendTouchedFreezesAndTheGameEnds()
    {
        Level(2);
        // Entering the hall, then the door spot at the origin, then walking to (-10,0,10) after
        // 1.1 seconds starts an intro of about 10 seconds with a rotating camera and a fade.
        Do("move Boy -20 0 -10", "move Boy 0 0 0", "wait 1.1", "move Boy -10 0 10");
        Assert.True(Get<RotateCamEffect>().enabled && Shown("FreezeFade"));
        Assert.False(Get<ThirdPersonOrbitCamBasic>().enabled);
        Do("wait 10");
        Assert.False(Get<RotateCamEffect>().enabled || Shown("FreezeFade"));
        Assert.True(Shown("FreezeButton") && Shown("Friend1Target"));
        Assert.Equal("Its Your Turn. Freeze All Your Friend.", Text("Dialogue"));
        // Only friends[0] has its position checked: after 4 seconds of running it is expected to
        // be 5 to 11.4 units from (-10,0,20).
        var friends = Object.FindObjectsOfType(typeof(FriendsController)).Cast<FriendsController>().ToArray();
        Assert.All(friends, f => Assert.True(f.GetComponent<Animator>().GetBool("InGame")));
        Do("wait 4");
        Assert.InRange(Vector3.Distance(friends[0].transform.position, new Vector3(-10, 0, 20)), 5, 11.4f);
        foreach (var f in friends)
        {
            var p = f.transform.position;
            // Stepping to half a unit short of each friend in z touches it and freezes it, so its
            // animator stops and the MrFreeze sprite shows.
            Do("move Boy " + p.x + " 0 " + (p.z - 0.5f));
            Assert.True(f.Frozen);
            Assert.False(f.GetComponent<Animator>().enabled);
            Assert.Equal("MrFreeze", f.MrFreeze.GetComponent<SpriteRenderer>().sprite.name);
        }
        // With all friends frozen the freeze UI goes and a good-game message shows; the bell
        // follows about 2 seconds later and AllDone a second after that.
        Do("wait 2");
        Assert.False(Shown("FreezeButton") || Shown("Friend1Freeze"));
        Assert.True(Shown("GoodGameMessage"));
        Do("wait 2.1");
        Assert.Equal("Bell", Manager.manager.source.lastClip.name);
        Do("wait 1");
        Assert.True(Printed("AllDone"));
    }

    [Fact]
    public void PuzzlePiecesSnapOnlyIntoTheirOwnSlotsAndTheFullPuzzleCompletes()
    {
        Level(3);
        // The teacher's desk at (20,0,0) and then the puzzle desk at (10,0,-10) bring up the
        // puzzle screen after 5.2 seconds.
        Do("move Boy 20 0 0", "wait 0.1", "move Boy 10 0 -10", "wait 5.2");
        var puzzle = Get<Puzzle>();
        Assert.True(Shown("PuzzleScreen"));
        // A hint pulses the first slot and piece and leaves 1 hint.
        Do("call Puzzle.ShowHint");
        Assert.True(Find("Slot1").GetComponent<TweenScale>().enabled && Find("Piece1").GetComponent<TweenScale>().enabled);
        Assert.Equal("1", Text("PuzzleHintCount"));
        // Piece2 dropped well away from its slot at (640,460) stays where it was dropped and
        // counts for nothing.
        Do("drag Piece2 840 450", "wait 0.1");
        Assert.Equal(0, puzzle.ElementsAdjusted);
        Assert.Equal(new Vector3(840, 450, 0), Find("Piece2").transform.position);
        // Piece1 dropped at (445,455), 5 units off its slot at (440,460) on each axis, snaps onto
        // the slot with the Stick sound; dragging it to (440,300) takes the count back to 0.
        Do("drag Piece1 445 455", "wait 0.1");
        Assert.Equal(new Vector3(440, 460, 0), Find("Piece1").transform.position);
        Assert.Equal("Stick", AudioManager.audioManager.source.lastClip.name);
        Assert.Equal(1, puzzle.ElementsAdjusted);
        Do("drag Piece1 440 300", "wait 0.1");
        Assert.Equal(0, puzzle.ElementsAdjusted);
        Do("drag Piece1 440 460", "drag Piece2 640 460", "wait 0.1");
        Assert.Equal(2, puzzle.ElementsAdjusted);
        Do("drag Piece3 840 460", "wait 0.1");
        // With all three pieces placed, the finished picture shows for 2 seconds, and 2 seconds
        // later the orbit camera and joystick return.
        Assert.True(puzzle.PuzzleCompleted && Shown("PuzzleLook"));
        Do("wait 2");
        Assert.False(Shown("PuzzleLook") || Shown("PuzzleScreen"));
        Do("wait 2");
        Assert.True(Get<ThirdPersonOrbitCamBasic>().enabled && Shown("Joystick"));
        Assert.False(Camera.main.GetComponent<ClassCameraController>().enabled);
    }

    [Fact]
    public void PuzzleHintsRunOutThenAVideoGivesTwo()
    {
        Level(3);
        // Two hints use them all up and swap the hint button for the video button; a video gives 2
        // back.
        Do("move Boy 20 0 0", "wait 0.1", "move Boy 10 0 -10", "wait 5.2", "call Puzzle.ShowHint", "call Puzzle.ShowHint");
        Assert.False(Shown("PuzzleHintButton"));
        Assert.True(Shown("PuzzleVideoButton"));
        Do("call Puzzle.WatchVideoToGetHints", "wait 3.1");
        Assert.Equal("2", Text("PuzzleHintCount"));
        Assert.True(Shown("PuzzleHintButton"));
        // Leaving for the menu during a video must not print an exception.
        Do("call Puzzle.ShowHint", "call Puzzle.ShowHint", "call Puzzle.WatchVideoToGetHints", "call Manager.MainMenu", "wait 3.1");
    }

    [Fact]
    public void PickUpGlowsInRangeAndPickingFinishesTheTask()
    {
        Level(4);
        var bag = Find("Bag");
        // At (0,0,-20) the bag glows white and the pick button shows; at (0,0,-30) the emission is
        // black and the button is hidden.
        Do("move Boy 0 0 -20");
        Assert.Equal(Color.white, bag.GetComponent<MeshRenderer>().materials[1].GetColor("_EmissionColor"));
        Assert.True(Shown("PickButton"));
        Do("move Boy 0 0 -30");
        Assert.Equal(Color.black, bag.GetComponent<MeshRenderer>().materials[0].GetColor("_EmissionColor"));
        Assert.False(Shown("PickButton"));
        // Picking removes the bag and its button, and the lunch table shows 0.1 seconds later.
        Do("move Boy 0 0 -20", "call Manager.Pick");
        Assert.False(Shown("Bag") || Shown("PickButton"));
        Do("wait 0.1");
        Assert.True(Shown("LunchTable"));
    }

    [Fact]
    public void LunchFliesEachFruitToTheCharacterThenEnds()
    {
        Level(4);
        // After 3.2 seconds at the lunch table a fruit shows; each of three rounds flies a copy to
        // the character in about 1.5 seconds, and after the third, lunch ends, the boy stands and
        // the joystick returns.
        Do("move Boy 0 0 -20", "call Manager.Pick", "wait 0.1", "move Boy -10 0 -10", "wait 3.2");
        Assert.True(Shown("Fruit") && Shown("LunchBackground"));
        var lunch = Get<Lunch>();
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains(Sprite("Fruit"), new[] { "Apple", "Banana", "Orange" });
            Do("call Lunch.CallStartMoving");
            Assert.True(Shown("MovingFruit"));
            Assert.False(Find("Fruit").GetComponent<Image>().enabled);
            Do("wait 1.5");
        }
        Assert.True(lunch.LunchCompleted);
        Assert.False(Shown("Lunch") || Find("Boy").GetComponent<Animator>().GetBool("Sit"));
        Assert.True(Shown("Joystick"));
    }

    [Fact]
    public void AssignmentIsGivenAtTheTeachersDesk()
    {
        Level(3);
        // Reaching the teacher's desk gives the assignment at once and shows the puzzle desk.
        Do("move Boy 20 0 0", "wait 0.1");
        Assert.True(Get<GiveAssignment>().AssignmentGiven);
        Assert.True(Shown("PuzzleDesk"));
    }

    [Fact]
    public void SportsHallHintShowsOnlyWhileCurrentAndLeavingCountsAsPlayed()
    {
        Level(2);
        // The sports-hall line shows while that spot is current; after the door at the origin the
        // bell rings, 1.1 seconds later the playground line takes over, and walking back into the
        // hall leaves it unchanged.
        Do("move Boy -20 0 -10");
        Assert.Equal("Play With Balls. After Playing Go Out of The Sports Hall.", Text("Dialogue"));
        Do("move Boy 0 0 0");
        Assert.Equal("Bell", Manager.manager.source.lastClip.name);
        Do("wait 1.1");
        Assert.Equal("Go To The Playground.", Text("Dialogue"));
        Do("move Boy -20 0 -10");
        Assert.Equal("Go To The Playground.", Text("Dialogue"));
    }
}
