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
		public static string ReceiverName = "Client";

		/// <summary>The Java class name this object stands for.</summary>
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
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
				object itemId = args.Length > 0 ? args[0] : 0;
				AndroidJavaMessageCourier.Send(ReceiverName, "OrderBack", System.Convert.ToInt32(result) + "," + itemId);
				return;
			}
			Answer(methodName);
		}

		/// <summary>Calls a Java method and returns its result.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Answer(methodName));
		}

		/// <summary>Reads a static field of the Java class.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
				&& typeof(T) == typeof(AndroidJavaObject))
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

		static T Convert<T>(object value)
		{
			if (value == null || value is T) return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T));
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

		readonly List<string[]> queue = new List<string[]>();
		readonly List<int> queuedFrames = new List<int>();

		internal static void Send(string objectName, string methodName, string message)
		{
			if (instance == null)
			{
				instance = new GameObject("AndroidJavaMessages").AddComponent<AndroidJavaMessageCourier>();
			}
			instance.queue.Add(new string[] { objectName, methodName, message });
			instance.queuedFrames.Add(Time.frameCount);
		}

		void Update()
		{
			while (queue.Count > 0 && queuedFrames[0] < Time.frameCount)
			{
				string[] message = queue[0];
				queue.RemoveAt(0);
				queuedFrames.RemoveAt(0);
				GameObject receiver = GameObject.Find(message[0]);
				if (receiver == null)
				{
					Debug.Log("UnitySendMessage: object " + message[0] + " not found");
					continue;
				}
				receiver.SendMessage(message[1], message[2]);
			}
		}
	}
}
