// Stand-in for Unity's ScriptableObject: a plain asset object the host's scene builders create.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // Any Object type, so that the host can make the asset-like stand-ins (an AudioMixer) too.
        public static T CreateInstance<T>() where T : Object
        {
            return (T)CreateInstance(typeof(T));
        }

        public static Object CreateInstance(Type type)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            return o;
        }
    }
}
