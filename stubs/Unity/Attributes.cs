// Stand-in for Unity's inspector attributes; RequireComponent makes AddComponent add the parts it names.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute()
        {
        }

        public TextAreaAttribute(int _minLines, int _maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type _requiredComponent)
        {
            m_Type0 = _requiredComponent;
        }

        public RequireComponent(Type _requiredComponent, Type _requiredComponent2)
        {
            m_Type0 = _requiredComponent;
            m_Type1 = _requiredComponent2;
        }
    }
}
