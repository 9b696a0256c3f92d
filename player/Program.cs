// The start (stand-in host, not the game's): loads a scene, runs frames and reads commands from stdin,
// doing the host's part that Unity's player does (button presses, keys, time).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Yurowm.GameCore;

/// <summary>
/// Runs the console player: Main prepares the save folder, the host and the scenes, then feeds each
/// input line to Run, whose commands drive the scene through Find, Call, Frames and Show; Frames is
/// the only place the host advances time.
/// </summary>
public static class Program
{
    /// <summary>
    /// The same text is printed by --help (after the usage line) and by the help command, so a new
    /// command should be listed here as well as in Run.
    /// </summary>
    const string Help =
@"commands (one a line):
  call PATH Component.Method [arg]  press a button wired to that handler, then run one frame
  click PATH                        tap the Button on PATH (its listeners run), then run one frame
  win | lose                        the match-three board's outcome: the level's goal reached / failed
  dynamite MOVES                    a dynamite on the match-three board that explodes after MOVES moves
  key NAME | tap                    press a key (KeyCode name) / the mouse, then run one frame
  wait SECONDS | frames N           let time pass
  show PATH                         an object's state, its components' visible state, its children
  find TEXT                         object paths containing TEXT
  prefs [KEY]                       saved values
  scenes                            loaded scenes
  load SCENE                        open a scene (name or build index), as a level-select button would
                                    (rooms: load Story1 .. Story27, Event01)
  help | quit";

    /// <summary>
    /// Returns 0 both for --help and after the command loop ends on quit, exit or end of input.
    /// </summary>
    public static int Main(string[] args)
    {
        string data = null, bundles = null, scene = null;
        // Any argument that is not a recognised flag becomes the scene, so the last such argument
        // wins; a --data or --bundles with no value after it is taken as the scene name itself.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                data = args[++i];
            }
            else if (args[i] == "--bundles" && i + 1 < args.Length)
            {
                bundles = args[++i];
            }
            else if (args[i] == "--help" || args[i] == "-h")
            {
                Console.WriteLine("usage: dotnet run --project player -- [--data DIR] [--bundles DIR] [SCENE]\n" + Help);
                return 0;
            }
            else
            {
                scene = args[i];
            }
        }
        // Without --data the save folder is "save" under the working directory, made absolute and
        // created before Host.Reset receives it.
        data = Path.GetFullPath(data ?? "save");
        Directory.CreateDirectory(data);
        Host.Reset(data);
        if (bundles != null)
        {
            // A value containing "://" is kept as a URL; anything else is treated as a local
            // folder and made absolute, so later changes of working directory do not move it.
            Menus.bundlesUrl = bundles.Contains("://") ? bundles : Path.GetFullPath(bundles);
        }
        Scenes.RegisterAll();
        // Set before the first Load so that debug output produced while scenes load already goes
        // through Log.
        Host.log = Log;
        Console.WriteLine("data: " + data + "  bundles: " + Menus.bundlesUrl);
        // the game starts at build index 0 (its persistent objects); SCENE opens after it
        Load("0");
        // Index 0 was just loaded, so asking for "0" again would only reload it.
        if (scene != null && scene != "0")
        {
            Load(scene);
        }
        Console.WriteLine("ready; type help for the commands");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // When commands come from a file or pipe, each is echoed so the output reads as a
            // transcript; blank lines and "#" lines are skipped first and never echoed.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            if (line == "quit" || line == "exit")
            {
                break;
            }
            // The list sizes are taken before the command so that only URLs and leaderboards added
            // by this command are reported below.
            int urls = Host.openedUrls.Count, boards = Prime31.PlayGameServices.shownLeaderboards.Count;
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("exception: " + Describe(e));
            }
            foreach (string url in Host.openedUrls.Skip(urls))
            {
                Console.WriteLine("opened URL " + url);
            }
            foreach (string board in Prime31.PlayGameServices.shownLeaderboards.Skip(boards))
            {
                // An empty leaderboard name stands for the call that shows all leaderboards rather
                // than one.
                Console.WriteLine(board.Length == 0 ? "shown the leaderboards" : "shown leaderboard " + board);
            }
        }
        // Written on quit or end of input so values changed during the session reach the prefs
        // file.
        PlayerPrefs.Save();
        return 0;
    }

    static void Run(string line)
    {
        // Only the first space separates the command, so the rest (a path or arguments) may itself
        // contain spaces.
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "call": Call(rest); break;
            case "key":
                KeyCode key;
                // Parsing ignores case, so "space" and "Space" both give KeyCode.Space.
                if (!Enum.TryParse(rest, true, out key))
                {
                    Console.WriteLine("error: no key " + rest);
                    return;
                }
                Host.PressKey(key);
                Frames(1);
                Console.WriteLine("pressed " + key);
                break;
            case "click":
                GameObject b = Find(rest);
                if (b == null)
                {
                    return;
                }
                if (b.GetComponent<Button>() == null)
                {
                    Console.WriteLine("error: " + PathOf(b) + " has no Button");
                    return;
                }
                // A disabled, inactive or non-interactable button prints its own refusal, and no
                // frame runs.
                if (Untappable(b))
                {
                    return;
                }
                try
                {
                    // A listener's exception is printed but the frame and the "clicked" line still
                    // follow, as a tap in the game would not stop the frame loop.
                    b.GetComponent<Button>().onClick.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine("exception: " + Describe(e));
                }
                Frames(1);
                Console.WriteLine("clicked " + PathOf(b));
                break;
            case "win":
            case "lose":
                // Complete and Fail act on the current session's rule, so a level must have been
                // started first.
                if (Yurowm.GameCore.SessionInfo.current == null)
                {
                    Console.WriteLine("error: no match-three level is being played (StartLevelButton.OnClick starts one)");
                    return;
                }
                try
                {
                    if (cmd == "win")
                    {
                        Yurowm.GameCore.SessionInfo.current.rule.Complete();
                    }
                    else
                    {
                        Yurowm.GameCore.SessionInfo.current.rule.Fail();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("exception: " + Describe(e));
                }
                Frames(1);
                // The outcome is read after one frame so that handlers run by that frame have seen
                // the result.
                Console.WriteLine("level " + Yurowm.GameCore.SessionInfo.current.outcome);
                break;
            case "dynamite":
                int layers;
                if (!int.TryParse(rest, out layers) || layers < 1)
                {
                    Console.WriteLine("error: dynamite MOVES (1 or more)");
                    return;
                }
                if (Yurowm.GameCore.SessionInfo.current == null)
                {
                    Console.WriteLine("error: no match-three level is being played (StartLevelButton.OnClick starts one)");
                    return;
                }
                // The dynamite is created as a new root object; layer and shownLayer both start at
                // MOVES, so its counter and display agree.
                Dynamite dynamite = Wire.Add<Dynamite>("Dynamite");
                dynamite.layer = layers;
                dynamite.shownLayer = layers;
                Console.WriteLine("dynamite on the board, " + layers + " moves left");
                break;
            case "tap": Host.PressMouse(0); Frames(1); Console.WriteLine("tapped"); break;
            case "wait":
                float s;
                if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s))
                {
                    Console.WriteLine("error: wait SECONDS");
                    return;
                }
                // Seconds become whole frames, rounded up: with a frame time of 0.3 s, "wait 1"
                // runs CeilToInt(3.33) = 4 frames; zero or negative seconds run none.
                Frames(Mathf.CeilToInt(s / Host.frameTime));
                Console.WriteLine("time " + Time.time.ToString("0.00"));
                break;
            case "frames":
                int n;
                // A zero or negative N parses but runs no frames, and only the time is printed.
                if (!int.TryParse(rest, out n))
                {
                    Console.WriteLine("error: frames N");
                    return;
                }
                Frames(n);
                Console.WriteLine("time " + Time.time.ToString("0.00"));
                break;
            case "show": Show(rest); break;
            case "find":
                // Matches anywhere in the full path, ignoring case, and lists inactive objects
                // too.
                foreach (GameObject go in All().Where(g => PathOf(g).IndexOf(rest, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    Console.WriteLine("  " + PathOf(go) + (go.activeInHierarchy ? "" : "  (inactive)"));
                }
                break;
            case "prefs": Prefs(rest); break;
            case "scenes":
                // The persistent scene is not counted by SceneManager, so it is found through the
                // objects' own scenes (negative build index, named DontDestroyOnLoad) and added
                // once.
                foreach (Scene sc in Loaded().Concat(All().Select(g => g.scene).Where(x => x.buildIndex < 0 && x.name == "DontDestroyOnLoad").Distinct().Take(1)))
                {
                    Console.WriteLine("  " + sc.name + " (build index " + sc.buildIndex + "): " + string.Join(", ", sc.GetRootGameObjects().Select(g => g.name)));
                }
                break;
            case "load": Load(rest); break;
            case "help": Console.WriteLine(Help); break;
            default: Console.WriteLine("error: unknown command " + cmd + " (help lists them)"); break;
        }
    }

    /// <summary>
    /// A purely numeric name is taken as a build index; then five frames run so the new scene's
    /// start-up code has run before its contents are listed.
    /// </summary>
    static void Load(string scene)
    {
        int index;
        if (int.TryParse(scene, out index))
        {
            SceneManager.LoadScene(index);
        }
        else
        {
            SceneManager.LoadScene(scene);
        }
        Frames(5);
        Console.WriteLine("loaded " + string.Join(", ", Loaded().Select(x => x.name)));
    }

    static IEnumerable<Scene> Loaded()
    {
        // Slots with an empty name are left out of the list.
        return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i)).Where(x => x.name != "");
    }

    // Debug output as it comes; an exception the engine caught in game code as one "exception:" line
    static void Log(string s)
    {
        // 11 is the length of "Exception: "; the message keeps its first line plus the first game
        // stack line that At picks.
        if (s.StartsWith("Exception: "))
        {
            string[] lines = s.Substring(11).Split('\n');
            s = "exception: " + lines[0].Trim() + " " + At(lines);
        }
        Console.WriteLine(s);
    }

    // runs n frames; an exception from game code is printed (once per kind) and the frames go on
    static void Frames(int n)
    {
        // The tally lives only for this call, so an exception repeated in a later command is
        // printed again.
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < n; i++)
        {
            try
            {
                Host.Frame();
            }
            catch (Exception e)
            {
                string d = Describe(e);
                if (!seen.ContainsKey(d))
                {
                    seen[d] = 0;
                    Console.WriteLine("exception: " + d);
                }
                seen[d]++;
            }
        }
        foreach (var kv in seen.Where(kv => kv.Value > 1))
        {
            // The count includes the first, printed occurrence: an exception in all 5 frames of a
            // load prints once, then "5 times".
            Console.WriteLine("  (that exception " + kv.Value + " times)");
        }
    }

    static string Describe(Exception e)
    {
        // Exceptions from methods invoked by reflection arrive wrapped; unwrapping reports the
        // game's own exception and stack.
        while (e is TargetInvocationException && e.InnerException != null)
        {
            e = e.InnerException;
        }
        return e.GetType().Name + ": " + e.Message + " " + At((e.StackTrace ?? "").Split('\n'));
    }

    // the first stack line in the game's (or a stand-in's) code
    static string At(IEnumerable<string> lines)
    {
        List<string> at = lines.Select(l => l.Trim()).Where(l => l.StartsWith("at ")).ToList();
        // Takes the first "at" line outside System, Interop and Microsoft frames, falling back to
        // the first "at" line, else an empty string.
        return at.FirstOrDefault(l => !l.StartsWith("at System.") && !l.StartsWith("at Interop.") && !l.StartsWith("at Microsoft.")) ?? at.FirstOrDefault() ?? "";
    }

    static void Call(string rest)
    {
        // The path may contain spaces, so the method token is found as the first token after the
        // first that contains a dot and has letters at its start and after the dot: "Canvas/Play
        // Button Settings.Open 2" gives path "Canvas/Play Button", method Settings.Open, argument
        // "2".
        string[] t = rest.Split(' ');
        int m = Array.FindIndex(t, 1, s => s.Contains('.') && char.IsLetter(s[0]) && char.IsLetter(s[s.IndexOf('.') + 1 < s.Length ? s.IndexOf('.') + 1 : 0]));
        // FindIndex starts at token 1, so the path always has at least one token; -1 (no method
        // token) is refused here too.
        if (m < 1)
        {
            Console.WriteLine("error: call PATH Component.Method [arg]");
            return;
        }
        GameObject go = Find(string.Join(" ", t, 0, m));
        if (go == null)
        {
            return;
        }
        string[] cm = t[m].Split('.');
        // a Button on PATH that takes no tap refuses the call; a GameObject call is another button's (e.g. showing PATH)
        if (cm[0] != "GameObject" && Untappable(go))
        {
            return;
        }
        // a button's persistent call may also target the GameObject itself (GameObject.SetActive true)
        object c = cm[0] == "GameObject" ? go : (object)go.GetComponents<Component>().FirstOrDefault(x => x != null && x.GetType().Name == cm[0]);
        if (c == null)
        {
            Console.WriteLine("error: " + PathOf(go) + " has no " + cm[0] + " (it has " + string.Join(", ", go.GetComponents<Component>().Select(x => x.GetType().Name)) + ")");
            return;
        }
        // Everything after the method token, rejoined with single spaces, is one argument.
        string argText = m + 1 < t.Length ? string.Join(" ", t, m + 1, t.Length - m - 1) : null;
        // Only overloads with zero or one parameter are considered, chosen by whether an argument
        // was given; with several of that arity, the first returned wins.
        MethodInfo mi = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(x => x.Name == cm[1] && x.GetParameters().Length == (argText == null ? 0 : 1)).FirstOrDefault();
        if (mi == null)
        {
            string forms = string.Join(" or ", c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == cm[1])
                .Select(x => "(" + string.Join(", ", x.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)) + ")"));
            Console.WriteLine("error: " + cm[0] + " has no public method " + cm[1] + (argText == null ? "()" : "(arg)") + (forms.Length > 0 ? "; it takes " + forms : ""));
            return;
        }
        object arg = null;
        if (argText != null)
        {
            Type pt = mi.GetParameters()[0].ParameterType;
            try
            {
                // For engine-object parameters the argument is read as an object path, and the
                // component of the parameter's type is fetched from that object.
                if (typeof(UnityEngine.Object).IsAssignableFrom(pt))
                {
                    GameObject a = Find(argText);
                    if (a == null)
                    {
                        return;
                    }
                    arg = pt == typeof(GameObject) ? a : (object)a.GetComponent(pt);
                }
                else
                {
                    // Other types are converted with the invariant culture, so "0.5" means a half
                    // whatever the machine's locale.
                    arg = Convert.ChangeType(argText, pt, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("error: " + argText + " is not a " + pt.Name);
                return;
            }
        }
        try
        {
            if (arg == null)
            {
                // the method found above, on the component or the GameObject itself
                mi.Invoke(c, null);
            }
            else
            {
                if (c is Component component)
                {
                    // A component method with an argument is routed through Host.Invoke by name; a
                    // GameObject method is invoked directly by reflection.
                    Host.Invoke(component, cm[1], arg);
                }
                else
                {
                    mi.Invoke(c, new[] { arg });
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("exception: " + Describe(e));
        }
        // One frame runs even after an exception, so the call's effects and the frame's handlers
        // are visible to the next command.
        Frames(1);
        Console.WriteLine("called " + cm[0] + "." + cm[1] + (arg == null ? "" : "(" + argText + ")") + " on " + PathOf(go));
    }

    // a tap on a Button that is not interactable or not active does nothing in the game
    static bool Untappable(GameObject go)
    {
        Button b = go.GetComponent<Button>();
        // An object without a Button counts as tappable; a Button must be interactable, enabled
        // and active in the hierarchy.
        if (b == null || (b.interactable && b.enabled && go.activeInHierarchy))
        {
            return false;
        }
        // When interactable, the refusal is caused by the Button being disabled or the object
        // being inactive; both are reported as "not active".
        Console.WriteLine("refused: the Button on " + PathOf(go) + " is " + (b.interactable ? "not active" : "not interactable") + "; a tap does nothing");
        return true;
    }

    static void Show(string p)
    {
        GameObject go = Find(p);
        if (go == null)
        {
            return;
        }
        Console.WriteLine(PathOf(go) + "  activeSelf " + go.activeSelf + ", activeInHierarchy " + go.activeInHierarchy + ", scene " + go.scene.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            // Missing-script components are null and skipped; a Transform is listed only when
            // State has something to say.
            string s = c == null ? "" : State(c);
            if (c == null || (c is Transform && s.Length == 0))
            {
                continue;
            }
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + (s.Length > 0 ? ": " + s : ""));
        }
        foreach (Transform ch in go.transform)
        {
            Console.WriteLine("  child " + ch.name + (ch.gameObject.activeSelf ? "" : " (inactive)"));
        }
    }

    /// <summary>
    /// Case order matters: Slider and InputField come before Selectable, which they derive from; a
    /// plain Transform falls to the default and prints nothing.
    /// </summary>
    static string State(Component c)
    {
        switch (c)
        {
            case Text t: return "text \"" + t.text + "\"";
            case Image i: return "sprite " + (i.sprite == null ? "none" : i.sprite.name == "" ? "(unnamed)" : i.sprite.name) + (i.enabled ? "" : " (disabled)") + ", color " + i.color;
            case Slider s: return "value " + s.value + ", interactable " + s.interactable;
            case InputField f: return "text \"" + f.text + "\", interactable " + f.interactable;
            case Selectable s: return "interactable " + s.interactable;
            case UIAssistant u: return "page " + (u.currentPage ?? "none");
            case LocalizationAssistant l: return "language " + l.language;
            case I2.Loc.Localize l: return "term " + l.Term;
            case Animator a: return "played " + (a.playedState ?? "none");
            case AudioSource a: return "clip " + (a.clip == null ? "none" : a.clip.name) + ", last played " + (a.lastPlayed ?? "none") + ", playing " + a.isPlaying + ", volume " + a.volume;
            // A RectTransform at the zero position and unit scale returns empty, so Show leaves it
            // out as it does a Transform.
            case RectTransform r: return r.anchoredPosition == Vector2.zero && r.localScale == Vector3.one ? "" : "anchoredPosition " + r.anchoredPosition + ", scale " + r.localScale;
            default: return "";
        }
    }

    static void Prefs(string key)
    {
        // Saving first makes the file hold the current values; the key filter matches anywhere in
        // a line, so it can match a value as well as a name.
        PlayerPrefs.Save();
        string file = System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        if (!File.Exists(file))
        {
            Console.WriteLine("  (nothing saved)");
            return;
        }
        foreach (string l in File.ReadAllLines(file))
        {
            if (l.StartsWith("#") || l.Trim().Length == 0)
            {
                continue;
            }
            if (key.Length == 0 || l.Contains(key))
            {
                Console.WriteLine("  " + l);
            }
        }
    }

    // every object of the loaded scenes (and the persistent ones), inactive ones too
    public static IEnumerable<GameObject> All()
    {
        // Passing true includes inactive objects, which Find needs in order to reach hidden
        // panels.
        return UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject);
    }

    /// <summary>
    /// Builds the path from the object up to its root, joined with "/".
    /// </summary>
    public static string PathOf(GameObject go)
    {
        string p = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            p = t.name + "/" + p;
        }
        return p;
    }

    // an object by its path from a root, else the first whose path ends with /PATH (active ones first)
    public static GameObject Find(string p)
    {
        p = p.Trim().TrimStart('/');
        List<GameObject> all = All().ToList();
        // The suffix test prepends "/" so only whole names match: "Play" finds "Menu/Play" but not
        // "Menu/AutoPlay"; among matches the ordering is stable, so the first active one in All's
        // order wins.
        GameObject go = all.FirstOrDefault(g => PathOf(g) == p)
            ?? all.Where(g => ("/" + PathOf(g)).EndsWith("/" + p)).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (go == null)
        {
            Console.WriteLine("error: no object " + p + " (find TEXT lists paths)");
        }
        return go;
    }
}
