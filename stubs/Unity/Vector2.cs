// Stand-in for Unity's Vector2 (implicitly a Vector3 and back).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return _a + (_b - _a) * _t;
        }

        public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
        public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
        public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
        public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
        public static Vector2 operator -(Vector2 _a) { return new Vector2(-_a.x, -_a.y); }
        public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
        public static Vector2 operator *(float _d, Vector2 _a) { return _a * _d; }
        public static Vector2 operator /(Vector2 _a, float _d) { return new Vector2(_a.x / _d, _a.y / _d); }
        public static bool operator ==(Vector2 _a, Vector2 _b) { return (_a - _b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }

        public override bool Equals(object _other)
        {
            // Equals uses the approximate == test, so two vectors less than 1e-5 apart count as
            // equal; Unity's Equals compares components exactly.
            return _other is Vector2 && this == (Vector2)_other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
