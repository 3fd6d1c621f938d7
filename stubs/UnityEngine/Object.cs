// Stand-in for Unity's engine (UnityEngine): Object (null-on-destroy, Destroy, Instantiate); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps. A destroyed Object compares equal to null and is false,
    /// as in Unity. Every Object made (asset, GameObject, component) is live until destroyed
    /// (Resources.FindObjectsOfTypeAll sees it).
    /// </summary>
    public class Object
    {
        internal string mName = "";
        internal bool mDestroyed;

        public Object()
        {
            if (!(this is GameObject) && !(this is Component)) Engine.sAssets.Add(this);
        }

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return this is Component c && c.mGameObject is not null ? c.mGameObject.mName : mName; }
            set { if (this is Component c && c.mGameObject is not null) c.mGameObject.mName = value; else mName = value; }
        }

        internal static bool IsNull(Object o) { return o is null || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && mDestroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>At the end of the current frame (OnDisable, OnDestroy; a GameObject with its children).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>At the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.QueueDestroy(obj, t);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        // ---- Instantiate: a deep copy of the hierarchy, references into it remapped to the copy ----

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mDestroyed = false;
            return copy;
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component oc ? oc.mGameObject : null);
            if (source is null)
            {
                Object asset = original.CloneRaw();
                asset.mName = original.mName + "(Clone)";
                Engine.sAssets.Add(asset);
                return asset;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = new List<GameObject>();
            GameObject root = CopyTree(source, null, map, sources);
            List<Component> copies = new List<Component>();
            foreach (GameObject src in sources)
            {
                GameObject dst = (GameObject)map[src];
                foreach (Component c in src.mComponents)
                {
                    if (c is Transform) continue;
                    // MemberwiseClone copies every field of the component, private and
                    // [NonSerialized] ones too, and runs no constructor; Unity's Instantiate
                    // copies only serialized fields, so other fields of its copy start from their
                    // initializers instead.
                    Component copy = (Component)c.CloneRaw();
                    copy.mGameObject = dst;
                    copy.mAwoken = copy.mLive = copy.mStarted = false;
                    map[c] = copy;
                    dst.mComponents.Add(copy);
                    Engine.sComponents.Add(copy);
                    copies.Add(copy);
                }
            }
            foreach (Component copy in copies)
            {
                foreach (FieldInfo f in CopiedFields(copy.GetType()))
                {
                    object value = f.GetValue(copy);
                    object remapped = CopyValue(value, map);
                    if (!ReferenceEquals(value, remapped)) f.SetValue(copy, remapped);
                }
            }

            root.mName = source.mName + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            Engine.Activate(Engine.Subtree(root));
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> sources)
        {
            GameObject go = new GameObject(src.mName);
            go.mActiveSelf = src.mActiveSelf;
            Transform t = go.transform, st = src.transform;
            t.mLocalPosition = st.mLocalPosition;
            t.mLocalRotation = st.mLocalRotation;
            t.mLocalScale = st.mLocalScale;
            if (parent is not null)
            {
                t.mParent = parent;
                parent.mChildren.Add(t);
            }
            map[src] = go;
            map[st] = t;
            sources.Add(src);
            foreach (Transform child in st.mChildren) CopyTree(child.mGameObject, t, map, sources);
            return go;
        }

        /// <summary>
        /// A field's value in the copy: an Object of the original hierarchy becomes its copy; arrays,
        /// lists and the project's [Serializable] classes are copied (as Unity's serializer does);
        /// anything else is shared.
        /// </summary>
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (type.IsValueType || typeof(Delegate).IsAssignableFrom(type)) return value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                if (!IsPlain(type.GetElementType()))
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && (type.Namespace == null || !type.Namespace.StartsWith("System")))
            {
                object copy = sMemberwiseClone.Invoke(value, null);
                map[value] = copy;
                foreach (FieldInfo f in CopiedFields(type))
                {
                    object v = f.GetValue(copy);
                    object r = CopyValue(v, map);
                    if (!ReferenceEquals(v, r)) f.SetValue(copy, r);
                }
                return copy;
            }
            // Any other reference, such as a Dictionary or an object of a class without
            // [Serializable], stays shared between original and copy here; Unity does not
            // serialize such fields, so its copy does not get the original's object.
            return value;
        }

        static readonly MethodInfo sMemberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal); }

        static readonly Dictionary<Type, FieldInfo[]> sCopiedFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Instance fields that may hold references, from the type up to the engine's own bases.</summary>
        static FieldInfo[] CopiedFields(Type type)
        {
            if (sCopiedFields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) list.Add(f);
            }
            fields = list.ToArray();
            sCopiedFields[type] = fields;
            return fields;
        }
    }
}
