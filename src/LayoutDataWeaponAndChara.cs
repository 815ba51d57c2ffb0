//*************************************************************
// 武器とキャラ
//*************************************************************
using UnityEngine;


//=============================================================
/**
 * @class LayoutDataWeaponAndChara
 */
//-------------------------------------------------------------
public class LayoutDataWeaponAndChara : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "LayoutDataWeaponAndChara";
	private LayoutScreen m_LayoutScreen;
	private ILayoutDataWeaponAndChara m_CallBack;
	private ILayoutDataWorkData m_WorkData;

	// メンバ
	private LayoutDataWeaponAndChara.ViewType m_ViewType;
	/// <summary>
	/// Last parameter passed to SetDisp. It is stored on both show and hide. InitSetFinishClear
	/// resets it to null.
	/// </summary>
	private LayoutParam_WeaponAndChara m_Param_WAC;
	/// <summary>
	/// Slot background. Its UV frame is the weapon rarity for a weapon entry, or a fixed frame
	/// otherwise.
	/// </summary>
	private LayoutImageView m_Bg_LayoutImageView;
	private LayoutImageView m_WeaponIcon_LayoutImageView;
	private LayoutImageView m_CharaIcon_LayoutImageView;
	private LayoutImageView m_PanelType_LayoutImageView;
	private LayoutImageView m_WeaponLevel_Label_LayoutImageView;
	private LayoutImageNumber m_WeaponLevel_Level_LayoutImageNumber;
	private LayoutImageView m_Cost_Label_LayoutImageView;
	private LayoutImageNumber m_Cost_Label_LayoutImageNumber;
	/// <summary>
	/// Group that holds the rank point text. SetDisp shows or hides the rank point by toggling only
	/// this group, never the text view itself.
	/// </summary>
	private LayoutAbsolute m_WeaponRankPoint_LayoutAbsolute;
	private LayoutTextView m_WeaponRankPoint_LayoutTextView;

	//=========================================================
	/**
	 * @brief コンストラクタ
	 */
	//---------------------------------------------------------
	public LayoutDataWeaponAndChara(ILayoutDataWorkData a_workdata, ILayoutDataWeaponAndChara a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		//============
		// 初期化
		//------------

		// ワーク
		m_WorkData = a_workdata;

		// This clear runs before the screen exists. It touches only the view fields and the mode
		// state, so it needs no m_LayoutScreen.
		this.InitSetFinishClear();

		// The screen is keyed by this type's full name and takes touch input through the given
		// manager.
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		// Draws on a_layer. The second argument is the layer enum's NUM entry, the same pair that
		// SetLayer passes later.
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		// コールバック
		m_CallBack = a_callback;

		// コレクター
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 終了・クリア
	 */
	//---------------------------------------------------------
	private void InitSetFinishClear()
	{
		m_ViewType = LayoutDataWeaponAndChara.ViewType.None;
		m_Param_WAC = null;

		// Each field goes to InstanceDeleter.SetFinish by ref, so the call can reset the field
		// itself. InitStart relies on this clear to drop views from an earlier init before it
		// builds new ones.
		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_CharaIcon_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_PanelType_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponLevel_Label_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponLevel_Level_LayoutImageNumber);
		InstanceDeleter.SetFinish(ref m_Cost_Label_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Cost_Label_LayoutImageNumber);
		InstanceDeleter.SetFinish(ref m_WeaponRankPoint_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_WeaponRankPoint_LayoutTextView);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief Layoutを取得
	 */
	//---------------------------------------------------------
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	//=========================================================
	/**
	 * @brief 終了
	 */
	//---------------------------------------------------------
	public void SetFinish()
	{
		//============
		// 終了・クリア
		//------------

		m_LayoutScreen.SetFinish();
		// The screen is finished first, then the view fields and the display state are cleared. A
		// later InitStart therefore starts from empty fields.
		this.InitSetFinishClear();

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 入力フラグ
	 */
	//---------------------------------------------------------
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 強制的にイベントを使用不可にするフラグ
	 */
	//---------------------------------------------------------
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 初期化処理開始
	 */
	//---------------------------------------------------------
	public void InitStart()
	{
		//============
		// 初期化
		//------------

		this.InitSetFinishClear();

		// Loads the slot layout with two texture packs. The second array gives each pack's UV list
		// at the same index, so a new pack needs its UV list added at the matching position.
		m_LayoutScreen.InitStart(
			  "sel_list_slot_unit_layout"
			, new string[] {
				  "common_unit_pack"
				, "sel_unit_slot_pack"
			}
			, new string[] {
				  "common_unit_pack_uvlist"
				, "sel_unit_slot_pack_uvlist"
			}
			, LayoutScreen.GuiType.Off
		);

		// Reset again after the clear above. No mode or parameter takes effect until SetDisp is
		// called.
		m_Param_WAC = null;
		m_ViewType = LayoutDataWeaponAndChara.ViewType.None;

		// The calls below only build the views. SetDisp later decides which ones are visible, from
		// the parameter and the view type.
		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "parts_sel_list_slot"
			, false
		);
		m_Cost_Label_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "icon_common_unit_cost"
			, false
		);
		// Cost digits use four digit elements, while the level digits further down use three. Both
		// draw from the shared common_unit_fig_x digit texture.
		m_Cost_Label_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(
			  null
			, null
			, null
			, new string[] {
				  "common_unit_fig_1"
				, "common_unit_fig_2"
				, "common_unit_fig_3"
				, "common_unit_fig_4"
			}
			, StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x")
			, false
		);

		// 武器ランクポイント
		m_WeaponRankPoint_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
			  null
			, null
			, null
			, "set_sel_list_wp_rank"
			, false
		);
			// The text view is created under the rank point group element. SetDisp never toggles
			// this view directly, only the group.
			m_WeaponRankPoint_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
				  null
				, null
				, "set_sel_list_wp_rank"
				, "tx_sel_list_wp_rank"
				, true
			);

		// アイコン
		m_WeaponIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, "dummy_sel_list_aegis"
			, "dummy_aegis"
			, true
		);
		m_CharaIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, "dummy_sel_list_sol"
			, "dummy_sol"
			, true
		);

		// 種類
		m_PanelType_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "icon_common_unit_kind"
			, true
		);

		// 武器レベル
		m_WeaponLevel_Label_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "hd_sel_list_wp_lv"
			, false
		);
		m_WeaponLevel_Level_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(
			  null
			, null
			, null
			, new string[] {
				  "common_unit_fig_lv_1"
				, "common_unit_fig_lv_2"
				, "common_unit_fig_lv_3"
			}
			, StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x")
			, false
		);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 非表示初期化中か
	 */
	//---------------------------------------------------------
	public bool IsInitNow()
	{
		// Mirrors the screen's init state. ContMain is where this class ends the init phase, so
		// callers poll this while still calling ContMain each frame.
		return m_LayoutScreen.IsInitNow();
	}

	//=========================================================
	/**
	 * @brief 非表示処理開始
	 */
	//---------------------------------------------------------
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		//============
		// 開始
		//------------

		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 非表示処理中か
	 */
	//---------------------------------------------------------
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	//=========================================================
	/**
	 * @brief 更新
	 */
	//---------------------------------------------------------
	public void ContGuiMain()
	{
		//============
		// 更新
		//------------

		m_LayoutScreen.ContGuiMain();

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief 更新
	 */
	//---------------------------------------------------------
	public void ContMain(bool a_uic_flag)
	{
		//============
		// 更新
		//------------

		bool bFlag = a_uic_flag;

		// GetContMainState reports the current phase and writes into bWork whether that phase
		// still has pending work. bWork starts false on each call.
		bool bWork = false;
		switch(m_LayoutScreen.GetContMainState(ref bWork))
		{
			//------------
		case LayoutScreen.ContMainState.InitNow:
			// Once no init work remains, this class closes the init phase itself. While work
			// remains, it waits for a later frame.
			if(bWork == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
				//----

				// 終了
			}
			break;
			//------------
		case LayoutScreen.ContMainState.DisableNow:
			// The disable phase is closed the same way, only after no disable work remains.
			if(bWork == false)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
				//----

				// 終了
			}
			break;
			//------------
		case LayoutScreen.ContMainState.DispNow:
			// 表示
			break;
		}

		// The screen's own update runs every frame in every phase, after any phase change above.
		// a_uic_flag is passed through unchanged.
		m_LayoutScreen.ContMain(bFlag, true);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief コリジョンイベント(コールバック)
	 */
	//---------------------------------------------------------
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		//============
		// コリジョンイベント
		//------------

		// 終了
		return true;
	}

	//=========================================================
	/**
	 * @brief レイヤーをセット
	 */
	//---------------------------------------------------------
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		//============
		// レイヤーをセット
		//------------

		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		// 終了
		return;
	}

	//=========================================================
	/**
	 * @brief スロット
	 */
	//---------------------------------------------------------
	public void SetDisp(bool a_disp, LayoutParam_WeaponAndChara a_param_wac, ViewType a_viewtype = ViewType.None)
	{
		// Set only when the background takes the weapon branch, which also implies param_wac is
		// not null. The weapon level block depends on both.
		bool bWeaponDisp = false;

		//============
		// 表示
		//------------

		// 表示をセット
		if(a_disp == false)
		{
			// 非表示
			m_LayoutScreen.SetDispOff();
			//----
		}
		else
		{
			// 表示
			if(m_LayoutScreen.SetDisp() == true)
			{
				//----
			}
		}

		// Element setup runs only when showing. On hide, the view type keeps its old value and
		// only the background is disabled; every other element keeps its last enable state.
		if(a_disp == true)
		{
			bool bLocalDisp = a_disp;

			// The view type is taken from the argument on every show. Omitting it resets the mode
			// to None, which hides both level and cost.
			m_ViewType = a_viewtype;

			m_Param_WAC = a_param_wac;

			LayoutParam_WeaponAndChara param_wac = a_param_wac;

			//------------
			if(bLocalDisp == true && param_wac != null)
			{
				// ベース
				m_Bg_LayoutImageView.SetEnable(true);

				// 武器
				if(param_wac.m_WeaponMasterId >= 0)
				{
					// Weapon entry: the background frame index is the weapon rarity, so rarity 3
					// selects frame 3 of the slot texture.
					m_Bg_LayoutImageView.SetUvTexture(
						  StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_slot_xxx")
						, param_wac.m_Weapon_Rarity
						, true
					);
					//----

					bWeaponDisp = true;
				}
				else
				{
					// No weapon (master id below zero): the fixed frame 10 is used in place of a
					// rarity.
					m_Bg_LayoutImageView.SetUvTexture(
						  StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_slot_xxx")
						, 10
						, true
					);
					//----
				}
			}
			else
			{
				// 非表示
				m_Bg_LayoutImageView.SetEnable(false);
				//----
			}

			//------------
			if(bLocalDisp == true && param_wac != null)
			{
				// 種類
				if(param_wac.m_WeaponMasterId >= 0)
				{
					// Weapon kind takes precedence. When both ids are zero or more, the kind icon
					// shows the weapon kind; the character kind is used only for an entry without
					// a weapon.
					m_PanelType_LayoutImageView.SetUvTexture(
						  StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_xxx")
						, param_wac.m_Weapon_Kind
						, true
					);
					//----
				}
				else if(param_wac.m_CharaMasterId >= 0)
				{
					m_PanelType_LayoutImageView.SetUvTexture(
						  StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_xxx")
						, param_wac.m_Chara_Kind
						, true
					);
					//----
				}
				else
				{
					// 非表示
					m_PanelType_LayoutImageView.SetEnable(false);
					//----
				}
			}
			else
			{
				// 非表示
				m_PanelType_LayoutImageView.SetEnable(false);
				//----
			}

			//------------
			if(bLocalDisp == true && param_wac != null)
			{
				// 武器アイコン
				if(param_wac.m_Weapon_ImageDataNo >= 0)
				{
					// Gated on the weapon image data number being zero or more. The UV frame
					// itself is selected by the weapon master id, and the icon and its parent are
					// enabled only when SetUvTexture returns true.
					if(m_WeaponIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("list_ico_aigisxxx"), param_wac.m_WeaponMasterId, true) == true)
					{
						m_WeaponIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(true, true);
						//----
					}
					else
					{
						m_WeaponIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
						//----
					}
				}
				else
				{
					// 武器じゃないので非表示
					m_WeaponIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
					//----
				}
			}
			else
			{
				// 非表示
				m_WeaponIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
				//----
			}

			//------------
			if(bLocalDisp == true && param_wac != null)
			{
				// キャラアイコン
				if(param_wac.m_Chara_ImageDataNo >= 0)
				{
					// Same pattern for the character icon: gated on the character image data
					// number, framed by the character master id, and shown only when SetUvTexture
					// returns true.
					if(m_CharaIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("list_ico_chrxxxxxx"), param_wac.m_CharaMasterId, true) == true)
					{
						m_CharaIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(true, true);
						//----
					}
					else
					{
						m_CharaIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
						//----
					}
				}
				else
				{
					// キャラじゃないので非表示
					m_CharaIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
					//----
				}
			}
			else
			{
				// 非表示
				m_CharaIcon_LayoutImageView.Set_Enable_ParentAbsoluteEnable(false, false);
				//----
			}

			//------------
			if(bLocalDisp == true && m_ViewType == ViewType.WeaponLevelOnly && bWeaponDisp == true)
			{
				// 表示
				m_WeaponLevel_Label_LayoutImageView.SetEnable(true);
				// Level label and digits appear only in WeaponLevelOnly mode for a weapon entry.
				// bWeaponDisp already implies param_wac is not null, so this block reads it
				// without its own check.
				m_WeaponLevel_Level_LayoutImageNumber.SetEnable(true);

				m_WeaponLevel_Level_LayoutImageNumber.SetNumber(param_wac.m_Weapon_Level);

				// ランクポイント
				if(param_wac.m_Weapon_RankPoint > 0)
				{
					// 表示
					m_WeaponRankPoint_LayoutAbsolute.SetEnable(true);
					// The rank point shows only for a positive value. For example, 5 enables the
					// group and formats 5 into the text, while 0 hides the group.
					m_WeaponRankPoint_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponRankPoint", param_wac.m_Weapon_RankPoint);
					//----
				}
				else
				{
					// 非表示
					m_WeaponRankPoint_LayoutAbsolute.SetEnable(false);
					//----
				}
			}
			else
			{
				// 非表示
				m_WeaponLevel_Label_LayoutImageView.SetEnable(false);
				m_WeaponLevel_Level_LayoutImageNumber.SetEnable(false);

				// Outside that mode the rank point group is hidden as well, so rank points appear
				// only together with the weapon level.
				m_WeaponRankPoint_LayoutAbsolute.SetEnable(false);
				//----
			}

			//------------
			if(bLocalDisp == true && param_wac != null && m_ViewType == ViewType.CostOnly)
			{
				// 武器のみ
				if(param_wac.m_WeaponMasterId >= 0)
				{
					// 表示
					m_Cost_Label_LayoutImageView.SetEnable(true);
					// Cost shows only in CostOnly mode and only for a weapon entry. A
					// character-only entry hides both the label and the digits.
					m_Cost_Label_LayoutImageNumber.SetEnable(true);

					m_Cost_Label_LayoutImageNumber.SetNumber(param_wac.m_Weapon_Cost);
					//----
				}
				else
				{
					// 武器じゃないので非表示
					m_Cost_Label_LayoutImageView.SetEnable(false);
					m_Cost_Label_LayoutImageNumber.SetEnable(false);
					//----
				}
			}
			else
			{
				// 非表示
				m_Cost_Label_LayoutImageView.SetEnable(false);
				m_Cost_Label_LayoutImageNumber.SetEnable(false);
				//----
			}
		}
		else
		{
			// The parameter is stored even on hide, so m_Param_WAC always holds the last argument
			// given to SetDisp.
			m_Param_WAC = a_param_wac;

			m_Bg_LayoutImageView.SetEnable(false);
		}

		// 終了
		return;
	}

	/// <summary>
	/// Selects which extra information SetDisp shows below the icons.
	/// </summary>
	public enum ViewType
	{
		/// <summary>
		/// Shows neither the weapon level nor the cost.
		/// </summary>
		None = 0,
		WeaponLevelOnly,
		CostOnly,
	};
};
