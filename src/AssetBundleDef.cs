public static class AssetBundleDef {
	//------------------------------------------
	// 種類
	//------------------------------------------
	/// <summary>
	/// 種類
	/// </summary>
	public enum eKind {
		/// <summary>
		/// Values count up from 0 in declaration order, so inserting a kind shifts every later
		/// value. Add new kinds just before NUM.
		/// </summary>
		TEX_OTHER = 0, // テクスチャ：その他.
		TEX_TITLE_BG, // タイトルビューのビッグチュタン.
		TEX_BANNER, // タイトルのバナー.
		SE_DATA, // SEデータ.
		BGM_DATA, // BGMデータ.
		TEX_BOMDRA, // テクスチャ：ボムドラ.
		EFFECT, // エフェクト.
		MOD_BG, // モデル：ビッグキャラ.
		MOD_BG_LOW, // モデル：ビッグキャラ低画質.
		MOD_GROUND, // モデル：村の地下部分.
		MOD_TOWN, // モデル：村の住民.
		MOD_VO, // モデル：ボムドラ,TUIB王国.
		MOD_FACI, // モデル：施設一式.
		MOD_ANIME, // アニメ：アニメーション.
		MOD_SOLDIER, // モデル：兵士.
		MOD_SOLDIER_LOW, // モデル：兵士.
		MOD_WEAPON, // モデル：武具.
		MOD_ENEMY, // モデル：敵.
		MOD_SPIRIT, // モデル：精霊.
		TEX_SPIRIT_C, // テクスチャ：精霊詳細.
		TEX_SPIRIT_D, // テクスチャ：ダンジョンの絵等.
        TEX_CHARA_B,    // テクスチャ：キャラ絵.
        TEX_STORY,      // テクスチャ：ストーリー.
        TEX_STORY_CHR,  // テクスチャ：ストーリーの人物の絵.
		VOICE_CHARA, //キャラボイス
		VOICE_ENEMY, //敵ボイス
		VOICE_STORY, //ストーリーボイス
		/// <summary>
		/// NUM = 27, the number of kinds above.
		/// </summary>
		NUM,
	};

	// エフェクトのアセットバンドル番号
	public enum eEffectBundleGroup {
		BATTLE = 0,
	};
}
