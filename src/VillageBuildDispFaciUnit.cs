/*
 * Builds and runs one row of the village facility build list as two screen units: a background
 * unit with name, level, time, cost, description, new mark and two buttons, and an icon unit under
 * the same ID plus ICON holding the facility picture and size images. InitStart must run first, as
 * it stores the screen and creates both units; SetData then fills them from one
 * VillageBuildDispFaciData, while SetDisp and SetTouchCheck act on both. ContMain updates and
 * draws each frame, and SetFinish or ContChangeScene tear down. Taps go to the parent list: info
 * opens its info view, select reports the row's data index.
 */
using UnityEngine;
/// <summary>
/// 村画面施設リスト要素.
/// </summary>
public class VillageBuildDispFaciUnit
{
	const string PATH_TEX = "Layout/tex/";	// テクスチャパス変更対応

	/// <summary>
	/// Only keeps the parent list; the screen, unit ID and texture lookup arrive later through
	/// InitStart.
	/// </summary>
	public VillageBuildDispFaciUnit(VillageBuildDispFaciList parent)
	{
		m_Parent = parent;
	}

	/// <summary>
	/// シーン間処理.
	/// </summary>
	public void ContChangeScene()
	{
		// Frees the new-mark animation, then releases the screen and drops the reference, so any
		// later call that reaches m_Screen, such as SetDisp or ContMain, throws a
		// NullReferenceException until InitStart is run again.
		if (m_SpriteAnime != null)
		{
			m_SpriteAnime.Delete();
			m_SpriteAnime = null;
		}

		m_Screen.Release();
		m_Screen = null;
	}

	/// <summary>
	/// Must run before any other method that touches the screen. An animation left from an earlier
	/// call is deleted before a fresh one is made, then InitFlashData builds both units on the
	/// given layer.
	/// </summary>
	public void InitStart(
		nsComDisp2DScreen.Disp2DScreen2 screen, 
		string unit_id,
		Render2DManager.eLayer layer,
		TexUVList tex_mgr
	){
		m_Screen = screen;
		m_UnitId = unit_id;
		m_TexUVManager = tex_mgr;

		if (m_SpriteAnime != null)
		{
			m_SpriteAnime.Delete();
			m_SpriteAnime = null;
		}
		m_SpriteAnime = new SpriteAnime();

		InitFlashData(layer);
	}

	/// <summary>
	/// リソース初期化処理.
	/// </summary>
	private void InitFlashData(Render2DManager.eLayer layer)
	{
		//----------------------------------------------------------------
		// 施設一覧アイテム(一番背景)設定
		//----------------------------------------------------------------
		// リソース設定
		nsComDisp2DScreen.UnitLayoutResource layout_resource_const
			= new nsComDisp2DScreen.UnitLayoutResource(null);
		// Background row resources: the layout template plus two texture packs, each listed with
		// its UV list at the same position in the two arrays.
		layout_resource_const.m_viewtemplateitem
			=DataReferenceResource.GetViewTemplateItem(
				"sel_list_sub_const_layout",
				true, true);
		layout_resource_const.m_texture_list 
			= new TextureChain[]{
				DataReferenceResource.GetTexture("sel_list_pack", true, true, true),
				DataReferenceResource.GetTexture("common_unit_pack", true, true, true)};
		layout_resource_const.m_uvlistfile_list 
			= new UvListFile[]{
				DataReferenceResource.GetUvListFile("sel_list_pack_uvlist", true, true),
				DataReferenceResource.GetUvListFile("common_unit_pack_uvlist", true, true)};

		// アイテムステッカー設定
		nsComDisp2DScreen.UnitLayoutResource layout_resource_const_icon 
			= new nsComDisp2DScreen.UnitLayoutResource(null);
		// The icon unit uses its own template and three texture packs, again paired position by
		// position with their UV lists.
		layout_resource_const_icon.m_viewtemplateitem
			= DataReferenceResource.GetViewTemplateItem(
				"sel_list_slot_const_layout", true, true);
		layout_resource_const_icon.m_texture_list
			= new TextureChain[]{
				DataReferenceResource.GetTexture("sel_list_pack", true, true, true),
				DataReferenceResource.GetTexture("sel_unit_slot_pack", true, true, true),
				DataReferenceResource.GetTexture("common_const_ico_pack", true, true, true)};
		layout_resource_const_icon.m_uvlistfile_list
			= new UvListFile[]{
				DataReferenceResource.GetUvListFile("sel_list_pack_uvlist", true, true),
				DataReferenceResource.GetUvListFile("sel_unit_slot_pack_uvlist", true, true),
				DataReferenceResource.GetUvListFile("common_const_ico_pack_uvlist", true, true)};



		//----------------------------------------------------------------
		// 施設一覧アイテム(一番背景)設定
		// 施設部分をダミーにしておく。
		//----------------------------------------------------------------
		uint ANIME_ID = 5;
		nsComDisp2DScreen.UnitLayout2 layout;

		// 一番背景とステッカー情報を設定
		string category
			= "sel_list_sub_const";
		// Reused below to name first the time view and then the cost view, both nested inside the
		// background category.
		string set_category = string.Empty;
		ViewBase2.eTouchState touch_default = ViewBase2.eTouchState.TOUCH_UP;
		nsComDisp2DScreen.UnitLayout2.eDISP vis_default
			= nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;


		// 一番背景の表示/非表示設定
		layout = m_Screen.CreateUnit(
			m_UnitId,
			layout_resource_const, ANIME_ID, layer);
		// The root is shown and touch checking enabled at creation; SetDisp and SetTouchCheck
		// change these later for both units together.
		layout.SetRootDisp(true);
		layout.SetTouchCheck(true);


		// ボタン登録
		layout.AddButtonEvent(
			"BTN_INFO",	// ボタン名
			0,	// ボタンNo
			new string[]{category, "btn_sel_list_info", "btn"},	// 設定箇所
			touch_default,										// 初期タッチ状態
			OnButtonInfo,	// 設定コールバック
			vis_default,	// 初期表示状態
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE, // SE設定
			false,
			true);
		// Both buttons are registered with button number 0; SetData later overwrites the number of
		// BTN_SEL with the row's data index, which OnButtonSelect hands to the parent. BTN_INFO
		// has no sound preset, BTN_SEL uses UNIT1.
		layout.AddButtonEvent(
			"BTN_SEL",	// ボタン名
			0,	// ボタンNo
			new string[]{category, "btn_sel_list_dummy"},	// 設定箇所
			touch_default,										// 初期タッチ状態
			OnButtonSelect,	// 設定コールバック
			vis_default,	// 初期表示状態
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.UNIT1, // SE設定
			false,
			true);

		// テキスト登録
		layout.AddTextCtrl("TXT_NAME", new string[] {category, "tx_const_name" }, null);
		layout.AddTextCtrl("TXT_LV", new string[] { category, "tx_const_lv" }, null);

		// お金＋時間 ON のみ表示
		// 時間設定
		set_category = "sel_list_set_const_01";
		// The time view and cost view are both shown by default; SetData hides both for rows whose
		// type is 0 and hides the time view for the symbol-level states.
		layout.AddRefView("VIEW_TIME", new string[] { category, set_category },
		         vis_default);
		layout.AddTextCtrl("TXT_TIME", new string[] { category, set_category, "tx_const_time" }, null);
		
		// お金＋素材＋道具 ON のみ表示
		// 素材＋道具設定
		set_category = "sel_list_set_cost_const";
		layout.AddRefView("VIEW_COST", new string[] {category, set_category },
		                  vis_default);
		layout.AddTextCtrl("TXT_ITEM", new string[] { category, set_category, "tx_item" }, null);
		layout.AddTextCtrl("TXT_MAT", new string[] { category, set_category, "tx_mtrl" }, null);
		// Material and item counts start black; SetData resets them to black on each call and
		// turns them red when that resource is lacking.
		layout.SetTextCtrlColor("TXT_ITEM", Color.black);
		layout.SetTextCtrlColor("TXT_MAT", Color.black);


		// 印による解放処理の表示
		layout.AddTextCtrl("TXT_NOSYMBOL", new string[] { category, "tx_const_unlock" }, string.Empty);


		// 施設詳細文(人口、後はお金＋時間 OFF の時と、詳細モードの時)
		layout.AddTextCtrl("TXT_DETAIL", new string[] {category, "tx_const_detail" }, null);

		// 機能追加施設の新しいフラグ用
		m_SpriteAnime.SetAnime(
			1,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			11);
		m_SpriteAnime.UseAnimeMatrix = true;

		// The new-mark animation is attached to the common_mark_new view, which stays hidden until
		// SetData finds the facility flagged as new.
		m_SwfView = layout.GetViewBase(new string[]{category, "common_mark_new"}, true) as SwfView2;
		m_SwfView.Sprite = m_SpriteAnime;
		m_SwfView.SetDisp(false);

		//----------------------------------------------------------------
		// アイテムステッカー設定
		//----------------------------------------------------------------
		layout
			= m_Screen.CreateUnit(
				m_UnitId + "ICON",		// ユニットID
				layout_resource_const_icon,	// リソース
				ANIME_ID, // アニメID
				layer); // 描画レイヤー
		// This second layout is the icon unit, created under the row's ID with ICON appended so
		// SetDisp, SetTouchCheck and SetData can look it up again by that name.
		layout.SetRootDisp(true);
		layout.SetTouchCheck(true);



		// Registered with display state NONE; SetData gives it the facility's texture.
		layout.AddRefView("IMG_FACI", new string[] { "dummy_sel_list_const" }, 
			nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		// Width and height controls both draw from the five size images, starting at the first;
		// SetData picks the entry from the facility's footprint.
		layout.AddImageCtrl("IMG_W",
			new string[]{ "parts_sel_list_size_w" },
			m_SizeImageName, 0);
		layout.AddImageCtrl("IMG_H",
			new string[] { "parts_sel_list_size_t" },
			m_SizeImageName, 0);


		// Registers the ICON unit against the sel_list_slot_const part of the background unit, so
		// both units must already exist.
		m_Screen.AddUnit(
			m_UnitId,
			new string[]{"sel_list_slot_const"},
			m_UnitId + "ICON",
			true);
		
	}

	/// <summary>
	/// 破棄開始.
	/// </summary>
	public void SetFinish()
	{
		// Unlike ContChangeScene, this clears the screen but keeps the reference, so later calls
		// on m_Screen still reach an object.
		if (m_SpriteAnime != null)
		{
			m_SpriteAnime.Delete();
			m_SpriteAnime = null;
		}

		// クリア
		m_Screen.Clear();
	}

	/// <summary>
	/// メイン.
	/// </summary>
	public void ContMain()
	{
		// Advances the screen by the frame's elapsed seconds, then draws it.
		m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		m_Screen.Draw(false);
	}
	
	/// <summary>
	/// 詳細コールバック.
	/// </summary>
	private void OnButtonInfo(Layout2TouchInfo info)
	{
		// 施設情報画面表示
		m_Parent.Header.SetBackEnable(false);
		// Hands the info view the data stored by the last SetData call, or null if SetData has not
		// run; the parent's back button is disabled first.
		m_Parent.Info.SetParam(m_Data);
		m_Parent.Info.Switch(true);
	}
	
	/// <summary>
	/// 選択コールバック.
	/// </summary>
	private void OnButtonSelect(Layout2TouchInfo info)
	{
		// 選択情報通知
		m_Parent.SelectUnit(info.No);
	}

	/// <summary>
	/// 表示状態設定.
	/// </summary>
	/// <param name="disp">If set to <c>true</c> disp.</param>
	public void SetDisp(bool disp)
	{
		// 一番背景レイアウト取得
		nsComDisp2DScreen.UnitLayout2 layout
			= m_Screen.GetUnit(m_UnitId, true);
		// A unit not found on the screen is skipped rather than failing, here and in
		// SetTouchCheck.
		if (layout != null)
			layout.SetRootDisp(disp);

		// ステッカー部分レイアウト取得
		layout
			= m_Screen.GetUnit(m_UnitId + "ICON", true);
		if (layout != null)
			layout.SetRootDisp(disp);
	}

	/// <summary>
	/// タッチチェック設定
	/// </summary>
	public void SetTouchCheck(bool enable)
	{
		// 一番背景レイアウト取得
		nsComDisp2DScreen.UnitLayout2 layout
			= m_Screen.GetUnit(m_UnitId, true);
		if (layout != null)
		{
			layout.SetTouchCheck(enable);
		}

		// ステッカー部分レイアウト取得
		layout
			= m_Screen.GetUnit(m_UnitId + "ICON", true);
		if (layout != null)
		{
			layout.SetTouchCheck(enable);
		}
	}

	/// <summary>
	/// データ設定.
	/// </summary>
	public void SetData(VillageBuildDispFaciData data)
	{
		// Kept so the info button can pass the same data to the parent's info view.
		m_Data = data;

		// レイアウト取得
		nsComDisp2DScreen.UnitLayout2 layout
			= m_Screen.GetUnit(m_UnitId, true);

		// 名前設定
		layout.SetTextCtrlTextData("TXT_NAME", data.m_name);
		
		// レベル設定
		layout.SetTextCtrlTextData("TXT_LV", data.m_level.ToString());

		// 時間設定
		int hour	= data.m_time / 3600;
		// Splits the seconds into hours, minutes and seconds: 3725 seconds gives 1, 2 and 5, shown
		// as 01:02:05. D2 pads to two digits but does not cut, so 100 hours prints three digits.
		int min		= (data.m_time - (hour * 3600)) / 60;
		int sec		= (data.m_time - (hour * 3600)) - (min * 60);
		string time_str = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");

		layout.SetTextCtrlTextData("TXT_TIME", time_str);

		// アイテム設定
		layout.SetTextCtrlTextData("TXT_MAT", data.m_material.ToString());


		string item_name;
		// Item IDs above zero are looked up for their display name; zero or below shows a fixed
		// no-item text instead.
		if(data.m_item > 0)
		{
			ParamItem item_data;
			item_data = ParamCommon.GetItemFromItemId(data.m_item);
		
			item_name = item_data.GetName();
		}
		else
		{
			item_name = "なし";
		}
		layout.SetTextCtrlTextData("TXT_ITEM", item_name);


		// 説明
		layout.SetTextCtrlTextData("TXT_DETAIL", data.m_simple_desc);
		// Cleared on every call so text from an earlier symbol-level state does not remain; only
		// the four symbol states below fill it.
		layout.SetTextCtrlTextData("TXT_NOSYMBOL", string.Empty);


		//----------------------------------------------------------------
		// 表示状態の整理
		//----------------------------------------------------------------
		if (data.m_type == 0)
		{
			// お金＋時間＋素材＋道具 OFF の時のみ非表示
			layout.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			// Type 0 rows show only the description; any other type hides the description and
			// keeps the time and cost views.
			layout.SetRefViewDisp("VIEW_COST", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		else
		{
			// それ以外は説明文非表示
			layout.SetTextCtrlDisp("TXT_DETAIL", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}

		// テキスト色を初期化
		layout.SetTextCtrlColor("TXT_MAT", Color.black);
		// Colours are reset before the state checks so a unit reused for another facility starts
		// black again.
		layout.SetTextCtrlColor("TXT_ITEM", Color.black);

		{
			// ボタン通常タッチ
			layout.SetButtonEventDisp("BTN_SEL", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			// 不可行は素材、ポイント、条件不足の場合
			if ((data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATERIAL)
			||  (data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOPOINT)
			||  (data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOENTRY)
			||  (data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOITEM)
			||  (data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATITEM)
			||	(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMBOLLV)
			||	(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMAT)
			||	(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMITEM)
			||	(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMATITEM))
			{
				// 選択不可
				nsComDisp2DScreen.UnitLayout2.eDISP vis
					= nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE_NOTTOUCH;
				
				// リソース不足は赤くしておく
				if (data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATERIAL)
				{
					// Each handled state colours its lacking values red and sets the button back
					// to VISIBLE, so of the nine lacking states only NOPOINT and NOENTRY keep
					// VISIBLE_NOTTOUCH; NONE, BUILD and REPLACE never enter this block.
					layout.SetTextCtrlColor("TXT_MAT", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOITEM)
				{
					layout.SetTextCtrlColor("TXT_ITEM", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATITEM)
				{
					layout.SetTextCtrlColor("TXT_MAT", ComDefineData.m_TextRed);
					layout.SetTextCtrlColor("TXT_ITEM", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMBOLLV)
				{
					// 印の記号出して、解放材料を表示
					layout.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					// The four symbol-level states hide the time view and show a common message
					// filled with a fixed label and the required symbol value, in red; they differ
					// only in which of material and item also turn red.
					layout.SetTextCtrlTextData("TXT_NOSYMBOL", ComMessage.GetText(ComMessage.eMesData.COMMON, 246, new object[]{
						"必要撃鱗",
						data.m_symbol.ToString()
					}));
					layout.SetTextCtrlColor("TXT_NOSYMBOL", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMAT)
				{
					// 印の記号出して、解放材料を表示
					layout.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					layout.SetTextCtrlTextData("TXT_NOSYMBOL", ComMessage.GetText(ComMessage.eMesData.COMMON, 246, new object[]{
						"必要撃鱗",
						data.m_symbol.ToString()
					}));
					layout.SetTextCtrlColor("TXT_NOSYMBOL", ComDefineData.m_TextRed);
					layout.SetTextCtrlColor("TXT_MAT", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMITEM)
				{
					// 印の記号出して、解放材料を表示
					layout.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					layout.SetTextCtrlTextData("TXT_NOSYMBOL", ComMessage.GetText(ComMessage.eMesData.COMMON, 246, new object[]{
						"必要撃鱗",
						data.m_symbol.ToString()
					}));
					layout.SetTextCtrlColor("TXT_NOSYMBOL", ComDefineData.m_TextRed);
					layout.SetTextCtrlColor("TXT_ITEM", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				else if(data.m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMATITEM)
				{
					// 印の記号出して、解放材料を表示
					layout.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					layout.SetTextCtrlTextData("TXT_NOSYMBOL", ComMessage.GetText(ComMessage.eMesData.COMMON, 246, new object[]{
						"必要撃鱗",
						data.m_symbol.ToString()
					}));
					layout.SetTextCtrlColor("TXT_NOSYMBOL", ComDefineData.m_TextRed);
					layout.SetTextCtrlColor("TXT_MAT", ComDefineData.m_TextRed);
					layout.SetTextCtrlColor("TXT_ITEM", ComDefineData.m_TextRed);
					vis = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
				
				
				// ボタン表示状態設定
				layout.SetButtonEventDisp("BTN_SEL", vis);
			}
		}

		//----------------------------------------------------------------
		// 施設チュートリアル用処理
		//----------------------------------------------------------------
		// チュートリアル中は対象外の施設ボタンをグレー表示にする
		if ((data.m_build_type != eBuildType.FAC_STRENGTH_SHIELD)
		&&	(data.m_build_type != eBuildType.FAC_STRENGTH_SWORD)
		&&	(data.m_build_type != eBuildType.FAC_STRENGTH_AXE))
		if ((ComTutorial.ChkTutoId(4))
		&&  (!ComTutorial.ChkTutoId(5))
		&&  (ComUser.StoryQuestId >= 7))
		{
			
			// The grey state is set only when the facility is not one of the three strength types,
			// ComTutorial reports ID 4 set and ID 5 not set, and the story quest ID is at least 7;
			// the inner if is the sole body of the outer one, and this overrides the BTN_SEL state
			// chosen above.
			layout.SetButtonEventDisp("BTN_SEL", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			
			layout.SetButtonEventDisp("BTN_INFO", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);

		}

		// 新しい施設ならばアニメ登録
		if (ComOption.GetBuildFaciNewBitFg(data.m_build_type))
		{
			// Starts the looping mark animation and shows its view for facilities that ComOption
			// flags as new.
			m_SpriteAnime.PlayLoopByLabel(0, 1);
			m_SwfView.SetDisp(true);
		}

		//----------------------------------------------------------------
		// ステッカー部分
		//----------------------------------------------------------------
		// レイアウト取得
		layout
			= m_Screen.GetUnit(m_UnitId + "ICON", true);

		// テクスチャUV設定
		UvData_And_Texture uvdata_and_tex
			= m_TexUVManager.GetUVDataAndTexture(
				VillageMapTable.m_FaciIconList[(int)data.m_build_type * 4 + data.m_model_level]);
		(layout.GetRefView("IMG_FACI", true) as ImageView2).SetTexture(uvdata_and_tex, true);
		
		// サイズ設定
		layout.SetImageCtrlNo("IMG_W", data.m_size_x - 1);
		// Sizes 1 to 5 map to image numbers 0 to 4 in m_SizeImageName, so a 2 by 3 facility shows
		// the second width image and the third height image.
		layout.SetImageCtrlNo("IMG_H", data.m_size_y - 1);

		//---------------
		// ボタンNo登録
		m_Screen.GetUnit(m_UnitId, true).GetButtonEvent("BTN_SEL").No = data.m_index;
	}

	/// <summary>
	/// Receives select taps and supplies the header and info view used by OnButtonInfo.
	/// </summary>
	private VillageBuildDispFaciList m_Parent;

	/// <summary>
	/// Set by InitStart, released and nulled by ContChangeScene.
	/// </summary>
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;
	/// <summary>
	/// ID of the background unit; the icon unit uses the same ID with ICON appended.
	/// </summary>
	private string m_UnitId;

	private VillageBuildDispFaciData m_Data;
	
	/// <summary>
	/// Gives SetData the UV data and texture for the facility icon.
	/// </summary>
	private TexUVList m_TexUVManager;
	

	/// <summary>
	/// View holding the new mark; hidden at creation.
	/// </summary>
	private SwfView2 m_SwfView;
	/// <summary>
	/// Owned here: replaced in InitStart and deleted in SetFinish and ContChangeScene.
	/// </summary>
	private SpriteAnime		m_SpriteAnime;
	
	/// <summary>
	/// Five size images shared by the width and height controls, picked by footprint minus one.
	/// </summary>
	private string[] m_SizeImageName = new string[]{
		"parts_sel_list_size_1",
		"parts_sel_list_size_2",
		"parts_sel_list_size_3",
		"parts_sel_list_size_4",
		"parts_sel_list_size_5",
	};


}
