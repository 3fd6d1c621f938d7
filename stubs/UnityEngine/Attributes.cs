// Stand-in for Unity's engine (UnityEngine): the attributes the scripts carry; not the engine.
using System;

namespace UnityEngine
{
    /// <summary>Marks a method that other players may call over the network (Photon's PhotonView.RPC).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
