// Stand-in for the engine's animation: the legacy Animation and the Animator keep play state only. A played clip
// reports playing until its length passes (a clip not given has a length of one second); no pose is computed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class AnimationClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public float length { get { return m_Length; } set { m_Length = value; } }
        public WrapMode wrapMode { get; set; }
    }


    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y) || (x is null ? y.IsGone : y is null && x.IsGone); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !(x == y); }
        public static implicit operator bool(TrackedReference exists) { return !(exists is null) && !exists.IsGone; }
        internal virtual bool IsGone { get { return false; } }
        public override bool Equals(object o) { return o is TrackedReference && this == (TrackedReference)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_Owner;
        internal bool m_Removed;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 1f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
        internal override bool IsGone { get { return m_Removed; } }

        internal bool Playing
        {
            get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (speed >= 0 ? time < length : time > 0)); }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IEngineTick
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationCullingType cullingType;

        AnimationState Find(string name) { return m_States.Find(s => s.name == name); }

        /// <summary>
        /// A name with no state gets a new state and clip here, so the indexer and Play never fail
        /// on an unknown name; Unity returns null from the indexer and false from Play.
        /// </summary>
        AnimationState State(string name)
        {
            AnimationState s = Find(name);
            if (s == null)
            {
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                s = new AnimationState { m_Owner = this, name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
                m_States.Add(s);
            }
            return s;
        }

        public AnimationState this[string name] { get { return State(name); } }


        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_States.Add(new AnimationState { m_Owner = this, name = newName, clip = clip, wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
        }

        /// <summary>
        /// The frame range is ignored and the whole clip is added, unlike Unity, which builds a
        /// clip from those frames.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

        public void RemoveClip(string clipName)
        {
            AnimationState s = Find(clipName);
            if (s != null) { s.m_Removed = true; m_States.Remove(s); }
        }

        public void RemoveClip(AnimationClip clip) { foreach (AnimationState s in m_States.ToArray()) if (s.clip == clip) RemoveClip(s.name); }

        public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.Playing; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation);
            foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.weight = 0; }
            s.enabled = true; s.weight = 1f; s.time = s.speed < 0 ? s.length : 0f;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        /// <summary>
        /// The fade length is ignored and the clip switches at once; Unity fades the weights over
        /// that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        /// <summary>
        /// The fade length is ignored and the weight is set at once, unlike Unity, which fades to
        /// it.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength) { AnimationState s = State(animation); if (!s.enabled) { s.enabled = true; s.time = 0; } s.weight = targetWeight; }
        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = Find(name); if (s != null) { s.enabled = false; s.time = 0; } }

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        bool m_AutoPlayed;

        void IEngineTick.Tick(float dt)
        {
            if (!m_AutoPlayed) { m_AutoPlayed = true; if (playAutomatically && clip != null) Play(clip.name); return; }
            foreach (AnimationState s in m_States.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && (s.speed >= 0 ? s.time >= s.length : s.time <= 0))
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public virtual AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The base controller's clips, each replaced by its override where one is set.</summary>
        public override AnimationClip[] animationClips
        {
            get
            {
                AnimationClip[] src = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];
                AnimationClip[] r = new AnimationClip[src.Length];
                for (int i = 0; i < src.Length; i++) { AnimationClip o = src[i] == null ? null : this[src[i].name]; r[i] = o ?? src[i]; }
                return r;
            }
            set { }
        }

        public AnimationClip this[string name] { get { AnimationClip c; return m_Overrides.TryGetValue(name, out c) ? c : null; } set { m_Overrides[name] = value; } }
        public AnimationClip this[AnimationClip clip] { get { return clip == null ? null : this[clip.name]; } set { if (clip != null) this[clip.name] = value; } }
    }


    public struct AnimatorStateInfo
    {
        internal int m_Name, m_Tag;
        internal float m_Length, m_Time, m_Speed;
        internal bool m_Loop;
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Name || (name.Contains(".") && Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Name); }
        public float normalizedTime { get { return m_Length > 0 ? m_Time / m_Length : 1f; } }
        public float length { get { return m_Length; } }
    }


    public class Animator : Behaviour, IEngineTick
    {
        class Layer { public string state; public float time; public string next; public float weight = 1f; }
        readonly Dictionary<int, Layer> m_Layers = new Dictionary<int, Layer>();
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;

        /// <summary>
        /// This hash gives other numbers than Unity's, so ids taken from the engine match no state
        /// or parameter here.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }

        Layer L(int layer) { Layer l; if (!m_Layers.TryGetValue(layer, out l)) m_Layers[layer] = l = new Layer(); return l; }

        float ClipLength(string state)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == state) return c.length;
            return 1f;
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Layer l = L(Math.Max(0, layer)); l.state = stateName; l.time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * ClipLength(stateName); l.next = null; }
        /// <summary>
        /// The hash becomes the state's name as digits, so no clip is found (length one second) and
        /// IsName on the real name fails; Unity resolves the hash to its state.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash.ToString(), layer, normalizedTime); }
        public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer, 0f); }
        /// <summary>
        /// The transition duration is ignored and the state starts at once, unlike Unity, which
        /// blends into it.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = L(layerIndex);
            float len = l.state == null ? 0 : ClipLength(l.state);
            return new AnimatorStateInfo { m_Name = l.state == null ? 0 : StringToHash(l.state), m_Length = len, m_Time = l.time, m_Speed = speed };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        T Get<T>(int id) { object v; return m_Params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        /// <summary>
        /// Parameters are only stored; no state machine reads them, so no transition ever follows,
        /// unlike Unity.
        /// </summary>
        public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Params[id] = value; }
        public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Params[id] = value; }
        /// <summary>
        /// Damping is ignored and the value is set at once.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
        public void SetTrigger(int id) { m_Params[id] = true; }

        void IEngineTick.Tick(float dt)
        {
            float step = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : dt) * speed;
            foreach (Layer l in m_Layers.Values) if (l.state != null) l.time += step;
        }
    }



    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>A curve through its keys (linear between them).</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>
        /// Tangents are ignored here; Unity evaluates between keys with them.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return Mathf.Lerp(a.value, b.value, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
