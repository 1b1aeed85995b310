/*
 * Stands in for iTween: ValueTo and RotateBy tweens that the game starts with a Hashtable of
 * arguments. Each tween is a component on its target object and moves on the engine stand-in's
 * frames (on unscaled time with "ignoretimescale"); ValueTo sends its value to the "onupdate"
 * method, and "oncomplete" is sent at the end, both by name as SendMessage does. Stop removes the
 * object's tweens.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Imitates iTween with only two tweens: a float ValueTo and a RotateBy about local axes, each
/// moved by Update on its own component. Unlike iTween, ValueTo here tweens only numbers, not
/// vectors, colours or rects. The "speed", "space" and "onstart" arguments are never read, and the
/// ease list lacks iTween's other curves, such as spring, bounce and elastic.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        linear
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private enum Kind
    {
        Value,
        Rotate
    }

    private Kind _kind;
    private Hashtable _args;
    private float _time;
    private float _delay;
    private float _percentage;
    private bool _reverse;
    private bool _ignoreTimeScale;
    private EaseType _easeType;
    private LoopType _loopType;
    private float _from, _to;
    private Vector3 _amount;
    private Quaternion _startRotation;
    private bool _started;

    public string _name;

    /// <summary>
    /// Pairs each key with the value after it and silently drops a trailing unpaired argument,
    /// where iTween's Hash logs an error and returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var hashtable = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashtable[args[i]] = args[i + 1];
        }
        return hashtable;
    }

    /// <summary>
    /// Tweens a number from "from" to "to", sending each value to the "onupdate" method.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, args, Kind.Value);
        tween._from = ToFloat(args["from"]);
        tween._to = ToFloat(args["to"]);
    }

    /// <summary>
    /// Turns the object by "amount", in whole turns about each local axis.
    /// </summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        var tween = Launch(target, args, Kind.Rotate);
        tween._amount = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
    }

    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    private static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        var tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        tween._name = args["name"] as string;
        tween._time = args.Contains("time") ? ToFloat(args["time"]) : 1f;
        tween._delay = args.Contains("delay") ? ToFloat(args["delay"]) : 0f;
        tween._ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tween._easeType = args.Contains("easetype") ? ToEnum<EaseType>(args["easetype"]) : EaseType.easeOutExpo;
        tween._loopType = args.Contains("looptype") ? ToEnum<LoopType>(args["looptype"]) : LoopType.none;
        return tween;
    }

    private void Update()
    {
        float delta = _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_delay > 0f)
        {
            _delay -= delta;
            if (_delay > 0f)
            {
                return;
            }
            delta = -_delay;
        }
        if (!_started)
        {
            _started = true;
            _startRotation = transform.localRotation;
        }

        float step = _time <= 0f ? 1f : delta / _time;
        _percentage = Mathf.Clamp01(_percentage + (_reverse ? -step : step));
        Apply(Evaluate(_easeType, _percentage));

        bool atEnd = _reverse ? _percentage <= 0f : _percentage >= 1f;
        if (!atEnd)
        {
            return;
        }
        switch (_loopType)
        {
            case LoopType.loop:
                _percentage = 0f;
                break;
            case LoopType.pingPong:
                _reverse = !_reverse;
                break;
            default:
                Send("oncomplete", "oncompletetarget", _args["oncompleteparams"]);
                Destroy(this);
                enabled = false;
                break;
        }
    }

    private void Apply(float t)
    {
        if (_kind == Kind.Rotate)
        {
            transform.localRotation = _startRotation * Quaternion.Euler(_amount * 360f * t);
        }
        else
        {
            Send("onupdate", "onupdatetarget", _from + (_to - _from) * t);
        }
    }

    private void Send(string key, string targetKey, object value)
    {
        var method = _args[key] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        var receiver = _args[targetKey] as GameObject ?? gameObject;
        receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    private static float ToFloat(object value)
    {
        return value == null ? 0f : Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    private static T ToEnum<T>(object value) where T : struct
    {
        return value is T ? (T)value : (T)Enum.Parse(typeof(T), value.ToString(), true);
    }

    private static float Evaluate(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); // easeOutExpo, the default
        }
    }
}
