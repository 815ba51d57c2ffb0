// Stand-in for the Facebook SDK for Unity: no sign-in service is reached, nobody is ever logged in, and every callback says so.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { POST }
}

public class FBResult
{
	private readonly string m_Error;
	private readonly string m_Text;

	internal FBResult(string error, string text)
	{
		m_Error = error;
		m_Text = text;
	}

	public string Error { get { return m_Error; } }
	public string Text { get { return m_Text; } }
}

public static class FB
{
	private static bool s_Initialized;

	public static bool IsInitialized { get { return s_Initialized; } }
	/// <summary>
	/// This stub always returns false, so nobody is ever logged in; in the SDK it turns true after
	/// a successful login.
	/// </summary>
	public static bool IsLoggedIn { get { return false; } }
	public static string AccessToken { get { return string.Empty; } }
	public static string UserId { get { return string.Empty; } }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
	{
		s_Initialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>
	/// This stub never asks the user and always answers with a login error, where the SDK runs a
	/// real sign-in.
	/// </summary>
	public static void LogInWithPublishPermissions(string permissions, Action<FBResult> callback)
	{
		Answer(callback, "Login failed: no Facebook service can be reached.");
	}

	public static void LogOut()
	{
	}

	public static void ShareLink(string link, string title, string description, string photo_url, Action<FBResult> callback)
	{
		Answer(callback, "Share failed: nobody is logged in to Facebook.");
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> form)
	{
		Answer(callback, "Graph request " + method + " " + query + " failed: nobody is logged in to Facebook.");
	}

	/// <summary>The answer comes on the next frame, after the call has returned.</summary>
	private static void Answer(Action<FBResult> callback, string error)
	{
		if (callback == null) return;
		FBAnswer answer = new GameObject("FBAnswer").AddComponent<FBAnswer>();
		answer.m_Callback = callback;
		answer.m_Result = new FBResult(error, string.Empty);
	}
}

internal class FBAnswer : MonoBehaviour
{
	internal Action<FBResult> m_Callback;
	internal FBResult m_Result;

	private void Update()
	{
		Destroy(gameObject);
		m_Callback(m_Result);
	}
}
