// Stand-in for Unity's engine (UnityEngine attributes AddComponentMenu, DisallowMultipleComponent,
// HeaderAttribute, HideInInspector, RequireComponent, SerializeField): plain markers; AddComponent honours
// RequireComponent, and JsonUtility reads SerializeField.
using System;

namespace UnityEngine
{
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    public sealed class SerializeField : Attribute
    {
    }
}
