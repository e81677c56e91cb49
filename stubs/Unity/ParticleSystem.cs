// Stand-in for Unity's ParticleSystem: Play starts it (isPlaying); no particle is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
