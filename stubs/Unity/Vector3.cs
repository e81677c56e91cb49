// Stand-in for Unity's Vector3.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public Vector3(float _x, float _y) : this(_x, _y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return _a + (_b - _a) * _t;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
        public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
        public static Vector3 operator *(float _d, Vector3 _a) { return _a * _d; }
        public static Vector3 operator /(Vector3 _a, float _d) { return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }
        public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

        public override bool Equals(object _other)
        {
            // Equals uses the approximate == test, so two vectors less than 1e-5 apart count as
            // equal; Unity's Equals compares components exactly.
            return _other is Vector3 && this == (Vector3)_other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }
}
