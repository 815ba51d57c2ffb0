/// <summary>
/// Runs tutorial command strings once per frame through ContMainAfter. It starts in INIT, where it
/// does nothing and returns false. In ACTION, commands are run from m_Command_String at
/// m_Command_Index, first through CustomDoCommand and otherwise through m_Command_Default. A run
/// stops when a command requests the frame end, the list ends, 100 commands have run, or an error
/// page is requested. When the run ends, all command state is cleared and the step returns to INIT.
/// IsBusy reports true only while in ACTION.
/// </summary>
public class WeaponMaxTutorial
{
	//================================================================
	//================================================================
	private enum eStep
	{
		NONE = 0,

		INIT,
		ACTION,

		// ----------------
	}
	
	//================================================================
	//================================================================
	private LayoutItemCollector m_LayoutItemCollector = null;
	private eStep m_Step = eStep.NONE;

	private CollectorCommand m_Command_Default = null;
	private string[] m_Command_String = null;
	/// <summary>
	/// -1 marks that no command position is held.
	/// </summary>
	private int m_Command_Index = -1;
	
	//================================================================
	//================================================================
	public WeaponMaxTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		m_LayoutItemCollector = a_layout_itemcollector;

		m_Step = eStep.INIT;

		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}
	
	//================================================================
	//================================================================
	public bool IsBusy()
	{
		if (m_Step == eStep.ACTION)
		{
			return true;
		}
		else
		{
			
		}

		return false;
	}

	public bool ContMainAfter()
	{
		switch (m_Step)
		{
			case eStep.INIT:
				{
					if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
					{
					}
				}
				return false;
			case eStep.ACTION:
				{
					// Reset each frame; a command sets it to yield control until the next call.
					m_Command_Default.m_Command_FrameRequest = false;

					int doloop = 0;
					bool command_exit_flag = false;

					while (!m_Command_Default.m_Command_FrameRequest)
					{
						if (m_Command_Index >= m_Command_String.Length)
						{
							command_exit_flag = true;
							m_Command_Default.m_Command_FrameRequest = true;
							break;
						}

						// A negative result from CustomDoCommand passes the command to the default
						// handler. A positive result advances the index by that many entries; for
						// example, 2 moves it from 3 to 5. Zero keeps the index, and the same
						// command runs again within the 100-iteration cap. A negative result from
						// the default handler ends the run.
						int retvalue = CustomDoCommand(m_Command_String, m_Command_Index);
						if (retvalue < 0)
						{
							retvalue = m_Command_Default.DoCommand(m_Command_String, m_Command_Index);
						}

						if (retvalue > 0)
						{
							m_Command_Index += retvalue;
						}
						else
						{
							if (retvalue != 0)
							{
								command_exit_flag = true;
							}
						}

						doloop += 1;

						// The cap also stops a command that keeps returning 0 from looping within
						// one frame.
						if (doloop >= 100)
						{
							// 1フレームに処理が出来るのは100まで
							m_Command_Default.m_Command_FrameRequest = true;
						}
					}

					// An error page request ends the run even in the middle of the script.
					if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
					{
						command_exit_flag = true;
					}

					if (command_exit_flag)
					{
						m_Command_Default = null;
						m_Command_String = null;
						m_Command_Index = -1;

						m_Step = eStep.INIT;
					}
				}
				// ACTION returns true even on the frame that ends the run.
				return true;
		}

		return true;
	}
		
	//================================================================
	
	private int CustomDoCommand(string[] a_command_string, int a_command_index)
	{
		// Returns -1 for every input, so every command goes to the default handler.
		if (a_command_index >= a_command_string.Length)
		{
			return -1;
		}


		return -1;
	}
}
