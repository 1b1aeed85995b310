// Stand-in for the engine's particles (the 5.x ParticleSystem members): play state and settings only, nothing emitted.
using UnityEngine.Headless;

namespace UnityEngine
{

    public class ParticleSystem : Component, IEngineTick
    {
        bool m_Playing, m_Paused, m_Awoke;
        public float startSize = 1f;
        public float startLifetime = 5f;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public bool playOnAwake = true;
        public bool loop = true;
        public float duration = 5f;
        public float playbackSpeed = 1f;
        public float time { get; set; }
        public bool isPlaying { get { Awoke(); return m_Playing && !m_Paused; } }


        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem s) { m_System = s; }
        }

        void Awoke() { if (!m_Awoke) { m_Awoke = true; if (playOnAwake && gameObject.activeInHierarchy) m_Playing = true; } }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Awoke = true; p.m_Playing = true; p.m_Paused = false; p.time = 0; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Awoke = true; p.m_Playing = false; p.m_Paused = false; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Paused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        /// <summary>
        /// Only time moves; the system is not paused afterwards, unlike Unity, which pauses it
        /// after simulating.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Awoke = true; p.time = restart ? t : p.time + t; } }
        public bool IsAlive() { return IsAlive(true); }
        /// <summary>
        /// With no particles this is just isPlaying, so it turns false right on Stop; in Unity it
        /// stays true until emitted particles die.
        /// </summary>
        public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.isPlaying) return true; return false; }

        void IEngineTick.Tick(float dt)
        {
            Awoke();
            if (!m_Playing || m_Paused) return;
            time += dt * playbackSpeed;
            if (!loop && time >= duration + startLifetime) m_Playing = false;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh;
    }
}
