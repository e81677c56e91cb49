// Stand-in for Unity's AudioSource: no sound is heard here; each Play or PlayOneShot is counted and its clip kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }
        // 재생한 횟수와 마지막으로 재생한 클립
        public int playCount { get; private set; }
        public AudioClip lastPlayedClip { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
            lastPlayedClip = clip;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            playCount++;
            lastPlayedClip = _clip;
        }
    }
}
