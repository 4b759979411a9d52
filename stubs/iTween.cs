// Stand-in for iTween, the tween library: a tween jumps to its end at once. MoveTo, RotateTo and
// ScaleTo set the axes they name; MoveFrom, ScaleFrom and PunchScale end where the object already is.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeInOutBounce,
        easeOutBack,
        easeOutBounce,
        easeInOutExpo
    }

    public enum LoopType
    {
        loop
    }

    /// <summary>Pairs of name and value; the names match in any case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => target.transform.position = End(target.transform.position, args);

    public static void RotateTo(GameObject target, Hashtable args) => target.transform.eulerAngles = End(target.transform.eulerAngles, args);

    public static void ScaleTo(GameObject target, Hashtable args) => target.transform.localScale = End(target.transform.localScale, args);

    public static void MoveFrom(GameObject target, Hashtable args)
    {
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
    }

    static Vector3 End(Vector3 from, Hashtable args)
    {
        if (args.Contains("x"))
            from.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y"))
            from.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z"))
            from.z = Convert.ToSingle(args["z"]);
        return from;
    }
}
