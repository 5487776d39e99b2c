/*
 * Adds a T on a new child of parent, named name or, when that is null or empty, after T.
 */
using UnityEngine;

namespace Seltalio.UI
{
    public static class ModuleFactory
    {
        public static T CreateModule<T>(GameObject parent, string name) where T : Component, new()
        {
            var module = new GameObject(string.IsNullOrEmpty(name) ? typeof(T).Name : name);
            module.transform.parent = parent.transform;
            return module.AddComponent<T>();
        }
    }
}
