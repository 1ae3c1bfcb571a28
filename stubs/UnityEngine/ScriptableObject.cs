// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset, filled from JSON by Resources and AssetBundle.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            JsonFiller.Complete(so, 0);
            FrameLoop.CallAwake(so);
            return so;
        }
        public static ScriptableObject CreateInstance(string className) { return CreateInstance(JsonFiller.FindType(className, typeof(ScriptableObject))); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
