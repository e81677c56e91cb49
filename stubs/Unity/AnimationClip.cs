// Stand-in for Unity's AnimationClip: a named animation of a given length in seconds (no curves here).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private float clipLength;

        public AnimationClip()
        {
        }

        public AnimationClip(string _name, float _length)
        {
            name = _name;
            clipLength = _length;
        }

        public float length
        {
            get { return clipLength; }
        }
    }
}
