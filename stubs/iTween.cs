// Stand-in for the iTween tweening plug-in: each call adds a tween to its target that runs on scaled time
// from the next frame, after its delay, with a linear curve for every ease type. A punch shakes along its
// amount and dies away within its time. A call that repeats a tween still on its target is dropped.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutBack, easeOutQuad, easeInBack, easeInElastic }

    static System.Random shake = new System.Random(1);
    string method;
    Hashtable args;
    float delay, time, elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Add(target, "MoveTo", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "ScaleTo", args); }
    public static void PunchPosition(GameObject target, Hashtable args) { Add(target, "PunchPosition", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Add(target, "ShakePosition", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Add(target, "ValueTo", args); }

    static void Add(GameObject target, string method, Hashtable args)
    {
        var table = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        foreach (iTween other in target.components.OfType<iTween>())
            if (other && other.method == method && other.args.Count == table.Count && table.Keys.Cast<object>().All(k => Equals(other.args[k], table[k]))) return;
        iTween tween = target.AddComponent<iTween>();
        tween.method = method;
        tween.args = table;
        tween.delay = tween.Number("delay", 0);
        // A speed argument is ignored here; iTween would use it instead of time.
        tween.time = tween.Number("time", 1);
    }

    float Number(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }
    bool Local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

    Vector3 Position
    {
        get { return Local ? transform.localPosition : transform.position; }
        set { if (Local) transform.localPosition = value; else transform.position = value; }
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        if (!running)
        {
            running = true;
            // iTween's ValueTo also tweens Vector2, Vector3, Color and Rect values; this stub
            // reads only float from and to values and sends a float.
            from = method == "ScaleTo" ? transform.localScale : method == "ValueTo" ? new Vector3(Number("from", 0), 0, 0) : Position;
            to = method == "ValueTo" ? new Vector3(Number("to", 0), 0, 0)
                : method == "MoveTo" || method == "ScaleTo" ? new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z))
                : new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
        }
        // Elapsed time always follows scaled time: an ignoretimescale argument is ignored here,
        // unlike in iTween.
        elapsed += Time.deltaTime;
        float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        if (method == "MoveTo") Position = Vector3.Lerp(from, to, p);
        if (method == "ScaleTo") transform.localScale = Vector3.Lerp(from, to, p);
        if (method == "PunchPosition") Position = from + to * (Mathf.Sin(p * Mathf.PI * 4) * (float)Math.Exp(-8 * p));
        if (method == "ShakePosition") Position = from + Vector3.Scale(to, new Vector3(Jitter(), Jitter(), Jitter())) * (1 - p);
        if (method == "ValueTo") Target("onupdatetarget").SendMessage((string)args["onupdate"], from.x + (to.x - from.x) * p, SendMessageOptions.DontRequireReceiver);
        if (p < 1) return;
        // iTween's pingPong loop type is treated here like none, so the tween ends after one pass.
        if (Convert.ToString(args["looptype"]) == "loop") { elapsed = 0; return; }
        Destroy(this);
        if (args.Contains("oncomplete")) Target("oncompletetarget").SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    static float Jitter() { return (float)(shake.NextDouble() * 2 - 1); }
    GameObject Target(string key) { return args[key] as GameObject ?? gameObject; }
}
