/*
 * Keeps one static pool for each element type T, so every distinct T gets its own set of reusable
 * List<T> instances; Get and Release only forward to it.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UiEffect
{
    public static class UiEffectListPool<T>
    {
        static readonly UiEffectObjectPool<List<T>> s_ListPool = new UiEffectObjectPool<List<T>>(null, l => l.Clear());

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
