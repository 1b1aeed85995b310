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
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class AnimationClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public float length { get { return m_Length; } set { m_Length = value; } }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { List<AnimationEvent> l = new List<AnimationEvent>(events) { evt }; events = l.ToArray(); }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
        public float floatParameter;
        public int intParameter;
        public string stringParameter;
        public Object objectReferenceParameter;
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
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 1f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0; } set { speed = value * length; } }
        internal override bool IsGone { get { return m_Removed; } }
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }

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
        public bool animatePhysics;
        public AnimationCullingType cullingType;
        public Bounds localBounds;

        AnimationState Find(string name) { return m_States.Find(s => s.name == name); }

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

        public int GetClipCount() { return m_States.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s == null ? null : s.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_States.Add(new AnimationState { m_Owner = this, name = newName, clip = clip, wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
        }

        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

        public void RemoveClip(string clipName)
        {
            AnimationState s = Find(clipName);
            if (s != null) { s.m_Removed = true; m_States.Remove(s); }
        }

        public void RemoveClip(AnimationClip clip) { foreach (AnimationState s in m_States.ToArray()) if (s.clip == clip) RemoveClip(s.name); }

        public bool isPlaying { get { return m_States.Exists(s => s.Playing); } }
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
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        public void Blend(string animation, float targetWeight, float fadeLength) { AnimationState s = State(animation); if (!s.enabled) { s.enabled = true; s.time = 0; } s.weight = targetWeight; }
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation); }
        public AnimationState CrossFadeQueued(string animation) { Play(animation); return State(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return State(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return State(animation); }
        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = Find(name); if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in m_States) s.time = 0; }
        public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0; }
        public void Sample() { }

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
        public AnimationClipPair[] clips
        {
            get { List<AnimationClipPair> l = new List<AnimationClipPair>(); foreach (var p in m_Overrides) l.Add(new AnimationClipPair { originalClip = new AnimationClip { name = p.Key }, overrideClip = p.Value }); return l.ToArray(); }
            set { foreach (AnimationClipPair p in value) if (p.originalClip != null) m_Overrides[p.originalClip.name] = p.overrideClip; }
        }
    }

    public sealed class AnimationClipPair { public AnimationClip originalClip; public AnimationClip overrideClip; }

    public struct AnimatorStateInfo
    {
        internal int m_Name, m_Tag;
        internal float m_Length, m_Time, m_Speed;
        internal bool m_Loop;
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Name || (name.Contains(".") && Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Name); }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
        public int fullPathHash { get { return m_Name; } }
        public int nameHash { get { return m_Name; } }
        public int shortNameHash { get { return m_Name; } }
        public int tagHash { get { return m_Tag; } }
        public float normalizedTime { get { return m_Length > 0 ? m_Time / m_Length : 1f; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return m_Loop; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class Animator : Behaviour, IEngineTick
    {
        class Layer { public string state; public float time; public string next; public float weight = 1f; }
        readonly Dictionary<int, Layer> m_Layers = new Dictionary<int, Layer>();
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        public bool isInitialized { get { return true; } }
        public bool hasRootMotion { get { return false; } }
        public int layerCount { get { return Math.Max(1, m_Layers.Count); } }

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
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash.ToString(), layer, normalizedTime); }
        public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }
        public void PlayInFixedTime(string stateName) { Play(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = L(layerIndex);
            float len = l.state == null ? 0 : ClipLength(l.state);
            return new AnimatorStateInfo { m_Name = l.state == null ? 0 : StringToHash(l.state), m_Length = len, m_Time = l.time, m_Speed = speed };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public float GetLayerWeight(int layerIndex) { return L(layerIndex).weight; }
        public void SetLayerWeight(int layerIndex, float weight) { L(layerIndex).weight = weight; }
        public int GetLayerIndex(string layerName) { return 0; }
        public string GetLayerName(int layerIndex) { return "Base Layer"; }

        T Get<T>(int id) { object v; return m_Params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Params[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Params[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Params[id] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
        public void SetTrigger(int id) { m_Params[id] = true; }
        public void ResetTrigger(string name) { m_Params.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Params.Remove(id); }
        public void Rebind() { m_Layers.Clear(); }
        public void Update(float deltaTime) { ((IEngineTick)this).Tick(deltaTime); }
        public void StopPlayback() { }

        void IEngineTick.Tick(float dt)
        {
            float step = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : dt) * speed;
            foreach (Layer l in m_Layers.Values) if (l.state != null) l.time += step;
        }
    }

    public class Avatar : Object { public bool isValid { get { return true; } } public bool isHuman { get { return false; } } }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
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
        public WrapMode preWrapMode, postWrapMode;
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        public static AnimationCurve Linear(float ts, float vs, float te, float ve) { return new AnimationCurve(new Keyframe(ts, vs), new Keyframe(te, ve)); }
        public static AnimationCurve EaseInOut(float ts, float vs, float te, float ve) { return Linear(ts, vs, te, ve); }
        public int AddKey(float time, float value) { List<Keyframe> l = new List<Keyframe>(keys) { new Keyframe(time, value) }; l.Sort((a, b) => a.time.CompareTo(b.time)); keys = l.ToArray(); return l.FindIndex(k => k.time == time); }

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
