// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) as on a machine without Android:
// calls do nothing and answer default values; an object asked for answers a blank object so chains go on.
namespace UnityEngine {
    public class AndroidJavaObject : System.IDisposable {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
        public T GetStatic<T>(string fieldName) { return Blank<T>(); }
        public void Dispose() { }

        internal static T Blank<T>() {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
