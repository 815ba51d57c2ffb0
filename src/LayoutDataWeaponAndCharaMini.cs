//*************************************************************
// 武器とキャラ ミニ
//*************************************************************
using UnityEngine;


//=============================================================
/**
 * @class LayoutDataWeaponAndCharaMini
 */
//-------------------------------------------------------------
public class LayoutDataWeaponAndCharaMini : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "LayoutDataWeaponAndCharaMini";
	/// <summary>
	/// Screen that loads the compact slot layout and owns every view created in InitStart.
	/// </summary>
	private LayoutScreen m_LayoutScreen;
	private ILayoutDataWeaponAndCharaMini m_CallBack;
	private ILayoutDataWorkData m_WorkData;

	// メンバ
	private LayoutParam_WeaponAndChara m_Param_WAC;
	private LayoutImageView m_Bg_LayoutImageView;
	private LayoutImageView m_WeaponIcon_LayoutImageView;
	private LayoutImageView m_CharaIcon_LayoutImageView;
	private LayoutImageView m_PanelType_LayoutImageView;
	private LayoutAbsolute m_WeaponRankPoint_LayoutAbsolute;
	private LayoutTextView m_WeaponRankPoint_LayoutTextView;
	/// <summary>
	/// Text for the support value selected by m_SupportIndex, filled from the parameter's
	/// GetSupportValue.
	/// </summary>
	private LayoutTextView m_SupportValue_LayoutTextView;
	/// <summary>
	/// Icon whose UV frame is m_SupportIndex itself, so one index selects both the value and its
	/// icon.
	/// </summary>
	private LayoutImageView m_SupportIndexIcon_LayoutImageView;

	/// <summary>
	/// Support index. It is -1 until SetDisp supplies one, and every clear and every InitStart
	/// resets it to -1.
	/// </summary>
	private int m_SupportIndex = -1;

	//=========================================================
	/**
	 * @brief コンストラクタ
	 */
	//---------------------------------------------------------
	public LayoutDataWeaponAndCharaMini(ILayoutDataWorkData a_workdata, ILayoutDataWeaponAndCharaMini a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		//============
		// 初期化
		//------------

		// ワーク
		m_WorkData = a_workdata;

		// This clear runs before the screen exists. It touches only the view fields and the
		// support state.
		this.InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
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
		m_SupportIndex = -1;

		m_Param_WAC = null;

		// Each field goes to InstanceDeleter.SetFinish by ref, so the call can reset the field.
		// This lets InitStart rebuild the views without keeping ones from an earlier init.
		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_CharaIcon_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_PanelType_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponRankPoint_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_WeaponRankPoint_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SupportValue_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SupportIndexIcon_LayoutImageView);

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
		// The screen is finished before the fields are cleared, the same order as in the full-size
		// slot.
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

		// Uses the same texture packs and UV lists as the full-size slot, paired by index, but a
		// different layout whose group elements carry a _min suffix.
		m_LayoutScreen.InitStart(
			  "sel_list_slot_unit_min_layout"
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

		m_Param_WAC = null;
		m_SupportIndex = -1;

		// ベース
		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "parts_sel_list_slot"
			, false
		);

		// 武器ランクポイント
		m_WeaponRankPoint_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
			  null
			, null
			, null
			, "set_sel_list_wp_rank_min"
			, false
		);
			// The rank point text sits under the _min rank point group. SetDisp toggles only the
			// group, never this view.
			m_WeaponRankPoint_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
				  null
				, null
				, "set_sel_list_wp_rank_min"
				, "tx_sel_list_wp_rank"
				, true
			);

		// アイコン
		m_WeaponIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, "dummy_sel_list_aegis_min"
			, "dummy_aegis"
			, true
		);
		m_CharaIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, "dummy_sel_list_sol_min"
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

		// 支援ステータス
		m_SupportValue_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
			  null
			, null
			, null
			, "tx_wep_support_status"
			, true
		);
		// Created from a fixed element name. SetDisp later switches its UV frame to the support
		// index.
		m_SupportIndexIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			  null
			, null
			, null
			, "icon_wep_support_st_atk_hmn"
			, true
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
		// Mirrors the screen's init state. ContMain ends that phase once the screen reports no
		// remaining work, so callers keep calling ContMain while polling this.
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

		// bWork receives whether the reported phase still has pending work. The end of a phase is
		// signalled only when bWork comes back false.
		bool bWork = false;
		switch(m_LayoutScreen.GetContMainState(ref bWork))
		{
			//------------
		case LayoutScreen.ContMainState.InitNow:
			if(bWork == false)
			{
				// The init phase is closed here once no init work remains. The disable phase below
				// follows the same rule.
				m_LayoutScreen.SetContMainState_EndInit();
				//----

				// 終了
			}
			break;
			//------------
		case LayoutScreen.ContMainState.DisableNow:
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
	public void SetDisp(bool a_disp, LayoutParam_WeaponAndChara a_param_wac, int a_supportindex)
	{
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

		// On hide, the parameter is stored and only the background is disabled. The support index
		// keeps the value from the last show.
		if(a_disp == true)
		{
			bool bLocalDisp = a_disp;

			// The index is stored first, so both support elements below read the same value.
			m_SupportIndex = a_supportindex;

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
					// Weapon entry: the background frame is the weapon rarity. Otherwise the fixed
					// frame 10 is used, as in the full-size slot.
					m_Bg_LayoutImageView.SetUvTexture(
						  StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_slot_xxx")
						, param_wac.m_Weapon_Rarity
						, true
					);
					//----
				}
				else
				{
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
					// Weapon kind wins over character kind when both ids are zero or more. With
					// neither id set, the kind icon is disabled.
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
					// Shown only when the weapon image data number is zero or more and
					// SetUvTexture returns true; the frame is chosen by the weapon master id.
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
					// Shown only when the character image data number is zero or more and
					// SetUvTexture returns true; the frame is chosen by the character master id.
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
			if(bLocalDisp == true && param_wac != null)
			{
				// ランクポイント
				if(   param_wac.m_WeaponMasterId >= 0
				   && param_wac.m_Weapon_RankPoint > 0
				  )
				{
					// 表示
					m_WeaponRankPoint_LayoutAbsolute.SetEnable(true);
					// This slot has no view type, so rank points show whenever the entry has a
					// weapon and a positive value. For example, weapon id 12 with 3 points shows
					// 3, while a character-only entry hides the group.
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
				m_WeaponRankPoint_LayoutAbsolute.SetEnable(false);
				//----
			}

			// 支援ステータス
			if(param_wac != null)
			{
				// Both support elements update for any non-null parameter, whether it is a weapon
				// or a character. With param_wac null they keep their previous text and frame.
				m_SupportValue_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnitSupportValue", param_wac.GetSupportValue(m_SupportIndex));
				// The UV frame equals the support index. For example, index 2 selects frame 2 of
				// the support icon texture, matching GetSupportValue(2) above.
				m_SupportIndexIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_wep_support_st_xxx") ,m_SupportIndex, true);
			}
		}
		else
		{
			// The parameter is stored even when hiding, so m_Param_WAC tracks the last SetDisp
			// call.
			m_Param_WAC = a_param_wac;

			m_Bg_LayoutImageView.SetEnable(false);
		}

		// 終了
		return;
	}
};
