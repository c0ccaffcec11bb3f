// Small working replacement for the iTween tweening library: ShakePosition, RotateFrom, ScaleFrom
// and StopByName, each a component on the object it moves. A shake jitters the object less and
// less over its time; a From tween starts at the given value and eases back; all end where the
// object began, unless stopped by name first.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Shake, Rotate, Scale }

    static readonly List<iTween> running = new List<iTween>();

    Kind kind;
    string tweenName;
    Vector3 amount, start;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) =>
        ShakePosition(target, Hash("amount", amount, "time", time));

    public static void ShakePosition(GameObject target, Hashtable args) =>
        Launch(target, Kind.Shake, args, "amount", target.transform.position);

    public static void RotateFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Rotate, args, "rotation", target.transform.eulerAngles);
        target.transform.eulerAngles = tween.amount;
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Scale, args, "scale", target.transform.localScale);
        target.transform.localScale = tween.amount;
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in running.FindAll(t => t.tweenName == name)) Destroy(tween);
    }

    static iTween Launch(GameObject target, Kind kind, Hashtable args, string amountKey, Vector3 start)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.tweenName = args["name"] as string;
        tween.amount = (Vector3)args[amountKey];
        tween.time = System.Convert.ToSingle(args["time"]);
        tween.start = start;
        running.Add(tween);
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = time > 0 ? Mathf.Abs(elapsed / time) : 1;
        if (done >= 1)
        {
            Set(start);
            Destroy(this);
            return;
        }
        if (kind == Kind.Shake)
            Set(start + new Vector3(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y, Random.Range(-1f, 1f) * amount.z) * (1 - done));
        else
            Set(amount + (start - amount) * done);
    }

    void Set(Vector3 value)
    {
        if (kind == Kind.Shake) transform.position = value;
        else if (kind == Kind.Rotate) transform.eulerAngles = value;
        else transform.localScale = value;
    }

    void OnDestroy() => running.Remove(this);
}
