// Stand-in for Unity's UnityEngine.Object: names, Instantiate (a whole hierarchy cloned, references into it pointed at
// the clones), Destroy at the end of the frame, and a destroyed object that compares equal to null.
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = (object)_a == null || _a.destroyed;
            bool bNull = (object)_b == null || _b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public static implicit operator bool(Object _object)
        {
            return _object != null;
        }

        public override bool Equals(object _other)
        {
            return _other is Object && this == (Object)_other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Cloner.Clone(_original, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Cloner.Clone(_original, _parent);
        }

        public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object
        {
            // The _worldPositionStays argument is ignored, so the clone is parented as in the
            // two-argument overload, where Unity uses it to choose between world and local
            // placement.
            return (T)Cloner.Clone(_original, _parent);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            return Instantiate(_original, _position, _rotation, null);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            T clone = (T)Cloner.Clone(_original, _parent);
            Transform t = clone is GameObject ? ((GameObject)(Object)clone).transform : ((Component)(Object)clone).transform;
            t.position = _position;
            t.rotation = _rotation;
            return clone;
        }

        public static void Destroy(Object _object)
        {
            Destroy(_object, 0);
        }

        public static void Destroy(Object _object, float _time)
        {
            if (_object != null)
            {
                Host.ScheduleDestroy(_object, Time.time + _time);
            }
        }

        public static void DontDestroyOnLoad(Object _object)
        {
            GameObject go = _object is Component ? ((Component)_object).gameObject : _object as GameObject;
            if (go != null)
            {
                // This marks the top of the hierarchy, so a call on a child keeps its whole root;
                // Unity acts only on root objects and warns otherwise.
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }
    }
}
