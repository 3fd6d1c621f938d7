using UnityEngine;

namespace Host
{
    /// <summary>
    /// Small helpers for scene builders. What a builder makes is a scene object with its components
    /// (no calls while building); inspector values are set on the returned components. A scene file
    /// imports these with `using static Host.Build;`, as its own Build() hides this class's name.
    /// </summary>
    public static class Build
    {
        /// <summary>A new object, under parent when one is given.</summary>
        public static GameObject Obj(string name, GameObject parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        /// <summary>A new object holding a UILabel with that text.</summary>
        public static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Add<UILabel>(Obj(name, parent));
            label.text = text;
            return label;
        }

        /// <summary>A new object holding a UISprite showing spriteName.</summary>
        public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
        {
            UISprite sprite = Add<UISprite>(Obj(name, parent));
            sprite.spriteName = spriteName;
            return sprite;
        }

        /// <summary>A new object holding a UIImageButton (add a child sprite where a script reads one).</summary>
        public static UIImageButton Button(string name, GameObject parent, string normalSprite = "")
        {
            UIImageButton button = Add<UIImageButton>(Obj(name, parent));
            button.normalSprite = normalSprite;
            return button;
        }

        /// <summary>A prefab root: outside the scene until Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            return Engine.CreatePrefab(name);
        }
    }
}
