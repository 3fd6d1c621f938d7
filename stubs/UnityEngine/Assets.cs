// Stand-in for Unity's engine (UnityEngine): assets and built-in components (Material, Texture2D, Renderer, Camera, ...); not the engine.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }

        /// <summary>A copy of source (same name and texture).</summary>
        public Material(Material source)
        {
            mName = source.mName;
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;

        protected Texture() { }

        public int width { get { return mWidth; } }
        public int height { get { return mHeight; } }
    }

    /// <summary>No pixels are kept: missing art is blank.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }

        /// <summary>A valid blank PNG of this size.</summary>
        public byte[] EncodeToPNG() { return Png.Blank(mWidth, mHeight); }
    }

    public class Mesh : Object
    {
        /// <summary>No vertices are kept: logged, as nothing else shows it.</summary>
        public void Clear() { Debug.Log("Mesh '" + name + "' cleared"); }
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    /// <summary>Nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Keeps which clip plays: Play(name) until Stop or another Play (clips do not end by themselves).</summary>
    public class Animation : Behaviour
    {
        string mPlaying;

        public bool Play(string animation)
        {
            mPlaying = animation;
            return true;
        }

        public void Stop() { mPlaying = null; }

        public bool IsPlaying(string name) { return mPlaying != null && mPlaying == name; }
    }

    public class Renderer : Component
    {
        Material mMaterial;
        bool mInstanced;

        public bool enabled { get; set; } = true;

        /// <summary>
        /// As in Unity, reading gives this renderer's own copy of the material, named
        /// "&lt;name&gt; (Instance)"; setting makes that material the renderer's (shared) material.
        /// </summary>
        public Material material
        {
            get
            {
                if (mMaterial is not null && !mInstanced)
                {
                    Material copy = new Material(mMaterial);
                    copy.mName = mMaterial.mName + " (Instance)";
                    mMaterial = copy;
                    mInstanced = true;
                }
                return mMaterial;
            }
            set
            {
                mMaterial = value;
                mInstanced = false;
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera (creation order) on an active scene object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.sComponents)
                    if (c is Camera cam && !cam.mDestroyed && cam.mEnabled && cam.mGameObject.activeInHierarchy && Engine.InScene(cam.mGameObject))
                        return cam;
                return null;
            }
        }

        /// <summary>Screen pixels per world unit of the stand-in's mapping.</summary>
        const float PixelsPerUnit = 100f;

        /// <summary>
        /// A plain linear mapping around the camera's position (no projection, rotation or field of
        /// view): the screen centre is the camera's x/y, each 100 pixels are one world unit, and z is
        /// the distance in front of the camera along +z:
        /// world = camera.position + ((sx - width/2) / 100, (sy - height/2) / 100, sz).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                               c.y + (position.y - Screen.height / 2f) / PixelsPerUnit,
                               c.z + position.z);
        }

        /// <summary>The inverse of ScreenToWorldPoint.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - c.x) * PixelsPerUnit,
                               Screen.height / 2f + (position.y - c.y) * PixelsPerUnit,
                               position.z - c.z);
        }
    }

    public class CharacterController : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }

    public class GUIText : Behaviour { }

    public class GUITexture : Behaviour { }
}
