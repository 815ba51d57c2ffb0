/*
 * Runs a tutorial command script from ContMainAfter, which the scene calls after every frame. In
 * INIT it returns false, so the scene drops it. In ACTION it runs commands until one asks for a
 * frame break, the script ends, 100 commands have run, or an error page is requested.
 */
using UnityEngine;




public class VoAnimeTutorial
{

	enum eStep
	{
		NONE = 0,

		INIT,
		ACTION,
	}




	LayoutItemCollector					m_LayoutItemCollector;

	eStep								m_Step						= eStep.INIT;

	CollectorCommand					m_Command_Default			= null;
	string[]							m_Command_String			= null;
	int									m_Command_Index				= -1;


	public VoAnimeTutorial( LayoutItemCollector a_layout_itemcollector )
	{
		m_LayoutItemCollector	= a_layout_itemcollector;
	}

	public bool IsBusy()
	{
		if ( m_Step == eStep.ACTION )
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// A return of true keeps the tutorial alive. After a finish it goes back to INIT, so the next
	/// call returns false.
	/// </summary>
	public bool ContMainAfter()
	{
		
		switch ( m_Step )
		{
			case eStep.INIT:

				if ( !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
				}

				return false;

			case eStep.ACTION:

				m_Command_Default.m_Command_FrameRequest = false;

				int count = 0;
				bool flag_finish = false;

				while ( !m_Command_Default.m_Command_FrameRequest )
				{
					if ( m_Command_Index >= m_Command_String.Length )
					{
						flag_finish = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}

					// CustomDoCommand returns -1 here, so every command goes to the default
					// handler. A positive result advances the index, zero runs the same command
					// again, and a negative result ends the script.
					int ret = CustomDoCommand( m_Command_String, m_Command_Index );
					if ( ret < 0 )
					{
						ret = m_Command_Default.DoCommand( m_Command_String, m_Command_Index );
					}
					if ( ret > 0 )
					{
						m_Command_Index += ret;
					}
					else if ( ret == 0 )
					{
					}
					else
					{
						flag_finish = true;
					}

					count++;
					// After 100 commands the frame break is forced, so a long script goes on in
					// later frames.
					if ( count >= 100 )
					{
						m_Command_Default.m_Command_FrameRequest = true;
					}
				}

				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					flag_finish = true;
				}

				if ( flag_finish )
				{
					m_Command_Default	= null;
					m_Command_String	= null;
					m_Command_Index		= -1;

					m_Step				= eStep.INIT;
				}

				break;


			default:
				break;
		}


		return true;
	}


	private int CustomDoCommand( string[] a_command_string, int a_command_index )
	{
		if ( a_command_index >= a_command_string.Length )
		{
			return -1;
		}

		return -1;
	}
}
