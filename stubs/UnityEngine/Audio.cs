// Stand-in for Unity's AudioSource and AudioClip (engine): nothing is heard; each played clip is
// printed as one line "sound <clip name> <volume>".
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            LogSound(clip, volume * volumeScale);
        }

        public void Play()
        {
            isPlaying = true;
            LogSound(clip, volume);
        }

        // Logged at the call; the delay is not kept.
        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop()
        {
            isPlaying = false;
        }

        private static void LogSound(AudioClip clip, float volume)
        {
            if (clip != null)
            {
                System.Console.WriteLine("sound " + clip.name + " "
                    + volume.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
