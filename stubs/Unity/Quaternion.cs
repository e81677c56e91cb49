// Stand-in for Unity's Quaternion: identity, Euler (degrees, z then x then y), products and rotating a vector.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion Euler(Vector3 _euler)
        {
            return Axis(0, 1, 0, _euler.y) * Axis(1, 0, 0, _euler.x) * Axis(0, 0, 1, _euler.z);
        }

        public static Quaternion Euler(float _x, float _y, float _z)
        {
            return Euler(new Vector3(_x, _y, _z));
        }

        private static Quaternion Axis(float _x, float _y, float _z, float _degree)
        {
            double half = _degree * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(_x * s, _y * s, _z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion _q)
        {
            return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
                _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Quaternion p = _q * new Quaternion(_v.x, _v.y, _v.z, 0) * Inverse(_q);
            return new Vector3(p.x, p.y, p.z);
        }
    }
}
