// Stand-in for Unity's AudioClip: a named sound of a given length in seconds (no samples here).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float clipLength;

        public AudioClip()
        {
        }

        public AudioClip(string _name, float _length)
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
