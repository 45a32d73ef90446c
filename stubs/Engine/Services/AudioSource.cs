// Stand-in for UnityEngine.AudioSource: no sound, playing state kept by the engine clock.
namespace UnityEngine
{
    /// <summary>
    /// Makes no sound: PlayOneShot only counts calls, and isPlaying ends once clip length passes on
    /// Time.time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        private bool playing;
        private float startTime;

        public int oneShotCount { get; private set; }

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                return loop || Time.time - startTime < clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShotCount++;
        }
    }
}
