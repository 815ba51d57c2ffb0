/*
 * Drives one quest entry in a quest list by editing the controls of a prebuilt layout. Static data
 * names the layout file and its four texture packs, and VIEW_CTRL_LIST binds each layout node path
 * to an ID string and an initial visibility. The constructor passes these tables to
 * ComBaseUnitLayout2. After that, the public setters reach nodes only through those ID strings,
 * changing text, image numbers and visibility. Most setters do nothing while Enable is false. The
 * image numbers given for the status and limit marks follow the order of UV_LIST_STATE and
 * UV_LIST_LIMIT, which lines up with the eStateMark and eLimitSt values.
 */
using UnityEngine;

public class ComQuestMainQuestPanelUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Values are passed straight through as image numbers for the limit marks, so their order must
	/// stay aligned with UV_LIST_LIMIT: NO_CONTINUE 0 with parts_qst_con_1, LIMIT_CONTINUE 1 with
	/// parts_qst_con_2, NO_BOMDORA 2 with parts_qst_bom_1. NUM is a count, not a mark.
	/// </summary>
	public enum eLimitSt
	{
		NO_CONTINUE = 0,
		LIMIT_CONTINUE,
		NO_BOMDORA,		//ボムドラ機能を解放してない
		NUM,
	}

	/// <summary>
	/// CLEAR and COMP are cast to int and used as UV_LIST_STATE positions 1 and 2. NEW is shown
	/// through the animated swf view rather than by image number, so index 0 of that list only
	/// serves as the starting image.
	/// </summary>
	public enum eStateMark
	{
		NEW = 0,
		CLEAR,
		COMP,

		NUM,
	}

	/// <summary>
	/// Each ID string must match, character for character, the ID given to its entry in
	/// VIEW_CTRL_LIST, because the setters find controls only through these strings.
	/// </summary>
	public const string ID_TXT_GUIDE			= "txt_guide";		//	ガイド文
	public const string ID_IMG_PANEL_BASE		= "img_panel_base";	//	背景素材（ストーリー）
	/// <summary>
	/// Group of the non-story quest parts under set_quest; SetPanel hides it for story panels.
	/// </summary>
	public const string ID_GRP_NORMAL		= "grp_normal";	//	背景素材（ストーリー）

	public const string ID_REF_ARROW			= "ref_arrow";				//	矢印
	public const string ID_REF_BOX_BASE			= "ref_box_base";			//	宝箱の背景
	public const string ID_IMG_BOX				= "img_box";				//	宝箱
	public const string ID_REF_BOX_BONUS		= "ref_box_bonus";			//	宝箱「ボーナス」マーク

	/// <summary>
	/// Slot n of these bases maps to layout node drop_panel(n+1), so ref_item0_base is drop_panel1.
	/// </summary>
	public const string ID_REF_ITEM0_BASE			= "ref_item0_base";	// ドロップ報酬のベース			
	public const string ID_REF_ITEM1_BASE			= "ref_item1_base";	// ドロップ報酬のベース			
	public const string ID_REF_ITEM2_BASE			= "ref_item2_base";	// ドロップ報酬のベース			

	/// <summary>
	/// The slot-to-color pairing comes from VIEW_CTRL_LIST: slot 0 is box_blue, slot 1 box_red,
	/// slot 2 box_green.
	/// </summary>
	public const string ID_REF_BOX2				= "ref_box2";			// 緑色のドロップ報酬の宝箱		
	public const string ID_REF_BOX1				= "ref_box1";			// 赤色のドロップ報酬の宝箱		
	public const string ID_REF_BOX0				= "ref_box0";			// 青色のドロップ報酬の宝箱		
		
	/// <summary>
	/// Slot n maps to layout node ex_drop_item_ico(n+1); these start hidden until SetItemNo gives a
	/// positive icon number.
	/// </summary>
	public const string ID_IMG_ITEM0			= "img_item0";			// ドロップ報酬							
	public const string ID_IMG_ITEM1			= "img_item1";			// ドロップ報酬							
	public const string ID_IMG_ITEM2			= "img_item2";			// ドロップ報酬							

	public const string ID_TXT_REWARD			= "txt_reward";			// ゴールド数
	public const string ID_TXT_NEED_NUM			= "txt_need_num";		// 消費数
	/// <summary>
	/// ID_IMG_NEED_ITEM and ID_IMG_NEED_STAMINA share the parts_qst_cost_item node path. The item
	/// entry uses item icon numbers; the stamina entry uses a one-entry list holding
	/// parts_qst_cost_item.
	/// </summary>
	public const string ID_IMG_NEED_ITEM		= "img_need_item";		// 消費アイテム
	public const string ID_IMG_NEED_STAMINA		= "img_need_stamina";	// 消費スタミナ
	public const string ID_TXT_RECOMMED_LEVEL	= "txt_recommed_level"; // クエスト推奨レベル
	public const string ID_TXT_TITLE			= "txt_title";		//	タイトル表示用

	public const string ID_BTN_UNIT_BODY		= "btn_unit_body";	// 本体ボタン
	/// <summary>
	/// Left and right limit mark slots. The two-argument SetLimitDisp fills slot 0 first, so when
	/// it shows a single mark, that mark lands on the left.
	/// </summary>
	public const string ID_IMG_LIMIT0			= "img_limit0";			// 制限(左)
	public const string ID_IMG_LIMIT1			= "img_limit1";			// 制限(右)
	public const string ID_REF_GUIDE_BG			= "ref_guide_bg";		// ガイドの背景

	public const string ID_IMG_STATE			= "img_state";			// クエストの告知マーク
	public const string ID_SWF_STATE			= "swf_state";			// クエストの告知マーク(アニメ)
	/// <summary>
	/// These three are prefixes that SetItemNo extends with a slot number: pos 1 builds img_item1,
	/// ref_item1_base and ref_box1. The numbered constants above must keep exactly that spelling.
	/// </summary>
	public const string ID_IMG_ITEM				= "img_item";			// ドロップ報酬
	public const string ID_REF_ITEM				= "ref_item";			// ドロップ報酬のベース
	public const string ID_REF_BOX				= "ref_box";			// ドロップ報酬の宝箱

	/// <summary>
	/// Only the body button is registered for input.
	/// </summary>
	static private string[] BTN_ID_LIST = new string[]{
		ID_BTN_UNIT_BODY
	};

	#region リソース情報
	/// <summary>
	/// Order follows eStateMark: New, Clear, Comp.
	/// </summary>
	static private string[] UV_LIST_STATE =
		new string[]{
		  "parts_qst_mark_New",
		  "parts_qst_mark_Clear",
		  "parts_qst_mark_Comp",
		};
	/// <summary>
	/// Index 0 is the normal panel and index 1 the story panel, as chosen by SetPanel.
	/// </summary>
	static private string[] UV_LIST_BASE =
		new string[]{
		  "parts_qst_sub_panel",
		  "parts_qst_sub_panel_s",
		};
	/// <summary>
	/// Order follows eLimitSt. The view list starts the left and right marks at images 1 and 2
	/// while they are hidden.
	/// </summary>
	static private string[] UV_LIST_LIMIT =
		new string[]{
		  "parts_qst_con_1",
		  "parts_qst_con_2",
		  "parts_qst_bom_1",
		};

	/// <summary>
	/// Layout file plus the texture and UV list pairs it draws from. SetDataReferenceItem also
	/// passes this, so the reference data names the same files.
	/// </summary>
	static private nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(	// サンプルデータ
		"Layout/layout/quest/qst_sub_sub_bar_layout",	// layoutへのファイルパス
			new nsComDisp2DScreen.TexUVPath[]{										// 利用テクスチャ
				new nsComDisp2DScreen.TexUVPath(
//    テクスチャパス				UVパス
  				"Layout/tex/quest1_pack",	"Layout/tex/quest1_pack_uvlist"	
				),
				new nsComDisp2DScreen.TexUVPath(
//    テクスチャパス									UVパス
  				"Layout/tex/quest2_pack",	"Layout/tex/quest2_pack_uvlist"	
				),

				new nsComDisp2DScreen.TexUVPath(
//    テクスチャパス									UVパス
  				"Layout/tex/common_item_ico_1_pack",	"Layout/tex/common_item_ico_1_pack_uvlist"	
				),

				new nsComDisp2DScreen.TexUVPath(
//    テクスチャパス									UVパス
  				"Layout/tex/common_item_ico_2_pack",	"Layout/tex/common_item_ico_2_pack_uvlist"	
				),
			}
	);
		//ドロップ報酬が変更になった場合は、サーバに確認しましょう。
	static private nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =	new nsComDisp2DScreen.UnitLayout2ViewData[]{	// サンプルデータ
		new nsComDisp2DScreen.UnitLayout2TextViewData(//ガイド文のテキスト情報
			new string[]{"tx_unlock_guide"}, ID_TXT_GUIDE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,"guide",false
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(//背景素材（ストーリー）
			new string[]{"sub_panel","parts_qst_sub_panel"}, ID_IMG_PANEL_BASE, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			UV_LIST_BASE, 0
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(//背景素材（クリア済）
			new string[]{"sub_panel","set_quest"}, ID_GRP_NORMAL, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),

		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 矢印
			new string[]{"sub_panel","set_quest","deco_to_bonus"},	ID_REF_ARROW, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 宝箱の背景
			new string[]{"sub_panel","set_quest","parts_qst_comp_panel"}, ID_REF_BOX_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 宝箱
			new string[]{"sub_panel","set_quest", "ex_bonus_item_ico"},
			ID_IMG_BOX, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 宝箱「ボーナス」マーク
			new string[]{"sub_panel","set_quest","mark_bonus"},	ID_REF_BOX_BONUS, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),

		new nsComDisp2DScreen.UnitLayout2RefViewData(	// ドロップ報酬のベース
			new string[]{"sub_panel","set_quest","drop_panel1"},	ID_REF_ITEM0_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),		
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// ドロップ報酬のベース
			new string[]{"sub_panel","set_quest","drop_panel2"},	ID_REF_ITEM1_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// ドロップ報酬のベース
			new string[]{"sub_panel","set_quest","drop_panel3"},	ID_REF_ITEM2_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 宝箱
			new string[]{"sub_panel","set_quest","box_green"},	ID_REF_BOX2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 宝箱
			new string[]{"sub_panel","set_quest","box_red"},	ID_REF_BOX1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 宝箱
			new string[]{"sub_panel","set_quest","box_blue"},	ID_REF_BOX0, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// ドロップ報酬
			new string[]{"sub_panel","set_quest", "ex_drop_item_ico3"},
			ID_IMG_ITEM2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// ドロップ報酬
			new string[]{"sub_panel","set_quest", "ex_drop_item_ico2"},
			ID_IMG_ITEM1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// ドロップ報酬
			new string[]{"sub_panel","set_quest", "ex_drop_item_ico1"},
			ID_IMG_ITEM0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),

		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 初クリア報酬（アイコン)
			new string[]{"sub_panel","set_quest", "first_item_ico"},
			"ID_IMG_FIRST_REWARD_ICON", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(	// 初クリア報酬（数）
			new string[]{"sub_panel","set_quest","quest_first_count"},	"ID_TXT_FIRST_REWARD_COUNT", 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,"num",true
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 初クリア報酬（取得済み表示）
			new string[]{"sub_panel","set_quest","parts_guest_get"},		"ID_REF_FIRST_REWARD_GET", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),

		new nsComDisp2DScreen.UnitLayout2TextViewData(	// 本クエストゴールド
			new string[]{"sub_panel","set_quest","prize_gold_tx_num"},	ID_TXT_REWARD,			
				nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,"reward",false
			),

		new nsComDisp2DScreen.UnitLayout2TextViewData(	//消費数表示
			new string[]{"sub_panel","set_quest","use_stamina_tx_num"},	ID_TXT_NEED_NUM,	
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"need",true
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 消費アイテム
			new string[]{"sub_panel","set_quest","parts_qst_cost_item"}, ID_IMG_NEED_ITEM,	nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 消費アイテム
			new string[]{"sub_panel","set_quest","parts_qst_cost_item"}, ID_IMG_NEED_STAMINA,	nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new string[]{"parts_qst_cost_item"}, 0
		),

		//初クリア報酬の情報
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 初クリア報酬（ストーリーUI)
			new string[]{"sub_panel","set_story"}, "ID_GRP_FIRST_REWARD2", 
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 初クリア報酬（アイコン)
			new string[]{"sub_panel","set_story", "first_item_ico2"},
			"ID_IMG_FIRST_REWARD_ICON2", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(	// 初クリア報酬（数）
			new string[]{"sub_panel","set_story","quest_first_count2"},	"ID_TXT_FIRST_REWARD_COUNT2", 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,"num",true
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(	// 初クリア報酬（取得済み表示）
			new string[]{"sub_panel","set_story","parts_guest_get2"},		"ID_REF_FIRST_REWARD_GET2", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),

		// クエスト情報
		new nsComDisp2DScreen.UnitLayout2TextViewData(	// クエスト推奨レベル
			new string[]{"sub_panel","tx_quest_dif"},	ID_TXT_RECOMMED_LEVEL, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,"lv",true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(	// エリア名・クエスト名
			new string[]{"sub_panel","sub_title_txt"},	ID_TXT_TITLE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,"title",true
		),

		new nsComDisp2DScreen.UnitLayout2ButtonViewData(	// 本体コントロール：選択
			new string[]{"sub_panel","sub_panel"}, ID_BTN_UNIT_BODY, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.UNIT1,
			false, true
		),

		//特殊クエストマーク
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 特殊クエスト制限（左位置）
			new string[]{"sub_panel","parts_qst_con"}, 
			ID_IMG_LIMIT0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,UV_LIST_LIMIT,1
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(	// 特殊クエスト制限（右位置）
			new string[]{"sub_panel","parts_qst_bom"}, 
			ID_IMG_LIMIT1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,UV_LIST_LIMIT,2
		),

		//ガイドの背景
		new nsComDisp2DScreen.UnitLayout2RefViewData(			// ガイドを出す場合の背景
			new string[]{"parts_qst_guide_back"}, 
			ID_REF_GUIDE_BG, 
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		//告知関連初期化
		new nsComDisp2DScreen.UnitLayout2ImageViewData(			// クエストの告知マーク（アニメーションしないマーク用）
			new string[]{"ex_status_mark"}, 
			ID_IMG_STATE, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,UV_LIST_STATE,0
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(			// クエストの告知マーク（アニメーションするマーク用）
			new string[]{"quest_arrow_new"}, 
			ID_SWF_STATE, 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			InitStateSwf			
		),
	};
	#endregion

	#region callback


	/// <summary>
	/// Setup callback given to the swf view entry in VIEW_CTRL_LIST. SetStateMark and
	/// SetNewMarkCurrentFrameNo later read view.Sprite, so the sprite assigned here must exist
	/// before they run.
	/// </summary>
	static private void InitStateSwf(SwfView2 view)
	{
		SpriteAnime	sprite_obj = new SpriteAnime();

		sprite_obj.SetAnime( 0, nsQUEST.quest_anm_data.AnmList, 420 );
		// アフィンを入れてみる
		sprite_obj.UseAnimeMatrix = true;
		view.Sprite = sprite_obj;
	}
	#endregion	

	#region Constractor
	//--------------------------------------------------------------
	/*!
	@brief	コンストラクタ
	@param [in]	screen	利用スクリーン情報
	*/
	//--------------------------------------------------------------
	public ComQuestMainQuestPanelUnitLayout2(
		bool assetLoadFg, 
		nsComDisp2DScreen.Disp2DScreen2 screen
	)		:		base(assetLoadFg, screen)
	{
		//--- Layout 情報 ---------
		UnitFilePath = UNIT_FILE_INFO;
		// Static arrays are assigned here, so every instance of this class starts from the same
		// layout description.
		UnitViewDataList = VIEW_CTRL_LIST;
		ButtonIdList = BTN_ID_LIST;
	}
	#endregion	

	//--------------------------------------------------------------
	/*!
	@brief	参照アイテムデータ
	@brief  InformationLowのUnitInputHandler2に登録するデータ
	*/
	//--------------------------------------------------------------
	static public void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Passes this class's UNIT_FILE_INFO so the reference item is registered with the same
		// layout and texture packs.
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	//--------------------------------------------------------------
	/*!
	@brief	ストーリーパネル・通常のパネルか設定
	@param [in]	storyFg		trueか表示するのは、ストーリーパネル
	*/
	//--------------------------------------------------------------
	public void SetPanel(bool storyFg)
	{
		if(Enable == true)
		{
			// Story panel: hide the normal group and pick UV_LIST_BASE index 1
			// (parts_qst_sub_panel_s). Otherwise show the group and pick index 0
			// (parts_qst_sub_panel).
			if(storyFg == true)
			{
					SetRefViewDisp(ID_GRP_NORMAL,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					UnitLayout.SetImageCtrlNo(ID_IMG_PANEL_BASE, 1);
				
			}
			else
			{			
				SetRefViewDisp(ID_GRP_NORMAL,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				UnitLayout.SetImageCtrlNo(ID_IMG_PANEL_BASE, 0);
			}
		}
	}

	public void SetTitile( string name )
	{
		if( Enable == true ){
			UnitLayout.SetTextCtrlTextData( ID_TXT_TITLE, name );
		}
	}

	public void SetRecommedLevel( string msg )
	{
		if( Enable == true ){
			UnitLayout.SetTextCtrlTextData( ID_TXT_RECOMMED_LEVEL, msg );
		}
	}

	public void SetReward(int num )
	{
		if( Enable == true ){
			// Plain integer text with no separators, e.g. 1500 shows as "1500".
			UnitLayout.SetTextCtrlTextData( ID_TXT_REWARD, num.ToString() );
		}
	}

	public void SetStamina(int num )
	{
		if( Enable == true ){
			// This writes the same text control as SetNeedItem, so whichever of the two runs last
			// decides the text shown.
			UnitLayout.SetTextCtrlTextData( ID_TXT_NEED_NUM,num.ToString() );
			// Number 0 picks the only name in the stamina control's list.
			UnitLayout.SetImageCtrlNo( ID_IMG_NEED_STAMINA, 0 );
		}
	}

	public void SetNeedItem( int itemId, int needCount, int haveCount )
	{
		if( Enable == true ){
			string msg;
			// Item master ID is converted to a position in ImageIdPurser's item image list, the
			// list the need-item control was built with.
			int no = ImageIdPurser.Instance.GetItemImgNoFromMID(itemId);
			
			// With enough items the text is plain have/need, e.g. have 7 and need 5 give "7/5".
			// When short, only the owned count is wrapped in a rich-text color tag, e.g. have 3
			// and need 5 give "<color=#F00000>3</color>/5".
			if( needCount <= haveCount ) {
				msg = haveCount.ToString() + "/" + needCount.ToString();
			} else {
				msg = "<color=#F00000>" + haveCount.ToString() + "</color>/" + needCount.ToString();
			}
			
			UnitLayout.SetTextCtrlTextData( ID_TXT_NEED_NUM ,msg );
			UnitLayout.SetImageCtrlNo( ID_IMG_NEED_ITEM, no );
		}
	}

	/// <summary>
	/// Variant where the caller builds the count text itself; the icon is resolved the same way as
	/// in the overload above.
	/// </summary>
	public void SetNeedItem( int itemId, string msg )
	{
		if( Enable == true ){
			int no = ImageIdPurser.Instance.GetItemImgNoFromMID(itemId);

			UnitLayout.SetTextCtrlTextData( ID_TXT_NEED_NUM ,msg );
			UnitLayout.SetImageCtrlNo( ID_IMG_NEED_ITEM, no );
		}
	}

	/// <summary>
	/// pos must be 0, 1 or 2, the only slots whose IDs are defined above.
	/// </summary>
	public void SetItemNo(int pos, int iconNo)
	{
		if( Enable == true ){

			// iconNo above 0 shows that item icon on its base and hides the box. 0 shows the base
			// with the colored box instead of an icon. Below 0 hides the whole slot. For example,
			// SetItemNo(2, 0) shows ref_item2_base and ref_box2 (box_green) and hides img_item2.
			if( 0<iconNo ){	// 有り
				UnitLayout.SetImageCtrlNo( ID_IMG_ITEM+pos, iconNo );
				SetRefViewDisp(ID_IMG_ITEM+pos		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_ITEM+pos+"_base"	, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_BOX+pos			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);	
			}
			else if( 0==iconNo ){	// 箱
				SetRefViewDisp(ID_IMG_ITEM+pos		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(ID_REF_ITEM+pos+"_base"	, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_REF_BOX+pos		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);				
			}
			else{					// 無し
				SetRefViewDisp(ID_IMG_ITEM+pos		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(ID_REF_ITEM+pos+"_base"	, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(ID_REF_BOX+pos		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// Shows or hides the bonus box parts together: icon, arrow, box background and bonus mark all
	/// take the same disp. The icon number is set even when disp hides them.
	/// </summary>
	public void SetBoxNo(int no,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if( Enable == true ){
			UnitLayout.SetImageCtrlNo(ID_IMG_BOX	, no);
			SetRefViewDisp(ID_IMG_BOX			, disp);
			SetRefViewDisp(ID_REF_ARROW			, disp);
			SetRefViewDisp(ID_REF_BOX_BASE		, disp);
			SetRefViewDisp(ID_REF_BOX_BONUS		, disp);
		}
	}


	//--------------------------------------------------------------

	/*!

	@brief	クエストステート設定

	*/

	//--------------------------------------------------------------

	public void SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark type, int animeFrameNo,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if( Enable == true ){
			// NEW uses the animated mark, starting at animeFrameNo; the other types use the static
			// image.
			if( type == eStateMark.NEW ){
				SwfView2 swf_view = GetRefView(ID_SWF_STATE) as SwfView2;
				// The cast to ushort wraps values outside 0..65535, e.g. -1 becomes 65535.
				swf_view.Sprite.CurrentFrame = (ushort)animeFrameNo;	// アニメの初期フレームの設定
				SetRefViewDisp(ID_SWF_STATE	, disp);
				// The static image is hidden whatever disp is, so this call leaves only the
				// animated mark able to show.
				SetRefViewDisp(ID_IMG_STATE	, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}else{
				SetRefViewDisp(ID_SWF_STATE		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				// CLEAR gives 1 and COMP gives 2, the positions of parts_qst_mark_Clear and
				// parts_qst_mark_Comp in UV_LIST_STATE.
				UnitLayout.SetImageCtrlNo(ID_IMG_STATE, (int)type);
				SetRefViewDisp(ID_IMG_STATE		, disp);	
			}
		}
	}

	//--------------------------------------------------------------
	/*!
	@brief 告知マーク「new」のフレーム数設定
	*/
	//--------------------------------------------------------------
	public int SetNewMarkCurrentFrameNo(int frameNo)
	{
		// Returns the frame actually stored after the ushort cast, e.g. 70000 returns 4464.
		// Returns 0 when disabled or when the view or its sprite is missing, which callers cannot
		// tell apart from frame 0.
		if( Enable == true ){
			SwfView2 swf_view = GetRefView(ID_SWF_STATE) as SwfView2;
			if( swf_view != null && swf_view.Sprite != null ) {
				return swf_view.Sprite.CurrentFrame = (ushort)frameNo;
			}
		}

		return 0;
	}
	//--------------------------------------------------------------

	/*!

	@brief	ガイド文設定

	*/

	//--------------------------------------------------------------

	public void SetGuideDisp(string msg,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if( Enable == true ){
			// Text is set even when disp hides it. The background takes the same disp, so it shows
			// and hides with the guide.
			UnitLayout.SetTextCtrlTextData(ID_TXT_GUIDE		,msg);
			SetRefViewDisp(ID_TXT_GUIDE		, disp);
			SetRefViewDisp(ID_REF_GUIDE_BG	, disp);
		}
	}

	//--------------------------------------------------------------

	/*!

	@brief	特殊状況設定

	@param [in]	
					slot	位置
					st		フレーム情報
					disp	表示・非表示
	*/

	//--------------------------------------------------------------

	public void SetLimitDisp(int slot, ComQuestMainQuestPanelUnitLayout2.eLimitSt st ,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if( Enable == true ){
			string ctrl_name = null;	

			// Slot 0 is the left mark; any other slot, including negative ones, selects the right
			// mark.
			if( slot == 0 ) {
				ctrl_name = ID_IMG_LIMIT0;
			}
			else {
				ctrl_name = ID_IMG_LIMIT1;
			}
	
			if( ctrl_name != null ) {
				// The enum value becomes the image number, following UV_LIST_LIMIT order.
				UnitLayout.SetImageCtrlNo( ctrl_name, (int)st );
				SetRefViewDisp(ctrl_name, disp);	
			}		
		}
	}

	//--------------------------------------------------------------

	/*!

	@brief	特殊状況設定

	@param [in]	
					continueNum	コンティニュー数
					bomdoraFg	ボムドラ解放済みか
	*/

	//--------------------------------------------------------------

	public void SetLimitDisp(int continueNum, bool bomdoraFg)
	{
		// pos counts the marks placed so far, so the first mark shown takes the left slot and a
		// second one takes the right.
		int pos = 0;

		// Both marks are hidden first so that marks from an earlier call do not stay on screen.
		SetRefViewDisp(ID_IMG_LIMIT0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		SetRefViewDisp(ID_IMG_LIMIT1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

		// 99 is treated as no special condition and shows nothing, 0 shows NO_CONTINUE, and any
		// other count shows LIMIT_CONTINUE without the number itself. For example, continueNum 3
		// with bomdoraFg false puts LIMIT_CONTINUE on the left and NO_BOMDORA on the right.
		// continueNum 99 with bomdoraFg false puts NO_BOMDORA alone on the left.
		if(continueNum == 99){
			//特殊条件なし
		}
		else if(continueNum == 0){
			//継続不能
			SetLimitDisp( pos ++, ComQuestMainQuestPanelUnitLayout2.eLimitSt.NO_CONTINUE,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
		else{
			//回数制限あるクエスト
			SetLimitDisp( pos ++, ComQuestMainQuestPanelUnitLayout2.eLimitSt.LIMIT_CONTINUE,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		// Bomb-dragon mark goes to whichever slot is next free.
		if(bomdoraFg == false){
			//ボムドラ解放されていない
			SetLimitDisp( pos ++, ComQuestMainQuestPanelUnitLayout2.eLimitSt.NO_BOMDORA,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

	}

	//--------------------------------------------------------------

	/*!

	@brief	初クリア報酬表示

	*/

	//--------------------------------------------------------------

	public void SetFirstReward(bool panelFg,bool getFg, int iconNo , int num )
	{
		if( Enable == true ){

			// panelFg true fills the reward parts inside set_quest and hides the story group.
			// False shows the story group and fills its own copies, whose IDs end in 2, and leaves
			// the set_quest copies as they were.
			if(panelFg == true){
				UnitLayout.SetImageCtrlNo("ID_IMG_FIRST_REWARD_ICON"	, iconNo);
				// Count text is prefixed with x, e.g. num 5 shows "x5".
				UnitLayout.SetTextCtrlTextData("ID_TXT_FIRST_REWARD_COUNT"	, "x"+num);
				// getFg alone decides whether the obtained marker shows.
				if(getFg == true){
					SetRefViewDisp("ID_REF_FIRST_REWARD_GET"	, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				}
				else{
					SetRefViewDisp("ID_REF_FIRST_REWARD_GET"	, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				UnitLayout.SetRefViewDisp("ID_GRP_FIRST_REWARD2",nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
			else{
				// The story group starts hidden in VIEW_CTRL_LIST, so it appears only after this
				// call.
				UnitLayout.SetRefViewDisp("ID_GRP_FIRST_REWARD2",nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

				UnitLayout.SetImageCtrlNo("ID_IMG_FIRST_REWARD_ICON2"	, iconNo);
				UnitLayout.SetTextCtrlTextData("ID_TXT_FIRST_REWARD_COUNT2"	, "x"+num);
				if(getFg == true){
					SetRefViewDisp("ID_REF_FIRST_REWARD_GET2"	, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				}
				else{
					SetRefViewDisp("ID_REF_FIRST_REWARD_GET2"	, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				

			}
		}
	}



}
