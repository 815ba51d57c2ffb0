/*
 * Builds the quest main screen's mask layout on top of ComBaseUnitLayout2. A static table ties
 * node-name paths in the layout file to string IDs, control types, starting display states and,
 * for animated views, init callbacks. The constructor hands that table, the file and texture paths
 * and the button ID list to the base class. Public setters then change stamina, tab notice marks,
 * the plus button and the corps link by ID. Each setter does nothing while Enable is false, and
 * several of them update two views together.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComQuestMainMaskUnitLayout2 : ComBaseUnitLayout2
{
	/****************************************************************/
	/* 定数                                                         */
	/****************************************************************/
	private static string[] UV_LIST_STAMINA = new string[]{
		"parts_qst_stamina0",
		"parts_qst_stamina1",
		"parts_qst_stamina2",
		"parts_qst_stamina3",
		"parts_qst_stamina4",
		"parts_qst_stamina5"
	};

	/// <summary>
	/// These IDs are the keys that both VIEW_CTRL_LIST and the setters use, so a control is found
	/// by ID and not by its place in the table.
	/// </summary>
	public const string ID_IMG_STAMINA        = "img_stamina";
	public const string ID_TXT_STAMINA_TIME   = "txt_stamina_time";
	public const string ID_GRP_STAMINA_ITEM   = "ref_stamina_item";
	public const string ID_TXT_STAMINA_ITEM   = "txt_stamina_item";
	public const string ID_BTN_PLUS           = "btn_plus";
	public const string ID_BTN_TAB1           = "btn_tab1";
	public const string ID_BTN_TAB2           = "btn_tab2";
	public const string ID_BTN_TAB3           = "btn_tab3";
	public const string ID_SWF_PLUS_EFF       = "swf_plus_eff";
	public const string ID_SWF_TAB3_EXC       = "swf_tab3_exc";
	public const string ID_SWF_TAB2_EXC       = "swf_tab2_exc";
	public const string ID_SWF_TAB1_EXC       = "swf_tab1_exc";
	public const string ID_BTN_CORPS          = "btn_corps";
	public const string ID_SWF_CORPS          = "swf_corps";
	public const string ID_SWF_CORPS_RARE     = "swf_corps_rare";
	public const string ID_ATP_BACK           = "atp_back";
	public const string ID_ATP_FUNDS          = "atp_funds";
	public const string ID_ATP_MTRL           = "atp_mtrl";
	public const string ID_ATP_STONE          = "atp_stone";

	/// <summary>
	/// The layout file comes with two texture packs, each paired with its UV list, and
	/// SetDataReferenceItem passes the same path info on.
	/// </summary>
	private static readonly UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/quest/qst_mask_layout", new TexUVPath[]{
			new TexUVPath(
				"Layout/tex/quest1_pack",
				"Layout/tex/quest1_pack_uvlist"
			),
			new TexUVPath(
				"Layout/tex/quest2_pack",
				"Layout/tex/quest2_pack_uvlist"
			)
		}
	);

	/****************************************************************/
	/* 変数                                                         */
	/****************************************************************/
	private static string[] BTN_ID_LIST = new string[]{
		ID_BTN_PLUS,
		ID_BTN_TAB1,
		ID_BTN_TAB2,
		ID_BTN_TAB3,
		ID_BTN_CORPS
	};

	/// <summary>
	/// Each entry gives the node path inside the layout, the ID, the starting display state, then
	/// data for its type: for example the stamina image starts at UV index 0 of UV_LIST_STAMINA,
	/// and the timer text starts as "00:00". Tab notice marks and the corps button and effects
	/// start INVISIBLE, and the setters below show them.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]{
		new UnitLayout2ImageViewData(
			new string[]{
				"stamina",
				"parts_qst_stamina"
			},
			ID_IMG_STAMINA,
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_STAMINA,
			0
		),
		new UnitLayout2TextViewData(
			new string[]{
				"stamina",
				"time_to_heal_txt"
			},
			ID_TXT_STAMINA_TIME,
			UnitLayout2.eDISP.VISIBLE,
			"00:00",
			false
		),
		new UnitLayout2RefViewData(
			new string[]{
				"stamina_more"
			},
			ID_GRP_STAMINA_ITEM,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[]{
				"stamina_more",
				"tx_stamina_more"
			},
			ID_TXT_STAMINA_ITEM,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			false
		),
		new UnitLayout2ButtonViewData(
			new string[]{
				"btn_stamina_plus",
				"btn_plus"
			},
			ID_BTN_PLUS,
			UnitLayout2.eDISP.GLAYOUT,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"parts_quest_stamina",
				"quest_pbtn_eff"
			},
			ID_SWF_PLUS_EFF,
			UnitLayout2.eDISP.VISIBLE,
			InitPlusEffSwf
		),
		new UnitLayout2ButtonViewData(
			new string[]{
				"tab1",
				"btn_qst_tab1"
			},
			ID_BTN_TAB1,
			UnitLayout2.eDISP.GLAYOUT,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			false
		),
		new UnitLayout2ButtonViewData(
			new string[]{
				"tab2",
				"btn_qst_tab2"
			},
			ID_BTN_TAB2,
			UnitLayout2.eDISP.GLAYOUT,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			false
		),
		new UnitLayout2ButtonViewData(
			new string[]{
				"tab3",
				"btn_qst_tab3"
			},
			ID_BTN_TAB3,
			UnitLayout2.eDISP.GLAYOUT,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			false
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"common_mark_notice_l_3"
			},
			ID_SWF_TAB3_EXC,
			UnitLayout2.eDISP.INVISIBLE,
			InitExcSwf
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"common_mark_notice_l_2"
			},
			ID_SWF_TAB2_EXC,
			UnitLayout2.eDISP.INVISIBLE,
			InitExcSwf
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"common_mark_notice_l_1"
			},
			ID_SWF_TAB1_EXC,
			UnitLayout2.eDISP.INVISIBLE,
			InitExcSwf
		),
		new UnitLayout2ButtonViewData(
			new string[]{
				"btn_corps",
				"btn_corps_link"
			},
			ID_BTN_CORPS,
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"quest_to_corps"
			},
			ID_SWF_CORPS,
			UnitLayout2.eDISP.INVISIBLE,
			InitCorpsLinkSwf
		),
		new UnitLayout2SwfViewData(
			new string[]{
				"quest_rare_ef"
			},
			ID_SWF_CORPS_RARE,
			UnitLayout2.eDISP.INVISIBLE,
			InitCorpsRareLinkSwf
		),
		new UnitLayout2RefViewData(
			new string[]{
				"common_hd_bt_back"
			},
			ID_ATP_BACK,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{
				"common_hd_res_ryu"
			},
			ID_ATP_STONE,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{
				"common_hd_res_gold"
			},
			ID_ATP_FUNDS,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{
				"common_hd_res_mtrl"
			},
			ID_ATP_MTRL,
			UnitLayout2.eDISP.VISIBLE
		)
	};

	/****************************************************************/
	/* 小さい処理                                                   */
	/****************************************************************/
	private static void InitExcSwf(SwfView2 view)
	{
		// Builds the notice-mark animation from the shared common mark data, starting at entry 5
		// with argument 11.
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime(
			5,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			11
		);
		anime.UseAnimeMatrix = true;

		// Every slot from 218 to 223 is first set to -1, and then slot 218 alone is set to 224.
		// The single call must come after the loop, or the loop would overwrite it.
		int startIndex = 218;
		int lastIndex = 223;
		for(int i = startIndex; i <= lastIndex; i++){
			anime.ReplaceImage(i, -1);
		}
		anime.ReplaceImage(startIndex, 224);
		view.Sprite = anime;
	}

	private static void InitPlusEffSwf(SwfView2 view)
	{
		// This and the two corps init methods below build the animation the same way from the
		// quest data with argument 420. They differ only in the first argument: 1 here, 3 for the
		// corps link and 2 for the rare effect.
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime(
			1,
			nsQUEST.quest_anm_data.AnmList,
			420
		);
		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}

	private static void InitCorpsLinkSwf(SwfView2 view)
	{
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime(
			3,
			nsQUEST.quest_anm_data.AnmList,
			420
		);
		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}

	private static void InitCorpsRareLinkSwf(SwfView2 view)
	{
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime(
			2,
			nsQUEST.quest_anm_data.AnmList,
			420
		);
		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}

	/****************************************************************/
	/* 基本設定系                                                   */
	/****************************************************************/
	public ComQuestMainMaskUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen):base(assetLoadFg, screen)
	{
		// The base constructor runs first, so the file path, view list and button list are only
		// assigned after it returns.
		SetViewInfo();
	}

	private void SetViewInfo()
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		ButtonIdList = BTN_ID_LIST;
	}

	/// <summary>
	/// Static, so reference item data can be set up for this layout's files without creating an
	/// instance.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/****************************************************************/
	/* 表示変更系                                                   */
	/****************************************************************/
	public void SetTabNewMarkDisp(int tabNo, UnitLayout2.eDISP disp)
	{
		// Tab numbers are zero-based: 0, 1 and 2 select the tab1, tab2 and tab3 marks, and any
		// other value is ignored.
		if(Enable)
		{
			if(tabNo == 0)
			{
				SetRefViewDisp(ID_SWF_TAB1_EXC, disp);
			}
			else if(tabNo == 1)
			{
				SetRefViewDisp(ID_SWF_TAB2_EXC, disp);
			}
			else if(tabNo == 2)
			{
				SetRefViewDisp(ID_SWF_TAB3_EXC, disp);
			}
		}
	}

	public void SetStaminaNum(int num)
	{
		if(Enable)
		{
			// num is used as the image control number with no range check. The image was
			// registered with the six-entry stamina UV list, indices 0 to 5.
			UnitLayout.SetImageCtrlNo(
				ID_IMG_STAMINA, num
			);
		}
	}

	public void SetStaminaTime(string time)
	{
		if(Enable)
		{
			UnitLayout.SetTextCtrlTextData(
				ID_TXT_STAMINA_TIME,
				time
			);
		}
	}

	public void SetStaminaItemNum(int num)
	{
		if(Enable)
		{
			// When num is zero, the whole item group is hidden and the old text is left as it was.
			// Any other value, negative ones too, is shown: -1 shows "-1".
			if(num != 0)
			{
				// The text is set before the group is made visible, so the group is shown already
				// holding the new count.
				UnitLayout.SetTextCtrlTextData(
					ID_TXT_STAMINA_ITEM,
					num.ToString()
				);

				SetRefViewDisp(
					ID_GRP_STAMINA_ITEM,
					UnitLayout2.eDISP.VISIBLE
				);
			}
			else
			{
				SetRefViewDisp(
					ID_GRP_STAMINA_ITEM,
					UnitLayout2.eDISP.INVISIBLE
				);
			}
		}
	}

	public void SetStaminaPlusDisp(UnitLayout2.eDISP disp)
	{
		if(Enable)
		{
			SetButtonDisp(
				ID_BTN_PLUS,
				disp
			);

			// A GLAYOUT state is passed to the button only, and the effect is hidden. VISIBLE and
			// INVISIBLE reach both the button and the effect.
			if(disp == UnitLayout2.eDISP.GLAYOUT)
			{
				SetRefViewDisp(
					ID_SWF_PLUS_EFF,
					UnitLayout2.eDISP.INVISIBLE
				);
			}
			else
			{
				SetRefViewDisp(
					ID_SWF_PLUS_EFF,
					disp
				);
			}
		}
	}

	public void SetCorpsLinkDisp(bool rareFg, UnitLayout2.eDISP disp)
	{
		if(Enable)
		{
			// Unlike the plus button, the button and its effect get the same state here, GLAYOUT
			// included.
			SetButtonDisp(
				ID_BTN_CORPS,
				disp
			);

			SetRefViewDisp(
				ID_SWF_CORPS,
				disp
			);

			// The rare effect is only touched when rareFg is true. Hiding with rareFg false leaves
			// a rare effect that was shown earlier as it was, so pass true to hide it as well.
			if(rareFg)
			{
				SetRefViewDisp(
					ID_SWF_CORPS_RARE,
					disp
				);
			}
		}
	}
}
