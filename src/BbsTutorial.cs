
/// <summary>
/// Runs a command-string script for the board tutorial a few steps per frame. While the step is
/// ACTION, ContMainAfter executes commands from m_Command_Index until one requests a frame break,
/// the script runs out, or 100 iterations have passed. It returns to INIT when the run has ended or
/// an error-page jump is pending.
/// </summary>
public class BbsTutorial
{
	private enum eStep	//流れ.
	{
		NONE = 0,
		INIT = 1,	//最初期化.もしくはAction終了後初期化.
		ACTION,		//アクション設定後.
	}

	private LayoutItemCollector	m_LayoutItemCollector;
	private eStep				m_Step;
	
	private CollectorCommand	m_Command_Default;
	private string[]			m_Command_String;
	private int					m_Command_Index = -1;
	
	public BbsTutorial( LayoutItemCollector a_layout_itemcollector )
	{
		m_LayoutItemCollector = a_layout_itemcollector;
		m_Step = eStep.INIT;
		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}

	public bool IsBusy()
	{
		// The instance is busy exactly while a script is active in the ACTION step.
		if( m_Step == eStep.ACTION )
		{
			return true;
		}
		return false;
	}	
	//-----------------------------------------------------------------------------
	public bool ContMainAfter()
	{
		switch( m_Step )
		{
		// In INIT nothing runs, and false is returned whichever branch is taken.
		case eStep.INIT:
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
			{
				//エラーページに行くので止める.
				return false;
			}
			else
			{
				return false;
			}
		case eStep.ACTION:
			m_Command_Default.m_Command_FrameRequest = false;
			int loopCheck = 0;
			bool errorFlag = false;
			
			while( m_Command_Default.m_Command_FrameRequest == false )
		    {
				if( m_Command_Index >= m_Command_String.Length )
				{
					//終了.
					errorFlag = true;
					m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				int ret = CustomDoCommand( m_Command_String, m_Command_Index );
				if( ret < 0 )
				{
					//独自コマンドに無かったら標準コマンドへ.
					ret = m_Command_Default.DoCommand( m_Command_String, m_Command_Index );
				}
				// The return value is the number of strings consumed; for example, index 2 with
				// ret 2 moves to index 4. A value of 0 repeats the same index. A negative value
				// marks the end, but the loop still continues until a frame break is set or the
				// 100-iteration cap is reached.
				if( ret > 0 )
				{
					m_Command_Index += ret;
				}
				else if( ret == 0 )
				{
					//そのままループ.
				}
				else
				{
					//終了.
					errorFlag = true;
				}

				++loopCheck;
				if( loopCheck >= 100 )
				{
					//ループが多いので避難.
					m_Command_Default.m_Command_FrameRequest = true;
				}
			}

			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
			{
				//エラー判定.
				errorFlag = true;
			}

			if( errorFlag == true )
			{
				//最後に最初期化状態に戻す.
				m_Command_Default = null;
				m_Command_String = null;
				m_Command_Index = -1;
				
				m_Step = eStep.INIT;
			}
			// ACTION always returns true, including the frame in which the script ends.
			return true;
		default:
			return true;
		}
	}

	//独自コマンド定義.
	private int CustomDoCommand( string[] a_command_string, int a_command_index )
	{
		// Both paths return -1, so every command is handled by m_Command_Default.DoCommand.
		if( a_command_index >= a_command_string.Length )
		{
			//終了.
			return -1;
		}
		
		//標準コマンドに移行.
		return( -1 );
	}
}
