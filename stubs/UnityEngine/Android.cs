// Stand-in for Unity's bridge to Android (AndroidJavaClass) and for Java's
// com.unity3d.player.UnityPlayer. A "Java class" here is the C# class of the same full name in this
// assembly; a message sent to Unity is queued and delivered on a later frame, as Unity does.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = Type.GetType(className);
            if (type == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (method == null)
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return (T)method.Invoke(null, args);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            UnitySendMessage(gameObject, methodName, message, 0);
        }

        /// <summary>For the SDK stand-in: the message is sent that many seconds later.</summary>
        internal static void UnitySendMessage(string gameObject, string methodName, string message, float delay)
        {
            Engine.Post(gameObject, methodName, message, delay);
        }
    }
}
