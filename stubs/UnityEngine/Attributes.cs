// Stand-in for the Unity engine: the attributes the game's scripts carry (no effect here, except
// SerializeField/HideInInspector, which the prefab loader and Instantiate read, and RequireComponent).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type a) { types = new[] { a }; }
        public RequireComponent(Type a, Type b) { types = new[] { a, b }; }
        public RequireComponent(Type a, Type b, Type c) { types = new[] { a, b, c }; }
    }
}
