/*
 * Splits an enemy's skeleton into two copies: the animated view bones keep only rendering and
 * animation, while a clone of them keeps only the physics parts and is parented under the
 * RagdollManager. While the character is animated, the clone is snapped to the view pose on
 * request. After RecordVelocities, each bone's recent motion is buffered every LateUpdate, and the
 * first contact on the collision trigger body calls TurnOnRagdoll, which hands the pose and
 * averaged velocities to the physics bodies. From then on the view bones copy the clone's world
 * pose each frame, and every loop relies on the view and clone bone arrays being index-aligned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.WeaponSystem;
using UnityDI;
using UnityEngine;

namespace MH {
    public class RagdollControl : MonoBehaviour {
        /// <summary>
        /// Frames kept per bone for velocity estimates; with 4 frames, three consecutive
        /// differences are averaged.
        /// </summary>
        private const int BufferCapacity = 4;
        /// <summary>
        /// Clone bones switched on per frame by LazyActivate; the first batch runs at once when the
        /// coroutine starts.
        /// </summary>
        private const int ActivateBatchSize = 5;

        /// <summary>
        /// Filled by ContainerHolder.Container.BuildUp in IsolateRagdoll, not by Unity's
        /// serializer.
        /// </summary>
        [Dependency]
        RagdollManager _ragdollManager;

        [Dependency]
        BulletTimeCutscene _bulletTimeCutscene;

        /// <summary>
        /// The legacy Animation component on this object, stopped and toggled by SetAnimator.
        /// </summary>
        Animation _legacy;

        /// <summary>
        /// Every transform under the view root, in hierarchy order; index i matches
        /// _ragdollBones[i] because both arrays are read from identical hierarchies before the
        /// clone is reparented.
        /// </summary>
        Transform[] _viewBones;

        Transform[] _ragdollBones;

        /// <summary>
        /// Rigidbody per clone bone, null where the bone has none; loops skip those entries.
        /// </summary>
        Rigidbody[] _ragdollRigidbodies;

        CollisionTrigger _collisionTrigger;

        Transform _viewRoot;

        RagdollRef _ragdollRoot;

        bool _detectCollisions;

        bool _buffersActive;

        /// <summary>
        /// One buffer per clone bone, filled from the view bones only where a rigidbody exists.
        /// </summary>
        SpeedBuffer[] _speedBuffers;

        /// <summary>
        /// Local pose of each view bone captured in IsolateRagdoll, restored in OnEnable so a
        /// reused enemy starts from the pose it had then.
        /// </summary>
        TransformFrame[] _initPositionsRotations;

        /// <summary>
        /// Invoked each LateUpdate after the view pose is copied from the ragdoll and before a
        /// requested snap, so listeners can adjust the view bones and have the change carried into
        /// the clone.
        /// </summary>
        public System.Action OnTransformUpdate = () => {};

        /// <summary>
        /// Physics types removed from the view bones and kept on the clone; every other
        /// non-Transform component is removed from the clone instead.
        /// </summary>
        readonly System.Type[] _ragdollTypes = new []{ 
            typeof(Joint), typeof(HitDetector), typeof(CollisionTrigger), typeof(Collider), typeof(Rigidbody) };

        /// <summary>
        /// Set by UpdateRagdollRequest and consumed once in the next LateUpdate.
        /// </summary>
        bool isUpdateRagdollRequested;

        /// <summary>
        /// Index of the first rigidbody carrying a CollisionTrigger; -1 when none, which turns the
        /// trigger members into no-ops.
        /// </summary>
        int _collisionTriggerNum = -1;

        public System.Action OnRagdollUpdate = () => {};

        public ControlStateEnum State { get; private set; }

        public Transform RagdollRoot { get { return _ragdollRoot.transform; }}

        /// <summary>
        /// Linear search for the clone bone, returning the view bone at the same index, or null for
        /// transforms not in the clone.
        /// </summary>
        public Transform ViewBone(Transform ragdollBone) {
            for (int i = 0; i < _ragdollBones.Length; i++) {
                var bone = _ragdollBones[i];
                if (bone == ragdollBone)
                    return _viewBones[i];
            }

            return null;
        }

        public Transform Head { get; private set; }

        public Transform Pelvis { get; private set; }

        /// <summary>
        /// Arms hit detection: the trigger body becomes a live collider, LateUpdate starts
        /// recording bone frames, and the trigger's contact calls TurnOnRagdoll.
        /// </summary>
        public void RecordVelocities() {
            CollisionTriggerActive = true;
            _buffersActive = true;
            if (_collisionTrigger != null) {
                _collisionTrigger.OnEnter -= OnCollisionEnter;
                _collisionTrigger.OnEnter += OnCollisionEnter;
            }
        }

        /// <summary>
        /// Stops animation, snaps the clone to the current animated pose, makes it dynamic with
        /// gravity and seeds it with buffered velocities before enabling collisions. Without a
        /// prior RecordVelocities the buffers are still empty from OnEnable, so every body starts
        /// at rest.
        /// </summary>
        public void TurnOnRagdoll() {
            CollisionTriggerActive = false;
            SetAnimator(false);
            _buffersActive = false;

            if (_collisionTrigger != null) {
                _collisionTrigger.OnEnter -= OnCollisionEnter;
            }

            // Must come before IsKinematic = false so the bodies start from this frame's animated
            // pose rather than the last snapped one.
            UpdateRagdollPose();

            IsKinematic = false;

            SetVelocities();
            DetectCollisions = true;
            State = ControlStateEnum.Ragdolled;
        }

        private void OnCollisionEnter() {
            TurnOnRagdoll();
        }

        /// <summary>
        /// Gives each rigidbody the averaged speed of its view bone; bones with fewer than
        /// BufferCapacity recorded frames get zero. Interpolation smooths the visible motion
        /// between physics steps.
        /// </summary>
        void SetVelocities() {
            for (var i = 0; i < _speedBuffers.Length; i++) {
                var ragdoll = _ragdollRigidbodies[i];
                if (!ragdoll) continue;
                ragdoll.interpolation = RigidbodyInterpolation.Interpolate;
                ragdoll.velocity = _speedBuffers[i].TranslationVelocity;
                ragdoll.angularVelocity = _speedBuffers[i].AngularVelocity;
            }
        }

        void Awake() {
            IsolateRagdoll();
        }

        /// <summary>
        /// Order matters: frames are recorded from the animated pose before anything moves the view
        /// bones, the view then follows the ragdoll, listeners run, and only then is a requested
        /// snap applied, so it includes their changes.
        /// </summary>
        void LateUpdate() {
            if (_buffersActive) {
                UpdateCollisionTrigger();
                PushToBuffer();
            }

            if (State == ControlStateEnum.Ragdolled) {
                UpdateViewPose();
            }

            if (OnTransformUpdate != null) {
                OnTransformUpdate();
            }

            if (isUpdateRagdollRequested) {
                isUpdateRagdollRequested = false;
                UpdateRagdollPose();
            }

            if (OnRagdollUpdate != null) {
                OnRagdollUpdate();
            }
        }

        /// <summary>
        /// Resets for reuse: view bones return to their captured pose, the clone root is
        /// reactivated on the "Characters" layer, bodies turn kinematic with collisions off,
        /// animation resumes and buffers empty. The clone bones themselves are switched on over
        /// several frames by LazyActivate.
        /// </summary>
        void OnEnable() {
            if (_initPositionsRotations != null) {
                for (int i = 0; i < _initPositionsRotations.Length; i++) {
                    _viewBones[i].localRotation = _initPositionsRotations[i].Rotation;
                    _viewBones[i].localPosition = _initPositionsRotations[i].Position;
                }
            }
            _ragdollRoot.gameObject.SetActive(true);
            _ragdollRoot.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Characters"));
            CollisionTriggerActive = false;
            IsKinematic = true;
            DetectCollisions = false;
            SetAnimator(true);

            foreach (var buffer in _speedBuffers) {
                buffer.Clear();
            }
            _buffersActive = false;
            
            UpdateRagdollPose();

            State = ControlStateEnum.Animated;
            StartCoroutine(LazyActivate(ActivateBatchSize));
        }

        /// <summary>
        /// Stops a pending LazyActivate and hides every clone bone and the clone root; OnEnable
        /// brings them back.
        /// </summary>
        void OnDisable() {
            StopAllCoroutines();

            foreach (var ragdollBone in _ragdollBones) {
                if (!ragdollBone) continue;
                ragdollBone.gameObject.SetActive(false);
            }

            if (_ragdollRoot) {
                _ragdollRoot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The clone lives under the RagdollManager rather than under this object, so it is
        /// destroyed explicitly here.
        /// </summary>
        void OnDestroy() {
            if (_ragdollRoot) {
                Destroy(_ragdollRoot.gameObject);
            }

            if (_bulletTimeCutscene != null) {
                _bulletTimeCutscene.OnSceneStarted -= OnCutSceneStarted;
                _bulletTimeCutscene.OnSceneFinished -= OnCutSceneFinished;
            }

        }

        /// <summary>
        /// Write-only; kinematic bodies also lose gravity and dynamic ones gain it, the trigger
        /// body included.
        /// </summary>
        bool IsKinematic {
            set {
                foreach (var rigidbody in _ragdollRigidbodies.Where(r => r)) {
                    rigidbody.useGravity = !value;
                    rigidbody.isKinematic = value;
                }
            }
        }

        /// <summary>
        /// Drives only the trigger body: active means dynamic without gravity, collider on and
        /// collisions detected; inactive makes it kinematic with its collider off.
        /// </summary>
        bool CollisionTriggerActive {
            set {
                if (_collisionTriggerNum < 0) return;

                var rigidbody = _ragdollRigidbodies[_collisionTriggerNum];
                rigidbody.useGravity = false;
                rigidbody.detectCollisions = value;
                rigidbody.isKinematic = !value;
                rigidbody.GetComponent<Collider>().enabled = value;
            }
        }

        /// <summary>
        /// Applies to every body except the trigger body, which CollisionTriggerActive controls;
        /// the last value is cached for the getter.
        /// </summary>
        bool DetectCollisions {
            set {
                for (var i = 0; i < _ragdollRigidbodies.Length; i++) {
                    var rigidbody = _ragdollRigidbodies[i];
                    if (rigidbody == null || i == _collisionTriggerNum) 
                        continue;
    
                    rigidbody.detectCollisions = value;
                }

                _detectCollisions = value;
            }

            get { return _detectCollisions; }
        }

        /// <summary>
        /// Copies in world space because the clone's rigidbody bones were moved directly under the
        /// clone root and no longer share the view hierarchy.
        /// </summary>
        void UpdateViewPose() {
            for (int i = 0; i < _viewBones.Length; i++) {
                _viewBones[i].rotation = _ragdollBones[i].rotation;
                _viewBones[i].position = _ragdollBones[i].position;
            }
        }

        /// <summary>
        /// Moves the trigger body onto its view bone each frame so it follows the animation while
        /// dynamic.
        /// </summary>
        void UpdateCollisionTrigger() {
            if (_collisionTriggerNum < 0) return;

            var ragdollBone = _ragdollBones[_collisionTriggerNum];
            ragdollBone.position = _viewBones[_collisionTriggerNum].position;
            ragdollBone.rotation = _viewBones[_collisionTriggerNum].rotation;
        }

        /// <summary>
        /// Samples the view bone, not the clone bone, since the clone does not follow the animation
        /// while animated.
        /// </summary>
        void PushToBuffer() {
            for (int i = 0; i < _ragdollBones.Length; i++) {
                if (!_ragdollRigidbodies[i]) continue;
                _speedBuffers[i].Push(_viewBones[i]);
            }
        }

        /// <summary>
        /// Deferred to the next LateUpdate so the snap reflects that frame's animation and
        /// OnTransformUpdate listeners.
        /// </summary>
        public void UpdateRagdollRequest() {
            isUpdateRagdollRequested = true;
        }

        /// <summary>
        /// Skips the trigger bone, which follows its view bone through UpdateCollisionTrigger
        /// instead.
        /// </summary>
        void UpdateRagdollPose() {
            for (int i = 0; i < _ragdollBones.Length; i++) {
                if (i == _collisionTriggerNum) continue;;

                PositionRotation(_ragdollBones[i], _viewBones[i]);
            }
        }

        /// <summary>
        /// Spreads SetActive calls over frames: with 12 bones and a batch of 5, five are enabled at
        /// once, five the next frame and two the frame after. Each body takes the current
        /// DetectCollisions value; the trigger body keeps the one CollisionTriggerActive gave it.
        /// </summary>
        IEnumerator LazyActivate(int activateBatchSize) {
            int activatedCount = 0;
            for (int i = 0; i < _ragdollBones.Length; i++) {
                var ragdollBone = _ragdollBones[i];
                if (!ragdollBone) continue;
                ragdollBone.gameObject.SetActive(true);
                if (_ragdollRigidbodies[i] && i != _collisionTriggerNum) {
                    _ragdollRigidbodies[i].detectCollisions = _detectCollisions;
                }
                activatedCount++;
                if (activatedCount >= activateBatchSize) {
                    activatedCount = 0;
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Hides this ragdoll during a slow-motion scene unless this object is the scene's target;
        /// the handler removes itself, so it answers only the subscription made in IsolateRagdoll.
        /// </summary>
        void OnCutSceneStarted() {
            _bulletTimeCutscene.OnSceneStarted -= OnCutSceneStarted;
            if (gameObject != _bulletTimeCutscene.Target) {
                _ragdollRoot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the ragdoll again for non-targets, likewise removing itself after one call.
        /// </summary>
        void OnCutSceneFinished() {
            _bulletTimeCutscene.OnSceneFinished -= OnCutSceneFinished;
            if (gameObject != _bulletTimeCutscene.Target) {
                _ragdollRoot.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Builds the clone once; the guard keeps a repeated call from making a second clone.
        /// </summary>
        void IsolateRagdoll() {
            if (_ragdollRoot) return;
            // Injects the [Dependency] fields, which the next lines already use.
            ContainerHolder.Container.BuildUp(this);

            _bulletTimeCutscene.OnSceneStarted += OnCutSceneStarted;
            _bulletTimeCutscene.OnSceneFinished += OnCutSceneFinished;

            // The view root is the first direct child with a HitDetector anywhere below it.
            _viewRoot = GetComponentsInChildren<Transform>()
                .Where(t => t.parent == transform)
                .FirstOrDefault(h => h.GetComponentInChildren<HitDetector>());

            var clone = (GameObject)Instantiate(_viewRoot.gameObject);
            _legacy = GetComponent<Animation>();

            // Read before any reparenting so indices line up with _viewBones.
            _ragdollBones = clone.GetComponentsInChildren<Transform>().ToArray();
            _ragdollRigidbodies = _ragdollBones.Select(tr => tr.GetComponent<Rigidbody>()).ToArray();
            for (int i = 0; i < _ragdollRigidbodies.Length; i++) {
                var rigidbody = _ragdollRigidbodies[i];
                if (!rigidbody) continue;

                _collisionTrigger = rigidbody.GetComponent<CollisionTrigger>();
                if (!_collisionTrigger) continue;

                _collisionTriggerNum = i;
                break;
            }

            _viewBones = _viewRoot.GetComponentsInChildren<Transform>().ToArray();
            _initPositionsRotations = _viewBones.Select(b => new TransformFrame() {
                Position = b.localPosition,
                Rotation = b.localRotation
            }).ToArray();

            _speedBuffers = _ragdollRigidbodies.Select(_ => new SpeedBuffer(BufferCapacity)).ToArray();

            var allBoneComponents = _viewBones.SelectMany(bone => bone.GetComponents<Component>()).ToArray();

            // Falls back to index 1, the first transform under the view root, when no bone name
            // contains "Pelvis".
            Pelvis = _viewBones.FirstOrDefault(c => c.name.Contains("Pelvis")) ?? _viewBones[1];
            var head = _viewRoot.GetComponentsInChildren<HitDetector>(true)
                .FirstOrDefault(c => c.BodyPart == BodyPartType.Head || c.BodyPart == BodyPartType.BossHead);
            Head = head.transform;


            // Strips the physics types from the view bones so only the clone simulates.
            foreach (var component in _ragdollTypes.SelectMany(physType => allBoneComponents.Where(c => physType.IsInstanceOfType(c)))) {
                Destroy(component);
            }

            // Removes from the clone everything except Transforms and the physics types, leaving a
            // bare physics skeleton.
            foreach (var component in _ragdollBones.SelectMany(bone => bone.GetComponents<Component>()
                .Where(component => !(component is Transform)
                    && _ragdollTypes.All(physType => !physType.IsInstanceOfType(component))))) {
                Destroy(component);
            }

            // Each rigidbody bone moves directly under the clone root with its world pose kept,
            // and stays inactive until LazyActivate.
            foreach (var rigidbody in _ragdollRigidbodies.Where(rb => rb != null)) {
                rigidbody.transform.SetParent(clone.transform, true);
                rigidbody.gameObject.SetActive(false);
            }

            // RagdollRef lets code holding a clone bone reach this component; the manager then
            // reparents the clone under itself.
            _ragdollRoot = clone.AddComponent<RagdollRef>().Init(this);
            _ragdollRoot.name = name;
            _ragdollManager.Add(this);
        }

        /// <summary>
        /// Stopping before toggling leaves no clip playing when the component is disabled.
        /// </summary>
        void SetAnimator(bool on) {
            _legacy.Stop();
            _legacy.enabled = on;
        }

        static void PositionRotation(Transform t, Transform s) {
            t.rotation = s.rotation;
            t.position = s.position;
        }

        public enum ControlStateEnum {
            None,
            Animated,
            Ragdolled = 3
        }

        /// <summary>
        /// Keeps the latest frames of one bone and derives average velocities from them.
        /// </summary>
        class SpeedBuffer {
            readonly int _capacity;

            readonly LinkedList<TransformFrame> _frames = new LinkedList<TransformFrame>();

            public SpeedBuffer(int capacity) {
                _capacity = capacity;
            }

            /// <summary>
            /// Averages the per-step rotation change, turned into a vector by
            /// QuaternionExtensions.AngleAxis of MathExtensions.Diff and divided by the step's
            /// time; zero until the buffer is full or when the sum is infinite or not a number.
            /// </summary>
            public Vector3 AngularVelocity {
                get {
                    if (_frames.Count < _capacity)
                        return Vector3.zero;

                    var ff = _frames.ToArray();
                    // After Skip(1), cur is ff[i + 1] and ff[i] is the frame just before it.
                    var speeds = ff
                        .Skip(1)
                        .Select((cur, i) => QuaternionExtensions.AngleAxis(MathExtensions.Diff(cur.Rotation, ff[i].Rotation))
                                            / (cur.Time - ff[i].Time))
                        .ToArray();

                    var length = speeds.Length;
                    var speedsSum = VectorExtensions.Sum(speeds);
                    if (float.IsInfinity(speedsSum.sqrMagnitude) || float.IsNaN(speedsSum.sqrMagnitude) || Mathf.Abs(length) <= 0)
                        return Vector3.zero;
                    return speedsSum / length;
                }
            }

            /// <summary>
            /// Example: x = 0, 0.1, 0.2, 0.3 recorded at times 1.0, 1.1, 1.2, 1.3 gives three steps
            /// of 1 unit per second, averaged to (1, 0, 0). Zero until the buffer is full or when
            /// the sum is positive infinity or not a number.
            /// </summary>
            public Vector3 TranslationVelocity {
                get {
                    if (_frames.Count < _capacity)
                        return Vector3.zero;

                    var ff = _frames.ToArray();
                    Vector3[] speeds = ff
                        .Skip(1)
                        .Select((cur, i) => (cur.Position - ff[i].Position) / (cur.Time - ff[i].Time))
                        .ToArray();

                    Vector3 speedsSum = VectorExtensions.Sum(speeds);
                    var length = speeds.Length;
                    if (float.IsPositiveInfinity(speedsSum.sqrMagnitude) || float.IsNaN(speedsSum.sqrMagnitude) || Mathf.Abs(length) <= 0)
                        return Vector3.zero;

                    return speedsSum / length;
                }
            }

            float CurrentTime {
                get { return Time.time; }
            }

            /// <summary>
            /// Appends, then drops the oldest frame once more than capacity are held, so at most
            /// capacity frames remain.
            /// </summary>
            public void Push(Transform t) {
                TransformFrame tf;
                tf = new TransformFrame {
                    Position = t.position,
                    Rotation = t.rotation,
                    Time = CurrentTime
                };

                _frames.AddLast(tf);
                if (_frames.Count <= _capacity) return;
                _frames.RemoveFirst();
            }

            public void Clear() {
                _frames.Clear();
            }
        }

        /// <summary>
        /// One sampled pose with Time.time at recording; _initPositionsRotations reuses it for
        /// local poses, where Time stays 0.
        /// </summary>
        public struct TransformFrame {
            public float Time;

            public Vector3 Position;

            public Quaternion Rotation;
        }
    }
}
