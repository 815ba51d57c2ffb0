/*
 * Shows a 2D status panel for one weapon and the soldier tied to it: rarity stars and frames,
 * stats with workshop bonuses, three passive skills, soldier details, and a spirit image read from
 * an asset bundle. Callers pick a mode with SetDispReq, SetLevelUpDispReq, SetSkillUpDispReq,
 * SetExternalDispReq, SetEquipDispReq or SetCharaDispReq. Each of these stores IDs and requested
 * numbers and raises m_DispReq, and the caller then calls ContMain every frame. ContMain loads the
 * queued textures and builds all layout units once in InitFlashData. It then runs ContUpdateMain,
 * which redraws through SetWeaponParam or SetWeaponParamEquip whenever a requested number differs
 * from the displayed one, advances the level-up gauge, polls the spirit load and steps the 3D
 * model transition. Button callbacks only record a result that later updates act on, and closing
 * goes through SetEraseReq, the close animation and SetFinish, which releases views and textures.
 */
using UnityEngine;

using Disp2DScreen2 = nsComDisp2DScreen.Disp2DScreen2;
using Unit2 = nsComDisp2DScreen.UnitLayout2;
using Button2 = nsComDisp2DScreen.UnitLayout2Define;

/// <summary>
/// 2D統合化(PlatDispWeaponListから移植)(UIStatUnit)
/// </summary>
public class ComDisp2DStatUnit
{
	// レイヤー
	private const Render2DManager.eLayer	DEFAULT_LAYER				= Render2DManager.eLayer.CENTER;

	// インプット
	private const int				INPUT_START_KEEP_CNT		= 6;

	// レアリティ
	private const int				RARE_MAX					= 7;

	// 情報種類
	private enum eAnime
	{
		/// <summary>
		/// Each value indexes both m_SpriteAnime and m_SwfView, and NUM sizes those two arrays.
		/// LVUP_SKL01 to LVUP_SKL03 must stay consecutive, because InitFlashData and both Set*Param
		/// methods walk them with a plain integer range that runs in step with the skill slot index
		/// 0 to 2.
		/// </summary>
		WEP_LV,						// 武器レベル
		SOL_LV,						// 兵士レベル
		LVUP_SKL01,					// スキルレベル1
		LVUP_SKL02,					// スキルレベル2
		LVUP_SKL03,					// スキルレベル3
		LVUP_AEGIS,					// エギス音符
		LVUP_GAUGE,					// 武器ゲージ
		PARTICLE,					// お気に入り以上のパーティクル

		NUM
	};

	// モデル遷移ステップ
	private enum eModelStep
	{
		/// <summary>
		/// ContWeaponModelUpdate advances these with ++, so the declaration order is the order of
		/// the transition. ChkUnitModelDisp and ContMain compare against DISP with &gt;=, so DISP,
		/// FADEOUT2 and FINISH all count as the model being on screen.
		/// </summary>
		NONE,						// 何もなし
		INIT,						// 初期化
		FADEOUT1,					// フェードアウト
		DISP,						// 表示中
		FADEOUT2,					// フェードアウト
		FINISH,						// 終了

		NUM
	};

	// お気に入りステップ
	private enum eFavoriteStep
	{
		/// <summary>
		/// ContFavoriteUpdate drives these steps. Any value other than NONE makes it report busy,
		/// and ContMain then blocks touch handling for that frame.
		/// </summary>
		NONE,						// 何もなし
		POPUP,						// ポップアップ表示中
		POPSKIP,
		ACCESS,						// POSTリクエスト中

		NUM
	};

	// 入力
	public enum eInputType
	{
		/// <summary>
		/// Public so callers can read the result through InputType. The callbacks set EXIT, DECIDE
		/// or WEAPON_MODEL, ContUpdateMain consumes WEAPON_MODEL, and EXIT or DECIDE lead to an
		/// erase request.
		/// </summary>
		NONE,
		EXIT,						// 終了
		SKILL_INFO,					// スキル説明
		WEAPON_MODEL,				// 武器3D演出へ移行
		DECIDE,						// 決定

		NUM
	};

	/// <summary>
	/// Sends the favourite on or off request. ContFavoriteUpdate polls its ChkSuccess, ChkFailed
	/// and ChkError on every frame while the step is ACCESS.
	/// </summary>
	private ComNetReqWeaponFavorite	m_NetFavorite;							// お気に入り

	private FontObject.PrefabObject	m_PrefabFont1;
	private FontObject.PrefabObject	m_PrefabFont2;

	/// <summary>
	/// ContWeaponModelUpdate starts it with InitStart once the screen has faded out, then calls
	/// ContMain on it every frame until ChkDispFinish reports true.
	/// </summary>
	private VillageDispWeaponModel	m_WeaponModel;							// 武器パラメータ
	/// <summary>
	/// Owns every layout unit created in InitFlashData: BASE_NAME, LVUP_NAME, ANIM_BASE, ANIM_OPEN
	/// and ANIM_CLOSE. It is built around m_TouchManager, so the button events registered on its
	/// units are dispatched when ContMain calls m_TouchManager.Update.
	/// </summary>
	private Disp2DScreen2			m_InfoView;
	/// <summary>
	/// Receives the spirit texture from LoadSpiritImage. It is looked up in InitFlashData, so it
	/// stays null until the layout has been built, and SetFinish calls Clear on it.
	/// </summary>
	private ImageView2				m_AegisImageView;
	private Layout2TouchManager		m_TouchManager;
	/// <summary>
	/// Holds one sprite per eAnime entry, created in the constructor. InitFlashData gives each one
	/// its animation data and binds it to the view of the same index in m_SwfView.
	/// </summary>
	private SpriteAnime[]			m_SpriteAnime;							// スプライトアニメーション
	/// <summary>
	/// Views found by path inside the base and effect layouts during InitFlashData. Each one draws
	/// the sprite at the same index.
	/// </summary>
	private SwfView2[]				m_SwfView;								// スプライトアニメ

	/// <summary>
	/// The constructor queues textures, UV lists and the view template here. ContMain calls
	/// LoadAndReference until it reports true, and SetFinish later calls EndReference and Unload.
	/// </summary>
	private VillageTextureAssetLoader		m_TALoader;						// テクスチャ・UVリスト・ViewTemplateItem読み込み

	private eInputType				m_InputType;							// 入力状態
	/// <summary>
	/// Stays NONE outside the model view. Every button callback ignores touches while it holds any
	/// other value.
	/// </summary>
	private eModelStep				m_ModelStep;							// 武器モデル遷移ステップ
	private eFavoriteStep			m_FavoriteStep;							// お気に入りステップ

	private int						m_SpiritLoadStep;						// 精霊画像読み込みステップ
	/// <summary>
	/// Set to INPUT_START_KEEP_CNT (6) when the panel opens, when InitStart runs, and when the
	/// model view ends. ContMain counts it down before touches are accepted, and the full value
	/// means it is still waiting for any held touch to be released.
	/// </summary>
	private int						m_InputStartKeepCnt;					// 入力始めキープカウンタ

	/// <summary>
	/// Counts the levels the gauge has passed so far. ContLevelUpUpdate adds one on each wrap of
	/// the gauge and sets it outright when the animation is skipped. Any value above 0 turns on the
	/// gain text.
	/// </summary>
	private int						m_AddLevel;								// レベルアップで加算されたレベル
	/// <summary>
	/// ContLevelUpUpdate adds a step to this value each frame and draws m_ExpPer % 1 as the fill.
	/// Example: 0.40, then 0.95, then 1.02 draws 40%, 95% and then detects a wrap because the
	/// fraction fell.
	/// </summary>
	private float					m_ExpPer;								// 経験値% x.x 整数部分がレベル,小数部分がレベルアップに必要な経験値%
	/// <summary>
	/// Set by SetTutoParam. While it is true, the close, lock and model buttons ignore touches, and
	/// InitFlashData gives the model and close buttons the GLAYOUT display state.
	/// </summary>
	private bool					m_TutoFg;								// チュートリアルパラメータ

	/// <summary>
	/// True from the frame the layout is built until SetFinish runs. ContMain only updates and
	/// draws the panel while it is set.
	/// </summary>
	private bool					m_DispFg;								// 表示状態
	/// <summary>
	/// Raised by the Set*DispReq methods when they resolve a valid number and lowered by
	/// SetEraseReq. ContMain compares it with m_DispFg to decide whether to open or close.
	/// </summary>
	private bool					m_DispReq;								// 表示状態リクエスト

	/// <summary>
	/// Owned-weapon ID used by GetOwnerWeapon and by the favourite request. A negative value means
	/// there is no owned weapon to look up.
	/// </summary>
	private	long					m_WeaponId				= -1;			// 表示する武器ID
	private	long					m_CharaId				= -1;			// 装備している兵士ID

	/// <summary>
	/// Kept apart from m_WeaponNoReq so that ContUpdateMain can tell a new request from the one
	/// already drawn. SetFinish puts it back to -1, so the next open redraws even when the same
	/// weapon is requested again.
	/// </summary>
	private int						m_WeaponNoDisp			= -1;			// 現在表示している武器NO
	private int						m_WeaponNoReq			= -1;			// 要求武器NO
	private int						m_SpiritNo				= -1;			// 精霊NO

	private int						m_CharaNoDisp			= -1;			// 現在表示している兵士NO
	private int						m_CharaNoReq			= -1;			// 要求兵士NO

	/// <summary>
	/// Chooses between owned data from ComUser and master data alone. It also decides whether the
	/// lock icons can appear at all.
	/// </summary>
	private bool					m_MyWeaponFg;							// 所持武器フラグ
	/// <summary>
	/// Cached favourite state of the shown weapon. ContFavoriteUpdate sends its inverse and only
	/// flips the cache after the request succeeds.
	/// </summary>
	private bool					m_RockFg;								// お気に入り状態

	/// <summary>
	/// Gates drawing: ContMain returns before Update and Draw until LoadSpiritImage reports true,
	/// and ChkUnitStatusDisp reports false until then.
	/// </summary>
	private bool					m_AegisLoadedFg;						// 精霊画像読み込み済み

	/// <summary>
	/// True while a level-up request is shown. SetWeaponParam then shows the level and stats at
	/// m_BeforeLevel, and ContUpdateMain runs ContLevelUpUpdate on every frame.
	/// </summary>
	private bool					m_LevelUpFg;			
	/// <summary>
	/// True while the gauge is still filling. It is cleared when the gauge reaches the real level
	/// or the level cap, and clearing it brings the model button back.
	/// </summary>
	private bool					m_LevelUpAnimFg;		
	/// <summary>
	/// Set by SetLevelUpSkipReq. It makes ContLevelUpUpdate jump to the final level and a full
	/// gauge within a single frame.
	/// </summary>
	private bool					m_LevelUpSkipFg;
	/// <summary>
	/// Weapon level before the level-up. Both the shown level and the stat gains are measured from
	/// it.
	/// </summary>
	private int						m_BeforeLevel			= -1;
	/// <summary>
	/// Seconds the gauge takes to fill one level. ContLevelUpUpdate divides it by the frame rate to
	/// get the step added each frame.
	/// </summary>
	private float					m_LevelUpSec			= 1;
	/// <summary>
	/// One flag per weapon passive skill slot. A set flag paints that slot's name and level green
	/// and plays its LVUP_SKL logo animation.
	/// </summary>
	private bool[]					m_SkillUpFg;

	/// <summary>
	/// InitFlashData only reads this when it creates BTN_DECIDE, so it must be set before the
	/// layout is built. SetEquipDispReq is the only setter that makes it true.
	/// </summary>
	private bool					m_DispDecideFg;							// 決定ボタンを表示するか

	// アニメーション管理用
	private bool					m_AnimFg;

	/// <summary>
	/// The order follows the soldier type index. Each entry is the weapon-type icon number for that
	/// type.
	/// </summary>
	private readonly int[]			m_CharaWeaponIcon = {					// 兵士のタイプと対応する武器タイプアイコン
		(int)eDefindWeaponType.ONE_HAND_SWORD,
		(int)eDefindWeaponType.TWO_HAND_SWORD,		
		(int)eDefindWeaponType.BOW,	
		(int)eDefindWeaponType.SPEAR,	
		(int)eDefindWeaponType.SWORD_BLUNT
	};

	/// <summary>
	/// Starts as DEFAULT_LAYER (CENTER). InitFlashData reads it when creating the base, effect and
	/// animation units, and SetLayer can change it at any time.
	/// </summary>
	private Render2DManager.eLayer m_Layer = DEFAULT_LAYER;					// 2D描画 レイヤー設定

	/// <summary>
	/// When set, the lock icons stay hidden in both Set*Param methods. SetFinish resets it to
	/// false.
	/// </summary>
	private bool					m_NoFavoriteFg;

	/// <summary>
	/// Makes ContUpdateMain redraw through SetWeaponParamEquip instead of SetWeaponParam. Only
	/// SetEquipDispReq sets it to true.
	/// </summary>
	private bool					m_EquipFg;								// 装備外部からの呼びかけか

	/// <summary>
	/// Exposed to callers so they can report the failure. It also makes ContMain tear the panel
	/// down at once instead of waiting for the close animation.
	/// </summary>
	private bool					m_AegisLoadFailedFg;					// 精霊画像のDLに失敗したか

	// 外部武器兵士ステータス所得
	private OwnerWeapon				m_OwnerWeaponExternal;
	/// <summary>
	/// Both external objects are set only by SetExternalDispReq and cleared by the other requests
	/// and by SetFinish. GetOwnerWeapon and GetOwnerChara return them in preference to any ComUser
	/// lookup.
	/// </summary>
	private OwnerChara				m_OwnerCharaExternal;

	// ---------- 名称 ----------
	private const string			BASE_NAME				= "-1";

	// logo
	private const string			LVUP_NAME				= "LVUP_NAME";

	// anm[都度変更]
	private const string			ANIM_BASE				= "UNIT_ANIM_BASE";
	/// <summary>
	/// ANIM_BASE names the unit that plays the opening and closing motion. ANIM_OPEN and ANIM_CLOSE
	/// name the units whose layouts SetAnime passes as the animation to play.
	/// </summary>
	private const string			ANIM_OPEN				= "UNIT_ANIM_OPEN";
	private const string			ANIM_CLOSE				= "UNIT_ANIM_CLOSE";

	// 星
	private const string			LABEL_RARITY_STAR		= "l_rarity_star";

	// 武器のタイプ
	private const string			LABEL_IMAGE_UNIT_KIND	= "l_img_unit_kind";

	// 背景
	private const string			LABEL_IMAGE_GRA			= "l_img_gra";
	// 兵士
	private const string			LABEL_IMAGE_CHARA		= "l_img_chara";

	// 台座
	private const string			LABEL_CAGE_D			= "l_cage_d";
	private const string			LABEL_CAGE_P			= "l_cage_p";
	private const string			LABEL_CAGE_GOLD			= "l_cage_gold";
	private const string			LABEL_CAGE_SILVER		= "l_cage_silver";
	private const string			LABEL_CAGE_BRONZE		= "l_cage_bronze";

	// 背景のタイプ
	private const string			LABEL_UNIT_GROUND_D		= "l_unit_ground_d";
	private const string			LABEL_UNIT_GROUND_P		= "l_unit_ground_p";
	private const string			LABEL_UNIT_GROUND_G		= "l_unit_ground_g";
	private const string			LABEL_UNIT_GROUND_S		= "l_unit_ground_s";
	private const string			LABEL_UNIT_GROUND_B		= "l_unit_ground_b";

	// 鍵のマーク
	private const string			LABEL_FAVORITE_LOCK		= "l_lock";
	private const string			LABEL_FAVORITE_UNLOCK	= "l_unlock";

	// 背景
	private const string			LABEL_IMG_GROUND_1		= "l_img_ground_1";
	private const string			LABEL_IMG_GROUND_2		= "l_img_ground_2";

	// 武器
	private const string			LABEL_IMAGE_WEP_KIND	= "l_img_wep_kind";

	// 各パラメータ
	private const string			LABEL_TEXT_WEP_NAME		= "l_txt_wep_name";
	private const string			LABEL_TEXT_WEP_LEVEL	= "l_txt_wep_level";

	private const string			LABEL_TEXT_WEP_COST		= "l_txt_wep_cost";
	private const string			LABEL_TEXT_WEP_HP		= "l_txt_wep_hp";
	private const string			LABEL_TEXT_WEP_ATK		= "l_txt_wep_atk";
	private const string			LABEL_TEXT_WEP_DEF		= "l_txt_wep_def";
	private const string			LABEL_TEXT_WEP_HEAL		= "l_txt_wep_heal";

	private const string			LABEL_TEXT_WEP_SELL		= "l_txt_wep_sell";		// 売却
	private const string			LABEL_TEXT_WEP_SELL2	= "l_txt_wep_sell2";	// 売却(黒スケール)

	/// <summary>
	/// The _CONST labels hold the workshop bonus text. They start empty and are only written when
	/// the facility for the weapon kind is at level 1 or higher.
	/// </summary>
	private const string			LABEL_TEXT_WEP_COST_CONST	= "l_txt_wep_cost_const";
	private const string			LABEL_TEXT_WEP_HP_CONST		= "l_txt_wep_hp_const";
	private const string			LABEL_TEXT_WEP_ATK_CONST	= "l_txt_wep_atk_const";
	private const string			LABEL_TEXT_WEP_DEF_CONST	= "l_txt_wep_def_const";
	private const string			LABEL_TEXT_WEP_HEAL_CONST	= "l_txt_wep_heal_const";

	// スキル名
	private const string			LABEL_TEXT_WEP_SKILL1	= "l_txt_wep_skill1";
	private const string			LABEL_TEXT_WEP_SKILL2	= "l_txt_wep_skill2";
	private const string			LABEL_TEXT_WEP_SKILL3	= "l_txt_wep_skill3";

	// レベル
	private const string			LABEL_TEXT_WEP_SKL_LV1	= "l_txt_wep_skl_lv1";
	private const string			LABEL_TEXT_WEP_SKL_LV2	= "l_txt_wep_skl_lv2";
	private const string			LABEL_TEXT_WEP_SKL_LV3	= "l_txt_wep_skl_lv3";

	// Lv.マーク
	private const string			LABEL_TEXT_WEP_SKL_LVH1	= "l_txt_wep_skl_lvh1";
	private const string			LABEL_TEXT_WEP_SKL_LVH2	= "l_txt_wep_skl_lvh2";
	private const string			LABEL_TEXT_WEP_SKL_LVH3	= "l_txt_wep_skl_lvh3";

	// スキル説明文
	private const string			LABEL_TEXT_WEP_SKL_DTL1	= "l_txt_wep_skl_dtl1";
	private const string			LABEL_TEXT_WEP_SKL_DTL2	= "l_txt_wep_skl_dtl2";
	private const string			LABEL_TEXT_WEP_SKL_DTL3	= "l_txt_wep_skl_dtl3";

	// スキルコスト
	private const string			LABEL_TEXT_WEP_SKL_COST1= "l_txt_wep_skl_cost1";
	private const string			LABEL_TEXT_WEP_SKL_COST2= "l_txt_wep_skl_cost2";
	private const string			LABEL_TEXT_WEP_SKL_COST3= "l_txt_wep_skl_cost3";
	private const string			LABEL_IMG_WEP_SKL_COST1	= "l_img_wep_skl_cost1";
	private const string			LABEL_IMG_WEP_SKL_COST2	= "l_img_wep_skl_cost2";
	private const string			LABEL_IMG_WEP_SKL_COST3	= "l_img_wep_skl_cost3";

	// スキルアイコン
	private const string			LABEL_IMG_WEP_SKL_ICON1	= "l_img_wep_skl_icon1";
	private const string			LABEL_IMG_WEP_SKL_ICON2	= "l_img_wep_skl_icon2";
	private const string			LABEL_IMG_WEP_SKL_ICON3	= "l_img_wep_skl_icon3";

	/// <summary>
	/// The _UP labels hold change text: gains during a level-up from ContLevelUpUpdate, or the
	/// equip comparison from SetWeaponParamEquip. SetWeaponParam clears them.
	/// </summary>
	private const string			LABEL_TEXT_WEP_LV_UP	= "l_txt_wep_lv_up";
	private const string			LABEL_TEXT_WEP_COST_UP	= "l_txt_wep_cost_up";
	private const string			LABEL_TEXT_WEP_HP_UP	= "l_txt_wep_hp_up";
	private const string			LABEL_TEXT_WEP_ATK_UP	= "l_txt_wep_atk_up";
	private const string			LABEL_TEXT_WEP_DEF_UP	= "l_txt_wep_def_up";
	private const string			LABEL_TEXT_WEP_HEAL_UP	= "l_txt_wep_heal_up";

	/// <summary>
	/// Built in InitFlashData with one texture name per character data number from 0 to CharaNum.
	/// The character image control picks an entry by m_CharaNoDisp.
	/// </summary>
	private string[]				m_CharaUVList;	// 兵士画像リスト

	// ---------- 兵士 ----------

	// 兵士一枚絵
	private const string			LABEL_CHR_ICON			= "l_chr_icon";

	// 性別
	private const string			LABEL_CHR_SEX			= "l_chr_sex";
	// クラス
	private const string			LABEL_CHR_CLASS			= "l_chr_class";

	// 兵士名
	private const string			LABEL_TEXT_CHR_NAME		= "l_txt_chr_name";
	// レベル
	private const string			LABEL_TEXT_CHR_LEVEL	= "l_txt_chr_level";
	// 性別
	private const string			LABEL_TEXT_CHR_SEX		= "l_txt_chr_sex";
	// クラス
	private const string			LABEL_TEXT_CHR_CLASS	= "l_txt_chr_class";
	// スキル名
	private const string			LABEL_TEXT_CHR_CHARA	= "l_txt_chr_chara";
	// スキル説明
	private const string			LABEL_TEXT_CHR_CHARA_DTL= "l_txt_chr_chara_dtl";

	/// <summary>
	/// Only creates helpers and queues resources. Nothing is loaded until ContMain calls
	/// LoadAndReference, and the layout itself is built later in InitFlashData.
	/// </summary>
	public ComDisp2DStatUnit()
	{
		m_NetFavorite = new ComNetReqWeaponFavorite();

		m_WeaponModel = new VillageDispWeaponModel();					// 武器モデル

		m_TouchManager = new Layout2TouchManager();
		// The screen and its button events share one touch manager, so ContMain can run or skip
		// all touch handling for a frame with a single Update call.
		m_InfoView = new Disp2DScreen2(m_TouchManager);

		/////////////////////////
		// 各アニメーション
		m_SpriteAnime		= new SpriteAnime[(int)eAnime.NUM];
		m_SwfView			= new SwfView2[(int)eAnime.NUM];

		////////////////////
		// リソース準備

		// 画面リソース
		m_TALoader = new VillageTextureAssetLoader(ToString());


		// One flag per weapon passive skill slot, in order 1–3.
		m_SkillUpFg = new bool[3];

		// Every slot in m_SpriteAnime gets an instance here, before InitFlashData assigns
		// animation data to it.
		for(int i = 0;i < m_SpriteAnime.Length;i++)
		{
			m_SpriteAnime[i] = new SpriteAnime();
		}

		for(int i = 0;i < m_SkillUpFg.Length;i++)
		{
			m_SkillUpFg[i] = false;
		}

		// The manager is enabled once here. From then on, ContMain decides on each frame whether
		// its Update runs.
		m_TouchManager.Enable = true;

		// unit_info
		m_TALoader.AddLoadLayoutTexture( "info_unit_pack" );
		// Each texture pack is queued together with its UV list. InitFlashData later fetches the
		// same names from DataReferenceResource, so the names in both places must match.
		m_TALoader.AddLoadLayoutUvList(  "info_unit_pack_uvlist" );

		// common_unit
		m_TALoader.AddLoadLayoutTexture( "common_unit_pack" );
		m_TALoader.AddLoadLayoutUvList(  "common_unit_pack_uvlist" );

		// ico_chr
		m_TALoader.AddLoadLayoutTexture( "ico_chr_a01_pack" );
		m_TALoader.AddLoadLayoutUvList(  "ico_chr_a01_pack_uvlist" );
		m_TALoader.AddLoadLayoutTexture( "ico_chr_a02_pack" );
		m_TALoader.AddLoadLayoutUvList(  "ico_chr_a02_pack_uvlist" );

		// レイアウト
		m_TALoader.AddLoadLayoutViewTemplateItem( "info_unit_layout" );

		// font
		m_PrefabFont1 = SystemManager.Instance.FontPrefab;
		m_PrefabFont2 = SystemManager.Instance.ShadowFontPrefab;

	}

	/// <summary>
	/// Last recorded button result, polled by callers each frame. InitStart and the first frame of
	/// opening reset it to NONE.
	/// </summary>
	public eInputType InputType
	{
		get
		{
			return m_InputType;
		}
	}

	public bool DispFg
	{
		get
		{
			return m_DispFg;
		}
	}

	public bool DispReq
	{
		get
		{
			return m_DispReq;
		}
	}

	public bool LevelUpFg
	{
		get
		{
			return m_LevelUpFg;
		}
	}

	public bool LevelUpAnimeFg
	{
		get
		{
			return m_LevelUpAnimFg;
		}
	}

	public bool AegisLoadFailedFg
	{
		get
		{
			return m_AegisLoadFailedFg;
		}
	}

	// ----------------------------------------
	// シーンに入った直後の初期化

	public void InitStart()
	{
		// Resetting the counter to its full value makes ContMain wait for any held touch to be
		// released before the buttons respond again.
		m_InputType = eInputType.NONE;
		m_InputStartKeepCnt = INPUT_START_KEEP_CNT;
	}

	// ---------------------------------------
	// 画面ハイライト

	//  表示を消す
	public void SetFinish()
	{
		// The sprites, the spirit view and the screen are cleared before m_TALoader releases the
		// textures they were built from.
		for( int i=0 ; i<m_SpriteAnime.Length; i++ ){ m_SpriteAnime[i].Delete(); }

		m_AegisImageView.Clear();

		m_InfoView.Clear();

		// アセットの終了、解放
		m_TALoader.EndReference();
		m_TALoader.Unload();


		// The model view is only finished if it was started. m_ModelStep then returns to NONE so
		// that the buttons respond on the next open.
		if(m_ModelStep != eModelStep.NONE)
		{
			m_WeaponModel.SetFinish();
			m_ModelStep = eModelStep.NONE;
		}

		// With the displayed numbers at -1, any valid request on the next open differs from them,
		// so ContUpdateMain redraws from scratch.
		m_WeaponNoDisp = -1;
		m_CharaNoDisp = -1;
		m_CharaId = -1;
		m_DispFg = false;
		m_DispReq = false;

		// Cleared so that the spirit image is loaded again the next time the panel opens.
		m_AegisLoadedFg = false;

		m_NoFavoriteFg = false;

		// Dropping the external objects makes GetOwnerWeapon and GetOwnerChara fall back to
		// lookups by ID.
		m_OwnerWeaponExternal = null;

		m_OwnerCharaExternal = null;
	}

	// ------------------------------------------
	// 画面のデフォルト初期化

	public void InitFlashData()
	{
		/////////////////
		// ユニットリソース

		// 情報
		nsComDisp2DScreen.UnitLayoutResource	layout_res		= new nsComDisp2DScreen.UnitLayoutResource( ( nsComDisp2DScreen.UnitLayoutPath )null );
		// Four units are built below: the base panel (BASE_NAME) from layout_res, the effect layer
		// from layout_path, the ANIM_BASE motion unit from layout_path2, and the open and close
		// units from layout_path3 and layout_path4.
		nsComDisp2DScreen.UnitLayoutPath		layout_path;
		nsComDisp2DScreen.UnitLayoutPath		layout_path2;
		nsComDisp2DScreen.UnitLayoutPath		layout_path3;

		// レイアウト
		layout_res.m_viewtemplateitem	= DataReferenceResource.GetViewTemplateItem( "info_unit_layout", true, true );

		////////////////////
		// 画像

		// 情報
		layout_res.m_texture_list		= new TextureChain[ 4 ]
		{
			DataReferenceResource.GetTexture(             "info_unit_pack", true, true, true ),
			DataReferenceResource.GetTexture(           "common_unit_pack", true, true, true ),
			DataReferenceResource.GetTexture( "ico_chr_a01_pack", true, true, true ),
			DataReferenceResource.GetTexture( "ico_chr_a02_pack", true, true, true ),
		};

		// UVリスト情報
		layout_res.m_uvlistfile_list	= new UvListFile[ 4 ]
		{
			DataReferenceResource.GetUvListFile(             "info_unit_pack_uvlist", true, true ),
			DataReferenceResource.GetUvListFile(           "common_unit_pack_uvlist", true, true ),
			DataReferenceResource.GetUvListFile( "ico_chr_a01_pack_uvlist", true, true ),
			DataReferenceResource.GetUvListFile( "ico_chr_a02_pack_uvlist", true, true ),
		};

		// The effect layout holds the skill logo, panel flash, gauge and particle animations that
		// SetWeaponParam and ContLevelUpUpdate play over the base panel.
		layout_path			= new nsComDisp2DScreen.UnitLayoutPath( "Layout/layout/info/info_ef_layout",
		new nsComDisp2DScreen.TexUVPath[]
		{
			new nsComDisp2DScreen.TexUVPath( "info_unit_pack", "info_unit_pack_uvlist" )
		} );

		// オフレイアウト
		layout_path2		= new nsComDisp2DScreen.UnitLayoutPath( "Layout/layout/info/info_anm_off_layout", new nsComDisp2DScreen.TexUVPath[]
		{
			new nsComDisp2DScreen.TexUVPath( "info_unit_pack", "info_unit_pack_uvlist" )
		} );

		// アニメ用
		layout_path3		= new nsComDisp2DScreen.UnitLayoutPath( "Layout/layout/info/info_anm_on_layout",   null );

		// Uses the same file as layout_path2, but without textures. It backs the ANIM_CLOSE unit.
		nsComDisp2DScreen.UnitLayoutPath		layout_path4		= new nsComDisp2DScreen.UnitLayoutPath( "Layout/layout/info/info_anm_off_layout", null );

		// This is passed to CreateUnit as layout_max_disp_object for every unit except the open
		// and close units, which get 0.
		uint						layout_max_disp_object	= 5;

		// The index is the weapon kind number, so the order must match the kind values used by
		// SetImageCtrlNo. Index 4 has no icon of its own.
		string[] IconKind					= new string[6]
		{
			"icon_common_unit_kind_axe",
			"icon_common_unit_kind_sword",
			"icon_common_unit_kind_sheld",
			"icon_common_unit_kind_bow",
			"dummy",
			"icon_common_unit_kind_sword2",
		};

		// Same order as IconKind, so one weapon kind number selects both the large and the small
		// icon.
		string[] IconKindSmall					= new string[6]
		{
			"icon_common_unit_kind_s_axe",
			"icon_common_unit_kind_s_sword",
			"icon_common_unit_kind_s_sheld",
			"icon_common_unit_kind_s_bow",
			"dummy",
			"icon_common_unit_kind_s_sword2",
		};

		// The index is the value returned by GetRareToIdx, from bronze (0) to diamond (4). The
		// cage arrays below use the same order.
		string[] IconRare					= new string[5]
		{
			"parts_info_unit_gra_bro",
			"parts_info_unit_gra_sil",
			"parts_info_unit_gra_gol",
			"parts_info_unit_gra_pla",
			"parts_info_unit_gra_dia",
		};

		// Index 0 is male and index 1 is female. The Set*Param methods derive the index from
		// CHARA_KIND.
		string[] IconSex					= new string[2]
		{
			"icon_common_unit_sol_male",
			"icon_common_unit_sol_female",
		};

		// Same rarity order as IconRare, so the single idx from GetRareToIdx picks matching pieces
		// from IconRare, BtnCage1 and BtnCage2.
		string[] BtnCage1					= new string[5]
		{
			"parts_info_unit_back_bro_00",
			"parts_info_unit_back_sil_00",
			"parts_info_unit_back_gol_00",
			"parts_info_unit_back_pla_00",
			"parts_info_unit_back_dia_00",
		};

		string[] BtnCage2					= new string[5]
		{
			"parts_info_unit_back_bro_01",
			"parts_info_unit_back_sil_01",
			"parts_info_unit_back_gol_01",
			"parts_info_unit_back_pla_01",
			"parts_info_unit_back_dia_01",
		};

		// Every button built here fires on touch-up and starts without a preset sound.
		ViewBase2.eTouchState 		status			= ViewBase2.eTouchState.TOUCH_UP;
		Unit2.eDISP					disp_unit_lock	= Unit2.eDISP.VISIBLE;
		Unit2.eDISP					disp_unit_model	= Unit2.eDISP.VISIBLE;
		Button2.ePresetSE			se_none			= Button2.ePresetSE.NONE;

		// 基本情報
		Unit2 unit_info = m_InfoView.CreateUnit( BASE_NAME, layout_res, layout_max_disp_object, m_Layer );
		// The base panel carries almost every control. The Set*Param methods, SetLayer and
		// SetNoFavoriteFg all fetch it again by BASE_NAME.
		unit_info.SetRootDisp( true );
		unit_info.SetTouchCheck( true );

		m_InfoView.SetDisp( true );
		m_InfoView.SetTouchCheck( true );


		// -----------
		// 閉じるボタン
		ComCommBtnCloseUnitLayout2	btn_close	= new ComCommBtnCloseUnitLayout2( m_InfoView );
		// The close button is a separate control that calls ContCbButtonExit. It is then attached
		// to the BTN_CLOSE_ATTACH reference view added on the next line.
		btn_close.CreateUnit( "BTN_CLOSE", -1, m_Layer, true, m_TouchManager, new Layout2TouchInfo.EventCallback( ContCbButtonExit ) );
		unit_info.AddRefView( "BTN_CLOSE_ATTACH", new string[] {
			"common_hd_bt_close_s"
		}, Unit2.eDISP.NONE );

		// このDisp2Dをアタッチ
		btn_close.AddToUnit( "-1", "BTN_CLOSE_ATTACH" );

		// The model button's display state is only read when BTN_AEGIS is created further down, so
		// this change has to come before that call.
		if( m_TutoFg )
		{
			disp_unit_model						= Unit2.eDISP.GLAYOUT;
			btn_close.SetRefViewDisp( "comm_btn_close", Unit2.eDISP.GLAYOUT );
		}

		// 星
		for(int i = 0; i < 7; i++)
		{
			// Seven star views, named l_rarity_star0 to l_rarity_star6, all start hidden. The
			// Set*Param methods turn them on by index from the rarity.
			unit_info.AddRefView( LABEL_RARITY_STAR + i.ToString(), new string[] {
				"info_unit_img_1", "icon_common_unit_star_" + (i + 1).ToString()
			}, Unit2.eDISP.NONE );
		}

		// 武器タイプ
		unit_info.AddImageCtrl( LABEL_IMAGE_UNIT_KIND, new string[] {
			"info_unit_img_1", "icon_common_unit_kind"
		}, IconKind, 0 );

		// GRA
		unit_info.AddImageCtrl( LABEL_IMAGE_GRA, new string[] {
					"info_unit_img_1", "parts_info_unit_gra"
				} , IconRare, 0 );

		// 台座
		unit_info.AddRefView( LABEL_CAGE_D, new string[] {
			"info_unit_img_1", "parts_info_unit_fr_dia"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_CAGE_P, new string[] {
			"info_unit_img_1", "parts_info_unit_fr_pla"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_CAGE_GOLD, new string[] {
			"info_unit_img_1", "parts_info_unit_fr_gol"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_CAGE_SILVER, new string[] {
			"info_unit_img_1", "parts_info_unit_fr_sil"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_CAGE_BRONZE, new string[] {
			"info_unit_img_1", "parts_info_unit_fr_bro"
		}, Unit2.eDISP.NONE );

		// 背景
		unit_info.AddRefView( LABEL_UNIT_GROUND_D, new string[] {
			"info_unit_img_2", "parts_info_unit_tex_dia"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_UNIT_GROUND_P, new string[] {
			"info_unit_img_2", "parts_info_unit_tex_pla"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_UNIT_GROUND_G, new string[] {
			"info_unit_img_2", "parts_info_unit_tex_gol"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_UNIT_GROUND_S, new string[] {
			"info_unit_img_2", "parts_info_unit_tex_sil"
		}, Unit2.eDISP.NONE );
		unit_info.AddRefView( LABEL_UNIT_GROUND_B, new string[] {
			"info_unit_img_2", "parts_info_unit_tex_bro"
		}, Unit2.eDISP.NONE );

		// 鍵マーク
		unit_info.AddRefView( LABEL_FAVORITE_LOCK, new string[] {
			"btn_info_unit_lock"
		}, Unit2.eDISP.NONE );
		// LABEL_FAVORITE_LOCK is shown when the weapon is not a favourite, and
		// LABEL_FAVORITE_UNLOCK is shown when it is. Each view holds one of the two buttons below.
		unit_info.AddRefView( LABEL_FAVORITE_UNLOCK, new string[] {
			"btn_info_unit_unlock"
		}, Unit2.eDISP.NONE );

		// 鍵ボタン
		unit_info.AddButtonEvent( "BTN_FAVORITE_LOCK", 0,
									new string[] {
				"btn_info_unit_lock", "btn"
			},
									status,
									new Layout2TouchInfo.EventCallback( ContCbButtonLock ),
									disp_unit_lock,
									se_none, false, true );
		
		// Both lock buttons lead to handlers that do the same thing: set POPSKIP, so that
		// ContFavoriteUpdate sends the opposite of the current favourite state.
		unit_info.AddButtonEvent( "BTN_FAVORITE_UNLOCK", 1,
									new string[] {
				"btn_info_unit_unlock", "btn"
			},
									status,
									new Layout2TouchInfo.EventCallback( ContCbButtonUnLock ),
									disp_unit_lock,
									se_none, false, true );
		
		
		// The decide button's visibility is fixed here from m_DispDecideFg, so it only changes
		// when the layout is built again.
		unit_info.AddButtonEvent( "BTN_DECIDE", 0,
									new string[] {
				"btn_info_decide", "btn"
			},
									status,
									new Layout2TouchInfo.EventCallback( ContCbButtonDecide ),
									m_DispDecideFg ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE,
									se_none, false, true );

		// モデルボタン
		Layout2TouchInfo ti = unit_info.AddButtonEvent( "BTN_AEGIS", 0,
									Utility.GetStringList(
				"info_unit_img_1", "btn_info_model", "btn"
			),
									status,
									new Layout2TouchInfo.EventCallback( ContCbButtonWeaponModel ),
									disp_unit_model,
									Button2.ePresetSE.NONE, false, true );

		// This replaces the NONE preset SE given above with SE 7 on touch-up.
		ti.SetEventSe( status, 7 );

		///////////////////////////////////////
		// 以下はレイアウトに関係ないので直接設定
		m_CharaUVList = new string[ ParamCommon.CharaNum + 1 ];
		// The size is CharaNum + 1 so that the image index can be the character data number
		// directly.
		for( int i = 0; i < ParamCommon.CharaNum + 1; ++i )
		{
			// Every data number from 0 to CharaNum is looked up, and the result is used without a
			// null check, so GetCharaFromDataNo must return an entry for each of them.
			ParamChara param = ParamCommon.GetCharaFromDataNo( i );
			// Each name is ico_chr followed by the character's texture ID. The image control later
			// picks one entry by the soldier's data number.
			m_CharaUVList[ i ] = "ico_chr" + param.GetCharaTextureId();
		}

		// 精霊登録は後から別で行う
		unit_info.AddImageCtrl( LABEL_IMAGE_CHARA, new string[] {
			"info_unit_img_1", "dummy_info_unit_ch"
		}, m_CharaUVList, 0 );

		// The as cast yields null if the view at this path is not an ImageView2.
		m_AegisImageView = unit_info.GetViewBase( new string[] {
					"info_unit_img_2", "dummy_info_unit_aegis"
				}) as ImageView2;

		////////////////
		// 武器パネル

		// Lv.
		unit_info.AddTextCtrl( "TXT_WP_LV_HD", new string[] {
					"info_unit_wp", "tx_info_unit_wp_lv_hd"
				}, "Lv." );

		// 背景
		unit_info.AddImageCtrl( LABEL_IMG_GROUND_1, new string[] {
					"info_unit_wp", "parts_info_unit_back_00"
				}, BtnCage1, 0 );

		unit_info.AddImageCtrl( LABEL_IMG_GROUND_2, new string[] {
					"info_unit_wp", "parts_info_unit_back_01"
				}, BtnCage2, 0 );

		// 武器タイプ
		unit_info.AddImageCtrl( LABEL_IMAGE_WEP_KIND, new string[] {
					"info_unit_wp", "icon_common_unit_kind_s"
				}, IconKindSmall, 0 );

		// 名前
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_NAME, new string[] {
					"info_unit_wp", "tx_info_unit_wp_name"
				}, null );

		// レベル
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_LEVEL, new string[] {
					"info_unit_wp", "tx_info_unit_wp_lv"
				}, null );

		// パラメータ
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_COST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_cost"
				}, string.Empty );
		// The stats start as ---. In SetWeaponParam they are only overwritten when an owned weapon
		// is found.
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_vit"
				}, "---" );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_ATK, new string[] {
					"info_unit_wp", "tx_info_unit_wp_atk"
				}, "---" );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_DEF, new string[] {
					"info_unit_wp", "tx_info_unit_wp_def"
				}, "---" );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HEAL, new string[] {
					"info_unit_wp", "tx_info_unit_wp_rec"
				}, "---" );

		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SELL, new string[] {
					"info_unit_wp", "tx_info_unit_wp_sold"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SELL2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_sold2"
				}, string.Empty );

		unit_info.AddTextCtrl( LABEL_TEXT_WEP_COST_CONST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_cost_const"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HP_CONST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_vit_const"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_ATK_CONST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_atk_const"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_DEF_CONST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_def_const"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HEAL_CONST, new string[] {
					"info_unit_wp", "tx_info_unit_wp_rec_const"
				}, string.Empty );

		// スキル名
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKILL1, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_1"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKILL2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_2"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKILL3, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_3"
				}, string.Empty );

		// Lv.
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LV1, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_1"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LV2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_2"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LV3, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_3"
				}, string.Empty );

		// Lv.鍵
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LVH1, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_hd_1"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LVH2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_hd_2"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_LVH3, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_lv_hd_3"
				}, string.Empty );

		// スキル説明
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_DTL1, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_dtl_1"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_DTL2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_dtl_2"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_DTL3, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_dtl_3"
				}, string.Empty );

		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_COST1, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_cost_1"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_COST2, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_cost_2"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_SKL_COST3, new string[] {
					"info_unit_wp", "tx_info_unit_wp_skill_cost_3"
				}, string.Empty );

		unit_info.AddTextCtrl( LABEL_TEXT_WEP_LV_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_lv_up"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_COST_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_cost_up"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HP_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_vit_up"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_ATK_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_atk_up"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_DEF_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_def_up"
				}, string.Empty );
		unit_info.AddTextCtrl( LABEL_TEXT_WEP_HEAL_UP, new string[] {
					"info_unit_wp", "tx_info_unit_wp_rec_up"
				}, string.Empty );

		// The base stats and the bonus labels start black. A bonus label only gets a new colour
		// when a non-zero workshop bonus is written into it.
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_COST, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_HP, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_ATK, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_DEF, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_HEAL, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_HP_CONST, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_ATK_CONST, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_DEF_CONST, Color.black );
		unit_info.SetTextCtrlColor( LABEL_TEXT_WEP_HEAL_CONST, Color.black );

		// スキルコスト
		string[] Skill_cost	= new string[]
		{
			LABEL_IMG_WEP_SKL_COST1,
			LABEL_IMG_WEP_SKL_COST2,
			LABEL_IMG_WEP_SKL_COST3
		};

		for(int i = 0;i < 3;i++)
		{
			// The cost icons start hidden and are only shown for skills whose CON_TYPE is RECOVER.
			unit_info.AddRefView( Skill_cost[i], new string[] {
					"info_unit_wp", "icon_common_unit_cost" + (i + 1).ToString()
				}, Unit2.eDISP.INVISIBLE );
		}


		// スキルアイコン
		string[] Skill_icon	= new string[]
		{
			LABEL_IMG_WEP_SKL_ICON1,
			LABEL_IMG_WEP_SKL_ICON2,
			LABEL_IMG_WEP_SKL_ICON3
		};

		for(int i = 0;i < 3;i++)
		{
			// The skill icons start hidden and are shown only when GetSkillTypeToIconNo returns a
			// number other than -1.
			unit_info.AddImageCtrl( Skill_icon[i], new string[] {
					"info_unit_wp", "icon_common_unit_skill_" + (i + 1).ToString()
				}, ImageIdPurser.Instance.SkillIconList, 0 );
			unit_info.SetImageCtrlDisp(Skill_icon[i], Unit2.eDISP.INVISIBLE);
		}


		// 武器スキル
		m_SpriteAnime[(int)eAnime.WEP_LV].SetAnime( 0, nsCOMMON_UNIT.common_unit_anm_data.AnmList, 12 );
		// The gauge sprite is drawn as a fill ratio. SetWeaponParam and ContLevelUpUpdate later
		// pass that fraction to PlayPerFrameFromLabel.
		m_SpriteAnime[(int)eAnime.WEP_LV].UseAnimeMatrix = true;
		m_SwfView[(int)eAnime.WEP_LV] = unit_info.GetViewBase( new string[] {
					"info_unit_wp",
					"common_unit_bar_wp",
				} ) as SwfView2;

		// The view is bound to the sprite at the same index, so playing the sprite changes what
		// this view shows.
		m_SwfView[(int)eAnime.WEP_LV].Sprite = m_SpriteAnime[(int)eAnime.WEP_LV];
		m_SwfView[(int)eAnime.WEP_LV].SetDisp( true );


		////////////////
		// 兵士パネル

		// Lv.
		unit_info.AddTextCtrl( "TXT_SOL_LV_HD", new string[] {
					"info_unit_sol", "tx_info_unit_sol_lv_hd"
				}, "Lv." );

		// 兵士一枚絵
		unit_info.AddRefView( LABEL_CHR_ICON, new string[] {
			"info_unit_sol", "icon_common_unit_sol"
		}, Unit2.eDISP.NONE );

		// 性
		unit_info.AddImageCtrl( LABEL_CHR_SEX, new string[] {
					"info_unit_sol", "icon_common_unit_sol_male"
				}, IconSex, 0 );
		// クラス
		unit_info.AddImageCtrl( LABEL_CHR_CLASS, new string[] {
					"info_unit_sol", "icon_common_unit_kind_2"
				}, IconKind, 0 );

		// 名前
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_NAME, new string[] {
					"info_unit_sol", "tx_info_unit_sol_name"
				}, string.Empty );

		// レベル
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_LEVEL, new string[] {
					"info_unit_sol", "tx_info_unit_sol_lv"
				}, string.Empty );
		// 性
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_SEX, new string[] {
					"info_unit_sol", "tx_info_unit_sol_gender"
				}, string.Empty );
		// クラス
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_CLASS, new string[] {
					"info_unit_sol", "tx_info_unit_sol_kind"
				}, string.Empty );
		// スキル名
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_CHARA, new string[] {
					"info_unit_sol", "tx_info_unit_sol_chara"
				}, string.Empty );
		// スキル説明
		unit_info.AddTextCtrl( LABEL_TEXT_CHR_CHARA_DTL, new string[] {
					"info_unit_sol", "tx_info_unit_sol_chara_dtl"
				}, string.Empty );

		// The soldier skill detail text is set to use rich colour, while the other text controls
		// are not.
		unit_info.SetTextCtrlUseRichColor2( LABEL_TEXT_CHR_CHARA_DTL );

		// 兵士スキル
		m_SpriteAnime[(int)eAnime.SOL_LV].SetAnime( 0, nsCOMMON_UNIT.common_unit_anm_data.AnmList, 12 );
		m_SpriteAnime[(int)eAnime.SOL_LV].UseAnimeMatrix = true;
		m_SwfView[(int)eAnime.SOL_LV] = unit_info.GetViewBase( new string[] {
					"info_unit_sol",
					"common_unit_bar_sol",
				} ) as SwfView2;
		m_SwfView[(int)eAnime.SOL_LV].DrawGroup = Render2D.SpriteGroupType.Top;
		m_SwfView[(int)eAnime.SOL_LV].Sprite = m_SpriteAnime[(int)eAnime.SOL_LV];
		m_SwfView[(int)eAnime.SOL_LV].SetDisp( true );

		////////////
		// 情報変更エフェクト
		Unit2 unit_info_ef = m_InfoView.CreateUnit( LVUP_NAME, new nsComDisp2DScreen.UnitLayoutResource( layout_path ), layout_max_disp_object, m_Layer );
		unit_info_ef.SetRootDisp( true );
		unit_info_ef.SetTouchCheck( false );

		// アニメーションを設定する
		int index = 1;
		// The running index turns slots LVUP_SKL01 to LVUP_SKL03 into the view names
		// skil01_logo_anm to skil03_logo_anm.
		for(int i = (int)eAnime.LVUP_SKL01;i <= (int)eAnime.LVUP_SKL03;i++)
		{
			m_SpriteAnime[i].SetAnime( 1, nsINFO.info_anm_data.AnmList, 20 );
			m_SpriteAnime[i].UseAnimeMatrix = true;
			m_SwfView[i] = unit_info_ef.GetViewBase( new string[] {
						"skil0" + index.ToString() + "_logo_anm"
					} ) as SwfView2;

			m_SwfView[i].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[i].Sprite = m_SpriteAnime[i];
			m_SwfView[i].SetDisp( false );

			index++;
		}

		// エギス音符
		{
			// The panel flash plays once for any level-up or skill-up, and ContLevelUpUpdate loops
			// it on labels 2 to 3 while a level-up is shown.
			int i = (int)eAnime.LVUP_AEGIS;
			m_SpriteAnime[i].SetAnime( 0, nsINFO.info_anm_data.AnmList, 20 );
			m_SpriteAnime[i].UseAnimeMatrix = true;
			m_SwfView[i] = unit_info_ef.GetViewBase( new string[] {
						"panel_flash"
					} ) as SwfView2;

			m_SwfView[i].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[i].Sprite = m_SpriteAnime[i];
			m_SwfView[i].SetDisp( false );
		}

		// ゲージ
		{
			// Played by PlayLevelUpAnime each time the gauge wraps to a new level.
			int i = (int)eAnime.LVUP_GAUGE;
			m_SpriteAnime[i].SetAnime( 2, nsINFO.info_anm_data.AnmList, 20 );
			m_SpriteAnime[i].UseAnimeMatrix = true;
			m_SwfView[i] = unit_info_ef.GetViewBase( new string[] {
						"pl_lv_logp_anm"
					} ) as SwfView2;

			m_SwfView[i].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[i].Sprite = m_SpriteAnime[i];
			m_SwfView[i].SetDisp( false );
		}

		{
			// The particle loop is started by both Set*Param methods and hidden by SetAnime(false)
			// when the panel closes.
			int i = (int)eAnime.PARTICLE;
			m_SpriteAnime[i].SetAnime( 5, nsINFO.info_anm_data.AnmList, 20 );
			m_SpriteAnime[i].UseAnimeMatrix = true;
			m_SwfView[i] = unit_info_ef.GetViewBase( new string[] {
						"info_particle"
					} ) as SwfView2;

			m_SwfView[i].DrawGroup = Render2D.SpriteGroupType.Top;
			m_SwfView[i].Sprite = m_SpriteAnime[i];
			m_SwfView[i].SetDisp( false );
		}

		////////////
		// アニメーション
		Unit2 unit_info_anm = m_InfoView.CreateUnit( ANIM_BASE, new nsComDisp2DScreen.UnitLayoutResource( layout_path2 ), layout_max_disp_object, m_Layer );
		// The ANIM_BASE unit plays the open and close animations chosen in SetAnime. ContMain
		// checks IsPlayAnime on it before tearing the panel down.
		unit_info_anm.SetRootDisp( true );
		unit_info_anm.SetTouchCheck( true );

		// 全体アニメ
		m_InfoView.AddUnit( ANIM_BASE, new string[] { "info_main_anm" }, m_InfoView.GetUnit( "-1" ), true );

		// オープン
		m_InfoView.CreateUnit( ANIM_OPEN, new nsComDisp2DScreen.UnitLayoutResource( layout_path3 ), 0, Render2DManager.eLayer.BOTTOM );
		// The open and close units both get a display object budget of 0 and the BOTTOM layer,
		// unlike the units above.
		m_InfoView.CreateUnit( ANIM_CLOSE, new nsComDisp2DScreen.UnitLayoutResource( layout_path4 ), 0, Render2DManager.eLayer.BOTTOM );
	}

	// 終了ボタン押し時のコールバック
	private void ContCbButtonExit( Layout2TouchInfo info )
	{
		// UI全体が遷移中は無視
		if (m_ModelStep != eModelStep.NONE)
		{
			// Each handler returns at once while the model transition is active, so touches during
			// the fades are dropped.
			return ;
		}

		if (m_TutoFg)
		{
			return;
		}

		// LVUP動作中で終了ボタンが押されたらSEを止める
		if(m_LevelUpFg)
		{
			// Stops any looping level-up sound before the close animation and its sound start.
			Sound.Instance.StopSeAll();
		}

		// Starts the close animation now. The panel is torn down later, after ContUpdateMain turns
		// EXIT into SetEraseReq and ContMain sees ANIM_BASE finish.
		SetAnime( false );
		m_InputType = eInputType.EXIT;
	}

	// 気に入りロックボタン押し時のコールバック
	private void ContCbButtonLock( Layout2TouchInfo info )
	{
		// UI全体が遷移中は無視
		if (m_ModelStep != eModelStep.NONE)
		{
			return ;
		}

		if( m_TutoFg )
		{
			return;
		}

		ComSound.PlaySe(ComSound.eSeList.CHANGE);

		// POPSKIP skips any confirmation, and the request is sent on the next ContFavoriteUpdate.
		m_FavoriteStep = eFavoriteStep.POPSKIP;
	}

	// 気に入りアンロックボタン押し時のコールバック
	private void ContCbButtonUnLock( Layout2TouchInfo info )
	{
		// UI全体が遷移中は無視
		if (m_ModelStep != eModelStep.NONE)
		{
			return ;
		}

		if( m_TutoFg )
		{
			return;
		}

		ComSound.PlaySe(ComSound.eSeList.CHANGE);

		m_FavoriteStep = eFavoriteStep.POPSKIP;
	}

	// 決定ボタン押し
	private void ContCbButtonDecide( Layout2TouchInfo info )
	{
		// UI全体が遷移中は無視
		if (m_ModelStep != eModelStep.NONE)
		{
			return ;
		}

		// Unlike the other buttons, decide is not blocked by the tutorial flag.
		ComSound.PlaySe(ComSound.eSeList.MAIL_SEND);

		m_InputType = eInputType.DECIDE;
	}

	// 武器モデルボタン押し時のコールバック
	private void ContCbButtonWeaponModel( Layout2TouchInfo info )
	{
		// UI全体が遷移中は無視
		if (m_ModelStep != eModelStep.NONE)
		{
			return ;
		}

		if (m_TutoFg)
		{
			return;
		}

		// ContUpdateMain turns this into the INIT model step on its next run and resets the input
		// to NONE.
		m_InputType = eInputType.WEAPON_MODEL;
	}

	// 武器パラメータセット
	private void SetWeaponParam()
	{

		// Rebuilds every field of the base panel for the requested weapon and soldier. It copies
		// the requested numbers across first and may then replace them with the equipped weapon or
		// the equipping soldier.
		long owner_equip_chara_id;
		int index;
		// AddExp(0, exp_per, true) fills exp_per[0] with the level plus progress. Example: 12.35
		// at level 12 leaves 0.35 after the subtraction, drawn as a 35% gauge.
		float[] exp_per = new float[2];


		// 何もなし
		m_WeaponNoDisp = m_WeaponNoReq;
		m_CharaNoDisp = m_CharaNoReq;
		// This condition can never be true, so this early return never happens.
		if (m_WeaponNoDisp >= 0 && m_WeaponNoDisp < 0)
		{
			return ;
		}
		// When a soldier is requested and the weapon is owned, the weapon shown is the one
		// equipped by m_CharaId. If no owned slot matches, it stays at -1.
		if (m_CharaNoReq >= 0 )
		{
			if ( m_CharaNoDisp < 0 )
			{
				return ;
			}

			if ( m_MyWeaponFg )
			{
				m_WeaponNoDisp = -1;

				// Empty slots are marked by a negative WeaponId and are skipped.
				for(int i = 0;i < ComUser.WEAPON_MAX;i++)
				{
					if( ComUser.GetOwnerWeapon( i ).WeaponId >= 0 )
					{
						if(ComUser.GetOwnerWeapon( i ).EquipCharaId == m_CharaId)
						{
							m_WeaponId = ComUser.GetOwnerWeapon( i ).WeaponId;
							m_WeaponNoDisp = ComUser.GetOwnerWeapon( i ).WeaponNo;
							break;
						}
					}
				}
			}
		}


		// 精霊NO
		if(m_MyWeaponFg)
		{
			// Owned weapons are read through their weapon ID, and all other weapons through the
			// master number alone.
			m_SpiritNo = ComUser.GetWeaponIdToParamWeapon(m_WeaponId).GetParam(ParamWeapon.SPIRIT_NO);
		}
		else
		{
			m_SpiritNo = ParamCommon.GetWeapon(m_WeaponNoDisp).GetParam(ParamWeapon.SPIRIT_NO);
		}


		// 装備しているキャラNO
		if(m_MyWeaponFg)
		{
			// Only owned weapons can name an equipping soldier, so -1 means there is none.
			owner_equip_chara_id = GetOwnerWeapon().EquipCharaId;
		}
		else
		{
			owner_equip_chara_id = -1;
		}

		if( owner_equip_chara_id >= 0 )
		{
			// The soldier who equips the weapon replaces the requested soldier number for the
			// whole display.
			m_CharaNoDisp = ComUser.GetCharaIdToOwnerChara( owner_equip_chara_id ).CharaNo;

			// Keep a soldier ID that was set from outside. Only fill it from the weapon's equipper
			// when none was given.
			if( m_CharaId == -1 ) m_CharaId = owner_equip_chara_id;
		}




		// パラメータ取得
		ParamWeapon			weapon			= ParamCommon.GetWeapon( m_WeaponNoDisp );
		// owner_weapon is null when the weapon is not owned and no external weapon is set. The
		// stats, skills and gauge further down are then skipped.
		OwnerWeapon			owner_weapon	= GetOwnerWeapon();

		ParamChara			chara			= null;
		if( m_CharaNoDisp >= 0 )
		{
			chara			= ParamCommon.GetCharaFromDataNo( m_CharaNoDisp );
		}
		OwnerChara			owner_chara		= GetOwnerChara();


		ParamSkill			skill;


		// 描画実体取得
		Unit2				u				= m_InfoView.GetUnit( BASE_NAME );

		/////////////////////////////
		// 各値更新

		// 武器
		int rarity = weapon.GetParam( ParamWeapon.RARITY );

		// レア度
		for(int i = 0; i < RARE_MAX; i++)
		{
			// The star index is zero-based, so a rarity of r shows r + 1 stars, up to RARE_MAX.
			if((int)i <= rarity)
			{
				// RARE_MAX and the seven stars built in InitFlashData must agree, or some star
				// views are never updated.
				u.SetRefViewDisp( LABEL_RARITY_STAR + i.ToString(), Unit2.eDISP.VISIBLE );
			}
			else
			{
				u.SetRefViewDisp( LABEL_RARITY_STAR + i.ToString(), Unit2.eDISP.INVISIBLE );
			}
		}

		// 背景、台座
		int idx	= ImageIdPurser.Instance.GetRareToIdx( rarity, 0 );

		u.SetRefViewDisp( LABEL_CAGE_D, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_CAGE_P, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_CAGE_GOLD, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_CAGE_SILVER, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_CAGE_BRONZE, Unit2.eDISP.INVISIBLE );

		u.SetRefViewDisp( LABEL_UNIT_GROUND_D, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_UNIT_GROUND_P, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_UNIT_GROUND_G, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_UNIT_GROUND_S, Unit2.eDISP.INVISIBLE );
		u.SetRefViewDisp( LABEL_UNIT_GROUND_B, Unit2.eDISP.INVISIBLE );

		// Every cage and ground frame was hidden just above, so only the one matching idx is
		// visible. Any other idx shows none of them.
		switch (idx)
		{
			case 0:
				u.SetRefViewDisp( LABEL_CAGE_BRONZE, Unit2.eDISP.VISIBLE );
				u.SetRefViewDisp( LABEL_UNIT_GROUND_B, Unit2.eDISP.VISIBLE );
				break;
			case 1:
				u.SetRefViewDisp( LABEL_CAGE_SILVER, Unit2.eDISP.VISIBLE );
				u.SetRefViewDisp( LABEL_UNIT_GROUND_S, Unit2.eDISP.VISIBLE );
				break;
			case 2:
				u.SetRefViewDisp( LABEL_CAGE_GOLD, Unit2.eDISP.VISIBLE );
				u.SetRefViewDisp( LABEL_UNIT_GROUND_G, Unit2.eDISP.VISIBLE );
				break;
			case 3:
				u.SetRefViewDisp( LABEL_CAGE_P, Unit2.eDISP.VISIBLE );
				u.SetRefViewDisp( LABEL_UNIT_GROUND_P, Unit2.eDISP.VISIBLE );
				break;
			case 4:
				u.SetRefViewDisp( LABEL_CAGE_D, Unit2.eDISP.VISIBLE );
				u.SetRefViewDisp( LABEL_UNIT_GROUND_D, Unit2.eDISP.VISIBLE );
				break;

		}
		// The same idx also selects the two background pieces and the GRA image, so all rarity art
		// stays in step.
		u.SetImageCtrlNo( LABEL_IMG_GROUND_1, idx );
		u.SetImageCtrlNo( LABEL_IMG_GROUND_2, idx );
		u.SetImageCtrlNo( LABEL_IMAGE_GRA, idx );

		// 兵士
		// texture_name,texture_atlas
		if( m_CharaNoDisp >= 0 )
		{
			u.SetImageCtrlDisp( LABEL_IMAGE_CHARA, Unit2.eDISP.VISIBLE );
			u.SetImageCtrlNo( LABEL_IMAGE_CHARA, m_CharaNoDisp );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_IMAGE_CHARA, Unit2.eDISP.INVISIBLE );

		}

		// 武器タイプ
		int kind = weapon.GetParam( ParamWeapon.KIND );
		// The kind number is used directly as an index into IconKind.
		u.SetImageCtrlNo( LABEL_IMAGE_UNIT_KIND, kind );

		// お気に入り
		int	rock;

		// The lock icons only show for owned weapons, and not during a level-up or when favourites
		// are turned off.
		if( m_MyWeaponFg && !m_LevelUpFg && !m_NoFavoriteFg)
		{
			// 自分所有武器のみ特殊表記する
			rock = owner_weapon != null && owner_weapon.FavoriteFg ? 1 : 0;

			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, ( rock == 0 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );

			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, ( rock == 1 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );
		}
		else
		{
			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, Unit2.eDISP.INVISIBLE );
			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, Unit2.eDISP.INVISIBLE );
		}


		// 武器
		u.SetImageCtrlNo( LABEL_IMAGE_WEP_KIND, kind );

		// 武器名
		string	text;

		if(owner_weapon != null && owner_weapon.RankPoint > 0)
		{
			// Example: a weapon with RankPoint 3 shows its name followed by +3. A RankPoint of 0,
			// or no owned weapon, shows the bare name.
			text = weapon.GetName() + "+" + owner_weapon.RankPoint;
		}
		else
		{
			text = weapon.GetName();
		}

		u.SetTextCtrlTextData( LABEL_TEXT_WEP_NAME, text );

		// レベル
		int				lv;
		// During a level-up, the pre-level-up level is shown, and ContLevelUpUpdate writes the
		// arrow to the new level beside it. Example: level 20 with LevelLimit 40 shows 20/40. An
		// unowned weapon shows 0/0.
		lv				= m_LevelUpFg ? m_BeforeLevel : ( owner_weapon != null ) ? owner_weapon.Level : 0;
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_LEVEL, lv.ToString() + "/" + ( ( owner_weapon != null ) ? owner_weapon.LevelLimit : 0 ) );

		// コスト
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST, weapon.GetParam( ParamWeapon.SALLY_COST ).ToString() );

		// 売却0
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_SELL, weapon.GetParam(ParamWeapon.SELL_PRICE).ToString() );

		// 売却1
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_SELL2, VillageDefine.GetSoldGetBlackScaleNum(rarity).ToString() );

		// 工房情報
		// 施設効果があったときは増分を色付きで表示
		m_SwfView[(int)eAnime.WEP_LV].SetDisp( false );

		// Unity Color components are usually in the 0–1 range, so a value of 255 saturates that
		// channel.
		Color con_color	= new Color (255.0f, 0.0f, 1.0f);

		// The weapon kind picks a facility type, and ChkFacPlacement returns that facility's
		// level. The bonus table is then indexed by kind, then by level and stat.
		int factory_kind = VillageDefine.m_ConvWeaponToFacStrength[kind];
		int factory_level = ComUser.ChkFacPlacement((eBuildType)factory_kind);

		int con_hitpoint	= 0;
		int	con_atk			= 0;
		int con_def			= 0;
		int con_heal		= 0;

		// Workshop bonuses only appear when the matching facility is at level 1 or higher. A stat
		// is only labelled when its bonus is not zero.
		if (factory_level >= 1)
		{
			// コストの施設効果はOFF
			u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST_CONST, string.Empty );

			con_hitpoint	= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.HP];
			con_atk			= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.ATK];
			con_def			= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.DEF];
			con_heal		= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.HEAL];

			if (con_hitpoint != 0)
			{
				// A zero bonus leaves its label as it was, so only non-zero bonuses are written,
				// recoloured and given a shadow.
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_CONST, "＋施設効果：" + con_hitpoint.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_HP_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP_CONST, true);
			}

			if (con_atk != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_CONST, "＋施設効果：" + con_atk.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_ATK_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK_CONST, true);
			}

			if (con_def != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_CONST, "＋施設効果：" + con_def.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_DEF_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF_CONST, true);
			}

			if (con_heal != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_CONST, "＋施設効果：" + con_heal.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL_CONST, true);
			}
		}

		if( owner_weapon != null )
		{
			// レベルアップ時で武器のパラメータが上昇する場合はレベルアップ表現に統一する
			if(!m_LevelUpFg)
			{
				// Outside a level-up, the owned weapon's current stats are shown.
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP, owner_weapon.Life.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK, owner_weapon.Atk.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF, owner_weapon.Def.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL, owner_weapon.MagAtk.ToString() );
			}
			else
			{
				// During a level-up, the stats come from master data at m_BeforeLevel with rank
				// point 0, and ContLevelUpUpdate shows the gains in the _UP labels.
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP, weapon.GetHitPoint( m_BeforeLevel , 0).ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK, weapon.GetAtk( m_BeforeLevel , 0).ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF, weapon.GetDef( m_BeforeLevel, 0 ).ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL, weapon.GetMagAtk( m_BeforeLevel, 0 ).ToString() );
			}


			Color skill_up_color	= Color.green;

			// スキル
			if(owner_weapon.PassSkill1_1 >= 0)
			{
				// A skill ID of 0 still shows the skill's name. The level, detail, cost and icon
				// below need an ID above 0.
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill1_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL1, skill.GetName() );
                if (m_SkillUpFg[0])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL1, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL1, true);
                }
			}

			if(owner_weapon.PassSkill1_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill1_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH1, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV1, owner_weapon.PassSkill1_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL1, skill.GetInfoText( owner_weapon.PassSkill1_2, true ) );
                if (m_SkillUpFg[0])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV1, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV1, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					// Example: CON_TERM 50 with a cost percentage of 80 for this skill level gives
					// (int)(50 * 80 / 100.0f) = 40.
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill1_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST1, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST1, Unit2.eDISP.VISIBLE );
				}

				// index is reused here for the icon number. A result of -1 leaves the icon hidden.
				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON1, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON1, index );
				}
			}

			if(owner_weapon.PassSkill2_1 >= 0)
			{
				// Slots 2 and 3 follow slot 1's rules, each with its own labels, level field and
				// m_SkillUpFg entry.
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill2_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL2, skill.GetName() );
                if (m_SkillUpFg[1])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL2, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL2, true);
                }
			}

			if(owner_weapon.PassSkill2_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill2_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH2, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV2, owner_weapon.PassSkill2_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL2, skill.GetInfoText( owner_weapon.PassSkill2_2, true ) );
                if (m_SkillUpFg[1])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV2, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV2, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill2_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST2, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST2, Unit2.eDISP.VISIBLE );
				}

				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON2, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON2, index );
				}
			}

			if(owner_weapon.PassSkill3_1 >= 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill3_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL3, skill.GetName() );
                if (m_SkillUpFg[2])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL3, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL3, true);
                }
			}

			if(owner_weapon.PassSkill3_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill3_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH3, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV3, owner_weapon.PassSkill3_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL3, skill.GetInfoText( owner_weapon.PassSkill3_2, true ) );
                if (m_SkillUpFg[2])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV3, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV3, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill3_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST3, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST3, Unit2.eDISP.VISIBLE );
				}

				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON3, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON3, index );
				}

			}

			// Both entries are cleared before AddExp fills them, so no value is left over from an
			// earlier call.
			exp_per[0] = exp_per[1] = 0.0f;

            if (owner_weapon != null)
            {
                owner_weapon.AddExp(0, exp_per, true);

				// 整数部分はLvの数値と一致するので、実質小数部分だけを取り出して％計算を行う
                exp_per[0] -= owner_weapon.Level;
            }
            // Draws the weapon gauge at the fractional progress toward the next level.
            m_SpriteAnime[(int)eAnime.WEP_LV].PlayPerFrameFromLabel(0, 1, exp_per[0] );

			m_SwfView[(int)eAnime.WEP_LV].SetDisp( true );
		}

		// LV_UPの表示をリセットする
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_LV_UP, string.Empty );
		// The _UP labels are cleared because this mode shows no comparison. During a level-up,
		// ContLevelUpUpdate fills them again on the next update.
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST_UP, string.Empty );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_UP, string.Empty );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_UP, string.Empty );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_UP, string.Empty );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_UP, string.Empty );

		// その他情報更新
		m_SpriteAnime[(int)eAnime.PARTICLE].PlayLoopByLabel( 0, 1 );
		// The particle view is turned on in every redraw. Only SetAnime(false) hides it again.
		m_SwfView[(int)eAnime.PARTICLE].SetDisp( true );


		//////////////
		// 兵士

		// 兵士画像
		u.SetRefViewDisp( LABEL_CHR_ICON, ( owner_chara != null ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );

		// 性別
		int				sex;

		sex				= -1;
		if( chara != null )
		{
			// A sex parameter of 1 maps to icon 0 (male). Any other value maps to icon 1 (female),
			// matching the order of IconSex.
			sex			= ( chara.GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND ) == 1 ) ? 0 : 1;
			// IconSex index 0 is male and index 1 is female, matching the derivation on the line
			// above.
			u.SetImageCtrlNo( LABEL_CHR_SEX, sex );
			u.SetImageCtrlDisp( LABEL_CHR_SEX, Unit2.eDISP.VISIBLE );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_CHR_SEX, Unit2.eDISP.INVISIBLE );
		}

		// 兵士クラス
		if( chara != null )
		{
			// The class icon uses the weapon's kind, not a value read from the soldier data.
			u.SetImageCtrlNo( LABEL_CHR_CLASS, kind );
			u.SetImageCtrlDisp( LABEL_CHR_CLASS, Unit2.eDISP.VISIBLE );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_CHR_CLASS, Unit2.eDISP.INVISIBLE );
		}

		// 兵士名
		text			= ( chara != null ) ? chara.GetName() : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_NAME, text );

		// 兵士Lv
		text			= ( owner_chara != null ) ? owner_chara.Level.ToString() : string.Empty;
		// Example: owned level 15 with LEVEL_MAX 50 gives 15/50. With no soldier at all, only the
		// slash is shown.
		text			+= "/";
		int				mastar_lv_chara;

		mastar_lv_chara	= ( chara != null ) ? chara.GetParam(ParamChara.LEVEL_MAX) : 0;

		text			+= ( chara != null ) ? mastar_lv_chara.ToString() : string.Empty;

		u.SetTextCtrlTextData( LABEL_TEXT_CHR_LEVEL, text );

		// 性別
		text			= ( chara != null ) ? ( sex == 0 ) ? "男" : "女" : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_SEX, text );

		// クラス
		int str_id = chara != null ? (kind == (int)eDefindWeaponType.ONE_HAND_SWORD) ? 21 :
										(kind == (int)eDefindWeaponType.TWO_HAND_SWORD) ? 22 :
										(kind == (int)eDefindWeaponType.BOW) ? 24 :
										(kind == (int)eDefindWeaponType.SPEAR) ? 23 :
										(kind == (int)eDefindWeaponType.SWORD_BLUNT) ? 25 : 0
									: 0;
		// The class name comes from common message IDs 21 to 25, chosen by weapon kind (SPEAR maps
		// to 23 and BOW to 24). Any other kind, or no soldier, uses ID 0.
		text			= ComMessage.GetText( ComMessage.eMesData.COMMON, str_id, string.Empty );
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CLASS, text );

		// スキル
		skill			= ( chara != null ) ? ParamCommon.GetSkill( chara.GetParam( ParamChara.SKILL_ID ) ) : null;
		text			= ( skill != null ) ? skill.GetName() : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CHARA, text );

		// スキル説明
		text			= string.Empty;
		if( skill != null )
		{
			// The soldier skill text is built for the soldier's level, or for level 0 if the
			// soldier is not owned.
			text		= skill.GetInfoText( ( owner_chara != null ) ? owner_chara.Level : 0, true );
		}

		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CHARA_DTL, text );

		// 兵士スキル
		m_SwfView[(int)eAnime.SOL_LV].SetDisp( false );
		// The soldier gauge is hidden above and only shown again for an owned soldier.
		if( owner_chara != null )
		{
			exp_per[0] = exp_per[1] = 0.0f;
			owner_chara.AddExp( 0, exp_per, true );
			exp_per[0] -= owner_chara.Level;

			m_SpriteAnime[(int)eAnime.SOL_LV].PlayPerFrameFromLabel( 0, 1, exp_per[0] );
			m_SwfView[(int)eAnime.SOL_LV].SetDisp( true );
		}


		// m_RockFg is synced again on every redraw, so ContFavoriteUpdate starts from the stored
		// favourite state.
		m_RockFg = ( owner_weapon != null ) ? owner_weapon.FavoriteFg : false;

		// スキル情報の変更演出
		if(m_LevelUpFg || m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			// The panel flash plays once when there is any level-up or skill-up.
			m_SpriteAnime[(int)eAnime.LVUP_AEGIS].PlayOnceByLabel( 0, 1 );
			m_SwfView[(int)eAnime.LVUP_AEGIS].SetDisp( true );
		}

		if(m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			index = 0;

			for(int i = (int)eAnime.LVUP_SKL01;i <= (int)eAnime.LVUP_SKL03;i++)
			{
				// index walks the skill slots 0–2 alongside the LVUP_SKL01..03 animation indices.
				if(m_SkillUpFg[index])
				{
					// The animation is stopped first so it replays from its first label even while
					// it is still running.
					m_SpriteAnime[i].Stop();
					m_SpriteAnime[i].PlayOnceByLabel( 0, 1 );
					m_SwfView[i].SetDisp( true );
				}

				index++;
			}
		}

		// SE
		if(m_LevelUpFg)
		{
			// When both a level-up and a skill-up are shown, both sounds start in the same frame.
			ComSound.PlaySe (ComSound.eSeList.EXP_UP);
		}

		if(m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			ComSound.PlaySe (ComSound.eSeList.LEVEL_UP);
		}
	}

	/// <summary>
	/// Equip-screen version of the display. The "current" column is the weapon the soldier has
	/// equipped now, and the "_UP" column shows the values if the target weapon were equipped.
	/// </summary>
	private void SetWeaponParamEquip()
	{
		// In equip mode, the main columns show the weapon the soldier has equipped now
		// (weapon_owner), and the _UP columns show the candidate (owner_weapon). The spirit number
		// always comes from master data.
		int index;

		// 何もなし
		m_WeaponNoDisp = m_WeaponNoReq;
		m_CharaNoDisp = m_CharaNoReq;
		if (m_WeaponNoDisp >= 0 && m_WeaponNoDisp < 0)
		{
			return ;
		}
		if (m_CharaNoReq >= 0 )
		{
			// 兵士がセットされてない場合は無視
			if ( m_CharaNoDisp < 0 )			return ;
		}


		// 精霊NO
		m_SpiritNo = ParamCommon.GetWeapon(m_WeaponNoDisp).GetParam(ParamWeapon.SPIRIT_NO);

		// 装備画面では対象兵が変わるためパラメータを再取得
		// 兵士を取得
		OwnerChara		chara_owner		= GetOwnerChara();
		// chara_owner comes from m_CharaId, which SetEquipDispReq has already resolved to a valid
		// soldier number.
		ParamChara		param_chara		= ( chara_owner != null ) ? chara_owner.GetParamChara() : null;

		// 所持武器
		OwnerWeapon		weapon_owner	= ( chara_owner.EquipWeaponId != -1 ) ? ComUser.GetWeaponIdToOwnerWeapon( chara_owner.EquipWeaponId ) : null;

		// 武器パラメータ
		ParamWeapon		param_weapon_now	= ( weapon_owner != null ) ? weapon_owner.GetParamWeapon() : null;
		// The candidate weapon's master data drives the rarity, kind, name, sell price and cost
		// shown after the change.
		ParamWeapon		param_weapon		= ParamCommon.GetWeapon( m_WeaponNoDisp );

		OwnerWeapon		owner_weapon	= GetOwnerWeapon();

		ParamSkill		skill;

		// 描画実体取得
		Unit2			u				= m_InfoView.GetUnit( BASE_NAME );

		/////////////////////////////
		// 各値更新

		// 武器
		int rarity = param_weapon.GetParam( ParamWeapon.RARITY );

		// レア度
		for(int i = 0; i < RARE_MAX; i++)
		{
			if((int)i <= rarity)
			{
				u.SetRefViewDisp( LABEL_RARITY_STAR + i.ToString(), Unit2.eDISP.VISIBLE );
			}
			else
			{
				u.SetRefViewDisp( LABEL_RARITY_STAR + i.ToString(), Unit2.eDISP.INVISIBLE );
			}
		}

		// 背景、台座
		int idx	= ImageIdPurser.Instance.GetRareToIdx( rarity, 0 );

        u.SetRefViewDisp(LABEL_CAGE_D, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_CAGE_P, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_CAGE_GOLD, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_CAGE_SILVER, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_CAGE_BRONZE, Unit2.eDISP.INVISIBLE);

        u.SetRefViewDisp(LABEL_UNIT_GROUND_D, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_UNIT_GROUND_P, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_UNIT_GROUND_G, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_UNIT_GROUND_S, Unit2.eDISP.INVISIBLE);
        u.SetRefViewDisp(LABEL_UNIT_GROUND_B, Unit2.eDISP.INVISIBLE);

		switch (idx)
		{
			case 0:
				u.SetRefViewDisp(LABEL_CAGE_BRONZE, Unit2.eDISP.VISIBLE);
				u.SetRefViewDisp(LABEL_UNIT_GROUND_B, Unit2.eDISP.VISIBLE);
				break;
			case 1:
				u.SetRefViewDisp(LABEL_CAGE_SILVER, Unit2.eDISP.VISIBLE);
				u.SetRefViewDisp(LABEL_UNIT_GROUND_S, Unit2.eDISP.VISIBLE);
				break;
			case 2:
				u.SetRefViewDisp(LABEL_CAGE_GOLD, Unit2.eDISP.VISIBLE);
				u.SetRefViewDisp(LABEL_UNIT_GROUND_G, Unit2.eDISP.VISIBLE);
				break;
			case 3:
				u.SetRefViewDisp(LABEL_CAGE_P, Unit2.eDISP.VISIBLE);
				u.SetRefViewDisp(LABEL_UNIT_GROUND_P, Unit2.eDISP.VISIBLE);
				break;
			case 4:
				u.SetRefViewDisp(LABEL_CAGE_D, Unit2.eDISP.VISIBLE);
				u.SetRefViewDisp(LABEL_UNIT_GROUND_D, Unit2.eDISP.VISIBLE);
				break;

		}

		u.SetImageCtrlNo( LABEL_IMG_GROUND_1, idx );
		u.SetImageCtrlNo( LABEL_IMG_GROUND_2, idx );
		u.SetImageCtrlNo( LABEL_IMAGE_GRA, idx );

		// 兵士
		// texture_name,texture_atlas
		if( m_CharaNoDisp >= 0 )
		{
			u.SetImageCtrlDisp( LABEL_IMAGE_CHARA, Unit2.eDISP.VISIBLE );
			u.SetImageCtrlNo( LABEL_IMAGE_CHARA, m_CharaNoDisp );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_IMAGE_CHARA, Unit2.eDISP.INVISIBLE );

		}

		// 武器タイプ
		int kind = param_weapon.GetParam( ParamWeapon.KIND );
		u.SetImageCtrlNo( LABEL_IMAGE_UNIT_KIND, kind );

		// The current cost is 0 when the soldier has nothing equipped, so any candidate cost shows
		// as an increase.
		int now_cost = param_weapon_now!=null?param_weapon_now.GetParam(ParamWeapon.SALLY_COST):0;
		int after_cost = param_weapon.GetParam(ParamWeapon.SALLY_COST);

		// お気に入り
		int	rock;

		if( m_MyWeaponFg && !m_LevelUpFg && !m_NoFavoriteFg)
		{
			// 自分所有武器のみ特殊表記する
			rock = owner_weapon != null && owner_weapon.FavoriteFg ? 1 : 0;

			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, ( rock == 0 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );

			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, ( rock == 1 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );
		}
		else
		{
			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, Unit2.eDISP.INVISIBLE );
			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, Unit2.eDISP.INVISIBLE );
		}


		// 武器
		u.SetImageCtrlNo( LABEL_IMAGE_WEP_KIND, kind );

		// 武器名
		string	text;

		if(owner_weapon != null && owner_weapon.RankPoint > 0)
		{
			text = param_weapon.GetName() + "+" + owner_weapon.RankPoint;
		}
		else
		{
			text = param_weapon.GetName();
		}

		u.SetTextCtrlTextData( LABEL_TEXT_WEP_NAME, text );

		// レベル
		int lv	= m_LevelUpFg ? m_BeforeLevel : ( owner_weapon != null ) ? owner_weapon.Level : 0;
		// Example: a candidate at level 8 with LevelLimit 30 shows 8/30.
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_LEVEL, lv.ToString() + "/" + owner_weapon.LevelLimit );

		// 装備判定時は所持武器で比較を行う
		int		hit_point;
		int		atk_point;
		int		def_point;
		int		mag_point;

		// When the soldier has nothing equipped, the current values are all 0, so every change
		// shows as a gain.
		if( param_weapon_now != null && weapon_owner != null )
		{
			hit_point	= weapon_owner.Life;
			atk_point	= weapon_owner.Atk;
			def_point	= weapon_owner.Def;
			mag_point	= weapon_owner.MagAtk;
		}
		else
		{
			hit_point	= 0;
			atk_point	= 0;
			def_point	= 0;
			mag_point	= 0;
		}

		// The main cost and stat labels show the equipped weapon, so the comparison reads left to
		// right as current, then after.
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST, now_cost.ToString() );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP, hit_point.ToString() );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK, atk_point.ToString() );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF, def_point.ToString() );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL, mag_point.ToString() );

		// 武器
		int		new_hit_point;
		int		new_atk_point;
		int		new_def_point;
		int		new_mag_point;

		if( param_weapon != null && owner_weapon != null )
		{
			// The new values are the owned candidate weapon's current stats, so its level and rank
			// are already included.
			new_hit_point	= owner_weapon.Life;
			new_atk_point	= owner_weapon.Atk;
			new_def_point	= owner_weapon.Def;
			new_mag_point	= owner_weapon.MagAtk;
		}
		else
		{
			new_hit_point	= 0;
			new_atk_point	= 0;
			new_def_point	= 0;
			new_mag_point	= 0;
		}

		// Example: current cost 12 and candidate cost 15 give →15(＋3), which is then coloured red
		// because the cost rises.
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST_UP, MakeEquipChangeParamString( now_cost, after_cost ) );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_UP, MakeEquipChangeParamString( hit_point, new_hit_point ) );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_UP, MakeEquipChangeParamString( atk_point, new_atk_point ) );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_UP, MakeEquipChangeParamString( def_point, new_def_point ) );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_UP, MakeEquipChangeParamString( mag_point, new_mag_point ) );
		// For cost, a higher value is shown in red. For the stats, a lower value is shown in red.
		// Any change to a stat is green when it is an improvement.
		u.SetTextCtrlColor( LABEL_TEXT_WEP_COST_UP, now_cost == after_cost ? Color.black : after_cost > now_cost ? ComDefineData.m_TextRed:Color.green );
		// Example: HP 300 now and 280 after gives →280(－20) in red. Equal values stay black.
		u.SetTextCtrlColor( LABEL_TEXT_WEP_HP_UP, hit_point == new_hit_point ? Color.black : hit_point > new_hit_point ? ComDefineData.m_TextRed:Color.green );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_ATK_UP,atk_point == new_atk_point ? Color.black : atk_point > new_atk_point ? ComDefineData.m_TextRed:Color.green );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_DEF_UP, def_point == new_def_point ? Color.black : def_point > new_def_point ? ComDefineData.m_TextRed:Color.green );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_HEAL_UP, mag_point == new_mag_point ? Color.black : mag_point > new_mag_point ? ComDefineData.m_TextRed:Color.green );
		// 元の値と表示する値の違いがあるときはシャドウ表示
		if(now_cost != after_cost)
		{
			// The shadow is only forced on for rows that change, so an unchanged row keeps its
			// plain look.
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_COST_UP, true );
		}
		if(hit_point != new_hit_point)
		{
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_HP_UP, true );
		}
		if(atk_point != new_atk_point)
		{
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_ATK_UP, true );
		}
		if(def_point != new_def_point)
		{
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_DEF_UP, true );
		}
		if(mag_point != new_mag_point)
		{
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_HEAL_UP, true );
		}

		// 売却0
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_SELL, param_weapon.GetParam(ParamWeapon.SELL_PRICE).ToString() );

		// 売却1
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_SELL2, VillageDefine.GetSoldGetBlackScaleNum(rarity).ToString() );

		// 工房情報
		// 施設効果があったときは水色で増分を表示
		m_SwfView[(int)eAnime.WEP_LV].SetDisp( false );

		// Here the colour components are in the 0 to 1 range: no red, about 0.9 green and full
		// blue.
		Color con_color	= new Color (0.0f, 229.0f/255.0f, 255.0f/255.0f);

		int factory_kind = VillageDefine.m_ConvWeaponToFacStrength[kind];
		int factory_level = ComUser.ChkFacPlacement((eBuildType)factory_kind);

		int con_hitpoint	= 0;
		int	con_atk			= 0;
		int con_def			= 0;
		int con_heal		= 0;

		if (factory_level >= 1)
		{
			// コストの施設効果はOFF
			u.SetTextCtrlTextData( LABEL_TEXT_WEP_COST_CONST, string.Empty );

			con_hitpoint	= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.HP];
			con_atk			= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.ATK];
			con_def			= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.DEF];
			con_heal		= VillageDefine.m_FacLevelStrengthParam[kind][factory_level, (int)VillageDefine.eFacStrengthParamItem.HEAL];

			if (con_hitpoint != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_CONST, "＋施設効果：" + con_hitpoint.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_HP_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HP_CONST, true);
			}

			if (con_atk != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_CONST, "＋施設効果：" + con_atk.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_ATK_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_ATK_CONST, true);
			}

			if (con_def != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_CONST, "＋施設効果：" + con_def.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_DEF_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_DEF_CONST, true);
			}

			if (con_heal != 0)
			{
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_CONST, "＋施設効果：" + con_heal.ToString());
				u.SetTextCtrlColor(LABEL_TEXT_WEP_HEAL_CONST, con_color);	
				u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_HEAL_CONST, true);
			}
		}

		if( owner_weapon != null )
		{
			// The skill rows here describe the candidate weapon, not the weapon the soldier has
			// equipped now.
			Color skill_up_color	= Color.green;

			// スキル
			if(owner_weapon.PassSkill1_1 >= 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill1_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL1, skill.GetName() );
                if (m_SkillUpFg[0])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL1, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL1, true);
                }
			}

			if(owner_weapon.PassSkill1_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill1_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH1, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV1, owner_weapon.PassSkill1_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL1, skill.GetInfoText( owner_weapon.PassSkill1_2, true ) );
                if (m_SkillUpFg[0])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV1, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV1, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill1_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST1, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST1, Unit2.eDISP.VISIBLE );
				}

				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON1, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON1, index );
				}
			}

			if(owner_weapon.PassSkill2_1 >= 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill2_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL2, skill.GetName() );
                if (m_SkillUpFg[1])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL2, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL2, true);
                }
			}

			if(owner_weapon.PassSkill2_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill2_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH2, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV2, owner_weapon.PassSkill2_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL2, skill.GetInfoText( owner_weapon.PassSkill2_2, true ) );
                if (m_SkillUpFg[1])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV2, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV2, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill2_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST2, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST2, Unit2.eDISP.VISIBLE );
				}

				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON2, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON2, index );
				}
			}

			if(owner_weapon.PassSkill3_1 >= 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill3_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKILL3, skill.GetName() );
                if (m_SkillUpFg[2])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKILL3, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKILL3, true);
                }
			}

			if(owner_weapon.PassSkill3_1 > 0)
			{
				skill = ParamCommon.GetSkill(owner_weapon.PassSkill3_1);
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LVH3, "Lv." );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_LV3, owner_weapon.PassSkill3_2.ToString() );
				u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_DTL3, skill.GetInfoText( owner_weapon.PassSkill3_2, true ) );
                if (m_SkillUpFg[2])
                {
                    u.SetTextCtrlColor(LABEL_TEXT_WEP_SKL_LV3, skill_up_color);
					u.SetTextCtrlShadowOnForcibly(LABEL_TEXT_WEP_SKL_LV3, true);
                }

				// コスト表示
				if (skill.GetParam(ParamSkill.CON_TYPE) == (int)eSkillType.RECOVER)
				{
					int cost_conv = skill.GetParam(ParamSkill.CON_TERM);
					int lv_cost_per = ComUser.GetSkillLevelUpDataCostPerTbl(skill.GetParam(ParamSkill.LVLUP_COST), owner_weapon.PassSkill3_2);

					int cost = (int)(cost_conv * lv_cost_per / 100.0f);

					u.SetTextCtrlTextData( LABEL_TEXT_WEP_SKL_COST3, cost.ToString() );
					u.SetRefViewDisp( LABEL_IMG_WEP_SKL_COST3, Unit2.eDISP.VISIBLE );
				}

				index = ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
				if(index != -1)
				{
					u.SetImageCtrlDisp( LABEL_IMG_WEP_SKL_ICON3, Unit2.eDISP.VISIBLE );
					u.SetImageCtrlNo( LABEL_IMG_WEP_SKL_ICON3, index );
				}

			}

			float[] exp_per = new float[2];
			exp_per[0] = exp_per[1] = 0.0f;

            if (owner_weapon != null)
            {
                owner_weapon.AddExp(0, exp_per, true);

				// 整数部分はLvの数値と一致するので、実質小数部分だけを取り出して％計算を行う
                exp_per[0] -= owner_weapon.Level;
            }
            // Draws the candidate weapon's fractional progress on the weapon gauge.
            m_SpriteAnime[(int)eAnime.WEP_LV].PlayPerFrameFromLabel(0, 1, exp_per[0] );

			m_SwfView[(int)eAnime.WEP_LV].SetDisp( true );
		}

		// その他情報更新
		m_SpriteAnime[(int)eAnime.PARTICLE].PlayLoopByLabel(0, 1);
		m_SwfView[(int)eAnime.PARTICLE].SetDisp( true );


		//////////////
		// 兵士

		// 兵士画像
		u.SetRefViewDisp( LABEL_CHR_ICON, ( chara_owner != null ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );

		// 性別
		int	sex;

		// The soldier side is read from the owned soldier's own master data instead of a requested
		// data number.
		sex				= -1;
		if( param_chara != null )
		{
			sex			= ( param_chara.GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND ) == 1 ) ? 0 : 1;
			u.SetImageCtrlNo( LABEL_CHR_SEX, sex );
			u.SetImageCtrlDisp( LABEL_CHR_SEX, Unit2.eDISP.VISIBLE );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_CHR_SEX, Unit2.eDISP.INVISIBLE );
		}

		// 兵士クラス
		if( param_chara != null )
		{
			u.SetImageCtrlNo( LABEL_CHR_CLASS, kind );
			u.SetImageCtrlDisp( LABEL_CHR_CLASS, Unit2.eDISP.VISIBLE );
		}
		else
		{
			u.SetImageCtrlDisp( LABEL_CHR_CLASS, Unit2.eDISP.INVISIBLE );
		}

		// 兵士名
		text = ( param_chara != null ) ? param_chara.GetName() : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_NAME, text );

		// 兵士Lv
		text			= ( chara_owner != null ) ? chara_owner.Level.ToString() : string.Empty;
		text			+= "/";
		int				mastar_lv_chara;

		// Unlike SetWeaponParam, this reads param_chara before its null check.
		mastar_lv_chara	= param_chara.GetParam(ParamChara.LEVEL_MAX);

		text			+= ( param_chara != null ) ? mastar_lv_chara.ToString() : string.Empty;

		u.SetTextCtrlTextData( LABEL_TEXT_CHR_LEVEL, text );

		// 性別
		text = ( param_chara != null ) ? ( sex == 0 ) ? "男" : "女" : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_SEX, text );

		// クラス
		int str_id = param_chara != null ? (kind == (int)eDefindWeaponType.ONE_HAND_SWORD) ? 21 :
												(kind == (int)eDefindWeaponType.TWO_HAND_SWORD) ? 22 :
												(kind == (int)eDefindWeaponType.BOW) ? 24 :
												(kind == (int)eDefindWeaponType.SPEAR) ? 23 :
												(kind == (int)eDefindWeaponType.SWORD_BLUNT) ? 25 : 0
											: 0;
		text			= ComMessage.GetText(ComMessage.eMesData.COMMON, str_id, string.Empty);
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CLASS, text );

		// スキル
		skill			= ( param_chara != null ) ? ParamCommon.GetSkill( param_chara.GetParam( ParamChara.SKILL_ID ) ) : null;
		text			= ( skill != null ) ? skill.GetName() : string.Empty;
		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CHARA, text );

		// スキル説明
		text			= string.Empty;
		if( skill != null )
		{
			text		= skill.GetInfoText( ( chara_owner != null ) ? chara_owner.Level : 0, true );
		}

		u.SetTextCtrlTextData( LABEL_TEXT_CHR_CHARA_DTL, text );

		// 兵士スキル
		m_SwfView[(int)eAnime.SOL_LV].SetDisp( false );
		// The soldier gauge is shown only when the soldier object exists.
		if( chara_owner != null )
		{
			float[] exp_per = new float[2];
			exp_per[0] = exp_per[1] = 0.0f;
			chara_owner.AddExp( 0, exp_per, true );
			exp_per[0] -= chara_owner.Level;
			m_SpriteAnime[(int)eAnime.SOL_LV].PlayPerFrameFromLabel(0, 1, exp_per[0] );
			m_SwfView[(int)eAnime.SOL_LV].SetDisp( true );
		}


		// Keeps m_RockFg in step with the candidate weapon's stored favourite flag.
		m_RockFg = ( owner_weapon != null ) ? owner_weapon.FavoriteFg : false;

		// スキル情報の変更演出
		if(m_LevelUpFg || m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			// As in SetWeaponParam, any level-up or skill-up plays the panel flash once.
			m_SpriteAnime[(int)eAnime.LVUP_AEGIS].PlayOnceByLabel( 0, 1 );
			m_SwfView[(int)eAnime.LVUP_AEGIS].SetDisp( true );
		}

		if(m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			index = 0;

			for(int i = (int)eAnime.LVUP_SKL01;i <= (int)eAnime.LVUP_SKL03;i++)
			{
				if(m_SkillUpFg[index])
				{
					m_SpriteAnime[i].Stop();
					m_SpriteAnime[i].PlayOnceByLabel( 0, 1 );
					m_SwfView[i].SetDisp( true );
				}

				index++;
			}
		}

		// SE
		if(m_LevelUpFg)
		{
			ComSound.PlaySe (ComSound.eSeList.EXP_UP);
		}

		if(m_SkillUpFg[0] || m_SkillUpFg[1] || m_SkillUpFg[2])
		{
			ComSound.PlaySe (ComSound.eSeList.LEVEL_UP);
		}
	}

	// 装備画面用のパラメータ表示変更用
	string MakeEquipChangeParamString(int now_param, int new_param)
	{

		// A zero difference gets the plus sign. Example: 100 → 80 gives "→80(－20)".
		string prefix = (new_param - now_param) >= 0 ? "＋" : "－";
		
		// The sign comes from the difference and the number from its absolute value, so the text
		// never shows two signs at once.
		return string.Format("→{0}({1}{2})", new_param, prefix, Mathf.Abs(new_param - now_param));
	}

	// スキルの説明文を組み立てる　置き換えで設定するので{番号}で記述しておく
	string MakeCharaSkillInfoText( string str, int param1, int param2 )
	{
		// An empty template returns an empty string. A null template would throw on Length.
		if(str.Length == 0)
		{
			return string.Empty;
		}

		// Line breaks are removed before formatting, so the result is always on one line.
		str = str.Replace("\n", string.Empty);

		// BonusSkillの場合は付加情報としてN000N000とパラメータが入っている
		// 上位4桁がパーセンテージ、下位4けたが効果量
		// どちらも%表記なので 0-9999の間で指定されていること
		param1 = param1 % 10000;
		// Only the lower four digits are kept: 1250080 becomes 80. In C#, a negative value stays
		// negative after %, so the check below drops it.
		param2 = param2 % 10000;

		// A negative parameter is dropped from the format arguments. The template must then only
		// refer to placeholders that still have values.
		if(param1 >= 0 && param2 >= 0)
		{
			// Both values go in as {0} and {1}. When only one is given, it always becomes {0}.
			str = string.Format(str, param1, param2);
		}
		else if(param1 >= 0)
		{
			str = string.Format(str, param1);
		}
		else if(param2 >= 0)
		{
			str = string.Format(str, param2);
		}

		return str;
	}


	// スキルタイプを工程スキルアイコンに変換
	int ConvSkillTypeToIconNo(eSkillType type)
	{
		// Any skill type not listed below returns -1.
		int Ret = -1;

		switch(type)
		{
			case eSkillType.PARAM_UP: 
				Ret = (int)nsBUTTON.Factory_common_button_data.Page2Type.PARAM_UP;
				break;
			
			case eSkillType.PARAM_DOWN:
				Ret = (int)nsBUTTON.Factory_common_button_data.Page2Type.PARAM_DOWN;
				break;
			
			case eSkillType.ATTACK:
				Ret = (int)nsBUTTON.Factory_common_button_data.Page2Type.ATTACK;
				break;
			
			case eSkillType.RECOVER:
				Ret = (int)nsBUTTON.Factory_common_button_data.Page2Type.RECOVER;
				break;
			
			case eSkillType.AB_STATE:
				Ret = (int)nsBUTTON.Factory_common_button_data.Page2Type.AB_STATE;
				break;
		}

		return Ret;
	}

	// お気に入りボタン更新
	private void UpdateLockButton()
	{
		// Shows the lock view that matches the owned weapon's favourite flag, or hides both for
		// unowned weapons and during a level-up.
		Unit2 u = m_InfoView.GetUnit( BASE_NAME );

		// 武器秘伝とボタン
		OwnerWeapon		owner_weapon	= GetOwnerWeapon();

		// 所持武器・ポップアップ動作中以外は秘伝とボタン
		if( m_MyWeaponFg && !m_LevelUpFg )				// レベルアップ中も気に入りボタン停止
		{
			int	rock;

			rock			= ( owner_weapon != null && owner_weapon.FavoriteFg ) ? 1 : 0;
			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, ( rock == 0 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );
			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, ( rock == 1 ) ? Unit2.eDISP.VISIBLE : Unit2.eDISP.INVISIBLE );
		}
		else
		{
			u.SetRefViewDisp( LABEL_FAVORITE_LOCK, Unit2.eDISP.INVISIBLE );
			u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, Unit2.eDISP.INVISIBLE );
		}
	}

	// 精霊イメージ読み込み
	private bool LoadSpiritImage()
	{
		// ContUpdateMain stores the result in m_AegisLoadedFg and keeps calling this method on
		// each frame until it returns true.
		bool Ret = true;
		
		// Returns true straight away when no weapon is shown, or when the weapon has no spirit. It
		// returns false while the asset is still loading or has failed.
		if( m_WeaponNoDisp >= 0 )
		{
			Ret = false;

			// 呼び出しの精霊取得
			int	spirit_id = ParamCommon.GetWeapon( m_WeaponNoDisp ).GetParam(ParamWeapon.SPIRIT_NO);
			// A spirit number of 0 or below needs no download and counts as loaded.
			if(spirit_id <= 0)
			{
				// 精霊NOがない場合は強制的に空のイメージをセットする
				Ret = true;
			}
			else
			{
				ParamSpirit spirit = ParamCommon.GetSpirit( spirit_id );
				string aegis_path = spirit.GetAssetFileName();

				// 精霊の要求済みチェック
				AssetBundleRequestFile.eRequestStatus	data_status;
				// The request status is polled once per call. Any status other than RESPONSE or
				// the two errors shows the loading icon and returns false.
				data_status = (AssetBundleRequestFile.eRequestStatus)AssetBundleData.ContReadReq( aegis_path );

				switch( data_status )
				{
					case AssetBundleRequestFile.eRequestStatus.RESPONSE:
						// 読み込み成功
						{
							// TextureChain
							int data_index = 0;
							// ChkFileName gives the slot of the loaded bundle data. The slot is
							// passed to InitData and then released with SetDeleteData once the
							// texture has been built.
							data_index = AssetBundleData.ChkFileName(aegis_path, 1);

							// データ参照
							aegis_path = string.Format("textures/sp_{0:D3}_st_ca", spirit_id);
							// Example: spirit 7 reads textures/sp_007_st_ca. If no texture is
							// created, Ret stays false and the load is tried again on the next
							// frame.
							TextureChain texture = TextureChain.CreateTextureChain( AssetBundleData.InitData(aegis_path, data_index));

							// 何らかの理由で生成できていなければ処理しない
							if ( texture == null )		break;

							// UV情報
							TexUVList uvlist = new TexUVList();
							uvlist.InitOneTexture( aegis_path, texture );
							UvData_And_Texture uv = uvlist.GetUVDataAndTexture( aegis_path );

							// パラーメータ取得
							int x,y,w,h;
							// The four values are pixel positions and sizes turned into UV
							// fractions. Example: x 128 on a 512-wide texture gives u 0.25.
							x = spirit.GetParam(ParamSpirit.TEX_INFO_U);
							y = spirit.GetParam(ParamSpirit.TEX_INFO_V);
							w = spirit.GetParam(ParamSpirit.TEX_INFO_W);
							h = spirit.GetParam(ParamSpirit.TEX_INFO_H);

							// A crop is only applied when all four values are nonzero. A crop at x
							// = 0 or y = 0 is therefore ignored and the whole texture is used.
							if(x != 0 && y != 0 && w != 0 && h != 0)
							{
								uv.uvdata.u = (float)x / texture.width;
								uv.uvdata.v = (float)y / texture.height;
								uv.uvdata.width = (float)w / texture.width;
								uv.uvdata.height = (float)h / texture.height;
								// Clamp stops the cropped region from wrapping at its edges.
								texture.wrapMode = TextureWrapMode.Clamp;
							}

							// UV情報を割り当てる
							m_AegisImageView.SetTexture( uv );

							// データ削除
							AssetBundleData.SetDeleteData(data_index);

							Ret = true;
						}
						break;

					// On either error, the panel requests closing and raises the failure flag.
					// ContMain then tears it down without waiting for the close animation.
					case AssetBundleRequestFile.eRequestStatus.ERROR_REQUEST:
					case AssetBundleRequestFile.eRequestStatus.ERROR_RESPONSE:
						// 読み込み失敗
						{
							// 失敗したら次のシーンに行くようにしておく
							SetEraseReq();

							// ダイアログ表示でエラーやと通知しとく
							m_AegisLoadFailedFg = true;
						}
						break;

					default:
						// 読み込み中
						ComDispIcon.Instance.SetDispLoadingReq();
						break;
				}
			}
		}

		return Ret;
	}

	// 武器・兵士モデルのステップ処理
	private void ContWeaponModelUpdate()
	{
		// Order of steps: fade out, start the model once the screen is black, fade back in when
		// the model is waiting, then fade out and in again to return.
		switch( m_ModelStep)
		{

			case eModelStep.INIT:
				Fader.StartFadeOutFast();
				// ++ moves to the next enum value, so the steps must stay declared in transition
				// order.
				m_ModelStep++;
				break;

			case eModelStep.FADEOUT1:	
				if ( Fader.ChkFadeOut() )
				{
					int weapon_no;
					int chara_no;
					
					// The weapon and soldier shown here, by their master numbers; a soldier of -1
					// (none carries the weapon) shows the weapon alone.
					weapon_no = m_WeaponNoDisp;
					chara_no = m_CharaNoDisp;
					
					// The model is started only once the fade-out has finished, while the screen
					// is fully dark.
					m_WeaponModel.InitStart( weapon_no, chara_no, true );
					m_ModelStep++;
				}
				break;

			case eModelStep.DISP:
				if ( ( Fader.ChkFadeOut() == true  ) &&
						( m_WeaponModel.MainStep == VillageDispWeaponModel.eMainStep.WAIT ) )
				{
					// The fade-in begins once the model reaches WAIT. From this step on, ContMain
					// hides the panel.
					Fader.StartFadeInFast();
				}
				m_WeaponModel.ContMain();
				if ( m_WeaponModel.ChkDispFinish() )
				{
					m_ModelStep++;
				}
				break;

			// Waits until the screen is dark again before handing back to the panel.
			case eModelStep.FADEOUT2:
				if ( Fader.ChkFadeOut()  )
				{
					m_ModelStep++;
				}
				break;

			case eModelStep.FINISH:
				// Fading back in here and returning to NONE lets the buttons work again after the
				// keep count runs out.
				Fader.StartFadeInFast();
				m_ModelStep = eModelStep.NONE;

				// 抜けてくるまで長いとインポディボタンが押せちゃう問題があるのでこの辺で少し伸ばしておく
				m_InputStartKeepCnt = INPUT_START_KEEP_CNT;
				break;
		}
	}


	// 更新
	private void ContUpdateMain()
	{
		// パラメータ変更がれば再設定
		// 対象武器
		if( m_WeaponNoReq != m_WeaponNoDisp )
		{
			// The second check below sees the numbers updated by this call, so it only redraws
			// again if they still differ.
			if ( m_EquipFg == false )
			{
				SetWeaponParam();
			}
			else
			{
				SetWeaponParamEquip();
			}
		}
		// 対象兵士
		if( m_CharaNoReq != m_CharaNoDisp )
		{
			if ( m_EquipFg == false )
			{
				SetWeaponParam();
			}
			else
			{
				SetWeaponParamEquip();
			}
		}
	
		if (m_LevelUpFg)
		{
			ContLevelUpUpdate();
		}

		// 精霊画像読み込み
		if(!m_AegisLoadedFg)
		{
			// A failed or unfinished load leaves the flag false, so the load is polled again on
			// every frame.
			m_AegisLoadedFg = LoadSpiritImage();
		}

		// モデル表示タイプのON
		if (m_InputType == eInputType.WEAPON_MODEL)
		{
			// Consumes the request so the transition starts only once. ContWeaponModelUpdate at
			// the end of this method acts on INIT in the same frame.
			m_ModelStep = eModelStep.INIT;
			m_InputType = eInputType.NONE;
		}

		// 終了・決定処理
		if(	m_InputType == eInputType.EXIT || m_InputType == eInputType.DECIDE ||
			ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			// 終了処理
			if ( AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE )
			{
				// Closing waits until no download is running and the model view is off. Until
				// then, m_InputType stays EXIT or DECIDE and this check repeats on each frame.
				if ( m_ModelStep == eModelStep.NONE )
				{

					if (m_TutoFg)
					{
						// In the tutorial, closing moves a waiting drama state on and wakes the
						// drama.
						if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_D_WAIT")
						{
							CollectorCommand.SetDramaState("GetCommand_01_01_280_D");
							ComDrama.DramaWakeup();							
						}
					}

					// Only lowers the request. The layout stays until ContMain has finished
					// closing.
					SetEraseReq();
				}
			}
		}

		// Runs every frame, after input has been read above, so the model step advances here.
		ContWeaponModelUpdate();
	}


	// お気に入りの処理
	private bool ContFavoriteUpdate()
	{
		// Ret is always true, so XOR with it flips the lock state and the method reports "busy"
		// for every step except NONE.
		bool Ret = true;

		// Returns false only when idle. That lets ContMain keep touch handling on.
		if (m_FavoriteStep == eFavoriteStep.NONE)		return false;

		if (m_FavoriteStep == eFavoriteStep.POPUP)
		{
			// ポップアップで「決定」を押したとき
			switch (ComDisp2DMain.Window.GetComWindowInputButton())
			{
				case ComDisp2DComWindow.eInputType.DECIDE:
					// WebAPIにアクセス
					m_NetFavorite.Request( m_WeaponId, ( m_RockFg ^ Ret ) );
					// The next calls poll the network result in the ACCESS step.
					m_FavoriteStep = eFavoriteStep.ACCESS;
					break;

				case ComDisp2DComWindow.eInputType.CANCEL:
					m_FavoriteStep = eFavoriteStep.NONE;
					break;	
			}
		}
		else if (m_FavoriteStep == eFavoriteStep.POPSKIP)
		{
			m_NetFavorite.Request( m_WeaponId, ( m_RockFg ^ Ret ) );
			m_FavoriteStep = eFavoriteStep.ACCESS;
		}
		else if (m_FavoriteStep == eFavoriteStep.ACCESS)
		{
			// WebAPIにアクセス中
			if (m_NetFavorite.ChkSuccess())
			{
				// アクセス成功したら気に入り状を変更
				m_RockFg ^= Ret;
				// The cached value is written back to the owned weapon only after the server
				// accepts the change, and the lock buttons are then refreshed.
				GetOwnerWeapon().FavoriteFg = m_RockFg;
				UpdateLockButton();

				m_FavoriteStep = eFavoriteStep.NONE;
			}
			else if (m_NetFavorite.ChkFailed())
			{
				// The step is not reset on failure, so it stays at ACCESS and the error page takes
				// over.
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetFavorite.ResultCode, m_NetFavorite.ErrorMessage, true );
			}
			else if (m_NetFavorite.ChkError())
			{
				// An error also leaves the step at ACCESS and hands over to the error page.
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetFavorite.ResultCode, m_NetFavorite.ErrorMessage, true );
			}
		}

		return Ret;
	}


	// レベルアップで加算されたパラメータをチェック
	private void ContLevelUpUpdate()
	{
		// 描画実体取得
		Unit2	u	= m_InfoView.GetUnit( BASE_NAME );

		// Runs on every frame while a level-up is shown. It advances the gauge, counts levels as
		// the fraction wraps, and writes the gain text and its colour.
		ParamWeapon	wp = ParamCommon.GetWeapon(m_WeaponNoDisp);

		// 現在使用中の値
		int now_level = 0;
		int now_level_limit = 0;
		// The level the gauge has reached, m_BeforeLevel plus the levels counted so far. When
		// skipping, it is replaced further down by the real level.
		int now_level_next = m_LevelUpSkipFg ? 0 : m_BeforeLevel + m_AddLevel;

		float output_exp = 0;

		// LvUpを表示した瞬間のフラグを立てておいて、ループSEが鳴るようにしておく
		bool	levelup_anim_sound	= false;
		
		
		OwnerWeapon owner_weapon = null;
		if(m_WeaponId >= 0)
		{
			owner_weapon = GetOwnerWeapon();
			// now_level is the weapon's real level after the level-up, and the gauge climbs toward
			// it.
			now_level = owner_weapon.Level;
			now_level_limit = owner_weapon.LevelLimit;

			// 現在状態の取得
			float before_progress_per = m_ExpPer % 1;

			// レベルアップ表示変更中
			if(m_LevelUpAnimFg)
			{
				// Per-frame gauge step as a fraction of one level, so that a full level fills in
				// m_LevelUpSec seconds. Example: at 60 fps with m_LevelUpSec = 1, gain = 100 / 60
				// / 100 ≈ 0.0167 per frame.
				float gain = 100f / (m_LevelUpSec * AppEnv.GetFrameRate()) / 100; /*60フレーム換算で何%ずつ上がるか*/
				// Example: at 30 fps with m_LevelUpSec 2, the gain is 100 / 60 / 100 ≈ 0.0167 per
				// frame, so one level takes 60 frames.
				m_ExpPer += gain;
			}

			// 小数点部分はレベルアップ進達度なので抜き出し
			output_exp = m_ExpPer % 1;

			// The shown level plus m_ExpPer is compared further down with the real level plus real
			// progress to decide when to stop.
			float next_total_exp = now_level_next + m_ExpPer;

			//
			// レベルアップ判定
			//
			if(now_level_next < now_level && before_progress_per > output_exp)
			{
				// A wrap shows up as the fraction falling, for example from 0.99 to 0.01. It only
				// counts while the shown level is still below the real level.
				m_AddLevel++;

				// レベルリミットを超えないように調整
				if(now_level_next + 1 == now_level_limit)
				{
					// This frame's level is snapped to the limit when one more level would reach
					// it. Otherwise the next frame picks up the new m_AddLevel.
					now_level_next = now_level_limit;
				}

				// レベルアップはループする前提で経験値を戻しておく
				m_ExpPer = (int)m_ExpPer;
				// Dropping the fraction restarts the fill from 0 but keeps the integer part.
				output_exp = 0;

				// ゲージ強化エフェクト
				PlayLevelUpAnime();

				// 現在のレベルアップ演出はキャンセルして、レベルが変わったタイミング毎にレベルアップを鳴らす
				Sound.Instance.StopSeAll();
				// All sounds are stopped and the level-up sound is played on every wrap, so each
				// new level gets its own sound.
				ComSound.PlaySe(ComSound.eSeList.LEVEL_UP);

				// レベルアップSE制御
				// LevelUP用SE
				levelup_anim_sound = true;
			}

			// ゲージアニメーションキャンセル時
			if(m_LevelUpSkipFg)
			{
				// レベルは最終的なもの
				m_AddLevel = now_level - m_BeforeLevel;
				// Skipping jumps straight to the real level, and the gauge is set to full.
				now_level_next = now_level;
				next_total_exp = now_level_next + m_ExpPer;

				// 進行率は満杯に
				output_exp = 100f;
			}

			// 到達点を表示中レベルが超えたとき
			if(now_level_next >= now_level)
			{
				// 現在武器の取得
				float[] now_exp = new float[2];
				// Reads the weapon's real progress, reduced to a fraction the same way as in
				// SetWeaponParam.
				owner_weapon.AddExp( 0, now_exp, true );
				now_exp[0] -= owner_weapon.Level;

				// max表示
				if( now_level_next == now_level_limit )
				{
					// At the level cap, the gauge is drawn empty and now_exp is set to 1, so the
					// final check compares against one full level.
					output_exp = 0;
					now_exp[0] = 1;

					// anim[都度変更] LV.UP演出を途中キャンセル
					m_LevelUpAnimFg = false;
				}

				// 強制終了 経験値が超えたとき
				if(next_total_exp >= owner_weapon.Level + now_exp[0])
				{
					// Once the shown total reaches the real level plus real progress, the gauge
					// settles on the real fraction and the animation ends.
					output_exp = now_exp[0];

					// anim[都度変更] LV.UP演出を途中キャンセル
					m_LevelUpAnimFg = false;
				}
			}

			// レベルアップ時のSE再生(LvアップSE再生→途中でゲージが満杯になったらキャンセル用)
			if(levelup_anim_sound && m_LevelUpAnimFg)
			{
				// After a wrap, the looping EXP_UP sound is started again while the gauge keeps
				// filling.
				ComSound.PlaySe (ComSound.eSeList.EXP_UP);
			}
		}

		// パラメータ差分を取得する
		int	rank_point		= owner_weapon.RankPoint;
		// Each value is the stat difference between the level currently shown and the level before
		// the level-up, at the same rank point.
		int	hit_point		= wp.GetHitPoint( now_level_next, rank_point )   - wp.GetHitPoint( m_BeforeLevel, rank_point );
		int	atk_point		= wp.GetAtk( now_level_next, rank_point )   - wp.GetAtk( m_BeforeLevel, rank_point );
		int	def_point		= wp.GetDef( now_level_next, rank_point )   - wp.GetDef( m_BeforeLevel, rank_point );
		int	mag_point		= wp.GetMagAtk( now_level_next, rank_point )   - wp.GetMagAtk( m_BeforeLevel, rank_point );		
		string		text_next		= string.Empty;
		string		text_hit_point	= string.Empty;
		string		text_atk_point	= string.Empty;
		string		text_def_point	= string.Empty;
		string		text_mag_point	= string.Empty;
		if( m_AddLevel > 0 )
		{
			// Example: from level 10 to level 12, with HP 200 at level 10 and 230 at level 12, the
			// labels read →12 and ＋30.
			text_next		= "→" + now_level_next.ToString();
			text_hit_point	= "＋" + hit_point.ToString();
			text_atk_point	= "＋" + atk_point.ToString();
			text_def_point	= "＋" + def_point.ToString();
			text_mag_point	= "＋" + mag_point.ToString();
		}
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_LV_UP, text_next );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HP_UP, text_hit_point );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_ATK_UP, text_atk_point );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_DEF_UP, text_def_point );
		u.SetTextCtrlTextData( LABEL_TEXT_WEP_HEAL_UP, text_mag_point );

		// The gain text turns green once at least one level has been counted.
		Color	color_up	= ( m_AddLevel == 0 ) ? Color.black : Color.green;
		u.SetTextCtrlColor( LABEL_TEXT_WEP_LV_UP, color_up );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_HP_UP, color_up );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_ATK_UP, color_up );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_DEF_UP, color_up );
		u.SetTextCtrlColor( LABEL_TEXT_WEP_HEAL_UP, color_up );

		// レベルが上がったときはLV_UPを影ありで表示
		if(m_AddLevel != 0)
		{
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_LV_UP, true );
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_HP_UP, true );
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_ATK_UP, true );
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_DEF_UP, true );
			u.SetTextCtrlShadowOnForcibly( LABEL_TEXT_WEP_HEAL_UP, true );
		}

		// バーの長さを設定
		m_SpriteAnime[(int)eAnime.WEP_LV].PlayPerFrameFromLabel( 0, 1, output_exp );

		// 時限アニメ開始
		if(!m_SpriteAnime[(int)eAnime.LVUP_AEGIS].IsPlaying())
		{
			// The flash loops on labels 2 to 3 and is restarted whenever it is not already
			// playing.
			m_SpriteAnime[(int)eAnime.LVUP_AEGIS].PlayLoopByLabel( 2, 3 );
		}

		// レベルアップ演出中はモデルボタンを隠す
		u = m_InfoView.GetUnit( BASE_NAME );
		// The model button is hidden while the gauge animates and comes back once the animation
		// flag clears.
		u.SetButtonEventDisp( "BTN_AEGIS", m_LevelUpAnimFg ? Unit2.eDISP.NONE : Unit2.eDISP.VISIBLE );
	}

	// レベルアップ時のゲージ強化エフェクトを再生する
	private void PlayLevelUpAnime()
	{
		// The effect is stopped first so it restarts for each level, even if it is still playing.
		m_SpriteAnime[(int)eAnime.LVUP_GAUGE].Stop();

		m_SpriteAnime[(int)eAnime.LVUP_GAUGE].PlayOnceByLabel( 0, 1 );
		m_SwfView[(int)eAnime.LVUP_GAUGE].SetDisp( true );
	}

	// 毎フレームの更新処理
	public void ContMain()
	{
		// process_fg only controls touch handling. Updating and drawing still run while it is
		// false.
		bool	process_fg	= true;

		//-------------

		// ロード・アンロードの処理
		if ( !m_DispFg )					// 表示OFF
		{
			// On the first frame the textures are ready, the layout is built, the open animation
			// starts and the panel is shown. Until then, this branch keeps polling the loader.
			if ( m_DispReq  )				// 表示状態要求
			{
				// アセット読み込み
				if (m_TALoader.LoadAndReference())
				{
					// InitFlash
					InitFlashData();

					// 初期状態で各ステップ化
					m_InputType = eInputType.NONE;

					// Opening also resets the keep count, so input stays blocked until any held
					// touch is released.
					m_DispFg = true;
					m_InputStartKeepCnt = INPUT_START_KEEP_CNT;

					// 表示するまでは処理しない
					process_fg	= false;

					// オープンアニメーションの開始
					SetAnime( true );

					// 表示
					m_InfoView.SetDisp( true );
				}
			}
		}
		else											// 表示ON
		{
			// Closing waits while a download is running.
			if ( !m_DispReq && ( AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE ) )			// 表示状態要求OFF
			{
				// エラーの割り込みが発生したらディスプレイを閉じる
				if( m_AnimFg && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() && !m_AegisLoadFailedFg )
				{
					// With an error page or a failed spirit load, teardown happens at once.
					// Otherwise it waits for ANIM_BASE to stop playing.
					if ( !m_InfoView.IsPlayAnime( ANIM_BASE ) )// アニメーション終了待ち
					{
						m_AnimFg = false;
						SetFinish();
					}
				}
				else
				{
					SetFinish();
				}
			}


			// 入力受付開始キープ
			if(m_InputStartKeepCnt > 0)
			{
				// On the first held frame, input stays blocked unless no touch is down. Once
				// released, about five more frames are counted down before touches are accepted.
				if(m_InputStartKeepCnt == INPUT_START_KEEP_CNT)
				{
					// Example: starting at 6 with no touch held, the counter becomes 5 on this
					// frame, then 4, 3, 2 and 1, and touches resume on the frame it reaches 0.
					if(!GameInput.ChkTouchNow())
					{
						// タッチ入力が一度もなければすぐに操作可能に
						m_InputStartKeepCnt = INPUT_START_KEEP_CNT - 1;
					}

					process_fg	= false;
				}
				else
				{
					m_InputStartKeepCnt--;
					if(m_InputStartKeepCnt <= 0)
					{
						m_InputStartKeepCnt = 0;
					}
					else
					{
						process_fg	= false;
					}
				}
			}

			// COMウィンドウ表示中は処理しない
			if(ComDisp2DMain.Window.ChkComWindowDisp())
			{
				// An open common window or small window blocks touches on the panel for as long as
				// it is shown.
				process_fg	= false;
			}
			if(ComDisp2DMain.Window.ChkComSWindowDisp())
			{
				process_fg	= false;
			}
		}


		// 気に入り状の更新
		if(ContFavoriteUpdate())
		{
			// The favourite update runs even while the panel is not displayed. Any step other than
			// NONE blocks touches for the frame.
			process_fg	= false;
		}


		// モデル表示に行くときは何もしない
		if (m_ModelStep != eModelStep.NONE)
		{
			// Touches are blocked for the whole model transition.
			process_fg	= false;
		}

		//-------------

		if(m_DispFg)
		{
			// タッチマネージャのチェックリストをリセット
			m_TouchManager.TouchCheckListClear();

			// 入力によって動作変更
			ContUpdateMain();

			// 精霊の読み込みが終わるまで描画しない
			if(!m_AegisLoadedFg)
			{
				// Returning here skips Update, Draw and touch handling, so nothing is shown until
				// the spirit image is ready.
				return;
			}

			// 表示状態制御（モデルのチェック）
			if (m_ModelStep >= eModelStep.DISP)
			{
				// From DISP on, the 3D model fills the screen, so the panel is hidden.
				m_InfoView.SetDisp( false );
			}
			else
			{
				m_InfoView.SetDisp( true );
			}

			// 情報描画アップデート
			m_InfoView.Update( AppEnv.GetFrameSec() );

			// 描画
			m_InfoView.Draw();

			// タッチ操作
			if( process_fg )
			{
				// Touch handling runs last, after drawing, and only if no check above turned it
				// off.
				m_TouchManager.Update();
			}
		}
	}

	// 演出初期化
	private void InitLevelUpSetting(bool flag, int bef_level = -1, float bef_exp_per = 0, float levelup_sec = 1.0f)
	{
		// The defaults describe no level-up, and SetDispReq relies on them to clear this state.
		m_BeforeLevel = bef_level;
		m_ExpPer = bef_exp_per;
		m_LevelUpSec = levelup_sec;
		m_LevelUpFg = flag;
		// Both flags start the same. m_LevelUpAnimFg clears when the gauge finishes, while
		// m_LevelUpFg stays on for the whole display.
		m_LevelUpAnimFg = flag;
		m_LevelUpSkipFg = false;
		m_AddLevel = 0;
	}

	private void InitSkillUpSetting(bool skill1 = false, bool skill2 = false, bool skill3 = false)
	{
		// The three arguments map to passive skill slots 1 to 3 in order.
		m_SkillUpFg[0] = skill1;
		m_SkillUpFg[1] = skill2;
		m_SkillUpFg[2] = skill3;
	}


	// チュートリアルセッターここ
	public void SetTutoParam( bool tuto_fg )
	{
		// InitFlashData also reads this when building the buttons, so setting it before the panel
		// opens affects how the buttons are shown.
		m_TutoFg = tuto_fg;
	}

	/// <summary>
	/// 表示要求(武器データ参照版)
	/// </summary>
	/// <param name="weapon_id">武器ID</param>
	/// <param name="my_fg">所持武器フラグ</param>
	/// <returns></returns>
	public bool SetDispReq( long weapon_id, bool my_fg = false, int weapon_no = -1)
	{
		// Clears the requested soldier and any external objects, so the soldier shown comes from
		// whoever equips the weapon.
		m_WeaponId = weapon_id;
		m_MyWeaponFg = my_fg;

		m_OwnerWeaponExternal = null;

		m_OwnerCharaExternal = null;
		m_CharaNoReq = -1;
		
		// レベルアップ用情報の初期化
		InitLevelUpSetting(false);
		
		// スキル演出の初期化
		InitSkillUpSetting(false, false, false);

		// 決定ボタンを表示しない
		m_DispDecideFg = false;

		// Leaves equip mode, so ContUpdateMain redraws through SetWeaponParam.
		m_EquipFg = false;

		// ロードエラーフラグをオフに戻しておく
		m_AegisLoadFailedFg	 = false;


		// 武器IDから武器NO取得
		if (m_WeaponId >= 0)
		{
			OwnerWeapon	owner_weapon = ComUser.GetWeaponIdToOwnerWeapon( m_WeaponId );
			// An unknown weapon ID leaves m_WeaponNoReq at its previous value.
			if ( owner_weapon != null )
			{
				m_WeaponNoReq = owner_weapon.WeaponNo;
			}
		}
		else
		{
			// A negative ID means master data only, so the caller supplies the weapon number
			// directly.
			m_WeaponNoReq = weapon_no;
		}

		// 武器NOが無効
		if (m_WeaponNoReq >= 0)
		{
			// データが格納された
			m_DispReq = true;

			// true means a valid weapon number was stored, and ContMain will open the panel on a
			// later frame.
			return true;
		}


		// データ無効
		return false;
	}

	/// <summary>
	/// レベルアップ表示要求
	/// </summary>
	/// <param name="weapon_id"></param>
	/// <param name="bef_level"></param>
	/// <param name="bef_exp_per"></param>
	/// <param name="my_fg"></param>
	public bool SetLevelUpDispReq(long weapon_id, int bef_level, float bef_exp_per, float levelup_sec, bool skill1, bool skill2, bool skill3, bool my_fg = false, int weapon_no = -1)
	{
		bool ret = SetDispReq( weapon_id, my_fg, weapon_no );

		// This has to come after SetDispReq, because SetDispReq clears the level-up and skill-up
		// state.
		InitLevelUpSetting(true, bef_level, bef_exp_per, levelup_sec);

		// スキル演出の初期化
		InitSkillUpSetting(skill1, skill2, skill3);

		// Returns the result of SetDispReq unchanged.
		return ret;
	}

	/// <summary>
	/// スキル習得の演出表示要求
	/// </summary>
	/// <param name="weapon_id"></param>
	/// <param name="skill1"></param>
	/// <param name="skill2"></param>
	/// <param name="skill3"></param>
	/// <param name="my_fg"></param>
	/// <returns></returns>
	public bool SetSkillUpDispReq(long weapon_id, bool skill1, bool skill2, bool skill3, bool my_fg = false, int weapon_no = -1)
	{
		// Keeps the level-up state that SetDispReq cleared, so only the skill animations play.
		bool ret = SetDispReq( weapon_id, my_fg, weapon_no );

		// スキル演出の初期化
		InitSkillUpSetting(skill1, skill2, skill3);

		return ret;
	}

	/// <summary>
	/// Both arguments are dereferenced, so neither may be null. Lookups then come from these
	/// objects instead of ComUser.
	/// </summary>
	public bool SetExternalDispReq(OwnerWeapon owner_weapon, OwnerChara owner_chara, bool my_fg = false)
	{
		m_MyWeaponFg = my_fg;
		m_LevelUpFg = false;
		m_EquipFg = false;

		// ロードエラーフラグをオフに戻しておく
		m_AegisLoadFailedFg	 = false;

		m_OwnerWeaponExternal = owner_weapon;

		m_OwnerCharaExternal = owner_chara;

		// ここでデータの格納
		m_WeaponId = owner_weapon.WeaponId;
		// Both numbers come straight from the external objects instead of ComUser lookups.
		m_WeaponNoReq = owner_weapon.WeaponNo;

		m_CharaId = owner_chara.CharaId;
		m_CharaNoReq = owner_chara.CharaNo;

		// 決定ボタンを表示しない
		m_DispDecideFg = false;

		if (m_WeaponNoReq >= 0)
		{
			// データが格納された
			m_DispReq = true;

			return true;
		}

		return false;
	}

	/// <summary>
	/// 装備画面用の処理（常に所持武器／兵士）
	/// </summary>
	/// <param name="weapon_id"></param>
	/// <param name="chara_id"></param>
	/// <returns></returns>
	public bool SetEquipDispReq( long weapon_id, long chara_id )
	{
		// パラメータ保持
		m_WeaponId = weapon_id;
		// The soldier ID stays stored even when the request fails the check below.
		m_CharaId = chara_id;

		// The weapon is treated as not owned here, which hides the favourite lock on the equip
		// screen.
		m_MyWeaponFg = false;

		// ロードエラーフラグをオフに戻しておく
		m_AegisLoadFailedFg	 = false;

		// 外部指定データ撤去
		m_OwnerWeaponExternal = null;
		m_OwnerCharaExternal = null;

		// 武器と兵士情報が無効化で発行
		m_WeaponNoReq = -1;
		// Both numbers start invalid, so the request fails unless both IDs resolve.
		m_CharaNoReq = -1;

		// レベルアップ用情報の初期化
		InitLevelUpSetting(false, -1, 0, 1.0f);
		
		// スキル演出の初期化
		InitSkillUpSetting(false, false, false);

		// 武器IDから武器NO取得
		if(m_WeaponId >= 0)
		{
			OwnerWeapon	owner_weapon = ComUser.GetWeaponIdToOwnerWeapon( m_WeaponId );
			if ( owner_weapon != null )
			{
				m_WeaponNoReq = owner_weapon.WeaponNo;
			}
		}

		// 兵士IDから兵士No 取得
		if (m_CharaId >= 0)
		{
			m_CharaNoReq = ComUser.GetCharaIdToOwnerChara( m_CharaId ).CharaNo;
		}

		if (m_WeaponNoReq >= 0 && m_CharaNoReq >= 0)
		{
			// 決定ボタンを表示する
			m_DispDecideFg = true;

			// Only a complete pair turns on the decide button and the equip comparison view.
			m_EquipFg = true;

			// データが格納された
			m_DispReq	= true;

			return true;
		}

		return false;
	}



	/// <summary>
	/// 表示要求(兵士版)
	/// </summary>
	/// <param name="chara_id">兵士ID</param>
	/// <returns></returns>
	public bool SetCharaDispReq( long chara_id, bool my_fg = false, int chara_no = -1 )
	{
		// Requests a soldier with no weapon number. With an owned weapon flag, SetWeaponParam then
		// finds the weapon the soldier equips.
		m_CharaId = chara_id;
		m_MyWeaponFg = my_fg;
		m_LevelUpFg = false;
		m_EquipFg = false;

		// ロードエラーフラグをオフに戻しておく
		m_AegisLoadFailedFg	 = false;

		m_OwnerWeaponExternal = null;

		m_OwnerCharaExternal = null;


		// ここで各パラメータを格納
		m_WeaponNoReq = -1;


		// 決定ボタンを表示しない
		m_DispDecideFg = false;


		// 兵士IDから兵士No 取得
		if (m_CharaId >= 0)
		{
			m_CharaNoReq = ComUser.GetCharaIdToOwnerChara( m_CharaId ).CharaNo;
		}
		else
		{
			// A negative ID means the caller supplies the soldier's data number directly.
			m_CharaNoReq = chara_no;
		}

		// 兵士NOが無効
		if (m_CharaNoReq >= 0)
		{
			// データが格納された
			m_DispReq = true;

			return true;
		}

		return false;
	}

	/// <summary>
	/// 表示を終了する要求
	///		終了アニメーションなどは、表示側に従う
	/// </summary>
	public void SetEraseReq()
	{
		// Only lowers the request. ContMain acts on it on its next frame.
		m_DispReq = false;
	}

	/// <summary>
	/// 描画レイヤーを設定する
	/// </summary>
	/// <param name="layer">レイヤー</param>
	public void SetLayer( Render2DManager.eLayer layer )
	{
		m_Layer = layer;

		// Passing false allows a null unit before InitFlashData has run. In that case the stored
		// layer is used when the units are created. Only the base unit is moved here.
		Unit2 u = m_InfoView.GetUnit( BASE_NAME, false );
		if ( u != null )
		{
			u.SetRootLayer( m_Layer );
		}
	}

	// 開閉時のアニメーションを設定
	private void SetAnime( bool open )
	{
		// パターン注意：anm[都度変更]
		if(open)
		{
			// Opening and closing share ANIM_BASE. ContMain waits for it to finish while m_AnimFg
			// is set before tearing down.
			m_InfoView.SetAnime( ANIM_BASE, ANIM_OPEN, 0.15f, false );
			// Both directions use the same 0.15 value and play on ANIM_BASE.
			ComSound.PlaySe (ComSound.eSeList.WINDOW_OPEN);
		}
		else
		{
			m_InfoView.SetAnime( ANIM_BASE, ANIM_CLOSE, 0.15f, false );
			ComSound.PlaySe (ComSound.eSeList.WINDOW_CLOSE);

			// アニメーションを止めておく
			if(m_SwfView != null)
			{
				// The null checks let this run even before InitFlashData has filled the view
				// array.
				if(m_SwfView[(int)eAnime.PARTICLE] != null)
					m_SwfView[(int)eAnime.PARTICLE].SetDisp(false);
			}
		}

		// m_AnimFg tells ContMain to wait for ANIM_BASE to stop before tearing the panel down.
		m_AnimFg = true;
	}

	/// <summary>
	/// ユニットステータス画面が描画されているか
	/// </summary>
	public bool ChkUnitStatusDisp()
	{
		// True only once the spirit image has loaded, which is also when ContMain starts drawing.
		return m_DispFg && m_AegisLoadedFg;
	}

	/// <summary>
	/// ユニットモデルが描画されているか
	/// </summary>
	public bool ChkUnitModelDisp()
	{
		// DISP, FADEOUT2 and FINISH all count as the model being shown.
		return ( int )m_ModelStep >= ( int )eModelStep.DISP;
	}

	/// <summary>
	/// レベルアップアニメーションをスキップ
	/// </summary>
	public void SetLevelUpSkipReq()
	{
		// Takes effect on the next ContLevelUpUpdate, which runs only while m_LevelUpFg is set.
		m_LevelUpSkipFg = true;
	}
	
	/// <summary>
	/// お気に入りボタンを使用しない設定に変更する
	/// </summary>
	/// <param name="on"></param>
	public void SetNoFavoriteFg(bool on)
	{
		m_NoFavoriteFg = on;
		
		// Passing false to GetUnit allows a null result, so this works before the layout exists.
		// In that case only the flag is stored.
		Unit2 u = m_InfoView.GetUnit( BASE_NAME, false );
		if ( u != null )
		{
			// 武器秘伝とボタン
			OwnerWeapon		owner_weapon	= GetOwnerWeapon();
			
			// Only owned weapons get lock views. With no weapon found, the views are left as they
			// are.
			if(owner_weapon != null)
			{
				if(on)
				{
					u.SetRefViewDisp( LABEL_FAVORITE_LOCK, Unit2.eDISP.INVISIBLE );
					u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, Unit2.eDISP.INVISIBLE );
				}
				else
				{
					u.SetRefViewDisp( LABEL_FAVORITE_LOCK, owner_weapon.FavoriteFg?Unit2.eDISP.INVISIBLE:Unit2.eDISP.VISIBLE );
					u.SetRefViewDisp( LABEL_FAVORITE_UNLOCK, owner_weapon.FavoriteFg?Unit2.eDISP.VISIBLE:Unit2.eDISP.INVISIBLE );
				}
			}
		}
	}
	
	/// <summary>
	/// External objects take precedence. Otherwise the weapon is looked up by ID, and a negative ID
	/// means none.
	/// </summary>
	private OwnerWeapon GetOwnerWeapon()
	{
		// The external weapon takes precedence over any lookup by ID.
		if(m_OwnerWeaponExternal != null)
		{
			return m_OwnerWeaponExternal;
		}
		else if(m_WeaponId >= 0)
		{
			return ComUser.GetWeaponIdToOwnerWeapon( m_WeaponId );
		}

		return null;
	}

	/// <summary>
	/// Same order as GetOwnerWeapon: the external soldier first, then a lookup by m_CharaId,
	/// otherwise null.
	/// </summary>
	private OwnerChara GetOwnerChara()
	{
		if(m_OwnerCharaExternal != null)
		{
			return m_OwnerCharaExternal;
		}
		else if(m_CharaId >= 0)
		{
			return ComUser.GetCharaIdToOwnerChara( m_CharaId );
		}

		return null;
	}
}
