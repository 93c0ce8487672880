// Stands in for the iTween animation plug-in: only MoveTo(GameObject, Hashtable), Hash and EaseType,
// as the game calls them. MoveTo adds an iTween component to the target that moves its transform
// from where it is to "position" over "time" seconds along the "easetype" curve, then removes
// itself. Keys are read without regard to case, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeOutExpo,
    }

    private const float DefaultTime = 1f;
    private const EaseType DefaultEaseType = EaseType.easeOutExpo;

    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private bool isLocal;
    private EaseType easeType;

    /// <summary>
    /// Pairs of key and value: Hash("position", p, "time", 1f) gives { position = p, time = 1 }.
    /// An odd count leaves the last key out.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Reads "position" (Vector3, world space unless "islocal" is true), "time" (seconds) and
    /// "easetype" (EaseType or its name). A move already running on the target is replaced.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
            return;

        Hashtable lowered = new Hashtable(args.Count);
        foreach (DictionaryEntry entry in args)
            lowered[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

        if (!(lowered["position"] is Vector3))
            return;

        foreach (iTween running in target.GetComponents<iTween>())
            Destroy(running);

        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = lowered["islocal"] is bool && (bool)lowered["islocal"];
        tween.to = (Vector3)lowered["position"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.duration = lowered.ContainsKey("time") ? Convert.ToSingle(lowered["time"]) : DefaultTime;
        tween.easeType = ReadEaseType(lowered["easetype"]);
        tween.elapsed = 0f;

        // A zero-length move lands at once.
        if (tween.duration <= 0f)
        {
            tween.Apply(1f);
            Destroy(tween);
        }
    }

    private static EaseType ReadEaseType(object value)
    {
        if (value is EaseType)
            return (EaseType)value;
        if (value is string)
        {
            EaseType parsed;
            if (Enum.TryParse((string)value, true, out parsed))
                return parsed;
        }
        return DefaultEaseType;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        Apply(t);
        if (t >= 1f)
            Destroy(this);
    }

    private void Apply(float t)
    {
        float k = Ease(easeType, t);
        Vector3 position = from + (to - from) * k;
        if (isLocal)
            transform.localPosition = position;
        else
            transform.position = position;
    }

    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                {
                    float u = t - 1f;
                    return u * u * u + 1f;
                }
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            default:
                return t;
        }
    }
}
