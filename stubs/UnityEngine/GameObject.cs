// Stand-in for Unity's engine (UnityEngine): GameObject; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>
    /// An object of the scene (or of a prefab: see Engine.CreatePrefab) holding a Transform and
    /// components in the order they were added.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsPrefab;      // a prefab root (Engine.CreatePrefab)
        internal bool mSceneOwned;    // made while a scene builder ran
        readonly Transform mTransform;

        public GameObject(string name)
        {
            mName = name;
            mSceneOwned = Engine.sBuilding;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Engine.sGameObjects.Add(this);
            Engine.sComponents.Add(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t is not null; t = t.mParent)
                    if (!t.mGameObject.mActiveSelf) return false;
                return true;
            }
        }

        /// <summary>Deactivating calls OnDisable below; activating calls Awake (first time) and OnEnable.</summary>
        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            Engine.Activate(Engine.Subtree(this));
        }

        /// <summary>Unity 4: sets the object and every descendant.</summary>
        public void SetActiveRecursively(bool state)
        {
            List<Component> all = Engine.Subtree(this);
            foreach (Component c in all)
                if (c is Transform) c.mGameObject.mActiveSelf = state;
            Engine.Activate(all);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Runs the type's parameterless constructor (any access) or, where it has none, makes it
        /// without a constructor call. While the game runs (not while a scene is built) the new
        /// component gets Awake and OnEnable at once when its object is active.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return mTransform;
            Component c = Engine.CreateComponent(componentType, this);
            Engine.Activate(new List<Component> { c });
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>On this object or a descendant, depth first; only active objects count (Unity 4).</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in mTransform.mChildren)
            {
                found = child.mGameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        /// <summary>
        /// Calls methodName (any access) on every component of this object that has it, with value
        /// when it takes one parameter of a fitting type, else without. Inactive objects and prefabs
        /// receive nothing. No receiver: an error is logged unless DontRequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.Deliver(this, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = Engine.Deliver(this, methodName, null, false);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>SendMessage to this object and every active descendant.</summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, null, false);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = Engine.Deliver(go, methodName, value, hasValue);
            foreach (Transform child in go.mTransform.mChildren.ToArray())
                received |= Broadcast(child.mGameObject, methodName, value, hasValue);
            return received;
        }

        /// <summary>
        /// The first active scene object (creation order) with that name, or, for "a/b/c", named c
        /// under b under a ("/a/b/c": a is a root). Prefabs and inactive objects are not found.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            bool rooted = name.StartsWith("/", StringComparison.Ordinal);
            foreach (GameObject go in Engine.sGameObjects)
            {
                if (go.mDestroyed || go.mName != parts[parts.Length - 1] || !go.activeInHierarchy || !Engine.InScene(go)) continue;
                Transform t = go.mTransform.mParent;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    if (t is null || t.mGameObject.mName != parts[i]) { match = false; break; }
                    t = t.mParent;
                }
                if (match && (!rooted || t is null)) return go;
            }
            return null;
        }
    }
}
