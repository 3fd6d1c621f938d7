// Stand-in for Unity's engine (UnityEngine): the lifecycle, frames, coroutines, level loading and the host's control surface; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity API: what the host (and the tests) use to play Unity's part, and what the other
    /// stand-ins use to reach scripts. Scenes are registered builders; a frame is run on request.
    /// </summary>
    public static class Engine
    {
        /// <summary>Time.deltaTime of every frame.</summary>
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> sGameObjects = new List<GameObject>();   // creation order
        internal static readonly List<Component> sComponents = new List<Component>();      // creation order
        internal static readonly List<Object> sAssets = new List<Object>();                // every other live Object
        internal static bool sBuilding;   // a scene builder runs: nothing is called
        static bool sUnloading;           // the scene is torn down: nothing is activated

        static readonly List<KeyValuePair<string, Action>> sScenes = new List<KeyValuePair<string, Action>>();
        internal static int sLoadedLevel = -1;
        internal static string sLoadedLevelName = "";
        static string sPendingLoad;
        static readonly List<KeyValuePair<Object, float>> sPendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        const float TimeEpsilon = 1e-4f;

        // ---------------------------------------------------------------- host-facing

        /// <summary>Registration order is the build index (Application.LoadLevel(int), loadedLevel).</summary>
        public static void RegisterScene(string name, Action build)
        {
            int i = sScenes.FindIndex(s => s.Key == name);
            if (i >= 0) sScenes[i] = new KeyValuePair<string, Action>(name, build);
            else sScenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static bool HasScene(string name) { return sScenes.Exists(s => s.Key == name); }

        /// <summary>
        /// Destroys every scene object (OnDisable, OnDestroy) and the prefabs the last builder made,
        /// runs the builder (nothing is called meanwhile), then Awake and then OnEnable on every
        /// component of the active objects in creation order. Unknown name: logged, nothing changes.
        /// </summary>
        public static void LoadLevelNow(string name)
        {
            int index = sScenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded");
                return;
            }
            sPendingLoad = null;
            UnloadScene();
            sLoadedLevel = index;
            sLoadedLevelName = name;
            sBuilding = true;
            try { sScenes[index].Value(); }
            finally { sBuilding = false; }
            Activate(sComponents.Where(c => InScene(c.mGameObject)).ToList());
        }

        /// <summary>
        /// One frame: Time advances; input set by the host becomes current; Start for new
        /// behaviours; Update; coroutines resume; OnGUI; then due destroys and a requested level load.
        /// </summary>
        public static void RunFrame()
        {
            Time.sFrameCount++;
            Input.BeginFrame();
            GUI.BeginFrame();
            foreach (Component c in sComponents.ToArray())
            {
                if (c.mLive && !c.mStarted)
                {
                    c.mStarted = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in sComponents.ToArray())
                if (c.mLive && c.mStarted) Call(c, "Update");
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mDone || !co.mOwner.mLive || co.mYieldFrame >= Time.frameCount) continue;
                if (co.mWaitFor != null && !co.mWaitFor.mDone) continue;
                if (Time.time + TimeEpsilon < co.mResumeAt) continue;
                Step(co);
            }
            foreach (Component c in sComponents.ToArray())
                if (c.mLive) Call(c, "OnGUI");
            GUI.EndFrame();
            Input.EndFrame();

            List<KeyValuePair<Object, float>> due = sPendingDestroys.FindAll(p => p.Value <= Time.time + TimeEpsilon);
            sPendingDestroys.RemoveAll(p => p.Value <= Time.time + TimeEpsilon);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
            Sweep();

            if (sPendingLoad != null)
            {
                string level = sPendingLoad;
                sPendingLoad = null;
                LoadLevelNow(level);
            }
        }

        /// <summary>
        /// A prefab root: outside the scene (Find does not see it, it gets no calls) until
        /// Instantiate copies it. Every object parented below it belongs to the prefab. A prefab made
        /// by a scene builder goes with that scene; one made outside a builder stays until Reset.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.mIsPrefab = true;
            return go;
        }

        /// <summary>Live scene objects (not prefabs) in creation order, inactive ones included.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return sGameObjects.Where(InScene).ToArray(); }
        }

        /// <summary>
        /// "Restart the device": every object and prefab is dropped without calls; pending destroys,
        /// coroutines, level load and input are cleared; Time and frameCount go back to 0; PlayerPrefs
        /// are read again from their file under the persistentDataPath (read again too).
        /// Registered scenes stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in sGameObjects) go.mDestroyed = true;
            foreach (Component c in sComponents) { c.mDestroyed = true; c.mLive = false; }
            foreach (Object o in sAssets) o.mDestroyed = true;
            sGameObjects.Clear();
            sComponents.Clear();
            sAssets.Clear();
            sCoroutines.Clear();
            sPendingDestroys.Clear();
            sPendingLoad = null;
            sBuilding = sUnloading = false;
            sLoadedLevel = -1;
            sLoadedLevelName = "";
            Time.sFrameCount = 0;
            Input.Clear();
            GUI.Clear();
            Application.ResetPaths();
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// For the other stand-ins (Photon callbacks and the like): calls the method (any access,
        /// args.Length parameters that take the args) on every component of the active scene
        /// objects that has it, enabled or not.
        /// </summary>
        public static void SendToAll(string method, params object[] args)
        {
            if (args == null) args = new object[0];
            foreach (Component c in sComponents.ToArray())
            {
                if (c.mDestroyed || !c.mGameObject.activeInHierarchy || !InScene(c.mGameObject)) continue;
                foreach (Handler h in Handlers(c.GetType(), method))
                {
                    if (Fits(h.Parameters, args))
                    {
                        Invoke(c, h.Method, args);
                        break;
                    }
                }
            }
        }

        // ---------------------------------------------------------------- scene membership and lifecycle

        /// <summary>Live and not part of a prefab.</summary>
        internal static bool InScene(GameObject go)
        {
            if (go.mDestroyed) return false;
            for (Transform t = go.transform; t is not null; t = t.mParent)
                if (t.mGameObject.mIsPrefab) return false;
            return true;
        }

        /// <summary>The components of go and its descendants, depth first.</summary>
        internal static List<Component> Subtree(GameObject go)
        {
            List<Component> list = new List<Component>();
            AddSubtree(go, list);
            return list;
        }

        static void AddSubtree(GameObject go, List<Component> list)
        {
            list.AddRange(go.mComponents);
            foreach (Transform child in go.transform.mChildren) AddSubtree(child.mGameObject, list);
        }

        static bool ShouldBeAwake(Component c)
        {
            return !sBuilding && !sUnloading && !c.mDestroyed && c.mGameObject.activeInHierarchy && InScene(c.mGameObject);
        }

        static bool ShouldBeLive(Component c)
        {
            return c.mAwoken && ShouldBeAwake(c) && (!(c is Behaviour b) || b.mEnabled);
        }

        /// <summary>
        /// Brings the components' calls up to date with their state: Awake for those now on an active
        /// scene object for the first time, then OnEnable for those now active and enabled, OnDisable
        /// (and their coroutines stop) for those no longer.
        /// </summary>
        internal static void Activate(List<Component> components)
        {
            foreach (Component c in components)
            {
                if (!c.mAwoken && ShouldBeAwake(c))
                {
                    c.mAwoken = true;
                    Call(c, "Awake");
                }
            }
            foreach (Component c in components)
            {
                bool live = ShouldBeLive(c);
                if (live && !c.mLive)
                {
                    c.mLive = true;
                    Call(c, "OnEnable");
                }
                else if (!live && c.mLive)
                {
                    Disable(c);
                }
            }
        }

        static void Disable(Component c)
        {
            c.mLive = false;
            if (c is MonoBehaviour mb) StopCoroutines(mb);
            Call(c, "OnDisable");
        }

        internal static Component CreateComponent(Type type, GameObject go)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: '" + type.Name + "' is not a component type.");
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            Component c = ctor != null ? (Component)ctor.Invoke(null) : (Component)RuntimeHelpers.GetUninitializedObject(type);
            if (c is Behaviour b) b.mEnabled = true;
            c.mGameObject = go;
            go.mComponents.Add(c);
            sComponents.Add(c);
            return c;
        }

        static void UnloadScene()
        {
            List<Component> scene = sComponents.Where(c => InScene(c.mGameObject)).ToList();
            sUnloading = true;
            try
            {
                foreach (Component c in scene)
                    if (c.mLive) Disable(c);
                foreach (Component c in scene)
                    if (c.mAwoken && !c.mDestroyed) Call(c, "OnDestroy");
            }
            finally { sUnloading = false; }
            foreach (GameObject go in sGameObjects.ToArray())
            {
                GameObject root = go.transform.root.mGameObject;
                if (InScene(go) || (root.mIsPrefab && root.mSceneOwned)) Drop(go);
            }
            Sweep();
            sCoroutines.Clear();
            sPendingDestroys.Clear();
        }

        // ---------------------------------------------------------------- destroying

        internal static void QueueDestroy(Object obj, float seconds)
        {
            sPendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, seconds)));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            if (obj is GameObject go)
            {
                List<Component> all = Subtree(go);
                foreach (Component c in all)
                    if (c.mLive) Disable(c);
                foreach (Component c in all)
                    if (c.mAwoken && !c.mDestroyed) Call(c, "OnDestroy");
                if (go.mDestroyed) return;
                Transform parent = go.transform.mParent;
                if (parent is not null) parent.mChildren.Remove(go.transform);
                go.transform.mParent = null;
                Drop(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c.mLive) Disable(c);
                if (c.mAwoken) Call(c, "OnDestroy");
                c.mDestroyed = true;
                c.mGameObject.mComponents.Remove(c);
            }
            else
            {
                obj.mDestroyed = true;
                sAssets.Remove(obj);
            }
        }

        /// <summary>Marks go, its descendants and their components destroyed, without calls (Sweep removes them).</summary>
        static void Drop(GameObject go)
        {
            if (go.mDestroyed) return;
            go.mDestroyed = true;
            foreach (Component c in go.mComponents)
            {
                c.mDestroyed = true;
                c.mLive = false;
            }
            foreach (Transform child in go.transform.mChildren) Drop(child.mGameObject);
        }

        /// <summary>Forgets destroyed objects and their coroutines.</summary>
        static void Sweep()
        {
            sGameObjects.RemoveAll(go => go.mDestroyed);
            sComponents.RemoveAll(c => c.mDestroyed);
            foreach (Coroutine co in sCoroutines)
                if (co.mOwner.mDestroyed) co.mDone = true;
            sCoroutines.RemoveAll(co => co.mDone);
        }

        // ---------------------------------------------------------------- level loading

        internal static void RequestLoad(string name)
        {
            if (!HasScene(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded");
                return;
            }
            sPendingLoad = name;
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= sScenes.Count)
            {
                Debug.Log("Scene '" + index + "' couldn't be loaded");
                return;
            }
            sPendingLoad = sScenes[index].Key;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (owner.mDestroyed || !owner.mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.mOwner = owner;
            co.mStack.Push(routine);
            sCoroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { RemoveCoroutines(owner); }

        static void RemoveCoroutines(Component owner)
        {
            foreach (Coroutine co in sCoroutines)
                if (ReferenceEquals(co.mOwner, owner)) co.mDone = true;
            sCoroutines.RemoveAll(co => co.mDone);
        }

        /// <summary>Runs the routine up to its next yield (a nested IEnumerator first runs to its end).</summary>
        static void Step(Coroutine co)
        {
            while (!co.mDone)
            {
                IEnumerator top = co.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e, co.mOwner, "coroutine");
                    Finish(co);
                    return;
                }
                if (co.mDone) return;   // stopped from inside
                if (!more)
                {
                    co.mStack.Pop();
                    if (co.mStack.Count == 0) Finish(co);
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.mStack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other && other.mDone) continue;
                co.mYieldFrame = Time.frameCount;
                co.mWaitFor = yielded as Coroutine;
                co.mResumeAt = yielded is WaitForSeconds w ? Time.time + w.mSeconds : 0f;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.mDone = true;
            sCoroutines.Remove(co);
        }

        // ---------------------------------------------------------------- calling scripts by name

        internal struct Handler
        {
            public MethodInfo Method;
            public Type[] Parameters;
        }

        static readonly Dictionary<(Type, string), Handler[]> sHandlers = new Dictionary<(Type, string), Handler[]>();

        /// <summary>The instance methods of that name, of any access, of the type and its bases (most derived first).</summary>
        internal static Handler[] Handlers(Type type, string name)
        {
            if (sHandlers.TryGetValue((type, name), out Handler[] found)) return found;
            List<Handler> list = new List<Handler>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    list.Add(new Handler { Method = m, Parameters = m.GetParameters().Select(p => p.ParameterType).ToArray() });
                }
            }
            found = list.ToArray();
            sHandlers[(type, name)] = found;
            return found;
        }

        static bool Fits(Type[] parameters, object[] args)
        {
            if (parameters.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
            {
                Type p = parameters[i];
                if (args[i] == null ? p.IsValueType && Nullable.GetUnderlyingType(p) == null : !p.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        /// <summary>A lifecycle message (no parameters).</summary>
        static void Call(Component c, string method)
        {
            foreach (Handler h in Handlers(c.GetType(), method))
            {
                if (h.Parameters.Length == 0)
                {
                    Invoke(c, h.Method, null);
                    return;
                }
            }
        }

        /// <summary>
        /// SendMessage to one object: each component's method of that name, with the value when it
        /// takes one fitting parameter, else without one. Returns whether any component had it.
        /// </summary>
        internal static bool Deliver(GameObject go, string method, object value, bool hasValue)
        {
            if (go.mDestroyed || !go.activeInHierarchy || !InScene(go)) return false;
            bool received = false;
            object[] args = { value };
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c.mDestroyed) continue;
                MethodInfo without = null;
                bool done = false;
                foreach (Handler h in Handlers(c.GetType(), method))
                {
                    if (hasValue && Fits(h.Parameters, args))
                    {
                        Invoke(c, h.Method, new[] { value });
                        done = true;
                        break;
                    }
                    if (h.Parameters.Length == 0 && without == null) without = h.Method;
                }
                if (!done && without != null)
                {
                    Invoke(c, without, null);
                    done = true;
                }
                received |= done;
            }
            return received;
        }

        /// <summary>As in Unity, an exception in a script is logged and the game goes on.</summary>
        static void Invoke(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, target as Component, method.DeclaringType.Name + "." + method.Name); }
        }

        static void LogException(Exception e, Component where, string what)
        {
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            string obj = where is null ? "" : " on '" + where.name + "'";
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + what + obj + ") " + at);
        }
    }

    public static class Time
    {
        internal static int sFrameCount;

        /// <summary>Always Engine.FrameTime.</summary>
        public static float deltaTime { get { return Engine.FrameTime; } }

        /// <summary>frameCount * Engine.FrameTime.</summary>
        public static float time { get { return (float)(sFrameCount * (double)Engine.FrameTime); } }

        public static int frameCount { get { return sFrameCount; } }
    }

    /// <summary>Each message is one line on standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(prefix + text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '));
        }
    }
}
