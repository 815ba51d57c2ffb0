/*
 * Thin static wrappers over Unity services: garbage collection with optional unloading of unused
 * assets, resource loading and unloading, logging that is either always on or limited to debug
 * builds, a one-frame coroutine wait, and a WWW request wrapper. The keyboard part keeps shared
 * static state: KeyBoard_SetCooldown arms a frame counter, KeyBoard_Update must run once per frame
 * to count it down, and KeyBoard_IsCooldown reports whether frames remain.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Unityの機能の呼び出し口（リソース、ログ、GC、キーボード入力の制御、WWW）
/// </summary>
public static class UnityTool
{
	/// <summary>入力欄に付けるコントロール名（nullなら各入力欄のID）</summary>
	public static string s_keyboard_use_controlname = null;
	/// <summary>最後に入力欄へ付けたコントロール名</summary>
	public static string s_keyboard_lastuse_controlname = null;

	/// <summary>キーボードを閉じてから入力欄を再び出すまでのフレーム数</summary>
	private const int KEYBOARD_COOLDOWN_FRM = 10;
	/// <summary>
	/// Zero means no cooldown. After KeyBoard_SetCooldown, KeyBoard_IsCooldown stays true until the
	/// tenth KeyBoard_Update call that follows it.
	/// </summary>
	private static int s_keyboard_cooldown = 0;

	/// <summary>ガベージコレクト. unload_assets なら使われていないアセットも解放する</summary>
	public static void GC_Collect( string caller, bool unload_assets = true )
	{
		GC.Collect();
		// UnloadUnusedAssets returns an AsyncOperation, and that operation is discarded here, so
		// unloading may still be running when this method returns.
		if( unload_assets ){
			Resources.UnloadUnusedAssets();
		}
	}

	public static UnityEngine.Object Resources_Load( string path )
	{
		return Resources.Load( path );
	}

	public static void Resources_UnloadAsset( UnityEngine.Object obj )
	{
		Resources.UnloadAsset( obj );
	}

	/// <summary>常に出すログ</summary>
	public static void Forced_Log( string message )
	{
		Debug.Log( message );
	}

	/// <summary>デバッグビルドでだけ出すログ</summary>
	public static void Debug_Log( string message )
	{
		if( Debug.isDebugBuild ){
			Debug.Log( message );
		}
	}

	//------------------------------------------
	// キーボード（入力欄）
	//------------------------------------------
	/// <summary>入力欄を一定フレーム出さない（開いているキーボードを閉じさせる）</summary>
	public static void KeyBoard_SetCooldown()
	{
		s_keyboard_cooldown = KEYBOARD_COOLDOWN_FRM;
	}

	public static bool KeyBoard_IsCooldown()
	{
		return s_keyboard_cooldown > 0;
	}

	public static void KeyBoard_ResetCooldown()
	{
		s_keyboard_cooldown = 0;
	}

	public static void KeyBoard_SetControlName( string name )
	{
		s_keyboard_use_controlname = name;
	}

	/// <summary>毎フレーム呼ぶ</summary>
	public static void KeyBoard_Update()
	{
		if( s_keyboard_cooldown > 0 ){
			// Stops at zero, so any number of idle frames never drives the counter negative.
			s_keyboard_cooldown--;
		}
	}

	//------------------------------------------
	// コルーチンの待ち（1フレーム）
	//------------------------------------------
	public static IEnumerator Yield_Return_WaitForAssetBundle()
	{
		// Yields null, which Unity resumes on the next frame; the URL wait below does the same.
		yield return null;
	}

	public static IEnumerator Yield_Return_WaitForUrlRequest()
	{
		yield return null;
	}

	/// <summary>
	/// WWWの包み
	/// </summary>
	public class WWWEx
	{
		private WWW m_WWW;

		public WWWEx( string url )
		{
			m_WWW = new WWW( url );
		}

		public WWWEx( string url, byte[] post_data )
		{
			m_WWW = new WWW( url, post_data );
		}

		public WWWEx( string url, WWWForm form )
		{
			m_WWW = new WWW( url, form );
		}

		private WWWEx( WWW www )
		{
			m_WWW = www;
		}

		/// <summary>キャッシュにあればキャッシュから、無ければダウンロードしてキャッシュする</summary>
		public static WWWEx LoadFromCacheOrDownload( string url, int version )
		{
			return new WWWEx( WWW.LoadFromCacheOrDownload( url, version ) );
		}

		public bool IsDone()			{ return m_WWW.isDone; }
		public string Error()			{ return m_WWW.error; }
		public string Text()			{ return m_WWW.text; }
		public byte[] Bytes()			{ return m_WWW.bytes; }
		public AssetBundle AssetBundle(){ return m_WWW.assetBundle; }
		public string Url()				{ return m_WWW.url; }
		public float Progress()			{ return m_WWW.progress; }
		public float UploadProgress()	{ return m_WWW.uploadProgress; }

		public TextureChain CreateTextureChain()
		{
			return TextureChain.CreateTextureChain( m_WWW.texture );
		}

		public void Dispose()
		{
			// Releases the wrapped WWW, so read the accessors above before calling this.
			m_WWW.Dispose();
		}
	}
}
