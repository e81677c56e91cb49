// Stand-in for Unity's AudioSource: no sound is heard here; each Play is counted and the clip played is kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;

        // 재생한 횟수와 마지막으로 재생한 클립
        public int playCount { get; private set; }
        public AudioClip lastPlayedClip { get; private set; }

        public void Play()
        {
            playCount++;
            lastPlayedClip = clip;
        }
    }
}
