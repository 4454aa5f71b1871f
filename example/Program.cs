// The example host: does Unity's part for the game's scripts. It builds the scenes, loads the menu
// and reads commands from standard input, one a line, until the input ends or the game quits.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A scene name must map to a builder before any scene is loaded. Program.Main calls this before
/// loading the menu.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Load(Constants.menuUpgrade);
        string line;
        // The quit flag is checked before each read, so a command that quits ends the loop without
        // reading more input; blank lines are skipped.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0)
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    // A failing command only prints its message and the loop goes on. The inner
                    // exception is preferred because a method that Click calls through reflection
                    // arrives wrapped, and its own message is the useful one.
                    Console.Error.WriteLine("Error: " + (e.InnerException ?? e).Message);
                }
        // Preferences are written out once, after the loop ends, whether the input ran out or the
        // game quit.
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ');
        // Takes everything after the second word with its spacing kept. For "type NameField hello
        // world" the offset is 4 + 9 + 2 = 15, which gives "hello world"; with fewer than three
        // words it is empty.
        string rest = words.Length > 2 ? line.Substring(words[0].Length + words[1].Length + 2) : "";
        switch (words[0])
        {
            case "load": Load(words[1]); break;
            // The seconds are parsed with the invariant culture, so "0.5" reads the same on any
            // locale.
            case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "key":
                // Unlike hold, a key press is followed by one frame, so scripts have seen it
                // before the next command.
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                Engine.Step();
                break;
            case "hold": Engine.Hold(Enum.Parse<KeyCode>(words[1])); break;
            case "release": Engine.Release(Enum.Parse<KeyCode>(words[1])); break;
            // Words after the method name become its arguments; "click LeftButton
            // SetAxisNegativeState" passes none.
            case "click": Click(words[1], words[2], words.Skip(3).ToArray()); break;
            case "tap":
                // Every pointer-click handler on the object and its children gets the click,
                // stamped with the current game time.
                foreach (IPointerClickHandler handler in Find(words[1]).GetComponentsInChildren<IPointerClickHandler>())
                    handler.OnPointerClick(new PointerEventData { clickTime = Time.time });
                break;
            case "type": Find(words[1]).GetComponent<InputField>().text = rest; break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>Loads the scene and runs its first frame, so that its scripts have started before a command.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden dialog has to be shown before a command
    /// can name it.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>A UI button: calls the public method on the component of the object that has it.</summary>
    static void Click(string name, string method, string[] args)
    {
        // Components are tried in GetComponentsInChildren order, and only the first one whose
        // public instance method has this name and as many parameters as there are arguments is
        // called. Each argument string is converted to its parameter type with the invariant
        // culture, so "click Shop Buy 3" passes 3 to Buy(int).
        foreach (Component c in Find(name).GetComponentsInChildren<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            m.Invoke(c, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
            return;
        }
        Console.WriteLine("no component of " + name + " has " + method);
    }

    /// <summary>Prints what a player would see.</summary>
    public static void Show()
    {
        // Invariant formatting with two decimals keeps the printed numbers independent of the
        // machine's locale.
        Console.WriteLine(FormattableString.Invariant($"scene {Engine.scene} time {Time.time:F2}"));
        // Only active objects are listed. Images report their enabled flag, sounds appear only
        // while playing, and sprites only when enabled.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine($"text {text.name}: {text.text}");
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
            Console.WriteLine($"image {image.name}: {(image.enabled ? "on" : "off")}");
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying) Console.WriteLine($"sound {source.name}");
        foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            if (sprite.enabled)
                Console.WriteLine(FormattableString.Invariant($"sprite {sprite.name} {sprite.transform.position.x:F2} {sprite.transform.position.y:F2} color {sprite.color.r:F2} {sprite.color.g:F2} {sprite.color.b:F2} {sprite.color.a:F2}"));
        // Camera.main is the camera tagged MainCamera. The player is found by its Player tag and
        // is expected to carry a Rigidbody2D.
        Camera camera = Camera.main;
        if (camera != null)
            Console.WriteLine(FormattableString.Invariant($"camera {camera.transform.position.x:F2} {camera.transform.position.y:F2}"));
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Console.WriteLine(FormattableString.Invariant($"player {player.transform.position.x:F2} {player.transform.position.y:F2} velocity {body.velocity.x:F2} {body.velocity.y:F2}"));
        }
    }
}
