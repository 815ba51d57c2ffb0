// A plain stand-in for the Unity engine: input and device services of a standalone player with no touch screen; Android calls reach only a registered plugin stand-in.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// No keys reach the player loop here unless the host types them; the mouse rests at the origin with its buttons up unless
	// the host moves it.
	public static class Input
	{
		static Vector3 s_MousePosition;
		static bool s_MouseDown;
		static int s_MouseChangeFrame = -1;

		// ---- host API: not Unity's; used by tests and the start program ----
		/// <summary>Moves the mouse to a screen point (origin bottom left) and holds or lets go of the left button, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool down)
		{
			s_MousePosition = position;
			if (down != s_MouseDown) s_MouseChangeFrame = Time.frameCount;
			s_MouseDown = down;
		}

		static string s_InputString = "";
		static int s_InputFrame = -1;
		/// <summary>Types text on the keyboard in the current frame (Input.inputString; '\b' is backspace).</summary>
		public static void SetInputString(string text) { s_InputString = text ?? ""; s_InputFrame = Time.frameCount; }
		public static string inputString { get { return s_InputFrame == Time.frameCount ? s_InputString : ""; } }

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && s_MouseChangeFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_MouseDown && s_MouseChangeFrame == Time.frameCount; }
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetKey(KeyCode key) { return false; }
	}

	public class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
	}

	// A Java class answers only through the stand-in registered for its simple name (its public methods take
	// the calls of the same name); any other Java class draws on nothing.
	public class AndroidJavaObject
	{
		// ---- host API: not Unity's; used by the start program and by tests ----
		/// <summary>Registers the stand-in of a plugin's Java class, found by the stand-in's class name.</summary>
		public static void RegisterJavaClass(object standIn) { s_StandIns[standIn.GetType().Name] = standIn; }
		static readonly System.Collections.Generic.Dictionary<string, object> s_StandIns = new System.Collections.Generic.Dictionary<string, object>();

		object m_Target;

		public AndroidJavaObject(string className, params object[] args) { s_StandIns.TryGetValue(className.Substring(className.LastIndexOf('.') + 1), out m_Target); }
		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args)); }
		public T GetStatic<T>(string fieldName) { return default(T); }

		object Invoke(string methodName, object[] args)
		{
			System.Reflection.MethodInfo method = m_Target == null ? null : m_Target.GetType().GetMethod(methodName);
			return method == null ? null : method.Invoke(method.IsStatic ? null : m_Target, args);
		}
		static T Result<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) != typeof(AndroidJavaObject)) return (T)value;
			AndroidJavaObject obj = new AndroidJavaObject("");
			obj.m_Target = value;
			return (T)(object)obj;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
