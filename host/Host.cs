/*
 * Runs the game as a text program. Main starts the engine with a preferences file, prints the
 * first screen, then reads one command per console line until input ends or Quitting is set. Start
 * registers the scenes built in code, hooks Application.quitting and loads Start. Run turns each
 * command into engine input (a click, a selection, a tap, a held key, a wait), advances frames
 * through Step and answers with Screen. Screen walks the active tree from Engine.Roots and prints
 * one indented line per visible object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the scenes that Scenes builds, runs the frames, takes typed commands
/// as the player's input and prints the screen after each.
/// </summary>
public static class Host
{
    /// <summary>
    /// Returned both for an unknown first word and for a command whose arguments are missing or
    /// unreadable, so the player sees this list instead of an error.
    /// </summary>
    const string Usage = "Commands: click NAME [N], select NAME [N], tap X Y, drag X Y, key KEY [FRAMES], wait SECONDS, size W H, gamepad on|off, quit";

    public static bool Quitting;

    public static void Main()
    {
        string config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
        Start(Path.Combine(config, "party-quiz", "prefs.txt"));
        Console.WriteLine(Screen());
        string line;
        while (!Quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Registers the scenes, keeps PlayerPrefs in the file and loads Start.
    /// </summary>
    public static void Start(string prefsPath)
    {
        Engine.PrefsPath = prefsPath;
        Scenes.Register();
        // Removing before adding keeps a single subscription when Start is called more than once,
        // so Quit is never attached twice.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Quitting = false;
        SceneManager.LoadScene("Start");
        Step();
    }

    /// <summary>
    /// Carries out one command and returns the screen, or why the command was not taken.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "click":
                case "select":
                    // FindObjectsOfType only finds active objects, so a hidden dialog's buttons
                    // are not found. The optional N counts from 1: 'click Answer 2' takes index 1
                    // of the matches. An N of 0 gives index -1, for which ElementAtOrDefault
                    // returns null. A missing NAME throws IndexOutOfRangeException and a
                    // non-number N throws FormatException, and both are answered with Usage.
                    GameObject target = UnityEngine.Object.FindObjectsOfType(typeof(RectTransform)).Select(t => ((RectTransform)t).gameObject)
                        .Where(g => g.name == words[1]).ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0);
                    if (target == null)
                    {
                        return "There is no active " + words[1] + ".";
                    }
                    if (words[0] == "select")
                    {
                        // Only moves the event system's selection, which calls the target's select
                        // handlers, such as the snapping trigger of the Start list; nothing is
                        // clicked.
                        EventSystem.current.SetSelectedGameObject(target);
                    }
                    else if (!Engine.Click(target))
                    {
                        return words[1] + " is not a button that can be pressed.";
                    }
                    break;
                case "tap":
                    Engine.Tap(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "drag":
                    Engine.Drag(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    Engine.Keys.Add(key);
                    // The key is held for FRAMES frames, one by default, then released, and the
                    // Step after the switch runs one more frame with it up. So 'key Space 3' gives
                    // three frames down and one up; a count of 0 or less runs no frame while it is
                    // held.
                    for (int i = words.Length > 2 ? int.Parse(words[2]) : 1; i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    Engine.Keys.Remove(key);
                    break;
                case "wait":
                    // Starting at one frame time and leaving the last frame to Step makes the
                    // total about SECONDS of game time. If FrameTime were 0.25, 'wait 1' would run
                    // loop frames at 0.25, 0.5 and 0.75, and Step would add the fourth. 'wait 0'
                    // runs only Step's frame.
                    for (float time = Engine.FrameTime; time < Number(words[1]); time += Engine.FrameTime)
                    {
                        Engine.Frame();
                    }
                    break;
                case "size":
                    Engine.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "gamepad":
                    Engine.Joysticks = words[1] == "on" ? new[] { "Gamepad" } : new string[0];
                    break;
                case "quit":
                    Quitting = true;
                    return "Bye.";
                default:
                    return Usage;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only these three exception types become Usage; any other exception leaves Run.
            return Usage;
        }
        Step();
        // Quitting can have been set during the frame by the Application.quitting handler, and
        // then no screen is printed.
        return Quitting ? "Bye." : Screen();
    }

    /// <summary>
    /// The scene's name, then a line for each active object that shows a text, a sprite or a button.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.SceneName + " ==\n");
        foreach (GameObject root in Engine.Roots)
        {
            Print(root, 0, screen);
        }
        return screen.ToString().TrimEnd();
    }

    /// <summary>
    /// One frame; and another when a scene was loaded, so that its scripts have started.
    /// </summary>
    static void Step()
    {
        // Read before the frame and tested after it. Unity's implicit bool of an Object is false
        // for null and for a destroyed object, so the second frame runs when there were no roots,
        // or when this frame replaced the scene and destroyed the old ones.
        GameObject first = Engine.Roots.FirstOrDefault();
        Engine.Frame();
        if (!first)
        {
            Engine.Frame();
        }
    }

    static void Quit()
    {
        Quitting = true;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Print(GameObject go, int depth, StringBuilder screen)
    {
        if (!go.activeSelf)
        {
            return;
        }
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        // An object with none of these prints no line, but its children are still visited at depth
        // + 1, so indentation follows the hierarchy rather than the printed lines.
        if (text != null || (image != null && image.sprite != null) || button != null)
        {
            screen.Append(' ', depth * 2).Append(go.name);
            if (text != null)
            {
                screen.Append(" \"").Append(text.text).Append('"');
            }
            if (image != null && image.sprite != null)
            {
                screen.Append(" [").Append(image.sprite.name).Append(']');
            }
            // Colour is how the answers tell right from wrong.
            if (image != null && (image.color.r < 1 || image.color.g < 1 || image.color.b < 1))
            {
                // Only a non-white colour is printed, as two hex digits per channel. Math.Round
                // rounds halves to even, so red 1 with green and blue 0.5 prints #FF8080, because
                // 127.5 rounds to 128.
                screen.AppendFormat(" #{0:X2}{1:X2}{2:X2}", (int)Math.Round(image.color.r * 255), (int)Math.Round(image.color.g * 255), (int)Math.Round(image.color.b * 255));
            }
            if (go.GetComponent<IPointerDownHandler>() != null)
            {
                Rect rect = ((RectTransform)go.transform).rect;
                // The rect's x and y are its lower-left corner in local space. TransformPoint
                // moves that corner into the printed coordinates, and the local width and height
                // are added to it to give the opposite corner.
                Vector3 corner = go.transform.TransformPoint(new Vector3(rect.x, rect.y, 0));
                screen.AppendFormat(CultureInfo.InvariantCulture, " tap within ({0:F0}, {1:F0})-({2:F0}, {3:F0})", corner.x, corner.y, corner.x + rect.width, corner.y + rect.height);
            }
            if (button != null)
            {
                screen.Append(button.IsInteractable() ? " button" : " button disabled");
            }
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == go)
            {
                screen.Append(" selected");
            }
            screen.Append('\n');
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Print(go.transform.GetChild(i).gameObject, depth + 1, screen);
        }
    }
}
