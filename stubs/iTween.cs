// Stand-in for the iTween asset (iTween.MoveTo with a path, iTween.Hash, iTween.EaseType, and the
// iTweenPath scene component). MoveTo moves the object along the path's points at an even speed over
// the given seconds of game time; only the linear ease is offered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3[] points;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.points = ((Vector3[])args["path"]).ToArray();
        tween.duration = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
        target.transform.position = tween.points[0];
    }

    void Update()
    {
        if (points == null) return;
        elapsed += Time.deltaTime;
        float f = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
        transform.position = f >= 1 ? points[points.Length - 1] : PointAt(f);
        if (f >= 1) points = null;
    }

    /// <summary>The point at that fraction of the path's length.</summary>
    Vector3 PointAt(float f)
    {
        var lengths = Enumerable.Range(1, points.Length - 1).Select(i => (float)Math.Sqrt((points[i] - points[i - 1]).sqrMagnitude)).ToList();
        float left = f * lengths.Sum();
        for (int i = 0; i < lengths.Count; i++)
        {
            if (left <= lengths[i] && lengths[i] > 0) return points[i] + (points[i + 1] - points[i]) * (left / lengths[i]);
            left -= lengths[i];
        }
        return points[points.Length - 1];
    }
}

public class iTweenPath : MonoBehaviour
{
    internal static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { paths[pathName] = this; }

    /// <summary>A copy of the named path's nodes.</summary>
    public static Vector3[] GetPath(string requestedName) { return paths[requestedName].nodes.ToArray(); }
}
