/*
 * Answers fixed questions about the running app. Each Chk method compares Application.platform
 * against Unity's RuntimePlatform values, and ChkPhone and ChkPc combine those checks. Frame
 * timing and the base layout size are constants. The public version is a packed integer that is
 * turned into dotted text. The protocol number is only handed on to ComVersion. The only runtime
 * state is the device model name, which a static initializer reads the first time the class is
 * used.
 */
using UnityEngine;

/// <summary>
/// アプリ実行環境
/// 実行プラットフォームの判定、フレームレート、画面の基準サイズ、バージョン番号を返す
/// </summary>
public static class AppEnv
{
	/// <summary>画面の基準サイズ（レイアウトはこのサイズで組まれている）</summary>
	public const float BaseWidth = 960.0f;
	public const float BaseHeight = 640.0f;
	/// <summary>
	/// Evaluates to 960 / 640 = 1.5, a width-to-height ratio.
	/// </summary>
	public const float BaseAspect = BaseWidth / BaseHeight;

	/// <summary>
	/// 公開バージョン番号. ComVersion.ChkApriVersion と同じ詰め方（1.8.0 = 10800）で、
	/// 起動時のプロトコル番号の既定値と揃えている
	/// </summary>
	public const int PubVersionNo = 10800;

	/// 1秒あたりのフレーム数
	private const int FRAME_RATE = 30;

	/// <summary>端末のモデル名（ログイン時にサーバーへ送る）</summary>
	public static string m_AndroidName = SystemInfo.deviceModel;

	/// <summary>WEBプレイヤーか</summary>
	public static bool ChkWebPlayer()
	{
		// Both web player targets count as web, whichever desktop OS hosts them.
		return Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
	}

	/// <summary>スタンドアローン（PC用の単体プレイヤー）か</summary>
	public static bool ChkStandAlone()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.LinuxPlayer;
	}

	/// <summary>iOSか</summary>
	public static bool ChkIos()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	/// <summary>Androidか</summary>
	public static bool ChkAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	/// <summary>Windows端末（Windows Phone）か</summary>
	public static bool ChkWindows()
	{
		return Application.platform == RuntimePlatform.WP8Player;
	}

	/// <summary>PS Vitaか</summary>
	public static bool ChkPsVita()
	{
		return Application.platform == RuntimePlatform.PSP2;
	}

	/// <summary>スマートフォン（タッチ操作の端末）か</summary>
	public static bool ChkPhone()
	{
		// Only the three touch platforms count as phones; PS Vita, the web players and the
		// standalone players are excluded.
		return ChkIos() || ChkAndroid() || ChkWindows();
	}

	/// <summary>PC（マウス操作: WEBプレイヤー、スタンドアローン）か</summary>
	public static bool ChkPc()
	{
		return ChkWebPlayer() || ChkStandAlone();
	}

	/// <summary>フレームレート</summary>
	public static int GetFrameRate()
	{
		return FRAME_RATE;
	}

	/// <summary>1フレームの秒数</summary>
	public static float GetFrameSec()
	{
		// At 30 frames per second this is about 0.0333 seconds.
		return 1.0f / FRAME_RATE;
	}

	/// <summary>プロトコル番号の設定（ComVersionへ渡す）</summary>
	public static void SetProtocolVerNo( int ver )
	{
		ComVersion.SetProtocolVerNo( ver );
	}

	/// <summary>公開バージョンの文字列（10800 → "1.8.0"）</summary>
	public static string GetPubVersionNoString()
	{
		// Unpacks the version as major*10000 + minor*100 + patch. For 10800 the parts are 1, 8 and
		// 0, giving "1.8.0". Parts are not zero-padded, so 11205 gives "1.12.5".
		return (PubVersionNo / 10000).ToString() + "." + ((PubVersionNo % 10000) / 100).ToString() + "." + (PubVersionNo % 100).ToString();
	}

	/// <summary>端末内の保存先のルート（末尾に "/" 付き）</summary>
	public static string GetStorageRootPath()
	{
		return Application.persistentDataPath + "/";
	}
}
