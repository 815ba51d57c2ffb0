
/// <summary>
/// Runs a tutorial command script against a layout item collector, a bounded slice per frame. In
/// the ACTION step, ContMainAfter runs commands from the current index, and a custom handler tries
/// each command before the default CollectorCommand does. A frame's run stops when a command
/// requests a frame break, the script ends, or 100 commands have run. Reaching the end of the
/// script, a negative command result, or a pending error page clears the script and returns to
/// INIT, and IsBusy is true only while in ACTION.
/// </summary>
public class MagicStoneTutorial
{
	private enum eStep
	{
		NONE = 0,
		INIT = 1,
		ACTION = 2
	}

	private LayoutItemCollector m_LayoutItemCollector;

	private MagicStoneTutorial.eStep m_Step;

	private CollectorCommand m_Command_Default;

	private string[] m_Command_String;

	private int m_Command_Index = -1;

	public MagicStoneTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		this.m_LayoutItemCollector = a_layout_itemcollector;
		this.m_Step = MagicStoneTutorial.eStep.INIT;
		this.m_Command_Default = null;
		this.m_Command_String = null;
		this.m_Command_Index = -1;
	}

	public bool IsBusy()
	{
		return this.m_Step == MagicStoneTutorial.eStep.ACTION;
	}

	public bool ContMainAfter()
	{
		switch (this.m_Step)
		{
		case MagicStoneTutorial.eStep.INIT:
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return false;
			}
			return false;
		case MagicStoneTutorial.eStep.ACTION:
		{
			// Cleared on each call, so only a command run in this frame can end the loop.
			this.m_Command_Default.m_Command_FrameRequest = false;
			int num = 0;
			bool flag = false;
			while (!this.m_Command_Default.m_Command_FrameRequest)
			{
				if (this.m_Command_Index >= this.m_Command_String.Length)
				{
					flag = true;
					this.m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				int num2 = this.CustomDoCommand(this.m_Command_String, this.m_Command_Index);
				if (num2 < 0)
				{
					num2 = this.m_Command_Default.DoCommand(this.m_Command_String, this.m_Command_Index);
				}
				// A positive result advances the index by that many entries, while zero leaves the
				// index in place, so the same entry runs again on the next pass.
				if (num2 > 0)
				{
					this.m_Command_Index += num2;
				}
				else if (num2 < 0)
				{
					flag = true;
				}
				num++;
				// Caps one frame at 100 command runs; for example, commands that keep returning 0
				// end the frame after 100 tries.
				if (num >= 100)
				{
					this.m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				flag = true;
			}
			if (flag)
			{
				this.m_Command_Default = null;
				this.m_Command_String = null;
				this.m_Command_Index = -1;
				this.m_Step = MagicStoneTutorial.eStep.INIT;
			}
			// ACTION reports true for this frame even when the script has just finished.
			return true;
		}
		default:
			return true;
		}
	}

	private int CustomDoCommand(string[] a_command_string, int a_command_index)
	{
		if (a_command_index >= a_command_string.Length)
		{
			return -1;
		}
		return -1;
	}
}
