// Stand-in for Unity's Android bridge: no Java side; a proxy's Invoke calls its C# method by name,
// as Unity does when Java calls the interface.
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual object Invoke(string methodName, object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method.Invoke(this, args);
        }
    }
}
