// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Lerp(float _a, float _b, float _t)
        {
            return _a + (_b - _a) * Clamp01(_t);
        }

        public static float Clamp01(float _value)
        {
            return Clamp(_value, 0, 1);
        }

        public static float Clamp(float _value, float _min, float _max)
        {
            return _value < _min ? _min : _value > _max ? _max : _value;
        }

        public static float Pow(float _f, float _p)
        {
            return (float)Math.Pow(_f, _p);
        }

        public static float Round(float _f)
        {
            return (float)Math.Round(_f, MidpointRounding.ToEven);
        }

        public static float Abs(float _f)
        {
            return Math.Abs(_f);
        }

        public static float Sin(float _f)
        {
            return (float)Math.Sin(_f);
        }
    }
}
