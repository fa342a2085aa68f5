// Example host: the program's start — boots the demo, then runs frames and the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BralaDor.Controllers;
using BralaDor.Targets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the demo from typed text. Main boots the scenes and passes each input line to Execute.
/// Execute checks the words against the command, acts through EngineHost or the objects it finds,
/// and usually steps one frame.
/// </summary>
public static class Program
{
    const string Help = @"Commands, one a line:
  wait <seconds>                      let time pass
  press <key>                         hold a key down (KeyCode names: Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow)
  release <key>                       let the key go
  tap <key>                           press and release the key
  click <name>                        click the active button or toggle with that object name
  hit <name>                          the bullet in flight hits that object
  collide <a> <b> [enter|stay|exit]   the two objects touch ('bullet' is the bullet in flight)
  trigger <a> <b> [enter|stay|exit]   object b enters (stays in, leaves) trigger a
  screen                              the game state, the gun's angles, the targets and the active GUI panels with their texts and buttons
  help                                this list
  quit                                end the program
A # starts a comment.";

    public static void Main()
    {
        // A non-empty BRALADOR_SAVES value chooses the save folder; an unset or empty one falls
        // back to a "saves" folder under the working directory.
        string saves = Environment.GetEnvironmentVariable("BRALADOR_SAVES");
        if (string.IsNullOrEmpty(saves))
        {
            saves = Path.Combine(Directory.GetCurrentDirectory(), "saves");
        }
        Console.WriteLine("BralaDor example host. Progress is saved in " + saves + " (BRALADOR_SAVES sets another folder). Type help for the commands.");
        DemoScenes.Boot(saves);
        // One frame runs before any input is read.
        EngineHost.Frame();
        string line;
        // The loop ends on a quit request, at the end of input (ReadLine gives null), or when
        // Execute returns false; the body is empty because the condition does all the work.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Execute(line))
        {
        }
    }

    // Runs one command and at least one frame after it; false when the program is to end.
    public static bool Execute(string line)
    {
        // Everything from the first '#' on is dropped, then the rest is split on whitespace (a
        // null separator array) with empty entries removed, so "tap  Space # fire" becomes ["tap",
        // "Space"].
        string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank or comment-only line runs no frame.
            return true;
        }
        // With input from a file or pipe, each command is echoed so the output reads as a
        // transcript.
        if (Console.IsInputRedirected)
        {
            Console.WriteLine("> " + string.Join(" ", words));
        }
        string command = words[0].ToLowerInvariant();
        // This is the number of arguments each command needs; -1 marks an unknown command.
        int argCount = command switch
        {
            "wait" or "press" or "release" or "tap" or "click" or "hit" => 1,
            "collide" or "trigger" => 2,
            "screen" or "help" or "quit" => 0,
            _ => -1
        };
        // Collide and trigger take an optional phase as a fourth word, matched without regard to
        // case. "collide a b exit" raises argCount to 3, so four words pass the check below. A
        // fourth word that does not parse leaves argCount at 2, and the length check then reports
        // usage. Hit needs exactly one argument, so it always uses Enter.
        ContactPhase phase = ContactPhase.Enter;
        if (argCount == 2 && words.Length == 4 && Enum.TryParse(words[3], true, out phase))
        {
            argCount = 3;
        }
        // Unknown commands and wrong word counts return before any frame runs.
        if (argCount < 0 || words.Length != argCount + 1)
        {
            Console.WriteLine(argCount < 0 ? "Unknown command: " + words[0] + ". Type help." : "Usage: see help.");
            return true;
        }
        KeyCode key = KeyCode.None;
        // Key names match KeyCode members without regard to case; Enum.TryParse also accepts a
        // number written out.
        if ((command == "press" || command == "release" || command == "tap") && !Enum.TryParse(words[1], true, out key))
        {
            Console.WriteLine("Unknown key: " + words[1]);
            return true;
        }
        switch (command)
        {
            // Quit, help and wait return here, before the closing frame.
            case "quit":
                return false;
            case "help":
                Console.WriteLine(Help);
                return true;
            case "wait":
                float seconds;
                // The invariant culture makes "0.5" parse whatever the machine's locale.
                if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("Usage: wait <seconds>");
                    return true;
                }
                Frames(seconds);
                return true;
            case "press":
                EngineHost.KeyDown(key);
                break;
            case "release":
                EngineHost.KeyUp(key);
                break;
            // The key is held down for one frame and released before the closing frame, so a tap
            // spans two frames.
            case "tap":
                EngineHost.KeyDown(key);
                EngineHost.Frame();
                EngineHost.KeyUp(key);
                break;
            case "click":
                Click(Find(words[1]));
                break;
            case "hit":
                // Find prints a hint when no bullet is in flight, and nothing more happens.
                GameObject bullet = Find("bullet");
                if (bullet)
                {
                    Contact(bullet, Find(words[1]), false, phase);
                }
                break;
            case "collide":
                Contact(Find(words[1]), Find(words[2]), false, phase);
                break;
            case "trigger":
                Contact(Find(words[1]), Find(words[2]), true, phase);
                break;
            case "screen":
                Screen();
                break;
        }
        EngineHost.Frame();
        return true;
    }

    static void Frames(float seconds)
    {
        // This is the number of frames covering the wait, with a minimum of one. With a step of
        // 0.02, "wait 0.1" gives ceil(5 - 0.001) = 5. The 0.001 keeps a float result like
        // 5.0000005 from rounding up to 6. "wait 0" still runs one frame.
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / EngineHost.FrameStep - 0.001f));
        for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame();
        }
    }

    static GameObject Find(string name)
    {
        // "bullet" is looked up by Bullet instead of by name. GameObject.Find only sees active
        // objects. A miss returns null, which callers test before use.
        GameObject go = name == "bullet" ? Bullet() : GameObject.Find(name);
        if (!go)
        {
            Console.WriteLine(name == "bullet" ? "No bullet in flight: fire first (tap Space)." : "No active object named " + name + ".");
        }
        return go;
    }

    // The bullet in flight: the newest bullet still active.
    static GameObject Bullet()
    {
        GameObject newest = null;
        foreach (BulletController bullet in UnityEngine.Object.FindObjectsOfType<BulletController>())
        {
            // Only bullets that are active, tagged "bullet" and have the greatest instance ID
            // qualify.
            if (bullet.GetActiveState() && bullet.CompareTag("bullet") && (!newest || bullet.GetInstanceID() > newest.GetInstanceID()))
            {
                newest = bullet.gameObject;
            }
        }
        return newest;
    }

    static void Click(GameObject go)
    {
        if (!go)
        {
            return;
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A button is clicked only when it is interactable, active and enabled. If it is not, a
        // toggle on the same object is flipped instead. Setting isOn to a new value fires the
        // toggle's onValueChanged.
        if (button && button.interactable && button.isActiveAndEnabled)
        {
            button.onClick.Invoke();
        }
        else if (toggle)
        {
            toggle.isOn = !toggle.isOn;
        }
        else
        {
            Console.WriteLine(go.name + (button ? " is not interactable." : " is neither a button nor a toggle."));
        }
    }

    static void Contact(GameObject a, GameObject b, bool trigger, ContactPhase phase)
    {
        // A missing object makes this do nothing; Find has already printed why.
        if (a && b)
        {
            if (trigger)
            {
                EngineHost.Trigger(a, b, phase);
            }
            else
            {
                EngineHost.Collide(a, b, phase);
            }
        }
    }

    static void Screen()
    {
        GameController game = GameController.s_Instance;
        GunController gun = GunController.s_Instance;
        Console.WriteLine("state: " + game.GetGameState() + ", time scale " + Time.timeScale + ", camera " + CameraController.s_Instance.GetActiveCamera().name
            + ", gun angles: up " + (int)Math.Round(gun.GetAngleV()) + ", right " + (int)Math.Round(gun.GetAngleH()));
        // Targets are listed only while a scene root is set, with duplicate names shown once.
        if (game.sceneRoot)
        {
            Console.WriteLine("targets: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Target>().Select(t => t.name).Distinct()));
        }
        Transform gui = game.guiRoot.transform;
        // Only the direct children of guiRoot count as panels, and only the ones that are active
        // themselves.
        for (int i = 0; i < gui.childCount; i++)
        {
            if (gui.GetChild(i).gameObject.activeSelf)
            {
                Console.WriteLine("[" + gui.GetChild(i).name + "]");
                Show(gui.GetChild(i));
            }
        }
    }

    // Active buttons and toggles (with their "Label" child) and non-empty texts below t, in hierarchy order.
    static void Show(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // An inactive child is skipped together with its whole subtree. "Label" children are
            // skipped because Label prints them next to their button or toggle.
            if (!child.gameObject.activeSelf || child.name == "Label")
            {
                continue;
            }
            Button button = child.GetComponent<Button>();
            Toggle toggle = child.GetComponent<Toggle>();
            Text text = child.GetComponent<Text>();
            string label = Label(child);
            if (button)
            {
                Console.WriteLine("  " + child.name + " (button" + (button.interactable ? "" : ", not interactable") + ")" + label);
            }
            else if (toggle)
            {
                Console.WriteLine("  " + child.name + " (toggle " + (toggle.isOn ? "on" : "off") + ")" + label);
            }
            else if (text && text.text != "")
            {
                Console.WriteLine("  " + child.name + ": " + Readable(text.text));
            }
            // The search goes on below buttons, toggles and texts too, so nested items are still
            // listed.
            Show(child);
        }
    }

    static string Label(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Text text = t.GetChild(i).GetComponent<Text>();
            // The first child that is named "Label" and has a Text gives the label; with none, the
            // result is empty.
            if (t.GetChild(i).name == "Label" && text)
            {
                return ": " + Readable(text.text);
            }
        }
        return "";
    }

    // Icon-font glyphs (private use area) print as \uXXXX, line breaks as " / ".
    static string Readable(string s)
    {
        return string.Concat(s.Select(c => c >= '\uE000' && c <= '\uF8FF' ? "\\u" + ((int)c).ToString("X4") : c == '\n' ? " / " : c.ToString()));
    }
}
