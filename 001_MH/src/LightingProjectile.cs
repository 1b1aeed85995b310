/*
 * Draws lightning arcs on top of the base projectile's flight and hit handling. Each arc runs from
 * the active weapon's shoot point to the flying projectile, or to the hit point after impact. The
 * line points are spread again every frame. The arcs hide when the muzzle turns too far from its
 * direction at firing, when a lifetime runs out after the hit, or on despawn.
 */
using MH;
using MH.WeaponSystem;
using System.Collections;
using System.Collections.Generic;
using UnityDI;
using UnityEngine;

public class LightingProjectile : SimpleProjectile  {

    [SerializeField]
    private float _lifeTime = 0.5f;

    [SerializeField]
    private int _pointsCount = 11;

    [SerializeField]
    private float _breakAngle = 15;
    
    [SerializeField]
    private bool _ControlLineRenderers;

    [Dependency]
    private WeaponDispatcher _weaponDispatcher;
    private List<LineRenderer> _lineRenderers;
    private List<Electricity> _electricities;

    private Transform _startPoint;
    private Transform _endPoint;

    /// <summary>
    /// Muzzle forward direction recorded at firing; each frame it is compared with the current
    /// forward to decide when the arc breaks.
    /// </summary>
    private Vector3 _startDirection;

    protected override void Awake() {
        base.Awake();

        ContainerHolder.Container.BuildUp(this);

        // Collected once, so line renderers added as children later are never driven.
        _lineRenderers = new List<LineRenderer>(GetComponentsInChildren<LineRenderer>());
        _electricities = new List<Electricity>(GetComponentsInChildren<Electricity>());

        if (_ControlLineRenderers) {
            foreach (LineRenderer l in _lineRenderers) {
                // Reading material gives this renderer its own material instance, so each line
                // gets a separate random seed between 0 and 1000 and the arcs differ. OnDestroy
                // destroys these instances.
                Material mat = l.material;
                mat.SetFloat("_StartSeed", Random.value * 1000);
                l.material = mat;
                // The vertex count must equal _pointsCount, because UpdateLinePosition writes
                // indices 0 to _pointsCount - 1.
                l.SetVertexCount(_pointsCount);
            }
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        // MEMORY LEAK for renderers.material
        if (_ControlLineRenderers) {
            foreach (LineRenderer l in _lineRenderers) {
                Destroy(l.material);
            }
        }
    }

    public override void InstantHit(ProjectileHitPosition target) {
        base.InstantHit(target);
        _startPoint = _weaponDispatcher.ActiveWeapon.ShootPoint;
        _endPoint = HitPoint;
        _startDirection = _startPoint.forward;
        ShowLighting();
        StartCoroutine(HideSheduler());
    }

    public override void InitFly(float projectileSpeed, Transform shootPoint, ProjectileHitPosition target) {
        base.InitFly(projectileSpeed, shootPoint, target);
        _startPoint = _weaponDispatcher.ActiveWeapon.ShootPoint;
        // During flight the arc ends on the projectile itself; OnTargetReached moves that end to
        // the hit point.
        _endPoint = transform;
        _startDirection = _startPoint.forward;
        ShowLighting();
    }

    protected override void OnTargetReached() {
        base.OnTargetReached();
        _endPoint = HitPoint;
        // The base may deactivate the object when the end effect hides the projectile. A coroutine
        // cannot start on an inactive object, so the object is activated again first.
        gameObject.SetActive(true);
        StartCoroutine(HideSheduler());
    }

    protected override void Update() {
        base.Update();
        UpdateLinePosition();
    }

    void UpdateLinePosition() {
        // Both ends stay null until a shot starts, so spawning before InitFly or InstantHit draws
        // nothing.
        if (_startPoint == null || _endPoint == null) {
            return;
        }

        Vector3 startPosition = _startPoint.position;
        Vector3 endPosition = _endPoint.position;

        if (_ControlLineRenderers) {
            for (int i = 0; i < _pointsCount; i++) {
                // Points are spread evenly along the segment; with 11 points, point 5 sits at
                // 5/10, the midpoint.
                Vector3 pos = Vector3.Lerp(startPosition, endPosition, i / (float)(_pointsCount - 1));
                _lineRenderers.ForEach(line => line.SetPosition(i, pos));
            }
        }

        // The electricity components always read the current weapon's shoot point, while the lines
        // keep the one captured at firing.
        _electricities.ForEach(e => e.Show(_weaponDispatcher.ActiveWeapon.ShootPoint, endPosition));

        Vector3 curDirection = _startPoint.forward;
        // For example, with a 15 degree break angle, turning the muzzle 20 degrees after firing
        // hides the arc.
        float angle = Vector3.Angle(_startDirection, curDirection);
        if (Mathf.Abs(angle) > _breakAngle) {
            HideLighting();
        }
    }

    public override void OnSpawn()
    {
        base.OnSpawn();
        ShowLighting();
    }

    public override void OnDespawn()
    {
        base.OnDespawn();
        HideLighting();
    }

    void ShowLighting() {
        _lineRenderers.ForEach(line => line.enabled = true);
        _electricities.ForEach(e => e.enabled = true);
        UpdateLinePosition();
    }

    void HideLighting() {
        _lineRenderers.ForEach(line => line.enabled = false);
        _electricities.ForEach(e => e.enabled = false);
    }

    IEnumerator HideSheduler() {
        float time = _lifeTime;
        while (time > 0) {
            yield return new WaitForEndOfFrame();
            // Unscaled time keeps the lifetime unchanged during bullet time; 0.5 s is about 30
            // frames at 60 fps.
            time -= Time.unscaledDeltaTime;
        }

        HideLighting();
    }
}
