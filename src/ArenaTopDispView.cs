/*
 * Runs the arena top screen as a state machine that advances one step per ContMain call. DispStart
 * queues STEP_LOAD. Later frames then build the layout view, fetch the arena list and stamina
 * through the callback while asset bundles load, choose the list entries to show and organize
 * page, and reach VIEW_ACTION, where input is enabled. The public Req_* methods only create a
 * marker object; VIEW_ACTION serves one pending marker per frame in a fixed priority, and
 * StartRequest/RequestFix disable input and clear the served marker. Exit paths fill the caller's
 * result data and go through STEP_EXITSTART/STEP_EXITWAIT, which fade, wait for the layout and
 * bundle loading, then clear state back to NONE. Dialogs and the shop run inside STEP_DIALOGWAIT,
 * which sets the next step itself.
 */
using System.Collections.Generic;
using UnityEngine;

//========================================
// <summary>表示クラス</summary>
//========================================
public class ArenaTopDispView : IArenaTopLayoutDataView,ILayoutDataPowerValue,ILayoutDataReturnButton,ILayoutDataWeaponAndChara
{
	//================================================================================
	// 
	//================================================================================
	private enum eStep
	{
		/// <summary>
		/// DispStart and IsBusy treat NONE in both m_Step and m_StepReq as fully idle.
		/// </summary>
		NONE = 0,

		/// <summary>
		/// Exit, dialog and layout-manager steps; the dialog and layout managers set m_StepReq
		/// themselves while these are active.
		/// </summary>
		STEP_EXITSTART,
		STEP_EXITWAIT,
		STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,

		/// <summary>
		/// Display lifecycle, entered in this order from DispStart: load, init, fetch and choose
		/// data, then the interactive view.
		/// </summary>
		STEP_LOAD,
		STEP_INIT,
		VIEW_START,
		VIEW_ACTION,

		/// <summary>
		/// Request steps, each entered from VIEW_ACTION through StartRequest and left through
		/// RequestFix or a dialog.
		/// </summary>
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,
		REQ_UPDATESTAMINA,
		REQ_HELP,
		REQ_ORGANIZE,
		REQ_DECIDE,
		REQ_DECIDE_SHOP,
		REQ_DECIDE_SHOP_END,
		REQ_DECIDE_GO,
		REQ_DECIDE_CANCEL,
		REQ_RANK,
		REQ_INFO,
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,
		REQ_SHOP,
		REQ_SHOP_VIEW,
		REQ_SHOP_VIEW_END,
		REQ_BANNER,
		REQ_BANNER_YES,
		REQ_BANNER_NO,

		/// <summary>
		/// Handed to the dialog manager's constructor together with STEP_DIALOGWAIT.
		/// </summary>
		NUM,
	};
	//================================================================================
	//################################################################################
	public const string s_MyClassName = "ArenaTopDispView";                    // このクラスの名前
	//################################################################################
	
	private ArenaTopTool.ArenaTopWorkData m_WorkData;
	/// <summary>
	/// Caller-supplied object from DispStart; exit steps write success, scene change and list
	/// indexes into it, and every write is skipped when it is null.
	/// </summary>
	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;

	/// <summary>
	/// Built with STEP_DIALOGWAIT, so each StartDialog_* call returns that step, and the manager's
	/// Action_Main later writes the end step given to it.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;

	/// <summary>
	/// Recreated on every STEP_LOAD and bound to STEP_LAYOUTACTION.
	/// </summary>
	LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;

	/// <summary>
	/// Current step; ContMain copies m_StepReq into it at the start of the next frame, so every
	/// step change takes effect one frame later.
	/// </summary>
	eStep m_Step;
	/// <summary>
	/// Requested step, written by steps, dialogs, DispStart and the layout step manager.
	/// </summary>
	eStep m_StepReq;
	/// <summary>
	/// Sub-step inside the current step, reset to 0 whenever the step changes.
	/// </summary>
	int m_SubStep;
	/// <summary>
	/// Set to advance m_SubStep by one at the start of the next frame.
	/// </summary>
	bool m_SubStepReq;

	/// <summary>
	/// Kept so a SetLayer call made before the layout exists still applies when STEP_LOAD creates
	/// it.
	/// </summary>
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	ArenaTopLayoutDataView m_LayoutData;
	bool m_DispLayout;

	ComDisp2DLoadList m_ComDisp2DLoadList;
	/// <summary>
	/// -1 means no bundle load pending, 0 means loading (polled at the end of ContMain), 1 means
	/// the load finished.
	/// </summary>
	int m_DataReferenceItem_Step = -1;
    DataReferenceItem m_DataReferenceItem;

	/// <summary>
	/// Only declared here; no shown code reads or writes it.
	/// </summary>
	DataReferenceAssetBundle.LoadItem m_Banner_AssetBundle_LoadItem;

	/// <summary>
	/// Index into arena_list chosen in VIEW_START; -1 while none is chosen.
	/// </summary>
	int	m_Data_ListIndex = -1;
	/// <summary>
	/// Index into arrival_list chosen the same way; -1 while none is chosen.
	/// </summary>
	int m_Arrival_ListIndex = -1;

	/// <summary>
	/// Fade key used by STEP_EXITSTART; null makes that step skip the fade check and go straight to
	/// the wait.
	/// </summary>
	string m_Exit_FadeKey = null;
	/// <summary>
	/// Delay handed to the layout's DisableStart; the exit requests set -1.
	/// </summary>
	int m_Exit_DelayCount = 0;

	//========================================
	//
	//========================================
	public ArenaTopDispView(ArenaTopTool.ArenaTopWorkData a_workdata,ComDisp2DDefaultCallBack a_callback,Render2DManager.eLayer a_layer)
	{
		// Stores the shared work data and callback; the layout view itself is not built until
		// STEP_LOAD.
		m_WorkData = a_workdata;
		m_CallBack = a_callback;

		//-----------------------------
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		//-----------------------------

		m_Layer			= a_layer;	

		// Both layout objects stay null until STEP_LOAD runs.
		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// No layout exists yet, so this only resets flags, indexes and pending requests.
		EndStartClear();

        // ToString is not overridden in this class, so it yields the type name, which keys this
        // reference item.
        m_DataReferenceItem = new DataReferenceItem(ToString());

        // Four icon texture packs; their loading starts in STEP_INIT and their reference ends in
        // STEP_EXITWAIT.
        m_DataReferenceItem.Add("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
        m_DataReferenceItem.Add("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
        m_DataReferenceItem.Add("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
        m_DataReferenceItem.Add("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
	}

	//================================================================================
	// 
	//================================================================================

	//========================================
	//
	//========================================
	private delegate void Call_RequestFix();
	/// <summary>
	/// Disables layout input, replaces any stored fix callback with the given reset, and returns
	/// the target step for the caller to assign. The reset is not run yet, so the request marker
	/// stays non-null until RequestFix; REQ_DECIDE_GO depends on this to read the page index.
	/// </summary>
	private eStep StartRequest(eStep a_step_to,Call_RequestFix a_callback)
	{
		if(m_LayoutData!=null)
		{
			m_LayoutData.SetInput(false);
		}
		// Assigning null before += leaves exactly one callback in the delegate.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}

	//========================================
	//
	//========================================
	private Call_RequestFix m_Call_RequestFix;
	/// <summary>
	/// Runs the reset stored by StartRequest and clears it, then returns the next step. It must
	/// follow a StartRequest, because invoking a null delegate throws.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData!=null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}

	//========================================
	// リクエスト保存：サウンド
	//========================================
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		// Forwarded at once rather than queued.
		m_CallBack.PlaySound(a_sounddata);
	}

	/// <summary>
	/// Request markers carry no data; non-null means pending. A second call while one is pending
	/// does nothing, and the matching Reset clears it.
	/// </summary>
	private class Req_ReturnButton_Param {public Req_ReturnButton_Param(){}}
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	public void Req_ReturnButton()
	{
		if(m_Req_ReturnButton_Param==null){m_Req_ReturnButton_Param = new Req_ReturnButton_Param();}
	}

	private class Req_UpdateStamina_Param {public Req_UpdateStamina_Param(){}}
	private Req_UpdateStamina_Param m_Req_UpdateStamina_Param = null;
	private void Req_UpdateStamina_Reset()
	{
		m_Req_UpdateStamina_Param = null;
	}
	public void Req_UpdateStamina()
	{
		if(m_Req_UpdateStamina_Param==null){m_Req_UpdateStamina_Param = new Req_UpdateStamina_Param();}
	}


	/// <summary>
	/// Same marker pattern as the other requests; a pending help request is not among the markers
	/// cleared by EndStartClear.
	/// </summary>
	private class Req_Help_Param {public Req_Help_Param(){}}
	private Req_Help_Param m_Req_Help_Param = null;
	private void Req_Help_Reset()
	{
		m_Req_Help_Param = null;
	}
	public void Req_Help()
	{
		if(m_Req_Help_Param==null){m_Req_Help_Param = new Req_Help_Param();}
	}

	private class Req_Organize_Param {public Req_Organize_Param(){}}
	private Req_Organize_Param m_Req_Organize_Param = null;
	private void Req_Organize_Reset()
	{
		m_Req_Organize_Param = null;
	}
	public void Req_Organize()
	{
		if(m_Req_Organize_Param==null){m_Req_Organize_Param = new Req_Organize_Param();}
	}

	/// <summary>
	/// Carries the organize page index. The first call wins while pending: Req_Decide(2) followed
	/// by Req_Decide(5) keeps 2 until RequestFix resets it.
	/// </summary>
	private class Req_Decide_Param {
		public int m_Organize_PageIndex = -1;
		public Req_Decide_Param(int a_organize_pageindex){m_Organize_PageIndex = a_organize_pageindex;}}
	private Req_Decide_Param m_Req_Decide_Param = null;
	private void Req_Decide_Reset()
	{
		m_Req_Decide_Param = null;
	}
	public void Req_Decide(int a_organize_pageindex)
	{
		if(m_Req_Decide_Param==null){m_Req_Decide_Param = new Req_Decide_Param(a_organize_pageindex);}
	}


	private class Req_Rank_Param {public Req_Rank_Param(){}}
	private Req_Rank_Param m_Req_Rank_Param = null;
	private void Req_Rank_Reset()
	{
		m_Req_Rank_Param = null;
	}
	public void Req_Rank()
	{
		if(m_Req_Rank_Param==null){m_Req_Rank_Param = new Req_Rank_Param();}
	}

	private class Req_Info_Param {public Req_Info_Param(){}}
	private Req_Info_Param m_Req_Info_Param = null;
	private void Req_Info_Reset()
	{
		m_Req_Info_Param = null;
	}
	public void Req_Info()
	{
		if(m_Req_Info_Param==null){m_Req_Info_Param = new Req_Info_Param();}
	}


	private class Req_Shop_Param {public Req_Shop_Param(){}}
	private Req_Shop_Param m_Req_Shop_Param = null;
	private void Req_Shop_Reset()
	{
		m_Req_Shop_Param = null;
	}
	public void Req_Shop()
	{
		if(m_Req_Shop_Param==null){m_Req_Shop_Param = new Req_Shop_Param();}
	}

	private class Req_Banner_Param {public Req_Banner_Param(){}}
	private Req_Banner_Param m_Req_Banner_Param = null;
	private void Req_Banner_Reset()
	{
		m_Req_Banner_Param = null;
	}
	public void Req_Banner()
	{
		if(m_Req_Banner_Param==null){m_Req_Banner_Param = new Req_Banner_Param();}
	}

	//========================================
	// 開始時初期設定
	//========================================
	public void InitStart()
	{

	}

	//========================================
	// 解放
	//========================================
	public void SetFinish()
	{
		// Releases the layout and its step manager but leaves m_Step untouched.
		if(m_LayoutData!=null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	//========================================
	// 開始前に開始時の状態に戻す
	//========================================
	private void EndStartClear()
	{
		// Returns to the pre-start state. Finishing and dropping the layout makes the next
		// STEP_LOAD build a new one.
		m_DispLayout		= false;

		m_ResultData = null;

		m_Call_RequestFix = null;

		if(m_LayoutData!=null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
		m_ComDisp2DLoadList = null;

		// -1 marks both lists as having no chosen entry until VIEW_START picks one.
		m_Data_ListIndex = -1;
		m_Arrival_ListIndex = -1;

		//--------------------
		Req_ReturnButton_Reset();
		Req_UpdateStamina_Reset();
		Req_Organize_Reset();
		Req_Decide_Reset();
		Req_Rank_Reset();
		Req_Info_Reset();
		Req_Shop_Reset();
		Req_Banner_Reset();
	}

	//========================================
	// 入力無効を強制する
	//========================================
	public void SetMustDisableEvent(bool a_flag)
	{
		// Applied only to an existing layout; nothing is stored, so a call made before STEP_LOAD
		// has no effect on the view built later.
		if(m_LayoutData!=null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	//========================================
	// 
	//========================================
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// Stored first so a layout created later picks up the new layer.
		m_Layer = a_layer;
		if(m_LayoutData!=null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	//========================================
	// 
	//========================================
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Accepted only when fully idle, otherwise returns false with nothing changed.
		if(m_StepReq == eStep.NONE
		&& m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();
			// Assigned after EndStartClear, which nulls m_ResultData; the reverse order would lose
			// the caller's object.
			m_ResultData = a_resultdata;
			m_ComDisp2DLoadList = null;

			m_Data_ListIndex = -1;
			m_Arrival_ListIndex = -1;
			return true;
		}
		return false;
	}

	//========================================
	// 
	//========================================
	public bool IsBusy(bool a_complete_stop)
	{
		// Idle means not busy. During STEP_EXITWAIT this also reports not busy unless the caller
		// asks for a complete stop, so a caller can move on while the layout finishes disabling.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}
		else if(m_Step == eStep.STEP_EXITWAIT && !a_complete_stop)
		{
			return false;
		}
		return true;
	}

	//========================================
	// メインでの行動：Gui用
	//========================================
	public void ContGuiMain()
	{
		// The dialog's GUI pass runs before the layout's.
		m_DialogWindow.Action_GuiMain();

		if(m_LayoutData!=null)
		{
			m_LayoutData.ContGuiMain();
		}
	}


	//========================================
	// 毎コンテンツ毎のメイン
	//========================================
	public bool ContMain(bool a_uic_flag)
	{
		bool l_uic_flag = a_uic_flag;

		// The sub-step advance is applied before the step change, so a step change requested in
		// the same frame still restarts at sub-step 0.
		if(m_SubStepReq)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}

		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// Returns false only when idle; every active frame returns true at the end.
		if(m_Step == eStep.NONE)
		{
			return false;
		}

		//================================================================================
		// 
		//================================================================================
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch(m_Step)
		{

		case eStep.STEP_EXITSTART:
			// Sub-step 0 waits for any running fade, then asks the callback whether the exit fade
			// key applies and starts the layout's disable with the stored delay. If a fade was
			// started, sub-step 1 waits for it to end; otherwise the step goes straight to the
			// wait.
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}

				bool l_exec = false;
				if(m_Exit_FadeKey!=null)
				{
					m_CallBack.FadeCheck(false,m_Exit_FadeKey,ref l_exec);
					if(m_LayoutData!=null)
					{
						m_LayoutData.DisableStart(l_exec,m_Exit_DelayCount);
					}
				}
				else
				{

				}

				if(l_exec)
				{
					m_SubStepReq = true;
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}

				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;

		case eStep.STEP_EXITWAIT:
			// Waits for the layout to finish disabling, then waits while asset bundles are still
			// loading (state 0). A finished load (state 1) is reset to -1, and the step then
			// clears state and ends the reference taken in STEP_INIT.
			if (m_LayoutData != null && m_LayoutData.IsDisableNow())
			{
				break;
			}

			if (m_DataReferenceItem_Step < 0)
			{
			}
			else if (m_DataReferenceItem_Step == 0)
			{
				break;
			}
			else if (m_DataReferenceItem_Step == 1)
			{
                m_DataReferenceItem_Step = -1;
			}
			EndStartClear();
            DataReferenceCounter.EndReference(m_DataReferenceItem);
			m_StepReq = eStep.NONE;
			break;

		case eStep.STEP_DIALOGWAIT:
			// The dialog manager writes the dialog's end step into m_StepReq once the dialog
			// closes.
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;

		case eStep.STEP_LAYOUTACTION:
			if(m_LayoutDataStepManager!=null)
			{
				// Lets the layout step manager drive its own steps and choose the next one.
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;

		case eStep.STEP_LOAD:
			// Sub-step 0 builds the layout once, using a touch manager looked up by this class's
			// name. The step manager is rebuilt each time.
			if(m_SubStep == 0)
			{
				//---------------------------------
				if(m_LayoutData==null)
				{
					Layout2TouchManager l_Layout2TouchManager = null;
					m_CallBack.GetTouchManager(s_MyClassName,ref l_Layout2TouchManager);
					m_LayoutData = new ArenaTopLayoutDataView(m_WorkData,this,m_Layer,m_CallBack.GetLayoutItemCollector(),l_Layout2TouchManager);
					//---------------------------------
					m_LayoutData.InitStart();
				}
				//---------------------------------
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData,eStep.STEP_LAYOUTACTION);
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				// Sub-step 1 waits until no fade, no network work and no layout initialization is
				// in progress.
				if(Fader.ChkFadeNow())
				{
					break;
				}

				if(m_CallBack.IsBusy_Net())
				{
					break;
				}

				if(m_LayoutData!=null)
				{
					if(m_LayoutData.IsInitNow())
					{
						break;
					}
				}


				m_StepReq = eStep.STEP_INIT;
			}
			break;

		case eStep.STEP_INIT:
			if(m_SubStep == 0)
			{
				//----
				// リスト取得とスタミナ取得を強制的に入れる
				m_WorkData.need_arenalist = true;
				m_WorkData.need_stamina = true;

                // The reference is started before the bundle load. Setting state 0 makes the end
                // of ContMain poll LoadAssetBundle_Update every frame until it reports completion.
                DataReferenceCounter.StartReference(m_DataReferenceItem);

                m_DataReferenceItem.LoadAssetBundle_Start();
                m_DataReferenceItem_Step = 0;

                //================================================================================
                m_StepReq = eStep.VIEW_START;
            }
            break;
		// Also re-entered from stamina updates and shop ends with need_stamina set. Only flagged
		// fetches are issued, and each flag is cleared before its request, so one flag yields one
		// request.
		case eStep.VIEW_START:
			if(m_SubStep == 0)
			{
				//----
				if(m_WorkData.need_arenalist)
				{
					//----
					// まだ未取得
					m_WorkData.need_arenalist = false;
					m_CallBack.Req_ArenaTopNet_GetArenaList(new CallBackResultData(),m_WorkData);
				}
				//----
				if(m_WorkData.need_stamina)
				{
					//----
					// まだ未取得
					m_WorkData.need_stamina = false;
					m_CallBack.Req_ArenaTopNet_GetStamina(new CallBackResultData(),m_WorkData);
				}
				//----
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				//----
				if(m_CallBack.IsBusy_Net())
				{
					break;
				}

				//----
				m_Data_ListIndex = -1;
				// Keeps the first index: a list of three entries yields 0, and an empty list
				// leaves -1.
				for(int ii=0;ii<m_WorkData.arena_list.Count;ii++)
				{
					if(m_Data_ListIndex<0)
					{
						m_Data_ListIndex = ii;
					}
				}

				//--
				m_Arrival_ListIndex = -1;
				for(int ii=0;ii<m_WorkData.arrival_list.Count;ii++)
				{
					if(m_Arrival_ListIndex<0)
					{
						m_Arrival_ListIndex = ii;
					}
				}

				//----

				long l_rankevent_id = -1;

				if(0<=m_Data_ListIndex && m_Data_ListIndex<m_WorkData.arena_list.Count)
				{
					l_rankevent_id = m_WorkData.arena_list[m_Data_ListIndex].rankevent_id;
				}

				// Requests the info window when the chosen entry's rankevent_id is non-negative
				// and differs from the saved ComOption.ArenaRegulationId. For example, saved 7 and
				// entry 9 opens it; once REQ_INFO_VIEW_END saves 9, that entry no longer opens it.
				if((ComOption.ArenaRegulationId!=l_rankevent_id)
				&& (l_rankevent_id>=0L)
				&& (m_Data_ListIndex>=0))
				{
					//----
					// バトル詳細を更新
					m_WorkData.need_open_infowindow = true;
				}


				//----
				m_SubStepReq = true;
			}
			else if(m_SubStep == 2)
			{
				// Sub-step 2 waits again for fades and for the fetches issued in sub-step 0.
				if(Fader.ChkFadeNow())
				{
					break;
				}

				if(m_CallBack.IsBusy_Net())
				{
					break;
				}

				//================================================================================
				// 
				//================================================================================
				if(m_LayoutData!=null)
				{
					//---------------------------------
					if(m_WorkData.current_organize_pageindex<0L)
					{
						//----
						// 現在のページインデックスを保存しているのが Dataのインデックスと合っているならそれ
						ArenaTopTool.ArenaListItem l_data = null;
						if(m_Data_ListIndex>=0)
						{
							l_data = m_WorkData.arena_list[m_Data_ListIndex];
						}

						if(l_data!=null)
						{
							m_WorkData.current_organize_pageindex = l_data.last_organize_pageindex;
						
							//------------------------
							// 中身がクリアされている場合は未設定として扱う
							bool l_chk = false;
							if(m_WorkData.current_organize_pageindex>=0L)
							{
								var l_org  = ComUser.GetOrgData((int)m_WorkData.current_organize_pageindex);
								for(int chara_index = 0;chara_index<5;chara_index++)
								{
									long l_chr_id = l_org.GetCharaId(chara_index);
									if(l_chr_id>=0L)
									{
										l_chk = true;
									}
								}
							}

							if(!l_chk)
							{
								m_WorkData.current_organize_pageindex=-1L;
							}
						}
					}

					//----
					// それ以外はデフォルトを参照
					if(m_WorkData.current_organize_pageindex<0L)
					{
						// Falls back to the user's current organize page, then to 0 if that is
						// still negative.
						m_WorkData.current_organize_pageindex = ComUser.GetOrgCurrentPage();
					}
					//----
					// 一応
					if(m_WorkData.current_organize_pageindex<0L)
					{
						m_WorkData.current_organize_pageindex = 0L;
					}
					// Shows the layout with the chosen entries; -1 indexes are passed through as
					// they are.
					m_LayoutData.SetDisp(true,m_Data_ListIndex,m_Arrival_ListIndex);
				}

				//--------------------
				if(m_DispLayout==false)
				{
					//--------------------
					m_DispLayout = true;
				}
				// Leaving for VIEW_ACTION also restarts its sub-steps, so its fade-in check runs
				// again.
				m_StepReq = eStep.VIEW_ACTION;
			}
			break;

		case eStep.VIEW_ACTION:
			// Sub-step 0 fades in when FADEKEY_VIEW applies and the screen is faded out. Sub-step
			// 1 enables input only when no tutorial is running or requested, retrying every frame
			// until then.
			if(m_SubStep == 0)
			{
				bool l_hit = false;
				m_CallBack.FadeCheck(true,"FADEKEY_VIEW",ref l_hit);
				if(l_hit && Fader.ChkFadeOut())
				{
					Fader.StartFadeIn();
				}
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				if(ArenaTopTutorial.s_tuto || ArenaTopTutorial.s_tutoreq)
				{
				}
				else
				{
					if(m_LayoutData!=null)
					{
						m_LayoutData.SetInput(true);
					}

					m_SubStepReq = true;
				}
			}


			//================================================================================
			// 
			//================================================================================

			//----
			// デバック画面のジャンプ
			if(ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				//----
				// 不正検知デバック画面への動線は強制で戻る
				Req_ReturnButton();
			}

			//----
			// 各処理のトリガー

			if(ComUser.GetSortieArenaPointAddRestTime()==0L
			|| m_WorkData.need_stamina)
			{
				if(ArenaTopTutorial.s_tuto || ArenaTopTutorial.s_tutoreq)
				{
				}
				else
				{
					Req_UpdateStamina();
				}
			}

            // The icon load finished while the view was active, so the state goes back to idle.
            if (m_DataReferenceItem_Step == 1)
            {
                m_DataReferenceItem_Step = -1;
            }

			//================================================================================
			// ウィンドウ等
			//================================================================================
			if(ArenaTopTutorial.s_tuto || ArenaTopTutorial.s_tutoreq)
			{
			}
			else
			{
				// Keeps re-queuing the info request each frame until REQ_INFO_VIEW_END clears
				// need_open_infowindow.
				if(m_WorkData.need_open_infowindow)
				{
					Req_Info();
				}
			}

			//================================================================================
			// 各処理のシフト
			//================================================================================
			if(m_Req_ReturnButton_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON,Req_ReturnButton_Reset);
			}
			else if(m_Req_UpdateStamina_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_UPDATESTAMINA,Req_UpdateStamina_Reset);
			}
			else if(m_Req_Help_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_HELP,Req_Help_Reset);
			}
			else if(m_Req_Organize_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_ORGANIZE,Req_Organize_Reset);
			}
			else if(m_Req_Decide_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_DECIDE,Req_Decide_Reset);
			}
			else if(m_Req_Rank_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_RANK,Req_Rank_Reset);
			}
			else if(m_Req_Info_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_INFO,Req_Info_Reset);
			}
			else if(m_Req_Shop_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_SHOP,Req_Shop_Reset);
			}
			else if(m_Req_Banner_Param!=null)
			{
				m_StepReq = StartRequest(eStep.REQ_BANNER,Req_Banner_Reset);
			}

			break;



		// Passes through one frame with m_DispLayout cleared before the exit is set up.
		case eStep.REQ_RETURNBUTTON:
			//----
			// 一瞬で切り替わると気になるので
			if(m_DispLayout)
			{
				//----
				m_DispLayout = false;
			}

			//----
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;

		case eStep.REQ_RETURNBUTTON_WAIT:
			// Successful exit with no scene change written, so scenechange keeps whatever the
			// caller's object held.
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;						// いまは即表示
			if(m_ResultData!=null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;

		case eStep.REQ_UPDATESTAMINA:
			// Flags the stamina fetch and returns to VIEW_START, which also re-chooses entries and
			// re-shows the layout.
			m_WorkData.need_stamina = true;
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;


		case eStep.REQ_HELP:
			// Sets the tutorial request flag; back in VIEW_ACTION, sub-step 1 then keeps input
			// disabled while it stays set.
			ArenaTopTutorial.s_tutoreq = true;
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;


		// Exits toward the organize view.
		case eStep.REQ_ORGANIZE:
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;						// いまは即表示
			if(m_ResultData!=null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.Organize_View;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;




		case eStep.REQ_DECIDE:
			// Compares the sum of the remaining points and the arena item check with the entry's
			// usepoint. With 2 points, 1 item and a usepoint of 3 the battle starts; with a
			// usepoint of 4 a Yes/No dialog opens, where Yes leads to the shop and No cancels.
			if((ComUser.SortieArenaPointRest+ComUser.ChkItemArenaItem()) >= m_WorkData.arena_list[m_Data_ListIndex].usepoint)
			{
				m_StepReq = eStep.REQ_DECIDE_GO;
			}
			else
			{
				m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_DECIDE_SHOP,eStep.REQ_DECIDE_CANCEL,
																 new Label_Id_And_Args(1468)
																,Render2DManager.eLayer.TOP
																,null
																,ComSound.eSeList.NONE
																,ComSound.eSeList.NONE
																);
			}
			break;

		case eStep.REQ_DECIDE_SHOP:
			// need_stamina is flagged so that VIEW_START refetches stamina after the shop closes.
			m_StepReq = m_DialogWindow.StartDialog_Shop(eStep.REQ_DECIDE_SHOP_END
				,ComShop.eShopType.ALL
				,ComShop.eTabType.ARENA
				,null
			);
			//----
			m_WorkData.need_stamina = true;
			break;

		case eStep.REQ_DECIDE_SHOP_END:
			// RequestFix here clears the decide request, and VIEW_START reloads the view.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		// Reads m_Req_Decide_Param before RequestFix resets it; swapping the order would read a
		// null marker.
		case eStep.REQ_DECIDE_GO:
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;						// いまは即表示
			if(m_ResultData!=null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.ArenaMain;

				m_ResultData.result_indexlist = new Dictionary<string, int>();
				m_ResultData.result_indexlist["arena_listindex"] = m_Data_ListIndex;
				m_ResultData.result_indexlist["organize_pageindex"] = m_Req_Decide_Param.m_Organize_PageIndex;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;

		// Clears the decide request without leaving the screen.
		case eStep.REQ_DECIDE_CANCEL:
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;





		// Exits to the rank screen with both chosen indexes.
		case eStep.REQ_RANK:
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;						// いまは即表示
			if(m_ResultData!=null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.ArenaRank;

				m_ResultData.result_indexlist = new Dictionary<string, int>();
				m_ResultData.result_indexlist["arena_listindex"] = m_Data_ListIndex;
				m_ResultData.result_indexlist["arrival_listindex"] = m_Arrival_ListIndex;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;

		// Passes through one frame before the dialog opens.
		case eStep.REQ_INFO:
			m_StepReq = eStep.REQ_INFO_VIEW;
			break;
		case eStep.REQ_INFO_VIEW:
			{
				string l_str;
				// The chosen entry's regulation list is formatted into the dialog body.
				l_str = LayoutDataTool.TextFormatConvert("TextFormat_ArenaTop_LongInfo",m_WorkData.arena_list[m_Data_ListIndex].regulation_list);
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								 eStep.REQ_INFO_VIEW_END,
								 new Label_Id_And_Args(1472),
								 new Label_Id_And_Args(0,l_str),
								 Render2DManager.eLayer.TOP,
								 null
								);
			}
			break;

		// Saves the shown event id so that VIEW_START stops requesting the window for this entry.
		case eStep.REQ_INFO_VIEW_END:
			{
				//----
				// ここでバトルを表示していることを保存
				long l_rankevent_id = -1;

				if(0<=m_Data_ListIndex && m_Data_ListIndex<m_WorkData.arena_list.Count)
				{
					l_rankevent_id = m_WorkData.arena_list[m_Data_ListIndex].rankevent_id;
				}

				if(ComOption.ArenaRegulationId!=l_rankevent_id)
				{
					ComOption.ArenaRegulationId = (int)l_rankevent_id;
					ComOption.ContSave();
				}
			}
			// Cleared here; otherwise VIEW_ACTION would queue Req_Info again on the next frame.
			m_WorkData.need_open_infowindow = false;
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;


		case eStep.REQ_SHOP:
			m_StepReq = eStep.REQ_SHOP_VIEW;
			break;
		// Opens the arena shop tab and flags a stamina refetch for when it closes.
		case eStep.REQ_SHOP_VIEW:
			m_StepReq = m_DialogWindow.StartDialog_Shop(eStep.REQ_SHOP_VIEW_END
				,ComShop.eShopType.ALL
				,ComShop.eTabType.ARENA
				,null
			);
			m_WorkData.need_stamina = true;
			break;
		case eStep.REQ_SHOP_VIEW_END:
			// Returns through VIEW_START, so the refetch flagged above is performed.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		case eStep.REQ_BANNER:
			// A banner_trantype of 1 asks for confirmation before opening a browser; any other
			// value exits to the gacha view with the chosen entry index.
			if(m_WorkData.arena_list[m_Data_ListIndex].banner_trantype==1L)
			{
				m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_BANNER_YES,eStep.REQ_BANNER_NO,
								 new Label_Id_And_Args(76,null)
								,Render2DManager.eLayer.TOP
								,new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM)
								,ComSound.eSeList.NONE
								,ComSound.eSeList.NONE
								);
			}
			else
			{
				//----
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;						// いまは即表示
				if(m_ResultData!=null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Gacha_View;

					m_ResultData.result_indexlist = new Dictionary<string, int>();
					m_ResultData.result_indexlist["arena_listindex"] = m_Data_ListIndex;
				}

				//----
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;
		case eStep.REQ_BANNER_YES:
			{
				// Opens the common teaser URL prefix joined with the entry's path, only when the
				// path is non-empty; both answers then return to VIEW_ACTION.
				string l_url = m_WorkData.arena_list[m_Data_ListIndex].banner_url;
				if(l_url!=null && l_url.Length>0)
				{
					ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetTeaserSiteCommonUrl()+l_url);
				}
			}

			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;
		case eStep.REQ_BANNER_NO:
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;
		}

		// Runs every active frame after the step logic, whatever the step.
		if(m_LayoutData!=null)
		{
			m_LayoutData.ContMain(l_uic_flag);
		}

		m_CallBack.ContNetMain();

        // Polls the icon bundle load started in STEP_INIT until it reports completion.
        if (m_DataReferenceItem_Step == 0)
        {
            if (m_DataReferenceItem.LoadAssetBundle_Update())
            {
                m_DataReferenceItem_Step = 1;
            }
        }

		return true;
	}

}
