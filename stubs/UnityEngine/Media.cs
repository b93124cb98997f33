// Stand-in for the Unity engine: audio, animation and particles keep their state only;
// no sound is played, no animation run and nothing drawn.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class AudioClip
    {
    }

    public class AudioSource : Component
    {
        public bool playOnAwake = true;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.GetValueOrDefault(name);
        }

        public void SetTrigger(string name)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}
