using UnityEngine;

/// <summary>
/// GUI表示系のDepth一覧.
/// </summary>
internal static class ComGUIData {
	//------------------------------------------
	// 深度
	//------------------------------------------
	/// <summary>
	/// 深度
	/// </summary>
	public enum eDepth {
		/// <summary>
		/// Values run 0 to 8 in declaration order, and NUM = 9. Reordering changes the number each
		/// layer gets.
		/// </summary>
		ACCESS_ICON = 0, // 通信アイコン.
		FADER, // フェーダー.
		SCENE_LIMIT_PRI, // 各シーンでの最前面の設定.
		CHAT_FONT, // 文字画像.
		CHAT_WINDOW, // チャットウインドウ.
		UNION_MAKE, // 結盟申請.
		PLAYER_INFO, // プレイヤー情報.
		RESULT_LOG, // バトルログ.
		DEBUG_MAP, // デバックメニュー.
		NUM
	};
}
