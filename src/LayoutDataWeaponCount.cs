//*************************************************************
// 武器所持数
//*************************************************************

using UnityEngine;


//=============================================================
/**
 * @class LayoutDataWeaponCount
 */
//-------------------------------------------------------------
public class LayoutDataWeaponCount : IComDispLayoutDataInterface
{
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Receives Req_WeaponMax when the plus button is pressed.
	/// </summary>
	private ILayoutDataWeaponCount m_CallBack;
	private ILayoutDataWorkData m_WorkData;

	// メンバ
	private LayoutImageButton m_Decide_LayoutImageButton;
	/// <summary>
	/// Looping effect shown with the plus button. SetDisp restarts its loop only when the screen's
	/// SetDisp returns true.
	/// </summary>
	private LayoutSwfView m_Decide_LayoutSwfView;
	private LayoutTextView m_Value_LayoutTextView;
	/// <summary>
	/// Last owned-weapon count written to the text. The value -1 means nothing has been written
	/// yet, so ContMain's first comparison differs from any count of zero or more.
	/// </summary>
	private long m_Value_Count = -1;
	private LayoutTextView m_Base_LayoutTextView;
	/// <summary>
	/// Last capacity written to the text, with the same -1 rule as m_Value_Count.
	/// </summary>
	private long m_Base_Count = -1;

	/// <summary>
	/// Name handed in by the caller. The screen itself is keyed by the type's full name, not by
	/// this value.
	/// </summary>
	private string m_MyClassName = string.Empty;

	//=========================================================
	/**
	 * @brief コンストラクタ
	 */
	//---------------------------------------------------------
	public LayoutDataWeaponCount(ILayoutDataWorkData a_workdata, ILayoutDataWeaponCount a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, string a_classname)
	{
		//============
		// 初期化
		//------------

		// ワーク
		m_WorkData = a_workdata;

		// This clear runs before the screen exists. It touches only the view fields and the cached
		// counts.
		this.InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		// コールバック
		m_CallBack = a_callback;

		// コレクター
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
		m_MyClassName = a_classname;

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
		// Views are finished through their ref fields and both caches return to -1, so the next
		// DispNow frame rewrites both texts.
		InstanceDeleter.SetFinish(ref m_Decide_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Decide_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Value_LayoutTextView);
		m_Value_Count = -1;
		InstanceDeleter.SetFinish(ref m_Base_LayoutTextView);
		m_Base_Count = -1;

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
		// The screen is finished first, then the fields and caches are cleared.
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

		// Loads the capacity header layout with one texture pack and its matching UV list.
		m_LayoutScreen.InitStart(
			  "common_hd_capa_layout"
			, new string[] {
				"common_hd_pack"
			}
			, new string[] {
				"common_hd_pack_uvlist"
			}
			, LayoutScreen.GuiType.Off
		);

		// Plus button. A press plays the YES sound and calls cbButtonDecide, which forwards to
		// m_CallBack; DECIDE is the event name given to the button.
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			  null
			, null
			, "btn_common_hd_capa_plus"
			, "btn"
			, true
			, this.cbButtonDecide
			, new CallBackSoundData(ComSound.eSeList.YES)
			, "DECIDE"
		);
		// Effect view built from the header animation table and the sprite pack id given here.
		m_Decide_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
			  null
			, null
			, null
			, "common_hd_pbtn_eff"
			, "COMMON_HD_PBTN_EFF"
			, true
			, typeof(nsCOMMON_HD.common_hd_anm_data.eCOMMON_HD_ANM_DATA)
			, nsCOMMON_HD.common_hd_anm_data.AnmList
			, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_HD_SWF_PACK
		);
		// The loop range is set with arguments 0 and 1 and started at once, so the effect runs
		// from init onward.
		m_Decide_LayoutSwfView.SetLabel_Loop(0, 1);
		m_Decide_LayoutSwfView.Play_Loop();

		m_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
			  null
			, null
			, null
			, "tx_common_hd_capa_c"
			, true
		);
		// Each cache is reset to -1 right after its text is created, so the first count written
		// always counts as a change.
		m_Value_Count = -1;

		m_Base_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
			  null
			, null
			, null
			, "tx_common_hd_capa_p"
			, true
		);
		m_Base_Count = -1;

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

		bool bWork = false;
		// bWork receives whether the reported phase still has pending work.
		switch(m_LayoutScreen.GetContMainState(ref bWork))
		{
			//------------
		case LayoutScreen.ContMainState.InitNow:
			// The init phase is closed here once no init work remains.
			if(bWork == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
				//----

				// 終了
			}
			break;
			//------------
		case LayoutScreen.ContMainState.DisableNow:
			// The disable phase is closed the same way.
			if(bWork == false)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
				//----

				// 終了
			}
			break;
			//------------
		case LayoutScreen.ContMainState.DispNow:
			// 表示中

			// 個数
			if(m_Value_Count != ComUser.OwnerWeaponNum
			   || m_Base_Count != ComUser.OwnerWeaponMax
			  )
			{
				// Value
				{
					// While displayed, both texts are redrawn only when the owned count or the
					// capacity differs from its cache. For example, with a cache of 120/150 and
					// 121 now owned, both texts are rewritten as 121 and 150.
					m_Value_Count = ComUser.OwnerWeaponNum;
					m_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueNumber", m_Value_Count);
					//----
				}

				// Base
				{
					m_Base_Count = ComUser.OwnerWeaponMax;
					m_Base_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BaseNumber", m_Base_Count);
					//----
				}
			}

			break;
		}

		// The screen's own update runs every frame, after any phase change or text refresh above.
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
	 * @brief 表示セットアップ
	 */
	//---------------------------------------------------------
	public void SetDisp(bool a_disp)
	{
		// True only when the screen's SetDisp returns true, and only then is the effect loop
		// restarted. Hiding does nothing beyond SetDispOff, so the button and effect keep their
		// enable state.
		bool bSetUpFlag = false;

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
				bSetUpFlag = true;
			}
		}

		//------------
		if(a_disp == true)
		{
			// 決定
			{
				// The button, its parent and its active state are all re-enabled on every show.
				m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
				m_Decide_LayoutSwfView.SetEnable(true);
				// The effect is replayed only when the screen reported setup. Otherwise the loop
				// keeps its current playback.
				if(bSetUpFlag == true)
				{
					m_Decide_LayoutSwfView.Play_Loop();
				}
			}

			// 個数
			m_Value_Count = ComUser.OwnerWeaponNum;
			// The counts are written on every show, not only on change, and the caches are updated
			// too. ContMain then skips the redraw on following frames while nothing changes.
			m_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueNumber", m_Value_Count);

			m_Base_Count = ComUser.OwnerWeaponMax;
			m_Base_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BaseNumber", m_Base_Count);
		}
		else
		{
			// 非表示
		}

		// 終了
		return;
	}


//////////////////////////////


	//=========================================================
	/**
	 * @brief ボタンコールバック
	 */
	//---------------------------------------------------------
	private void cbButtonDecide()
	{
		//============
		// 超過機能へ
		//------------

		// コールバック
		m_CallBack.Req_WeaponMax();
		//----

		// 終了
		return;
	}
}
