/*
 * Turns host command lines into actions on the hosted engine and reports each result as one line
 * of text. The constructor registers the scenes, loads one and runs a frame. Run splits a line
 * into arguments and hands it to Execute. Execute answers help, quit, load, frames, wait, seed,
 * show, prefs and outbox itself, and passes every other command to Act, after which exactly one
 * frame runs. The loaded scene name is read before a command and again after its frames, so an
 * answer can say when the scene changed. Bad usage surfaces as HostError, and other exceptions are
 * turned into an "error:" answer instead of escaping Run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays Unity's part for one run: registers the scenes, starts one, and executes the host's
    /// commands (README, "Running the host"). Run returns a command's answer; Debug.Log lines go to
    /// standard error through the engine. A command that acts (click, call, touch, room, ...) acts at
    /// the start of a frame and that frame runs.
    /// </summary>
    public class HostSession
    {
        /// <summary>
        /// Each first word listed here is a case in Execute or Act, except connect, drop and send
        /// after "peer", which Peer matches itself.
        /// </summary>
        public const string Help =
            "load SCENE | frames N | wait SECONDS | seed N | quit | help\n" +
            "click PATH | type PATH TEXT | submit PATH | call PATH METHOD [ARG] | gui LABEL\n" +
            "finger X Y | tap PATH [COUNT] | longpress PATH | touch X Y PHASE [DX DY] ... | axis NAME VALUE\n" +
            "show [PATH] | prefs | outbox\n" +
            "room NAME MAP MODE MAXPLAYERS PLAYERS [VERSION] | enter ID NICKNAME | leave ID | rpc METHOD ARG... | ping MS | drop\n" +
            "peer connect ID | peer drop ID | peer send OBJECT METHOD PARAM";

        /// <summary>
        /// Numbers are parsed and printed with the invariant culture, so "0.5" means the same on
        /// any machine and answers always use '.' as the decimal mark.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>True once `quit` has run.</summary>
        public bool Quit { get; private set; }

        /// <summary>Loads scene (registering every scene first) and runs one frame.</summary>
        public HostSession(string scene = "MainMenu")
        {
            // Scenes.Add skips names that are already registered, so running this again after
            // Program has registered the scenes adds nothing.
            Scenes.RegisterAll();
            if (!Engine.HasScene(scene))
            {
                // This is an ArgumentException rather than a HostError because no Run call is
                // there to turn it into an answer; the caller receives it.
                throw new ArgumentException("no scene '" + scene + "'");
            }
            Engine.LoadLevelNow(scene);
            // The first command sees the scene after one frame, just as it would after the load
            // command.
            Engine.RunFrame();
        }

        /// <summary>Executes one command line and returns its answer (an "error: ..." line when it fails).</summary>
        public string Run(string commandLine)
        {
            List<string> args = Split(commandLine);
            // Blank lines and lines starting with '#' answer with an empty string, which Program
            // does not print.
            if (args.Count == 0 || args[0].StartsWith("#"))
            {
                return string.Empty;
            }
            try
            {
                // The command word is removed from the arguments; Count is at least 1 here, so the
                // range is valid even when there are no arguments.
                return Execute(args[0], args.GetRange(1, args.Count - 1));
            }
            catch (HostError e)
            {
                // A HostError message is already written for the user, so it is shown as it
                // stands.
                return "error: " + e.Message;
            }
            catch (Exception e)
            {
                // Any other exception gets its type name and the method that threw it, through
                // Describe.
                return "error: " + Describe(e);
            }
        }

        /// <summary>Splits on spaces; double quotes group one argument (which may be empty).</summary>
        public static List<string> Split(string line)
        {
            List<string> args = new List<string>();
            StringBuilder cur = null;
            bool quoted = false;
            // Example: `type Input "hello world" ""` yields type, Input, hello world and an empty
            // argument. An opening quote creates the builder, so `""` still adds an argument.
            // Quotes inside a word only join text, so a"b c"d becomes `ab cd`. An unclosed quote
            // runs to the end of the line.
            foreach (char ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    cur = cur ?? new StringBuilder();
                }
                else if (!quoted && char.IsWhiteSpace(ch))
                {
                    if (cur != null)
                    {
                        args.Add(cur.ToString());
                        cur = null;
                    }
                }
                else
                {
                    cur = (cur ?? new StringBuilder()).Append(ch);
                }
            }
            if (cur != null)
            {
                args.Add(cur.ToString());
            }
            return args;
        }

        string Execute(string cmd, List<string> a)
        {
            // The scene is captured before the command runs so that Frames can report when the
            // command or its frames loaded another scene.
            string scene = Application.loadedLevelName;
            switch (cmd)
            {
                case "help":
                    return Help;
                case "quit":
                    Quit = true;
                    return "bye";
                case "load":
                    Need(a, 1, "load SCENE");
                    if (!Engine.HasScene(a[0]))
                    {
                        throw new HostError("no scene '" + a[0] + "'");
                    }
                    Engine.LoadLevelNow(a[0]);
                    Engine.RunFrame();
                    // The answer names whatever scene is loaded after the frame, which differs
                    // from the argument if that frame loaded another level.
                    return "loaded " + Application.loadedLevelName;
                case "frames":
                    Need(a, 1, "frames N");
                    return Frames(Int(a[0]), scene, "ok");
                case "wait":
                    Need(a, 1, "wait SECONDS");
                    // Seconds are converted into whole frames with Math.Round, which rounds halves
                    // to even. For example, with FrameTime 0.02, `wait 1` runs 50 frames and a
                    // quotient of 2.5 runs 2. Zero or negative counts run none.
                    return Frames((int)Math.Round(Float(a[0]) / Engine.FrameTime), scene, "ok");
                case "seed":
                    Need(a, 1, "seed N");
                    UnityEngine.Random.InitState(Int(a[0]));
                    return "ok";
                case "show":
                    return Show(a.Count > 0 ? a[0] : null);
                case "prefs":
                    return Prefs();
                case "outbox":
                    // Photon server lines come before GameKit lines in the answer.
                    List<string> lines = PhotonServer.TakeOutbox();
                    lines.AddRange(GameKitSession.TakeOutbox());
                    return lines.Count == 0 ? "(empty)" : string.Join("\n", lines);
            }
            string answer;
            try
            {
                answer = Act(cmd, a);
            }
            catch (HostError)
            {
                // A usage error is rethrown so that it runs no frame. Only exceptions from the
                // game's own code let the frame go on.
                throw;
            }
            catch (Exception e)
            {
                // A script threw, as a button handler can in Unity: the answer says so and the frame still runs.
                answer = "error: " + Describe(e is TargetInvocationException ? e.InnerException : e);
            }
            return Frames(1, scene, answer);
        }

        /// <summary>The input, server and peer commands: each acts before one frame runs.</summary>
        string Act(string cmd, List<string> a)
        {
            switch (cmd)
            {
                case "click":
                    Need(a, 1, "click PATH");
                    GameObject target = Find(a[0]);
                    UIImageButton button = target.GetComponent<UIImageButton>();
                    // This is read before the click, because the click's handler may change the
                    // object's state. The click is sent either way, and the answer only notes the
                    // state.
                    bool clickable = target.activeInHierarchy && (button == null || button.isEnabled);
                    NGUIInput.Click(target);
                    return clickable ? "ok" : "ok (not clickable: inactive or disabled)";
                case "type":
                    Need(a, 2, "type PATH TEXT");
                    // All words after PATH are joined with single spaces, so runs of spaces
                    // collapse unless the text is quoted.
                    NGUIInput.Type(Find(a[0]), string.Join(" ", a.GetRange(1, a.Count - 1)));
                    break;
                case "submit":
                    Need(a, 1, "submit PATH");
                    NGUIInput.Submit(Find(a[0]));
                    break;
                case "call":
                    Need(a, 2, "call PATH METHOD [ARG]");
                    return Call(Find(a[0]), a[1], a.Count > 2 ? string.Join(" ", a.GetRange(2, a.Count - 2)) : null);
                case "gui":
                    Need(a, 1, "gui LABEL");
                    // The whole argument list is one label, so `gui Start Game` presses "Start
                    // Game".
                    GUI.Press(string.Join(" ", a));
                    break;
                case "finger":
                    Need(a, 2, "finger X Y");
                    // This always uses finger id 0.
                    FingerGesturesInput.FingerDown(0, new Vector2(Float(a[0]), Float(a[1])));
                    break;
                case "tap":
                    Need(a, 1, "tap PATH [COUNT]");
                    // With no COUNT, a single tap is sent.
                    FingerGesturesInput.Tap(Find(a[0]), a.Count > 1 ? Int(a[1]) : 1);
                    break;
                case "longpress":
                    Need(a, 1, "longpress PATH");
                    FingerGesturesInput.LongPress(Find(a[0]));
                    break;
                case "touch":
                    // With no arguments, Touches returns an empty array, so no touches are set.
                    Input.SetTouches(Touches(a));
                    break;
                case "axis":
                    Need(a, 2, "axis NAME VALUE");
                    Input.SetAxis(a[0], Float(a[1]));
                    break;
                case "room":
                    Need(a, 5, "room NAME MAP MODE MAXPLAYERS PLAYERS [VERSION]");
                    // Without a VERSION, the room carries the game's own version string. Mode
                    // turns a mode name into its number.
                    PhotonServer.AddRoom(a[0], a[1], Mode(a[2]), Int(a[3]), Int(a[4]), a.Count > 5 ? a[5] : UserDataController.GetStrVersion());
                    break;
                case "enter":
                    Need(a, 2, "enter ID NICKNAME");
                    PhotonServer.PlayerEnters(Int(a[0]), a[1]);
                    break;
                case "leave":
                    Need(a, 1, "leave ID");
                    PhotonServer.PlayerLeaves(Int(a[0]));
                    break;
                case "rpc":
                    Need(a, 1, "rpc METHOD ARG...");
                    PhotonServer.Rpc(a[0], a.GetRange(1, a.Count - 1).ToArray());
                    break;
                case "ping":
                    Need(a, 1, "ping MS");
                    PhotonServer.Ping = Int(a[0]);
                    break;
                case "drop":
                    PhotonServer.Drop();
                    break;
                case "peer":
                    Peer(a);
                    break;
                default:
                    throw new HostError("unknown command '" + cmd + "' (help lists them)");
            }
            return "ok";
        }

        void Peer(List<string> a)
        {
            string sub = a.Count > 0 ? a[0] : string.Empty;
            // Each subcommand needs an exact argument count, so extra words fall through to the
            // usage error.
            if (sub == "connect" && a.Count == 2)
            {
                GameKitSession.ConnectPeer(a[1]);
            }
            else if (sub == "drop" && a.Count == 2)
            {
                GameKitSession.DropPeer(a[1]);
            }
            else if (sub == "send" && a.Count == 4)
            {
                GameKitSession.Deliver(a[1], a[2], a[3]);
            }
            else
            {
                throw new HostError("usage: peer connect ID | peer drop ID | peer send OBJECT METHOD PARAM");
            }
        }

        /// <summary>Runs n frames; the answer says so when the loaded scene changed.</summary>
        static string Frames(int n, string sceneBefore, string answer)
        {
            // A count of zero or less runs no frame but still checks for a scene change.
            for (int i = 0; i < n; i++)
            {
                Engine.RunFrame();
            }
            string scene = Application.loadedLevelName;
            return scene != sceneBefore ? answer + "; scene " + scene : answer;
        }

        /// <summary>
        /// An active object by name or "a/b/c" path, else any scene object of that name or path;
        /// "PATH#N" is the Nth scene object (creation order) that PATH names, e.g. one of many clones.
        /// </summary>
        static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#'), nth;
            // The '#' must follow at least one character and be followed only by digits naming a
            // value of 1 or more. Anything else, such as "#2" or "a#x", is looked up as a plain
            // name, '#' included. Example: "Label#2" returns the second object in
            // Engine.SceneObjects order that matches "Label", whether it is active or not.
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), NumberStyles.None, Inv, out nth) && nth > 0)
            {
                string p = path.Substring(0, hash);
                foreach (GameObject o in Engine.SceneObjects)
                {
                    // A match is the name itself, the full path, or a path ending in "/"+p. So
                    // "b/c" matches "a/b/c" but not "ab/c".
                    if ((o.name == p || PathOf(o) == p || PathOf(o).EndsWith("/" + p)) && --nth == 0)
                    {
                        return o;
                    }
                }
                throw new HostError("no object '" + path + "'");
            }
            // GameObject.Find is tried first so that an active object wins over an inactive one
            // with the same name. The scan below then accepts any scene object.
            GameObject go = GameObject.Find(path);
            if (go != null)
            {
                return go;
            }
            foreach (GameObject o in Engine.SceneObjects)
            {
                if (o.name == path || PathOf(o) == path || PathOf(o).EndsWith("/" + path))
                {
                    return o;
                }
            }
            throw new HostError("no object '" + path + "'");
        }

        static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            // The path is built from the root down, for example "Panel(Top)/Label(Blood)".
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// Calls METHOD (any access; with ARG the one-parameter overload, ARG converted to its type) on
        /// every component of the object that has it, as the scene's button wiring would.
        /// </summary>
        static string Call(GameObject go, string method, string arg)
        {
            int count = arg == null ? 0 : 1;
            List<string> returned = new List<string>();
            bool found = false;
            // Every component that has the method is called, each with ARG converted to its own
            // parameter type. If one call throws, the earlier calls have already run and the
            // exception goes on to Execute.
            foreach (Component c in go.GetComponents<Component>())
            {
                MethodInfo m = Method(c.GetType(), method, count);
                if (m == null)
                {
                    continue;
                }
                found = true;
                object result = m.Invoke(c, count == 0 ? new object[0] : new object[] { Convert(arg, m.GetParameters()[0].ParameterType) });
                if (m.ReturnType != typeof(void))
                {
                    // Only non-void results are listed, in component order, formatted with the
                    // invariant culture.
                    returned.Add(result == null ? "null" : System.Convert.ToString(result, Inv));
                }
            }
            if (!found)
            {
                // No component had the method, so this is a usage error and no frame runs.
                throw new HostError("'" + go.name + "' has no " + method + (count == 0 ? "()" : "(ARG)"));
            }
            return returned.Count == 0 ? "ok" : "ok: returned " + string.Join(", ", returned);
        }

        /// <summary>The method of that name and parameter count, of any access, declared by type or a base.</summary>
        static MethodInfo Method(Type type, string name, int count)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // DeclaredOnly on each type in the base chain exposes the private methods of base
                // classes, which a single GetMethods call would hide. The most derived match wins.
                // Between overloads of equal arity, the one GetMethods lists first is used.
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == count)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>Text to a parameter type: number, bool, enum by name (nested too), string, GameObject by path.</summary>
        static object Convert(string s, Type t)
        {
            if (t == typeof(string))
            {
                return s;
            }
            if (t.IsEnum)
            {
                object value;
                // Text up to the last '.' is dropped, so "Mode.LocalOnline" and "localonline" both
                // parse. Enum.TryParse also accepts a number.
                if (Enum.TryParse(t, s.Substring(s.LastIndexOf('.') + 1), true, out value))
                {
                    return value;
                }
                throw new HostError(t.Name + " has no '" + s + "' (" + string.Join(", ", Enum.GetNames(t)) + ")");
            }
            if (t == typeof(bool))
            {
                // Only "1" and any casing of "true" give true; every other text gives false rather
                // than an error.
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (t == typeof(GameObject))
            {
                return Find(s);
            }
            if (t.IsPrimitive)
            {
                try
                {
                    // Only a FormatException becomes a usage error. An OverflowException, such as
                    // "300" for a byte, reaches Execute as a script error.
                    return System.Convert.ChangeType(s, t, Inv);
                }
                catch (FormatException)
                {
                    throw new HostError("not a " + t.Name + ": '" + s + "'");
                }
            }
            throw new HostError("can't pass text as " + t.Name);
        }

        /// <summary>touch X Y PHASE [DX DY], repeated for more fingers (finger ids 0, 1, ... in order).</summary>
        static Touch[] Touches(List<string> a)
        {
            List<Touch> touches = new List<Touch>();
            int i = 0;
            // Each touch takes three words, plus an optional delta; fingerId is the touch's
            // position in the command.
            while (i < a.Count)
            {
                if (a.Count - i < 3)
                {
                    throw new HostError("usage: touch X Y PHASE [DX DY] [X Y PHASE [DX DY]]...");
                }
                Touch touch = new Touch();
                touch.fingerId = touches.Count;
                touch.position = new Vector2(Float(a[i]), Float(a[i + 1]));
                if (!IsPhase(a[i + 2]))
                {
                    throw new HostError("no touch phase '" + a[i + 2] + "' (" + string.Join(", ", Enum.GetNames(typeof(TouchPhase))) + ")");
                }
                touch.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), a[i + 2], true);
                i += 3;
                // Two more numbers are the delta, unless they start the next touch (X Y PHASE).
                if (a.Count - i == 2 || (a.Count - i > 2 && !IsPhase(a[i + 2])))
                {
                    touch.deltaPosition = new Vector2(Float(a[i]), Float(a[i + 1]));
                    i += 2;
                }
                touches.Add(touch);
            }
            return touches.ToArray();
        }

        static bool IsPhase(string s)
        {
            TouchPhase phase;
            // Enum.TryParse accepts numbers such as "3" or "-1". Those are rejected so that
            // coordinates are never taken for a phase. An empty string fails TryParse before s[0]
            // is read.
            return Enum.TryParse(s, true, out phase) && !char.IsDigit(s[0]) && s[0] != '-';
        }

        /// <summary>A room's "mode": a GrowthGameModeTag name or its number, carried as the number.</summary>
        static string Mode(string s)
        {
            GrowthGameModeTag tag;
            // An unknown name is passed on unchanged as the room's mode text.
            return Enum.TryParse(s, true, out tag) ? ((int)tag).ToString(Inv) : s;
        }

        /// <summary>The active objects (under path), one a line, indented by depth, with what NGUI would draw.</summary>
        static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path != null)
            {
                // An object named by path is shown even when inactive, marked "(inactive)".
                ShowObject(Find(path), 0, sb);
            }
            else
            {
                foreach (GameObject go in Engine.SceneObjects)
                {
                    // Only active roots are listed. Their inactive children are skipped in
                    // ShowObject, so "(inactive)" appears only for an object named by path.
                    if (go.transform.parent == null && go.activeSelf)
                    {
                        ShowObject(go, 0, sb);
                    }
                }
            }
            return sb.Length == 0 ? "(nothing)" : sb.ToString().TrimEnd('\n');
        }

        static void ShowObject(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.activeInHierarchy)
            {
                sb.Append(" (inactive)\n");
                // An inactive object's children are not listed.
                return;
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                // Line breaks in the text are escaped so that each object stays on one answer
                // line.
                sb.Append(" \"").Append((label.text ?? string.Empty).Replace("\r", "\\r").Replace("\n", "\\n")).Append('"').Append(Widget(label));
            }
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null)
            {
                sb.Append(" sprite ").Append(sprite.spriteName);
                if (sprite.fillAmount != 1f)
                {
                    sb.Append(" fill ").Append(Number(sprite.fillAmount));
                }
                sb.Append(Widget(sprite));
            }
            UITexture texture = go.GetComponent<UITexture>();
            if (texture != null && texture.mainTexture != null)
            {
                sb.Append(" texture ").Append(texture.mainTexture.name);
            }
            TweenAlpha fade = go.GetComponent<TweenAlpha>();
            // A TweenAlpha on an object without a widget is reported as a panel fade. An enabled
            // tween shows its target, and a finished one shows a target other than 1.
            if (fade != null && go.GetComponent<UIWidget>() == null)
            {
                // A panel: its alpha is the one its TweenAlpha gives the widgets under it.
                sb.Append(fade.enabled ? " fading to " + Number(fade.to) : (fade.to != 1f ? " alpha " + Number(fade.to) : string.Empty));
            }
            UICheckbox checkbox = go.GetComponent<UICheckbox>();
            if (checkbox != null)
            {
                sb.Append(checkbox.isChecked ? " checked" : " unchecked");
            }
            UIImageButton button = go.GetComponent<UIImageButton>();
            if (button != null)
            {
                sb.Append(button.isEnabled ? " enabled" : " disabled");
            }
            sb.Append('\n');
            // Children follow transform order, each indented two more spaces than its parent.
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    ShowObject(child.gameObject, depth + 1, sb);
                }
            }
        }

        /// <summary>A widget's alpha when not 1, and "off" when the widget is disabled.</summary>
        static string Widget(UIWidget w)
        {
            return (w.alpha != 1f ? " alpha " + Number(w.alpha) : string.Empty) + (w.enabled ? string.Empty : " off");
        }

        static string Number(float f)
        {
            // At most three decimals, without trailing zeros: 0.5 prints "0.5", 0.33333 prints
            // "0.333" and 1 prints "1".
            return f.ToString("0.###", Inv);
        }

        /// <summary>
        /// "key = value" a line, sorted by key, strings in quotes, read from the PlayerPrefs file that
        /// the engine stand-in rewrites on every change ("int|float|string TAB key TAB value" lines).
        /// </summary>
        static string Prefs()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            List<string> lines = new List<string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] f = line.Split('\t');
                    // Only lines with exactly three tab-separated fields are shown; all other
                    // lines are skipped.
                    if (f.Length == 3)
                    {
                        lines.Add(f[1] + " = " + (f[0] == "string" ? "\"" + f[2] + "\"" : f[2]));
                    }
                }
            }
            // The whole "key = value" text is sorted ordinally, so upper-case keys come before
            // lower-case ones.
            lines.Sort(StringComparer.Ordinal);
            return lines.Count == 0 ? "(empty)" : string.Join("\n", lines);
        }

        static void Need(List<string> a, int n, string usage)
        {
            // This checks only the minimum. Extra arguments are ignored unless a command joins
            // them.
            if (a.Count < n)
            {
                throw new HostError("usage: " + usage);
            }
        }

        static int Int(string s)
        {
            int n;
            // Integer style allows a sign and surrounding spaces but no decimals or separators, so
            // "3.0" and "1,000" are rejected.
            if (!int.TryParse(s, NumberStyles.Integer, Inv, out n))
            {
                throw new HostError("not a whole number: '" + s + "'");
            }
            return n;
        }

        static float Float(string s)
        {
            float f;
            // Float style also accepts exponents, so "1e3" reads as 1000.
            if (!float.TryParse(s, NumberStyles.Float, Inv, out f))
            {
                throw new HostError("not a number: '" + s + "'");
            }
            return f;
        }

        static string Describe(Exception e)
        {
            // TargetSite can be null, and then the "(in ...)" part is left out.
            string where = e.TargetSite != null && e.TargetSite.DeclaringType != null ? " (in " + e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name + ")" : string.Empty;
            return e.GetType().Name + ": " + e.Message + where;
        }

        /// <summary>A command that cannot run (unknown command or object, bad arguments).</summary>
        class HostError : Exception
        {
            /// <summary>
            /// The class is nested and private, so only this class throws it, and Run and Execute
            /// tell it apart from errors in the game's code.
            /// </summary>
            public HostError(string message) : base(message)
            {
            }
        }
    }
}
