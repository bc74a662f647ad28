// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable): the
// Java objects are the C# replacements beside it; Call invokes their method of that name.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly object target;
        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args)
        {
            // Finds the method by name alone in this stub; Unity matches the Java method's
            // signature built from the arguments' types.
            var m = target.GetType().GetMethod(methodName);
            if (m == null) throw new Exception("AndroidJavaException: java.lang.NoSuchMethodError: no method with name='" + methodName + "'");
            m.Invoke(target, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static UnityPlayerActivity activity;
        readonly string className;
        public AndroidJavaClass(string className) : base(null) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                if (activity == null) activity = new UnityPlayerActivity();
                return (T)(object)new AndroidJavaObject(activity);
            }
            throw new Exception("AndroidJavaException: java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }
    }
}
