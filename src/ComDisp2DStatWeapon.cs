/*
 * Drives a weapon status panel from request to teardown. A request method records the weapon and
 * which effects to play, and then ContMain, called every frame, waits for the texture packs,
 * builds the layout units with InitFlashData and keeps the panel updated. ContUpdateMain fills the
 * panel through SetWeaponParam whenever the requested weapon number differs from the shown one. It
 * also advances the rank-up, level-up gauge and skill-up effects, loads the spirit image and steps
 * the weapon model viewer. Touches are held back by a short wait after opening, by shared windows,
 * by the favourite request flow and by the model viewer. SetEraseReq lowers the request, and
 * ContMain then waits for the close motion and calls SetFinish to release textures and reset
 * state.
 */
using System;
using UnityEngine;

public class ComDisp2DStatWeapon
{
	/// <summary>
	/// Indexes into both m_SpriteAnime and m_SwfView, and NUM sizes those arrays in the
	/// constructor. WEP_LV is the experience gauge on the base panel, and the others live in the
	/// level-up effect unit. LVUP_SKL01 to LVUP_SKL03 must stay consecutive and in this order,
	/// because several loops walk that range and map it to skill indices 0 to 2.
	/// </summary>
	private enum eAnime
	{
		WEP_LV=0,
		SOL_LV,
		LVUP_SKL01,
		LVUP_SKL02,
		LVUP_SKL03,
		LVUP_AEGIS,
		LVUP_GAUGE,
		PARTICLE,
		RANKUP,
		NUM,	
	};
	
	//!< ファボ登録ステップ
	enum eFavoriteStep
	{
		/// <summary>
		/// Steps of the favourite toggle, advanced by ContFavoriteUpdate on each ContMain. POPUP
		/// waits on the shared confirm window, POPSKIP sends the request on the next call, and
		/// ACCESS polls the request until it succeeds. Any step other than NONE makes
		/// ContFavoriteUpdate return true, which blocks panel touches for that frame.
		/// </summary>
		NONE = 0,
		POPUP,
		POPSKIP,
		ACCESS,
		
		NUM,
	};
	
	public enum eInputType
	{
		/// <summary>
		/// NONE is the idle state. Button callbacks set EXIT or WEAPON_MODEL. ContUpdateMain turns
		/// WEAPON_MODEL into a model-viewer start and clears it, while EXIT stays set until
		/// SetFinish resets it, and the InputType property exposes the current value meanwhile.
		/// </summary>
		NONE=0,
		EXIT,
		SKILL_INFO,
		WEAPON_MODEL,
		NUM,
	};
	
	enum eModelStep
	{
		/// <summary>
		/// The numeric order matters. ContWeaponModelUpdate advances with ++, ContMain hides the
		/// panel for any value above FADEOUT1, and ChkWeaponModelDisp compares against DISP. The
		/// button callbacks test the step against 0, which is NONE.
		/// </summary>
		NONE=0,
		INIT,
		FADEOUT1,
		DISP,
		FADEOUT2,
		FINISH,
		NUM,
	};
	
	const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CENTER;
	/// <summary>
	/// Counted once per ContMain. While the value is at the full 6 the wait holds for as long as a
	/// touch is down. After release, that frame and the next four (counts 5 down to 1) still block
	/// touches, and touches pass on the fifth frame after release, when the count reaches 0.
	/// </summary>
	const int INPUT_START_KEEP_CNT = 6;	// 親画面からの入力中間処理対策
	/// <summary>
	/// Sets how many star views InitFlashData creates and SetWeaponParam toggles. Star index i
	/// binds to layout node icon_common_unit_star_(i+1), so stars 0 to 6 use nodes 1 to 7.
	/// </summary>
	const int RARE_MAX = 7;	// レアリティ最大値
	
	// レイアウト用
	const string BASE_NAME = "-1";
	/// <summary>
	/// Keys under which m_InfoView stores its units. The base panel is fetched by BASE_NAME in most
	/// methods, LVUP_NAME holds the effect animations, and the three ANIM names are the motion host
	/// and the open and close motions that SetAnime plays on it.
	/// </summary>
	const string LVUP_NAME = "LVUP_NAME";
	const string ANIM_BASE = "UNIT_ANIM_BASE";
	const string ANIM_OPEN = "UNIT_ANIM_OPEN";
	const string ANIM_CLOSE = "UNIT_ANIM_CLOSE";
	//!< label
	const string LABEL_RARITY_STAR = "l_rarity_star";								//!< レア度
	/// <summary>
	/// These label strings are the keys each control is stored under inside the unit; the layout
	/// node paths are given separately in InitFlashData. The D, P, G, S and B frame and background
	/// views come in pairs, and SetWeaponParam hides all ten and then shows the one pair picked by
	/// rarity colour.
	/// </summary>
	const string LABEL_UNIT_GROUND_D = "l_unit_ground_d";							//!< キャラ背景ダイヤ
	const string LABEL_UNIT_GROUND_P = "l_unit_ground_p";							//!< キャラ背景プラチナ
	const string LABEL_UNIT_GROUND_G = "l_unit_ground_g";							//!< キャラ背景ゴールド
	const string LABEL_UNIT_GROUND_S = "l_unit_ground_s";							//!< キャラ背景シルバー
	const string LABEL_UNIT_GROUND_B = "l_unit_ground_b";							//!< キャラ背景ブロンズ
	const string LABEL_FAVORITE_LOCK = "l_lock";									//!< ファボ登録
	const string LABEL_FAVORITE_UNLOCK = "l_unlock";								//!< ファボ登録解除
	const string LABEL_ABS_FRAME_D = "l_abs_frame_d";								//!< 絶対ラインダイヤ
	const string LABEL_ABS_FRAME_P = "l_abs_frame_p";								//!< 絶対ラインプラチナ
	const string LABEL_ABS_FRAME_G = "l_abs_frame_g";								//!< 絶対ラインゴールド
	const string LABEL_ABS_FRAME_S = "l_abs_frame_s";								//!< 絶対ラインシルバー
	const string LABEL_ABS_FRAME_B = "l_abs_frame_b";								//!< 絶対ラインブロンズ
	const string LABEL_IMG_GROUND_1 = "l_img_ground_1";								//!< 背景
	const string LABEL_IMG_GROUND_2 = "l_img_ground_2";								//!< 背景
	//!< image
	const string LABEL_IMAGE_WEP_KIND = "l_img_wep_kind";							//!< 武器種類
	//!< text
	const string LABEL_TEXT_WEP_NAME = "l_txt_wep_name";							//!< 武器名
	const string LABEL_TEXT_WEP_LEVEL = "l_txt_wep_level";							//!< レベル
	const string LABEL_TEXT_WEP_COST = "l_txt_wep_cost";							//!< コスト値

	const string LABEL_TEXT_WEP_HP = "l_txt_wep_hp";								//!< HP値
	const string LABEL_TEXT_WEP_ATK = "l_txt_wep_atk";								//!< 攻撃力値
	const string LABEL_TEXT_WEP_DEF = "l_txt_wep_def";								//!< 防御力値
	const string LABEL_TEXT_WEP_HEAL = "l_txt_wep_heal";							//!< 回復力値
	const string LABEL_TEXT_WEP_SELL = "l_txt_wep_sell";							//!< 売却価格値
	const string LABEL_TEXT_WEP_SELL2 = "l_txt_wep_sell2";							//!< 売却価格値 2
	const string LABEL_TEXT_WEP_COST_CONST = "l_txt_wep_cost_const";				//!< コスト補正値
	const string LABEL_TEXT_WEP_HP_CONST = "l_txt_wep_hp_const";					//!< HP補正値
	const string LABEL_TEXT_WEP_ATK_CONST = "l_txt_wep_atk_const";					//!< 攻撃力補正値
	const string LABEL_TEXT_WEP_DEF_CONST = "l_txt_wep_def_const";					//!< 防御力補正値
	const string LABEL_TEXT_WEP_HEAL_CONST = "l_txt_wep_heal_const";				//!< 回復力補正値
	const string LABEL_TEXT_WEP_SKILL1 = "l_txt_wep_skill1";						//!< スキル1
	const string LABEL_TEXT_WEP_SKILL2 = "l_txt_wep_skill2";						//!< スキル2
	const string LABEL_TEXT_WEP_SKILL3 = "l_txt_wep_skill3";						//!< スキル3
	const string LABEL_TEXT_WEP_SKL_LV1 = "l_txt_wep_skl_lv1";						//!< スキルLv1
	const string LABEL_TEXT_WEP_SKL_LV2 = "l_txt_wep_skl_lv2";						//!< スキルLv2
	const string LABEL_TEXT_WEP_SKL_LV3 = "l_txt_wep_skl_lv3";						//!< スキルLv3
	const string LABEL_TEXT_WEP_SKL_LVH1 = "l_txt_wep_skl_lvh1";					//!< スキルLv見出し1
	const string LABEL_TEXT_WEP_SKL_LVH2 = "l_txt_wep_skl_lvh2";					//!< スキルLv見出し2
	const string LABEL_TEXT_WEP_SKL_LVH3 = "l_txt_wep_skl_lvh3";					//!< スキルLv見出し3
	const string LABEL_TEXT_WEP_SKL_DTL1 = "l_txt_wep_skl_dtl1";					//!< スキル詳細1
	const string LABEL_TEXT_WEP_SKL_DTL2 = "l_txt_wep_skl_dtl2";					//!< スキル詳細2
	const string LABEL_TEXT_WEP_SKL_DTL3 = "l_txt_wep_skl_dtl3";					//!< スキル詳細3
	const string LABEL_TEXT_WEP_SKL_COST1 = "l_txt_wep_skl_cost1";					//!< スキルコスト値1
	const string LABEL_TEXT_WEP_SKL_COST2 = "l_txt_wep_skl_cost2";					//!< スキルコスト値2
	const string LABEL_TEXT_WEP_SKL_COST3 = "l_txt_wep_skl_cost3";					//!< スキルコスト値3
	const string LABEL_IMG_WEP_SKL_COST1 = "l_img_wep_skl_cost1";					//!< スキルコスト印1
	const string LABEL_IMG_WEP_SKL_COST2 = "l_img_wep_skl_cost2";					//!< スキルコスト印2
	const string LABEL_IMG_WEP_SKL_COST3 = "l_img_wep_skl_cost3";					//!< スキルコスト印3
	const string LABEL_IMG_WEP_SKL_ICON1 = "l_img_wep_skl_icon1";					//!< スキルアイコン1
	const string LABEL_IMG_WEP_SKL_ICON2 = "l_img_wep_skl_icon2";					//!< スキルアイコン2
	const string LABEL_IMG_WEP_SKL_ICON3 = "l_img_wep_skl_icon3";					//!< スキルアイコン3
	//!< レベルアップ
	const string LABEL_TEXT_WEP_LV_UP = "l_txt_wep_lv_up";							//!< レベル
	const string LABEL_TEXT_WEP_COST_UP = "l_txt_wep_cost_up";						//!< コスト値

	const string LABEL_TEXT_WEP_HP_UP = "l_txt_wep_hp_up";							//!< HP値
	const string LABEL_TEXT_WEP_ATK_UP = "l_txt_wep_atk_up";						//!< 攻撃力値
	const string LABEL_TEXT_WEP_DEF_UP = "l_txt_wep_def_up";						//!< 防御力値
	const string LABEL_TEXT_WEP_HEAL_UP = "l_txt_wep_heal_up";						//!< 回復力値
	const string LABEL_TEXT_WEP_COST_UP_B = "l_txt_wep_cost_up_b";					//!< コスト値

	const string LABEL_TEXT_WEP_HP_UP_B = "l_txt_wep_hp_up_b";						//!< HP値
	const string LABEL_TEXT_WEP_ATK_UP_B = "l_txt_wep_atk_up_b";					//!< 攻撃力値
	const string LABEL_TEXT_WEP_DEF_UP_B = "l_txt_wep_def_up_b";					//!< 防御力値
	const string LABEL_TEXT_WEP_HEAL_UP_B = "l_txt_wep_heal_up_b";					//!< 回復力値
	//　スキルレベルアップ
	const string LABEL_TEXT_WEP_SKILL_UP1 = "l_txt_wep_skill_up1";					//!< スキルLvアップ表記1
	const string LABEL_TEXT_WEP_SKILL_UP2 = "l_txt_wep_skill_up2";					//!< スキルLvアップ表記2
	const string LABEL_TEXT_WEP_SKILL_UP3 = "l_txt_wep_skill_up3";					//!< スキルLvアップ表記3

	
	FontObject.PrefabObject m_PrefabFont1;
	FontObject.PrefabObject m_PrefabFont2;
	
	//!< 武器モデル
	VillageDispWeaponModel m_WeaponModel;
	
	//!< 通信
	ComNetReqWeaponFavorite m_NetFavorite;
	
	//!< dialog
	nsComDisp2DScreen.Disp2DScreen2 m_InfoView;
	//!< aegis
	ImageView2 m_AegisImageView;
	
	/// <summary>
	/// Shared with the info view and the close button. ContMain clears its check list each frame
	/// and calls Update only when touches are allowed, which is how all the input blocking in this
	/// class takes effect.
	/// </summary>
	Layout2TouchManager m_TouchManager;
	
	/// <summary>
	/// The sprite animations exist from the constructor on, but the SwfView2 slots are filled only
	/// by InitFlashData, so they stay null until the panel has opened once; SetAnime checks each
	/// slot for null before hiding it.
	/// </summary>
	SpriteAnime[] m_SpriteAnime;	// アニメ
	SwfView2[] m_SwfView;			// アニメ
	
	static readonly int[] m_CharaWeaponIcon =
	{
		0,	// 片刃
		1,	// 両刃
		3,	// 本体
		2,	// 盾
		5,	// スキル
	};
	VillageTextureAssetLoader m_TALoader;				//!< テクスチャロード用
	ComDisp2DStatWeapon.eInputType m_InputType;			//!< 入力種類
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CENTER;	//!< layer
	ComDisp2DStatWeapon.eModelStep m_ModelStep;			//!< モデルステップ
	ComDisp2DStatWeapon.eFavoriteStep m_FavoriteStep;	//!< ファボ登録
	/// <summary>
	/// A negative id means no owned-weapon lookup: GetOwnerWeapon then returns null unless external
	/// data is set, and the panel shows master data for m_WeaponNoReq alone.
	/// </summary>
	long m_WeaponId = -1;			//!< 武器ID
	/// <summary>
	/// Displayed and requested weapon numbers. ContUpdateMain calls SetWeaponParam whenever the two
	/// differ, and SetWeaponParam copies the request into the displayed value at its start.
	/// SetFinish puts the displayed value back to -1, so reopening the same weapon fills the panel
	/// again.
	/// </summary>
	int m_WeaponNoDisp = -1;		//!< 武器種類番号
	int m_WeaponNoReq = -1;			//!< 武器種類番号（リクエスト）
	int m_SpiritNo = -1;			//!< 精霊番号
	/// <summary>
	/// Level before a level-up effect. The level text, the starting stat texts and the arrow
	/// differences in ContLevelUpUpdate are all measured from it.
	/// </summary>
	int m_BeforeLevel = -1;			//!< 以前のレベル
	int m_SpiritLoadStep;			//!< 精霊読み込みシーケンス
	int m_InputStartKeepCnt;		//!< 親画面からの入力中間処理対策用ウェイト
	/// <summary>
	/// Levels the gauge animation has passed so far; the displayed level during the effect is
	/// m_BeforeLevel plus this. A positive value turns on the arrow texts in ContLevelUpUpdate.
	/// </summary>
	int m_AddLevel;					//!< レベルアップ用カウンタ
	int m_LevelUpAnimState;			//!< レベルアップ用ステート (0:開始前 1:開始直後 2:ループ)

	/// <summary>
	/// Previous level of each of the three passive skills. SetWeaponParam compares each one with
	/// the owned skill level to decide whether that skill shows a skill-up.
	/// </summary>
	int[] m_BeforeSkill;			//!< スキル表示用カウンタ
	int[] m_SkillAnimState;			//!< スキル用ステート (0:なし 1:開始直後 2:ループ)
	
	int m_BefRankLv;				//! ランクレベル表示前
	float m_LevelUpSec = 1f;		//!< 経験値ゲージUP時の秒数
	/// <summary>
	/// Gauge position whose fractional part is the fill of the current level. It starts at the
	/// fraction passed with the level-up request, grows each frame in ContLevelUpUpdate, and is cut
	/// to its integer part whenever a level is crossed.
	/// </summary>
	float m_ExpPer;					//!< 経験値ゲージ用変数

	/// <summary>
	/// m_DispFg turns true once InitFlashData has built the units and false again in SetFinish.
	/// m_DispReq is raised by the request methods and lowered by SetEraseReq, and ContMain opens or
	/// closes the panel when the two disagree.
	/// </summary>
	bool m_DispFg;					//!< 表示フラグ
	bool m_DispReq;					//!< 表示リクエストフラグ
	bool m_MyWeaponFg;				//!< 自分のアイテムを表示するかどうか
	/// <summary>
	/// Mirror of the owned weapon's favourite state, refreshed by SetWeaponParam. Every favourite
	/// request asks for its opposite, and it flips only after the request succeeds.
	/// </summary>
	bool m_RockFg;					//!< ファボ登録フラグ
	/// <summary>
	/// ContMain returns before drawing until this is true. It takes the result of LoadSpiritImage
	/// and is reset by SetFinish.
	/// </summary>
	bool m_AegisLoadedFg;			//!< 精霊ロード完了フラグ
	bool m_LevelUpFg;				//!< レベルアップ用フラグ
	bool m_LevelUpAnimFg;			//!< レベルアップアニメ用フラグ
	bool m_LevelUpSkipFg;			//!< レベルアップスキップフラグ
	bool m_RankUpFg;				//!< ランク値アップ演出フラグ
	bool[] m_SkillInheritFg;		//!< スキル継承表示フラグ
	/// <summary>
	/// Set by SetAnime for both open and close. While the panel is being erased, ContMain waits for
	/// the ANIM_BASE motion to stop before calling SetFinish, and clears this then.
	/// </summary>
	bool m_AnimFg;					//!< アニメフラグ
	/// <summary>
	/// When true, SetWeaponParam hides both favourite buttons. SetFinish resets it, so it lasts
	/// only until the current panel is torn down.
	/// </summary>
	bool m_NoFavoriteFg;			//!< 表示状態を強制的に非表示にする

	//!< 精霊ロード異常
	bool m_AegisLoadFailedFg;		//!< 精霊ロード失敗フラグ

	/// <summary>
	/// Set only by SetExternalDispReq; SetDispReq and SetFinish clear it. While set, GetOwnerWeapon
	/// returns it instead of looking up the user's list.
	/// </summary>
	OwnerWeapon m_OwnerWeaponExternal;		//!< 所有武器データ（外部データを使う場合）

	/// <summary>
	/// Creates the helpers and one sprite animation per slot, and registers both texture packs. The
	/// first ContMain with a pending request can then load them through LoadAndReference before
	/// InitFlashData builds the layout.
	/// </summary>
	public ComDisp2DStatWeapon()
	{
		m_NetFavorite = new ComNetReqWeaponFavorite();
		
		m_WeaponModel = new VillageDispWeaponModel();
	
		m_TouchManager = new Layout2TouchManager();
		m_InfoView = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);
		m_SpriteAnime = new SpriteAnime[(int)eAnime.NUM];
		m_SwfView = new SwfView2[(int)eAnime.NUM];
		// Texture references are grouped under this object's name for EndReference and Unload.
		m_TALoader = new VillageTextureAssetLoader(this.ToString());
		// Three slots for the three passive skills. The inherit flags have two slots because the
		// inherit effects cover only skills 2 and 3.
		m_BeforeSkill = new int[3];
		m_SkillAnimState = new int[3];
		m_SkillInheritFg = new bool[2];
		for (int i=0; i<m_SpriteAnime.Length; i++)
		{
			m_SpriteAnime[i] = new SpriteAnime();
		}
		for (int i=0; i<m_BeforeSkill.Length; i++)
		{
			m_BeforeSkill[i] = 0;
		}
		for (int i=0; i<m_SkillAnimState.Length; i++)
		{
			m_SkillAnimState[i] = 0;
		}
		for (int i=0; i<m_SkillInheritFg.Length; i++)
		{
			m_SkillInheritFg[i] = false;
		}
		
		m_TouchManager.Enable = true;
		// These pack names must match the TexUVPath entries given to the layouts in InitFlashData,
		// or the layouts would reference textures that were never loaded.
		m_TALoader.AddLoadLayoutTexture("info_unit_pack");
		m_TALoader.AddLoadLayoutUvList("info_unit_pack_uvlist");
		m_TALoader.AddLoadLayoutTexture("common_unit_pack");
		m_TALoader.AddLoadLayoutUvList("common_unit_pack_uvlist");
		
		m_PrefabFont1 = SystemManager.Instance.FontPrefab;
		m_PrefabFont2 = SystemManager.Instance.ShadowFontPrefab;
	}
	
	public ComDisp2DStatWeapon.eInputType InputType { get { return m_InputType; } }
	public bool DispFg { get { return m_DispFg; } }
	public bool DispReq { get { return m_DispReq; } }
	public bool LevelUpFg { get { return m_LevelUpFg; } }
	public bool LevelUpAnimeFg { get { return m_LevelUpAnimFg; } }

	/// <summary>
	/// 精霊ロード失敗フラグ
	/// </summary>
	public bool AegisLoadFailedFg { get { return m_AegisLoadFailedFg; } }
	
	//-----------------------------------------------------------

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart()
	{
		// Arms the same touch wait that ContMain sets when the panel opens, so a touch still held
		// from the parent screen is not taken as a button press here.
		m_InputStartKeepCnt = INPUT_START_KEEP_CNT;
	}
	
	/// <summary>
	/// 終了処理
	/// </summary>
	public void SetFinish()
	{
		// Tears down what InitFlashData and ContMain built: sprite animations, the spirit image,
		// the info view units and the texture references. The model viewer is finished only if a
		// model step is active, and the flags go back to their closed values.
		for (int i=0; i<m_SpriteAnime.Length; i++)
		{
			m_SpriteAnime[i].Delete();
		}
		m_AegisImageView.Clear();
		m_InfoView.Clear();
		m_TALoader.EndReference();
		m_TALoader.Unload();
		if (m_ModelStep != ComDisp2DStatWeapon.eModelStep.NONE)
		{
			m_WeaponModel.SetFinish();
			m_ModelStep = ComDisp2DStatWeapon.eModelStep.NONE;
		}
		m_InputType = ComDisp2DStatWeapon.eInputType.NONE;
		// Resetting the displayed number makes the next opening run SetWeaponParam again, even for
		// the same weapon.
		m_WeaponNoDisp = -1;
		m_DispFg = false;
		m_DispReq = false;
		m_AegisLoadedFg = false;
		m_NoFavoriteFg = false;
		m_OwnerWeaponExternal = null;
	}


	/// <summary>
	/// 初期化
	/// </summary>
	public void InitFlashData()
	{
		// Builds the units for one opening, after the textures are loaded. These are the base
		// panel with all labels and buttons, an effect unit one layer above it, a motion host that
		// wraps the base panel, and the open and close motion units.
		int unit_num;
		
		nsComDisp2DScreen.UnitLayoutPath unitlayout_path;
		nsComDisp2DScreen.UnitLayoutPath ef2_path;
		nsComDisp2DScreen.UnitLayoutPath anm_off_path;
		nsComDisp2DScreen.UnitLayoutPath anm_on_path;
		nsComDisp2DScreen.UnitLayoutPath anm_off2_path;
		
		unitlayout_path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_wp_layout",
			new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("info_unit_pack","info_unit_pack_uvlist"),
											  new nsComDisp2DScreen.TexUVPath("common_unit_pack","common_unit_pack_uvlist")});
		ef2_path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_ef2_layout",
			new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("info_unit_pack","info_unit_pack_uvlist")});
		anm_off_path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_off_layout",
			new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("info_unit_pack","info_unit_pack_uvlist")});
		// The close motion uses the same layout file as the motion host. Both motion units are
		// created without a texture list.
		anm_on_path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_on_layout",null);
		anm_off2_path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_off_layout",null);
	
		//---------------------------------------------------
		// ベースユニット
		unit_num = 5;
		// Indexed by the weapon kind value that SetWeaponParam passes to SetImageCtrlNo, so the
		// order of entries must follow those kind values.
		string[] UNIT_WEAPON_TYPE_ICON = 
		{ // 武器のアイコン名
			"icon_common_unit_kind_s_axe",
			"icon_common_unit_kind_s_sword",
			"icon_common_unit_kind_s_sheld",
			"icon_common_unit_kind_s_bow",
			"dummy",
			"icon_common_unit_kind_s_sword2",
		};
		
		// Indexed by the rarity colour index from GetRareToIdx, 0 for bronze up to 4 for diamond.
		// The order is the same as the cases of the switch in SetWeaponParam.
		string[] GROUND1_LIST = 
		{
			"parts_info_unit_back_bro_00",		//!< ブロンズ
			"parts_info_unit_back_sil_00",
			"parts_info_unit_back_gol_00",
			"parts_info_unit_back_pla_00",
			"parts_info_unit_back_dia_00",
		};
		string[] GROUND2_LIST = 
		{
			"parts_info_unit_back_bro_01",		//!< ブロンズ
			"parts_info_unit_back_sil_01",
			"parts_info_unit_back_gol_01",
			"parts_info_unit_back_pla_01",
			"parts_info_unit_back_dia_01",
		};
		const ViewBase2.eTouchState TOUCH_UP = ViewBase2.eTouchState.TOUCH_UP;
		const nsComDisp2DScreen.UnitLayout2.eDISP DISP_VISIBLE = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
		const nsComDisp2DScreen.UnitLayout2Define.ePresetSE SE_NONE = nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE;
		{
			nsComDisp2DScreen.UnitLayout2 unit;
			// Prefix node under which most panel parts sit in this layout. The favourite views and
			// buttons are addressed without it.
			const string w = "info_unit_wp_2";

			unit = m_InfoView.CreateUnit(
				BASE_NAME,
				new nsComDisp2DScreen.UnitLayoutResource(unitlayout_path),
				(uint)unit_num,
				m_Layer );
			unit.SetRootDisp(true);
			unit.SetTouchCheck(true);
			m_InfoView.SetDisp(true);
			m_InfoView.SetTouchCheck(true);
			
			// The close button is its own unit, attached into the BTN_CLOSE_ATTACH node of the
			// base panel so it moves with the panel. ContLevelUpUpdate disables it under that
			// attach name.
			ComCommBtnCloseUnitLayout2 btnclose = new ComCommBtnCloseUnitLayout2(m_InfoView);			// 閉じるボタン
			btnclose.CreateUnit(
				"BTN_CLOSE",
				-1,
				m_Layer,
				true,
				m_TouchManager,
				ContCbButtonExit );
			unit.AddRefView("BTN_CLOSE_ATTACH", new string[]{w,"common_hd_bt_close_s"},
				nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

			btnclose.AddToUnit(
				BASE_NAME,
				"BTN_CLOSE_ATTACH"
				);

			// レベル
			unit.AddTextCtrl("TXT_LV_HD", new string[]{w,"tx_info_unit_wp_lv_hd"}, "Lv.");

			// レア度
			for (int i=0; i<RARE_MAX; i++)
			{
				unit.AddRefView( LABEL_RARITY_STAR + i.ToString(),
				        new string[]{ w,
							"icon_common_unit_star_" + (i+1).ToString() }, nsComDisp2DScreen.UnitLayout2.eDISP.NONE );
			}
			
			// 絶対ライン
			unit.AddRefView(LABEL_ABS_FRAME_D, new string[]{w,"parts_info_unit_fr_dia_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_ABS_FRAME_P, new string[]{w,"parts_info_unit_fr_pla_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_ABS_FRAME_G, new string[]{w,"parts_info_unit_fr_gol_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_ABS_FRAME_S, new string[]{w,"parts_info_unit_fr_sil_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_ABS_FRAME_B, new string[]{w,"parts_info_unit_fr_bro_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_UNIT_GROUND_D, new string[]{w,"parts_info_unit_tex_dia_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_UNIT_GROUND_P, new string[]{w,"parts_info_unit_tex_pla_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_UNIT_GROUND_G, new string[]{w,"parts_info_unit_tex_gol_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_UNIT_GROUND_S, new string[]{w,"parts_info_unit_tex_sil_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_UNIT_GROUND_B, new string[]{w,"parts_info_unit_tex_bro_2"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
						
			// キャラ背景
			unit.AddImageCtrl(LABEL_IMG_GROUND_1, new string[]{w,"parts_info_unit_back_00"}, GROUND1_LIST, 0);
			unit.AddImageCtrl(LABEL_IMG_GROUND_2, new string[]{w,"parts_info_unit_back_01"}, GROUND2_LIST, 0);
						
			// ファボ
			unit.AddRefView(LABEL_FAVORITE_LOCK, new string[]{"btn_info_unit_lock"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView(LABEL_FAVORITE_UNLOCK, new string[]{"btn_info_unit_unlock"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			// Both buttons lead to the same step. Which way the favourite flag goes depends on
			// m_RockFg, not on which button was pressed.
			unit.AddButtonEvent("BTN_FAVORITE_LOCK", 0, new string[]{"btn_info_unit_lock","btn"}, TOUCH_UP, ContCbButtonLock,
				DISP_VISIBLE, SE_NONE, false, true);
			unit.AddButtonEvent("BTN_FAVORITE_UNLOCK", 1, new string[]{"btn_info_unit_unlock","btn"}, TOUCH_UP, ContCbButtonUnLock,
				DISP_VISIBLE, SE_NONE, false, true);
			
			// 武器モデルボタン
			Layout2TouchInfo touch_info_2;
			// The returned touch info is kept only to attach the window-open sound to the touch-up
			// event of the model button.
			touch_info_2 = unit.AddButtonEvent("BTN_AEGIS", 0, new string[]{w,"btn_info_model","btn"}, TOUCH_UP, ContCbButtonWeaponModel,
			                                   DISP_VISIBLE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE, false, true);
			touch_info_2.SetEventSe(TOUCH_UP, (int)ComSound.eSeList.WINDOW_OPEN);
			// 精霊用
			m_AegisImageView =
				unit.GetViewBase(new string[] {w,"dummy_info_unit_aegis"}, true) as ImageView2;
			
			// 種類
			unit.AddImageCtrl(LABEL_IMAGE_WEP_KIND, new string[]{w,"icon_common_unit_kind_s"}, UNIT_WEAPON_TYPE_ICON, 0);

			// 名前
			unit.AddTextCtrl(LABEL_TEXT_WEP_NAME, new string[]{w,"tx_info_unit_wp_name"}, null);

			// レベル
			unit.AddTextCtrl(LABEL_TEXT_WEP_LEVEL, new string[]{w,"tx_info_unit_wp_lv"}, null);

			// コスト
			unit.AddTextCtrl(LABEL_TEXT_WEP_COST, new string[]{w,"tx_info_unit_wp_cost"}, string.Empty);

			// HP
			unit.AddTextCtrl(LABEL_TEXT_WEP_HP, new string[]{w,"tx_info_unit_wp_vit"}, "---");
		
			// 攻撃力
			unit.AddTextCtrl(LABEL_TEXT_WEP_ATK, new string[]{w,"tx_info_unit_wp_atk"}, "---");
			
			// 防御力
			unit.AddTextCtrl(LABEL_TEXT_WEP_DEF, new string[]{w,"tx_info_unit_wp_def"}, "---");

			// 回復力
			unit.AddTextCtrl(LABEL_TEXT_WEP_HEAL, new string[]{w,"tx_info_unit_wp_rec"}, "---");
			
			// 売却金額
			unit.AddTextCtrl(LABEL_TEXT_WEP_SELL, new string[]{w,"tx_info_unit_wp_sold"}, string.Empty);

			// 売却金額 Hyphen
			unit.AddTextCtrl(LABEL_TEXT_WEP_SELL2, new string[]{w,"tx_info_unit_wp_sold2"}, string.Empty);

			// コスト
			unit.AddTextCtrl(LABEL_TEXT_WEP_COST_CONST, new string[]{w,"tx_info_unit_wp_cost_const"}, string.Empty);
			
			// HP 補正
			unit.AddTextCtrl(LABEL_TEXT_WEP_HP_CONST, new string[]{w,"tx_info_unit_wp_vit_const"}, string.Empty);
			
			// 攻撃力 補正
			unit.AddTextCtrl(LABEL_TEXT_WEP_ATK_CONST, new string[]{w,"tx_info_unit_wp_atk_const"}, string.Empty);
			
			// 防御力 補正
			unit.AddTextCtrl(LABEL_TEXT_WEP_DEF_CONST, new string[]{w,"tx_info_unit_wp_def_const"}, string.Empty);

			// 回復力 補正
			unit.AddTextCtrl(LABEL_TEXT_WEP_HEAL_CONST, new string[]{w,"tx_info_unit_wp_rec_const"}, string.Empty);
			
			// スキル名
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL1, new string[]{w,"tx_info_unit_wp_skill_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL2, new string[]{w,"tx_info_unit_wp_skill_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL3, new string[]{w,"tx_info_unit_wp_skill_3"}, string.Empty);

			// スキルレベル
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LV1, new string[]{w,"tx_info_unit_wp_skill_lv_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LV2, new string[]{w,"tx_info_unit_wp_skill_lv_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LV3, new string[]{w,"tx_info_unit_wp_skill_lv_3"}, string.Empty);
			
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LVH1, new string[]{w,"tx_info_unit_wp_skill_lv_hd_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LVH2, new string[]{w,"tx_info_unit_wp_skill_lv_hd_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_LVH3, new string[]{w,"tx_info_unit_wp_skill_lv_hd_3"}, string.Empty);
						
			// スキル詳細
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_DTL1, new string[]{w,"tx_info_unit_wp_skill_dtl_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_DTL2, new string[]{w,"tx_info_unit_wp_skill_dtl_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_DTL3, new string[]{w,"tx_info_unit_wp_skill_dtl_3"}, string.Empty);
			
			// スキルコスト値
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_COST1, new string[]{w,"tx_info_unit_wp_skill_cost_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_COST2, new string[]{w,"tx_info_unit_wp_skill_cost_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKL_COST3, new string[]{w,"tx_info_unit_wp_skill_cost_3"}, string.Empty);
			
			// レベルアップ表記
			unit.AddTextCtrl(LABEL_TEXT_WEP_LV_UP, new string[]{w,"tx_info_unit_wp_lv_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_COST_UP, new string[]{w,"tx_info_unit_wp_cost_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_HP_UP, new string[]{w,"tx_info_unit_wp_vit_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_ATK_UP, new string[]{w,"tx_info_unit_wp_atk_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_DEF_UP, new string[]{w,"tx_info_unit_wp_def_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_HEAL_UP, new string[]{w,"tx_info_unit_wp_rec_up"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_COST_UP_B, new string[]{w,"tx_info_unit_wp_cost_up_b"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_HP_UP_B, new string[]{w,"tx_info_unit_wp_vit_up_b"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_ATK_UP_B, new string[]{w,"tx_info_unit_wp_atk_up_b"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_DEF_UP_B, new string[]{w,"tx_info_unit_wp_def_up_b"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_HEAL_UP_B, new string[]{w,"tx_info_unit_wp_rec_up_b"}, string.Empty);
			
			// スキルレベルアップ表記
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL_UP1, new string[]{w,"tx_info_unit_wp_skill_lv_up_1"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL_UP2, new string[]{w,"tx_info_unit_wp_skill_lv_up_2"}, string.Empty);
			unit.AddTextCtrl(LABEL_TEXT_WEP_SKILL_UP3, new string[]{w,"tx_info_unit_wp_skill_lv_up_3"}, string.Empty);
			
			// 文字色
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_COST, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP_CONST, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK_CONST, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF_CONST, UnityEngine.Color.black);
			unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL_CONST, UnityEngine.Color.black);
			
			// スキルコスト印
			string[] icon = new string[]{LABEL_IMG_WEP_SKL_COST1, LABEL_IMG_WEP_SKL_COST2, LABEL_IMG_WEP_SKL_COST3};
			// Cost marks start hidden and are shown only for skills whose cost type is 18.
			for (int i=0; i<icon.Length; i++)
			{
				unit.AddRefView(icon[i], new string[]{w,"icon_common_unit_cost" + (i + 1).ToString()}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
			
			// スキルアイコン
			icon = new string[]{LABEL_IMG_WEP_SKL_ICON1, LABEL_IMG_WEP_SKL_ICON2, LABEL_IMG_WEP_SKL_ICON3};
			// Skill icons start hidden and become visible only when GetSkillTypeToIconNo returns a
			// value other than -1 for the skill.
			for (int i=0; i<icon.Length; i++)
			{
				unit.AddImageCtrl(icon[i], new string[]{w,"icon_common_unit_skill_" + (i+1).ToString()},
					ImageIdPurser.Instance.SkillIconList, 0);
				unit.SetImageCtrlDisp(icon[i], nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
			
			// 経験値ゲージ
			m_SpriteAnime[(int)eAnime.WEP_LV].SetAnime((int)eAnime.WEP_LV, nsCOMMON_UNIT.common_unit_anm_data.AnmList, 12);
			m_SpriteAnime[(int)eAnime.WEP_LV].UseAnimeMatrix = true;
			m_SwfView[(int)eAnime.WEP_LV] = unit.GetViewBase(new string[] {w,"common_unit_bar_wp"}, true) as SwfView2;
			m_SwfView[(int)eAnime.WEP_LV].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[(int)eAnime.WEP_LV].Sprite = m_SpriteAnime[(int)eAnime.WEP_LV];
			m_SwfView[(int)eAnime.WEP_LV].SetDisp(true);
		}
		//---------------------------------------------------
		// レベルアップアニメ用
		{
			nsComDisp2DScreen.UnitLayout2 unit;
			
			// Drawn one layer above the base panel with touch checks off, so the effects sit on
			// top without taking taps.
			unit = m_InfoView.CreateUnit(
				LVUP_NAME,
				new nsComDisp2DScreen.UnitLayoutResource(ef2_path),
				(uint)unit_num,
				m_Layer + 1 );
			unit.SetRootDisp(true);
			unit.SetTouchCheck(false);
			
			// スキルアップ表記
			int snum = 1;
			// Slot LVUP_SKL01 binds to node skil01_logo_anm, LVUP_SKL02 to skil02_logo_anm and
			// LVUP_SKL03 to skil03_logo_anm. All three start hidden until SetWeaponParam finds a
			// skill-up or inherit effect.
			for (int i=(int)eAnime.LVUP_SKL01; i<=(int)eAnime.LVUP_SKL03; i++)
			{
				m_SpriteAnime[i].SetAnime(3, nsINFO.info_anm_data.AnmList, 20);
				m_SpriteAnime[i].UseAnimeMatrix = true;
				m_SwfView[i] = unit.GetViewBase(new string[]{"skil0" + snum.ToString() + "_logo_anm"}, true) as SwfView2;
				m_SwfView[i].DrawGroup = Render2D.SpriteGroupType.Top;
				m_SwfView[i].Sprite = m_SpriteAnime[i];
				m_SwfView[i].SetDisp(false);
				snum++;
			}
			
			// パネルフラッシュ
			int ti = (int)eAnime.LVUP_AEGIS;
			m_SpriteAnime[ti].SetAnime(0, nsINFO.info_anm_data.AnmList, 20);
			m_SpriteAnime[ti].UseAnimeMatrix = true;
			m_SwfView[ti] = unit.GetViewBase(new string[]{"panel_flash"}, true) as SwfView2;
			m_SwfView[ti].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[ti].Sprite = m_SpriteAnime[ti];
			m_SwfView[ti].SetDisp(false);
			
			// レベルアップ表記
			ti = (int)eAnime.LVUP_GAUGE;
			m_SpriteAnime[ti].SetAnime(2, nsINFO.info_anm_data.AnmList, 20);
			m_SpriteAnime[ti].UseAnimeMatrix = true;
			m_SwfView[ti] = unit.GetViewBase(new string[]{"pl_lv_logp_anm"}, true) as SwfView2;
			m_SwfView[ti].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[ti].Sprite = m_SpriteAnime[ti];
			m_SwfView[ti].SetDisp(false);
			
			// パーティクル
			ti = (int)eAnime.PARTICLE;
			m_SpriteAnime[ti].SetAnime(5, nsINFO.info_anm_data.AnmList, 20);
			m_SpriteAnime[ti].UseAnimeMatrix = true;
			m_SwfView[ti] = unit.GetViewBase(new string[]{"info_particle"}, true) as SwfView2;
			m_SwfView[ti].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[ti].Sprite = m_SpriteAnime[ti];
			m_SwfView[ti].SetDisp(false);
			
			// ランクアップ
			ti = (int)eAnime.RANKUP;
			m_SpriteAnime[ti].SetAnime(6, nsINFO.info_anm_data.AnmList, 20);
			m_SpriteAnime[ti].UseAnimeMatrix = true;
			m_SwfView[ti] = unit.GetViewBase(new string[]{"info_rankup_logo"}, true) as SwfView2;
			m_SwfView[ti].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[ti].Sprite = m_SpriteAnime[ti];
			m_SwfView[ti].SetDisp(false);
		}
		
		//---------------------------------------------------
		{
			nsComDisp2DScreen.UnitLayout2 unit;

			// ベースユニットのアニメ
			unit = m_InfoView.CreateUnit(
				ANIM_BASE,
				new nsComDisp2DScreen.UnitLayoutResource(anm_off_path),
				(uint)unit_num,
				m_Layer );
			unit.SetRootDisp(true);
			unit.SetTouchCheck(true);
			
			// The base unit is attached to the animation node so open and close animations move
			// the whole panel.
			m_InfoView.AddUnit( ANIM_BASE,
				new string[]{"info_main_anm"},
				m_InfoView.GetUnit(BASE_NAME, true), true );

			// OPEN ANIM
			m_InfoView.CreateUnit(
				ANIM_OPEN,
				new nsComDisp2DScreen.UnitLayoutResource(anm_on_path),
				0,
				Render2DManager.eLayer.BOTTOM );
			// CLOSE ANIM
			m_InfoView.CreateUnit(
				ANIM_CLOSE,
				new nsComDisp2DScreen.UnitLayoutResource(anm_off2_path),
				0,
				Render2DManager.eLayer.BOTTOM );
		}
	}

	/// <summary>
	/// 戻るボタンコールバック
	/// </summary>
	void ContCbButtonExit(Layout2TouchInfo info)
	{
		// Buttons do nothing while the model viewer runs, because the panel buttons underneath
		// still get touch updates.
		if(m_ModelStep!=0)
			return;
		
		// Stops the rising gauge and level-up sounds so they do not go on after the panel is
		// closed.
		if(m_LevelUpFg)
			Sound.Instance.StopSeAll();
		
		// Starts the close motion and hides every effect right away. The real erase happens later
		// in ContUpdateMain once it sees EXIT and the model view and downloads are idle.
		SetAnime(false);
		m_InputType = ComDisp2DStatWeapon.eInputType.EXIT;
	}

	/// <summary>
	/// ファボ登録ボタンコールバック
	/// </summary>
	void ContCbButtonLock(Layout2TouchInfo info)
	{
		// Both favourite buttons only arm POPSKIP; ContFavoriteUpdate sends the request on the
		// next ContMain.
		if (m_ModelStep != 0) return;
		ComSound.PlaySe(ComSound.eSeList.CHANGE);
		m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.POPSKIP;
	}
	
	/// <summary>
	/// ファボ登録解除ボタンコールバック
	/// </summary>
	void ContCbButtonUnLock(Layout2TouchInfo info)
	{
		if (m_ModelStep != 0) return;
		ComSound.PlaySe(ComSound.eSeList.CHANGE);
		m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.POPSKIP;
	}
	
	/// <summary>
	/// 武器モデルボタンコールバック
	/// </summary>
	void ContCbButtonWeaponModel(Layout2TouchInfo info)
	{
		if (m_ModelStep != 0) return;
		// ContUpdateMain turns this into the INIT model step on its next run and clears the input.
		m_InputType = ComDisp2DStatWeapon.eInputType.WEAPON_MODEL;
	}

	/// <summary>
	/// パラメータ設定
	/// </summary>
	void SetWeaponParam()
	{
		// Fills the base panel for the requested weapon and starts the matching effects. It first
		// copies the requested number into the displayed one, so ContUpdateMain stops calling it
		// on later frames. Master data comes from ParamCommon by weapon number, and owned data
		// comes from GetOwnerWeapon. Effect state comes from the Init settings stored by the
		// request methods.
		int num, icon;
		nsComDisp2DScreen.UnitLayout2 unit;
		ParamWeapon param_weapon;
		OwnerWeapon owner_weapon;
		
		float[] exp_work = {0f,0f};
		bool[] skillUpFg = new bool[3];
		const float w100f = 100.0f;
		UnityEngine.Color syoukyakuKeiyoshi = new UnityEngine.Color(255f, 000f, 001f);
		int facilityConv, facilityLevel;
		int facilityType1, facilityType2, facilityType3, facilityType4;

		const int FAC_PLACEMENT_DISABLE = 0;	// 設置されていない
		
		// 精霊数設定（バグチェック）
		m_WeaponNoDisp = m_WeaponNoReq;
		// This condition can never be true, so the method always continues.
		if(0 <= m_WeaponNoDisp && m_WeaponNoDisp < 0)
		{
			return;
		}

		// 精霊番号取得
		if( m_MyWeaponFg == true )
		{
			// The spirit number comes from the owned weapon's data when showing the player's own
			// weapon, otherwise from the master data.
			m_SpiritNo = ComUser.GetWeaponIdToParamWeapon( m_WeaponId ).GetParam( ParamWeapon.SPIRIT_NO );
		}
		else
		{
			m_SpiritNo = ParamCommon.GetWeapon(m_WeaponNoDisp).GetParam(ParamWeapon.SPIRIT_NO);
		}
		
		// 共通データ
		param_weapon = ParamCommon.GetWeapon(m_WeaponNoDisp);
		owner_weapon = GetOwnerWeapon();
		
		ParamSkill param_skill = null;
		
		unit = m_InfoView.GetUnit(BASE_NAME, true);
		
		//!< レアリティ
		int wepRareNo = param_weapon.GetParam(ParamWeapon.RARITY);
		for (int iii = 0; iii < RARE_MAX; iii++)
		{
			// Star i is shown for every i up to the rarity value, so rarity 0 shows one star;
			// stars beyond RARE_MAX are never created.
			if (iii <= wepRareNo)
			{
				unit.SetRefViewDisp( LABEL_RARITY_STAR + iii.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				unit.SetRefViewDisp( LABEL_RARITY_STAR + iii.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
		
		// 絶対ライン
		int iro = ImageIdPurser.Instance.GetRareToIdx(wepRareNo, 0);

		// Every frame and background is hidden first, and then the switch shows one pair. A colour
		// index outside 0 to 4 leaves all ten hidden, while the background images below still
		// receive that index.
		unit.SetRefViewDisp(LABEL_ABS_FRAME_D,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_ABS_FRAME_P,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_ABS_FRAME_G,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_ABS_FRAME_S,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_ABS_FRAME_B,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_UNIT_GROUND_D,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_UNIT_GROUND_P,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_UNIT_GROUND_G,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_UNIT_GROUND_S,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit.SetRefViewDisp(LABEL_UNIT_GROUND_B,  nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		switch(iro)
		{
		case 0:	//!< ブロンズ
			unit.SetRefViewDisp(LABEL_ABS_FRAME_B,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp(LABEL_UNIT_GROUND_B,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			break;
		case 1:	//!< シルバー
			unit.SetRefViewDisp(LABEL_ABS_FRAME_S,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp(LABEL_UNIT_GROUND_S,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			break;
		case 2:	//!< ゴールド
			unit.SetRefViewDisp(LABEL_ABS_FRAME_G,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp(LABEL_UNIT_GROUND_G,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			break;
		case 3:	//!< プラチナ
			unit.SetRefViewDisp(LABEL_ABS_FRAME_P,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp(LABEL_UNIT_GROUND_P,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			break;
		case 4:	//!< ダイヤモンド
			unit.SetRefViewDisp(LABEL_ABS_FRAME_D,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp(LABEL_UNIT_GROUND_D,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			break;
		}

		// キャラ背景
		unit.SetImageCtrlNo(LABEL_IMG_GROUND_1, iro);
		unit.SetImageCtrlNo(LABEL_IMG_GROUND_2, iro);

		//!< 武器種類
		icon = param_weapon.GetParam(ParamWeapon.CHARA_KIND);
	
		//!< ファボ登録
		if (m_MyWeaponFg == true && m_LevelUpFg == false && m_NoFavoriteFg == false)
		{
			// Favourite buttons appear only for the player's own weapon when no level-up is
			// running and they are not suppressed. The lock view shows when the weapon is not a
			// favourite and the unlock view when it is.
			num = (owner_weapon != null && owner_weapon.FavoriteFg) ? 1 : 0;
			unit.SetRefViewDisp(LABEL_FAVORITE_LOCK, (nsComDisp2DScreen.UnitLayout2.eDISP)(num == 0 ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
			unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK, (nsComDisp2DScreen.UnitLayout2.eDISP)(num == 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
		}
		else
		{
			unit.SetRefViewDisp(LABEL_FAVORITE_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	
		// 種類
		unit.SetImageCtrlNo(LABEL_IMAGE_WEP_KIND, icon);
		
		// 名前
		if (owner_weapon!=null && owner_weapon.RankPoint>0)
		{
			// A weapon with rank points shows them after its name; for example, rank 3 gives the
			// name followed by +3. During a rank-up effect the suffix is wrapped in a colour tag.
			if (m_RankUpFg)
			{
				string sTmp = param_weapon.GetName() + "<color=#00cccc>+" + owner_weapon.RankPoint + "</color>";
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_NAME, sTmp);
			}
			else
			{
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_NAME, param_weapon.GetName() + "+" + owner_weapon.RankPoint);
			}
		}
		else
		{
			unit.SetTextCtrlTextData(LABEL_TEXT_WEP_NAME, param_weapon.GetName());
		}
		m_SwfView[(int)eAnime.RANKUP].SetDisp(false);

		// レベル
		num = m_LevelUpFg ? m_BeforeLevel : owner_weapon != null ? owner_weapon.Level : 0;
		// During a level-up the level shows the old value, which ContLevelUpUpdate then moves
		// forward; for example, old level 12 with limit 50 reads 12/50. With no owned weapon it
		// reads 0/0.
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_LEVEL, num.ToString() + "/" + (owner_weapon != null ? owner_weapon.LevelLimit : 0));
		// コスト
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_COST, param_weapon.GetParam(ParamWeapon.SALLY_COST).ToString());

		// 売却
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SELL, param_weapon.GetParam(ParamWeapon.SELL_PRICE).ToString());
		// The second sell value is derived from the rarity, not from the master sell price.
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SELL2, VillageDefine.GetSoldGetBlackScaleNum(wepRareNo).ToString());

		// 経験値ゲージの非表示
		m_SwfView[(int)eAnime.WEP_LV].SetDisp(false);
		
		{	// 施設補正確認
			// The weapon-type icon number doubles as the index into the facility tables, so both
			// must keep the same order.
			facilityConv  = VillageDefine.m_ConvWeaponToFacStrength[icon];
			// ChkFacPlacement gives 0 when the facility for this weapon kind is not placed, and
			// otherwise a level that serves as the table row below.
			facilityLevel = ComUser.ChkFacPlacement((eBuildType)facilityConv);
			facilityType1 = 0;
			facilityType2 = 0;
			facilityType3 = 0;
			facilityType4 = 0;
			
			// Bonus texts are written only when the facility is placed and the bonus is nonzero;
			// other labels keep whatever they held before.
			if(FAC_PLACEMENT_DISABLE<facilityLevel)
			{	// 施設ある。
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_COST_CONST, string.Empty);
				
				// Rows are facility levels and columns 0 to 3 are the HP, attack, defence and heal
				// bonuses, in the same order as the four labels written below. For example,
				// facility level 2 reads row 2 of the table for this weapon kind.
				facilityType1 = VillageDefine.m_FacLevelStrengthParam[icon][facilityLevel,0];
				facilityType2 = VillageDefine.m_FacLevelStrengthParam[icon][facilityLevel,1];
				facilityType3 = VillageDefine.m_FacLevelStrengthParam[icon][facilityLevel,2];
				facilityType4 = VillageDefine.m_FacLevelStrengthParam[icon][facilityLevel,3];
				
				if(facilityType1!=0)
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HP_CONST,("＋施設効果：" + facilityType1));
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP_CONST,syoukyakuKeiyoshi);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP_CONST, true);
				}
				if(facilityType2!=0)
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_ATK_CONST,("＋施設効果：" + facilityType2));
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK_CONST,syoukyakuKeiyoshi);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK_CONST, true);
				}
				if(facilityType3!=0)
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_DEF_CONST,("＋施設効果：" + facilityType3));
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF_CONST,syoukyakuKeiyoshi);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF_CONST, true);
				}
				if(facilityType4!=0)
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HEAL_CONST,("＋施設効果：" + facilityType4));
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL_CONST,syoukyakuKeiyoshi);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL_CONST, true);
				}
			}
		}
		
		
		// A null owned weapon means none is held, so stats, skills and the gauge stay at their
		// placeholder texts.
		if (owner_weapon != null)
		{	// OwnerWeaponがない場合は、武器の所持数が０の時となるのでパラメータ表示を行わない。
			// During a level-up the stats start at the old level and ContLevelUpUpdate shows the
			// gain as arrows.
			if (m_LevelUpFg==true)
			{
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HP, param_weapon.GetHitPoint(m_BeforeLevel, owner_weapon.RankPoint).ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_ATK, param_weapon.GetAtk(m_BeforeLevel, owner_weapon.RankPoint).ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_DEF, param_weapon.GetDef(m_BeforeLevel, owner_weapon.RankPoint).ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HEAL, param_weapon.GetMagAtk(m_BeforeLevel, owner_weapon.RankPoint).ToString());
			}
			else
			{
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HP, owner_weapon.Life.ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_ATK, owner_weapon.Atk.ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_DEF, owner_weapon.Def.ToString());
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HEAL, owner_weapon.MagAtk.ToString());
			}
			
			// A stat is recoloured when its value at the current level and rank differs from its
			// value at the old level and old rank. Unchanged stats keep their previous colour.
			if(m_RankUpFg)
			{	// ランク値アップ
				UnityEngine.Color kaizenLogColor = new UnityEngine.Color(000f, 204f, 204f);
				int hit, atk, def, mag;
				int befHit, befAtk, befDef, befMag;
				
				hit = param_weapon.GetHitPoint(owner_weapon.Level, owner_weapon.RankPoint);
				atk = param_weapon.GetAtk(owner_weapon.Level, owner_weapon.RankPoint);
				def = param_weapon.GetDef(owner_weapon.Level, owner_weapon.RankPoint);
				mag = param_weapon.GetMagAtk(owner_weapon.Level, owner_weapon.RankPoint);
				
				befHit = param_weapon.GetHitPoint(m_BeforeLevel, m_BefRankLv);
				befAtk = param_weapon.GetAtk(m_BeforeLevel, m_BefRankLv);
				befDef = param_weapon.GetDef(m_BeforeLevel, m_BefRankLv);
				befMag = param_weapon.GetMagAtk(m_BeforeLevel, m_BefRankLv);

				if(hit != befHit)
				{
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP, kaizenLogColor);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP, true);
				}
				if(atk != befAtk)
				{
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK, kaizenLogColor);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK, true);
				}
				if(def != befDef)
				{
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF, kaizenLogColor);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF, true);
				}
				if(mag != befMag)
				{
					unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL, kaizenLogColor);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL, true);
				}
			}
			else
			{	// 通常色に戻す
				unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP, UnityEngine.Color.black);
				unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK, UnityEngine.Color.black);
				unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF, UnityEngine.Color.black);
				unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL, UnityEngine.Color.black);
				
				unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP, false);
				unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK, false);
				unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF, false);
				unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL, false);
			}
		
			UnityEngine.Color skillUpColor = UnityEngine.Color.green;
			string skillUpLvStr = string.Empty;
			string[] skillUpLabel = new string[]{LABEL_TEXT_WEP_SKILL_UP1,LABEL_TEXT_WEP_SKILL_UP2,LABEL_TEXT_WEP_SKILL_UP3};
			for (int j=0; j<m_BeforeSkill.Length; j++)
			{	// スキルUPの為の状態確認
				// m_BeforeSkill defaults to 999, so a skill counts as raised only when a caller
				// passed a lower previous level.
				skillUpFg[j] = (m_BeforeSkill[j] < owner_weapon.GetSkillLevel(j));
				if (skillUpFg[j])
				{
					// The arrow label shows only the new level; for example, old level 2 and owned
					// level 3 gives →3. The level label itself is set back to the old level
					// further down.
					unit.SetTextCtrlTextData(skillUpLabel[j],"→" + owner_weapon.GetSkillLevel(j) );
					unit.SetTextCtrlColor(skillUpLabel[j],skillUpColor);
					unit.SetTextCtrlShadowOnForcibly(skillUpLabel[j],true);
				}
			}
		
			// Skill id 0 still shows a name, but level, detail, cost and icon need an id above 0.
			if( owner_weapon.PassSkill1_1 >= 0 )
			{	//!< スキル（受動１）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill1_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKILL1, param_skill.GetName() );
			}
			if( owner_weapon.PassSkill1_1 > 0 )
			{	//!< スキル（受動１）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill1_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LVH1, "Lv." );
				skillUpLvStr = owner_weapon.PassSkill1_2.ToString();
				
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV1, skillUpLvStr );
				if(skillUpFg[0])
				{	// スキル効果表示
					// A raised skill gets the green variant of its info text. Both variants use
					// the owned skill level.
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL1, param_skill.GetInfoText(owner_weapon.PassSkill1_2, true, 1, "green"));
				}
				else
				{	// スキル効果表示
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL1, param_skill.GetInfoText(owner_weapon.PassSkill1_2, true, 0, null));
				}
				unit.SetTextCtrlUseRichColor( LABEL_TEXT_WEP_SKL_DTL1 );
				
				if(skillUpFg[0])
				{
					// While a skill-up plays, the level label shows the old level and the "→"
					// label beside it shows the new one.
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV1,m_BeforeSkill[0].ToString());
					unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_LVH1, true);
					unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_LV1, true);
				}
				
				// Cost is shown only for cost calculation type 18: base times the table rate
				// divided by 100, e.g. 40 × 150 / 100 = 60.
				if( param_skill.GetParam( ParamSkill.CON_TYPE ) == 18 )
				{	// スキルのレベルアップのコスト
					int rykCst = param_skill.GetParam( ParamSkill.CON_TERM );
					int kyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill1_2 );
					int spotCst = (int)((rykCst*kyuCst)/w100f);
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST1, spotCst.ToString() );
					
					int befKyuCst = kyuCst;
					// The previous level's rate is looked up only on a skill-up above level 1; the
					// cost turns green only when that rate changed.
					if(skillUpFg[0] && 1<owner_weapon.PassSkill1_2)
					{	// 前レベルのコスト
						befKyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill1_2-1 );
					}
					
					// 技量が変化するとき加算色付ける -> 緑
					if(kyuCst!=befKyuCst)
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST1, skillUpColor);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST1, true);
					}
					else
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST1, UnityEngine.Color.white);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST1, true);
					}
					unit.SetRefViewDisp(LABEL_IMG_WEP_SKL_COST1,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}
				
				// スキルのアイコン
				icon = ImageIdPurser.Instance.GetSkillTypeToIconNo( param_skill );
				if (icon!=-1)
				{
					unit.SetImageCtrlDisp(LABEL_IMG_WEP_SKL_ICON1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					unit.SetImageCtrlNo(LABEL_IMG_WEP_SKL_ICON1, icon);
				}
			}

			if( owner_weapon.PassSkill2_1 >= 0 )
			{	//!< スキル（受動２）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill2_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKILL2, param_skill.GetName() );
			}
			if( owner_weapon.PassSkill2_1 > 0 )
			{	//!< スキル（受動２）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill2_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LVH2, "Lv." );
				skillUpLvStr = owner_weapon.PassSkill2_2.ToString();
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV2, skillUpLvStr );
				if(skillUpFg[1])
				{	// スキル効果表示
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL2, param_skill.GetInfoText(owner_weapon.PassSkill2_2, true, 1, "green") );
				}
				else
				{	// スキル効果表示
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL2, param_skill.GetInfoText(owner_weapon.PassSkill2_2, true, 0, null) );
				}
				unit.SetTextCtrlUseRichColor( LABEL_TEXT_WEP_SKL_DTL2 );
				
				if(skillUpFg[1])
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV2,m_BeforeSkill[1].ToString());
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LVH2, true);
					unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV2, true);
				}
				

				if( param_skill.GetParam( ParamSkill.CON_TYPE ) == 18 )
				{	// スキルのレベルアップのコスト
					int rykCst = param_skill.GetParam( ParamSkill.CON_TERM );
					int kyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill2_2 );
					int spotCst = (int)((rykCst*kyuCst)/w100f);
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST2, spotCst.ToString() );

					int befKyuCst = kyuCst;
					if(skillUpFg[1] && 1<owner_weapon.PassSkill2_2)
					{	// 前レベルのコスト
						befKyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill2_2-1 );
					}
					// 技量が変化するとき加算色付ける -> 緑
					if(kyuCst!=befKyuCst)
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST2, skillUpColor);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST2, true);
					}
					else
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST2, UnityEngine.Color.white);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST2, true);
					}
					unit.SetRefViewDisp(LABEL_IMG_WEP_SKL_COST2,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}
				
				// スキルのアイコン
				icon = ImageIdPurser.Instance.GetSkillTypeToIconNo( param_skill );
				if (icon!=-1)
				{
					unit.SetImageCtrlDisp(LABEL_IMG_WEP_SKL_ICON2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					unit.SetImageCtrlNo(LABEL_IMG_WEP_SKL_ICON2, icon);
				}
			}

			if( owner_weapon.PassSkill3_1 >= 0 )
			{	//!< スキル（受動３）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill3_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKILL3, param_skill.GetName() );
			}
			if( owner_weapon.PassSkill3_1 > 0 )
			{	//!< スキル（受動３）
				param_skill = ParamCommon.GetSkill( owner_weapon.PassSkill3_1 );
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LVH3, "Lv." );
				skillUpLvStr = owner_weapon.PassSkill3_2.ToString();
				unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV3, skillUpLvStr );
				if(skillUpFg[2])
				{	// スキル効果表示
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL3, param_skill.GetInfoText(owner_weapon.PassSkill3_2, true, 1, "green") );
				}
				else
				{	// スキル効果表示
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL3, param_skill.GetInfoText(owner_weapon.PassSkill3_2, true, 0, null) );
				}
				unit.SetTextCtrlUseRichColor( LABEL_TEXT_WEP_SKL_DTL3 );
				
				if(skillUpFg[2])
				{
					unit.SetTextCtrlTextData(LABEL_TEXT_WEP_SKL_LV3,m_BeforeSkill[2].ToString());
					unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_LVH3, true);
					unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_LV3, true);
				}
				
				if( param_skill.GetParam( ParamSkill.CON_TYPE ) == 18 )
				{	// スキルのレベルアップのコスト
					int rykCst = param_skill.GetParam( ParamSkill.CON_TERM );
					int kyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill3_2 );
					int spotCst = (int)((rykCst*kyuCst)/w100f);
					unit.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST3, spotCst.ToString() );

					int befKyuCst = kyuCst;
					if(skillUpFg[2] && 1<owner_weapon.PassSkill3_2)
					{	// 前レベルのコスト
						befKyuCst = ComUser.GetSkillLevelUpDataCostPerTbl( param_skill.GetParam( ParamSkill.LVLUP_COST ), owner_weapon.PassSkill3_2-1 );
					}
					// 技量が変化するとき加算色付ける -> 緑
					if(kyuCst!=befKyuCst)
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST3, skillUpColor);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST3, true);
					}
					else
					{
						unit.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_COST3, UnityEngine.Color.white);
						unit.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_SKL_COST3, true);
					}
					unit.SetRefViewDisp(LABEL_IMG_WEP_SKL_COST3,  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}
				
				// スキルのアイコン
				icon = ImageIdPurser.Instance.GetSkillTypeToIconNo( param_skill );
				if (icon!=-1)
				{
					unit.SetImageCtrlDisp(LABEL_IMG_WEP_SKL_ICON3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					unit.SetImageCtrlNo(LABEL_IMG_WEP_SKL_ICON3, icon);
				}
			}
		
			// 経験値ゲージ
			exp_work[0] = exp_work[1] = 0f;
			if (owner_weapon != null)
			{
				owner_weapon.AddExp(0, exp_work);
				// AddExp with 0 fills exp_work[0] with a level-plus-progress value; subtracting
				// the level leaves just the gauge fraction.
				exp_work[0] -= owner_weapon.Level;
			}
				
			// The gauge frame follows the current level's progress; for example, a weapon four
			// tenths of the way to its next level sets the gauge at 0.4.
			m_SpriteAnime[(int)eAnime.WEP_LV].PlayPerFrameFromLabel(0, 1, exp_work[0]);
			m_SwfView[(int)eAnime.WEP_LV].SetDisp(true);
		}
		
		// 現在 -> 後レベル、数値（コスト・HIT等）
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_LV_UP, string.Empty);
		// Arrow texts are cleared here. During a level-up, ContLevelUpUpdate writes them again
		// every frame.
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_COST_UP, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HP_UP, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_ATK_UP, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_DEF_UP, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HEAL_UP, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_COST_UP_B, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HP_UP_B, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_ATK_UP_B, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_DEF_UP_B, string.Empty);
		unit.SetTextCtrlTextData(LABEL_TEXT_WEP_HEAL_UP_B, string.Empty);

		// The particle effect loops whenever a weapon has been filled in, with or without a
		// level-up.
		m_SpriteAnime[(int)eAnime.PARTICLE].PlayLoopByLabel(0, 1);
		m_SwfView[(int)eAnime.PARTICLE].SetDisp(true);
		
		// ファボ登録
		m_RockFg = (owner_weapon != null) ? owner_weapon.FavoriteFg : false;

		if(m_RankUpFg)
		{	// ランクアップ表示
			// The rank-up logo plays once here, and ContRankUpUpdate switches it to its loop when
			// it ends.
			m_SpriteAnime[(int)eAnime.RANKUP].PlayOnceByLabel(0, 1);
			m_SwfView[(int)eAnime.RANKUP].SetDisp(true);
		}
		
		// レベルアップ演出
		m_LevelUpAnimState = 0;
		// The panel flash plays for either a level-up or any skill-up.
		if (m_LevelUpFg==true || skillUpFg[0]==true || skillUpFg[1]==true || skillUpFg[2]==true)
		{
			// For a skill-up without a level-up the flash plays once only, because the switch to
			// its loop is in ContLevelUpUpdate.
			m_SpriteAnime[(int)eAnime.LVUP_AEGIS].PlayOnceByLabel(0, 1);
			m_SwfView[(int)eAnime.LVUP_AEGIS].SetDisp(true);
		}
		
		// スキル演出
		for (int i=0; i<m_SkillAnimState.Length; i++)
		{
			// Every refill starts with all skill slots idle, so effects from an earlier weapon do
			// not carry over.
			m_SkillAnimState[i] = 0;
		}
		if (skillUpFg[0]==true || skillUpFg[1]==true || skillUpFg[2]==true)
		{
			icon = 0;
			// Animation slots LVUP_SKL01 to 03 map in order to skill indices 0 to 2.
			for (int i=(int)eAnime.LVUP_SKL01; i<=(int)eAnime.LVUP_SKL03; i++)
			{
				if (skillUpFg[icon] == true)
				{
					// Stopping first restarts the logo if a refill happens while an earlier effect
					// on the same slot is still playing.
					m_SpriteAnime[i].Stop();
					m_SpriteAnime[i].PlayOnceByLabel(0, 1);
					m_SwfView[i].SetDisp(true);
					m_SkillAnimState[icon] = 1;
				}
				icon++;
			}
		}
		
		// スキル継承演出
		if (m_SkillInheritFg[0]==true || m_SkillInheritFg[1]==true)
		{
			icon = 0;
			// Inherit flags cover only skills 2 and 3, so index 0 maps to slot LVUP_SKL02 and
			// skill state index 1.
			for (int i=(int)eAnime.LVUP_SKL02; i<=(int)eAnime.LVUP_SKL03; i++)
			{
				if (m_SkillInheritFg[icon] == true)
				{
					// Image 375 is replaced with 376 in the logo so the inherit effect reuses the
					// skill-up animation.
					m_SpriteAnime[i].ReplaceImage(375, 376);
					m_SpriteAnime[i].Stop();
					m_SpriteAnime[i].PlayOnceByLabel(0, 1);
					m_SwfView[i].SetDisp(true);
					m_SkillAnimState[icon + 1] = 1;
				}
				icon++;
			}
		}
		
		if (m_LevelUpFg==true)
		{
			// 経験値SE
			ComSound.PlaySe(ComSound.eSeList.EXP_UP);
		}
		
		// The skill sound plays once for any mix of skill-ups and inherit effects, in addition to
		// the experience sound for a level-up.
		if (skillUpFg[0]==true || skillUpFg[1]==true || skillUpFg[2]==true || m_SkillInheritFg[0]==true || m_SkillInheritFg[1]==true)
		{
			// スキルレベルアップSE
			ComSound.PlaySe(ComSound.eSeList.LEVEL_UP);
		}
	}

	/// <summary>
	/// スキルタイプ->アイコン画像のIDに変更
	/// </summary>
	/// <param name="type">Type.</param>
	int ConvSkillTypeToIconNo(eSkillType type)
	{
		// Maps the five listed skill types to icon numbers 0 to 4 and any other type to -1.
		int iconNum = -1;
		switch (type)
		{
		case eSkillType.PARAM_UP:		iconNum = 0;	break;
		case eSkillType.PARAM_DOWN:		iconNum = 1;	break;
		case eSkillType.ATTACK:			iconNum = 2;	break;
		case eSkillType.RECOVER:		iconNum = 3;	break;
		case eSkillType.AB_STATE:		iconNum = 4;	break;
		}
		
		return iconNum;
	}
	
	/// <summary>
	/// ファボUI表記更新
	/// </summary>
	void UpdateLockButton()
	{
		// Reapplies the favourite button visibility after a successful toggle, with the same lock
		// or unlock choice that SetWeaponParam makes.
		int num;
		OwnerWeapon owner_weapon;
		nsComDisp2DScreen.UnitLayout2 unit;
		
		owner_weapon = GetOwnerWeapon();
		unit = m_InfoView.GetUnit(BASE_NAME, true);
		if (m_MyWeaponFg == true && m_LevelUpFg == false)
		{
			num = (owner_weapon != null && owner_weapon.FavoriteFg) ? 1 : 0;
			unit.SetRefViewDisp(LABEL_FAVORITE_LOCK, (nsComDisp2DScreen.UnitLayout2.eDISP)(num == 0 ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
			unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK, (nsComDisp2DScreen.UnitLayout2.eDISP)(num == 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
		}
		else
		{
			unit.SetRefViewDisp(LABEL_FAVORITE_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	/// <summary>
	/// 精霊画像読み込み
	/// </summary>
	bool LoadSpiritImage()
	{
        // Returns true once no image is needed or the image is set. It returns false while
        // loading, after a failure and when the texture chain is null. ContUpdateMain stores the
        // result in m_AegisLoadedFg and keeps calling each frame until it is true.
        bool ret = true;

        // With no weapon number set this returns false, so the panel keeps waiting and does not
        // draw.
        if(0 <= m_WeaponNoDisp)
        {	// 精霊設定後処理開始
            ret = false;

            // The spirit is looked up from master data by displayed number here, not from
            // m_SpiritNo.
            int spirit_no = ParamCommon.GetWeapon( m_WeaponNoDisp ).GetParam( ParamWeapon.SPIRIT_NO );

            //!< 精霊ﾅｼ指定なら画像読み込みをしない
            if (spirit_no <= 0)
            {
                ret = true;
                return ret;
            }
            
            ParamSpirit param_spirit = ParamCommon.GetSpirit( spirit_no );
            string asset_name = param_spirit.GetAssetFileName();
            int container_id;
            string tex_filename;

            // Return 1 means loaded, 2 and 3 mean failure, anything else means still loading and
            // is retried every frame until it settles.
            switch (AssetBundleData.ContReadReq(asset_name, false))
            {
            case 1:	// 読み込み済み
                container_id = AssetBundleData.ChkFileName(asset_name, 1);
                // The spirit number is zero-padded to three digits; for example, spirit 7 gives
                // textures/sp_007_st_ca.
                tex_filename = string.Format("textures/sp_{0:D3}_st_ca", spirit_no);
                TextureChain chain = TextureChain.CreateTextureChain(
                    AssetBundleData.InitData(tex_filename, container_id));
				// A null chain leaves ret false, so the whole read is tried again on the next
				// frame.
				if(chain == null)
				{
					break;
				}
				
                // 切り抜き範囲の指定
                TexUVList uvlist = new TexUVList();
                uvlist.InitOneTexture(tex_filename, chain);
                UvData_And_Texture utext =
                    uvlist.GetUVDataAndTexture(tex_filename);
                int pval1 = param_spirit.GetParam( ParamSpirit.TEX_INFO_U );
                int pval2 = param_spirit.GetParam( ParamSpirit.TEX_INFO_V );
                int pval3 = param_spirit.GetParam( ParamSpirit.TEX_INFO_W );
                int pval4 = param_spirit.GetParam( ParamSpirit.TEX_INFO_H );
                // A custom crop is applied only when all four coordinates are nonzero; otherwise
                // the whole texture is used.
                if (pval1 != 0 && pval2 != 0 && pval3 != 0 && pval4 != 0)
                {
                    // Pixel coordinates become UV fractions, e.g. x 128 on a 512-wide texture
                    // gives u 0.25.
                    utext.uvdata.u = (float)pval1 / (float)chain.width;
                    utext.uvdata.v = (float)pval2 / (float)chain.height;
                    utext.uvdata.width = (float)pval3 / (float)chain.width;
                    utext.uvdata.height = (float)pval4 / (float)chain.height;
                    chain.wrapMode = TextureWrapMode.Clamp;
                }
                m_AegisImageView.SetTexture(utext, true);

                // テクスチャは参照済み（AB内のファイル）
                AssetBundleData.SetDeleteData(container_id, false, false);

                ret = true;
                break;
            case 2:	// 読み込み失敗
            case 3:	// 拡張子違い
                // A failed spirit load closes the panel; ContMain then skips the close animation
                // because of m_AegisLoadFailedFg.
                SetEraseReq();
                m_AegisLoadFailedFg = true;
                break;
            default:	// 読み込み中
                ComDispIcon.Instance.SetDispLoadingReq();
                break;
            }
        }

        return ret;
	}

	/// <summary>
	/// 武器モデル更新
	/// </summary>
	void ContWeaponModelUpdate()
	{
		// Advances the model viewer by one step per call. It fades out, starts the viewer once the
		// screen is dark, runs the viewer until it reports done, and then fades back in. NONE
		// matches no case, so nothing happens while the viewer is idle.
		switch (m_ModelStep)
		{
		case ComDisp2DStatWeapon.eModelStep.INIT:		// 消去開始
			Fader.StartFadeOutFast();
			m_ModelStep++;
			break;
		case ComDisp2DStatWeapon.eModelStep.FADEOUT1:
			// The model viewer starts only after the screen is fully dark, so the switch is not
			// visible.
			if (Fader.ChkFadeOut() == true)
			{	// 暗転し終わった
				int index;
				OwnerWeapon model_weapon = GetOwnerWeapon();
				// The model uses the owned weapon's number when one exists, and otherwise the
				// displayed number.
				index = (model_weapon != null) ? model_weapon.WeaponNo : m_WeaponNoDisp;
				m_WeaponModel.InitStart(index, -1, true);
				m_ModelStep++;
			}
			break;
		case ComDisp2DStatWeapon.eModelStep.DISP:		// 表示
			m_WeaponModel.ContMain();
			if (m_WeaponModel.ChkDispFinish() == true)
			{
				m_ModelStep++;
			}
			break;
		// FADEOUT2 only moves on, so the fade-in starts two calls after the viewer reports it is
		// done.
		case ComDisp2DStatWeapon.eModelStep.FADEOUT2:	// 完了
			m_ModelStep++;
			break;
		case ComDisp2DStatWeapon.eModelStep.FINISH:
			Fader.StartFadeInFast();
			m_ModelStep = ComDisp2DStatWeapon.eModelStep.NONE;
			// After returning from the model view the input wait restarts so the tap that closed
			// the viewer does not reach this panel.
			m_InputStartKeepCnt = INPUT_START_KEEP_CNT;
			break;
		}
	}
	
	//!< ---------------------------------------------------------
	//!< 【メイン処理】
	
	void ContUpdateMain()
	{
		// 武器番号チェック
		if (m_WeaponNoReq != m_WeaponNoDisp)
		{	// 現在表示してるのと、リクエストが異なる場合
			// Refills the panel when a new weapon number was requested. The rank, level and skill
			// effects, the spirit load, input handling and the model viewer then follow in that
			// order within the same call.
			SetWeaponParam();
		}

		if (m_RankUpFg)
		{	// ランクアップ表示更新
			ContRankUpUpdate();
		}
		
		// レベルアップ演出更新
		if (m_LevelUpFg == true)
		{
			ContLevelUpUpdate();
		}
		
		// スキル演出更新
		if (IsSkillAnim() == true)
		{
			ContSkillAnimUpdate();
		}

		// 精霊画像読み込み中
		if (m_AegisLoadedFg == false)
		{
			m_AegisLoadedFg = LoadSpiritImage();
		}
		
		// 入力チェック
		if (m_InputType == ComDisp2DStatWeapon.eInputType.WEAPON_MODEL)
		{	// モデル表示に移行
			// Setting INIT here lets ContWeaponModelUpdate at the end of this same call start the
			// fade-out.
			m_ModelStep = ComDisp2DStatWeapon.eModelStep.INIT;
			m_InputType = ComDisp2DStatWeapon.eInputType.NONE;
		}
	
		// 入力チェック
		if (m_InputType == ComDisp2DStatWeapon.eInputType.EXIT
			||ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{	// 終了
			// Closing waits until the model view is finished and no download is running; the
			// request stays set until then.
			if (m_ModelStep == ComDisp2DStatWeapon.eModelStep.NONE
				&& AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE)//!< ダウンロード中で無いとき
			{	// モデル表示中は抜けない
				// EXIT is not cleared here. Once the request is lowered, ContMain handles the
				// close motion and teardown.
				SetEraseReq();
			}
		}
		
		// 武器モデル更新
		ContWeaponModelUpdate();
	}

	/// <summary>
	/// ファボ登録の更新
	/// </summary>
	bool ContFavoriteUpdate()
	{
		// Returns false only when no favourite step is active. ContMain treats a true result as a
		// reason to block touches for the frame.
		bool ret = true;
		
		if (m_FavoriteStep == ComDisp2DStatWeapon.eFavoriteStep.NONE)
		{	// 無し
			
			// Returning true for any other step blocks panel input while the favourite flow runs.
			return ret=false;
		}

		// POPUP waits for the shared confirm window; the lock buttons go straight to POPSKIP.
		if (m_FavoriteStep == ComDisp2DStatWeapon.eFavoriteStep.POPUP)
		{	// 確認待ち
			switch( ComDisp2DMain.Window.GetComWindowInputButton() )
			{
			case ComDisp2DComWindow.eInputType.DECIDE :	//!< OK
				// The request asks for the opposite of the current favourite state; the local
				// state flips only after the server reports success.
				m_NetFavorite.Request(m_WeaponId, !m_RockFg);
				m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.ACCESS;
				break;
			case ComDisp2DComWindow.eInputType.CANCEL :	//!< CANCEL
				m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.NONE;
				break;
			}
		}
		else if (m_FavoriteStep == ComDisp2DStatWeapon.eFavoriteStep.POPSKIP)
		{	// 確認スキップ
			m_NetFavorite.Request(m_WeaponId, !m_RockFg);
			m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.ACCESS;
		}
		else if (m_FavoriteStep == ComDisp2DStatWeapon.eFavoriteStep.ACCESS)
		{	//　通信中
			// On failure or error the step stays at ACCESS, so input remains blocked while the
			// error page takes over.
			if (m_NetFavorite.ChkSuccess())
			{
				// Only after success does the local flag flip and the owned weapon record take the
				// new value; the buttons are then redrawn from that record.
				m_RockFg = !m_RockFg;
				GetOwnerWeapon().FavoriteFg = m_RockFg;
				UpdateLockButton();
				m_FavoriteStep = ComDisp2DStatWeapon.eFavoriteStep.NONE;
			}
			else if (m_NetFavorite.ChkFailed())
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetFavorite.ResultCode, m_NetFavorite.ErrorMessage);
			}
			else if (m_NetFavorite.ChkError())
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetFavorite.ResultCode, m_NetFavorite.ErrorMessage);
			}
		}
		
		return ret;
	}

	/// <summary>
	/// ランクアップ演出更新
	/// </summary>
	void ContRankUpUpdate()
	{
		// Once the one-shot rank-up logo has ended it is switched to its looping labels.
		// ContUpdateMain calls this every frame while m_RankUpFg is set.
		if(m_SpriteAnime[(int)eAnime.RANKUP].IsEnd())
		{
			m_SpriteAnime[(int)eAnime.RANKUP].PlayLoopByLabel(2,3);
		}
	}

	/// <summary>
	/// レベルアップ演出更新
	/// </summary>
	void ContLevelUpUpdate()
	{
		int add_level;
		int level_limit;
		int now_level;
		float gauge_per;
		float exp_add;
		bool level_up_se_flag;
		OwnerWeapon owner_weapon;
		nsComDisp2DScreen.UnitLayout2 unit;
		ParamWeapon param_weapon;
		
		// Runs each frame while m_LevelUpFg is set. It grows the gauge, detects each level
		// crossing, plays the level-up effects and sounds, and rewrites the arrow texts against
		// m_BeforeLevel. m_LevelUpAnimFg drops to false when the gauge reaches the owned state or
		// the level limit.
		unit = m_InfoView.GetUnit(BASE_NAME, true);
		param_weapon = ParamCommon.GetWeapon(m_WeaponNoDisp);
		
		add_level = 0;
		level_limit = 0;
		// When skipping, now_level starts from add_level, which is still 0 here; it is only
		// meaningful after the skip branch below overwrites it with the owned level.
		now_level = m_LevelUpSkipFg ? add_level : m_BeforeLevel + m_AddLevel;
		gauge_per = 0f;
		exp_add = 0f;
		level_up_se_flag = false;
		owner_weapon = null;
		// Gauge work happens only for an owned weapon id. A touch while the gauge is rising sets
		// the skip flag, the same as SetLevelUpSkipReq.
		if (m_WeaponId >= 0L)
		{
			if (m_LevelUpAnimFg == true)
			{
				// ゲージ演出スキップ
				if (GameInput.ChkTouchStart())
				{
					m_LevelUpSkipFg = true;
				}
			}
			
			owner_weapon = GetOwnerWeapon();
			add_level = owner_weapon.Level;
			level_limit = owner_weapon.LevelLimit;
			
			// 現在のゲージ
			gauge_per = m_ExpPer % 1f;
			// 加算
			if (m_LevelUpAnimFg == true)
			{
				// Gauge advance per frame as a fraction of one level: at 30 fps and m_LevelUpSec
				// 1, each frame adds 1/30, so one level fills in one second.
				float tmpVal = 100f / (m_LevelUpSec * AppEnv.GetFrameRate()) / 100f;
				m_ExpPer += tmpVal;
			}
			// ゲージの％を取得
			exp_add = m_ExpPer % 1f;
			
			{	// 加算後のレベル
				float tmpVal;
				tmpVal = (now_level + m_ExpPer);
				
				// レベルアップ判定
				if (now_level < add_level && gauge_per > exp_add)
				{
					// A crossing shows as the fraction wrapping round. For example, 0.98 plus
					// 0.033 gives 1.013, whose fraction 0.013 is below the previous 0.98, so one
					// more level is counted if the displayed level is still below the owned one.
					m_AddLevel++;
					//【MaxLevel時のゲージFULL補正】
					if (now_level + 1 == level_limit) now_level = level_limit;

					// Drops the fraction so the next level starts from an empty gauge instead of
					// carrying the overshoot.
					m_ExpPer = (int)m_ExpPer;
					exp_add = 0f;
					// レベルアップ演出
					PlayLevelUpAnime();
					// SEを停める
					Sound.Instance.StopSeAll();
					// レベルUP演出SE
					ComSound.PlaySe(ComSound.eSeList.LEVEL_UP);
					level_up_se_flag = true;
				}
				
				// スキップ要求
				if (m_LevelUpSkipFg)
				{
					// Skip jumps straight to the owned level; exp_add 100 marks a full gauge until
					// the end check below replaces it.
					m_AddLevel = add_level - m_BeforeLevel;
					now_level = add_level;
					tmpVal = (now_level + m_ExpPer);
					exp_add = 100f;
				}
				
				// Only once the displayed level reaches the owned level does the gauge stop at the
				// real experience ratio of the current level.
				if (now_level >= add_level)
				{	// 演出終了判定
					float[] exp_next = new float[2];
					owner_weapon.AddExp(0, exp_next);
					exp_next[0] -= owner_weapon.Level;
					
					// レベル上限に達した場合
					if (now_level == level_limit)
					{
						// At the level limit the gauge animation ends at once.
						exp_add = 0;
						exp_next[0] = 1;
						m_LevelUpAnimFg = false;
					}
					// The gauge stops when level plus progress reaches the owned level plus its
					// real ratio, e.g. owned level 5 at 0.4 stops at 5.4.
					if (tmpVal >= owner_weapon.Level + exp_next[0])
					{	// ゲージ到達
						exp_add = exp_next[0];
						m_LevelUpAnimFg = false;
					}
				}
				
				// レベルアップ後もゲージ加算中なら経験値SE
				if (level_up_se_flag && m_LevelUpAnimFg)
				{
					// A level crossing stops all sounds for the level-up sound, so the experience
					// sound is started again while the gauge keeps rising.
					ComSound.PlaySe(ComSound.eSeList.EXP_UP);
				}
			}
		}
		
		// アニメ演出
		if (m_LevelUpAnimFg == false)
		{
			// The level-up logo moves to its loop only after the gauge has stopped.
			PlayLevelUpAnimeLoop();
		}
		
		// パラメータ
		int ranklv = owner_weapon.RankPoint;
		// Old and new stats are both taken at the current rank, so the arrow differences show only
		// the gain from levels.
		int hitp_now = param_weapon.GetHitPoint(m_BeforeLevel, ranklv);
		int atk_now = param_weapon.GetAtk(m_BeforeLevel, ranklv);
		int def_now = param_weapon.GetDef(m_BeforeLevel, ranklv);
		int magpoint_now = param_weapon.GetMagAtk(m_BeforeLevel, ranklv);
		
		int hitp_nex = param_weapon.GetHitPoint(now_level, ranklv);
		int atk_nex = param_weapon.GetAtk(now_level, ranklv);
		int def_nex = param_weapon.GetDef(now_level, ranklv);
		int magpoint_nex = param_weapon.GetMagAtk(now_level, ranklv);
		
		int hitp_diff = hitp_nex - hitp_now;
		int atk_diff = atk_nex - atk_now;
		int def_diff = def_nex - def_now;
		int magpoint_diff = magpoint_nex - magpoint_now;

		string levelArrowStr = string.Empty;
		string hpArrowStr = string.Empty;
		string atkArrowStr = string.Empty;
		string defArrowStr = string.Empty;
		string magArrowStr = string.Empty;
		// Arrows show the difference from the level before the animation, e.g. HP 100 at the old
		// level and 130 now gives "→130(＋30)".
		if(0 < m_AddLevel)
		{	// レベルアップしていたら矢印表記
			levelArrowStr = "→" + now_level;
			hpArrowStr = "→" + hitp_nex + "(＋" + hitp_diff + ")";
			atkArrowStr = "→" + atk_nex + "(＋" + atk_diff + ")";
			defArrowStr = "→" + def_nex + "(＋" + def_diff + ")";
			magArrowStr = "→" + magpoint_nex + "(＋" + magpoint_diff + ")";
		}
		
		// レベルとそのステータスの矢印
		unit.SetTextCtrlTextData( LABEL_TEXT_WEP_LV_UP, levelArrowStr );
		unit.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_UP, hpArrowStr );
		unit.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_UP, atkArrowStr );
		unit.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_UP, defArrowStr );
		unit.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_UP, magArrowStr );
		
		UnityEngine.Color arrowColor = UnityEngine.Color.black;
		if(m_AddLevel != 0)
		{	// レベルアップしていたら緑色表記
			arrowColor = UnityEngine.Color.green;
		}
		
		unit.SetTextCtrlColor(LABEL_TEXT_WEP_LV_UP, arrowColor);
		unit.SetTextCtrlColor(LABEL_TEXT_WEP_HP_UP, arrowColor);
		unit.SetTextCtrlColor(LABEL_TEXT_WEP_ATK_UP, arrowColor);
		unit.SetTextCtrlColor(LABEL_TEXT_WEP_DEF_UP, arrowColor);
		unit.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL_UP, arrowColor);
		
		if(m_AddLevel != 0)
		{
			unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_LV_UP, true);
			unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP_UP, true);
			unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK_UP, true);
			unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF_UP, true);
			unit.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL_UP, true);
		}
		
		// ゲージ
		m_SpriteAnime[(int)eAnime.WEP_LV].PlayPerFrameFromLabel(0, 1, exp_add);
		
		//!< パネルフラッシュ
		if (!m_SpriteAnime[(int)eAnime.LVUP_AEGIS].IsPlaying())
		{
			// The panel flash plays its one-shot first and then loops for as long as this method
			// keeps running.
			m_SpriteAnime[(int)eAnime.LVUP_AEGIS].PlayLoopByLabel(2, 3);
		}

		// 演出中はボタンを無効表示
		unit = m_InfoView.GetUnit(BASE_NAME, true);
		// Model and close buttons are disabled while the gauge is still rising so the animation
		// cannot be cut off by them.
		unit.SetButtonEventDisp( "BTN_AEGIS", m_LevelUpAnimFg ? nsComDisp2DScreen.UnitLayout2.eDISP.DISABLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		unit.SetButtonEventDisp( "BTN_CLOSE_ATTACH", m_LevelUpAnimFg ? nsComDisp2DScreen.UnitLayout2.eDISP.DISABLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
	}

	/// <summary>
	/// レベルアップアニメ再生（ワンス）
	/// </summary>
	void PlayLevelUpAnime()
	{
		// Stopping first restarts the logo for each level crossed, even if the previous one is
		// still playing.
		m_SpriteAnime[(int)eAnime.LVUP_GAUGE].Stop();
		m_SpriteAnime[(int)eAnime.LVUP_GAUGE].PlayOnceByLabel(0, 1);
		m_SwfView[(int)eAnime.LVUP_GAUGE].SetDisp(true);
		m_LevelUpAnimState = 1;
	}

	/// <summary>
	/// レベルアップアニメ再生（ループ）
	/// </summary>
	void PlayLevelUpAnimeLoop()
	{
		// State 1 means the one-shot level-up logo was started; once it ends it switches to the
		// looping label and state 2.
		if (m_LevelUpAnimState == 1 && m_SpriteAnime[(int)eAnime.LVUP_GAUGE].IsPlaying() == false)
		{
			m_SpriteAnime[(int)eAnime.LVUP_GAUGE].Stop();
			m_SpriteAnime[(int)eAnime.LVUP_GAUGE].PlayLoopByLabel(2, 3);
			m_SwfView[(int)eAnime.LVUP_GAUGE].SetDisp(true);
			m_LevelUpAnimState = 2;
		}
	}

	/// <summary>
	/// スキルアニメ更新
	/// </summary>
	void ContSkillAnimUpdate()
	{
		// num walks skill indices 0 to 2 alongside animation slots LVUP_SKL01 to LVUP_SKL03.
		int num = 0;
		for (int i=(int)eAnime.LVUP_SKL01; i<=(int)eAnime.LVUP_SKL03; i++)
		{
			// Same one-shot to loop hand-off as the level-up logo, per skill slot; IsSkillAnim
			// stays true only while some slot is in state 1.
			if (m_SkillAnimState[num] == 1 && m_SpriteAnime[i].IsPlaying() == false)
			{
				m_SpriteAnime[i].Stop();
				m_SpriteAnime[i].PlayLoopByLabel(2, 3);
				m_SkillAnimState[num] = 2;
			}
			num++;
		}
	}

	/// <summary>
	/// スキルアニメが流れているかどうか
	/// </summary>
	bool IsSkillAnim()
	{
		// Slots already looping in state 2 do not count, so ContSkillAnimUpdate stops being called
		// once every started logo has switched to its loop.
		for (int i = 0; i < m_SkillAnimState.Length; i++)
		{
			if (m_SkillAnimState[i] == 1)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void ContMain()
	{
		// Main entry, called once per frame. With the panel hidden it opens the panel once the
		// textures are ready. While the panel is shown it handles erasing, counts down the input
		// wait and blocks touches for shared windows, the favourite flow and the model viewer. It
		// then updates and draws, and passes touches on only if they are allowed.
		bool touch;
		
		// touch decides whether the touch manager is updated at the end, and each check below can
		// only turn it off.
		touch = true;
		if (m_DispFg == false)
		{
			if (m_DispReq == true)
			{	// 表示リクエスト
				// UI
				if (m_TALoader.LoadAndReference())
				{
					// Runs only after LoadAndReference reports the packs ready. Until then the
					// request stays pending and nothing is drawn.
					InitFlashData();
					m_InputType = ComDisp2DStatWeapon.eInputType.NONE;
					m_DispFg = true;
					m_InputStartKeepCnt = INPUT_START_KEEP_CNT;
					// The opening frame takes no touches, and the input wait is armed for the
					// frames after it.
					touch = false;
					SetAnime(true);
					m_InfoView.SetDisp(true);
				}
			}
		}
		else
		{
			// Erasing waits until no asset download is running.
			if (m_DispReq == false && AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE)
			{	// 消去リクエスト時
				// The close animation plays only when there is no error page and the spirit
				// loaded; otherwise the panel is torn down at once.
				if (m_AnimFg == true && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() && m_AegisLoadFailedFg==false/*< 精霊ロード異常時アニメしない */)
				{	// 消去アニメ再生中
					if (m_InfoView.IsPlayAnime(ANIM_BASE) == false)
					{	// 消去アニメ終了
						m_AnimFg = false;
						// After SetFinish, m_DispFg is false, so the update and draw block below
						// is skipped on this same frame.
						SetFinish();
					}
				}
				else
				{
					SetFinish();
				}
			}
			// 更新（親画面の入力が貫通しないように）
			if (m_InputStartKeepCnt > 0)
			{
				// At the full count the wait holds while the touch that opened the panel is still
				// down, so its release cannot press a button here.
				if (m_InputStartKeepCnt == INPUT_START_KEEP_CNT)
				{	// タッチしっぱなしなら待機を続ける
					if(GameInput.ChkTouchNow()!=true)
					{
						m_InputStartKeepCnt = INPUT_START_KEEP_CNT-1;
					}
					touch = false;
				}
				else
				{	// 待機カウント
					m_InputStartKeepCnt--;
					if (m_InputStartKeepCnt <= 0)
					{
						m_InputStartKeepCnt = 0;
					}
					else
					{
						touch = false;
					}
				}
			}
			// ComWindowへの入力が貫通しないように
			if (ComDisp2DMain.Window.ChkComWindowDisp() == true)
			{
				touch = false;
			}
			// SWindowへの入力が貫通しないように
			if (ComDisp2DMain.Window.ChkComSWindowDisp() == true)
			{
				touch = false;
			}
		}
		
		// ファボ登録
		if (ContFavoriteUpdate())
		{
			touch = false;
		}
		
		// 武器モデル表示中は入力NG
		if (m_ModelStep != ComDisp2DStatWeapon.eModelStep.NONE)
		{
			touch = false;
		}

		// Updating, drawing and touch handling run only while the panel is shown.
		if(m_DispFg)
		{
			// 状態
			m_TouchManager.TouchCheckListClear();
			ContUpdateMain();
			// 精霊イメージ読み込みが終わっていない
			if (m_AegisLoadedFg==false) return;

			// From the DISP model step on, the panel is hidden and only the model viewer shows.
			if ((int)m_ModelStep > 2)
			{
				m_InfoView.SetDisp(false);
			}
			else
			{
				m_InfoView.SetDisp(true);
			}
			// The view is advanced by the frame time before drawing, so the open and close motions
			// and other view animations progress with elapsed time.
			m_InfoView.Update(AppEnv.GetFrameSec(), false, false);
			
			m_InfoView.Draw();
			if (touch)
			{
				// Button callbacks run inside this update, so the input they record is acted on in
				// the next ContMain.
				m_TouchManager.Update();
			}
		}

	}
	
	/// <summary>
	/// ランクアップ情報を追加
	/// </summary>
	void InitRankUpSetting(bool flag,int bef_rank_lv)
	{
		// Stores the rank-up flag and the rank before it. SetWeaponParam compares stats at that
		// rank with the current ones to pick which stat texts to recolour.
		m_RankUpFg = flag;
		m_BefRankLv = bef_rank_lv;
	}
	
	/// <summary>
	/// レベルアップ情報を追加
	/// </summary>
	void InitLevelUpSetting(bool flag, int bef_level = -1,
	                        float bef_exp_per = 0f, float levelup_sec = 1f)
	{
		// The flag turns on both the level-up state and the gauge animation, while the skip flag
		// and the passed-level count start cleared. bef_exp_per is the starting gauge fraction,
		// and levelup_sec is the time in seconds for one level to fill.
		m_BeforeLevel = bef_level;
		m_ExpPer      = bef_exp_per;
		m_LevelUpSec  = levelup_sec;
		m_LevelUpFg = flag;
		m_LevelUpAnimFg  = flag;
		m_LevelUpSkipFg  = false;
		m_AddLevel    = 0;
	}

	/// <summary>
	/// スキルレベルアップ情報を追加
	/// </summary>
	void InitSkillUpSetting(int skill1 = 999, int skill2 = 999,
	                        int skill3 = 999)
	{
		// The passed values are compared with the owned skill levels; for example, passing 2 for a
		// skill whose owned level is 3 marks it as raised.
		m_BeforeSkill[0] = skill1;
		m_BeforeSkill[1] = skill2;
		m_BeforeSkill[2] = skill3;
	}
	
	/// <summary>
	/// スキル継承情報を追加
	/// </summary>
	void InitSkillInheritSetting(bool skill2 = false, bool skill3 = false)
	{
		// skill2 and skill3 drive effect slots LVUP_SKL02 and LVUP_SKL03.
		m_SkillInheritFg[0] = skill2;
		m_SkillInheritFg[1] = skill3;
	}

	/// <summary>
	/// 表示リクエスト
	/// </summary>
	public bool SetDispReq(long weapon_id, bool my_fg = false, int weapon_no = -1)
	{
		// Stores the weapon and resets every effect setting, then resolves the weapon number. For
		// an owned id it comes from the user's list, and for a negative id it comes from
		// weapon_no. It returns true and raises m_DispReq only when a number is known.
		m_WeaponId = weapon_id;
		m_MyWeaponFg = my_fg;
		m_AegisLoadFailedFg = false;
		m_OwnerWeaponExternal = null;
		
		// 表示の初期化
		InitRankUpSetting(false, 0);
		InitLevelUpSetting(false, -1, 0, 1.0f);
		InitSkillUpSetting();
		InitSkillInheritSetting();
		
		// When the weapon id is unknown, m_WeaponNoReq keeps its last value, so an earlier weapon
		// can be requested again.
		if (m_WeaponId >= 0L)
		{
			OwnerWeapon owner_weapon = ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId);
			if (owner_weapon != null)
			{
				m_WeaponNoReq = owner_weapon.WeaponNo;
			}
		}
		else
		{
			m_WeaponNoReq = weapon_no;
		}
		
		// If the panel is already shown, a different number makes ContUpdateMain refill it, but
		// the same number does not.
		if (m_WeaponNoReq >= 0)
		{
			m_DispReq = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// レベルアップ情報を含む表示リクエスト
	/// </summary>
	public bool SetLevelUpDispReq(long weapon_id, int bef_level,
	                              float bef_exp_per, float levelup_sec,
	                              int bef_skill1, int bef_skill2, int bef_skill3,
	                              bool rank_up_fg, int bef_rank_lv,
	                              bool my_fg = false, int weapon_no = -1)
	{
		// SetDispReq resets all effect settings, so the level-up settings must be applied after
		// it.
		bool ret = SetDispReq(weapon_id, my_fg, weapon_no);
		// 表示の初期化
		InitRankUpSetting(rank_up_fg, bef_rank_lv);
		// Level-up is turned on with the passed old level, gauge fraction and fill time, and
		// inherit effects are cleared.
		InitLevelUpSetting(true, bef_level,  bef_exp_per, levelup_sec);
		InitSkillUpSetting(bef_skill1, bef_skill2, bef_skill3);
		InitSkillInheritSetting();
		return ret;
	}
	
	/// <summary>
	/// Works like SetDispReq but adds the skills' previous levels, so SetWeaponParam can show
	/// skill-ups. Level-up and rank-up stay off.
	/// </summary>
	public bool SetSkillUpDispReq( long weapon_id, int bef_skill1, int bef_skill2, int bef_skill3, bool my_fg = false, int weapon_no = -1)
	{
		bool ret = SetDispReq(weapon_id, my_fg, weapon_no);
		// 表示の初期化
		InitSkillUpSetting(bef_skill1, bef_skill2, bef_skill3);
		InitSkillInheritSetting();
		return ret;
	}

	/// <summary>
	/// スキル継承情報を含む表示リクエスト
	/// </summary>
	public bool SetSkillInheritDispReq(long weapon_id, bool skill2, bool skill3,
	                                   bool my_fg = false, int weapon_no = -1)
	{
		// Skill-up levels go back to their defaults afterwards, so only the inherit effects for
		// skills 2 and 3 play.
		bool ret = SetDispReq(weapon_id, my_fg, weapon_no);
		// 表示の初期化
		InitSkillUpSetting();
		InitSkillInheritSetting(skill2, skill3);
		return ret;
	}

	/// <summary>
	/// 使用所持武器の外部データを設定しての表示処理
	/// </summary>
	public bool SetExternalDispReq(OwnerWeapon owner_weapon, bool my_fg)
	{
		// 表示中演出の初期化
		InitRankUpSetting(false, 0);
		InitLevelUpSetting(false, -1, 0, 1.0f);
		InitSkillUpSetting();
		InitSkillInheritSetting();
		
		m_MyWeaponFg = my_fg;
		// 現状アイテムコードでのレベルアップ表示は無い
		m_LevelUpFg = false;
		m_RankUpFg = false;
		m_AegisLoadFailedFg = false;
		m_OwnerWeaponExternal = owner_weapon;
		// Unlike SetDispReq, the id and number come from the passed object. The favourite request
		// also sends this id, and GetOwnerWeapon returns this object until the panel is finished.
		m_WeaponId = owner_weapon.WeaponId;
		m_WeaponNoReq = owner_weapon.WeaponNo;
		
		if (m_WeaponNoReq >= 0)
		{
			m_DispReq = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// 消去リクエスト
	/// </summary>
	public void SetEraseReq()
	{
		// Only lowers the request. ContMain waits out any running download and the close motion,
		// then calls SetFinish.
		m_DispReq = false;
	}
	
	/// <summary>
	/// レイヤ設定
	/// 表示前に行う
	/// </summary>
	public void SetLayer(Render2DManager.eLayer layer)
	{
		// Once the units exist, only the base panel's root layer follows this value; the effect
		// unit keeps the layer it was created with.
		m_Layer = layer;
		
		nsComDisp2DScreen.UnitLayout2 base_unit;
		// Before InitFlashData runs there is no base unit; m_Layer is still used when the units
		// are created later.
		base_unit = m_InfoView.GetUnit(BASE_NAME, false);
		if (base_unit != null)
		{
			base_unit.SetRootLayer(m_Layer);
		}
	}

	/// <summary>
	/// アニメ指定
	/// </summary>
	void SetAnime(bool open)
	{
		// アニメ
		if (open == true)
		{
			m_InfoView.SetAnime(ANIM_BASE, ANIM_OPEN, 0.15f, false);
			ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
		}
		else
		{
			m_InfoView.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.15f, false);
			ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
			// 閉じる時は演出を消す
			if (m_SwfView != null)
			{
				for (int i = 0; i < (int)eAnime.NUM; i++)
				{
					if (m_SwfView[i] != null)
					{
						m_SwfView[i].SetDisp(false);
					}
				}
			}
		}
		// Both directions set this flag, so an erase requested during the open motion waits for
		// that motion to end on ANIM_BASE.
		m_AnimFg = true;
	}

	/// <summary>
	/// 武器ステータス描画状態か
	/// </summary>
	public bool ChkWeaponStatusDisp()
	{
		// True exactly in the state where ContMain goes on to draw the panel.
		return m_DispFg == true && m_AegisLoadedFg == true;
	}
	
	/// <summary>
	/// 武器モデル描画状態か
	/// </summary>
	public bool ChkWeaponModelDisp()
	{
		// Counts the viewer as showing from DISP through FINISH, including the frames after the
		// model closes.
		return (int)m_ModelStep >= (int)ComDisp2DStatWeapon.eModelStep.DISP;
	}
	
	/// <summary>
	/// レベルアップ演出スキップ要求
	/// </summary>
	public void SetLevelUpSkipReq()
	{
		// Has the same effect as a touch while the gauge is rising; ContLevelUpUpdate reads it on
		// its next run.
		m_LevelUpSkipFg = true;
	}

	/// <summary>
	/// ファボの表示状態を強制的に非表示にする指定
	/// </summary>
	public void SetNoFavoriteFg(bool on)
	{
		// Applies at once if the base unit exists; otherwise SetWeaponParam applies it when it
		// fills the panel. With no owned weapon the buttons are left as they are.
		m_NoFavoriteFg = on;
		
		// ファボ登録の初期化
		nsComDisp2DScreen.UnitLayout2 unit;
		unit = m_InfoView.GetUnit(BASE_NAME, false);
		if (unit != null)
		{
			OwnerWeapon owner_weapon;
			owner_weapon = GetOwnerWeapon();
			if (owner_weapon != null)
			{
				if (on)
				{
					unit.SetRefViewDisp(LABEL_FAVORITE_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				else
				{
					unit.SetRefViewDisp(LABEL_FAVORITE_LOCK,
						(nsComDisp2DScreen.UnitLayout2.eDISP)(!owner_weapon.FavoriteFg ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
					unit.SetRefViewDisp(LABEL_FAVORITE_UNLOCK,
						(nsComDisp2DScreen.UnitLayout2.eDISP)(owner_weapon.FavoriteFg ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE));
				}
			}
		}
	}

	/// <summary>
	/// 所持武器情報取得（外部データがあるならそちらから）
	/// </summary>
	OwnerWeapon GetOwnerWeapon()
	{
		// External data takes priority over the user's list, so favourite changes update that
		// object and not the list entry.
		if (m_OwnerWeaponExternal != null)
		{
			return m_OwnerWeaponExternal;
		}
		// A negative id has no owned record, so the method falls through to null.
		if (m_WeaponId >= 0L)
		{
			return ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId);
		}
		return null;
	}
}
