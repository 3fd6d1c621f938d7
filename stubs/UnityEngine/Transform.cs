// Stand-in for Unity's engine (UnityEngine): Transform; not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Transform stores only local values: position and rotation are rebuilt up the parent chain on
    /// each read and turned back into local values on each write. Setting a parent that would put
    /// the transform under itself does nothing. When reparenting changes activeInHierarchy or scene
    /// membership, Engine.Activate runs over the moved subtree.
    /// </summary>
    public enum Space { World, Self }

    /// <summary>
    /// Place in the hierarchy. World position is parent.position + localPosition (the stand-in
    /// carries no rotation or scale down to positions); world rotation is parent.rotation *
    /// localRotation. Changing the parent keeps the world position and rotation, as in Unity.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        internal Vector3 mLocalPosition;
        internal Quaternion mLocalRotation = Quaternion.identity;
        internal Vector3 mLocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Transform p = IsNull(value) ? null : value;
                for (Transform a = p; a is not null; a = a.mParent)
                    if (ReferenceEquals(a, this)) return;   // not under itself
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                bool wasActive = mGameObject.activeInHierarchy, wasInScene = Engine.InScene(mGameObject);
                if (mParent is not null) mParent.mChildren.Remove(this);
                mParent = p;
                if (p is not null) p.mChildren.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                if (wasActive != mGameObject.activeInHierarchy || wasInScene != Engine.InScene(mGameObject))
                    Engine.Activate(Engine.Subtree(mGameObject));
            }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent is not null) t = t.mParent;
                return t;
            }
        }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

        public Vector3 position
        {
            get { return mParent is null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = mParent is null ? value : value - mParent.position; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = Quaternion.Normalized(value); }
        }

        public Quaternion rotation
        {
            get { return mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set
            {
                Quaternion q = Quaternion.Normalized(value);
                mLocalRotation = mParent is null ? q : Quaternion.Normalized(Quaternion.Inverse(mParent.rotation) * q);
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { mLocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

        /// <summary>Degrees about the world axes (Space.World) or the own axes (Space.Self).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion r = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.World) rotation = r * rotation;
            else localRotation = mLocalRotation * r;
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        /// <summary>A descendant by name or "a/b/c" path below this transform; inactive ones too.</summary>
        public Transform Find(string name) { return FindPath(this, name.Split('/'), 0); }

        public Transform FindChild(string name) { return Find(name); }

        static Transform FindPath(Transform t, string[] parts, int i)
        {
            while (i < parts.Length && parts[i].Length == 0) i++;
            if (i == parts.Length) return t;
            foreach (Transform child in t.mChildren)
            {
                if (child.mGameObject.mName != parts[i]) continue;
                Transform found = FindPath(child, parts, i + 1);
                if (found is not null) return found;
            }
            return null;
        }

        /// <summary>foreach (Transform child in transform): the direct children.</summary>
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
    }
}
