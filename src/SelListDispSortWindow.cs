/*
 * Drives a sort-choice window through a step machine. DispStart stores the sort item types, label
 * formats, flat sort-type table and current sort type, then requests STEP_LOAD. The owner then
 * calls ContMain each frame and ContGuiMain for GUI work. Those calls build the layout, show it
 * with the current choice marked, and wait for a return or select request recorded by
 * Req_ReturnButton or Req_Select. A picked-up request disables input, fills the result data and
 * leads through STEP_EXITSTART and STEP_EXITWAIT, which end in EndStartClear so DispStart can be
 * accepted again.
 */
using System.Collections.Generic;

public class SelListDispSortWindow : ILayoutDataReturnButton
				,ISelListLayoutDataSortWindow
{
	//================================================================
	//定数
	public const string s_MyClassName = "SelListDispSortWindow";	

	private enum eStep : int
	{
		NONE = 0,
		STEP_EXITSTART = 1,
		STEP_EXITWAIT = 2,
		STEP_DIALOGWAIT = 3,
		STEP_LAYOUTACTION = 4,
		STEP_LOAD = 5,
		STEP_INIT = 6,
		VIEW_START = 7,
		VIEW_ACTION = 8,
		REQ_RETURNBUTTON = 9,
		REQ_RETURNBUTTON_WAIT = 10,
		REQ_SELECT = 11,
		NUM = 12,
	}

	//================================================================
	//関数
	//================================================================
	//----------------------------------------------------------------
	//----------------------------------------------------------------

	private SelListTool.SelListWorkData m_WorkData;

	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;

	private LayoutData_DialogStepManager<eStep> m_DialogWindow;
	
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;
	
	//画面管理
	private eStep m_Step    = eStep.NONE;
	/// <summary>
	/// Steps change only by writing m_StepReq; ContMain copies it into m_Step at the start of its
	/// next call and resets m_SubStep to 0, so a new step begins one call later.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep;
	/// <summary>
	/// When set, the next ContMain call advances m_SubStep by one before the step switch runs.
	/// </summary>
	private bool m_SubStepReq;
	
	private SelListLayoutDataSortWindow m_LayoutData;

	private bool m_DispLayout;

	/// <summary>
	/// A null key skips the fade check and the layout disable in STEP_EXITSTART; the request steps
	/// set it to "FADEKEY_NONE" with a delay count of -1.
	/// </summary>
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount = 0;

	//----------------------------------------------------------------
	//----------------------------------------------------------------
	//リクエスト待機管理用
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset for the request being handled; RequestFix runs it once the result has been
	/// written.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;
	/// <summary>
	/// Clearing before adding keeps exactly one callback, so an earlier pending reset is dropped;
	/// the caller stores the returned step in m_StepReq.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	/// <summary>
	/// The delegate is invoked without a null check, so a StartRequest call must come first.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	
	//リクエスト一覧
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}
	//================================================================
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	
	/// <summary>
	/// Each sort item owns three consecutive entries of m_SortTypeList, starting at index*3; for
	/// example item 2 uses entries 6, 7 and 8.
	/// </summary>
	private int[]   m_SortItemType;
	private string[]m_SortItemName_TextFormat;
	private int[] m_SortTypeList;
	private int m_CurrentSortType = -1;
	
	//----------------------------------------------------------------
	public SelListDispSortWindow(
	SelListTool.SelListWorkData a_workdata
	,ComDisp2DDefaultCallBack a_callback
	,Render2DManager.eLayer a_layer
	)
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		
		// The dialog manager gets STEP_DIALOGWAIT as its waiting step and can write m_StepReq from
		// within that step.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(
		m_CallBack
		,eStep.NUM
		,eStep.STEP_DIALOGWAIT
		);
		
		m_Layer = a_layer;
	
		//GUIのレイアウト管理
		m_LayoutData = null;
		m_LayoutDataStepManager = null;
	
		//画面管理
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		//後始末
		EndStartClear();
	}
	
	//ボタンコールバックなどの選択したデータ受け渡し用のデータクラス
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	/// <summary>
	/// A second call while one return request is pending changes nothing.
	/// </summary>
	public void Req_ReturnButton()
	{
		if(m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	private class Req_Select_Param
	{
		public int m_Index = -1;
		public int m_SubIndex = -1;
		public Req_Select_Param(int a_index,int a_sub_index)
		{
			m_Index = a_index;
			m_SubIndex = a_sub_index;
		}
	}
	private Req_Select_Param m_Req_Select_Param = null;
	private void Req_Select_Reset()
	{
		m_Req_Select_Param = null;
	}
	/// <summary>
	/// The first selection is kept until Req_Select_Reset; later calls before that are ignored.
	/// </summary>
	public void Req_Select(int a_index,int a_sub_index)
	{
		if(m_Req_Select_Param == null)
		{
			m_Req_Select_Param = new Req_Select_Param(a_index,a_sub_index);
		}
	}

	public void InitStart()
	{
	}
	//----------------------------------------------------------------
	public void SetFinish()
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}

		m_LayoutDataStepManager = null;
	}
	//----------------------------------------------------------------
	private void EndStartClear()
	{
		m_DispLayout = false;
		
		m_ResultData = null;
		
		m_Call_RequestFix = null;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		m_SortItemType = null;
		m_SortItemName_TextFormat = null;
		m_SortTypeList = null;
		m_CurrentSortType = -1;

		Req_ReturnButton_Reset();
		Req_Select_Reset();
	}
	//----------------------------------------------------------------
	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData == null){return;}
		
		m_LayoutData.SetMustDisableEvent(a_flag);
	}
	//----------------------------------------------------------------
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	
		if(m_LayoutData == null){return;}
		
		m_LayoutData.SetLayer(a_layer);
	}
	//----------------------------------------------------------------
	//----------------------------------------------------------------
	//直接外から呼ばれるAPI=============================================================
	//----------------------------------------------------------------
	//----------------------------------------------------------------
	public bool  DispStart(
	CallBackResultData a_resultdata
	,int[]   a_sortitemtype
	,string[]a_sortitemname_textformat
	,int[] a_sorttypelist
	,int a_current_sorttype
	)
	{
		// Accepted only when the window is idle with no step pending; otherwise it returns false
		// and stores nothing. The arrays are kept as given, not copied.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();

			m_ResultData = a_resultdata;

			m_SortItemType = a_sortitemtype;
			m_SortItemName_TextFormat = a_sortitemname_textformat;
			m_SortTypeList = a_sorttypelist;
			m_CurrentSortType = a_current_sorttype;
			
			return true;
		}

		return false;
	}
	//----------------------------------------------------------------
	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE){return false;}
		
		// While the layout is still disabling, the window counts as busy only when the caller asks
		// for a complete stop.
		if(m_Step == eStep.STEP_EXITWAIT)
		{
			if(!a_complete_stop){return false;}
		}
		
		return true;
	}
	
	//----------------------------------------------------------------
	public void ContGuiMain()
	{
		//非同期で何かが始まる場合はこっち
		m_DialogWindow.Action_GuiMain();

		if(m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}
	//----------------------------------------------------------------
	public bool ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		if(m_SubStepReq)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}
		
		// Applying the substep advance before the step change means a step switch always starts
		// its new step at substep 0.
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		//-----------------------------------------------
		if(m_Step == eStep.NONE){return false;}
		
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		//-----------------------------------------------
		switch(m_Step)
		{
		case eStep.STEP_EXITSTART:
			// Waits for any running fade; with a fade key it asks the callback whether a fade
			// applies and starts the layout disable with the stored delay. A valid fade goes
			// through substep 1, which waits for the fade to end; otherwise the exit moves
			// straight to STEP_EXITWAIT.
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}

				bool fade_valid = false;
				if(m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false ,m_Exit_FadeKey ,ref fade_valid);
		
					if(m_LayoutData != null)
					{
						m_LayoutData.DisableStart(fade_valid ,m_Exit_DelayCount);
					}
				}
				
				if(fade_valid)
				{
					m_SubStepReq = true;
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else
			if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}

				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;

		case eStep.STEP_EXITWAIT:
			// Stays here until the layout reports that its disable is over, then clears everything
			// and returns to NONE.
			if(m_LayoutData != null)
			{
				if(m_LayoutData.IsDisableNow())
				{
					break;
				}
			}

			//連続使用に対応した状態で終了する
			{
				EndStartClear();
				m_StepReq = eStep.NONE;
			}
			break;

		//================================================================
		case eStep.STEP_DIALOGWAIT:
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;
		case eStep.STEP_LAYOUTACTION:
			if(m_LayoutDataStepManager != null)
			{
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;
		
		case eStep.STEP_LOAD:
			if(m_SubStep == 0)
			{
				// The layout is built only when none exists, but the step manager is replaced each
				// time this substep runs.
				if(m_LayoutData == null)
				{
					Layout2TouchManager touchmane = null;
					m_CallBack.GetTouchManager(s_MyClassName ,ref touchmane);
					m_LayoutData = new SelListLayoutDataSortWindow(
					m_WorkData
					,this
					,m_Layer
					,m_CallBack.GetLayoutItemCollector()
					,touchmane
					);

					m_LayoutData.InitStart();
				}
	
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData,eStep.STEP_LAYOUTACTION);
			
				m_SubStepReq = true;
			}
			else
			if(m_SubStep == 1)
			{
				// Moves on only when no fade is running, the network is idle and the layout has
				// finished initializing.
				if(Fader.ChkFadeNow()){break;}
				
				if(m_CallBack.IsBusy_Net()){break;}
				
				if(m_LayoutData != null)
				{
					if(m_LayoutData.IsInitNow()){break;}
				}
				
				m_StepReq = eStep.STEP_INIT;
			}
			break;
		
		case eStep.STEP_INIT:
			if(m_SubStep == 0)
			{
				m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN));
				m_StepReq = eStep.VIEW_START;
			}
			break;

		case eStep.VIEW_START:
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow()){break;}
				if(m_CallBack.IsBusy_Net()){break;}
				
				int sort_index =  -1;
				int sort_sub_index = -1;
				// Type 0 items match only their third entry (sub index 2); type 1 items match
				// their first or second entry. Later matches overwrite earlier ones, and with no
				// match both stay -1. Example: current 5, types {0,1}, list {3,4,9,5,6,7}: item 0
				// checks 9, item 1 finds 5 at entry 3, giving index 1, sub 0.
				for(int i = 0;i < m_SortItemType.Length;i++)
				{
					//要素ごとの純粋昇降。逆論理和昇降
					if(m_SortItemType[i] == 0)
					{
						if(m_SortTypeList[(i * 3) + 2] == m_CurrentSortType)
						{
							sort_index = i;
							sort_sub_index = 2;
						}
					}
					else
					if(m_SortItemType[i] == 1)
					{
						if(m_SortTypeList[(i * 3) + 0] == m_CurrentSortType)
						{
							sort_index = i;
							sort_sub_index = 0;
						}
						if(m_SortTypeList[(i * 3) + 1] == m_CurrentSortType)
						{
							sort_index = i;
							sort_sub_index = 1;
						}
					}
				}
				
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp(
					true
					,m_SortItemType
					,m_SortItemName_TextFormat
					,sort_index
					,sort_sub_index
					);
				}

				if(!m_DispLayout)
				{
					m_DispLayout = true;
				}

				m_StepReq = eStep.VIEW_ACTION;
			}
			break;
			
		case eStep.VIEW_ACTION:
			// Substep 0 runs once: it fades in only if the view fade is valid and the screen is
			// faded out, then enables input. The request checks below run on every call while in
			// this step.
			if(m_SubStep == 0)
			{
				bool fade_valid = false;
				m_CallBack.FadeCheck(true ,"FADEKEY_VIEW" ,ref fade_valid);

				if(fade_valid)
				if(Fader.ChkFadeOut())
				{
					Fader.StartFadeIn();
				}
				
				if(m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}
				
				m_SubStepReq = true;
			}
			
			// An error-page jump is handled as a return request.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				Req_ReturnButton();
			}
			
			// The return request is checked first, so it wins when a selection is pending too.
			if(m_Req_ReturnButton_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON ,Req_ReturnButton_Reset);
			}
			else
			if(m_Req_Select_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_SELECT ,Req_Select_Reset);
			}
			break;

		case eStep.REQ_RETURNBUTTON:
			//レイアウト削除開始や情報クリアなど

			if(m_DispLayout)
			{
				m_DispLayout = false;
			}
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}

			//保留していたリクエストを出す
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;
		
		case eStep.REQ_SELECT:
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.Message_Data;
				m_ResultData.result_indexlist = new Dictionary<string,int>();
				
				// A sub index of 0 or more picks that entry directly; a negative one picks the
				// item's third entry, e.g. index 1 with sub -1 gives entry 5. The parameter is
				// read before RequestFix, whose reset sets it to null.
				if(m_Req_Select_Param.m_SubIndex >= 0)
				{
					//純粋に指定の昇降のまま変更
					m_ResultData.result_indexlist["sorttype"] =
					m_SortTypeList[(m_Req_Select_Param.m_Index * 3) + m_Req_Select_Param.m_SubIndex];
				}
				else
				{
					//要素の選択時は内部的に登録されている内で逆昇降の方向にリストを変更させる。
					m_ResultData.result_indexlist["sorttype"] =
					m_SortTypeList[(m_Req_Select_Param.m_Index * 3) + 2];
				}
			}
			
			//保留していたリクエストを出す
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;
		}
		
		// The layout's own update runs after the step logic on every active call, followed by the
		// callback's network update.
		if(m_LayoutData != null)
		{
			m_LayoutData.ContMain(uic_flag);
		}

		m_CallBack.ContNetMain();

		return true;
	}//ContMain
	//----------------------------------------------------------------
}//SelListDispSortWindow
