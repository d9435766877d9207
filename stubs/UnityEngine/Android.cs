// Stand-in for Unity's bridge to the Android Java side (not the Java side itself): each call is printed
// with class, method and arguments, and answers default values. What Java sends back comes through
// UnitySendMessage, which the player's `send` command does.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        protected void Print(string method, object[] args)
        {
            Debug.Log("Java " + className + "." + method + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
        }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default(T);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
