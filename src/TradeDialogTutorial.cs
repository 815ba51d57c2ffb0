/*
 * Steps through a command script frame by frame. While in the ACTION step, ContMainAfter executes
 * commands from the string array, starting at the stored index, until a command requests a frame
 * break, the script runs out, or the 100-iteration cap is hit. Ending the script, or a pending
 * error page request, clears the script state and returns to INIT. IsBusy reports true only during
 * ACTION.
 */
using UnityEngine;

public class TradeDialogTutorial
{
	private enum	eStep
	{
		NONE = 0,

		INIT = 1,
		ACTION,
	}

	private LayoutItemCollector	m_LayoutItemCollector = null;
	private eStep	m_Step = eStep.INIT;

	private CollectorCommand	m_Command_Default = null;
	private string[]	m_Command_String = null;
	private int		m_Command_Index = -1;


	public TradeDialogTutorial( LayoutItemCollector a_layout_itemcollector )
	{
		this.m_LayoutItemCollector = a_layout_itemcollector;
		this.m_Step = eStep.INIT;

		this.m_Command_Default = null;
		this.m_Command_String = null;
		this.m_Command_Index = -1;
	}

	public bool	IsBusy()
	{
		if( this.m_Step == eStep.ACTION ) {
			return( true );
		}
		return( false );
	}

	public bool	ContMainAfter()
	{
		switch( this.m_Step ) {
		case eStep.INIT:
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ) {
			}
			// In INIT nothing runs and false is returned.
			return( false );
		case eStep.ACTION:
			// The frame-break flag is cleared first, so the loop runs until a command, the end of
			// the script or the cap sets it.
			this.m_Command_Default.m_Command_FrameRequest = false;

			int	cnt = 0;
			bool	end_flag = false;
			while( this.m_Command_Default.m_Command_FrameRequest == false ) {
				if( this.m_Command_Index >= this.m_Command_String.Length ) {
					end_flag = true;
					this.m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				// The custom handler goes first, and a negative result means it did not handle the
				// command. A positive result advances the index by that count, zero keeps the same
				// index for the next pass, and a negative result from the default handler marks
				// the end.
				int	result = this.CustomDoCommand( this.m_Command_String, this.m_Command_Index );
				if( 0 > result  ) {
					result = this.m_Command_Default.DoCommand( this.m_Command_String, this.m_Command_Index );
				}
				if( 0 < result ) {
					this.m_Command_Index += result;
				} else if( 0 == result ) {
				} else {
					end_flag = true;
				}
				cnt++;
				// The cap forces a frame break after 100 passes; for example, a command that keeps
				// returning 0 stops here and is retried on the next frame.
				if( cnt >= 100 ) {
					this.m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ) {
				end_flag = true;
			}

			if( end_flag == true ) {
				this.m_Command_Default = null;
				this.m_Command_String = null;
				this.m_Command_Index = -1;
				this.m_Step = eStep.INIT;
			}
			return( true );
		}
		return( true );
	}


	private int	CustomDoCommand( string[] a_command_string, int a_command_index )
	{
		// The result stays -1 on both paths, so every command falls through to the default
		// handler.
		int	result = -1;
		if( a_command_index >= a_command_string.Length ) {
			return( result );
		}
		return( result );
	}
}
