/*
 * Runs a scripted tutorial on the selection list screen, one step per call to ContMainAfter. In
 * INIT it reads the shared drama state from CollectorCommand. When that state matches one of two
 * known values, it loads the matching command script and switches to ACTION. ACTION walks the
 * script through a CollectorCommand built on the stored LayoutItemCollector, then drops the script
 * and returns to INIT when it ends or an error page is requested.
 */
using UnityEngine;
/**
	@brief			選択画面 チュートリアル用クラス
*/
public class SelListTutorial
{
	private enum eStep{
		NONE = 0,
		INIT,
		ACTION,
	}
	private LayoutItemCollector	m_LayoutItemCollector;
	private eStep				m_Step;

	private CollectorCommand	m_Command_Default;
	private string[]			m_Command_String;
	/// <summary>
	/// Position of the next entry in m_Command_String; -1 whenever no script is loaded.
	/// </summary>
	private int					m_Command_Index = -1;

	/**
	@brief 初期化処理
	*/
	public SelListTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		m_LayoutItemCollector		= a_layout_itemcollector;
		m_Step						= eStep.INIT;

		m_Command_Default			= null;
		m_Command_String			= null;
		m_Command_Index				= -1;
	}

	public bool IsBusy()
	{
		if(m_Step == eStep.ACTION)
		{
			return true;
		}
		return false;
	}
	/**
	@brief メイン処理
	*/
	public bool ContMainAfter()
	{
		// Returns false only from INIT when no script starts, and true while a script starts or
		// runs.
		switch(m_Step)
		{
		case eStep.INIT:
			{
				// No script starts while an error page jump is pending or without a collector.
				if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					return false;
				}
				if(m_LayoutItemCollector == null)
				{
					return false;
				}

				// Any other drama state leaves the step at INIT, so the check repeats on the next
				// call.
				if(	CollectorCommand.GetDramaState() == "GetCommand_01_01_280_B")
				{
					m_Command_Default			= new CollectorCommand(m_LayoutItemCollector);
					m_Command_Index				= 0;
					m_Command_String			= GetCommand_01_01_280_B();
					m_Step = eStep.ACTION;
					return true;
				}
				else
				if(	CollectorCommand.GetDramaState() == "GetCommand_01_01_280_D")
				{
					m_Command_Default			= new CollectorCommand(m_LayoutItemCollector);
					m_Command_Index				= 0;
					m_Command_String			= GetCommand_01_01_280_D();
					m_Step = eStep.ACTION;
					return true;
				}
			}
			return false;

		case eStep.ACTION:
			{
				// Cleared each call so the loop runs until a handler, the end of the script or the
				// iteration cap asks to yield the frame.
				m_Command_Default.m_Command_FrameRequest = false;
				int l_loop_check = 0;
				bool l_end = false;
				while(m_Command_Default.m_Command_FrameRequest == false)
				{
					if(m_Command_Index >= m_Command_String.Length)
					{
						l_end = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}
					int command_check;
					// A negative result from the custom handler passes the same index to the
					// default handler.
					command_check = CustomDoCommand(m_Command_String,m_Command_Index);
					if(command_check < 0)
					{
						command_check			= m_Command_Default.DoCommand(m_Command_String,m_Command_Index);
					}

					// A positive result advances the index by that many entries (3 at index 4
					// gives 7). Zero keeps the index so the command is retried. A negative result
					// marks the script finished.
					if(command_check > 0)
					{
						m_Command_Index			+= command_check;
					}
					else if(command_check == 0)
					{
						//	待ち
					}
					else
					{
						l_end				= true;
					}
					l_loop_check++;
					// Caps one frame at 100 handler calls, so a command that keeps returning zero
					// cannot stall the frame.
					if(l_loop_check >= 100)
					{
						//	無限ループになるので、1フレーム待つ
						m_Command_Default.m_Command_FrameRequest = true;
					}
				}
				// An error page request also ends the script, after this frame's commands have
				// run.
				if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					l_end					= true;
				}
				//	終了しているか？
				if(l_end == true)
				{
					// Restores the constructor's idle values so INIT can start a new script on a
					// later call.
					m_Command_Default			= null;
					m_Command_String			= null;
					m_Command_Index				= -1;
					m_Step = eStep.INIT;
				}
			}
			return true;
		}
		return true;
	}
	/**
		@brief	カスタムコマンド処理
	*/
	private int CustomDoCommand(string[] a_command_string,int a_command_index)
	{
		// Both branches return -1, which sends each command on to the default handler.
		if(	a_command_index >= a_command_string.Length)
		{
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// A flat list of command names, each followed by its arguments, read from index 0; the last
	/// entries set a new drama state.
	/// </summary>
	private string[] GetCommand_01_01_280_B()
	{
		return new string[]{	
			"WaitInitLayoutData",
			"SelListLayoutDataSelectListMenu",

			"WaitOpenLayoutData",
			"SelListLayoutDataSelectListMenu",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.SortButton",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.ChangeState",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.ReturnButton",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListItemCharaSet.6.ListItemButton",
			"true",
			"false",
			"CallCollectEvent",
			"SelListLayoutDataSelectListMenu",
			"GetCommand_01_01_280_B_GrayLock",
			"0",

			"IsDramaSleep",
			"DramaWakeup",
			"B_1",

			"IsDramaSleep",
			"StartHookButton",
			"SelListLayoutDataSelectListItemCharaSet.6.ListItemButton",
			"GrayLockButton",
			"SelListLayoutDataSelectListItemCharaSet.6.ListItemButton",
			"false",
			"false",
			"WaitHookButton",
			"SetDramaState",
			"GetCommand_01_01_280_C",
		};
	}
	/// <summary>
	/// Same layout as the B script, but it targets a different list button and adds a second
	/// DramaWakeup segment before changing the drama state.
	/// </summary>
	private string[] GetCommand_01_01_280_D()
	{
		return new string[]{	
			"WaitInitLayoutData",
			"SelListLayoutDataSelectListMenu",

			"WaitOpenLayoutData",
			"SelListLayoutDataSelectListMenu",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.SortButton",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.ChangeState",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListMenu.ReturnButton",
			"true",
			"false",
			"GrayLockButton",
			"SelListLayoutDataSelectListItemWeaponSet.2.ListItemButton",
			"true",
			"false",
			"CallCollectEvent",
			"SelListLayoutDataSelectListMenu",
			"GetCommand_01_01_280_D_GrayLock",
			"0",

			"IsDramaSleep",
			"DramaWakeup",
			"D_1",

			"IsDramaSleep",
			"StartHookButton",
			"SelListLayoutDataSelectListItemWeaponSet.2.ListItemButton",
			"GrayLockButton",
			"SelListLayoutDataSelectListItemWeaponSet.2.ListItemButton",
			"false",
			"false",
			"WaitHookButton",

			"IsDramaSleep",
			"DramaWakeup",
			"D_2",

			"IsDramaSleep",
			"SetDramaState",
			"GetCommand_01_01_280_D_WAIT",
			"IsDramaState",
			"GetCommand_01_01_280_D",
			"SetDramaState",
			"GetCommand_01_01_280_F",
		};
	}
}
