// Part of the engine stand-in: the live object list, the message order of a frame, coroutines, Invoke and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
    internal interface IEngineTick { void Tick(float deltaTime); }

    internal static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> s_Deferred = new List<Component>();
        internal static readonly List<Func<bool>> s_Pending = new List<Func<bool>>(); // unfinished I/O (web requests): true once done
        internal static bool CreatingAsset;
        internal static bool s_Deferring;
        internal static bool s_InFrame, s_InEndOfFrame;
        static float s_FixedAccum;

        class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float repeat; }

        internal static void Register(GameObject go) { if (!go.m_IsAsset) s_Objects.Add(go); }

        internal static bool IsLive(GameObject go) { return !go.m_Destroyed && !go.transform.root.m_GameObject.m_IsAsset; }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in LiveObjects()) if (go.activeInHierarchy) yield return go;
                yield break;
            }
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindByPath(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = (object)t != null && t.m_GameObject.name == parts[i];
                }
                if (ok && (!rooted || (object)t.m_Parent == null)) return go;
            }
            return null;
        }

        // Components and their first messages.
        static readonly Dictionary<Type, Type> s_Concrete = new Dictionary<Type, Type>
        {
            { typeof(Renderer), typeof(MeshRenderer) }, { typeof(Collider), typeof(BoxCollider) },
            { typeof(UI.Graphic), typeof(UI.Image) }, { typeof(UI.MaskableGraphic), typeof(UI.Image) },
            { typeof(UI.Selectable), typeof(UI.Button) }, { typeof(Texture), typeof(Texture2D) },
        };

        internal static Type Concrete(Type type)
        {
            Type c;
            if (s_Concrete.TryGetValue(type, out c)) return c;
            return type.IsAbstract || type.IsInterface ? null : type;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: can't add " + type + " to " + go.name);
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform)) return ToRect(go);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && (object)go.FindComponent(t) == null && Concrete(t) != null) AddComponent(go, Concrete(t));
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_Placeholder) Cloner.FillPlaceholder(c, go.m_PlaceholderDepth);
            if (IsLive(go) && go.activeInHierarchy) Awaken(c);
            return c;
        }

        internal static Component AddPlaceholderComponent(GameObject go, Type type)
        {
            Type t = Concrete(type);
            if (t == null || !typeof(Component).IsAssignableFrom(t)) return null;
            return AddComponent(go, t);
        }

        static RectTransform ToRect(GameObject go)
        {
            RectTransform r = go.m_Transform as RectTransform;
            if ((object)r != null) return r;
            Transform old = go.m_Transform;
            r = new RectTransform();
            r.m_GameObject = go;
            r.m_LocalPosition = old.m_LocalPosition; r.m_LocalRotation = old.m_LocalRotation; r.m_LocalScale = old.m_LocalScale;
            r.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = r;
            r.m_Children.AddRange(old.m_Children);
            foreach (Transform c in r.m_Children) c.m_Parent = r;
            go.m_Components[go.m_Components.IndexOf(old)] = r;
            go.m_Transform = r;
            old.m_Destroyed = true;
            return r;
        }

        internal static void Awaken(Component c)
        {
            if (s_Deferring) { s_Deferred.Add(c); return; }
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour) Messages.Call(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if ((object)b != null && b.m_Enabled && !b.m_EnableSent && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_EnableSent = true;
                if (b is MonoBehaviour) Messages.Call(b, "OnEnable");
            }
        }

        internal static void FlushDeferred()
        {
            List<Component> list = new List<Component>(s_Deferred);
            s_Deferred.Clear();
            foreach (Component c in list) Awaken(c);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || !IsLive(go)) return;
            Walk(go, go, now);
        }

        static void Walk(GameObject root, GameObject g, bool becameActive)
        {
            if (g != root && !g.m_ActiveSelf) return;
            foreach (Component c in g.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (becameActive) Awaken(c);
                else Disable(c);
            }
            foreach (Transform child in g.m_Transform.m_Children.ToArray()) Walk(root, child.m_GameObject, becameActive);
        }

        static void Disable(Component c)
        {
            Behaviour b = c as Behaviour;
            if ((object)b != null && b.m_EnableSent)
            {
                b.m_EnableSent = false;
                if (b is MonoBehaviour) Messages.Call(b, "OnDisable");
            }
            if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if ((object)b.m_GameObject == null || !IsLive(b.m_GameObject) || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled) Awaken(b);
            else if (b.m_EnableSent)
            {
                b.m_EnableSent = false;
                if (b is MonoBehaviour) Messages.Call(b, "OnDisable");
            }
        }

        // Destruction.
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if ((object)go != null) { DestroyTree(go); return; }
            Component c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                bool live = IsLive(c.m_GameObject);
                if (live) Disable(c);
                if (live && c.m_Awoken && c is MonoBehaviour) Messages.Call(c, "OnDestroy");
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
                ForgetBehaviour(c);
                return;
            }
            if (obj is ScriptableObject) { Messages.Call(obj, "OnDisable"); Messages.Call(obj, "OnDestroy"); }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            bool live = IsLive(go);
            if (live && go.activeInHierarchy) Walk(go, go, false);
            Transform t = go.m_Transform;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = null;
            Kill(go, live);
        }

        static void Kill(GameObject go, bool live)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (live && c.m_Awoken && !c.m_Destroyed && c is MonoBehaviour) Messages.Call(c, "OnDestroy");
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Kill(child.m_GameObject, live);
            foreach (Component c in go.m_Components) { c.m_Destroyed = true; ForgetBehaviour(c); }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void ForgetBehaviour(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null) return;
            StopCoroutines(mb, x => true);
            s_Invokes.RemoveAll(e => e.target == (object)mb);
        }

        // Coroutines.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if ((object)owner.m_GameObject != null && IsLive(owner.m_GameObject) && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && match(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            c.m_Wait = null; c.m_WaitCoroutine = null; c.m_WaitOp = null; c.m_EndOfFrame = false;
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
                c.m_ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds) c.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                else c.m_ResumeTime = float.MinValue;
                if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; c.m_ResumeFrame = s_InFrame && !s_InEndOfFrame ? Time.frameCount : Time.frameCount + 1; }
                if (y is Coroutine && y != c) c.m_WaitCoroutine = (Coroutine)y;
                if (y is AsyncOperation) c.m_WaitOp = (AsyncOperation)y;
                return;
            }
        }

        static void Finish(Coroutine c) { c.m_Done = true; s_Coroutines.Remove(c); }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.m_Done || c.m_EndOfFrame != endOfFrame || Time.frameCount < c.m_ResumeFrame || Time.time < c.m_ResumeTime) return false;
            if (c.m_WaitCoroutine != null && !c.m_WaitCoroutine.m_Done) return false;
            if (c.m_WaitOp != null && !c.m_WaitOp.isDone) return false;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (Ready(c, endOfFrame)) Step(c);
        }

        // Invoke.
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || Time.time < e.time) continue;
                if (e.target.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.repeat > 0) e.time += e.repeat; else s_Invokes.Remove(e);
                Messages.Call(e.target, e.method);
            }
        }

        // The frame.
        static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && (!startedOnly || mb.m_Started)) list.Add(mb);
                }
            }
            return list;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours(true))
                if (mb.isActiveAndEnabled && Messages.Has(mb, message)) Messages.Call(mb, message);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours(false))
            {
                if (mb.m_Started || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine, "Start");
            }
        }

        internal static void RunFrame(float step)
        {
            s_InFrame = true;
            try
            {
                WaitForPending();
                Time.Advance(step);
                foreach (Component c in AllComponents()) if (!c.m_Awoken && c.m_GameObject.activeInHierarchy) Awaken(c);
                RunStarts();
                s_FixedAccum += Time.deltaTime;
                // At most eight FixedUpdate passes run per frame, and any time still owed stays in
                // s_FixedAccum for later frames; Unity bounds the passes through
                // Time.maximumDeltaTime rather than a fixed count.
                for (int i = 0; i < 8 && s_FixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0; i++)
                {
                    s_FixedAccum -= Time.fixedDeltaTime;
                    float d = Time.EnterFixed();
                    try { Send("FixedUpdate"); } finally { Time.LeaveFixed(d); }
                }
                Send("Update");
                foreach (Component c in AllComponents())
                    if (c is IEngineTick && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) ((IEngineTick)c).Tick(Time.deltaTime);
                RunCoroutines(false);
                RunInvokes();
                Send("LateUpdate");
                s_InEndOfFrame = true;
                RunCoroutines(true);
                s_InEndOfFrame = false;
                foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
                    if (p.Value <= Time.time) { s_PendingDestroy.Remove(p); DestroyNow(p.Key); }
            }
            finally { s_InFrame = false; s_InEndOfFrame = false; }
            Host.RunPendingLoad();
        }

        static List<Component> AllComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) foreach (Component c in go.m_Components) if (!c.m_Destroyed) list.Add(c);
            return list;
        }

        /// <summary>Gives unfinished web requests a short real time to finish, as a frame would on a device.</summary>
        static void WaitForPending()
        {
            s_Pending.RemoveAll(p => p());
            // While requests are unfinished, a frame here sleeps up to 25 times for 2 ms, about 50
            // ms of real time; a frame in the engine doesn't wait for web requests.
            for (int i = 0; i < 25 && s_Pending.Count > 0; i++)
            {
                System.Threading.Thread.Sleep(2);
                s_Pending.RemoveAll(p => p());
            }
        }

        internal static void SendAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours(false))
                if (!mb.m_Destroyed && Messages.Has(mb, message)) Messages.Call(mb, message, arg, true);
        }

        /// <summary>Destroys the scene's root objects; at the end of a game (all), the kept ones too.</summary>
        internal static void UnloadScene(bool all = false)
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && (all || !go.m_DontDestroy)) DestroyNow(go);
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear(); s_Deferred.Clear(); s_Pending.Clear();
            s_Deferring = false; s_FixedAccum = 0;
        }
    }
}
