/// <summary>
/// Runs a tutorial command script a frame at a time and tells the mail screen whether leaving must
/// wait. In ACTION, each call executes commands from the current index until one asks for a frame
/// break, the script ends, or 100 passes have run. It then falls back to INIT, where ContMainAfter
/// returns false and the caller drops the object.
/// </summary>
public class MailTutorial
{
	// -------------------------------------------------------------
	// Command

	private LayoutItemCollector m_LayoutItemCollector;
	private enum eStep
	{
		NONE = 0,
		
		INIT,
		
		ACTION,
	}
	private eStep m_Step;

	// -------------------------------------------------------------
	// Command

	public		MailTutorial( LayoutItemCollector a_layout_itemcollector )
	{
		m_LayoutItemCollector	= a_layout_itemcollector;
		m_Step = eStep.INIT;

		m_Command_Default	= null;
		m_Command_String	= null;
		m_Command_Index		= -1;
	}

	private CollectorCommand	m_Command_Default;
	private string[]			m_Command_String;
	private int					m_Command_Index = -1;

	// 時間操作系でとまるかどうか
	public bool IsBusy()
	{
		// Only ACTION counts as busy, and EXIT_SCENECHANGE waits on this.
		if( m_Step == eStep.ACTION ){	return true;	}
		else{	return false;	}
	}

	
	// 終り
	public bool ContMainAfter()
	{
		switch( m_Step )
		{
			case eStep.INIT:
				ComDisp2DJumpSceneRequest.ErrorPage_IsRequest();
				return false;
			
			case eStep.ACTION:
			{
				m_Command_Default.m_Command_FrameRequest = false;
				int				t_loopnum = 0;
				bool			t_command_end	= false;
				// Loops until a command asks to wait for the next frame; the 100-pass cap forces
				// that same exit.
				while( !m_Command_Default.m_Command_FrameRequest )
				{
					// 最後
					if( m_Command_Index >= m_Command_String.Length )
					{
						t_command_end = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}

					// 派生クラスで処理
					int t_step_add = CustomDoCommand( m_Command_String, m_Command_Index );
					if( t_step_add < 0 ){
						// 派生クラスでダメだったので親クラスで処理
						t_step_add = m_Command_Default.DoCommand( m_Command_String, m_Command_Index );
					}

					// 次のコマンドへ
					if( t_step_add > 0 )
					{
						m_Command_Index += t_step_add;
					}
					else if( t_step_add == 0 )
					{
						// そのまま継続（ 待ち状態 ）
					}
					else{
						// 終了
						t_command_end = true;
					}

					// 無限ループチェック
					t_loopnum ++;
					if( t_loopnum >= 100 )
					{
						m_Command_Default.m_Command_FrameRequest = true; // フレーム送りループ抜け処理
					}
				}
				// Error
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					t_command_end = true;
				}

				// 最後
				if( t_command_end )
				{
					// Default終了時の後処理
					m_Command_Default	= null;
					m_Command_String	= null;
					m_Command_Index		= -1;

					// Together with the cleared script state, this means a new script must be
					// supplied before ACTION can run again.
					m_Step = eStep.INIT; // 先頭からやり直す
				}
			}return true;
		}
		
		return true;
	}

	// そのクラスをつかった各種処理
	private int CustomDoCommand( string[] a_command_string, int a_command_index )
	{
		// 最後
		if( a_command_index >= a_command_string.Length )
		{
			return -1;
		}
		
		
		return -1;
	}
}
