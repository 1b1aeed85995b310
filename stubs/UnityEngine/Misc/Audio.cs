// Stand-in for the engine's audio: nothing is heard; an AudioSource reports playing until its clip's length passes.
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public float length { get { return m_Length; } }
        public int samples { get { return (int)(m_Length * frequency); } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
        public bool LoadAudioData() { return true; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, m_Length = (float)lengthSamples / frequency }; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour, IEngineTick
    {
        float m_Left;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float dopplerLevel = 1f;
        public int priority = 128;
        public bool ignoreListenerPause;
        public bool ignoreListenerVolume;
        public AudioRolloffMode rolloffMode;
        public float time { get; set; }
        public bool isPlaying { get { return m_Left > 0 || (loop && m_Left < 0); } }

        public void Play() { m_Left = clip == null ? 0 : loop ? -1 : clip.length; time = 0; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Left = 0; }
        public void Pause() { }
        public void UnPause() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        void IEngineTick.Tick(float dt)
        {
            if (m_Left > 0) { m_Left -= dt * pitch; time += dt; if (m_Left < 0) m_Left = 0; }
        }
    }
}
