// Stand-in for the engine's audio: nothing is heard; an AudioSource reports playing until its clip's length passes.
using UnityEngine.Headless;

namespace UnityEngine
{

    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public float length { get { return m_Length; } }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour, IEngineTick
    {
        float m_Left;
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public float time { get; set; }

        public void Play() { m_Left = clip == null ? 0 : loop ? -1 : clip.length; time = 0; }
        public void Play(ulong delay) { Play(); }

        void IEngineTick.Tick(float dt)
        {
            if (m_Left > 0) { m_Left -= dt * pitch; time += dt; if (m_Left < 0) m_Left = 0; }
        }
    }
}
