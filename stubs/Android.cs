// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the game's Android
// activity behind "currentActivity": the platform's exit dialog, its music setting and billing. It
// answers as Android would, through the engine's message to the named object (UnitySendMessage).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Billing answers unpaid; only a test's own call may set this.
        public static bool paid;

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "exitGame":        // the player confirms the exit dialog
                case "isMusicEnaled":   // the platform's music is on
                    UnitySendMessage((string)args[0], (string)args[1], "true");
                    break;
                case "payinandroid":
                    UnitySendMessage("LoseMenu", "getAndroidMsg", paid ? "success" : "cancel");
                    break;
            }
        }

        static void UnitySendMessage(string objectName, string methodName, string message) =>
            GameObject.Find(objectName).SendMessage(methodName, message);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
