// Stand-in for the Unity engine: the attributes the game's scripts carry (no effect here, except
// SerializeField/HideInInspector, which the prefab loader and Instantiate read).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
