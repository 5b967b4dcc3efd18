// The start: does what the Unity player does for this game. It registers the scenes, loads
// "Preloader", runs frames at 60 a second and reads typed commands, one a line; after each it
// prints what was logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Filled by the Application.logMessageReceived handler set in Start; Print writes it out and
    /// empties it, so each command shows only what it logged.
    /// </summary>
    static readonly List<string> log = new List<string>();
    /// <summary>
    /// Set by the Application.quitting handler, so the loop in Main stops after the command that
    /// quit the game.
    /// </summary>
    static bool quit;

    public static int Main(string[] args)
    {
        Start();
        // Prints what loading the Preloader scene logged before the first command is read.
        Print();
        string line;
        // The loop ends at end of input, on "quit", or once the application has quit; blank lines
        // are skipped before Execute, so Execute never gets an empty line.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            if (line.Trim().Length == 0) continue;
            Console.WriteLine(Execute(line));
            Print();
        }
        // Reached on every way out of the loop, so changed PlayerPrefs are written before exit.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Registers the scenes and loads the first one, as the player's launch does.</summary>
    public static void Start()
    {
        // Plain Log messages appear as they are; other types get their LogType name in front, such
        // as "Error: ..." or "Exception: ...".
        Application.logMessageReceived += (condition, stackTrace, type) => log.Add(type == LogType.Log ? condition : type + ": " + condition);
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        // Advances one frame after the load, as Execute does after each command that acts.
        Engine.Frame();
    }

    static void Print()
    {
        foreach (string message in log) Console.WriteLine("  | " + message);
        log.Clear();
    }

    /// <summary>Carries out one typed command and tells what it did.</summary>
    public static string Execute(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps
        // between repeated spaces, so "  GameManager   LoadLevel 3 " becomes three words.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Everything after the object and method names is one argument: "GameManager LoadLevel 3"
        // gives "3", "X Y a b" gives "a b". With only two words arg is null, meaning a call with
        // no parameters.
        string arg = words.Length > 2 ? string.Join(" ", words.Skip(2)) : null;
        // These four words are handled here before any lookup, so an object with one of these
        // names can't be called this way.
        switch (words[0])
        {
            case "wait":
                // Parsed with the invariant culture, so "0.5" means half a second whatever the
                // machine's locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "> waited " + words[1] + " s";
            case "swipe":
                EasyTouch.Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Engine.Frame();
                return "> swiped";
            case "pause":
            case "resume":
                // The same message goes to every object, with true for "pause" and false for
                // "resume".
                Engine.SendToAll("OnApplicationPause", words[0] == "pause");
                Engine.Frame();
                return "> " + words[0];
            case "show":
                return Show();
        }
        // Anything else must name an object and a method.
        if (words.Length < 2) return "> unknown command: " + line;
        Button button;
        // The key is the typed words joined by single spaces, matching keys such as "ShopMenu
        // BT_Buy pack_free" built in Scenes; a button that is not interactable refuses the call,
        // as a real click would.
        if (Scenes.buttons.TryGetValue(string.Join(" ", words), out button) && !button.interactable) return "> " + words[0] + "." + words[1] + ": its button is not interactable";
        string result = Send(words[0], words[1], arg);
        // Advances a frame after the call so its effects have happened before Print shows the log.
        Engine.Frame();
        return result;
    }

    /// <summary>Calls the method on the object of that name, as a button, a tap or an animation event would.</summary>
    static string Send(string objectName, string method, string arg)
    {
        // Several objects can share a name. OrderBy is stable and puts active ones first, so an
        // inactive object is used only when no active one has that name.
        GameObject target = Engine.Objects().Where(g => g.name == objectName).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (target == null) return "> no object named " + objectName;
        // Components are tried in order, and the first that has a matching method, or a settable
        // property when there is an argument, takes the call.
        foreach (Component component in target.GetComponents<Component>())
        {
            // Non-public methods count too, so private handlers can be reached. The parameter
            // count must be 0 without an argument and 1 with one; overloads with other counts are
            // skipped.
            MethodInfo m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            // Only public properties are found here, and a property is used only when there is an
            // argument and no matching method.
            PropertyInfo p = component.GetType().GetProperty(method);
            try
            {
                // With neither a method nor a usable property, continue moves on to the next
                // component.
                if (m != null) m.Invoke(component, arg == null ? null : new[] { Parse(arg, m.GetParameters()[0].ParameterType) });
                else if (p != null && arg != null) p.SetValue(component, Parse(arg, p.PropertyType));
                else continue;
            }
            catch (TargetInvocationException e)
            {
                // Invoke and SetValue wrap what the called code throws; the inner exception is
                // logged as an exception would be in the game, and the command still reports the
                // call.
                Debug.LogException(e.InnerException);
            }
            // E.g. "> GameManager.LoadLevel(3)" or "> MenuManager.GoToNextStage()".
            return "> " + objectName + "." + method + (arg == null ? "()" : "(" + arg + ")");
        }
        // Reached when no component of the object has that member.
        return "> " + objectName + " has no " + method;
    }

    static object Parse(string arg, Type type)
    {
        // Enum values are read by member name; Enum.Parse also accepts a number as text.
        if (type.IsEnum) return Enum.Parse(type, arg);
        // Other types go through Convert.ChangeType with the invariant culture, so "1.5" becomes a
        // float and "true" a bool.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Each menu on screen with the texts of its active Text objects, and the account.</summary>
    public static string Show()
    {
        List<string> lines = new List<string>();
        // FindObjectsOfType returns only active objects, and menus are built inactive, so only
        // menus that are showing are listed.
        foreach (Component screen in UnityEngine.Object.FindObjectsOfType<Menu>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<PreloaderScript>()))
        {
            lines.Add("[" + screen.name + "]");
            // Empty texts are left out, and line breaks become spaces so each text stays on one
            // output line.
            foreach (Text text in Texts(screen.transform).Where(t => t.text != string.Empty))
                lines.Add("  " + text.name + ": " + text.text.Replace("\n", " "));
        }
        Shutter shutter = UnityEngine.Object.FindObjectOfType<Shutter>();
        if (shutter != null) lines.Add("[Shutter] alpha " + shutter.GetComponent<CanvasGroup>().alpha.ToString("0.00", CultureInfo.InvariantCulture));
        // The account line needs GameManager.instance, which exists only once the Game scene has
        // been built.
        if (GameManager.instance != null)
            lines.Add(string.Format("coins {0}, energy {1}/{2}, stars {3}, alarmy {4}, stage {5}, level {6}", Progress.Coins, Progress.Energy,
                GameManager.instance.countOfEnergy, Progress.TotalStars(0), Progress.Alarmy, GameManager.instance.currentStage, GameManager.instance.currentLevel));
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Walks the tree depth first, giving a child's own Text before the Texts beneath it.
    /// </summary>
    static IEnumerable<Text> Texts(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // An inactive child or one that is itself a Menu is skipped with its whole subtree, so
            // a nested menu's texts are listed under that menu's own heading and never under its
            // parent.
            if (!child.gameObject.activeInHierarchy || child.GetComponent<Menu>() != null) continue;
            Text text = child.GetComponent<Text>();
            if (text != null) yield return text;
            foreach (Text inner in Texts(child)) yield return inner;
        }
    }
}
