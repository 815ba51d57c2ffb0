/*
 * Runs an array of string commands a batch at a time, once per frame. CustomDoCommand gets the
 * first try; when it returns a negative count, the shared CollectorCommand handles the command
 * instead. A handler's result is the number of entries consumed: 0 means wait and a negative value
 * means nothing to do.
 */
using UnityEngine;

public class MakeUnionTutorial
{
	private enum eStep
	{
		NONE = 0,
		INIT = 1,
		ACTION = 2,
	}

	LayoutItemCollector	m_LayoutItemCollector;

	eStep				m_Step = eStep.INIT;

	CollectorCommand	m_Command_Default = null;
	string[]			m_Command_String = null;
	int					m_Command_Index = -1;

	public MakeUnionTutorial(
		LayoutItemCollector	a_layout_itemcollector	)
	{
		m_LayoutItemCollector = a_layout_itemcollector;
		m_Step = eStep.INIT;
		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}

	public bool	IsBusy()
	{
		// IsBusy is true only in ACTION, and it turns false once a finished run resets the step to
		// INIT.
		if ( m_Step == eStep.ACTION ) return ( true );
		return ( false );
	}

	public bool	ContMainAfter()
	{
		switch ( m_Step )
		{
			case	eStep.INIT:
			{ // 戦闘開始しているかにかかわらず、Updateの中で呼ばれる処理.
				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ) {
				}
			}	return ( false );
			// 実処理.
			case	eStep.ACTION:
			{
				m_Command_Default.m_Command_FrameRequest = false;
				int		loop_check_num = 0;
				bool	is_finish = false;
				while ( m_Command_Default.m_Command_FrameRequest == false )
				{
					if ( m_Command_Index >= m_Command_String.Length ) {
						is_finish = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}
					int	result_command_index = CustomDoCommand( m_Command_String, m_Command_Index );
					if ( result_command_index < 0 ) // < 0 なら、共通動作を試す.
					{
						result_command_index = m_Command_Default.DoCommand( m_Command_String, m_Command_Index );
					}
					// A positive result advances the index by that count, so index 3 with a result
					// of 2 moves to 5.
					if ( result_command_index > 0 )
					{
						m_Command_Index += result_command_index;
					} else if ( result_command_index == 0 )
					{ // 外部処理待ち.
						// このフレームはここまで.
					} else { // < 0 なら、このシーンでは動作が無い.
						// 戦闘終了.
						is_finish = true;
					}
					loop_check_num++;
					// A zero or negative result does not leave the loop by itself. This cap ends
					// the frame after 100 iterations if no command requested it.
					if ( loop_check_num >= 100 )
					{ // 短時間に大量に処理し過ぎることを抑止.
						m_Command_Default.m_Command_FrameRequest = true;
					}
				}
				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ) {
					is_finish = true;
				}
				if ( is_finish == true ) {
					m_Command_Default = null;
					m_Command_String = null;
					m_Command_Index = -1;
					m_Step = eStep.INIT;
				}
			}	break;
		}
		return ( true );
	}

	private int	CustomDoCommand(
		string[]	a_command_string,
		int			a_command_index	)
	{
		// Returns -1 for every index, so each command goes to the default collector.
		if ( a_command_index >= a_command_string.Length ) {return ( -1 );}
		return ( -1 );
	}
}
