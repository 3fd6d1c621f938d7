// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour, coroutine yields; not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken;   // Awake has run
        internal bool mLive;     // OnEnable has run and OnDisable not since (active and enabled)
        internal bool mStarted;  // Start has run

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject?.transform; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
    }

    /// <summary>A component that can be enabled and disabled (OnEnable / OnDisable).</summary>
    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                Engine.Activate(new List<Component> { this });
            }
        }
    }

    /// <summary>
    /// Base of the scripts. The engine finds Awake, OnEnable, Start, Update, OnGUI, OnDisable and
    /// OnDestroy by name, of any access.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; it then resumes in later frames
        /// (null: next frame; WaitForSeconds: once that much game time has passed; an IEnumerator:
        /// runs it to its end first; a Coroutine: waits for it). Stops when this behaviour is
        /// disabled, deactivated or destroyed.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    /// <summary>A running routine of a MonoBehaviour (what StartCoroutine returns).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal int mYieldFrame;     // frame of the last yield: resumes in a later frame
        internal float mResumeAt;     // WaitForSeconds: Time.time to reach
        internal Coroutine mWaitFor;  // yield of another Coroutine
        internal bool mDone;

        internal Coroutine() { }
    }
}
