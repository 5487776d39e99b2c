// Stand-in for Unity's UnityEngine services, assets and attributes: only what the game scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Set by the host here; in Unity it is read-only and set by the engine each frame.
        /// </summary>
        public static float unscaledDeltaTime;
        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return unscaledDeltaTime * timeScale; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    // The engine's imported assets, filled by the host.
    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class MeshFilter : Component
    {
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Two unrelated fields here; in Unity, reading materials returns instanced copies of
        /// sharedMaterials.
        /// </summary>
        public Material[] materials;
        public Material[] sharedMaterials;
        public int lightmapIndex;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
