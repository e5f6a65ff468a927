// Stand-in for the Unity player itself: the object registry, the frame loop, messages by name,
// coroutines, Instantiate/Destroy, trigger contacts, the input state and the scene registry.
// The host program registers its scenes, loads one and drives frames and input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public static class Host
    {
        /// <summary>
        /// Each frame advances time by this fixed step and runs FixedUpdate exactly once, before
        /// Update, whereas Unity runs FixedUpdate zero or more times a frame on its own fixed
        /// timestep, apart from the frame time.
        /// </summary>
        public const float frameTime = 0.02f;
        internal static double time;
        static int frameCount;

        /// <summary>Runs once a frame, after coroutines: the tween libraries and the Animator's events step here.</summary>
        public static event Action TweenStep;
        /// <summary>Runs when everything is reset (between tests): libraries clear their static state.</summary>
        public static event Action Reset;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> inputs = new List<Action>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static bool building;

        // ---- output ----

        static string lastLine;
        static int lastCount;

        /// <summary>Writes a line to standard output; a run of identical lines is written once with a count.</summary>
        public static void Log(string line)
        {
            if (line == lastLine)
            {
                lastCount++;
                return;
            }
            FlushLog();
            lastLine = line;
            lastCount = 1;
        }

        public static void FlushLog()
        {
            if (lastLine != null) Console.Out.WriteLine(lastCount > 1 ? lastLine + " (x" + lastCount + ")" : lastLine);
            lastLine = null;
            lastCount = 0;
        }

        public static string Format(object message)
        {
            if (message == null) return "Null";
            return message is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : message.ToString();
        }

        /// <summary>PlayerPrefs, sorted by key.</summary>
        public static List<KeyValuePair<string, object>> Prefs()
        {
            return PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
        }

        // ---- scenes ----

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string activeScene;
        static string requestedScene;

        /// <summary>Adds a scene the scripts can load by name or by index.</summary>
        public static void RegisterScene(string name, int index, Action build)
        {
            while (scenes.Count <= index) scenes.Add((null, null));
            scenes[index] = (name, build);
        }

        internal static string SceneName(int index)
        {
            return index < scenes.Count && scenes[index].name != null ? scenes[index].name : throw new ArgumentException("No scene at index " + index);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        internal static void RequestScene(string name)
        {
            if (SceneIndex(name) < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            requestedScene = name;
        }

        public static string ActiveSceneName { get { return activeScene; } }

        /// <summary>Destroys every object that is not kept, builds the scene, wakes its objects and
        /// tells the kept objects that a level was loaded.</summary>
        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            var old = objects.Where(o => o.tr.parent == null && !o.kept).ToList();
            foreach (var go in old) Disable(go);
            foreach (var go in old) DestroyNow(go);
            var kept = objects.ToList();
            activeScene = name;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var go in objects.Except(kept).Where(o => o.tr.parent == null).ToList()) Activate(go);
            foreach (var c in components.OfType<MonoBehaviour>().Where(c => kept.Contains(c.go)).ToList())
                if (Live(c)) Call(c, "OnLevelWasLoaded", index);
        }

        // ---- the registry ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Scene objects (kept ones included) in creation order, prefabs left out.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.destroyed).ToList();
        }

        /// <summary>Turns an object and its children into a prefab: an asset outside the scene that
        /// gets no messages and is only used through Instantiate.</summary>
        public static void Prefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (var c in go.components) components.Remove(c);
            foreach (var child in go.tr.children) Prefab(child.go);
        }

        /// <summary>The active, enabled components of type T in the scene.</summary>
        public static List<T> FindAll<T>() where T : Component
        {
            return components.OfType<T>().Where(c => Live(c) && (!(c is Behaviour b) || b.enabled)).ToList();
        }

        static bool Live(Component c)
        {
            return !c.destroyed && c.go != null && !c.go.asset && c.go.activeInHierarchy;
        }

        internal static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static Type FindType(string fullName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(fullName);
                if (t != null) return t;
            }
            throw new TypeLoadException("No class " + fullName);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (!go.asset) components.Add(c);
        }

        internal static void AwakeIfLive(GameObject go, Component c)
        {
            if (!building && !go.asset && go.activeInHierarchy && c is MonoBehaviour mb) Wake(mb);
        }

        internal static void AwakeAsset(Object asset)
        {
            Call(asset, "Awake");
            Call(asset, "OnEnable");
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake (once) and OnEnable for every script of an object that is now active, and
        /// of its active children; their Animators start their first clip.</summary>
        static void Activate(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed && go.activeInHierarchy) Wake(c);
            foreach (var a in go.components.OfType<Animator>()) a.Play("");
            foreach (var child in go.tr.children.ToList()) Activate(child.go);
        }

        /// <summary>OnDisable for every awake, enabled script of an object and its active children;
        /// their coroutines stop.</summary>
        static void Disable(GameObject go, bool root = false)
        {
            if (!go.self && !root) return;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
            {
                StopCoroutines(c);
                if (c.awoken && c.enabled && !c.destroyed) Call(c, "OnDisable");
            }
            foreach (var child in go.tr.children.ToList()) Disable(child.go);
        }

        internal static void ActiveChanged(GameObject go, bool now)
        {
            if (building || go.asset) return;
            if (now) Activate(go);
            else Disable(go, true);
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Create(so.GetType());
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                AwakeAsset(copy);
                return copy;
            }
            var source = original as GameObject ?? ((Component)original).go;
            var pairs = new List<(Component, Component)>();
            var root = CopyTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (parent == null)
            {
                root.tr.localPosition = source.tr.position;
                root.tr.localRotation = source.tr.rotation;
            }
            else
            {
                root.tr.parentTr = parent;
                parent.children.Add(root.tr);
                if (parent.go.asset) Prefab(root);
                if (worldPositionStays)
                {
                    root.tr.position = source.tr.position;
                    root.tr.rotation = source.tr.rotation;
                }
            }
            if (root.activeInHierarchy) ActiveChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.self = source.self;
            map[source] = copy;
            foreach (var c in source.components)
            {
                if (c.destroyed) continue;
                var target = c is Transform ? copy.tr : (Component)Create(c.GetType());
                if (!(c is Transform)) Attach(copy, target);
                map[c] = target;
                pairs.Add((c, target));
            }
            foreach (var child in source.tr.children)
            {
                var childCopy = CopyTree(child.go, map, pairs);
                childCopy.tr.parentTr = copy.tr;
                copy.tr.children.Add(childCopy.tr);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: for the scripts their public and [SerializeField]
        /// fields; for the engine's own classes every field not marked [NonSerialized]. References
        /// into the copied hierarchy point at the copies.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == typeof(Host).Assembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate) return v;
            var t = v.GetType();
            if (v is Object || t.IsValueType) return map.TryGetValue(v, out var m) ? m : v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IDictionary d)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) copy[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
                return copy;
            }
            if (v is IList l)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in l) copy.Add(CloneValue(e, map));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Host).Assembly)
            {
                var copy = Create(t);
                map[v] = copy;
                for (var ft = t; ft != null && ft != typeof(object); ft = ft.BaseType)
                    foreach (var f in ft.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        /// <summary>
        /// No OnDestroy message is sent on any path of this Destroy, nor when a scene load removes
        /// objects, while Unity calls OnDestroy on the scripts it destroys.
        /// </summary>
        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null) return;
            if (!immediate)
            {
                if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.asset) Disable(go);
                DestroyNow(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.awoken && mb.enabled && Live(mb)) Call(mb, "OnDisable");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
                components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyNow(GameObject go)
        {
            foreach (var child in go.tr.children.ToList()) DestroyNow(child.go);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            go.tr.parentTr?.children.Remove(go.tr);
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a method by name whatever its access, the most derived declaration first,
        /// taking the given arguments or none.</summary>
        static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name, argCount), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return messages[(type, name, argCount)] = found;
        }

        /// <summary>Calls a message on a script; an exception is printed and the loop goes on. A Start
        /// that returns an IEnumerator runs as a coroutine.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var m = FindMessage(target.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
                if (name == "Start" && result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Exception(e.InnerException, target.GetType().Name + "." + name);
                return null;
            }
        }

        public static void Exception(Exception e, string where)
        {
            var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Log("[exception] " + e.GetType().Name + ": " + e.Message + " in " + where + (frame != null ? " " + frame : ""));
        }

        /// <summary>Calls a message on every script of an object, as Unity's SendMessage.</summary>
        public static void SendMessage(GameObject go, string method, params object[] args)
        {
            // An object with no script that has the method gets nothing and nothing is printed
            // here, while Unity's SendMessage, which requires a receiver by default, logs an
            // error.
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed) Call(c, method, args);
        }

        static void Broadcast(string message)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (c.started && c.enabled && Live(c)) Call(c, message);
        }

        static void RunStarts()
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (c.awoken && !c.started && c.enabled && Live(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Exception(e, co.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.waitFor = co.routine.Current;
            co.frame = frameCount;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                bool ready;
                // Any other yielded value, a nested IEnumerator, WaitUntil or WaitForFixedUpdate
                // included, resumes on the next frame here, while Unity runs a yielded IEnumerator
                // as a nested coroutine and waits on the others' own conditions.
                if (co.waitFor is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (co.waitFor is WaitForSeconds) ready = time >= co.resumeAt - 1e-6;
                else if (co.waitFor is Coroutine other) ready = other.done;
                else ready = co.frame < frameCount;
                if (ready) Step(co);
            }
        }

        // ---- physics ----

        static void Triggers()
        {
            var colliders = FindAll<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Every overlapping pair of active colliders gets trigger messages here, while Unity
            // sends trigger messages only when one collider of the pair is a trigger and a
            // Rigidbody2D takes part, and sends collision messages otherwise.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            var before = contacts;
            contacts = now;
            foreach (var (a, b) in now)
            {
                var message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (Live(a) && Live(b)) SendMessage(a.go, message, b);
                if (Live(a) && Live(b)) SendMessage(b.go, message, a);
            }
            foreach (var (a, b) in before)
                if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed)
                {
                    SendMessage(a.go, "OnTriggerExit2D", b);
                    SendMessage(b.go, "OnTriggerExit2D", a);
                }
        }

        /// <summary>Active 2D colliders under a point, the topmost (smallest z, then the newest) first.</summary>
        internal static IEnumerable<Collider2D> FindColliders2D(Vector3 p)
        {
            return Topmost(FindAll<Collider2D>().Where(c => c.Contains(p)));
        }

        internal static IEnumerable<Collider> FindColliders3D(Vector3 p)
        {
            // Only BoxColliders are found here, tested through their transform and size, while
            // Unity can hit 3D colliders of any shape.
            return Topmost(components.OfType<BoxCollider>().Where(c => c.enabled && Live(c) && Physics.Contains(c.transform, c.size, p)));
        }

        static IEnumerable<T> Topmost<T>(IEnumerable<T> found) where T : Component
        {
            return found.Select((c, i) => (c, i)).OrderBy(x => x.c.transform.position.z).ThenByDescending(x => x.i).Select(x => x.c).ToList();
        }

        static void MouseUp()
        {
            var world = WorldPoint(mousePosition);
            Component hit = FindColliders2D(world).FirstOrDefault();
            if (hit == null) hit = FindColliders3D(world).FirstOrDefault();
            if (hit != null) SendMessage(hit.go, "OnMouseUp");
        }

        static void Visibility()
        {
            var cam = Camera.main;
            if (cam == null) return;
            foreach (var r in components.OfType<Renderer>().Where(r => r.enabled && Live(r)).ToList())
            {
                // Visibility here is the renderer's position under the main camera alone, and only
                // OnBecameInvisible is sent, while Unity tests against every camera and also sends
                // OnBecameVisible.
                bool visible = cam.Sees(r.transform.position);
                if (r.wasVisible && !visible) SendMessage(r.go, "OnBecameInvisible");
                r.wasVisible = visible;
            }
        }

        // ---- input ----

        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> released = new HashSet<string>();
        internal static bool mouseHeld, mouseReleased;
        internal static Vector3 mousePosition;
        internal static Touch? touch;

        /// <summary>Screen point of a world point through the main camera (the same point without one).</summary>
        static Vector3 ScreenPoint(Vector3 world)
        {
            var cam = Camera.main;
            return cam == null ? world : cam.WorldToScreenPoint(world);
        }

        static Vector3 WorldPoint(Vector3 screen)
        {
            var cam = Camera.main;
            return cam == null ? screen : cam.ScreenToWorldPoint(screen);
        }

        /// <summary>Runs an action in the input phase of the next frame (a click, an inspector-wired call).</summary>
        public static void Enqueue(Action action)
        {
            inputs.Add(action);
        }

        public static void PressKey(string key)
        {
            held.Add(key);
        }

        public static void ReleaseKey(string key)
        {
            if (held.Remove(key)) released.Add(key);
        }

        public static void MouseDown(Vector3 world)
        {
            mouseHeld = true;
            mousePosition = ScreenPoint(world);
        }

        public static void MouseRelease()
        {
            if (!mouseHeld) return;
            mouseHeld = false;
            mouseReleased = true;
        }

        public static void TouchAt(Vector3 world)
        {
            var p = (Vector2)ScreenPoint(world);
            var phase = !touch.HasValue || touch.Value.phase == TouchPhase.Ended ? TouchPhase.Began
                : touch.Value.position.x == p.x && touch.Value.position.y == p.y ? TouchPhase.Stationary : TouchPhase.Moved;
            touch = new Touch { position = p, phase = phase };
        }

        public static void Untouch()
        {
            if (touch.HasValue) touch = new Touch { position = touch.Value.position, phase = TouchPhase.Ended };
        }

        // ---- the frame ----

        /// <summary>One frame: new scripts' Start, input, FixedUpdate, trigger contacts, Update,
        /// coroutines, tweens, OnMouseUp, OnBecameInvisible, end-of-frame coroutines and destroys,
        /// then a requested scene.</summary>
        public static void Frame()
        {
            time += frameTime;
            frameCount++;
            RunStarts();
            var actions = inputs.ToList();
            inputs.Clear();
            foreach (var a in actions)
            {
                try { a(); }
                catch (Exception e) { Exception(e, "input"); }
            }
            RunStarts();
            Broadcast("FixedUpdate");
            Triggers();
            RunStarts();
            // LateUpdate is never broadcast in this frame, while Unity calls it on each enabled
            // script after Update and the coroutines that follow it.
            Broadcast("Update");
            StepCoroutines(false);
            TweenStep?.Invoke();
            // OnMouseUp is the only mouse message, sent after Update to the collider under the
            // point where the button went down, while Unity also sends OnMouseDown, OnMouseEnter
            // and the other mouse messages, all before Update.
            if (mouseReleased) MouseUp();
            Visibility();
            StepCoroutines(true);
            var destroys = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in destroys) Destroy(o, true);
            released.Clear();
            mouseReleased = false;
            if (touch.HasValue)
                touch = touch.Value.phase == TouchPhase.Ended ? (Touch?)null : new Touch { position = touch.Value.position, phase = TouchPhase.Stationary };
            if (requestedScene != null)
            {
                var name = requestedScene;
                requestedScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for the given time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Forgets every object, scene state, input, PlayerPrefs and loaded asset.</summary>
        public static void ResetAll()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            components.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            inputs.Clear();
            contacts.Clear();
            held.Clear();
            released.Clear();
            mouseHeld = mouseReleased = false;
            touch = null;
            requestedScene = null;
            activeScene = null;
            time = 0;
            PlayerPrefs.values.Clear();
            Resources.Clear();
            Reset?.Invoke();
            FlushLog();
        }
    }
}
