/*
 * Defines one screen layout: string IDs for its parts, a static table tying each ID to a node path
 * in the layout file and a starting display state, and the layout and texture paths. The
 * constructor hands the table and paths to ComBaseUnitLayout2. ResetDisp switches the screen
 * between five modes by hiding the shown parts and then showing each mode's set. The four number
 * setters write an integer across a fixed group of digit images through the base SetNum. ResetDisp
 * and the number setters do nothing while Enable is false, so calling them before the layout is
 * enabled has no effect.
 */
using nsComDisp2DScreen;

//	Auto Generated Code


public class ComEnhanceMaskUnitLayout2 : ComBaseUnitLayout2 {
	/// <summary>
	/// Passes assetLoadFg and screen straight to the base (screen defaults to null). UnitFilePath
	/// and UnitViewDataList are assigned only after the base constructor has returned, because a
	/// base constructor always runs before the derived body.
	/// </summary>
	public ComEnhanceMaskUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null) : base(assetLoadFg,screen)
	 {
		 // UNIT_FILE_INFO and VIEW_CTRL_LIST are static, so every instance points at the same path
		 // object and the same view table rather than a copy of its own.
		 UnitFilePath = UNIT_FILE_INFO;
		 UnitViewDataList = VIEW_CTRL_LIST;
	}
	
	/// <summary>
	/// Each ID is the first argument of one entry in VIEW_CTRL_LIST, and it is the key that
	/// ResetDisp, SetPrice and SetBlackStone pass to SetRefViewDisp. Code matches entries by the
	/// string value, not by the constant's name: ID_BTN_CHANGE, for example, is keyed by
	/// "btn_sold2".
	/// </summary>
	public const string ID_REF_COVER0	= "ref_wep_cover_00";
	public const string ID_REF_COVER1	= "ref_wep_cover_01";
	public const string ID_REF_COVER2	= "ref_wep_cover_02";
	public const string ID_REF_COVER3	= "ref_wep_cover_03";
	public const string ID_BTN_SOLD	= "btn_sold";
	public const string ID_BTN_ADD	= "btn_add";
	public const string ID_BTN_EVO	= "btn_evo";
	public const string ID_BTN_UP	= "btn_up";
	public const string ID_BTN_SOLD_START	= "btn_sold_start";
	public const string ID_BTN_GACHA	= "btn_gacha";
	public const string ID_GRP_PRICE	= "grp_price";
	public const string ID_IMG_PRICE_6	= "img_price_6";
	public const string ID_IMG_PRICE_5	= "img_price_5";
	public const string ID_IMG_PRICE_4	= "img_price_4";
	public const string ID_IMG_PRICE_3	= "img_price_3";
	public const string ID_IMG_PRICE_2	= "img_price_2";
	public const string ID_IMG_PRICE_1	= "img_price_1";
	public const string ID_GRP_BSTONE	= "grp_bstone";
	public const string ID_IMG_BSTONE_3	= "img_bstone_3";
	public const string ID_IMG_BSTONE_2	= "img_bstone_2";
	public const string ID_IMG_BSTONE_1	= "img_bstone_1";
	public const string ID_BTN_CHANGE	= "btn_sold2";
	public const string ID_BTN_EVO_AFTER	= "btn_evo_after";
	public const string ID_BTN_SKIP	= "btn_skip";
	public const string ID_REF_SKIP_CHECK	= "ref_skip_check";
	public const string ID_REF_UP_MATERIAL	= "ref_up_material";
	public const string ID_REF_UP_TARGET	= "ref_up_target";
	public const string ID_REF_EVO_MATERIAL	= "ref_evo_material";
	public const string ID_REF_EVO_TARGET	= "ref_evo_target";
	public const string ID_REF_ADD_MATERIAL	= "ref_add_material";
	public const string ID_REF_ADD_TARGET	= "ref_add_target";
	public const string ID_REF_SOLD_TARGET	= "ref_sold";
	public const string ID_ATP_BACK	= "atp_back";
	public const string ID_ATP_FUNDS= "atp_funds";
	public const string ID_ATP_STONE= "atp_stone";
	public const string ID_ATP_MTRL	= "atp_mtrl";
	public const string ID_REF_TITLE_ADD= "ref_title_add";
	public const string ID_REF_TITLE_EVO= "ref_title_evo";
	public const string ID_REF_TITLE_UP	= "ref_title_up";
	public const string ID_REF_TITLE_SOLD= "ref_title_sold";
	public const string ID_REF_TITLE_ROOT= "ref_title_root";

	/// <summary>
	/// These nine IDs are the digit images under the btn_wep_sold node. The SCALE ones sit under
	/// price_black and the SOLD ones under price_gold, so the middle element of each entry's path
	/// is what separates the two number groups.
	/// </summary>
	public const string ID_IMG_SCALE3	= "img_scale3";
	public const string ID_IMG_SCALE2	= "img_scale2";
	public const string ID_IMG_SCALE1	= "img_scale1";
	public const string ID_IMG_SOLD6	= "img_sold6";
	public const string ID_IMG_SOLD5	= "img_sold5";
	public const string ID_IMG_SOLD4	= "img_sold4";
	public const string ID_IMG_SOLD3	= "img_sold3";
	public const string ID_IMG_SOLD2	= "img_sold2";
	public const string ID_IMG_SOLD1	= "img_sold1";

	/// <summary>
	/// Lists the IDs from the price_0_3 node down to price_0_1. SetSoldScaleNum hands this array to
	/// SetNum unchanged, so reordering it changes which image receives each position of the number.
	/// Its three entries fix how many digit images the number can use.
	/// </summary>
	private static string[] NUMBER_LIST_SCALE = 
	{
		ID_IMG_SCALE3,
		ID_IMG_SCALE2,
		ID_IMG_SCALE1,
	};

	/// <summary>
	/// Same pattern as NUMBER_LIST_SCALE, but with six entries running from price_0_6 to price_0_1
	/// under price_gold. SetSoldPrice is its only user in this class.
	/// </summary>
	private static string[] NUMBER_LIST_SOLD = 
	{
		ID_IMG_SOLD6,
		ID_IMG_SOLD5,
		ID_IMG_SOLD4,
		ID_IMG_SOLD3,
		ID_IMG_SOLD2,
		ID_IMG_SOLD1,
	};
	/// <summary>
	/// Six digit images under the price node, ordered from price_0_6 down to price_0_1, as in the
	/// other lists. SetPrice passes this array to SetNum.
	/// </summary>
	private static string[] NUMBER_LIST_PRICE = 
	{
		ID_IMG_PRICE_6,
		ID_IMG_PRICE_5,
		ID_IMG_PRICE_4,
		ID_IMG_PRICE_3,
		ID_IMG_PRICE_2,
		ID_IMG_PRICE_1,
	};
	/// <summary>
	/// Three digit images under price_black_add, ordered from price_0_3 down to price_0_1.
	/// SetBlackStone passes this array to SetNum.
	/// </summary>
	private static string[] NUMBER_LIST_BSTONE = 
	{
		ID_IMG_BSTONE_3,
		ID_IMG_BSTONE_2,
		ID_IMG_BSTONE_1,
	};
	
	/// <summary>
	/// Pairs the layout file path with two texture packs, each given with its UV list path. The
	/// same object is also passed by SetDataReferenceItem, so any change here affects both the
	/// instance layout and the reference item.
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/wep_up/wep_up_cover_layout",
		new TexUVPath[]{
			new TexUVPath("Layout/tex/wep_up_pack",
			              "Layout/tex/wep_up_pack_uvlist"),
			new TexUVPath("Layout/tex/common_unit_pack",
			              "Layout/tex/common_unit_pack_uvlist"),
		});
	
	/// <summary>
	/// Each entry gives the ID, the path of node names from parent to child, and the starting
	/// eDISP. Button entries add TOUCH_UP, a preset SE and false. Image entries add
	/// ComNumberImgList and 0. The price and black stone digit images start VISIBLE, but their
	/// parent groups grp_price and grp_bstone start INVISIBLE, so SetPrice and SetBlackStone
	/// control them through the group. The four header parts and the gacha button are the other
	/// entries that start VISIBLE.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = 
	{
		new UnitLayout2RefViewData(
			ID_REF_COVER0,
			new string[]
			{
				"bg_wep_cover_00",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_COVER1,
			new string[]
			{
				"bg_wep_cover_01",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_COVER2,
			new string[]
			{
				"bg_wep_cover_02",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_COVER3,
			new string[]
			{
				"bg_wep_cover_03",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ButtonViewData(												// 解体
			ID_BTN_SOLD,
			new string[]
			{
				"btn_wep_sold",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,												// タッチの状態
			UnitLayout2Define.ePresetSE.NONE,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ImageViewData(											// 解体枚数
			ID_IMG_SCALE3,
			new string[]
			{
				"btn_wep_sold",
				"price_black",
				"price_0_3",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 解体枚数
			ID_IMG_SCALE2,
			new string[]
			{
				"btn_wep_sold",
				"price_black",
				"price_0_2",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 解体枚数
			ID_IMG_SCALE1,
			new string[]
			{
				"btn_wep_sold",
				"price_black",
				"price_0_1",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD6,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_6",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD5,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_5",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD4,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_4",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD3,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_3",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD2,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_2",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 売却価格
			ID_IMG_SOLD1,
			new string[]
			{
				"btn_wep_sold",
				"price_gold",
				"price_0_1",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ButtonViewData(												// 追加スキル
			ID_BTN_ADD,
			new string[]
			{
				"btn_wep_add",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NONE,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ButtonViewData(												// 進化
			ID_BTN_EVO,
			new string[]
			{
				"btn_wep_evo",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NONE,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ButtonViewData(												// 強化
			ID_BTN_UP,
			new string[]
			{
				"btn_wep_up",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NONE,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2RefViewData(
			ID_GRP_PRICE,
			new string[]
			{
				"price",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_6,
			new string[]
			{
				"price",
				"price_0_6",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_5,
			new string[]
			{
				"price",
				"price_0_5",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_4,
			new string[]
			{
				"price",
				"price_0_4",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_3,
			new string[]
			{
				"price",
				"price_0_3",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_2,
			new string[]
			{
				"price",
				"price_0_2",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要額
			ID_IMG_PRICE_1,
			new string[]
			{
				"price",
				"price_0_1",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2RefViewData(
			ID_GRP_BSTONE,
			new string[]
			{
				"price_black_add",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(											// 強化必要ブラックストーン数
			ID_IMG_BSTONE_3,
			new string[]
			{
				"price_black_add",
				"price_0_3",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要ブラックストーン数
			ID_IMG_BSTONE_2,
			new string[]
			{
				"price_black_add",
				"price_0_2",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ImageViewData(											// 強化必要ブラックストーン数
			ID_IMG_BSTONE_1,
			new string[]
			{
				"price_black_add",
				"price_0_1",
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList,
			0
		),
		new UnitLayout2ButtonViewData(												// 素材決定
			ID_BTN_CHANGE,
			new string[]
			{
				"btn_re_sel_l",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ButtonViewData(												// 進化完了
			ID_BTN_EVO_AFTER,
			new string[]
			{
				"btn_wep_evo_after",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ButtonViewData(
			ID_BTN_SOLD_START,
			new string[]
			{
				"btn_wep_sold_first",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2ButtonViewData(												// スキップ
			ID_BTN_SKIP,
			new string[]
			{
				"btn_wep_skip",
				"btn",
			},
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2RefViewData(
			ID_REF_SKIP_CHECK,
			new string[]
			{
				"parts_wep_skip_check",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_ADD_MATERIAL,
			new string[]
			{
				"cap_add_skil_mtrl",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_ADD_TARGET,
			new string[]
			{
				"cap_add_skil_target",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_EVO_MATERIAL,
			new string[]
			{
				"cap_evo_mtrl",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_EVO_TARGET,
			new string[]
			{
				"cap_evo_target_hd",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_UP_MATERIAL,
			new string[]
			{
				"cap_enh_mtrl",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_UP_TARGET,
			new string[]
			{
				"cap_enh_target",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_SOLD_TARGET,
			new string[]
			{
				"cap_sold",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(											//　ヘッダー戻るボタン
			ID_ATP_BACK,
			new string[]
			{
				"common_hd_bt_back",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(												// ヘッダー所持金
			ID_ATP_FUNDS,
			new string[]
			{
				"common_hd_res_gold",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(												// ヘッダー所持ブラックストーン
			ID_ATP_STONE,
			new string[]
			{
				"common_hd_res_ryu",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(												// ヘッダー所持クエストコイン
			ID_ATP_MTRL,
			new string[]
			{
				"common_hd_res_mtrl",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2ButtonViewData(												// ガチャリンク
			ID_BTN_GACHA,
			new string[]
			{
				"btn_link_gacha",
				"btn",
			},
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,												// 再生するSE
			false															// while押し判定にするかどうか
		),
		new UnitLayout2RefViewData(
			ID_REF_TITLE_ADD,
			new string[]
			{
				"title_tx_skil_add",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_TITLE_EVO,
			new string[]
			{
				"title_tx_wep_evo",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_TITLE_UP,
			new string[]
			{
				"title_tx_wep_enhance",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_TITLE_SOLD,
			new string[]
			{
				"title_tx_sold",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			ID_REF_TITLE_ROOT,
			new string[]
			{
				"title_tx_wep_root",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
	};
	
	/// <summary>
	/// Static, so it can be called without an instance. It forwards to the base static overload
	/// with this layout's UNIT_FILE_INFO, which fills the given reference item from the same layout
	/// and textures the instances use.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/// <summary>
	/// Hides everything first and then shows only what the requested mode needs. The order matters:
	/// calling SetRefViewDispAll after the switch would hide the parts that were just shown. The
	/// price and black stone groups are left hidden here; SetPrice and SetBlackStone must set them
	/// afterwards through their disp argument.
	/// </summary>
	public void ResetDisp(eDispType type)
	{
		// When Enable is false, the whole call is skipped and the previous display state is kept
		// unchanged.
		if (Enable) {
			// Clears the previous mode's parts, so switching from ENHANCE_SOLD to ENHANCE_TOP does
			// not leave sale digits or covers on screen.
			SetRefViewDispAll(UnitLayout2.eDISP.INVISIBLE);
			switch (type) {
			// The top screen shows no cover, only the root title, the four header parts and the
			// gacha link button. It is the only mode that turns the gacha button on here.
			case eDispType.ENHANCE_TOP:
				SetRefViewDisp(ID_REF_TITLE_ROOT, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_FUNDS, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_MTRL, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_STONE, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_BTN_GACHA, UnitLayout2.eDISP.VISIBLE);
				break;
			// Shows covers 0 and 1, not 2 or 3. The enhance button gets GLAYOUT instead of
			// VISIBLE, while its target and material caps are made VISIBLE.
			case eDispType.ENHANCE_UP:
				SetRefViewDisp(ID_REF_COVER0, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_COVER1, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_TITLE_UP, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_FUNDS, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_MTRL, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_STONE, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_BTN_UP, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_REF_UP_TARGET, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_UP_MATERIAL, UnitLayout2.eDISP.VISIBLE);
				break;
			// Same shape as ENHANCE_UP, with the evolution title, button and caps swapped in.
			// Covers 0 and 1 only.
			case eDispType.ENHANCE_EVO:
				SetRefViewDisp(ID_REF_COVER0, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_COVER1, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_TITLE_EVO, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_FUNDS, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_MTRL, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_STONE, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_BTN_EVO, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_REF_EVO_TARGET, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_EVO_MATERIAL, UnitLayout2.eDISP.VISIBLE);
				break;
			// The only mode that shows all four covers and three buttons, and all three get
			// GLAYOUT. It makes the nine sale digit images VISIBLE but writes no values into them;
			// SetSoldScaleNum and SetSoldPrice fill them afterwards.
			case eDispType.ENHANCE_SOLD:
				SetRefViewDisp(ID_REF_COVER0, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_COVER1, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_COVER2, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_COVER3, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_TITLE_SOLD, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_FUNDS, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_MTRL, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_STONE, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_BTN_SOLD_START, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_BTN_SOLD, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_BTN_CHANGE, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_IMG_SCALE3, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SCALE2, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SCALE1, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD6, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD5, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD4, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD3, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD2, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_IMG_SOLD1, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_SOLD_TARGET, UnitLayout2.eDISP.VISIBLE);
				break;
			// Shows no cover at all, unlike the UP, EVO and SOLD modes. The add-skill button gets
			// GLAYOUT, and its target and material caps are made VISIBLE.
			case eDispType.ENHANCE_ADD:
				SetRefViewDisp(ID_REF_TITLE_ADD, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_FUNDS, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_MTRL, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_ATP_STONE, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_BTN_ADD, UnitLayout2.eDISP.GLAYOUT);
				SetRefViewDisp(ID_REF_ADD_TARGET, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_ADD_MATERIAL, UnitLayout2.eDISP.VISIBLE);
				break;
			// NUM and any value outside the five modes land here and leave everything hidden by
			// the earlier SetRefViewDispAll call, including the back button and the header.
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Writes num across the three scale images with state VISIBLE. For example,
	/// SetSoldScaleNum(12) calls SetNum(12, NUMBER_LIST_SCALE, false, VISIBLE). dispTopZeroFg
	/// defaults to false and is passed on unchanged.
	/// </summary>
	public void SetSoldScaleNum(int num, bool dispTopZeroFg = false)
	{
		if (Enable) {
			SetNum(num, NUMBER_LIST_SCALE, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE);
		}
	}

	/// <summary>
	/// Same as SetSoldScaleNum but over the six price_gold images. Unlike SetPrice, it has no alert
	/// form and no group to show, so its digits rely on ResetDisp(ENHANCE_SOLD) to be made VISIBLE
	/// first.
	/// </summary>
	public void SetSoldPrice(int num, bool dispTopZeroFg = false)
	{
		if (Enable) {
			SetNum(num, NUMBER_LIST_SOLD, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE);
		}
	}

	/// <summary>
	/// The group state and the digit state are separate arguments. For example, SetPrice(1200,
	/// false, true, eDISP.VISIBLE) sets grp_price to VISIBLE and then calls SetNum(1200,
	/// NUMBER_LIST_PRICE, false, ALERT). With disp INVISIBLE, the digits are still written but
	/// their group is set hidden.
	/// </summary>
	public void SetPrice(int num, bool dispTopZeroFg, bool alertFg, UnitLayout2.eDISP disp)
	{
		if (Enable) {
			// Sets the parent group before the digits on every call, so the caller's disp always
			// replaces the INVISIBLE state that ResetDisp left.
			SetRefViewDisp(ID_GRP_PRICE, disp);
			// alertFg only chooses the state handed to SetNum, ALERT or VISIBLE. The same num and
			// digit list are used in both branches.
			if (alertFg) {
				SetNum(num, NUMBER_LIST_PRICE, dispTopZeroFg, UnitLayout2.eDISP.ALERT);
			} else {
				SetNum(num, NUMBER_LIST_PRICE, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE);
			}
		}
	}

	/// <summary>
	/// Mirrors SetPrice, but over grp_bstone and the three black stone digit images. For example,
	/// SetBlackStone(30, false, false, eDISP.VISIBLE) shows the group and calls SetNum(30,
	/// NUMBER_LIST_BSTONE, false, VISIBLE).
	/// </summary>
	public void SetBlackStone(int num, bool dispTopZeroFg, bool alertFg, UnitLayout2.eDISP disp)
	{
		if (Enable) {
			SetRefViewDisp(ID_GRP_BSTONE, disp);
			if (alertFg) {
				SetNum(num, NUMBER_LIST_BSTONE, dispTopZeroFg, UnitLayout2.eDISP.ALERT);
			} else {
				SetNum(num, NUMBER_LIST_BSTONE, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE);
			}
		}
	}
	
	/// <summary>
	/// Values 0 to 4 each select one branch of ResetDisp. NUM equals 5, the count of modes; it has
	/// no branch and falls through to default.
	/// </summary>
	public enum eDispType
	{
		ENHANCE_TOP = 0,	// 武器強化トップ
		ENHANCE_UP,			// 強化
		ENHANCE_EVO,		// 進化
		ENHANCE_SOLD,		// 解体
		ENHANCE_ADD,		// 追加スキル

		NUM,
	}
}
