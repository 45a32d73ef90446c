// Stand-in for UnityEngine.Debug.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
        }
    }
}
