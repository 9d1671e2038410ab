using System.Collections.Generic;
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// Unique scene objects, registered by themselves under their tag and found by it, active or
    /// not.
    /// </summary>
    public static class GoRegistry
    {
        static readonly Dictionary<RegisterUniqueTag, GameObject> objects = new Dictionary<RegisterUniqueTag, GameObject>();

        public static void Register(RegisterUniqueTag tag, GameObject go)
        {
            objects[tag] = go;
        }

        public static GameObject Find(RegisterUniqueTag tag)
        {
            GameObject go;
            objects.TryGetValue(tag, out go);
            return go;
        }
    }
}
