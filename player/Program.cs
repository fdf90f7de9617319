/*
 * Drives the game from text commands: Start registers the scenes, loads MainMenu and runs one
 * frame, then Main hands each line of standard input to Run until input ends. Run picks a command
 * by its first word. The click, key, wait and load commands then run frames through
 * EngineHost.Frame, so Start, Update and queued scene loads follow each of them. Click finds an
 * active object by name and calls a public method on it by reflection. Show prints the active
 * scene tree with its visible text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: does Unity's part for the game's scripts. It loads MainMenu, then reads one command
/// a line from standard input and runs frames for it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Commands act on the scene that Start loads, so Start has to run before the first line is
        // read.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        EngineHost.LoadScene("MainMenu");
        // LoadScene sends only Awake and OnEnable; this frame gives the menu's scripts Start and a
        // first Update before any command.
        EngineHost.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so a blank or all-space line gives no words and
        // is ignored.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        KeyCode key;
        if (words.Length == 0)
        {
            return;
        }
        else if (words[0] == "click" && words.Length >= 3)
        {
            // Words after the method name are joined with single spaces into one string argument:
            // "click Panel SetTitle Hello   there" passes "Hello there". With only three words the
            // argument is null and only parameterless methods match.
            Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
            EngineHost.Frame();
        }
        else if (words[0] == "key" && words.Length >= 2 && Enum.TryParse(words[1], out key)
            && float.TryParse(words.Length > 2 ? words[2] : "0", NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // KeyCode names match case-sensitively, and seconds defaults to 0. With "key F 0.5", F
            // is held for 30 frames and GetKeyDown is true only in the first. One more frame
            // follows in which GetKeyUp is true.
            EngineHost.PressKey(key);
            Wait(seconds);
            EngineHost.ReleaseKey(key);
            EngineHost.Frame();
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // Needs exactly one number, read with the invariant culture so "0.5" works whatever
            // the machine's locale.
            Wait(seconds);
        }
        else if (words[0] == "load" && words.Length == 2)
        {
            // LoadLevel only queues the scene: the first frame ends by loading it, and the second
            // gives the new scene's scripts Start.
            Application.LoadLevel(words[1]);
            Wait(2 * EngineHost.Step);
        }
        else if (words[0] == "pause" || words[0] == "resume")
        {
            // Sends OnApplicationPause(true) or OnApplicationPause(false) to the live scripts at
            // once, without running a frame.
            EngineHost.ApplicationPause(words[0] == "pause");
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else
        {
            // Also reached by a known command with the wrong words, such as "wait" with no number
            // or "click" with one name.
            Console.WriteLine("Unknown command: " + line);
        }
    }

    // Runs frames for that many seconds of frames, whatever the time scale.
    static void Wait(float seconds)
    {
        // The count is seconds / Step rounded, at least 1: 1 second gives 60 frames, 0.1 gives 6,
        // and 0 or a negative value still gives one frame.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / EngineHost.Step)); i++)
        {
            EngineHost.Frame();
        }
    }

    static void Click(string objectName, string methodName, string argument)
    {
        // Objects are searched parents before children, so with duplicate names the first in tree
        // order wins; inactive objects are skipped.
        GameObject go = EngineHost.SceneObjects().FirstOrDefault(g => g.name == objectName && g.activeInHierarchy);
        if (go == null)
        {
            Console.WriteLine("No active object named " + objectName);
            return;
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            // Components are tried in the order they were added, Transform first. The method used
            // is the first public one, inherited ones included, with this name and 0 parameters,
            // or 1 when an argument was given.
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (method == null)
            {
                continue;
            }
            try
            {
                // Convert.ChangeType turns the text into the parameter's type with the invariant
                // culture, e.g. "3" for an int or "0.5" for a float. Only the first component with
                // a match is called, whatever the outcome.
                method.Invoke(component, argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (FormatException)
            {
                Console.WriteLine("Not an argument for " + methodName + ": " + argument);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the called method arrives wrapped; its inner type and
                // message are printed and the run goes on.
                Console.WriteLine(e.InnerException.GetType().Name + " in " + methodName + ": " + e.InnerException.Message);
            }
            return;
        }
        Console.WriteLine("No method " + methodName + " on " + objectName);
    }

    // Prints each active object of the scene tree, with the text it shows.
    static void Show()
    {
        foreach (GameObject go in EngineHost.SceneObjects().Where(g => g.activeInHierarchy))
        {
            int depth = 0;
            // Depth is the number of ancestors, and each level indents two spaces, so a label
            // under Canvas prints as "  Timer".
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                depth++;
            }
            Text text = go.GetComponent<Text>();
            // Text is appended only from an enabled Text with a non-empty string, giving lines
            // such as "  Name: text".
            Console.WriteLine(new string(' ', 2 * depth) + go.name + (text != null && text.enabled && text.text != "" ? ": " + text.text : ""));
        }
    }
}
