// Stand-in for Unity's Color: an RGBA colour of floats 0..1.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f)
        {
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        // t는 0..1로 제한된다
        public static Color Lerp(Color _a, Color _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
        }
    }
}
