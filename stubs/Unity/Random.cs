// Stand-in for Unity's Random: Range with Unity's bounds (int: max excluded, float: max included), value, InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int _seed)
        {
            generator = new System.Random(_seed);
        }

        // [0, 1], 1 포함
        public static float value
        {
            get { return generator.Next(0, 0x1000001) / (float)0x1000000; }
        }

        // max는 포함되지 않는다 (min >= max 이면 min)
        public static int Range(int _min, int _max)
        {
            return _min < _max ? generator.Next(_min, _max) : _min;
        }

        // max도 나올 수 있다
        public static float Range(float _min, float _max)
        {
            return _min + (_max - _min) * value;
        }
    }
}
