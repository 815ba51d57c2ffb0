/*
 * Runs a list of command strings over successive calls, with INIT meaning idle and ACTION meaning
 * running. In ACTION, each ContMainAfter call executes commands from the current index. It stops
 * when a command asks for a frame break, the list runs out, or 100 steps pass. A failed command or
 * a pending error page jump also ends the run. Ending a run clears the command state and returns
 * to INIT, after which IsBusy reports false.
 */
using System.Text; //StringBuilder

public class FriendSearchTutorial
{
    private enum eStep
    {
        NONE = 0,
        INIT = 1,
        ACTION = 2,
    };

    private LayoutItemCollector m_LayoutItemCollector;
    private eStep m_Step;

    private CollectorCommand m_Command_Default = null;
    private string[] m_Command_String = null;
    private int m_Command_Index = -1;

    public FriendSearchTutorial(LayoutItemCollector a_layout_itemcollector)
    {
        m_LayoutItemCollector = a_layout_itemcollector;
        m_Step = eStep.INIT;

        m_Command_Default = null;
        m_Command_String = null;
        m_Command_Index = -1;
    }

    /// <summary>
    /// Busy only while a command run is active.
    /// </summary>
    public bool IsBusy()
    {
        if (m_Step == eStep.ACTION)
        {
            return true;
        }

        return false;
    }

    public bool ContMainAfter()
    {
        switch (m_Step)
        {
        case eStep.INIT:
            if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
            {
            }
            return false;
        case eStep.ACTION:
            {
                // Cleared first so that a command can set it to end this call's work; the loop
                // runs until it is set.
                m_Command_Default.m_Command_FrameRequest = false;
                // Caps a single call at 100 steps; a command that returns 0 leaves the index
                // unchanged and would otherwise repeat forever. Hitting the cap leaves loop_end
                // false, so the run resumes at the same index on the next call.
                int loop_safty = 0;
                bool loop_end = false;
                while (m_Command_Default.m_Command_FrameRequest == false)
                {
                    // Running past the last entry finishes the run and also sets the frame flag to
                    // leave the loop.
                    if (m_Command_Index >= m_Command_String.Length)
                    {
                        loop_end = true;
                        m_Command_Default.m_Command_FrameRequest = true;
                        break;
                    }

                    // CustomDoCommand gets the first try; a negative result means it did not
                    // handle the command, so the default collector runs it.
                    int inc_command_index = CustomDoCommand(m_Command_String, m_Command_Index);
                    if (inc_command_index < 0)
                    {
                        inc_command_index = m_Command_Default.DoCommand(m_Command_String, m_Command_Index);
                    }

                    // A positive result advances the index by that many entries, e.g. 3 moves
                    // index 4 to 7.
                    if (inc_command_index > 0)
                    {
                        m_Command_Index += inc_command_index;
                    }
                    else if (inc_command_index == 0)
                    {
                    }
                    else
                    {
                        // A negative result from both handlers marks the run to end once the loop
                        // exits.
                        loop_end = true;
                    }
                    ++loop_safty;
                    if (loop_safty >= 100)
                    {
                        m_Command_Default.m_Command_FrameRequest = true;
                        break;
                    }
                }

                // A pending error page jump ends the run whatever the commands did.
                if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
                {
                    loop_end = true;
                }
                if (loop_end == true)
                {
                    m_Command_Default = null;
                    m_Command_String = null;
                    m_Command_Index = -1;

                    m_Step = eStep.INIT;
                }
            }
            break;
        default:
            break;
        }
        // Only the INIT case returns false; ACTION and any other step return true.
        return true;
    }

    /// <summary>
    /// Returns -1 in every case, so each command falls through to the default collector.
    /// </summary>
    private int CustomDoCommand(string[] a_command_string, int a_command_index)
    {
        if (a_command_index >= a_command_string.Length)
        {
            return -1;
        }
        return -1;
    }
};
