/*
 * Drives the game from typed text commands. Start resets the host, registers the scenes, sets
 * Application.version, loads the scene and runs one frame. Run does the same with console output
 * captured, then feeds each line to Execute. Execute removes a # comment, splits the line into
 * words with quotes respected, and dispatches through Do, where most commands queue an action or
 * input and then run one frame. Errors of four exception families become [host] log lines instead
 * of ending the run, and the log is flushed after each non-blank line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The player's and the editor's part: typed commands that press buttons, move the mouse
    /// or a finger, let time pass, end conversations, call what a flowchart or animation event would
    /// call, and print the scene.</summary>
    public static class Commands
    {
        /// <summary>Starts the game afresh in a scene and runs its first frame.</summary>
        public static void Start(string scene)
        {
            Host.ResetAll();
            Scenes.Register();
            // Everything after the first '+' is dropped, so "1.2.0+abc" gives "1.2.0".
            Application.version = typeof(Commands).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
            Host.LoadScene(scene);
            Host.Frame();
            Host.FlushLog();
        }

        /// <summary>Starts a scene, runs the commands and returns everything printed.</summary>
        public static string Run(string scene, string commands)
        {
            // Console output is redirected for the whole run. It is restored in finally even when
            // an exception escapes Execute's filter.
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Start(scene);
                // Splitting on '\n' alone leaves a '\r' at the end of CRLF lines, but Split treats
                // it as whitespace and drops it.
                foreach (var line in commands.Split('\n')) Execute(line);
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        public static void Execute(string line)
        {
            // Everything from the first # onward is ignored, even a # inside quotes, because this
            // cut happens before quote parsing.
            var hash = line.IndexOf('#');
            var words = Split(hash >= 0 ? line.Substring(0, hash) : line);
            // A blank or comment-only line returns here, before the log is flushed.
            if (words.Count == 0) return;
            try
            {
                Do(words[0], words.Skip(1).ToList());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException)
            {
                Host.Log("[host] " + e.Message);
            }
            Host.FlushLog();
        }

        static void Do(string command, List<string> args)
        {
            switch (command)
            {
                case "click":
                    // Find accepts only active objects. An active object without a Button throws,
                    // and the message is logged.
                    var button = Find(args[0]).GetComponent<Button>() ?? throw new ArgumentException(args[0] + " has no button");
                    // The click is queued rather than invoked directly, and the frame that follows
                    // runs it. Click itself checks whether the button can be used.
                    Host.Enqueue(() => Click(button));
                    Host.Frame();
                    break;
                case "mouse":
                    Host.MouseDown(new Vector3(Number(args[0]), Number(args[1])));
                    Host.Frame();
                    break;
                case "release":
                    Host.MouseRelease();
                    Host.Frame();
                    break;
                case "key":
                    Host.PressKey(args[0]);
                    // The key stays pressed for args[1] seconds, or 0.1 when no duration is given,
                    // and is then released and followed by one more frame.
                    Host.Run(args.Count > 1 ? Number(args[1]) : 0.1f);
                    Host.ReleaseKey(args[0]);
                    Host.Frame();
                    break;
                case "touch":
                    Host.TouchAt(new Vector3(Number(args[0]), Number(args[1])));
                    Host.Frame();
                    break;
                case "untouch":
                    Host.Untouch();
                    Host.Frame();
                    break;
                case "wait":
                    // Unlike the other input commands, wait adds no extra Host.Frame.
                    Host.Run(Number(args[0]));
                    break;
                case "end":
                    Host.Enqueue(PixelCrushers.DialogueSystem.DialogueManager.StopConversation);
                    Host.Frame();
                    break;
                case "call":
                    // The method is resolved before anything is queued, so an unknown class,
                    // object or overload is reported at once.
                    var action = Call(args);
                    Host.Enqueue(action);
                    Host.Frame();
                    break;
                case "show":
                    Show();
                    break;
                case "prefs":
                    foreach (var p in Host.Prefs()) Host.Log(p.Key + " = " + Host.Format(p.Value));
                    break;
                default:
                    throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>
        /// Double quotes toggle a quoted span and are not kept. For example, click "btn A" x gives
        /// click, btn A and x. An empty pair "" still yields an empty word because any is set, and
        /// a"b c" joins into ab c.
        /// </summary>
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in line)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any) words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else { word.Append(c); any = true; }
            }
            if (any) words.Add(word.ToString());
            return words;
        }

        static float Number(string s)
        {
            // The invariant culture makes "0.5" parse the same in every locale. Bad text throws
            // FormatException, which Execute logs.
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>The first active object with this name.</summary>
        static GameObject Find(string name)
        {
            // The order of SceneObjects decides which object wins when names repeat.
            // activeInHierarchy also excludes objects under an inactive parent.
            return Host.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? throw new ArgumentException("no active object " + name);
        }

        static void Click(Button button)
        {
            // A button that is disabled or not interactable is logged and its listeners do not
            // run.
            if (!button.interactable || !button.enabled)
            {
                Host.Log("[host] " + button.name + " is not interactable");
                return;
            }
            button.onClick.Invoke();
        }

        /// <summary>`NAME Component.Method ARGS` calls a public method of a script on an object;
        /// `Class.Method ARGS` a static method.</summary>
        static Action Call(List<string> args)
        {
            object target = null;
            Type type;
            string method;
            // A dot in the first word selects the static form, so an object whose name contains a
            // dot cannot be the target.
            if (args[0].Contains('.'))
            {
                var dot = args[0].LastIndexOf('.');
                type = FindType(args[0].Substring(0, dot));
                method = args[0].Substring(dot + 1);
                args = args.Skip(1).ToList();
            }
            else
            {
                var go = Find(args[0]);
                // The second word must be Component.Method. Without a dot, LastIndexOf returns -1
                // and Substring throws, which Execute logs.
                var dot = args[1].LastIndexOf('.');
                var component = args[1].Substring(0, dot);
                method = args[1].Substring(dot + 1);
                // Components are matched by their short type name, and the first match on the
                // object is used.
                target = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == component)
                    ?? throw new ArgumentException(args[0] + " has no " + component);
                type = target.GetType();
                args = args.Skip(2).ToList();
            }
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            // Overloads with the fewest string or object parameters are tried first, so typed
            // parses win. For example, with M(int) and M(string), the argument 5 picks M(int).
            foreach (var m in type.GetMethods(flags).Where(m => m.Name == method).OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string) || p.ParameterType == typeof(object))))
            {
                var values = Arguments(m.GetParameters(), args);
                // The first overload whose arguments all parse is wrapped in a deferred call.
                // Nothing runs until the host executes the queued action.
                if (values != null) return () => Invoke(m, target, values);
            }
            throw new ArgumentException("no " + type.Name + "." + method + " takes " + string.Join(" ", args));
        }

        static void Invoke(MethodInfo m, object target, object[] values)
        {
            try
            {
                // As an animation event or SendMessage, a method that returns IEnumerator runs as a coroutine.
                if (m.Invoke(target, values) is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // Only exceptions thrown inside the invoked method reach this handler. They are
                // reported with Class.Method instead of stopping the frame.
                Host.Exception(e.InnerException, m.DeclaringType.Name + "." + m.Name);
            }
        }

        static Type FindType(string name)
        {
            // Both assemblies are searched, and the first type that matches by short or full name
            // is returned.
            return new[] { typeof(Host).Assembly, typeof(Config).Assembly }.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name || t.FullName == name) ?? throw new ArgumentException("no class " + name);
        }

        static object[] Arguments(ParameterInfo[] parameters, List<string> args)
        {
            // Too many arguments, or fewer than the required parameters, rejects the overload. For
            // example, M(int a, float b = 1) accepts one or two arguments.
            if (args.Count > parameters.Length || args.Count < parameters.Count(p => !p.IsOptional)) return null;
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i >= args.Count)
                {
                    // An omitted optional parameter takes its declared default value.
                    values[i] = parameters[i].DefaultValue;
                    continue;
                }
                values[i] = Parse(args[i], parameters[i].ParameterType);
                // A null result means the argument could not be converted, which rejects this
                // overload and sends Call on to the next one.
                if (values[i] == null) return null;
            }
            return values;
        }

        static object Parse(string s, Type t)
        {
            var c = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t == typeof(int)) return int.TryParse(s, NumberStyles.Integer, c, out var i) ? i : null;
            if (t == typeof(float)) return float.TryParse(s, NumberStyles.Float, c, out var f) ? f : null;
            if (t == typeof(bool)) return bool.TryParse(s, out var b) ? b : null;
            if (t.IsEnum) return Enum.TryParse(t, s, out var e) ? e : null;
            // An object parameter tries int, then float, then bool, then the raw string: "3" gives
            // int 3, "3.5" gives float 3.5, "true" gives a bool and anything else stays a string.
            if (t == typeof(object)) return Parse(s, typeof(int)) ?? Parse(s, typeof(float)) ?? Parse(s, typeof(bool)) ?? s;
            // GameObject arguments are looked up by name among all scene objects, including
            // inactive ones. A name that is not found rejects the overload.
            if (typeof(GameObject) == t) return Host.SceneObjects().FirstOrDefault(o => o.name == s);
            // Any other parameter type is not supported, so the overload is rejected.
            return null;
        }

        /// <summary>Prints each active object, indented under its parent, with its position and what
        /// its texts, images, buttons, sliders and sprites hold; its scale, alphas, line points,
        /// particle shape, dragging and animator where they differ from the default.</summary>
        static void Show()
        {
            Host.Log("[scene " + Host.ActiveSceneName + "]");
            // Only root objects that are active themselves are printed, and each one recurses into
            // its children.
            foreach (var root in Host.SceneObjects().Where(o => o.transform.parent == null && o.activeSelf))
                Show(root, 0);
        }

        static void Show(GameObject go, int depth)
        {
            var line = new StringBuilder(new string(' ', depth * 2) + go.name);
            line.Append(" " + Point(go.transform.position));
            if (go.transform.localScale != Vector3.one) line.Append(" scale=" + Point(go.transform.localScale));
            foreach (var c in go.GetComponents<Component>())
            {
                // The else-if chain adds at most one description per component. The Button check
                // is separate so that its [on] or [off] state is always added.
                if (c is Text text) line.Append(" \"" + text.text + "\"" + Alpha(text.color.a));
                else if (c is Image image) line.Append(" image=" + (image.sprite == null ? "-" : image.sprite.name) + Alpha(image.color.a) + (image.enabled ? "" : " (hidden)"));
                else if (c is SpriteRenderer sr) line.Append(" sprite=" + (sr.sprite == null ? "-" : sr.sprite.name) + (sr.enabled ? "" : " (hidden)") + (sr.flipX ? " (flipped)" : ""));
                else if (c is Slider slider) line.Append(string.Format(CultureInfo.InvariantCulture, " slider={0:0.##}/{1:0.##}", slider.value, slider.maxValue));
                else if (c is CanvasGroup group) line.Append(Alpha(group.alpha));
                else if (c is LineRenderer lr && lr.positions.Any(q => q != Vector3.zero)) line.Append(" line=" + string.Join("-", lr.positions.Select(Point)));
                else if (c is ParticleSystem ps && ps.shapeScale != Vector3.one)
                    line.Append(string.Format(CultureInfo.InvariantCulture, " shape=({0:0.##}, {1:0.##}, {2:0.##})", ps.shapeScale.x, ps.shapeScale.y, ps.shapeScale.z));
                else if (c is Fungus.Draggable2D drag && !drag.DragEnabled) line.Append(" (drag off)");
                else if (c is Animator animator && (animator.runtimeAnimatorController != null || animator.parameters.Count > 0))
                    line.Append(" anim=" + (animator.runtimeAnimatorController == null ? "-" : animator.runtimeAnimatorController.name)
                        + (animator.parameters.Count == 0 ? "" : " (" + string.Join(", ", animator.parameters.Select(a => a.Value as string == "trigger" ? a.Key : a.Key + "=" + Host.Format(a.Value))) + ")"));
                if (c is Button button) line.Append(button.interactable ? " [on]" : " [off]");
            }
            Host.Log(line.ToString());
            for (int i = 0; i < go.transform.childCount; i++)
            {
                var child = go.transform.GetChild(i).gameObject;
                // An inactive child is skipped along with its whole subtree.
                if (child.activeSelf) Show(child, depth + 1);
            }
        }

        static string Point(Vector3 p)
        {
            // Values are shown with at most two decimals and z is dropped. For example, (1.234, 5,
            // 9) prints as (1.23, 5).
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", p.x, p.y);
        }

        static string Alpha(float a)
        {
            // Alpha appears only below 1, so fully opaque items print nothing extra.
            return a < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", a) : "";
        }
    }
}
