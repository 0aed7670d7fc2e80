// The host's part, which Unity does for these scripts: builds the maze scene in code, then plays
// it through the stand-in from commands typed one a line (see README.md).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Builds each puzzle piece as a named GameObject, attaches its script and links the pieces to one
// another, then reads commands until input ends or the application quits. Each command becomes a
// call to Play, which runs Host.Frame in steps of this 0.1-second frame and then prints the
// visible state. The local functions share the top-level variables. Play reads player, keyIcon,
// master and quit, and finds Rooms, Door, LockedDoor, Button, the plates and ScaleDoor by name, so
// all of these must exist before the first Play.
const float frame = 0.1F;

var master = new GameObject("GameMaster").AddComponent<GameMaster>();
// Play prints cursor.color and helpText.text, so both are set before any frame runs.
master.cursor = master.gameObject.AddComponent<Image>();
master.helpText = master.gameObject.AddComponent<Text>();

var player = Solid("FPSController");
player.transform.position = new Vector3(0, 1, 0);
var keyIcon = new GameObject("KeyIcon");
// The icon starts hidden, and Play reports its activeSelf as shown or hidden.
keyIcon.SetActive(false);
player.AddComponent<customActions>().uiKeyImage = keyIcon;

new GameObject("Rooms").AddComponent<RotateRoom>().rotationSpeed = 30;
Solid("Key");
Solid("LockedDoor").AddComponent<DoorHandler>();

var door = new GameObject("Door");
door.AddComponent<Animator>();
var doorFrame = Solid("DoorFrame");
// DoorFrame sits under Door, and Door's Animator holds the open flag that Play reports.
doorFrame.transform.parent = door.transform;
doorFrame.AddComponent<CloseDoor>();
Solid("Button").AddComponent<buttonScript>().doorToOpen = door;

var plates = new[] { Solid("Plate1"), Solid("Plate2") };
foreach (var plate in plates) plate.AddComponent<PlateTrigger>();
new GameObject("Plates").AddComponent<PlateTimer>().plates = plates;

var beacon = new GameObject("Beacon");
beacon.transform.position = new Vector3(40, 0, 40);
Solid("Goal").AddComponent<Teleport>().beacon = beacon;
new GameObject("ScaleDoor").AddComponent<DoorFunctions>();

var quit = false;
// Both the read loop and each frame step in Play check this flag, so a quit during a long wait
// plays no further frames.
Application.quitting += () => quit = true;
Play(frame);

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // An empty line gives no words, so words[0] throws IndexOutOfRangeException, which is reported
    // as an unknown command.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words[0])
        {
            case "key" when Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                Play(words.Length > 2 ? Number(words[2]) : frame, -1, key);
                break;
            case "click" when words[1] == "left" || words[1] == "right":
                Play(frame, words[1] == "left" ? 0 : 1);
                break;
            case "enter":
            case "exit":
                var target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("Nothing named " + words[1] + " is here");
                    break;
                }
                var message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                // The message goes both ways, each side receiving the other's Collider, so the
                // scripts on both objects react.
                target.SendMessage(message, player.GetComponent<Collider>());
                player.SendMessage(message, target.GetComponent<Collider>());
                Play(frame);
                break;
            case "move":
                player.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                Play(frame);
                break;
            case "wait":
                Play(Number(words[1]));
                break;
            default:
                // Unmatched words and failed guards end here and share the catch's message with
                // unparsable numbers.
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("Unknown command: " + line);
    }
}

// A thing the player can touch: a Collider, and an Animator for the scripts that set one.
GameObject Solid(string name)
{
    var thing = new GameObject(name);
    thing.AddComponent<Collider>();
    thing.AddComponent<Animator>();
    return thing;
}

// Invariant culture makes "0.5" parse the same under any locale.
float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

bool Bool(string name, string parameter) => GameObject.Find(name).GetComponent<Animator>().GetBool(parameter);

// Plays frames of one fixed length for so many seconds (one at least), then shows what a player would see.
void Play(float seconds, int mouseButtonDown = -1, params KeyCode[] keys)
{
    // The frame count is seconds/0.1 rounded, with a minimum of 1. For example, 0.24 gives 2
    // frames and 0.01 gives 1.
    for (var i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0 && !quit; i--) Host.Frame(frame, mouseButtonDown, keys);
    Console.WriteLine("[player " + player.transform.position + " | Rooms " + GameObject.Find("Rooms").transform.eulerAngles
        + " | key icon " + (keyIcon.activeSelf ? "shown" : "hidden") + " | cursor " + master.cursor.color
        + " | help \"" + master.helpText.text + "\" | Door open " + Bool("Door", "open") + " | LockedDoor open " + Bool("LockedDoor", "open")
        + " | Button green " + Bool("Button", "buttonGreen") + " | Plate1 " + Bool("Plate1", "triggered") + " | Plate2 " + Bool("Plate2", "triggered")
        + " | ScaleDoor " + GameObject.Find("ScaleDoor").transform.localScale + "]");
}
