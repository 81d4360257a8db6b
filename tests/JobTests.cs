/*
 * Drives the game's scenes frame by frame through a scripted input layer and checks the resulting
 * scene names, transforms, fields and console text. The static constructor registers the scenes
 * and sends all console output into one shared buffer. Every test starts with Load, which resets
 * every key and the four axes, loads a scene, runs two frames and empties the buffer. Tests then
 * press keys, set axes and step frames with Tap, Turn and Frames. Input, the console buffer and
 * the loaded scene are process-wide, so parallel runs are turned off and each test rebuilds its
 * own starting state.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, played on the scenes and the resource that example/ builds, then the
/// rules they rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// One buffer collects everything printed by every test, so Printed only sees text written
    /// since the last clear.
    /// </summary>
    static readonly StringWriter output = new StringWriter();

    static JobTests()
    {
        Scenes.Register();
        // Console.SetOut here means any printing done by scene code lands in the buffer instead of
        // the real console.
        System.Console.SetOut(output);
    }

    /// <summary>Loads a scene with every key let go and forgets what was printed before.</summary>
    static void Load(string scene)
    {
        // Keys and axes keep their state across tests, so every KeyCode is released here;
        // otherwise a key held at the end of one test would still act in the next.
        foreach (KeyCode key in System.Enum.GetValues<KeyCode>())
            Input.Release(key);
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" })
            Input.SetAxis(axis, 0f);
        SceneManager.LoadScene(scene);
        // Two frames run before the buffer is cleared, so text printed while the scene starts is
        // thrown away and later counts cover only what the test itself caused.
        Frames(2);
        output.GetStringBuilder().Clear();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static void Tap(KeyCode key)
    {
        // The key stays down for exactly one frame, so a Tap counts as one press that is held for
        // a single frame.
        Input.Press(key);
        Frames(1);
        Input.Release(key);
    }

    static void Turn(float degrees, string axis = "Mouse X")
    {
        // The axis is set to the angle divided by 8 for one frame, so Turn(90f) sets 11.25 and
        // Turn(15f) sets 1.875, and then it goes back to zero.
        Input.SetAxis(axis, degrees / 8f);
        Frames(1);
        Input.SetAxis(axis, 0f);
    }

    /// <summary>
    /// Returns the first live component of that type, or null if none exists, so a test that
    /// expects one object should load a scene that holds exactly one.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault();
    static string Scene => SceneManager.GetActiveScene().name;
    static Transform Player => Find<PlayerController>().transform;
    /// <summary>
    /// Regex.Escape makes brackets and dots match literally, so text such as "(0.00, 0.00, 1.50)"
    /// is counted as written; matches are non-overlapping.
    /// </summary>
    static int Printed(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    /// <summary>
    /// Counts every transform in the loaded scenes that carries the Bullet tag.
    /// </summary>
    static int Bullets => Object.FindObjectsOfType<Transform>().Count(t => t.CompareTag("Bullet"));

    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndQuitEndsTheGame()
    {
        Load("MainMenu");
        Find<MainMenu>().GoToSettingsMenu();
        Frames(1);
        Assert.Equal("SettingsMenu", Scene);
        Find<MainMenu>().GoToMainMenu();
        Frames(1);
        Assert.Equal("MainMenu", Scene);
        Find<MainMenu>().PlayGame();
        Frames(1);
        Assert.Equal("SampleScene", Scene);
        Load("MainMenu");
        Find<MainMenu>().QuitGame();
        // QuitGame is checked through Application.quitRequested instead of a scene name, because
        // quitting loads no scene.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EndScreensReplayWithAFreeCursorOrGoToTheMenu()
    {
        Load("SampleScene");
        // The win scene is loaded right after SampleScene, and the assertion expects the cursor to
        // still be locked before LoadScene is called.
        Load("win");
        // The cursor is hidden first, so the check after LoadScene shows that the replay sets it
        // visible again.
        Cursor.visible = false;
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Find<SceneLoader>().LoadScene();
        Frames(1);
        Assert.Equal(("SampleScene", CursorLockMode.None, true), (Scene, Cursor.lockState, Cursor.visible));
        Load("menuMort");
        Find<SceneLoader>().backMenu();
        Frames(1);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void AxesWalkAlongTheFacingShiftSprintsAndCCrouches()
    {
        Load("SampleScene");
        Turn(90f);
        Input.SetAxis("Vertical", 1f);
        Frames(10);
        Assert.Equal(1f, Player.position.x, 3);
        Assert.Equal(0f, Player.position.z, 3);
        Input.Press(KeyCode.LeftShift);
        Frames(11);
        // Eleven frames with LeftShift held must add 1.5 to the x reached after the walk and the
        // sprint, and the tolerance is three decimal places.
        Assert.Equal(1.1f + 1.5f, Player.position.x, 3);
        Input.Release(KeyCode.LeftShift);
        Input.Press(KeyCode.C);
        Frames(11);
        Assert.Equal(0.5f, Player.localScale.y);
        Assert.Equal(2.75f + 0.5f / 6f, Player.position.x, 3);
        Input.Release(KeyCode.C);
        Frames(1);
        // Releasing C must bring the y scale back to 1 and moveSpeed to 6 within one frame.
        Assert.Equal((1f, 6f), (Player.localScale.y, Find<PlayerController>().moveSpeed));
    }

    [Fact]
    public void SpaceJumpsOnceUntilLanding()
    {
        Load("SampleScene");
        Tap(KeyCode.Space);
        Frames(10);
        Assert.True(Player.position.y > 1f);
        Tap(KeyCode.Space);
        Frames(60);
        // Sixty frames after the second tap the player is back at y 0.5, so that tap in mid-air
        // made no extra jump.
        Assert.Equal(0.5f, Player.position.y, 3);
        Tap(KeyCode.Space);
        Frames(10);
        Assert.True(Player.position.y > 1f);
    }

    [Fact]
    public void MouseTurnsTheBodyPitchesTheCameraAndTheRightButtonZooms()
    {
        Load("SampleScene");
        Turn(90f);
        Input.SetAxis("Mouse Y", -30f / 8f);
        Frames(1);
        Assert.Equal(1f, Player.forward.x, 3);
        Assert.Equal(-0.5f, Camera.main.transform.forward.y, 3);
        Input.Press(KeyCode.Mouse1);
        Frames(1);
        Assert.Equal(50f, Camera.main.fieldOfView);
        Input.Release(KeyCode.Mouse1);
        Frames(1);
        Assert.Equal(60f, Camera.main.fieldOfView);
    }

    [Fact]
    public void PitchIsHeldWithinNinetyDegrees()
    {
        Load("SampleScene");
        Input.SetAxis("Mouse Y", -20f);
        Frames(1);
        // An axis value of -20 is far past the range, so forward.y stuck at -1 shows that the
        // pitch was clamped rather than rotated further.
        Assert.Equal(-1f, Camera.main.transform.forward.y, 3);
        Input.SetAxis("Mouse Y", 40f);
        Frames(1);
        Assert.Equal(1f, Camera.main.transform.forward.y, 3);
    }

    [Fact]
    public void LeftButtonFiresPacedBulletsThatGoAfterThreeSeconds()
    {
        Load("SampleScene");
        Turn(180f);
        Input.Press(KeyCode.Mouse0);
        Frames(2);
        Input.Release(KeyCode.Mouse0);
        // Holding the button for two frames must give only one shot: 29 rounds left, one gunshot
        // line and one bullet.
        Assert.Equal((29, 1, 1), (Find<Weapon>().getNbBalle(), Printed("gunshot"), Bullets));
        Frames(178);
        Assert.Equal(1, Bullets);
        Frames(1);
        // The bullet is still present 180 frames after firing and gone one frame later, which pins
        // down the exact frame when it is removed.
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void RReloadsToThirtyWithItsSound()
    {
        Load("SampleScene");
        Tap(KeyCode.Mouse0);
        Tap(KeyCode.R);
        Assert.Equal((30, 1), (Find<Weapon>().getNbBalle(), Printed("reload")));
    }

    [Fact]
    public void NoShotWithoutRoundsAndNoReloadWhenFull()
    {
        Load("SampleScene");
        Tap(KeyCode.R);
        // The field is zeroed directly, so no gunshot is printed before the empty-magazine press.
        Find<Weapon>().nbBalle = 0;
        Tap(KeyCode.Mouse0);
        // The R tap came while the magazine was full, so no reload sound is expected either.
        Assert.Equal((0, 0, 0), (Printed("reload"), Printed("gunshot"), Bullets));
    }

    [Fact]
    public void TheTextShowsTheRounds()
    {
        Load("SampleScene");
        Assert.Equal("Balles : 30", Find<UnityEngine.UI.Text>().text);
        Tap(KeyCode.Mouse0);
        Assert.Equal("Balles : 29", Find<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void LeftControlTogglesTheLightThatDetectsTheEnemyAhead()
    {
        Load("SampleScene");
        var light = Find<logicLight>();
        Tap(KeyCode.LeftControl);
        // Single throws unless exactly one enemy stands beyond z 1, which also checks the scene
        // layout.
        Ennemie ahead = Object.FindObjectsOfType<Ennemie>().Single(e => e.transform.position.z > 1f);
        Assert.Equal((true, true, ahead.ennemyID), (light.spotLight.enabled, light.getDetectEnnemi(), light.getDetectedEnnemiID()));
        // The enemy on the cone's left half, then the light raised so that the rays past it miss.
        Turn(15f);
        Frames(1);
        Assert.True(light.getDetectEnnemi());
        Turn(20f, "Mouse Y");
        Frames(1);
        Assert.True(light.getDetectEnnemi());
        Tap(KeyCode.LeftControl);
        Assert.Equal((false, false), (light.spotLight.enabled, light.getDetectEnnemi()));
    }

    [Fact]
    public void TheLitEnemyTurnsToThePlayerAndFiresOncePerSecond()
    {
        Load("SampleScene");
        Assert.Equal(2, Object.FindObjectsOfType<WeaponEnnemie>().Length);
        Tap(KeyCode.LeftControl);
        Frames(119);
        Ennemie ahead = Object.FindObjectsOfType<Ennemie>().Single(e => e.transform.position.z > 1f);
        Assert.Equal(-1f, ahead.transform.forward.z, 3);
        // After the toggle tap and 119 frames, two gunshots and a health of 4 are expected.
        Assert.Equal((2, 4f), (Printed("gunshot"), Find<PlayerController>().health));
    }

    [Fact]
    public void OnlyTheRecordedEnemyFiresAndNoneInTheDark()
    {
        Load("SampleScene");
        Frames(60);
        Assert.Equal(0, Printed("gunshot"));
        Tap(KeyCode.LeftControl);
        Turn(90f);
        // The buffer is emptied after the turn, so the next 60 frames are counted alone; the 60
        // prints for enemy 2 mean one line per frame.
        output.GetStringBuilder().Clear();
        Frames(60);
        Assert.Equal((0, 60), (Printed("ENEMIE N° : 1 "), Printed("ENEMIE N° : 2 ")));
    }

    [Fact]
    public void TwoHitsKillAnEnemyAndEveryEnemyOfTheLoadGivesTheWin()
    {
        Load("SampleScene");
        Input.Press(KeyCode.Mouse0);
        Frames(10);
        // Ten frames of holding fire must leave one enemy alive, so the one ahead has taken two
        // hits and been removed.
        Assert.Single(Object.FindObjectsOfType<Ennemie>());
        Load("SampleScene");
        Input.Press(KeyCode.Mouse0);
        Frames(10);
        Assert.Equal("SampleScene", Scene);
        Turn(90f);
        Frames(20);
        Assert.Equal(("win", CursorLockMode.None), (Scene, Cursor.lockState));
    }

    [Fact]
    public void SixBulletsKillThePlayer()
    {
        Load("SampleScene");
        Tap(KeyCode.LeftControl);
        Frames(5);
        Assert.Equal(5f, Find<PlayerController>().health);
        // 5 × 61 frames give five more enemy shots time to land after health has dropped to 5.
        Frames(5 * 61);
        Assert.Equal(("menuMort", CursorLockMode.None), (Scene, Cursor.lockState));
    }

    [Fact]
    public void TheSpawnerPlacesSixCapsules()
    {
        Load("SampleScene");
        Vector3[] capsules = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Capsule").Select(t => t.position).ToArray();
        Assert.Equal(6, capsules.Length);
        // The position is compared through Vector3.ToString, which rounds to two decimals.
        Assert.Contains("(113.43, 5.44, 254.46)", capsules.Select(p => p.ToString()));
    }

    [Fact]
    public void LookingDownLogsWhereTheViewMeetsTheTerrain()
    {
        Load("SampleScene");
        // Nothing is logged while the view is level; the log line only appears after looking down.
        Assert.Equal(0, Printed("Terrain Collision"));
        Input.SetAxis("Mouse Y", -45f / 8f);
        Frames(1);
        Assert.Equal(1, Printed("Terrain Collision at: (0.00, 0.00, 1.50)"));
    }
}
