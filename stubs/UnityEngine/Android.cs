// Stand-in for the device's Java side (AndroidJavaClass/AndroidJavaObject): prints each call with its
// arguments. A payment answers unpaid; sign-in answers with the account in the player's settings
// (Engine.Device["account"]). Both answers go back through UnitySendMessage to the named object.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string method, params object[] args)
        {
            Debug.Log("[Java] " + className + "." + method + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
            string target = args.Length > 0 ? args[args.Length - 1] as string : null;
            if (target == null) return;
            if (method == "Login")
            {
                string account;
                Engine.Device.TryGetValue("account", out account);
                UnitySendMessage(target, "OnLogin", account ?? "");
            }
            else if (method == "Pay" || method == "Order")
                UnitySendMessage(target, "OnPay", "fail");
        }
        public T GetStatic<T>(string field)
        {
            Debug.Log("[Java] " + className + "." + field);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
        public void Dispose() { }

        /// <summary>UnityPlayer.UnitySendMessage: the Java side's answer to a named object.</summary>
        static void UnitySendMessage(string target, string method, string message)
        {
            GameObject go = GameObject.Find(target);
            if (go != null) go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
