/*
 * Unit tests drive the game scripts through Host.Frame and through SendMessage calls of
 * OnTriggerEnter and OnTriggerExit. Host.Frame takes a frame length in seconds, a mouse button (-1
 * none, 0 left, 1 right) and the keys held. The constructor resets Host and the static fields the
 * scripts share, and it routes Console output and errors into StringWriters that tests search for
 * logged text. Dispose puts the original writers back. Objects get the names used in the example
 * scene, such as FPSController, GameMaster, Rooms and Plate1.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the objects it needs in an empty scene and plays it through the stand-in.
public class ScriptTests : IDisposable
{
    /// <summary>
    /// These are captured at construction, before SetOut and SetError replace them, so Dispose can
    /// restore them.
    /// </summary>
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    readonly StringWriter log = new StringWriter(), errors = new StringWriter();

    public ScriptTests()
    {
        Host.Reset();
        GameMaster.gm = null;
        GameMaster.playerHasKey = false;
        PlateTimer.platesTriggered = 0;
        RotateRoom.originalRotation = Quaternion.identity;
        Console.SetOut(log);
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }

    static Collider Player() => new GameObject("FPSController").AddComponent<Collider>();

    // GameMaster with its cursor and help text, beside the player it looks up.
    static (GameMaster, Collider) Master()
    {
        var player = Player();
        var master = new GameObject("GameMaster").AddComponent<GameMaster>();
        master.cursor = master.gameObject.AddComponent<Image>();
        master.helpText = master.gameObject.AddComponent<Text>();
        return (master, player);
    }

    static RotateRoom Rooms()
    {
        var rooms = new GameObject("Rooms").AddComponent<RotateRoom>();
        rooms.rotationSpeed = 30;
        return rooms;
    }

    /// <summary>
    /// IEEERemainder maps each difference into the range -180 to 180, so 330 matches -30. For
    /// example, 359.995 against 0 gives -0.005 and passes.
    /// </summary>
    static void AssertAngles(float x, float y, float z, Vector3 actual)
    {
        foreach (var (expected, angle) in new[] { (x, actual.x), (y, actual.y), (z, actual.z) })
            Assert.True(Math.Abs(Math.IEEERemainder(angle - expected, 360)) < 0.01, $"expected ({x}, {y}, {z}), got {actual}");
    }

    [Fact]
    public void KeysTiltRoomsAtRotationSpeedAndPRepeatsTheLastDirection()
    {
        var rooms = Rooms();
        Host.Frame(0.5F, -1, KeyCode.I);
        Host.Frame(0.5F, -1, KeyCode.I);
        AssertAngles(30, 0, 0, rooms.transform.eulerAngles);
        Host.Frame(2, -1, KeyCode.K);
        AssertAngles(330, 0, 0, rooms.transform.eulerAngles);
        Host.Frame(1, -1, KeyCode.P);
        AssertAngles(300, 0, 0, rooms.transform.eulerAngles);

        rooms.transform.rotation = Quaternion.identity;
        Host.Frame(1, -1, KeyCode.L);
        AssertAngles(0, 0, 30, rooms.transform.eulerAngles);
        Host.Frame(2, -1, KeyCode.J);
        Host.Frame(1, -1, KeyCode.P);
        AssertAngles(0, 0, 300, rooms.transform.eulerAngles);
    }

    [Fact]
    public void PBeforeAnyDirectionLogsAnErrorAndTurnsNothing()
    {
        var rooms = Rooms();
        Host.Frame(1, -1, KeyCode.P);
        // With no earlier direction, P writes this to the error stream, which errors captures.
        Assert.Contains("DIRECTION NOT DEFINED!", errors.ToString());
        AssertAngles(0, 0, 0, rooms.transform.eulerAngles);
    }

    [Fact]
    public void FallingToMinus100RespawnsThePlayerAndResetsRooms()
    {
        var (_, player) = Master();
        var rooms = Rooms();
        player.transform.position = new Vector3(1, 2, 3);
        // This first frame, with the player at (1,2,3), tilts Rooms to x 30.
        Host.Frame(1, -1, KeyCode.I);

        player.transform.position = new Vector3(1, -99, 3);
        Host.Frame(1);
        // At y -99 nothing resets, so the threshold lies at -100 or below.
        Assert.Equal(new Vector3(1, -99, 3), player.transform.position);
        AssertAngles(30, 0, 0, rooms.transform.eulerAngles);

        player.transform.position = new Vector3(1, -100, 3);
        Host.Frame(1);
        // At y -100 the player returns to (1,2,3) and Rooms return to identity.
        Assert.Equal(new Vector3(1, 2, 3), player.transform.position);
        AssertAngles(0, 0, 0, rooms.transform.eulerAngles);
    }

    [Fact]
    public void ASecondGameMasterDestroysItsOwnObject()
    {
        var (first, _) = Master();
        new GameObject("GameMaster2").AddComponent<GameMaster>();
        // After one frame the first GameMaster stays in the static field, and GameMaster2's object
        // is gone, so Find returns null.
        Host.Frame(1);
        Assert.Same(first, GameMaster.gm);
        Assert.Null(GameObject.Find("GameMaster2"));
    }

    [Fact]
    public void ClicksInsideTheButtonsTriggerOpenAndCloseTheDoor()
    {
        var (master, player) = Master();
        var door = new GameObject("Door").AddComponent<Animator>();
        var button = new GameObject("Button");
        var buttonAnimator = button.AddComponent<Animator>();
        button.AddComponent<buttonScript>().doorToOpen = door.gameObject;
        // A left click before the player enters the button's trigger does not open the door.
        Host.Frame(1, 0);
        Assert.False(door.GetBool("open"));

        button.SendMessage("OnTriggerEnter", player);
        Assert.Equal(new Color(255, 0, 0, 100), master.cursor.color);
        // Inside, a left click (0) opens the door and sets buttonGreen, and a right click (1)
        // closes the door.
        Host.Frame(1, 0);
        Assert.True(door.GetBool("open"));
        Assert.True(buttonAnimator.GetBool("buttonGreen"));
        Host.Frame(1, 1);
        Assert.False(door.GetBool("open"));

        button.SendMessage("OnTriggerExit", player);
        Assert.Equal(new Color(0, 0, 0, 100), master.cursor.color);
        // After the player exits, a left click no longer opens the door.
        Host.Frame(1, 0);
        Assert.False(door.GetBool("open"));
    }

    [Fact]
    public void OnlyThePlayerLeavingTheDoorFrameClosesTheDoor()
    {
        var player = Player();
        var door = new GameObject("Door").AddComponent<Animator>();
        var frame = new GameObject("DoorFrame");
        frame.transform.parent = door.transform;
        frame.AddComponent<CloseDoor>();
        Host.Frame(1);
        door.SetBool("open", true);

        // An exit by a collider not named FPSController leaves the door open, and only the
        // player's exit clears the flag on the parent Door's Animator.
        frame.SendMessage("OnTriggerExit", new GameObject("Crate").AddComponent<Collider>());
        Assert.True(door.GetBool("open"));
        frame.SendMessage("OnTriggerExit", player);
        Assert.False(door.GetBool("open"));
    }

    static (customActions, GameObject icon, Collider key) PlayerAndKey()
    {
        var actions = Player().gameObject.AddComponent<customActions>();
        actions.uiKeyImage = new GameObject("KeyIcon");
        actions.uiKeyImage.SetActive(false);
        // The icon starts inactive so the test can see the key turn it on.
        return (actions, actions.uiKeyImage, new GameObject("Key").AddComponent<Collider>());
    }

    [Fact]
    public void TouchingTheKeyTakesItAndShowsTheKeyIcon()
    {
        var (actions, icon, key) = PlayerAndKey();
        Host.Frame(1);
        actions.gameObject.SendMessage("OnTriggerEnter", key);
        // Touching the key sets the shared playerHasKey flag, destroys the Key object and
        // activates the icon.
        Assert.True(GameMaster.playerHasKey);
        Assert.Null(GameObject.Find("Key"));
        Assert.True(icon.activeSelf);
    }

    [Fact]
    public void TheLockedDoorOpensOnlyForThePlayerWithTheKey()
    {
        var (actions, _, key) = PlayerAndKey();
        var door = new GameObject("LockedDoor");
        var animator = door.AddComponent<Animator>();
        door.AddComponent<DoorHandler>();
        Host.Frame(1);
        var player = actions.GetComponent<Collider>();
        door.SendMessage("OnTriggerEnter", player);
        // Without the key the door stays shut. After the same player touches the key, an identical
        // entry opens it.
        Assert.False(animator.GetBool("open"));

        actions.gameObject.SendMessage("OnTriggerEnter", key);
        door.SendMessage("OnTriggerEnter", player);
        Assert.True(animator.GetBool("open"));
    }

    static (PlateTrigger, PlateTrigger) Plates()
    {
        var plates = new GameObject[] { new GameObject("Plate1"), new GameObject("Plate2") };
        foreach (var plate in plates) plate.AddComponent<Animator>();
        // PlateTimer gets the array before the PlateTrigger components are added. Each plate needs
        // an Animator because its triggered bool is read there.
        new GameObject("Plates").AddComponent<PlateTimer>().plates = plates;
        return (plates[0].AddComponent<PlateTrigger>(), plates[1].AddComponent<PlateTrigger>());
    }

    [Fact]
    public void PlatesStayTriggeredFor5SecondsAndAllPressedIsLogged()
    {
        var player = Player();
        var (plate1, plate2) = Plates();
        Host.Frame(1);
        plate1.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(plate1.GetComponent<Animator>().GetBool("triggered"));
        Host.Frame(1);
        // With only one plate pressed, nothing is logged yet.
        Assert.DoesNotContain("TRIGGERÖITY", log.ToString());
        plate2.gameObject.SendMessage("OnTriggerEnter", player);
        Host.Frame(1);
        Assert.Contains("TRIGGERÖITY", log.ToString());

        // Plate1 was pressed after the setup frame. Elapsed times are 1+1+2.5 = 4.5 s, so it is
        // still on. At 5 s it clears while plate2, pressed 1 s later, stays on, which leaves the
        // count at 1.
        Host.Frame(2.5F);
        Assert.True(plate1.triggered);
        Host.Frame(0.5F);
        Assert.False(plate1.triggered);
        Assert.False(plate1.GetComponent<Animator>().GetBool("triggered"));
        Assert.True(plate2.triggered);
        Assert.Equal(1, PlateTimer.platesTriggered);
    }

    [Fact]
    public void APlateSteppedOnTwiceIsCountedOnce()
    {
        var player = Player();
        var (plate1, _) = Plates();
        Host.Frame(1);
        plate1.gameObject.SendMessage("OnTriggerEnter", player);
        plate1.gameObject.SendMessage("OnTriggerExit", player);
        Host.Frame(1);
        plate1.gameObject.SendMessage("OnTriggerEnter", player);
        Host.Frame(1);
        // Entering again while the plate is still on does not add to the count.
        Assert.Equal(1, PlateTimer.platesTriggered);
        Host.Frame(3);
        // The count returns to 0 at 1+1+3 = 5 s after the first press, so the second entry did not
        // delay the reset.
        Assert.Equal(0, PlateTimer.platesTriggered);
        Assert.DoesNotContain("TRIGGERÖITY", log.ToString());
    }

    [Fact]
    public void TheGoalTeleportsThePlayerToTheBeacon()
    {
        var (master, player) = Master();
        var beacon = new GameObject("Beacon");
        beacon.transform.position = new Vector3(40, 0, 40);
        new GameObject("Goal").AddComponent<Teleport>().beacon = beacon;
        Host.Frame(1);
        GameObject.Find("Goal").SendMessage("OnTriggerEnter", player);
        Assert.Equal(new Vector3(40, 0, 40), player.transform.position);
        // The player is moved to the beacon's position, and the help text changes.
        Assert.Equal("Goal reached, Thanks for playing! (Q to quit)", master.helpText.text);
    }

    [Fact]
    public void QQuitsTheApplication()
    {
        Player().gameObject.AddComponent<customActions>();
        var quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Host.Frame(1);
        Assert.False(quit);
        Host.Frame(1, -1, KeyCode.Q);
        // Application.quitting is static, so the handler is removed to keep it from outliving this
        // test.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void ClicksScaleTheDoorOpenAndBack()
    {
        var door = new GameObject("ScaleDoor");
        door.transform.localScale = new Vector3(2, 3, 4);
        door.AddComponent<DoorFunctions>();
        Host.Frame(1, 0);
        // A left click sets the scale to (1, 2, 0.3), and a right click brings back the starting
        // (2, 3, 4).
        Assert.Equal(new Vector3(1, 2, 0.3F), door.transform.localScale);
        Host.Frame(1, 1);
        Assert.Equal(new Vector3(2, 3, 4), door.transform.localScale);
    }
}
