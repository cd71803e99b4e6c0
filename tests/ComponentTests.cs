/*
 * Builds scene objects for one component at a time inside Engine.Build, then advances time with
 * Engine.Frame, Engine.Run or key presses and checks positions, rotations, colours, Animator
 * parameters, printed lines or GUI labels. Obj makes objects with a RectTransform at a local
 * position. Path gives an object a straight two-waypoint spline from the origin to z = 10.
 * MainCamera places a tagged camera at z = -10. A few tests skip Build and call methods directly,
 * and static state such as AudioManager.audioManager and Global.UIClicked is read straight from
 * the classes.
 */
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>Placed components on the few objects they need, built as a scene load builds them.</summary>
public class ComponentTests : Play
{
    /// <summary>
    /// The RectTransform lets code cast transform to RectTransform, as Image.SetNativeSize does.
    /// The coordinates are local, so with a parent they are offsets from it.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // With no parent this passes null, which leaves the object at the root.
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The waypoints are new root objects at the origin and at (0, 0, 10), so the path runs 10
    /// units straight along +z whatever the position of go.
    /// </summary>
    static splineMove Path(GameObject go)
    {
        var move = go.AddComponent<splineMove>();
        move.waypoints = new[] { Obj("A").transform, Obj("B", 0, 0, 10).transform };
        return move;
    }

    [Fact]
    public void HrefManagerOpensTheFirstMatchingLinkOnly()
    {
        TextPic text = null;
        Engine.Build(() =>
        {
            var go = Obj("Links");
            text = go.AddComponent<TextPic>();
            var links = go.AddComponent<HrefManager>().hyperLinkDetails;
            links.Add(new HyperLinkDetails { hyperlinkName = "site", hyperlinkURL = "https://a.example" });
            links.Add(new HyperLinkDetails { hyperlinkName = "site", hyperlinkURL = "https://b.example" });
        });
        Engine.Frame();
        // Two links share the name "site", and the expected output holds only the first URL.
        // "shop" matches no link, so it prints only its click line.
        text.onHrefClick.Invoke("site");
        text.onHrefClick.Invoke("shop");
        // Turning the object off and on checks that re-enabling does not add a second listener:
        // the last click must print one click line and one OpenURL, not two of each.
        text.gameObject.SetActive(false);
        text.gameObject.SetActive(true);
        text.onHrefClick.Invoke("site");
        Assert.Equal(new[] { "Click on the site", "OpenURL https://a.example", "Click on the shop", "Click on the site", "OpenURL https://a.example" }, Engine.Printed);
    }

    [Fact]
    public void CameraInputDemoWaitsPausedAtTheStartUntilUp()
    {
        CameraInputDemo demo = null;
        // The mover is created at (5, 5, 5), yet after 0.2 s it must sit at the first waypoint,
        // the origin, with its info text on screen.
        Engine.Build(() => demo = Path(Obj("Mover", 5, 5, 5)).gameObject.AddComponent<CameraInputDemo>());
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, demo.transform.position);
        Assert.Contains(demo.infoText, GUI.labels);
        // A press lasts one frame only, so this single press has to be enough to start the move.
        // After 0.2 s the mover is 0.9 along z, checked to three decimals, and the labels are
        // gone.
        Engine.Press("up");
        Engine.Run(0.2f);
        Assert.Equal(0.9f, demo.transform.position.z, 3);
        Assert.Empty(GUI.labels);
        // A message shown later must still be among the labels 2 s on.
        demo.ShowInformation("Arrived");
        Engine.Run(2);
        Assert.Contains("Arrived", GUI.labels);
    }

    [Fact]
    public void PathInputDemoSeeksWithinThePathAndTurnsOnLeft()
    {
        PathInputDemo demo = null;
        Engine.Build(() =>
        {
            var go = Obj("Walker");
            go.AddComponent<Animator>();
            Path(go);
            demo = go.AddComponent<PathInputDemo>();
        });
        Engine.Frame();
        // Right is pressed again before every frame because a press lasts one frame. Ten such
        // frames move the walker 1 unit along the 10-unit path.
        for (int i = 0; i < 10; i++) { Engine.Press("right"); Engine.Frame(); }
        Assert.Equal(1, demo.transform.position.z, 3);
        Assert.Equal(5, demo.GetComponent<Animator>().GetFloat("Speed"));
        // Twenty left frames would take it 2 units back from z = 1, so progress must stop at 0,
        // the path's start, rather than going below it. There the walker also faces back (y =
        // 180), and its Speed parameter is 0.
        for (int i = 0; i < 20; i++) { Engine.Press("left"); Engine.Frame(); }
        Assert.Equal(0, demo.progress);
        Assert.Equal(0, demo.GetComponent<Animator>().GetFloat("Speed"));
        Assert.Equal(180, demo.transform.localEulerAngles.y);
    }

    /// <summary>
    /// The case is run with a stopping distance of 0.5 and of 0. The 0.6 detection radius below is
    /// just wider than 0.5, so a kid that halts short of a target still counts as there.
    /// </summary>
    [Theory]
    [InlineData(0.5f)]
    [InlineData(0f)]
    public void WanderingKidVisitsItsTargetsInOrderAndWraps(float stoppingDistance)
    {
        GameObject kid = null;
        Engine.Build(() =>
        {
            kid = Obj("Kid");
            var agent = kid.AddComponent<NavMeshAgent>();
            agent.speed = 5;
            agent.stoppingDistance = stoppingDistance;
            kid.AddComponent<WanderingKids>().targets = new[] { Obj("T1", 0, 0, 5).transform, Obj("T2", 5, 0, 5).transform };
        });
        var stops = new[] { new Vector3(0, 0, 5), new Vector3(5, 0, 5) };
        var visits = new System.Collections.Generic.List<int>();
        for (int frame = 0; frame < 200; frame++)
        {
            Engine.Frame();
            // A visit is logged only when the nearby target differs from the last one logged, so
            // lingering for many frames counts once. The first four entries must alternate 0, 1,
            // 0, 1, which shows the kid returns to the first target after the last. Fewer than
            // four visits fail, since GetRange throws.
            for (int t = 0; t < 2; t++)
                if (Vector3.Distance(kid.transform.position, stops[t]) < 0.6f && (visits.Count == 0 || visits[^1] != t)) visits.Add(t);
        }
        Assert.Equal(new[] { 0, 1, 0, 1 }, visits.GetRange(0, 4));
    }

    [Fact]
    public void SittingKidSetsItsAnimationOnEveryEnable()
    {
        SittingKids kid = null;
        Engine.Build(() =>
        {
            var go = Obj("Kid");
            go.AddComponent<Animator>();
            kid = go.AddComponent<SittingKids>();
            kid.AnimationIndex = 3;
        });
        // No frame has run yet, and the index was set after AddComponent, so the Animator must
        // already show 3 once Build returns.
        Assert.Equal(3, kid.GetComponent<Animator>().GetInteger("Index"));
        // The index changes while the object is inactive, so the Animator shows 5 only if enabling
        // reads AnimationIndex again.
        kid.gameObject.SetActive(false);
        kid.AnimationIndex = 5;
        kid.gameObject.SetActive(true);
        Assert.Equal(5, kid.GetComponent<Animator>().GetInteger("Index"));
    }

    [Fact]
    public void SittingColliderSeatsThePlayerAndSlidesItToTheSeat()
    {
        GameObject player = null, particles = null;
        Engine.Build(() =>
        {
            var seat = Obj("Seat", 10, 0, 0);
            seat.AddComponent<BoxCollider>();
            var sitting = seat.AddComponent<SittingCollider>();
            // As a child at local (0, 0, 1), the seat position lies at world (10, 0, 1), one unit
            // past the seat's own origin.
            sitting.sittingPosition = Obj("SeatPosition", 0, 0, 1, seat).transform;
            sitting.PositionParticles = particles = Obj("Particles");
            player = Obj("Player");
            player.tag = "Player";
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<Animator>();
            player.AddComponent<ThirdPersonCharacter>();
            player.AddComponent<ThirdPersonUserControl>();
        });
        // The player is moved next to the seat after the build, so the next frame is what must
        // seat it.
        player.transform.position = new Vector3(10.3f, 0, 0);
        Engine.Frame();
        // That first frame pulls the player to the seat's own origin, x = 10. It makes the body
        // kinematic and disables its collider and user control.
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic && player.GetComponent<Animator>().GetBool("Sit"));
        Assert.False(player.GetComponent<BoxCollider>().enabled || player.GetComponent<ThirdPersonUserControl>().enabled || particles.activeSelf);
        // For 2.5 s the player stays at the seat origin. By 4 s in all it has slid toward (10, 0,
        // 1), so z lies between 0.9 and 1.
        Engine.Run(2.5f);
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Engine.Run(1.5f);
        Assert.InRange(player.transform.position.z, 0.9f, 1);
    }

    [Fact]
    public void TriggerOnOffShowsItsObjectsWhileSomethingIsInside()
    {
        GameObject shown = null, walker = null;
        Engine.Build(() =>
        {
            var area = Obj("Area");
            area.AddComponent<BoxCollider>();
            shown = Obj("Shown");
            shown.SetActive(false);
            area.AddComponent<TriggerOnOff>().objects = new[] { shown };
            walker = Obj("Walker", 5);
            walker.AddComponent<BoxCollider>();
        });
        Engine.Frame();
        Assert.False(shown.activeSelf);
        // Shown starts inactive and follows occupancy: entering the area turns it on and leaving
        // turns it off. Each change is checked one frame after the move.
        walker.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.True(shown.activeSelf);
        walker.transform.position = new Vector3(5, 0, 0);
        Engine.Frame();
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void RandomClothesSetsTheChosenMaterialsTextures()
    {
        Material[] materials = { new Material("Skin"), new Material("Shirt") };
        var textures = new[] { new Texture("Red"), new Texture("Blue") };
        Engine.Build(() =>
        {
            var kid = Obj("Kid");
            Obj("Body", 0, 0, 0, kid).AddComponent<SkinnedMeshRenderer>().materials = materials;
            var clothes = kid.AddComponent<RandomClothes>();
            // matInd 1 selects the Shirt material, so the Skin material at index 0 must keep no
            // main texture.
            clothes.matInd = 1;
            clothes.textures = textures;
        });
        Engine.Frame();
        // The pick is random, so the test only checks that each slot holds one of the two
        // textures. It does not check which one, nor that both slots match.
        Assert.Contains(materials[1].GetTexture("_MainTex"), textures);
        Assert.Contains(materials[1].GetTexture("_EmissionMap"), textures);
        Assert.Null(materials[0].GetTexture("_MainTex"));
    }

    static GameObject MainCamera()
    {
        // Camera.main finds a camera by this tag.
        var cam = Obj("Camera", 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        return cam;
    }

    [Fact]
    public void LookCameraFacesTheMainCamera()
    {
        GameObject sign = null;
        Engine.Build(() =>
        {
            MainCamera();
            sign = Obj("Sign", 10, 0, 0);
            sign.AddComponent<LookCamera>();
        });
        Engine.Frame();
        // From (10, 0, 0), the camera lies at offset (-10, 0, -10), which normalises to (-0.7071,
        // 0, -0.7071). So the sign's forward must point straight at the camera.
        Assert.Equal(-0.7071f, sign.transform.forward.x, 3);
        Assert.Equal(-0.7071f, sign.transform.forward.z, 3);
    }

    [Fact]
    public void RotateCamEffectCirclesItsTargetAndIdlesWithoutOne()
    {
        GameObject cam = null;
        RotateCamEffect circle = null;
        Engine.Build(() =>
        {
            cam = MainCamera();
            circle = cam.AddComponent<RotateCamEffect>();
            circle.speed = 2;
        });
        // With no target set, half a second must leave the camera where it started.
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
        circle.target = Obj("Target").transform;
        // After one second at speed 2, x is about 2 and the camera keeps its 10-unit radius around
        // the target at the origin. Its forward, stretched by 10, lands within 0.5 of the target,
        // so it keeps facing it.
        Engine.Run(1);
        Assert.Equal(2, cam.transform.position.x, 1);
        Assert.Equal(10, Vector3.Distance(cam.transform.position, Vector3.zero), 0);
        Assert.True(Vector3.Distance(cam.transform.position + cam.transform.forward * 10, Vector3.zero) < 0.5f);
    }

    [Fact]
    public void SplineStraighterPinsLocalZAt90()
    {
        GameObject bus = null;
        Engine.Build(() => (bus = Obj("Bus")).AddComponent<SplineStraighter>());
        // The angles are set after Build and pinned again after one frame, so the pin holds during
        // play, not only at start.
        bus.transform.localEulerAngles = new Vector3(10, 20, 30);
        Engine.Frame();
        Assert.Equal(new Vector3(10, 20, 90), bus.transform.localEulerAngles);
    }

    [Fact]
    public void MovingFruitFliesToTheCharacterOnScreen()
    {
        Level(1);
        // The fruit starts 300 units below the canvas origin.
        var fruit = Obj("Fruit", 0, -300, 0, Manager.manager.canvas).AddComponent<MovingFruit>();
        fruit.myCanvas = Manager.manager.canvas.GetComponent<Canvas>();
        Engine.Run(1.5f);
        var target = Camera.main.WorldToScreenPoint(Find("Boy").transform.position);
        // Both points drop z through the implicit Vector2 conversion, so the fruit must end within
        // half a unit of the boy's screen position in x and y only.
        Assert.True(Vector2.Distance(fruit.transform.position, target) <= 0.5f);
    }

    [Fact]
    public void VanishingEffectBlinksImageOrTextAndRestoresTheColour()
    {
        Image image = null;
        Text text = null;
        Engine.Build(() =>
        {
            image = Obj("Image").AddComponent<Image>();
            var blink = image.gameObject.AddComponent<VanishingEffect>();
            blink.numOfBlinks = 2;
            text = Obj("Text").AddComponent<Text>();
            text.color = new Color(1, 0, 0, 0.8f);
            text.gameObject.AddComponent<VanishingEffect>().myType = VanishingEffect.Type.Text;
        });
        Engine.Frame();
        image.GetComponent<VanishingEffect>().Play();
        text.GetComponent<VanishingEffect>().Play();
        // Image alpha is sampled at set times: 0.5 right after Play, 0.75 at 0.22 s and 0.375 at
        // 0.42 s.
        Assert.Equal(0.5f, image.color.a);
        Engine.Run(0.22f);
        Assert.Equal(0.75f, image.color.a);
        Engine.Run(0.2f);
        Assert.Equal(0.375f, image.color.a);
        Engine.Run(0.4f);
        // By 0.82 s the image is plain white again, and the text is back to its own red at alpha
        // 0.8. So each graphic returns to its starting colour, not to one fixed colour.
        Assert.Equal(Color.white, image.color);
        Assert.Equal(new Color(1, 0, 0, 0.8f), text.color);
    }

    [Fact]
    public void ShowInputFieldInputCopiesTextAfterADelayAndPlaysItsTween()
    {
        ShowInputFieldInput show = null;
        var typed = Obj("Typed").AddComponent<Text>();
        typed.text = "Hello";
        Engine.Build(() =>
        {
            show = Obj("Show").AddComponent<ShowInputFieldInput>();
            show.myText = show.gameObject.AddComponent<Text>();
            show.myTween = show.gameObject.AddComponent<TweenPosition>();
            show.myTween.to = new Vector3(0, 100, 0);
            // The tween starts disabled, so any movement comes from tweenPositionForward and
            // tweenPositionReverse.
            show.myTween.enabled = false;
        });
        // Map copies nothing at once; the text appears only after the next frame.
        show.Map(typed);
        Assert.Equal("", show.myText.text);
        Engine.Frame();
        Assert.Equal("Hello", show.myText.text);
        show.tweenPositionForward();
        // 1.1 s must be enough for the tween to reach its end in each direction.
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(0, 100, 0), show.transform.localPosition);
        show.tweenPositionReverse();
        Engine.Run(1.1f);
        Assert.Equal(Vector3.zero, show.transform.localPosition);
    }

    [Fact]
    public void AudioManagerKeepsTheFirstInstanceAndPlaysOneShots()
    {
        AudioManager first = null;
        Engine.Build(() =>
        {
            first = Obj("Audio1").AddComponent<AudioManager>();
            first.gameObject.AddComponent<AudioSource>();
            // A second manager is built in the same scene. After one frame the static instance
            // must still be the first one, which alone has an AudioSource.
            Obj("Audio2").AddComponent<AudioManager>();
        });
        Engine.Frame();
        Assert.Same(first, AudioManager.audioManager);
        var clip = new AudioClip("Door", 1);
        AudioManager.audioManager.PlaySound(clip);
        Assert.Same(clip, first.GetComponent<AudioSource>().lastClip);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PuzzleAdjustmentPlacesSpritesNamesAndColliders()
    {
        var images = new[] { Obj("I0").AddComponent<Image>(), Obj("I1").AddComponent<Image>() };
        foreach (var i in images) i.gameObject.AddComponent<BoxCollider2D>();
        var adjust = Obj("Adjust").AddComponent<PuzzleAdjustment>();
        adjust.Name = "Piece";
        adjust.imges = images;
        adjust.sprites = new[] { new Sprite("S0", 30, 40), new Sprite("S1", 50, 60) };
        // Replace is private, so it is looked up by reflection and run with no build or frame. If
        // it is renamed, GetMethod returns null and Invoke throws NullReferenceException.
        typeof(PuzzleAdjustment).GetMethod("Replace", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(adjust, null);
        Assert.Equal(new[] { "Piece0", "Piece1" }, new[] { images[0].name, images[1].name });
        Assert.Equal("S1", images[1].sprite.name);
        // The second image takes its sprite's 50 by 60, as SetNativeSize reads it from the sprite
        // rect. The first image's collider must be 25 by 25, which differs from its sprite's 30 by
        // 40.
        Assert.Equal(new Vector2(50, 60), ((RectTransform)images[1].transform).sizeDelta);
        Assert.Equal(new Vector2(25, 25), images[0].GetComponent<BoxCollider2D>().size);
    }

    [Fact]
    public void GlobalUiClickCounterNeverGoesBelowZero()
    {
        var global = Obj("Global").AddComponent<Global>();
        global.UIClick();
        global.UIClick();
        global.UIRelease();
        // UIClicked is static, so these counts hold only if it is 0 when the test starts. Two
        // clicks and one release leave 1.
        Assert.Equal(1, Global.UIClicked);
        global.UIRelease();
        global.UIRelease();
        // Two more releases would reach -1, but the count must stop at 0.
        Assert.Equal(0, Global.UIClicked);
    }
}
