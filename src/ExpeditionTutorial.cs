/// <summary>
/// Runs a one-off scripted command sequence for the expedition screen as a small state machine that
/// ContMainAfter advances on each call. In INIT it decides whether to start and builds the command
/// list; in ACTION it feeds commands to a CollectorCommand interpreter until that interpreter asks
/// for the next frame. When the list runs out, a command returns a negative step, or an error page
/// is requested, all command state is dropped and the machine returns to INIT.
/// </summary>
public class ExpeditionTutorial
{
	public ExpeditionTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		this.m_LayoutItemCollector = a_layout_itemcollector;
		this.m_Step = ExpeditionTutorial.eStep.INIT;
		this.m_Command_Default = null;
		this.m_Command_String = null;
		this.m_Command_Index = -1;
	}

	public bool IsBusy()
	{
		return this.m_Step == ExpeditionTutorial.eStep.ACTION;
	}

	public bool ContMainAfter()
	{
		switch (this.m_Step)
		{
		case ExpeditionTutorial.eStep.INIT:
			// INIT returns false and stays in place while an error page is requested, when no
			// collector was given, or when the check for tutorial id 23 returns true.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return false;
			}
			if (this.m_LayoutItemCollector == null)
			{
				return false;
			}
			if (ComTutorial.ChkTutoId(23))
			{
				return false;
			}
			this.m_Command_Default = new CollectorCommand(this.m_LayoutItemCollector);
			this.m_Command_Index = 0;
			this.m_Command_String = this.GetCommand_01_01_680();
			this.m_Step = ExpeditionTutorial.eStep.ACTION;
			return true;
		case ExpeditionTutorial.eStep.ACTION:
		{
			// Each call runs commands until the interpreter sets the frame request, the index
			// passes the end, or 100 passes are made. A step of 0 keeps the same index, and a
			// negative step marks the run to end without leaving the loop.
			this.m_Command_Default.m_Command_FrameRequest = false;
			int loopCount = 0;
			bool isEnd = false;
			while (!this.m_Command_Default.m_Command_FrameRequest)
			{
				if (this.m_Command_Index >= this.m_Command_String.Length)
				{
					isEnd = true;
					this.m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				int advance = this.CustomDoCommand(this.m_Command_String, this.m_Command_Index);
				if (advance < 0)
				{
					advance = this.m_Command_Default.DoCommand(this.m_Command_String, this.m_Command_Index);
				}
				if (advance > 0)
				{
					this.m_Command_Index += advance;
				}
				else if (advance != 0)
				{
					isEnd = true;
				}
				loopCount++;
				if (loopCount >= 100)
				{
					this.m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				isEnd = true;
			}
			if (isEnd)
			{
				this.m_Command_Default = null;
				this.m_Command_String = null;
				this.m_Command_Index = -1;
				this.m_Step = ExpeditionTutorial.eStep.INIT;
			}
			return true;
		}
		}
		return true;
	}

	private string[] GetCommand_01_01_680()
	{
		return new string[]
		{
			"StopWarningSe",
			"SetDramaState",
			"GetCommand_01_01_680",
			"DramaStart",
			"01_01_680",
			"DEFAULT",
			"false",
			"IsDramaPlayEnd",
			"SetTutoClear",
			TutoData.eTutoDef.STEP_EXPEDITION.ToString(),
			"DramaReset"
		};
	}

	/// <summary>
	/// A negative result makes ContMainAfter hand the command to the default interpreter; both
	/// return paths here give -1.
	/// </summary>
	private int CustomDoCommand(string[] a_command_string, int a_command_index)
	{
		if (a_command_index >= a_command_string.Length)
		{
			return -1;
		}
		return -1;
	}

	private LayoutItemCollector m_LayoutItemCollector;

	private ExpeditionTutorial.eStep m_Step;

	private CollectorCommand m_Command_Default;

	private string[] m_Command_String;

	private int m_Command_Index = -1;

	private enum eStep
	{
		NONE,
		INIT,
		ACTION
	}
}
