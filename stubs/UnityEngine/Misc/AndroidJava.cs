// Stand-in for the engine's Android Java bridge: there is no Java VM on this host; calls are logged, as the SDK
// stand-ins log theirs, and answer defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        [ThreadStatic]
        static bool s_Logging;

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }
        public T GetStatic<T>(string fieldName) { Log(fieldName, null); return default(T); }
        public void Dispose() { }

        /// <summary>Logs the call; a call made while logging (by a log handler) is not logged again.</summary>
        void Log(string member, object[] args)
        {
            if (s_Logging) return;
            s_Logging = true;
            try { Debug.Log("[Android stand-in] " + m_ClassName + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")")); }
            finally { s_Logging = false; }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }


}
