// Stand-in for the Unity engine's animation, sound and particles (UnityEngine), which no registry serves
// and which is not rebuilt: nothing is drawn or heard, the components keep the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        double stopTime = double.MinValue;

        public void Play()
        {
            stopTime = Engine.Now + duration;
        }

        public bool isStopped { get { return Engine.Now >= stopTime; } }
    }
}
