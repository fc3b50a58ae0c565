// Stand-in for iTween: each tween is a script on the object it moves, run on the engine's frames,
// and sends "onComplete" to the object at its end. easeType is taken as linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    float time, delay, elapsed, done;
    bool pingPong, begun;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "MoveBy", args);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, "MoveTo", Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "ShakePosition", args);
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "RotateBy", args);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "ScaleTo", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Get(args, "time", 1);
        tween.delay = Get(args, "delay", 0);
        // Only pingPong loops here; any other loopType plays once, unlike iTween, whose loop
        // repeats.
        tween.pingPong = "pingPong".Equals(args["loopType"]);
    }

    static float Get(Hashtable args, string key, float otherwise) =>
        args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    // The hash's x, y and z, each in place of the given one's where it is given.
    Vector3 Target(Vector3 given) =>
        new Vector3(Get(args, "x", given.x), Get(args, "y", given.y), Get(args, "z", given.z));

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = (elapsed - delay) / time;
        if (t < 0)
            return;
        if (!begun)
        {
            begun = true;
            from = kind == "ScaleTo" ? transform.localScale : kind == "ShakePosition" ? transform.localPosition : transform.position;
        }
        // How far along: 0 to 1, or back and forth for a pingPong loop.
        float p = pingPong ? 1 - Math.Abs(t % 2 - 1) : Math.Min(t, 1);
        Vector3 amount = Target(new Vector3());
        switch (kind)
        {
            case "MoveTo": transform.position = from + (Target(from) - from) * p; break;
            case "ScaleTo": transform.localScale = from + (Target(from) - from) * p; break;
            case "MoveBy": transform.Translate(amount * (p - done)); break;
            case "RotateBy": transform.eulerAngles = transform.eulerAngles + amount * (360 * (p - done)); break;
            case "ShakePosition":
                // The shake keeps its full size until the end here, whereas iTween's shake
                // diminishes over time.
                transform.localPosition = p < 1 ? from + new Vector3(amount.x * Shake(), amount.y * Shake(), amount.z * Shake()) : from;
                break;
        }
        done = p;
        if (pingPong || p < 1)
            return;
        Destroy(this);
        if (args.ContainsKey("onComplete"))
            gameObject.SendMessage((string)args["onComplete"]);
    }

    static float Shake() => UnityEngine.Random.value * 2 - 1;
}
