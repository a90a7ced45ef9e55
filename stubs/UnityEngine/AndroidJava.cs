// Stands in for Unity's Android Java bridge (AndroidJavaClass / AndroidJavaObject) off a phone. The class
// "com.unity3d.player.UnityPlayer" gives its "currentActivity". On it, billing ("Order") answers as the
// phone's SDK does, with UnitySendMessage(receiver, "OrderBack", "result,itemId") on a later frame:
// result 0 (not paid) unless a test set an answer for "Order". Every other call fails as off a phone
// (an exception) unless a test set an answer for that method, which is then returned.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        /// <summary>The name of the GameObject that carries RunSdk, which billing answers are sent to.</summary>
        const string ReceiverName = "Client";

        /// <summary>The Java class name this object stands for.</summary>
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>For a test: calls of the method answer this value from now on ("Order": the payment result).</summary>
        public static void SetAnswer(string method, object value)
        {
            answers[method] = value;
        }

        /// <summary>For a test: forgets every answer set, so calls fail again and orders answer unpaid.</summary>
        public static void ClearAnswers()
        {
            answers.Clear();
        }

        /// <summary>Calls a Java method without a result.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "Order")
            {
                object result;
                if (!answers.TryGetValue(methodName, out result)) result = 0;
                AndroidJavaMessageCourier.Send(ReceiverName, "OrderBack", result + "," + args[0]);
                return;
            }
            Answer(methodName);
        }

        /// <summary>Calls a Java method and returns its result.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Answer(methodName);
        }

        /// <summary>Reads a static field of the Java class.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new Exception("AndroidJavaObject: " + className + "." + fieldName + " is only available on an Android phone");
        }

        object Answer(string methodName)
        {
            object value;
            if (answers.TryGetValue(methodName, out value)) return value;
            throw new Exception("AndroidJavaObject: " + className + "." + methodName + " is only available on an Android phone");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// Delivers the messages that the Java side sends to Unity (UnitySendMessage): queued during a frame,
    /// sent with SendMessage to the named GameObject in a later frame's Update. Lives on its own GameObject.
    /// </summary>
    internal class AndroidJavaMessageCourier : MonoBehaviour
    {
        static AndroidJavaMessageCourier instance;

        readonly List<(int frame, string objectName, string methodName, string message)> queue =
            new List<(int, string, string, string)>();

        internal static void Send(string objectName, string methodName, string message)
        {
            if (instance == null)
            {
                instance = new GameObject("AndroidJavaMessages").AddComponent<AndroidJavaMessageCourier>();
            }
            instance.queue.Add((Time.frameCount, objectName, methodName, message));
        }

        void Update()
        {
            while (queue.Count > 0 && queue[0].frame < Time.frameCount)
            {
                var m = queue[0];
                queue.RemoveAt(0);
                GameObject receiver = GameObject.Find(m.objectName);
                if (receiver == null)
                {
                    Debug.Log("UnitySendMessage: object " + m.objectName + " not found");
                    continue;
                }
                receiver.SendMessage(m.methodName, m.message);
            }
        }
    }
}
