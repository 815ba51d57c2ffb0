/*
 * Drives a three-slot reward (treasure box) screen that is built from a layout file. Static tables
 * bind each control ID to a node path in that file, and the constructor hands those tables to the
 * base class. Callers pick a slot with eTreasureId, and each slot method uses a switch to map it
 * to that slot's control IDs before setting text, image frames, visibility or sprite animation.
 * SetTreasureBox moves a box between eBoxState states, and IsTreasureBoxAnimeEnd lets a caller
 * poll until the opening animation stops. The slot-based methods check Enable first; when it is
 * false they change nothing, and the end check reports the animation as finished.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComCorpsRewardBaseUnitLayout2 : ComBaseUnitLayout2
{
	//---< 定数 >---
	// 各コントロールの参照ID
	public const string ID_BTN_TREASURE = "btn_treasure";
	public const string ID_GRP_TREASURE3 = "grp_treasure3";
	public const string ID_TXT_TREASURE3_NUM = "img_treasure3_num";
	public const string ID_TXT_TREASURE3_NAME = "img_treasure3_name";
	public const string ID_IMG_TREASURE3_ICON = "img_treasure3_icon";
	public const string ID_IMG_TREASURE3_BASE = "img_treasure3_base";
	public const string ID_GRP_TREASURE2 = "grp_treasure2";
	public const string ID_TXT_TREASURE2_NUM = "img_treasure2_num";
	public const string ID_TXT_TREASURE2_NAME = "img_treasure2_name";
	public const string ID_IMG_TREASURE2_ICON = "img_treasure2_icon";
	public const string ID_IMG_TREASURE2_BASE = "img_treasure2_base";
	public const string ID_GRP_TREASURE1 = "grp_treasure1";
	public const string ID_TXT_TREASURE1_NUM = "img_treasure1_num";
	public const string ID_TXT_TREASURE1_NAME = "img_treasure1_name";
	public const string ID_IMG_TREASURE1_ICON = "img_treasure1_icon";
	public const string ID_IMG_TREASURE1_BASE = "img_treasure1_base";
	public const string ID_SWF_ARROW3 = "swf_arrow3";
	public const string ID_SWF_ARROW2 = "swf_arrow2";
	public const string ID_SWF_ARROW1 = "swf_arrow1";
	public const string ID_SWF_BOX3 = "swf_box3";
	public const string ID_SWF_BOX2 = "swf_box2";
	public const string ID_SWF_BOX1 = "swf_box1";
	public const string ID_BTN_BOX3 = "btn_box3";
	public const string ID_BTN_BOX2 = "btn_box2";
	public const string ID_BTN_BOX1 = "btn_box1";
	public const string ID_GRP_KEY3 = "grp_key3";
	public const string ID_TXT_KEY3_PRICE = "txt_key3_price";
	public const string ID_BTN_KEY3_LOCK = "txt_key3_lock";
	public const string ID_GRP_KEY2 = "grp_key2";
	public const string ID_TXT_KEY2_PRICE = "txt_key2_price";
	public const string ID_BTN_KEY2_LOCK = "txt_key2_lock";
	public const string ID_GRP_KEY1 = "grp_key1";
	public const string ID_TXT_KEY1_PRICE = "txt_key1_price";
	public const string ID_BTN_KEY1_LOCK = "txt_key1_lock";

	//---< 列挙子 >---
	public enum eBoxState
	{
		FIRST_CLOSE,    //<! 初回ロック状態
		OPEN_START,     //<! ロック状態開放演出開始
		OPEN,           //<! 開放状態
		LOCK,           //<! ロック状態

		/// <summary>
		/// NUM is a count and not a real state: SetTreasureBox has no case for it, so passing it
		/// changes nothing on screen.
		/// </summary>
		NUM
	};

	public enum eTreasureId
	{
		TREASURE1,
		TREASURE2,
		TREASURE3,
		/// <summary>
		/// NUM has no case in any slot switch below. In SetRewardData it leaves the base image ID
		/// empty, and in SetTreasureBox all four IDs stay empty.
		/// </summary>
		NUM
	};


	//---< スタティックメンバー >---

	//<! テクスチャUVデータリスト内容
	private static string[] UV_LIST_BASE =
	{
		"parts_cps_item_plate",				//<! コモン
		"parts_cps_item_plate_bro",			//<! ブロンズ
		"parts_cps_item_plate_sil",			//<! シルバー
		"parts_cps_item_plate_gol",			//<! ゴールド
		"parts_cps_item_plate_pla",			//<! プラチナ
		"parts_cps_item_plate_dia"			//<! ダイヤ
	};

	//<! レイアウトファイル
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/corps2/corps2_treasure_layout",
		// ロード時に生成するテクスチャごとのUVファイル
		new TexUVPath[]
		{
			new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
			new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
			new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist")
		}
	);

	
	//<! ビュー関連付けデータ内容
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		// ボタン
		new UnitLayout2ButtonViewData(ID_BTN_TREASURE, new string[]{ "btn_corps_treasure", "btn" }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),	
		
		// 報酬グループ3
		new UnitLayout2RefViewData(ID_GRP_TREASURE3, new string[]{ "parts_corps_treasure_3" }, UnitLayout2.eDISP.VISIBLE),
		// 報酬数
		new UnitLayout2TextViewData(ID_TXT_TREASURE3_NUM, new string[]{ "parts_corps_treasure_3", "tx_corps_item_count" }, UnitLayout2.eDISP.VISIBLE, "num"),
		// 報酬名称
		new UnitLayout2TextViewData(ID_TXT_TREASURE3_NAME, new string[]{ "parts_corps_treasure_3", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "name"),
		// 報酬アイコン
		new UnitLayout2ImageViewData(ID_IMG_TREASURE3_ICON, new string[]{ "parts_corps_treasure_3", "dummy_cps_item" }, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList4Enh, 1),
		// ベース（レアリティ反映）
		new UnitLayout2ImageViewData(ID_IMG_TREASURE3_BASE, new string[]{ "parts_corps_treasure_3", "item_plate" }, UnitLayout2.eDISP.VISIBLE, UV_LIST_BASE, 0),
		// 報酬グループ2
		new UnitLayout2RefViewData(ID_GRP_TREASURE2, new string[]{ "parts_corps_treasure_2" }, UnitLayout2.eDISP.VISIBLE),
		// 報酬数
		new UnitLayout2TextViewData(ID_TXT_TREASURE2_NUM, new string[]{ "parts_corps_treasure_2", "tx_corps_item_count" }, UnitLayout2.eDISP.VISIBLE, "num"),
		// 報酬名称
		new UnitLayout2TextViewData(ID_TXT_TREASURE2_NAME, new string[]{ "parts_corps_treasure_2", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "name"),
		// 報酬アイコン
		new UnitLayout2ImageViewData(ID_IMG_TREASURE2_ICON, new string[]{ "parts_corps_treasure_2", "dummy_cps_item" }, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList4Enh, 1),
		// ベース（レアリティ反映）
		new UnitLayout2ImageViewData(ID_IMG_TREASURE2_BASE, new string[]{ "parts_corps_treasure_2", "item_plate" }, UnitLayout2.eDISP.VISIBLE, UV_LIST_BASE, 0),
		// 報酬グループ1
		new UnitLayout2RefViewData(ID_GRP_TREASURE1, new string[]{ "parts_corps_treasure_1" }, UnitLayout2.eDISP.VISIBLE),
		// 報酬数
		new UnitLayout2TextViewData(ID_TXT_TREASURE1_NUM, new string[]{ "parts_corps_treasure_1", "tx_corps_item_count" }, UnitLayout2.eDISP.VISIBLE, "num"),
		// 報酬名称
		new UnitLayout2TextViewData(ID_TXT_TREASURE1_NAME, new string[]{ "parts_corps_treasure_1", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "name"),
		// 報酬アイコン
		new UnitLayout2ImageViewData(ID_IMG_TREASURE1_ICON, new string[]{ "parts_corps_treasure_1", "dummy_cps_item" }, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList4Enh, 1),
		// ベース（レアリティ反映）
		new UnitLayout2ImageViewData(ID_IMG_TREASURE1_BASE, new string[]{ "parts_corps_treasure_1", "item_plate" }, UnitLayout2.eDISP.VISIBLE, UV_LIST_BASE, 0),
		
		// ビュー
		new UnitLayout2SwfViewData(ID_SWF_ARROW3, new string[]{ "treasure_arrow_get_3" }, UnitLayout2.eDISP.INVISIBLE, InitArrowSwf),
		new UnitLayout2SwfViewData(ID_SWF_ARROW2, new string[]{ "treasure_arrow_get_2" }, UnitLayout2.eDISP.INVISIBLE, InitArrowSwf),
		new UnitLayout2SwfViewData(ID_SWF_ARROW1, new string[]{ "treasure_arrow_get_1" }, UnitLayout2.eDISP.INVISIBLE, InitArrowSwf),
		new UnitLayout2SwfViewData(ID_SWF_BOX3, new string[]{ "treasure_box_3" }, UnitLayout2.eDISP.VISIBLE, InitBoxSwf),
		new UnitLayout2SwfViewData(ID_SWF_BOX2, new string[]{ "treasure_box_2" }, UnitLayout2.eDISP.VISIBLE, InitBoxSwf),
		new UnitLayout2SwfViewData(ID_SWF_BOX1, new string[]{ "treasure_box_1" }, UnitLayout2.eDISP.VISIBLE, InitBoxSwf),

		// 宝箱ボタン
		new UnitLayout2ButtonViewData(ID_BTN_BOX3, new string[]{ "btn_corps_treasure_dummy_3", "btn" }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),
		new UnitLayout2ButtonViewData(ID_BTN_BOX2, new string[]{ "btn_corps_treasure_dummy_2", "btn" }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),
		new UnitLayout2ButtonViewData(ID_BTN_BOX1, new string[]{ "btn_corps_treasure_dummy_1", "btn" }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),

		// 鍵
		// 鍵3
		new UnitLayout2RefViewData(ID_GRP_KEY3, new string[]{ "parts_corps_key_3" }, UnitLayout2.eDISP.VISIBLE),
		new UnitLayout2TextViewData(ID_TXT_KEY3_PRICE, new string[]{ "parts_corps_key_3", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "x 000"),
		new UnitLayout2ButtonViewData(ID_BTN_KEY3_LOCK, new string[] { "parts_corps_key_3", "btn_corps_key", "btn" }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),
		// 鍵2
		new UnitLayout2RefViewData(ID_GRP_KEY2, new string[]{ "parts_corps_key_2" }, UnitLayout2.eDISP.VISIBLE),
		new UnitLayout2TextViewData(ID_TXT_KEY2_PRICE, new string[]{ "parts_corps_key_2", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "x 000"),
		new UnitLayout2ButtonViewData(ID_BTN_KEY2_LOCK, new string[] { "parts_corps_key_2", "btn_corps_key", "btn" }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),
		// 鍵1
		new UnitLayout2RefViewData(ID_GRP_KEY1, new string[]{ "parts_corps_key_1" }, UnitLayout2.eDISP.VISIBLE),
		new UnitLayout2TextViewData(ID_TXT_KEY1_PRICE, new string[]{ "parts_corps_key_1", "tx_corps_item_name" }, UnitLayout2.eDISP.VISIBLE, "x 000"),
		new UnitLayout2ButtonViewData(ID_BTN_KEY1_LOCK, new string[] { "parts_corps_key_1", "btn_corps_key", "btn" }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL),
	};

	//<! レイアウトファイルに貼り付ける参照アイテムデータをセット
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Forwards to the base overload with this class's layout file info, so reference data is
		// attached to the same layout file that instances load.
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	//宝箱初期化
	private static void InitBoxSwf(SwfView2 view)
	{
		SpriteAnime sa = new SpriteAnime();
		// The box sprite is created stopped, so it stays idle until SetTreasureBoxAnime plays one
		// of its labels.
		sa.SetAnime(0, nsTREASURE.treasure_anm_data.AnmList, 432);
		sa.UseAnimeMatrix = true;
		sa.Stop();
		view.Sprite = sa;
	}

	//赤色の矢印初期化
	private static void InitArrowSwf(SwfView2 view)
    {
		SpriteAnime sa = new SpriteAnime();
		// Unlike the box sprite, the arrow sprite is not stopped here; SetArrowDisp restarts its
		// loop each time the arrow's visibility is set.
		sa.SetAnime(1, nsCORPS2.corps2_anm_data.AnmList, 13);
		sa.UseAnimeMatrix = true;
		view.Sprite = sa;
	}

	//---< メソッド >---
	//コンストラクタ
	public ComCorpsRewardBaseUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen)
    {
        // Both static tables are shared by every instance; assigning them here is what binds this
        // instance's controls to the IDs declared above.
        UnitFilePath = UNIT_FILE_INFO;		//ユニットに紐づくレイアウトファイルの情報
        UnitViewDataList = VIEW_CTRL_LIST;	//ユニットのレイアウトに含まれるビュー構成情報リスト
    }

	//宝箱のアニメーション再生
	public void SetTreasureBoxAnime(string id , bool openFg , bool animeFg)
    {
		// The cast yields null when the ID does not resolve to a SwfView2, for example when a key
		// or group ID is passed, and then nothing plays.
		SwfView2 swfView = UnitLayout.GetRefView(id, true) as SwfView2;
		if ( swfView != null && swfView.Sprite != null )
        {
			// The second argument to PlayOnceByLabel follows openFg (1 when open, 0 when closed),
			// and the first is 1 only when openFg and animeFg differ. So open with animation plays
			// (0,1), open without plays (1,1), closed with animation plays (1,0) and closed
			// without plays (0,0).
			if (openFg)
            {
				if (animeFg)
                {
					swfView.Sprite.PlayOnceByLabel(0, 1);
				}
                else
                {
					swfView.Sprite.PlayOnceByLabel(1, 1);
				}
			}
			else
            {
				if (animeFg)
				{
					swfView.Sprite.PlayOnceByLabel(1, 0);
				}
				else
				{
					swfView.Sprite.PlayOnceByLabel(0, 0);
				}
			}
		}
	}

	//アニメーション終了判定
	public bool IsTreasureBoxAnimeEnd(string id)
    {
		SwfView2 swfView = UnitLayout.GetRefView(id, true) as SwfView2;
		if (swfView != null && swfView.Sprite != null)
        {
			// The animation counts as finished as soon as the sprite is no longer playing. A
			// missing view or sprite also returns true, so a poll loop waiting on this ends at
			// once instead of blocking.
			return !swfView.Sprite.IsPlaying();
		}

		return true;
	}

	//矢印のアニメーション再生
	public void SetArrowAnime(string id) 
	{
		SwfView2 swfView = UnitLayout.GetRefView(id, true) as SwfView2;
		if (swfView != null && swfView.Sprite != null)
        {
			// PlayLoopByLabel restarts the loop on every call, and this method does not check
			// Enable.
			swfView.Sprite.PlayLoopByLabel(0, 1);
		}
	}

	//<! 報酬データを表示に反映
	public void SetRewardData( eTreasureId id , string name , int num , int iconNo , int rare )
    {
		if (Enable)
        {
			// The path stays string.Empty if id matches none of the three cases, and that empty ID
			// is still passed to SetImageCtrlNo below.
			string path = string.Empty;
			switch ( id )
            {
			case eTreasureId.TREASURE1:
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE1_NAME, name);
				// The count is shown with an "x " prefix, so num 5 displays as "x 5"; no clamping
				// is done, so a negative num displays as "x -3".
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE1_NUM , "x " + num.ToString());
				UnitLayout.SetImageCtrlNo(ID_IMG_TREASURE1_ICON, iconNo);
				path = ID_IMG_TREASURE1_BASE;
				break;
			case eTreasureId.TREASURE2:
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE2_NAME, name);
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE2_NUM, "x " + num.ToString());
				UnitLayout.SetImageCtrlNo(ID_IMG_TREASURE2_ICON, iconNo);
				path = ID_IMG_TREASURE2_BASE;
				break;
			case eTreasureId.TREASURE3:
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE3_NAME, name);
				UnitLayout.SetTextCtrlTextData(ID_TXT_TREASURE3_NUM, "x " + num.ToString());
				UnitLayout.SetImageCtrlNo(ID_IMG_TREASURE3_ICON, iconNo);
				path = ID_IMG_TREASURE3_BASE;
				break;
			}

			// GetRareToIdx turns the rarity into a frame index into UV_LIST_BASE, the list bound
			// to the base images. A result of -1 falls back to frame 0, the first plate in that
			// list, so an unknown rarity still shows a plate.
			int idx = ImageIdPurser.Instance.GetRareToIdx(rare, 1) ;
			if ( idx != -1 )
            {
				UnitLayout.SetImageCtrlNo(path, idx);
			}
            else
            {
				UnitLayout.SetImageCtrlNo(path, 0);
			}
		}
	}

	//後ろの矢印表示
	public void SetArrowDisp(eTreasureId id , UnitLayout2.eDISP disp )
    {
		if (Enable)
		{
			switch (id)
			{
			case eTreasureId.TREASURE1:
				// The loop is restarted before the visibility is applied, for both VISIBLE and
				// INVISIBLE, so a hidden arrow keeps animating.
				SetArrowAnime(ID_SWF_ARROW1);
				SetRefViewDisp(ID_SWF_ARROW1, disp);
				break;
			case eTreasureId.TREASURE2:
				SetArrowAnime(ID_SWF_ARROW2);
				SetRefViewDisp(ID_SWF_ARROW2, disp);
				break;
			case eTreasureId.TREASURE3:
				SetArrowAnime(ID_SWF_ARROW3);
				SetRefViewDisp(ID_SWF_ARROW3, disp);
				break;
			}
		}
	}
	
	//<! 宝箱の状態を変化
	public void SetTreasureBox( eTreasureId id, eBoxState st, int num = 0 )
    {
		if (Enable)
		{
			string keyGrp = string.Empty;
			string keyBtn = string.Empty;
			string boxBtn = string.Empty;
			// These four IDs select one slot's controls. keyBtn holds the key price text ID, not
			// the lock button, because LOCK writes the price into it.
			string anime = string.Empty;

			switch (id)
			{
			case eTreasureId.TREASURE1:
				keyGrp = ID_GRP_KEY1;
				keyBtn = ID_TXT_KEY1_PRICE;
				boxBtn = ID_BTN_BOX1;
				anime = ID_SWF_BOX1;
				break;
			case eTreasureId.TREASURE2:
				keyGrp = ID_GRP_KEY2;
				keyBtn = ID_TXT_KEY2_PRICE;
				boxBtn = ID_BTN_BOX2;
				anime = ID_SWF_BOX2;
				break;
			case eTreasureId.TREASURE3:
				keyGrp = ID_GRP_KEY3;
				keyBtn = ID_TXT_KEY3_PRICE;
				boxBtn = ID_BTN_BOX3;
				anime = ID_SWF_BOX3;
				break;
			}

			// Each state sets the key group visibility, the box button visibility and the box
			// animation together. Only LOCK shows the keys and uses num.
			switch (st)
			{
			// Keys are hidden, the box stays tappable, and it shows the closed pose (0,0) without
			// animating.
			case eBoxState.FIRST_CLOSE:
				SetRefViewDisp(keyGrp, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(boxBtn, UnitLayout2.eDISP.VISIBLE);
				SetTreasureBoxAnime(anime, false, false);
				break;
			// Both the keys and the box button are hidden so the box cannot be tapped again while
			// the opening animation (0,1) plays. The caller can poll IsTreasureBoxAnimeEnd and
			// then move to OPEN.
			case eBoxState.OPEN_START:
				SetRefViewDisp(keyGrp, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(boxBtn, UnitLayout2.eDISP.INVISIBLE);
				SetTreasureBoxAnime(anime, true, true);
				break;
			// Shows the open pose (1,1) directly, with no animation, and both the keys and the box
			// button stay hidden.
			case eBoxState.OPEN:
				SetRefViewDisp(keyGrp, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(boxBtn, UnitLayout2.eDISP.INVISIBLE);
				SetTreasureBoxAnime(anime, true, false);
				break;
			// Shows the keys and the box button over a closed box and writes the price as "x "
			// plus num. Since num defaults to 0, a call that omits it shows "x 0".
			case eBoxState.LOCK:
				SetRefViewDisp(keyGrp, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(boxBtn, UnitLayout2.eDISP.VISIBLE);
				SetTreasureBoxAnime(anime, false, false);
				UnitLayout.SetTextCtrlTextData(keyBtn, "x " + num.ToString() );
				break;
			}
		}
	}

	//宝箱のアニメーション終了判定
	public bool IsTreasureBoxAnimeEnd( eTreasureId id )
    {
		// When Enable is false the box is reported as finished, so a caller waiting on it does not
		// stall.
		if (Enable)
		{
			string anime = string.Empty;

			switch (id)
			{
			case eTreasureId.TREASURE1:
				anime = ID_SWF_BOX1;
				break;
			case eTreasureId.TREASURE2:
				anime = ID_SWF_BOX2;
				break;
			case eTreasureId.TREASURE3:
				anime = ID_SWF_BOX3;
				break;
			}

			// Delegates to the string overload. With an id that matches no case, the empty ID
			// resolves to no view, so the result is true.
			return IsTreasureBoxAnimeEnd(anime);
		}

		return true;
	}

	//受け取るボタン表示制御
	public void SetReceiptButtonDisp( UnitLayout2.eDISP disp )
    {
		if (Enable)
		{
			// Only the shared receive button is toggled; the per-slot box buttons are driven by
			// SetTreasureBox.
			SetRefViewDisp(ID_BTN_TREASURE, disp);
		}
	}

}
