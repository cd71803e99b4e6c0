// The start: the host's part. Registers the four scenes, loads the splash and plays it from typed
// commands, one a line, until standard input ends (README lists them).
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The order matters. Register fills Engine.Scenes so that Load(0) finds Splash at index 0, and
    /// the prefs file is opened before the first scene is loaded.
    /// </summary>
    static void Main()
    {
        Scenes.Register();
        PlayerPrefs.Open("player.prefs");
        Engine.Load(0);
        Engine.Frame();
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one typed command, as the player's tap, key or step would.</summary>
    public static void Run(string line)
    {
        // Splits into at most three words: the command, a name, and the whole rest of the line.
        // For example, "move Boy 1 0 2" gives w[2] = "1 0 2", and "type Answer1 red cat" keeps the
        // space inside the answer.
        var w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // Wait advances the engine by that many seconds and returns without the extra frame
            // that the other input commands get.
            case "wait": Engine.Run(F(w[1])); return;
            case "key": Engine.Press(w[1]); break;
            case "axis": CnInputManager.SetAxis(w[1], F(w[2])); break;
            case "call": Call(w[1], w.Length > 2 ? w[2] : null); break;
            case "move":
                // When the named object is not found, Shown has already printed why, and no frame
                // is stepped.
                if (Shown(w[1]) is not GameObject walker) return;
                var p = w[2].Split(' ').Select(F).ToArray();
                walker.transform.position = new Vector3(p[0], p[1], p[2]);
                break;
            case "drag":
                if (Shown(w[1]) is GameObject piece) Drag(piece.GetComponent<EventTrigger>(), w[2].Split(' ').Select(F).ToArray());
                return;
            case "type":
                if (Shown(w[1]) is not GameObject go) return;
                var field = go.GetComponent<InputField>();
                // An object without an InputField is taken to hold a Dropdown, and the number
                // given becomes the selected option index.
                if (field == null) go.GetComponent<Dropdown>().value = int.Parse(w[2]);
                else
                {
                    // A missing text empties the field. onEndEdit is raised by hand so that
                    // listeners such as the quiz slots' OnEdit react as if the player had finished
                    // typing.
                    field.text = w.Length > 2 ? w[2] : "";
                    field.onEndEdit.Invoke(field.text);
                }
                break;
            case "show": Show(); return;
            default: Console.WriteLine("Commands: wait S, key NAME, axis NAME V, call Type.Method [arg], move NAME x y z, drag NAME x y, type NAME text, show"); return;
        }
        // Each input command ends with one frame so the scripts' updates see the change.
        Engine.Frame();
    }

    /// <summary>The active object of that name, or null after saying it is not on screen.</summary>
    static GameObject Shown(string name)
    {
        // GameObject.Find returns only active objects, so an inactive panel or button counts as
        // not on screen.
        var go = GameObject.Find(name);
        if (go == null) Engine.Print(name + " is not on screen");
        return go;
    }

    /// <summary>Where the scene wires buttons to this method and argument, a tap reaches only one shown and interactable.</summary>
    static void Call(string target, string arg)
    {
        // The tap key is rebuilt in the "Type.Method arg" form stored in Scenes.Taps, e.g.
        // "EnvoirnmentSelection.Level 3". With no wired button the call goes straight through.
        // Otherwise at least one wired button must be active in the hierarchy and interactable, so
        // a locked level button blocks its call.
        var tap = arg == null ? target : target + " " + arg;
        var wired = Scenes.Taps.Where(t => t.button != null && t.tap == tap).ToArray();
        if (wired.Length > 0 && !wired.Any(t => t.button.gameObject.activeInHierarchy && t.button.interactable))
        {
            Engine.Print("The button for " + tap + " is not on screen");
            return;
        }
        var parts = target.Split('.');
        // The type is matched by short name among Component types in every loaded assembly, and
        // the first match wins.
        var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
        // Of all instances found, the first enabled one receives the call.
        var component = UnityEngine.Object.FindObjectsOfType(type).Cast<Behaviour>().FirstOrDefault(b => b.enabled);
        if (component == null)
        {
            Engine.Print(parts[0] + " is not on screen");
            return;
        }
        // Overloads are told apart only by parameter count: none when no argument is given, one
        // when it is.
        var method = type.GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        // The argument text is converted to the parameter's type with the invariant culture, so
        // "3" can reach an int parameter. Exceptions thrown inside the method are printed instead
        // of ending the command loop.
        try { method.Invoke(component, arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }); }
        catch (System.Reflection.TargetInvocationException e) { Engine.Print("Exception: " + e.InnerException); }
    }

    /// <summary>Presses the piece where it lies and drags it to the screen point over ten frames.</summary>
    static void Drag(EventTrigger piece, float[] to)
    {
        // The piece's transform position is used as its screen point.
        var from = (Vector2)piece.transform.position;
        var data = new PointerEventData { position = from };
        piece.OnPointerDown(data);
        for (int i = 1; i <= 10; i++)
        {
            // The pointer moves in ten equal steps. From (100, 0) to (300, 0), step 1 is at x =
            // 120 and step 10 lands exactly on 300.
            data.position = new Vector2(from.x + (to[0] - from.x) * i / 10, from.y + (to[1] - from.y) * i / 10);
            piece.OnDrag(data);
            Engine.Frame();
        }
        // The release happens at the final point, after the tenth frame.
        piece.OnPointerUp(data);
    }

    static void Show()
    {
        // loadedLevel indexes Engine.Scenes, which follows the registration order in
        // Scenes.Register.
        Console.WriteLine("Scene " + Engine.Scenes[Application.loadedLevel].name + ", time scale " + Time.timeScale);
        foreach (var c in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>())
        {
            var text = c.GetComponent<Text>();
            var image = c.GetComponent<Image>();
            Console.WriteLine("  " + c.name + " " + c.position + (text != null ? " \"" + text.text + "\"" : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        }
        foreach (var label in GUI.labels) Console.WriteLine("  GUI " + label);
        // A key that has no string value is printed with its int value; every other key is printed
        // as its string.
        Console.WriteLine("Prefs: " + string.Join(", ", PlayerPrefs.Keys.Select(k => k + "=" + (PlayerPrefs.HasKey(k) && PlayerPrefs.GetString(k, null) == null ? PlayerPrefs.GetInt(k).ToString() : PlayerPrefs.GetString(k)))));
    }
}
