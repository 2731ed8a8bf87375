/*
 * Drives the game from text commands read from standard input, one line per turn. Main registers
 * the scenes, loads the menu and runs one frame, then hands each trimmed, space-split line to
 * Execute, printing its result or the message of any exception. Execute turns the words into
 * messages, input state, collisions or frames. Find and Path locate objects by their
 * slash-separated hierarchy path, and Show prints what is visible. When input ends,
 * OnApplicationQuit is sent to every object.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: plays Unity's part for the game's scripts, reading a player's lines from standard input.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("Menu");
        Engine.Frame(0.02f);
        Console.WriteLine("Racing 3D - type help");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Console.Write(Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        Engine.SendToAll("OnApplicationQuit");
    }

    public static string Execute(string[] w)
    {
        if (w.Length == 0) return "";
        switch (w[0])
        {
            // The words between the command and the last word form the path, and the last word is
            // the message: "tap MenuControl/Main ShowShop" finds Main and sends it ShowShop.
            case "tap": Find(string.Join(" ", w.Skip(1).Take(w.Length - 2))).SendMessage(w[w.Length - 1]); break;
            case "key": if (w[2] == "down") Input.held.Add(Enum.Parse<KeyCode>(w[1])); else Input.held.Remove(Enum.Parse<KeyCode>(w[1])); break;
            case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
            case "touch": Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) } }; break;
            case "click": GUI.clicked = string.Join(" ", w.Skip(1)); break;
            case "wait": Engine.Run(float.Parse(w[1])); return "";
            case "pause": Engine.SendToAll("OnApplicationPause", true); Engine.SendToAll("OnApplicationFocus", false); break;
            case "resume": Engine.SendToAll("OnApplicationPause", false); Engine.SendToAll("OnApplicationFocus", true); break;
            case "hit":
            case "trigger":
                // "hit 30 Car with Wall" gives w[1] = "30" and pair ["Car", "Wall"]; the second
                // object's first non-trigger collider is passed to the first object.
                string[] pair = string.Join(" ", w.Skip(2)).Split(" with ");
                Collider with = Find(pair[1]).GetComponentsInChildren<Collider>().First(c => !c.isTrigger);
                if (w[0] == "hit") Find(pair[0]).SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, -float.Parse(w[1])), collider = with, contacts = new[] { new ContactPoint { normal = Vector3.forward } } });
                else Find(pair[0]).SendMessage(w[1] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", with);
                break;
            case "show": return Show();
            case "help": return "tap <object> <Message> | key <KeyCode> down|up | axis <name> <value> | touch began|moved|ended <x> <y> | click <label> | hit <speed> <car> with <car or Wall> | trigger enter|exit <car> with <car> | wait <seconds> | pause | resume | show\n";
            default: return "unknown: " + w[0] + "\n";
        }
        // Commands that return early (wait, show, help and unknown words) skip this extra frame.
        Engine.Frame(0.02f);
        return "";
    }

    public static GameObject Find(string path)
    {
        // The leading slash makes matches cover whole names: "Main" matches "MenuControl/Main" but
        // not "MenuControl/SubMain". The first active match in Engine.Objects order wins.
        GameObject found = Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && ("/" + Path(go)).EndsWith("/" + path));
        if (found == null) throw new ArgumentException("no active object " + path);
        return found;
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    public static string Show()
    {
        // Only active objects with non-empty text are listed, and line breaks become spaces so
        // each entry stays on one output line.
        string text = string.Concat(Engine.Components<TextMesh>().Where(t => t.gameObject.activeInHierarchy && t.text != "")
            .Select(t => Path(t.gameObject) + ": " + t.text.Replace("\n", " ") + "\n"));
        text += string.Concat(NotificationsAndroid.scheduled.Select(n => "notification " + n.Key + " " + n.Value.date + ": " + n.Value.subtitle + "\n"));
        return text + string.Concat(GUI.drawn.Select(d => "gui: " + d.Replace("\n", " ") + "\n"));
    }
}
