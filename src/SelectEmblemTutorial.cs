/// <summary>
/// Runs a tutorial command script in frame-sized slices. While the step is ACTION, IsBusy reports
/// true and each ContMainAfter call executes commands until one requests a frame break or 100 have
/// run. When the script ends, a command fails or an error page is requested, it drops the script
/// and returns to INIT.
/// </summary>
public class SelectEmblemTutorial
{
	private enum eStep
	{
		NONE,
		INIT,
		ACTION
	}

	private int m_Command_Index = -1;

	private LayoutItemCollector m_LayoutItemCollector;

	private eStep m_Step;

	private CollectorCommand m_Command_Default;

	private string[] m_Command_String;

	public SelectEmblemTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		m_LayoutItemCollector = a_layout_itemcollector;
		m_Step = eStep.INIT;
		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}

	public bool IsBusy()
	{
		if (m_Step == eStep.ACTION)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false only in INIT; NONE and ACTION both return true.
	/// </summary>
	public bool ContMainAfter()
	{
		switch (m_Step)
		{
		case eStep.INIT:
			return false;
		case eStep.ACTION:
			CommandStartup();
			break;
		}
		return true;
	}

	private void CommandStartup()
	{
		m_Command_Default.m_Command_FrameRequest = false;
		int num = 0;
		bool flag = false;
		// Each command returns how many script entries it consumed. A positive count advances the
		// index, zero repeats the same index, and a negative count marks the script for ending
		// once the loop stops. For example, an index equal to the script length ends at once.
		while (!m_Command_Default.m_Command_FrameRequest)
		{
			if (m_Command_Index >= m_Command_String.Length)
			{
				flag = true;
				m_Command_Default.m_Command_FrameRequest = true;
				break;
			}
			// CustomDoCommand returns -1 for every index, so every command falls through to the
			// default command handler.
			int num2 = CustomDoCommand(m_Command_String, m_Command_Index);
			if (num2 < 0)
			{
				num2 = m_Command_Default.DoCommand(m_Command_String, m_Command_Index);
			}
			if (num2 > 0)
			{
				m_Command_Index += num2;
			}
			else if (num2 != 0)
			{
				flag = true;
			}
			num++;
			// Caps a single frame at 100 command calls; the rest continue on the next
			// ContMainAfter.
			if (num >= 100)
			{
				m_Command_Default.m_Command_FrameRequest = true;
			}
		}
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			flag = true;
		}
		if (flag)
		{
			m_Command_Default = null;
			m_Command_String = null;
			m_Command_Index = -1;
			m_Step = eStep.INIT;
		}
	}

	private int CustomDoCommand(string[] a_command_string, int a_command_index)
	{
		if (a_command_index >= a_command_string.Length)
		{
			return -1;
		}
		int result = -1;
		return result;
	}
}
