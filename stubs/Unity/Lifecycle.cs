// Part of the Unity stand-in: finds a script's message methods (Awake, Start, Update ...) by name on the most derived
// type, as Unity does, and calls them; an exception is kept in Host.Errors and the game goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type _type, string _name)
        {
            string key = _type.FullName + ":" + _name;
            MethodInfo found;
            if (!cache.TryGetValue(key, out found))
            {
                for (Type t = _type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(Flags))
                    {
                        if (method.Name == _name && method.GetParameters().Length == 0)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                cache[key] = found;
            }
            return found;
        }

        internal static bool Has(Component _component, string _name)
        {
            return _component is MonoBehaviour && Find(_component.GetType(), _name) != null;
        }

        internal static object Call(Component _component, string _name)
        {
            MethodInfo method = _component is MonoBehaviour ? Find(_component.GetType(), _name) : null;
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(_component, null);
            }
            catch (TargetInvocationException e)
            {
                Host.Errors.Add(e.InnerException);
                return null;
            }
        }
    }
}
