// One test a job of ../shared/jobs.md, through the scenes and commands of the start program, then tests of the
// branches those jobs rest on. The engine stand-in's world is shared, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test gets its own log writer and ends with
/// the exception check in Dispose.
/// </summary>
public class JobTests : IDisposable
{
    readonly StringWriter log = new StringWriter();

    public JobTests() => Console.SetOut(log);

    /// <summary>Every job runs clean: no script threw.</summary>
    public void Dispose() => Assert.Equal(0, Host.Exceptions);

    static void Run(params string[] commands) => Array.ForEach(commands, Program.Command);
    /// <summary>
    /// Gives the first object with that name, or null. Get&lt;T&gt; then throws
    /// NullReferenceException when the name is missing.
    /// </summary>
    static GameObject Get(string name) => Host.objects.FirstOrDefault(g => g.name == name);
    static T Get<T>(string name) where T : class => Get(name).GetComponent<T>();
    static Vector3 Where(string name) => Get(name).transform.position;
    /// <summary>
    /// Counts whole lines of the captured output equal to line, allowing a trailing carriage
    /// return. Regex.Escape keeps parentheses literal, so "Sound shroom plays at (72, 0, 6)"
    /// matches as written, and "5" does not match a line "15".
    /// </summary>
    int Logged(string line) => Regex.Matches(log.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

    /// <summary>Starts the game scene and walks the player sideways by x, then forward by z.</summary>
    static void Game(float x = 0, float z = 0)
    {
        Program.Start("game");
        Run("frames 1");
        // The two legs run one after the other, so Game(18, 4.6f) goes 18 sideways and then 4.6
        // forward. With both zero it only starts the scene.
        Walk("Horizontal", x);
        Walk("Vertical", z);
    }

    /// <summary>
    /// Sets the axis to -1, 0 or 1 and holds it for round(|distance| × 60 / 7) frames, counting on
    /// the motor's 7 units a second at 60 frames a second. For 6 that is round(51.43) = 51 frames,
    /// about 5.95 units. A zero distance runs no walking frames. Two frames at rest follow.
    /// </summary>
    static void Walk(string axis, float distance) => Run($"axis {axis} {Math.Sign(distance)}",
        $"frames {Math.Round(Math.Abs(distance) * 60 / 7)}", $"axis {axis} 0", "frames 2");

    static void Press(string button) => Run("hold " + button, "frames 1", "release " + button, "frames 1");

    [Fact]
    public void TitleMenuScrollsAndLoadsHelpAndPlay()
    {
        Program.Start("home");
        Run("frames 30");
        Assert.Equal(0.5f, Get<MeshRenderer>("Background").material.mainTextureOffset.x, 3);
        // Help opens on top of the title scene, so both are listed. Play then replaces every
        // loaded scene with the cinematic alone.
        Run("click HomeManager ClickOnHelpButton");
        Assert.Equal(new[] { "home", "help" }, Host.scenes);
        Run("click HomeManager ClickOnPlayButton");
        Assert.Equal(new[] { "Cinematic" }, Host.scenes);
    }

    [Fact]
    public void TitleMenuQuitEndsTheProgram()
    {
        // Main reads its commands from standard input. The line checked below must not appear
        // after the quit click, so Main is expected to stop reading once Host.Quit is set.
        Console.SetIn(new StringReader("click HomeManager ClickOnQuitButton\nshow\n"));
        Program.Main();
        Assert.True(Host.Quit);
        Assert.Equal(0, Logged("scenes: home; timeScale 1; cursor visible True"));
    }

    [Fact]
    public void HelpClosesOnPauseOrItsQuitButton()
    {
        Program.Start("home");
        Run("click HomeManager ClickOnHelpButton");
        // Pause and the help scene's own quit button each unload help and leave the title scene
        // and its manager in place.
        Press("Pause");
        Assert.Equal(new[] { "home" }, Host.scenes);
        Run("click HomeManager ClickOnHelpButton", "click HelpManager ClickOnQuitButton");
        Assert.Equal(new[] { "home" }, Host.scenes);
        Assert.NotNull(Get("HomeManager"));
        Assert.Null(Get("HelpManager"));
    }

    [Fact]
    public void CinematicLoadsTheGameAfterItsTimeOrOnSkip()
    {
        Program.Start("Cinematic");
        // The cinematic must still run after 3890 frames and have loaded the game within 20 more,
        // so its timer ends in that window. GoGame skips it at once.
        Run("frames 3890");
        Assert.Equal(new[] { "Cinematic" }, Host.scenes);
        Run("frames 20");
        Assert.Equal(new[] { "game" }, Host.scenes);
        Program.Start("Cinematic");
        Run("click CinematicManager GoGame");
        Assert.Equal(new[] { "game" }, Host.scenes);
    }

    [Fact]
    public void PauseMenuStopsTimeAndItsButtonsWork()
    {
        Game();
        var menu = Get<CanvasGroup>("PauseMenu");
        Press("Pause");
        // Each tuple checks time scale, the menu's alpha and the cursor together. Pausing stops
        // time and shows the menu and cursor, and pausing again undoes all three.
        Assert.Equal((0f, 1f, true), (Time.timeScale, menu.alpha, Cursor.visible));
        Press("Pause");
        Assert.Equal((1f, 0f, false), (Time.timeScale, menu.alpha, Cursor.visible));
        Press("Pause");
        Run("click GameManager Resume");
        Assert.Equal((1f, 0f), (Time.timeScale, menu.alpha));
        Run("click GameManager ClickOnHelpButton");
        Assert.Equal(new[] { "game", "help" }, Host.scenes);
        Press("Pause");
        // Leaving a paused game for the main menu must restore timeScale to 1. So must quitting,
        // as checked below.
        Run("click GameManager ClickOnMainMenuButton");
        Assert.Equal(new[] { "home" }, Host.scenes);
        Assert.Equal(1f, Time.timeScale);
        Game();
        Press("Pause");
        Run("click GameManager ClickOnQuitButton");
        Assert.Equal((true, 1f), (Host.Quit, Time.timeScale));
    }

    [Fact]
    public void GoalShowsTheEndScreen()
    {
        Game(102, 6);
        var end = Get<CanvasGroup>("END_Game");
        Assert.Equal((1f, true), (end.alpha, end.interactable));
    }

    [Fact]
    public void CheckPointEnteredBecomesTheOnlyActiveOne()
    {
        Game(6, 6);
        CheckPoint start = Get<CheckPoint>("CheckPointStart"), entered = Get<CheckPoint>("CheckPoint");
        // Entering the second checkpoint turns the start one off and switches both vortex colours.
        // Walking out and back in must not play its sound again, so the count stays at 1.
        Assert.Equal((false, true), (start.currentlyActive, entered.currentlyActive));
        Assert.Equal(entered.ActiveVortexColor, entered.colorVortex.startColor);
        Assert.Equal(start.DeactiveVortexColor, start.colorVortex.startColor);
        Assert.Equal(1, Logged("Sound checkpoint plays on CheckPoint"));
        Walk("Vertical", -6);
        Walk("Vertical", 6);
        Assert.Equal(1, Logged("Sound checkpoint plays on CheckPoint"));
    }

    [Fact]
    public void LeftClickInsideACheckPointActivatesIt()
    {
        Game(6, 6);
        // A left click inside the active checkpoint plays its sound a second time and leaves it
        // the only active one. The same click after walking out plays nothing.
        Press("Mouse0");
        Assert.Equal(2, Logged("Sound checkpoint plays on CheckPoint"));
        Assert.Equal(new[] { "CheckPoint" }, GameObject.FindGameObjectsWithTag("CheckPoint").Where(g => g.GetComponent<CheckPoint>().currentlyActive).Select(g => g.name));
        Walk("Vertical", -6);
        Press("Mouse0");
        Assert.Equal(2, Logged("Sound checkpoint plays on CheckPoint"));
    }

    [Fact]
    public void DeathSendsThePlayerToTheActiveCheckPoint()
    {
        Game(18, 4.6f);
        // This walk ends where the player dies. The player reappears exactly at the active start
        // checkpoint, and the death sound plays once.
        Assert.Equal(Where("CheckPointStart"), Where("Player"));
        Assert.Equal(1, Logged("Sound death plays on Player"));
    }

    [Fact]
    public void WithoutAnActiveCheckPointDeathAndVortexSendThePlayerToTheOrigin()
    {
        Game(18);
        // Clearing the flag directly leaves no checkpoint active. Both the death and the vortex,
        // given 90 frames to finish, then put the player at the origin.
        Get<CheckPoint>("CheckPointStart").currentlyActive = false;
        Walk("Vertical", 4.6f);
        Assert.Equal(Vector3.zero, Where("Player"));
        Walk("Horizontal", 24);
        Walk("Vertical", 4.6f);
        Run("frames 90");
        Assert.Equal(Vector3.zero, Where("Player"));
    }

    [Fact]
    public void RockFallsOnThePlayerAndIsResetAfterTheDeath()
    {
        // Walking under the rock releases it: it is no longer kinematic and drops below 6. Twenty
        // frames later the player has died once, and the rock is back at (12, 6, 6) and kinematic.
        Game(12, 4.7f);
        var rock = Get<Rigidbody>("Rock");
        Assert.False(rock.isKinematic);
        Assert.True(rock.transform.position.y < 6);
        Run("frames 20");
        Assert.Equal(1, Logged("Sound death plays on Player"));
        Assert.Equal((new Vector3(12, 6, 6), true), (rock.transform.position, rock.isKinematic));
        Assert.Equal(Where("CheckPointStart"), Where("Player"));
    }

    [Fact]
    public void VortexFadesToBlackAndMovesThePlayerToTheActiveCheckPoint()
    {
        Game(6, 6);
        Walk("Vertical", -6);
        Walk("Horizontal", 18);
        Walk("Vertical", 4.6f);
        var player = Get("Player");
        // At frame 20 the controls are off and the black screen is partly faded in. By frame 80 it
        // is still partial, but the player already stands at the active checkpoint facing -z. By
        // frame 140 the screen is clear and both controls are back on.
        Run("frames 20");
        Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<MouseLook_Old>().enabled);
        Assert.InRange(Get<CanvasRenderer>("BlackScreen").GetAlpha(), 0.2f, 0.9f);
        Run("frames 60");
        Assert.InRange(Get<CanvasRenderer>("BlackScreen").GetAlpha(), 0.2f, 0.9f);
        Assert.Equal(Where("CheckPoint"), Where("Player"));
        Assert.Equal(-1f, player.transform.forward.z, 3);
        Run("frames 60");
        Assert.Equal(0f, Get<CanvasRenderer>("BlackScreen").GetAlpha(), 3);
        Assert.True(player.GetComponent<CharacterController>().enabled && player.GetComponent<MouseLook_Old>().enabled);
    }

    [Fact]
    public void GrapplingPickupShowsTheHookAndViewFinder()
    {
        Game(30, 6);
        Assert.True(Get("GrapplingHookWithoutMesh").activeSelf && Get("ViewFinder").activeSelf);
    }

    [Fact]
    public void HookPullsThePlayerToTheMushroomUntilItIsReached()
    {
        Game(30, 6);
        // One frame after the click the rope shows and the grapple sound has played once. The pull
        // brings the player to z 8–8.5 within 10 frames and stops at 18.5, where the rope hides
        // and the sound stops.
        Press("Mouse0");
        Run("frames 1");
        Assert.Equal(1, Logged("Sound grapple plays on GrapplingHookWithoutMesh"));
        Assert.True(Get("Rope").activeSelf);
        Run("frames 10");
        Assert.InRange(Where("Player").z, 8f, 8.5f);
        Run("frames 60");
        Assert.Equal(18.5f, Where("Player").z, 2);
        Assert.False(Get("Rope").activeSelf || Get<AudioSource>("GrapplingHookWithoutMesh").isPlaying);
    }

    [Fact]
    public void HookLetsGoOnSpaceAndHooksNothingButAMushroom()
    {
        Game(30, 6);
        Press("Mouse0");
        // Space lets go: z stays put over the next 10 frames and the rope hides. A Mouse X of 6
        // for one frame turns the player 6 × 15 = 90 degrees about Y, so the next click hooks
        // nothing and the grapple sound count stays at one.
        Run("hold Space", "frames 5");
        float z = Where("Player").z;
        Run("release Space", "frames 10");
        Assert.Equal(z, Where("Player").z);
        Assert.False(Get("Rope").activeSelf);
        Run("axis Mouse X 6", "frames 1", "axis Mouse X 0");
        Press("Mouse0");
        Run("frames 10");
        Assert.Equal(z, Where("Player").z);
        Assert.Equal(1, Logged("Sound grapple plays on GrapplingHookWithoutMesh"));
    }

    [Fact]
    public void HookFromAMovablePlatformMovesThePlatform()
    {
        Game(30, 6);
        Walk("Vertical", -6);
        Walk("Horizontal", 6);
        Walk("Vertical", 6);
        // Fired from the movable platform, the hook pulls the platform to z about 7 while the
        // player's position stays exactly the same.
        Vector3 player = Where("Player");
        Press("Mouse0");
        Run("frames 58");
        Assert.Equal(7f, Where("PlatformMovable").z, 1);
        Assert.Equal(player, Where("Player"));
    }

    [Fact]
    public void HookedGrabPlatformMovesUntilTouched()
    {
        Game(42);
        var body = Get<Rigidbody>("PlatformGrab");
        Press("Mouse0");
        // The hooked platform turns into a moving body that reaches z about 17. Once the player
        // walks onto it, it turns kinematic and holds its position over 30 frames.
        Run("frames 58");
        Assert.False(body.isKinematic);
        Assert.Equal(17f, Where("PlatformGrab").z, 1);
        Walk("Vertical", 20);
        float z = Where("PlatformGrab").z;
        Run("frames 30");
        Assert.True(body.isKinematic);
        Assert.Equal(z, Where("PlatformGrab").z);
    }

    [Fact]
    public void AirBlowerPushesACrateAwayWhileHeld()
    {
        Game(48);
        // Within one held frame the wind is on and the crate moves at 5 along z. One frame after
        // release the wind is off.
        Run("hold Mouse0", "frames 1");
        Assert.True(Get("Wind").activeSelf);
        Assert.Equal(5f, Get<Rigidbody>("Crate").velocity.z, 3);
        Run("release Mouse0", "frames 1");
        Assert.False(Get("Wind").activeSelf);
    }

    [Fact]
    public void ItemPickupGivesTheItemToThePlayer()
    {
        Game(54, 6);
        Assert.Null(Get("ItemPickup"));
        // The pickup is gone, and an Item child sits at the player's position. Assert.True takes
        // the component through the engine Object's conversion to bool, so it passes when a
        // SharedVar exists.
        Transform item = Get("Player").transform.FindChild("Item");
        Assert.Equal(Where("Player"), item.position);
        Assert.True(item.GetComponent<SharedVar>());
    }

    [Fact]
    public void RightClickSelectsTheNextItemWrappingToTheFirst()
    {
        Game(54, 6);
        Press("Mouse1");
        // After one right click, only Item of the three is both selected and active, and the air
        // blower is hidden. A second click wraps back to the hook and deselects and hides Item.
        Assert.Equal(new[] { "Item" }, new[] { "GrapplingHookWithoutMesh", "AirBlower", "Item" }.Where(n => Get<SharedVar>(n).isSelected && Get(n).activeSelf));
        Assert.False(Get("AirBlower").activeSelf);
        Press("Mouse1");
        Assert.True(Get<SharedVar>("GrapplingHookWithoutMesh").isSelected && Get("GrapplingHookWithoutMesh").activeSelf);
        Assert.False(Get<SharedVar>("Item").isSelected || Get("Item").activeSelf);
    }

    [Fact]
    public void GoldenPickupsCountUpAndOpenTheTarget()
    {
        Game(60, 6);
        var text = Get<Text>("GoldenCollectible");
        // Each golden pickup adds one to the count. The third opens the target and spawns
        // GoldenPop at (60, 0, 24). 182 frames later the target is destroyed and the counter is
        // emptied and hidden.
        Assert.Equal("1/3", text.text);
        Walk("Vertical", 4);
        Assert.Equal("2/3", text.text);
        Walk("Vertical", 4);
        Assert.Equal("3/3", text.text);
        Assert.Equal(new Vector3(60, 0, 24), Where("GoldenPop"));
        Run("frames 182");
        Assert.Null(Get("GoldenTarget"));
        Assert.Equal(("", false), (text.text, text.gameObject.activeSelf));
        Game(60);
        // With TimesToActivate lowered to 2, walking 14 through all three pickups must still give
        // exactly one GoldenPop.
        Get<ActivateManyTimes>("GoldenTarget").TimesToActivate = 2;
        Walk("Vertical", 14);
        Assert.Single(Host.objects, g => g.name == "GoldenPop");
    }

    [Fact]
    public void PickupGrowsItsPieceThenTurnsItsCollidersOn()
    {
        Game(66, 6);
        var piece = Get("GrowPiece");
        // Just after the pickup, the piece's collider is off and its z scale lies between 0.1 and
        // 0.3. After 120 frames it has grown to at least 1 and its collider is on.
        Assert.False(piece.GetComponent<BoxCollider>().enabled);
        Assert.InRange(piece.transform.localScale.z, 0.1f, 0.3f);
        Run("frames 120");
        Assert.True(piece.transform.localScale.z >= 1);
        Assert.True(piece.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ShroomPointsReachTheGameManager()
    {
        Game(72, 6);
        // The sound plays at the shroom's position through PlayClipAtPoint rather than on the
        // shroom. The whole line "5" must appear once, and the shroom object is gone.
        Assert.Equal(1, Logged("Sound shroom plays at (72, 0, 6)"));
        Assert.Equal(0, Logged("Sound shroom is cut off on Shroom"));
        Assert.Equal(1, Logged("5"));
        Assert.Null(Get("Shroom"));
    }

    [Fact]
    public void MushroomBouncesACrateStraightUp()
    {
        Game(48);
        Press("Mouse0");
        var crate = Get<Rigidbody>("Crate");
        // Runs up to 200 frames until the crate starts rising. The bounce must then be straight
        // up, with no x or z speed and a y speed between 9.5 and 10.
        for (int i = 0; i < 200 && crate.velocity.y <= 0; i++)
            Run("frames 1");
        Assert.Equal((0f, 0f), (crate.velocity.x, crate.velocity.z));
        Assert.InRange(crate.velocity.y, 9.5f, 10);
    }

    [Fact]
    public void RepulseTrapThrowsThePlayerUp()
    {
        Game(84, 4.6f);
        Run("frames 24");
        Assert.True(Where("Player").y > 1.5f);
    }

    [Fact]
    public void WeightedPlatformsChangeMassUnderThePlayer()
    {
        Game(90, 6);
        // PlatFormDown's mass goes from 10 to 0.0001 after the walk back. PlatFormUp's mass is
        // 0.001 at the end of the next walk and 10 after the walk off it.
        Assert.Equal(10f, Get<Rigidbody>("PlatFormDown").mass);
        Walk("Vertical", -6);
        Assert.Equal(0.0001f, Get<Rigidbody>("PlatFormDown").mass);
        Walk("Horizontal", 6);
        Walk("Vertical", 6);
        Assert.Equal(0.001f, Get<Rigidbody>("PlatFormUp").mass);
        Walk("Vertical", -6);
        Assert.Equal(10f, Get<Rigidbody>("PlatFormUp").mass);
    }

    [Fact]
    public void WalkingPushesACrateButLandingOnItDoesNot()
    {
        Game(78, 5);
        // Walking into Crate2 leaves it moving at 2 along z. The velocity is compared as text
        // through Vector3's ToString.
        Assert.Equal("(0, 0, 2)", Get<Rigidbody>("Crate2").velocity.ToString());
        Game(78);
        // The player is dropped above the crate and walks forward. The loop stops once y is 2.001
        // or below, within 60 frames. Landing must leave the crate still while the player reaches
        // z about 6.
        Get("Player").transform.position = new Vector3(78, 4, 1.5f);
        Run("axis Vertical 1");
        for (int i = 0; i < 60 && Where("Player").y > 2.001f; i++)
            Run("frames 1");
        Assert.Equal(6f, Where("Player").z, 0);
        Assert.Equal("(0, 0, 0)", Get<Rigidbody>("Crate2").velocity.ToString());
    }

    [Fact]
    public void SprintRaisesTheSpeedLimitWhileLeftShiftIsHeld()
    {
        Game();
        var motor = Get<CharacterMotor>("Player");
        // At the raised limit of 12 a second, 60 frames cover 12. After release the limit is back
        // at 7, adding 7 more for z = 19.
        Run("hold LeftShift", "axis Vertical 1", "frames 60");
        Assert.Equal(12f, motor.movement.maxForwardSpeed);
        Assert.Equal(12f, Where("Player").z, 1);
        Run("release LeftShift", "frames 60");
        Assert.Equal(7f, motor.movement.maxForwardSpeed);
        Assert.Equal(19f, Where("Player").z, 1);
    }

    [Fact]
    public void DecorSpinsKeepsItsSignTiltedAndLogsWhatEntersTheBouncePlatform()
    {
        Game(-6, 6);
        // This walk passes the bounce platform, which logs the whole line "Player" once. The
        // spinner has turned away from forward, and the sign faces straight down.
        Assert.Equal(1, Logged("Player"));
        Assert.NotEqual(Vector3.forward, Get("Spinner").transform.forward);
        Assert.Equal(-1f, Get("Sign").transform.forward.y, 3);
    }

    [Fact]
    public void OnlyThePlayerEndsTheLevel()
    {
        Game();
        // A crate placed on the goal for two frames must leave the end screen hidden, since only
        // the player ends the level.
        Get("Crate2").transform.position = Where("Goal");
        Run("frames 2");
        Assert.Equal(0f, Get<CanvasGroup>("END_Game").alpha);
    }
}
