/*
 * Builds a layout unit that loads one layout and texture pack and maps named layout nodes to
 * ID-keyed controls through the static VIEW_CTRL_LIST table. Public setters then push stamina,
 * combo, rare gauge, event banner and button states into those controls. The constructor gives the
 * shared path info and control table to the base class. Every setter is a no-op while Enable is
 * false. Three static callbacks named in the table attach sprite animations to the swf controls
 * when they are set up.
 */
using UnityEngine;
using nsComDisp2DScreen;
using nsCORPS2;


public class ComCorpsMainMaskUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Both arguments go straight to the base constructor. The static path info and control table
	/// are then assigned, so every instance shares the same read-only arrays.
	/// </summary>
	public ComCorpsMainMaskUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen)
	{
		UnitFilePath      = UNIT_FILE_INFO;
		UnitViewDataList  = VIEW_CTRL_LIST;
	}


	//--------------------------------------------------------------------------
	// 固定部分のデータ
	//--------------------------------------------------------------------------
	//表示パーツ
	private static readonly string[] UV_LIST_STAMINA =
	{
		"parts_cps_stamina0",
		"parts_cps_stamina1",
		"parts_cps_stamina2",
		"parts_cps_stamina3",
		"parts_cps_stamina4",
		"parts_cps_stamina5"
	};

	//コンボバックパーツ
	private static readonly string[] UV_LIST_COMBO =
	{
		"parts_corps_combo_back_1",
		"parts_corps_combo_back_2"
	};

	/// <summary>
	/// レイアウトとデータを結合した情報
	/// </summary>
	private static readonly UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/corps2/corps2_cover_layout",
		new TexUVPath[]{
			new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
		}
	);

	//名前の対応テーブル

	public const string ID_GRP_EVENT_NUM         = "grp_event_num";
	/// <summary>
	/// Public IDs can be used by callers to reach controls directly through the base layout. The
	/// setters below use the same constants, so a control's table entry and its setter always share
	/// one key.
	/// </summary>
	public const string ID_BTN_EVENT_NUM_R       = "btn_event_num_right";
	public const string ID_BTN_EVENT_NUM_L       = "btn_event_num_left";
	public const string ID_TXT_EVENT_NUM         = "txt_event_num";
	public const string ID_BTN_RELOAD            = "btn_reload";
	public const string ID_ATP_HOME              = "atp_home";
	public const string ID_ATP_RYURIN            = "atp_ryurin";
	public const string ID_ATP_GOLD              = "atp_gold";
	public const string ID_ATP_MATERIAL          = "atp_material";
	public const string ID_GRP_STAMINA           = "grp_stamina";
	public const string ID_TXT_STAMINA_TIME      = "txt_stamina_time";
	public const string ID_IMG_STAMINA_MARK      = "img_stamina_mark";
	public const string ID_BTN_STAMINA_PLUS      = "btn_stamina_plus";
	public const string ID_GRP_STAMINA_STOCK     = "grp_stamina_stock";
	public const string ID_TXT_STAMINA_STOCK     = "txt_stamina_stock";
	public const string ID_SWF_STAMINA_PLUS_EFF  = "swf_stamina_plus_eff";
	public const string ID_BTN_QUEST_LINK        = "btn_quest_link";
	public const string ID_SWF_QUEST_LINK        = "swf_quest_link";
	public const string ID_REF_OFF_GUIDE         = "ref_off_guide";

	/// <summary>
	/// Unlike its banner neighbours this ID is public, so callers can recognise or address the
	/// ranking button while the banner texts stay internal.
	/// </summary>
	public const string ID_BTN_EVENT_BANNER_RANKING     = "btn_event_banner_ranking";
	private const string ID_GRP_EVENT_BANNER      = "grp_event_banner";
	private const string ID_IMG_EVENT_BANNER      = "img_event_banner";
	private const string ID_TXT_EVENT_HD          = "txt_event_hd";
	private const string ID_TXT_EVENT_DATE        = "txt_event_date";
	private const string ID_TXT_ARRIVAL_HD        = "txt_arrival_hd";
	private const string ID_TXT_ARRIVAL_DATE      = "txt_arrival_date";

	/// <summary>
	/// The values of the combo and gauge IDs are copies of the constant names. Since the table and
	/// the setters both reference the constants, changing a value here changes both sides together.
	/// </summary>
	private const string ID_GRP_COMBO             = "ID_GRP_COMBO";
	private const string ID_IMG_COMBO_BG          = "ID_IMG_COMBO_BG";
	private const string ID_TXT_COMBO_LIMIT       = "ID_TXT_COMBO_LIMIT";
	private const string ID_TXT_COMBO_INFO        = "ID_TXT_COMBO_INFO";
	private const string ID_TXT_COMBO_2           = "ID_TXT_COMBO_2";
	private const string ID_TXT_COMBO_1           = "ID_TXT_COMBO_1";
	private const string ID_GRP_GAUGE             = "ID_GRP_GAUGE";
	private const string ID_TXT_GAUGE_COUNT       = "ID_TXT_GAUGE_COUNT";
	private const string ID_SWF_GAUGE_BAR         = "ID_SWF_GAUGE_BAR";

	/// <summary>
	/// 遷移表示データ
	/// </summary>
	private static readonly UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		//イベント倒し撃破数
		new UnitLayout2RefViewData(
			new[]{
				"parts_corps_event_num"
			},
			ID_GRP_EVENT_NUM,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ButtonViewData(
			new[]{
				"parts_corps_event_num",
				"btn_corps_event_r",
				"btn"
			},
			ID_BTN_EVENT_NUM_R,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),
		new UnitLayout2ButtonViewData(
			new[]{
				"parts_corps_event_num",
				"btn_corps_event_l",
				"btn"
			},
			ID_BTN_EVENT_NUM_L,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),
		new UnitLayout2TextViewData(
			new[]{
				"parts_corps_event_num",
				"tx_corps_event_num"
			},
			ID_TXT_EVENT_NUM,
			UnitLayout2.eDISP.VISIBLE,
			"num"
			),

		//撃破数更新ボタン
		new UnitLayout2ButtonViewData(
			new[]{
				"btn_corps_reload",
				"btn"
			},
			ID_BTN_RELOAD,
			UnitLayout2.eDISP.GLAYOUT,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),

		// イベント開催情報.
		new UnitLayout2RefViewData(
			new[]{
				"corps_banner"
			},
			ID_GRP_EVENT_BANNER,
			UnitLayout2.eDISP.VISIBLE
		),
		// イベントバナー画像.
		new UnitLayout2ImageViewData(
			new[]{
				"corps_banner",
				"parts_corps_event_banner",
				"dummy_cps_banner"
			},
			ID_IMG_EVENT_BANNER,
			UnitLayout2.eDISP.VISIBLE,
			new[] { // 無効な場合の差し替え用
				"dummy_cps_banner"
			},
			0
		),
		// イベント開催情報ボタン.
		new UnitLayout2ButtonViewData(
			new[]{
				"corps_banner",
				"parts_corps_event_banner",
				"btn_corps_ranking",
				"btn"
			},
			ID_BTN_EVENT_BANNER_RANKING,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),
		// ボスの出現日時.
		new UnitLayout2TextViewData(
			new[]{
				"corps_banner",
				"tx_corps_raid_total_date",
			},
			ID_TXT_ARRIVAL_DATE,
			UnitLayout2.eDISP.VISIBLE,
			"",
			false
		),
		new UnitLayout2TextViewData(
			new[]{
				"corps_banner",
				"tx_corps_raid_total_hd",
			},
			ID_TXT_ARRIVAL_HD,
			UnitLayout2.eDISP.VISIBLE,
			"",
			false
		),
		// イベントの開催日時.
		new UnitLayout2TextViewData(
			new[]{
				"corps_banner",
				"tx_corps_raid_date",
			},
			ID_TXT_EVENT_DATE,
			UnitLayout2.eDISP.VISIBLE,
			"",
			false
		),
		// イベントの開催日時.
		new UnitLayout2TextViewData(
			new[]{
				"corps_banner",
				"tx_corps_raid_hd",
			},
			ID_TXT_EVENT_HD,
			UnitLayout2.eDISP.VISIBLE,
			"",
			false
		),

		//共通ヘッダー
		new UnitLayout2RefViewData(
			new[]{
				"common_hd_bt_home"
			},
			ID_ATP_HOME,
			UnitLayout2.eDISP.VISIBLE
		),

		new UnitLayout2RefViewData(
			new[]{
				"common_hd_res_ryu"
			},
			ID_ATP_RYURIN,
			UnitLayout2.eDISP.VISIBLE
		),

		new UnitLayout2RefViewData(
			new[]{
				"common_hd_res_gold"
			},
			ID_ATP_GOLD,
			UnitLayout2.eDISP.VISIBLE
		),

		new UnitLayout2RefViewData(
			new[]{
				"common_hd_res_mtrl"
			},
			ID_ATP_MATERIAL,
			UnitLayout2.eDISP.VISIBLE
		),

		// スタミナ.
		new UnitLayout2RefViewData(
			new[]{
				"parts_corps_stamina"
			},
			ID_GRP_STAMINA,
			UnitLayout2.eDISP.VISIBLE
		),

		new UnitLayout2TextViewData(
			new[]{
				"parts_corps_stamina",
				"tx_stamina_time"
			},
			ID_TXT_STAMINA_TIME,
			UnitLayout2.eDISP.VISIBLE,
			"time"
		),

		new UnitLayout2ImageViewData(
			new[]{
				"parts_corps_stamina",
				"parts_corps_stamina",
			},
			ID_IMG_STAMINA_MARK,
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_STAMINA,
			0
		),

		new UnitLayout2ButtonViewData(
			new[]{
				"parts_corps_stamina",
				"btn_corps_plus",
				"btn"
			},
			ID_BTN_STAMINA_PLUS,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),

		new UnitLayout2SwfViewData(
			new[]{
				"parts_corps_stamina",
				"corps2_pbtn_eff"
			},
			ID_SWF_STAMINA_PLUS_EFF,
			UnitLayout2.eDISP.VISIBLE,
			InitPlusEffSwf
		),

		new UnitLayout2RefViewData(
			new[]{
				"parts_corps_stamina",
				"parts_cps_stamina_huki"},
			ID_GRP_STAMINA_STOCK,
			UnitLayout2.eDISP.VISIBLE
		),

		new UnitLayout2TextViewData(
			new[]{
				"parts_corps_stamina",
				"parts_cps_stamina_huki",
				"tx_stamina_more"
			},
			ID_TXT_STAMINA_STOCK,
			UnitLayout2.eDISP.VISIBLE,
			"stock"
		),

		//コンボ
		new UnitLayout2RefViewData(
			new[]{
				"set_corps_combo_total"
			},
			ID_GRP_COMBO,
			UnitLayout2.eDISP.INVISIBLE
		),

		new UnitLayout2ImageViewData(
			new[]{
				"set_corps_combo_total",
				"parts_corps_combo_back",
			},
			ID_IMG_COMBO_BG,
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_COMBO,
			0
		),

		new UnitLayout2TextViewData(
			new[]{
				"set_corps_combo_total",
				"tx_corps_combo_limit"
			},
			ID_TXT_COMBO_LIMIT,
			UnitLayout2.eDISP.VISIBLE,
			"time"
		),

		new UnitLayout2TextViewData(
			new[]{
				"set_corps_combo_total",
				"tx_corps_combo_info"
			},
			ID_TXT_COMBO_INFO,
			UnitLayout2.eDISP.VISIBLE,
			"info"
		),

		new UnitLayout2TextViewData(
			new[]{
				"set_corps_combo_total",
				"tx_corps_combo_2"
			},
			ID_TXT_COMBO_2,
			UnitLayout2.eDISP.VISIBLE,
			"2"
		),

		new UnitLayout2TextViewData(
			new[]{
				"set_corps_combo_total",
				"tx_corps_combo_1"
			},
			ID_TXT_COMBO_1,
			UnitLayout2.eDISP.VISIBLE,
			"num"
		),

		new UnitLayout2ButtonViewData(
			new[]{
				"btn_corps_to_quest",
				"btn"
			},
			ID_BTN_QUEST_LINK,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL
		),

		new UnitLayout2SwfViewData(
			new[]{
				"corps2_to_quest"
			},
			ID_SWF_QUEST_LINK,
			UnitLayout2.eDISP.VISIBLE,
			InitQuestLinkSwf
		),

		new UnitLayout2RefViewData(
			new[]{
				"parts_corps_guide"
			},
			ID_REF_OFF_GUIDE,
			UnitLayout2.eDISP.INVISIBLE
		),

		// ゲージ演出.
		new UnitLayout2RefViewData(
			new[]{
				"set_corps_gauge_rare"
			},
			ID_GRP_GAUGE,
			UnitLayout2.eDISP.INVISIBLE
		),
		// 数値テキスト.
		new UnitLayout2TextViewData(
			new[]{
				"set_corps_gauge_rare",
				"tx_corps_gauge_rare_count",
			},
			ID_TXT_GAUGE_COUNT,
			UnitLayout2.eDISP.VISIBLE,
			"num"
		),
		// バー.
		new UnitLayout2SwfViewData(
			new[]{
				"set_corps_gauge_rare",
				"corps2_gauge_rare"
			},
			ID_SWF_GAUGE_BAR,
			UnitLayout2.eDISP.VISIBLE,
			InitDiscoverGaugeSwf
		),
	};

	/// <summary>
	/// Table callback for the quest-link swf. It picks entry 7 of the shared animation list with
	/// the same third argument, 13, that the other two callbacks use, and turns on the animation
	/// matrix before attaching the sprite.
	/// </summary>
	static void InitQuestLinkSwf(SwfView2 view)
	{
		var anm = new SpriteAnime();
		anm.SetAnime(7, corps2_anm_data.AnmList, 13);
		anm.UseAnimeMatrix = true;
		view.Sprite = anm;
	}

	/// <summary>
	/// Same as InitQuestLinkSwf but uses animation entry 5, for the effect drawn over the stamina
	/// plus button.
	/// </summary>
	static void InitPlusEffSwf(SwfView2 view)
	{
		var anm = new SpriteAnime();
		anm.SetAnime(5, corps2_anm_data.AnmList, 13);
		anm.UseAnimeMatrix = true;
		view.Sprite = anm;
	}

	/// <summary>
	/// Uses animation entry 4 for the rare gauge bar.
	/// </summary>
	static void InitDiscoverGaugeSwf(SwfView2 view)
	{
		var anm = new SpriteAnime();
		anm.SetAnime(4, corps2_anm_data.AnmList, 13);
		anm.UseAnimeMatrix = true;
		// The animation is stopped before it is attached, so the bar does not play by itself.
		// SetRareRaidGauge later drives it to a chosen point through PlayPerFrameFromLabel.
		anm.Stop();
		view.Sprite = anm;
	}

	/// <summary>
	/// 画面データ取得
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// UNIT_FILE_INFO is passed with the data so the reference item points at the same layout
		// and texture pack that the constructor loads.
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/// <summary>
	/// スタミナ表示
	/// </summary>
	public void SetStaminaDisp(int num, int stock, string time)
	{
		if (Enable == true)
		{
			// num selects an entry of UV_LIST_STAMINA, which holds six parts indexed 0 through 5.
			// The value is not range-checked in this method.
			UnitLayout.SetImageCtrlNo(ID_IMG_STAMINA_MARK, num);
			UnitLayout.SetTextCtrlTextData(ID_TXT_STAMINA_STOCK, stock.ToString());
			UnitLayout.SetTextCtrlTextData(ID_TXT_STAMINA_TIME, time);
			// Both texts are always written, but a stock of zero hides the stock bubble. For
			// example, stock 2 shows the bubble with "2", and stock 0 leaves "0" in the hidden
			// bubble.
			if (stock == 0)
			{
				SetRefViewDisp(ID_GRP_STAMINA_STOCK, UnitLayout2.eDISP.INVISIBLE);
			}
			else
			{
				SetRefViewDisp(ID_GRP_STAMINA_STOCK, UnitLayout2.eDISP.VISIBLE);
			}
		}
	}

	/// <summary>
	/// クエストに出向けるかの表示
	/// </summary>
	public void SetNotQuestDisp(bool enable)
	{
		if (Enable == true)
		{
			if (enable == true)
			{
				// The guide overlay starts INVISIBLE in the table, so it appears only after this
				// is called with true.
				SetRefViewDisp(ID_REF_OFF_GUIDE, UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				SetRefViewDisp(ID_REF_OFF_GUIDE, UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// クエストへのリンク用ボタン表示非表示
	/// </summary>
	public void SetQuestLinkDisp(UnitLayout2.eDISP disp)
	{
		if (Enable == true)
		{
			// The button and its swf effect receive the same disp value. The button goes through
			// SetButtonEventDisp, while the swf uses the base SetRefViewDisp.
			UnitLayout.SetButtonEventDisp(ID_BTN_QUEST_LINK, disp);
			SetRefViewDisp(ID_SWF_QUEST_LINK, disp);
		}
	}

	/// <summary>
	/// コンボの表示
	/// </summary>
	public void SetComboDisp(bool enable)
	{
		if (Enable == true)
		{
			if (enable == true)
			{
				// The combo group is INVISIBLE by default in the table, so combo texts set by
				// SetComboData stay hidden until this is called with true.
				SetRefViewDisp(ID_GRP_COMBO, UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				SetRefViewDisp(ID_GRP_COMBO, UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// コンボデータの設定
	/// </summary>
	public void SetComboData(int num, int rate, string time)
	{
		if (Enable == true)
		{
			string word1;
			string word2;
			string word3;
			string time_str;

			// A positive num uses messages 824, 825, 828 and 830, with num, rate and time
			// substituted, and background 1, the second UV_LIST_COMBO part. Zero or negative uses
			// 826, 827 and 829, an empty limit and background 0. For example, num=5, rate=20,
			// time="10:00" takes the first branch.
			if (num > 0)
			{
				word1 = ComMessage.GetText(ComMessage.eMesData.COMMON, 824, new[] { num.ToString() });
				word2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 825);
				word3 = ComMessage.GetText(ComMessage.eMesData.COMMON, 828, new[] { rate.ToString() });
				time_str = ComMessage.GetText(ComMessage.eMesData.COMMON, 830, new[] { time });
				UnitLayout.SetImageCtrlNo(ID_IMG_COMBO_BG, 1);
			}
			else
			{
				word1 = ComMessage.GetText(ComMessage.eMesData.COMMON, 826, new[] { num.ToString() });
				word2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 827);
				word3 = ComMessage.GetText(ComMessage.eMesData.COMMON, 829);
				// The limit text is blanked rather than left alone, so a time from an earlier
				// positive combo does not remain on screen.
				time_str = "";
				UnitLayout.SetImageCtrlNo(ID_IMG_COMBO_BG, 0);
			}
			// All four texts are written after either branch, so every call fully replaces the
			// combo display.
			UnitLayout.SetTextCtrlTextData(ID_TXT_COMBO_1, word1);
			UnitLayout.SetTextCtrlTextData(ID_TXT_COMBO_2, word2);
			UnitLayout.SetTextCtrlTextData(ID_TXT_COMBO_INFO, word3);
			UnitLayout.SetTextCtrlTextData(ID_TXT_COMBO_LIMIT, time_str);
		}
	}

	//他の画面から戻ってきたときのリロードの有効無効
	public void SetReloadButtonDisp(UnitLayout2.eDISP disp)
	{
		if (Enable == true)
		{
			// Only the button's event state changes. The table starts this button as GLAYOUT.
			UnitLayout.SetButtonEventDisp(ID_BTN_RELOAD, disp);
		}
	}

	/// <summary>
	/// スタミナプラスのボタンを設定する
	/// </summary>
	/// <param name="disp"></param>
	public void SetStaminaPlusDisp(UnitLayout2.eDISP disp)
	{
		if (Enable == true)
		{
			// This button goes through the base SetButtonDisp, while the quest and reload buttons
			// call UnitLayout.SetButtonEventDisp.
			SetButtonDisp(ID_BTN_STAMINA_PLUS, disp);
			// The swf effect has no greyed form, so GLAYOUT hides it. Any other disp value is
			// passed to the effect as given.
			if (disp == UnitLayout2.eDISP.GLAYOUT)
			{
				SetRefViewDisp(ID_SWF_STAMINA_PLUS_EFF, UnitLayout2.eDISP.INVISIBLE);
			}
			else
			{
				SetRefViewDisp(ID_SWF_STAMINA_PLUS_EFF, disp);
			}
		}
	}

	/// <summary>
	/// レアレイドゲージを設定する
	/// </summary>
	public void SetRareRaidGauge(int count, int max)
	{
		if (Enable == true)
		{
			//ゲージ.
			var gage_swf = UnitLayout.GetRefView(ID_SWF_GAUGE_BAR, true) as SwfView2;
		
			if (gage_swf != null)
			{
				//最大値が存在しない場合、非表示.
				if (max == 0)
				{
					// A max of zero hides the gauge group before any division happens, leaving the
					// text and bar untouched.
					SetRefViewDisp(ID_GRP_GAUGE, UnitLayout2.eDISP.INVISIBLE);
				}
				else if (gage_swf.Sprite != null)
				{
					//最大値が存在した場合表示.
					{
						// The frame starts at 1.0, so a count equal to max uses exactly the end
						// value without dividing.
						float frame = 1.0f;
						//カウントが最大値に満たない.
						if (count != max)
						{
							// count is cast to float first to avoid integer division. For example,
							// count 3 and max 4 give 0.75, where integer division would give 0.
							frame = (float)(count) / max;
						}
						// Hands the ratio to the gauge animation that InitDiscoverGaugeSwf created
						// in a stopped state.
						gage_swf.Sprite.PlayPerFrameFromLabel(0,1,frame);
					}
					//テキスト.
					UnitLayout.SetTextCtrlTextData(ID_TXT_GAUGE_COUNT,string.Empty + count + "/" + max);
					// The group is shown only after the bar and the "count/max" text (for example
					// "3/4") are set. If the sprite is null and max is non-zero, nothing changes
					// at all.
					SetRefViewDisp(ID_GRP_GAUGE, UnitLayout2.eDISP.VISIBLE);
				}

			}
		}
	}

	/// <summary>
	/// イベント開催情報の表示.
	/// </summary>
	/// <param name="enable">イベントバナー有効フラグが有効になっているときtrue.</param>
	public void SetEventBannerDisp(bool enable)
	{
		if (Enable == true)
		{
			if (enable == true)
			{
				// The banner group starts VISIBLE in the table, so hiding it needs an explicit
				// call with false.
				SetRefViewDisp(ID_GRP_EVENT_BANNER, UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				SetRefViewDisp(ID_GRP_EVENT_BANNER, UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// イベント開催情報の設定.
	/// </summary>
	/// <param name="eventTitle">イベントタイトルのキー.</param>
	/// <param name="eventDate">開催日時.</param>
	/// <param name="arrivalTitle">ボスが出現する時間のタイトル.</param>
	/// <param name="arrivalDate">ボスが出現する時間.</param>
	public void SetEventBannerData(string eventTitle, string eventDate, string arrivalTitle, string arrivalDate)
	{
		if (this.Enable == true)
		{
			// The four strings are written exactly as passed, with no message lookup. These text
			// controls were created in the table with an empty default and a false flag.
			UnitLayout.SetTextCtrlTextData(ID_TXT_EVENT_HD, eventTitle);
			UnitLayout.SetTextCtrlTextData(ID_TXT_EVENT_DATE, eventDate);
			UnitLayout.SetTextCtrlTextData(ID_TXT_ARRIVAL_HD, arrivalTitle);
			UnitLayout.SetTextCtrlTextData(ID_TXT_ARRIVAL_DATE, arrivalDate);
		}
	}
}
