/*
 * Drives one inn visitor row on a shared 2D screen. InitStart creates two layout units from the
 * given id, a friend unit suffixed "_FR" and a facility unit suffixed "_FC", registers their
 * controls, and then hides the whole screen and disables touch on it. SetFriendData or SetFaciData
 * fills one unit, and through SetType shows it while hiding the other. The info button asks the
 * parent for user details only while the friend unit is active. ContMain runs once per frame and
 * applies step requests: INIT_WAIT moves on to MAIN_LOOP, and SetFinish leads to EXIT_WAIT, which
 * IsFinishEnd reports.
 */
using UnityEngine;

/// <summary>
/// 訪問者的な。
/// </summary>
public class VillageInnDispVisitOrder
{
	/// <summary>
	/// Key under which the inn texture atlas is registered in both layout paths.
	/// </summary>
	private const string TEX_INN_NAME = "inn_pack";

	private VillageInnDispBase m_Parent = null;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;
	private Render2DManager.eLayer m_Layer;
	private TexUVList m_TexUVManager = null;

	//================================================================
	private eStep m_Step		= eStep.INIT_WAIT;
	/// <summary>
	/// Steps change only by writing m_StepReq. ContMain copies the request into m_Step at the start
	/// of its next call, so a request made during a step takes effect one call later.
	/// </summary>
	private eStep m_StepReq		= eStep.INIT_WAIT;
	/// <summary>
	/// Counts ContMain calls within the current step; it is reset to -1 on every step change, just
	/// before the increment.
	/// </summary>
	private int m_CntStep = -1;
	//================================================================

	private string m_UnitId = string.Empty;
	/// <summary>
	/// Unit ids are built in InitStart from m_UnitId; until then they are empty strings.
	/// </summary>
	private string UNIT_FRIEND = string.Empty;
	private string UNIT_FACI = string.Empty;

	/// <summary>
	/// Tracks which unit is shown. OnInfoButton branches on this value, and m_Index is the row it
	/// passes to the parent.
	/// </summary>
	private eType m_Type = eType.NONE;
	private int m_Index = -1;
	private long m_UserId = -1;


	public VillageInnDispVisitOrder(VillageInnDispBase parent, nsComDisp2DScreen.Disp2DScreen2 screen, Render2DManager.eLayer layer)
	{
		m_Parent = parent;
		m_Screen = screen;
		m_Layer = layer;
	}

	//====================================================
	
	public bool IsInitEnd
	{
		get
		{
			// Relies on INIT_WAIT being the first enum value, 0, so this is true once the step has
			// reached MAIN_LOOP or EXIT_WAIT.
			return (m_Step > 0);
		}	
	}

	public bool IsFinishEnd
	{
		get
		{
			// Becomes true only after ContMain has applied a SetFinish request, not at the moment
			// SetFinish is called.
			return (m_Step == eStep.EXIT_WAIT);
		}
	}

	public void ContChangeScene()
	{
		// Every display method dereferences m_Screen, so after this only ContMain, IsInitEnd and
		// IsFinishEnd may still be called.
		m_Screen.Release();
		m_Screen = null;
	}

	public void ContMain()
	{
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_CntStep = -1;
		}

		
		Utility.AddCount(ref m_CntStep, 1);

		switch(m_Step)
		{
		case eStep.INIT_WAIT:
			initWait();
			break;
		case eStep.MAIN_LOOP:
			stepMain();
			break;
		case eStep.EXIT_WAIT:
			stepExit();
			break;
		}
	}

	//====================================================

	public void InitStart(string unit_id, TexUVList tex_mgr)
	{
		// Must run before SetFriendData, SetFaciData or SetType, because those look units up by
		// the ids set here.
		m_UnitId = unit_id;
		m_TexUVManager = tex_mgr;

		nsComDisp2DScreen.UnitLayout2 unit;
		
		nsComDisp2DScreen.UnitLayoutPath layout_path_friend = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/inn/inn_sub_friend_layout",
		                                                 new nsComDisp2DScreen.TexUVPath[]{
			new nsComDisp2DScreen.TexUVPath(TEX_INN_NAME, "Layout/tex/inn_pack_uvlist"),
			new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
		});
        nsComDisp2DScreen.UnitLayoutPath layout_path_faci = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/inn/inn_sub_const_layout",
		                                                 new nsComDisp2DScreen.TexUVPath[]{
			new nsComDisp2DScreen.TexUVPath(TEX_INN_NAME, "Layout/tex/inn_pack_uvlist"),
			new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
		});
		// Ten textures shared by every level digit image control, which are given digit values 0
		// to 9 later on.
		string[] NUM_TEX_LIST = new string[]{
			"common_unit_fig_0",
			"common_unit_fig_1",
			"common_unit_fig_2",
			"common_unit_fig_3",
			"common_unit_fig_4",
			"common_unit_fig_5",
			"common_unit_fig_6",
			"common_unit_fig_7",
			"common_unit_fig_8",
			"common_unit_fig_9"
		};

		//================================================

		// 友達側.
		UNIT_FRIEND = m_UnitId + "_FR";

		// The same slot count is passed to both units.
		const uint UNIT_SLOT_NUM = 7;
		ViewBase2.eTouchState init_touch = ViewBase2.eTouchState.TOUCH_UP;
		nsComDisp2DScreen.UnitLayout2.eDISP init_disp = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE se = nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL;

		unit = m_Screen.CreateUnit(UNIT_FRIEND, 
		                           new nsComDisp2DScreen.UnitLayoutResource(layout_path_friend),
		                           UNIT_SLOT_NUM,
		                           m_Layer);

		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		unit.AddTextCtrl("P_NAME", new string[]{
			"tx_frd_name",
		}, "フレンドの名前");

		unit.AddTextCtrl("P_COMMENT", new string[]{
			"tx_comment",
		}, "共闘のお礼です。");

		unit.AddTextCtrl("P_ITEM", new string[]{
			"tx_get_item",
		}, "取得アイテム");

		unit.AddTextCtrl("P_TITLE", new string[]
 		{
			"tx_panel_helper_",
		}, string.Empty);
                        
		//================================
		// アイコン.

		unit.AddRefView("P_CHARA", new string[]{
			"ex_ico_chr",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		unit.AddRefView("P_AEGIS", new string[]{
			"ex_ico_aigis",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		// Touches on the info button go to OnInfoButton, which acts on whichever type is set when
		// the touch happens.
		unit.AddButtonEvent("P_PANEL_INFO", 0,
		                    new string[]
		                    {
			"btn_inn_info",
			"btn",
		},
		                    init_touch, new Layout2TouchInfo.EventCallback(OnInfoButton),
		                    init_disp, se, false, true);

		//==================================
		// マーク

		unit.AddRefView("P_FR_MARK", new string[]{
			"ex_ico_kind_friend",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		unit.AddRefView("P_UN_MARK", new string[]{
			"ex_ico_kind_union",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		//==================================
		// 武器レベル

		unit.AddImageCtrl("P_LV_0", new string[]{
			"common_unit_fig_wp_1",
		}, NUM_TEX_LIST, 0);

		// With P_LV_0 and P_LV_000 this forms a three-digit level: P_LV_0 holds the ones, P_LV_00
		// the tens and P_LV_000 the hundreds, as SetFriendData assigns them.
		unit.AddImageCtrl("P_LV_00", new string[]{
			"common_unit_fig_wp_2",
		}, NUM_TEX_LIST, 0);

		unit.AddImageCtrl("P_LV_000", new string[]{
			"common_unit_fig_wp_3",
		}, NUM_TEX_LIST, 0);

		//==================================
		// 金額周り.

		unit.AddRefView("P_IMG_PRICE", new string[]{
			"parts_inn_prz_item",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		unit.AddRefView("P_IMG_PRICE_BAR", new string[]{
			"parts_inn_bar_101",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		//==================================
		// 武器種類.

		unit.AddImageCtrl("P_IMG_KIND", new string[]{
			"icon_common_unit_kind",
		}, ImageIdPurser.Instance.WepKindLargeIconList, 0);

		//================================

		unit.AddRefView("P_REF_RANK", new string[]{
			"set_sel_list_wp_rank",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		unit.AddRefView("P_TXT_RANK", new string[]{
			"tx_sel_list_wp_rank",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		//================================
		// 施設側
		UNIT_FACI = m_UnitId + "_FC";

		// The local variable is reused; the friend unit stays reachable through
		// m_Screen.GetUnit(UNIT_FRIEND).
		unit = m_Screen.CreateUnit(UNIT_FACI, 
		                           new nsComDisp2DScreen.UnitLayoutResource(layout_path_faci),
		                           UNIT_SLOT_NUM,
		                           m_Layer);

		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		unit.AddTextCtrl("F_NAME", new string[]{
			"tx_const_name",
		}, "施設の名前");
		unit.AddTextCtrl("F_COMMENT", new string[]{
			"tx_detail",
		}, "コメント");
		unit.AddTextCtrl("F_GOLD", new string[]{
			"tx_get_gold",
		}, "取得ゴールド");
		unit.AddTextCtrl("F_TITLE", new string[]{
			"tx_panel_sales",
		}, string.Empty);

		unit.AddRefView("F_ICON", new string[]{
			"ex_ico_const",
		}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

		//================================

		unit.AddImageCtrl("F_LV_0", new string[]{
			"common_unit_fig_wp_1",
		}, NUM_TEX_LIST, 0);

		unit.AddImageCtrl("F_LV_00", new string[]{
			"common_unit_fig_wp_2",
		}, NUM_TEX_LIST, 0);

		unit.AddImageCtrl("F_LV_000", new string[]{
			"common_unit_fig_wp_3",
		}, NUM_TEX_LIST, 0);

		//================================

		unit.AddTextCtrl("F_BONUS_TXT", new string[]{
			"tx_get_bonus",
		}, string.Empty);

		// Starts invisible; only SetFaciData shows it, and only when a commercial facility is
		// owned.
		unit.AddRefView("F_BONUS_IMG", new string[]{"parts_inn_bonus"}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		
		//================================

		m_Screen.SetDisp(false);
		// Both units were created with visible roots, but the screen itself is hidden here, and
		// nothing in this class calls m_Screen.SetDisp(true) again.
		m_Screen.SetTouchCheck(false);

		//================================
		// 抜ける
		m_StepReq = eStep.INIT_WAIT;
	}

	//============================================
	// パブリック.

	public void SetFinish()
	{
		m_StepReq = eStep.EXIT_WAIT;
	}


	//============================================
	// プライベート.

	private void initWait()
	{
		// Init lasts a single call: the first ContMain call in INIT_WAIT requests MAIN_LOOP, and
		// the next call applies it.
		m_StepReq = eStep.MAIN_LOOP;
	}

	private void stepExit()
	{}

	private void stepMain()
	{}

	private void OnInfoButton(Layout2TouchInfo info)
	{
		// Only friend rows respond; when the type is facility or NONE, the tap does nothing.
		if(m_Type==eType.FRIEND)
		{
			//----------------------------------
			// 友達情報詳細.

			m_Parent.ReqInfoUser(m_Index);
		}
		else if(m_Type==eType.FACI)
		{
			//------------------------------
			// 施設は店番.
		}
	}

	private void SetType(eType type)
	{
		// 訪問者とかの種類を更新.
		// これは見た目だけの更新で、実際の訪問者データの更新処理じゃないです.

		switch(type)
		{
		case eType.NONE:
			// NONE hides both units, while FRIEND and FACI each show exactly one. These lookups
			// omit the false flag that SetDisp passes, so they expect InitStart to have created
			// the units.
			m_Screen.GetUnit(UNIT_FRIEND).SetRootDisp(false);
			m_Screen.GetUnit(UNIT_FACI).SetRootDisp(false);
			break;
		case eType.FRIEND:
			m_Screen.GetUnit(UNIT_FRIEND).SetRootDisp(true);
			m_Screen.GetUnit(UNIT_FACI).SetRootDisp(false);
			break;
		case eType.FACI:
			m_Screen.GetUnit(UNIT_FRIEND).SetRootDisp(false);
			m_Screen.GetUnit(UNIT_FACI).SetRootDisp(true);
			break;
		}

		m_Type = type;
	}

	public void SetFriendData(int index, VillageInnVisitorData data)
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_FRIEND);
		SetType(eType.FRIEND);
		
		//==================

		m_Index = index;
		m_UserId = data.m_UserId;

		//==================

		string sales = data.m_RewardCount.ToString();
		// Takes the time elapsed between the server's current time and the visit, and picks the
		// largest nonzero unit. For example, 1 day 5 hours shows the day count 1, 0 days 3 hours
		// shows 3, and anything under an hour shows minutes, which can be 0.
		long ivDt = UtilClock.GetDateTimeDiv(ComUpdate.Instance.ServerDayTime, data.m_Time, true);
		int y,m,d,h,mi,sec;
		UtilClock.ConvDateTimeSplit(out y, out m, out d, out h, out mi, out sec, ivDt);

		string date = string.Empty;
		if(d>0)
		{
			date = ComMessage.GetText(ComMessage.eMesData.COMMON,922, d);
		}
		else if(h>0)
		{
			date = ComMessage.GetText(ComMessage.eMesData.COMMON,921, h);
		}
		else
		{
			date = ComMessage.GetText(ComMessage.eMesData.COMMON, 920, mi);
		}

		//============================
		
		unit.SetTextCtrlTextData("P_NAME", data.m_Name);
		unit.SetTextCtrlTextData("P_COMMENT", date);

		// A zero reward count hides the item text and both price images; any other value shows
		// them with the count.
		if(data.m_RewardCount != 0)
		{
			unit.SetTextCtrlTextData("P_ITEM", sales);
			unit.SetTextCtrlDisp("P_ITEM", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp("P_IMG_PRICE", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp("P_IMG_PRICE_BAR", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			unit.SetTextCtrlDisp("P_ITEM", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp("P_IMG_PRICE", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp("P_IMG_PRICE_BAR", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}


        string layout;

		// Icons are set only for positive ids; with an id of 0, nothing here hides an icon that an
		// earlier call set.
		if(data.m_CharaId>0)
		{
            ParamChara charParam1 = ParamCommon.GetCharaFromDataNo(data.m_CharaId);
            layout = "list_ico_chr" + charParam1.GetCharaTextureId();
            SetTexture(UNIT_FRIEND, "P_CHARA", layout);
		}

        if (data.m_WeaponId > 0)
        {
            ParamWeapon wep = ParamCommon.GetWeapon(data.m_WeaponId);
            int aegis_id = wep.GetParam(5);
            if (aegis_id > 0)
            {
                // The aegis id is zero-padded to three digits, so 7 gives "list_ico_aigis007".
                SetTexture(UNIT_FRIEND, "P_AEGIS", "list_ico_aigis" + aegis_id.ToString("D3"));
            }
        }

		
		// Shows only the digits the level needs. 123 sets hundreds 1, tens 2 and ones 3; 45 hides
		// the hundreds and sets 4 and 5; 7 shows only the ones digit.
		if(data.m_WeaponLevel >= 100)
		{
			unit.SetImageCtrlDisp("P_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetImageCtrlDisp("P_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetImageCtrlDisp("P_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			unit.SetImageCtrlNo("P_LV_000", data.m_WeaponLevel / 100);
			unit.SetImageCtrlNo("P_LV_00", (data.m_WeaponLevel % 100) / 10);
			unit.SetImageCtrlNo("P_LV_0", data.m_WeaponLevel % 10);
		}
		else if(data.m_WeaponLevel >= 10)
		{
			unit.SetImageCtrlDisp("P_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetImageCtrlDisp("P_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetImageCtrlDisp("P_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			
			unit.SetImageCtrlNo("P_LV_00", data.m_WeaponLevel / 10);
			unit.SetImageCtrlNo("P_LV_0", data.m_WeaponLevel % 10);
		}
		else
		{
			unit.SetImageCtrlDisp("P_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetImageCtrlDisp("P_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetImageCtrlDisp("P_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			unit.SetImageCtrlNo("P_LV_0", data.m_WeaponLevel);
		}

		if(data.m_WeaponRank > 0)
		{
			unit.SetRefViewDisp("P_REF_RANK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			// A rank of 3 shows "+3". A rank of 0 or less hides the rank view, and its text keeps
			// the last value set.
			string str = "+" + data.m_WeaponRank;
			unit.SetTextCtrlTextData("P_TXT_RANK", str);
		}
		else
		{
			unit.SetRefViewDisp("P_REF_RANK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}

        // 武器種類.
        if (data.m_WeaponId > 0)
        {
            // Weapon parameter 2 indexes WepKindLargeIconList; with no weapon, the previous kind
            // image stays.
            int weaponKind = ParamCommon.GetWeapon(data.m_WeaponId).GetParam(2);
            unit.SetImageCtrlNo("P_IMG_KIND", weaponKind);
        }

		// FR_UN shows both marks, and any type other than the three listed hides both.
		if(data.m_Type == VillageInnVisitorData.eVisitorType.FRIEND)
		{
			unit.SetRefViewDisp("P_FR_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp("P_UN_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		else if(data.m_Type == VillageInnVisitorData.eVisitorType.UNION)
		{
			unit.SetRefViewDisp("P_FR_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp("P_UN_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else if(data.m_Type == VillageInnVisitorData.eVisitorType.FR_UN)
		{
			unit.SetRefViewDisp("P_FR_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit.SetRefViewDisp("P_UN_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			unit.SetRefViewDisp("P_FR_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp("P_UN_MARK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	public void SetFaciData(eBuildType build_type, string gold)
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_FACI);
		OwnerFac fac = null;
		SetType(eType.FACI);

		//----------------------------------
		// ゴールド増加率計算は商会アパートのみにするらしい.

		string str_bonus = string.Empty;
		// The bonus depends only on whether a commercial facility is owned, not on build_type. Its
		// PARAM1 level value is scaled by 0.01 for the comment, so 150 becomes 1.5, and the bonus
		// label shows ComUser.InnMoneyCommerce. Without such a facility, the comment is empty.
		fac = ComUser.GetOwnerFacFromBuildType(eBuildType.FAC_COMMERCIAL);
		if(fac!=null)
		{
			int temp = VillageDefine.GetFacLevelParam(fac.BuildKind, fac.Level, VillageDefine.eFacLevelItem.PARAM1);
            str_bonus = ComMessage.GetText(ComMessage.eMesData.COMMON, 918, temp* 0.01f);
			unit.SetTextCtrlTextData("F_BONUS_TXT", "+" +ComUser.InnMoneyCommerce.ToString());
			unit.SetRefViewDisp("F_BONUS_IMG", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}

		//----------------------------------
		
		gold = ComMessage.GetText(ComMessage.eMesData.COMMON, 919, ComUser.InnMoneyRest, ComUser.InnMoneyMax);
		unit.SetTextCtrlTextData("F_NAME", 
		                         ComMessage.GetText(ComMessage.eMesData.COMMON, 917));
		unit.SetTextCtrlTextData("F_COMMENT", str_bonus);
		unit.SetTextCtrlTextData("F_GOLD", gold);

		int lv_index = 0;
		fac = ComUser.GetOwnerFacFromBuildType(build_type);
		if(fac!=null)
		{
			// The icon index is the model level minus one, so model level 3 gives 2. It stays 0
			// when build_type has no owned facility.
			lv_index = VillageDefine.GetFacLevelParam(fac.BuildKind, fac.Level, VillageDefine.eFacLevelItem.MODEL_LVL) - 1;
			
			// Uses the same digit split as the friend weapon level, applied to the facility's
			// Level.
			if(fac.Level >= 100)
	        {
		        unit.SetImageCtrlDisp("F_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		        unit.SetImageCtrlDisp("F_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		        unit.SetImageCtrlDisp("F_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		        unit.SetImageCtrlNo("F_LV_000", fac.Level / 100);
		        unit.SetImageCtrlNo("F_LV_00", (fac.Level % 100) / 10);
		        unit.SetImageCtrlNo("F_LV_0", fac.Level % 10);
			}
			else if(fac.Level >= 10)
			{
				unit.SetImageCtrlDisp("F_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		        unit.SetImageCtrlDisp("F_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		        unit.SetImageCtrlDisp("F_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		        unit.SetImageCtrlNo("F_LV_00", fac.Level / 10);
		        unit.SetImageCtrlNo("F_LV_0", fac.Level % 10);
			}
			else
			{
				unit.SetImageCtrlDisp("F_LV_000", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		        unit.SetImageCtrlDisp("F_LV_00", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		        unit.SetImageCtrlDisp("F_LV_0", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		        
		        unit.SetImageCtrlNo("F_LV_0", fac.Level);
			}
		}

		//----------------------------------
		
		SetTexture(UNIT_FACI, "F_ICON", VillageMapTable.GetFaciIconName(build_type, lv_index));
	}

	private void SetTexture(string unit_id, string label, string texuv_name)
	{
		// Looks up the named UV data and texture in the TexUVList given to InitStart, assigns it
		// to the unit's reference view, and makes that view visible.
		UvData_And_Texture uv_tex = m_TexUVManager.GetUVDataAndTexture(texuv_name);
        
		ImageView2 im = m_Screen.GetUnit(unit_id).GetRefView(label) as ImageView2;
		im.SetTexture(uv_tex, true);
		im.SetDisp(true);
	}

	public void SetDisp(bool disp)
	{
		// Passing false together with the null checks lets this run before InitStart has created
		// the units.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_FRIEND, false);

		if(unit != null)
		{
			unit.SetRootDisp(disp);
		}
		
		unit = m_Screen.GetUnit(UNIT_FACI, false);
		if(unit != null)
		{
			unit.SetRootDisp(disp);
		}
	}

	//============================================
	
	private enum eStep
	{
		INIT_WAIT,
		MAIN_LOOP,
		EXIT_WAIT,

		/// <summary>
		/// NUM counts the steps; it is not a step that ContMain handles.
		/// </summary>
		NUM,
	}

	private enum eType
	{
		/// <summary>
		/// NONE is -1, so FRIEND and FACI still start at 0.
		/// </summary>
		NONE = -1,
		FRIEND,
		FACI,

		NUM,
	}
}
