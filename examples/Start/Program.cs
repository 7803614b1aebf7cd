// The start: does the engine's part and no more. It loads the boot scene, runs the frame loop, builds each scene
// that the code loads, and reads a person's commands from standard input, one per line.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the boot scene, runs frames until the boot hands over to another scene, then runs one
/// command per line from standard input. Every frame goes through Frame, which also reports the
/// splash logo shown. The loop ends on quit, end of input or an application quit request. The stop
/// flag is shared by the scene event handler, the frames command and quit, so a scene this start
/// cannot build halts everything. A bad argument prints a message instead of ending the loop.
/// </summary>
public static class Program
{
    static readonly string[] Logos = { "obj_my", "obj_ip", "obj_fennerel" };
    static string shownLogo;
    static bool stop;

    public static int Main()
    {
        Scenes.Install();
        SceneManager.sceneLoaded += name => Console.WriteLine("[scene] " + name + " loaded");
        SceneManager.sceneUnavailable += name =>
        {
            Console.WriteLine("[scene] the code loads " + name + ", which this start cannot build yet");
            stop = true;
        };
        SceneManager.LoadScene(Scenes.Boot);
        // The boot plays by itself until the code loads the next scene.
        Frame();
        // Game time caps the wait at ten seconds, so a boot that never loads another scene still
        // reaches the command loop.
        while (!stop && SceneManager.activeSceneName == Scenes.Boot && Time.time < 10f)
            Frame();
        // and the first frame of the scene it loads.
        if (!stop)
            Frame();
        string line;
        while (!stop && !Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line.Trim());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                Console.WriteLine("bad argument: " + line);
            }
        }
        return 0;
    }

    static void Frame()
    {
        EngineLoop.Frame();
        string shown = null;
        // When two or more logos are active at once, shown becomes empty and nothing is printed;
        // one active logo, such as obj_my, gives its name.
        foreach (string logo in Logos)
        {
            GameObject go = GameObject.Find(logo);
            if (go != null)
                shown = shown == null ? logo : "";
        }
        // A logo is printed only when it changes, so one held for many frames is reported once.
        if (!string.IsNullOrEmpty(shown) && shown != shownLogo)
        {
            shownLogo = shown;
            Console.WriteLine("[logo] " + shown + " at " + Time.time.ToString("0.00") + " s");
        }
    }

    static void Command(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames":
                // An empty or non-numeric count throws FormatException, which Main catches.
                for (int n = int.Parse(arg); n > 0 && !stop; n--)
                    Frame();
                break;
            case "click":
                if (!Person.Click(arg))
                    Console.WriteLine("no active widget " + arg);
                break;
            case "key":
                // An unknown key name throws ArgumentException, which Main catches.
                Person.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "swipe":
                // Any argument other than left, right or up, including none, swipes down.
                Person.Swipe(arg == "left" ? new Vector2(-1, 0) : arg == "right" ? new Vector2(1, 0) : arg == "up" ? new Vector2(0, 1) : new Vector2(0, -1));
                break;
            case "tap":
                Person.Tap();
                break;
            case "touch":
                if (!Person.Touch(arg))
                    Console.WriteLine("no active object " + arg + " or no player");
                break;
            case "ui":
                Console.Write(Person.Ui());
                break;
            case "quit":
                stop = true;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
}
