/*
 * Keeps one shared pool of List<T> for each element type, built with a callback that clears each
 * list it runs on.
 */
using System.Collections.Generic;
using UnityEngine.Events;

internal static class ListPool<T>
{
    // Object pool to avoid allocations.
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => { l.Clear(); return;  });

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
