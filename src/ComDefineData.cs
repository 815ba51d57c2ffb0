using UnityEngine;

// 共通テーブルクラス.
internal static class ComDefineData {
	//------------------------------------------------------------------
	// 共通定義情報テーブル.
	//------------------------------------------------------------------

	// 操作系.
	public const int BUTTON_CUR_OVER_FRM=6;			//タッチからカーソル非表示までの時間(30fps).
	/// <summary>
	/// At 30fps, 20 frames is about 0.67 seconds, and the 6-frame cursor delay is 0.2 seconds.
	/// </summary>
	public const int BUTTON_TOUCH_LONG_FRM=20;		//ロングタッチ認識までの時間(30fps).
	
	//------------------------------------------------------------------
	// 共通画像参照テーブル.
	// UnityTool/Font_All.prefab
	//------------------------------------------------------------------

	// 色指定(COLOR_XXXX).
	public static Color[] m_FontColor=new Color[]{
		new Color(1,1,1),			//COLOR_WHITE,		// 白.
		new Color(0,0,0),			//COLOR_BLACK,		// 黒.
		new Color(1,1,0),			//COLOR_YELLOW,		// 黄.
		new Color(1,0,0),			//COLOR_RED,			// 赤.
		new Color(0,0,1),			//COLOR_BLUE,		// 青.
		new Color(0,1,0),			//COLOR_GREEN,		// 緑.
		new Color(1,0,1),			//COLOR_MAZENTA,	// 紫.
	};

	// リッチテキスト色指定(COLOR_XXXX).
	public static string[] m_RichTextColor={
		"white",			//COLOR_WHITE,		// 白.
		"black",			//COLOR_BLACK,		// 黒.
		"yellow",			//COLOR_YELLOW,		// 黄.
		"red",				//COLOR_RED,			// 赤.
		"blue",				//COLOR_BLUE,		// 青.
		"lime",				//COLOR_GREEN,		// 緑.
		"magenta",			//COLOR_MAZENTA,	// 紫.
	};

	// ボタングレーアウト(m_ButtonGrayOut の添字).
	public enum eButtonColot {
		IGNORE = 0,		//BUTTON_GRAYOUT_NORMAL
		GRAY,			//BUTTON_GRAYOUT_GRAY
	};

	// ボタングレーアウト.
	public static Color[] m_ButtonGrayOut=new Color[]{
		new Color(1.0f, 1.0f, 1.0f, 1.0f),	//BUTTON_GRAYOUT_NORMAL			// 通常.
		new Color(0.6f, 0.6f, 0.6f, 1.0f),	//BUTTON_GRAYOUT_GRAY			// グレーアウト（有効時）.
		new Color(0.3f, 0.3f, 0.3f, 1.0f),	//BUTTON_GRAYOUT_GRAY_BASE		// グレーアウト（無効時）.
		new Color(0.2f, 0.2f, 0.2f, 1.0f),	//BUTTON_GRAYOUT_GRAY_TOUCH		// グレーアウト（タッチ時）.
	};

	// テキストデータ（同じメッセージ（大文字、小文字）で使い分けたいとき）.
	public static int[] m_FontDefColor={
		2,		//CHAR_COLOR_NORMAL=0,		// 通常.
		3,		//CHAR_COLOR_HIGHLIGHT,		// 強調.
	};
	/// <summary>
	/// This red is a little darker than the pure red at index 3 of m_FontColor. The m_FontDefColor
	/// entries 2 and 3 index those colour tables as yellow and red.
	/// </summary>
	public static Color m_TextRed=new Color(0.94f, 0, 0, 1.0f);
}
