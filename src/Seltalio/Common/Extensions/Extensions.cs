/*
 * Helpers used across the game: delegate calls that skip a null delegate, string.Format as an
 * extension, in-place list shuffling, adding a component through another component's game object,
 * and destroying a game object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Seltalio.Common.Extensions
{
    public static class Extensions
    {
        private static readonly System.Random _random = new System.Random();

        public static void SafeInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void SafeInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }

        public static string Populate(this string format, params object[] args)
        {
            // string.Format throws FormatException when the text names an argument index that args
            // lacks, e.g. "Close {0} rifts" with no args.
            return string.Format(format, args);
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                // Fisher–Yates: j runs from 0 to i inclusive, so an item may keep its place; lists
                // of zero or one item are left as they are.
                var j = _random.Next(i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        public static T AddComponent<T>(this Component component) where T : Component, new()
        {
            return component.gameObject.AddComponent<T>();
        }

        public static void Destroy(this GameObject gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
