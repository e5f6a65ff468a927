using System; using System.Linq; using System.Collections.Generic;
public static class IListExtensions {
    /// <summary>
    /// Shuffles the element order of the specified list.
    /// </summary>
    public static void Shuffle<T> (this IList<T> ts) {
        var count = ts.Count;
        var last = count - 1;
        // Fisher–Yates: each slot i swaps with a random index in [i, count). Empty or one-element
        // lists skip the loop; Range's int overload excludes count.
        for (var i = 0; i < last; ++i) {
            var r = UnityEngine.Random.Range (i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }
}
