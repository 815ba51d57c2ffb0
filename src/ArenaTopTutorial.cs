/// <summary>
/// Runs a tutorial script on the arena top screen. From INIT, ContMainAfter starts a run when no
/// error page is requested and a layout item collector exists. It also needs ComTutorial.ChkTutoId
/// to return false for STEP_AREANA1, or s_tutoreq to be set. It then creates a CollectorCommand and
/// loads the command list. In ACTION, each call executes commands until one asks to wait a frame,
/// the list runs out, or an error page is requested, and then the step returns to INIT.
/// </summary>
public class ArenaTopTutorial
{
	private LayoutItemCollector		m_LayoutItemCollector;			// レイアウトアイテムコレクター.

	//-----------------------------------------------.	
	// DEF.	
	//-----------------------------------------------.	

	// ステップ.
	enum eStep
	{
		NONE = 0,
		INIT,	//初期化
		ACTION,	//動作中
	};

	//-------------------------------
	private eStep m_Step;
	// コマンド処理系.
	private int m_Command_Index = -1;
	private CollectorCommand m_Command_Default = null;
	private string[] m_Command_String = null;

	//-----------------------------------------------.	
	// ETC	
	//-----------------------------------------------.
	
	public ArenaTopTutorial( LayoutItemCollector a_layout_itemcollector )
	{
		m_LayoutItemCollector = a_layout_itemcollector;

		m_Step = eStep.INIT;

		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}

	//チュートリアルを実行するために必要.
	public static bool s_tuto = false;

  //リクエストが出来ているか
  public static bool s_tutoreq = false;
	
	// ビジー？どう？.
	public bool IsBusy()
	{
		switch( m_Step ){
			case eStep.ACTION:
			return true;
		}
		return false;
	}

	// 処理後にコール.
	public bool ContMainAfter()
	{
		switch( m_Step ){
			case eStep.INIT:
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ){
					if( m_LayoutItemCollector != null ){
						if (!ComTutorial.ChkTutoId((int)TutoData.eTutoDef.STEP_AREANA1) || s_tutoreq == true)
						{
                // The request flag is cleared as it is consumed, so one request starts one run.
                s_tutoreq = false;
                m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
                m_Command_Index = 0;
                m_Command_String = GetCommand_01_01_700();
                m_Step = eStep.ACTION;
                return true;
						}
					}
				}
			// Returns true only on the call that starts a run; ACTION and any other step always
			// return true.
			return false;

			case eStep.ACTION:{
					// The frame request is reset so this call may run several commands until one
					// sets it again.
					m_Command_Default.m_Command_FrameRequest = false;

					int l_loop = 0;
					bool l_end = false;
					while( m_Command_Default.m_Command_FrameRequest == false ){
						if( m_Command_Index >= m_Command_String.Length ){
							l_end = true;
							break;
						}

						// A negative result from CustomDoCommand hands the entry to the default
						// collector; a positive result advances the index by that many entries.
						int l_ret = CustomDoCommand( m_Command_String, m_Command_Index );
						if( l_ret < 0 ){
							l_ret = m_Command_Default.DoCommand( m_Command_String, m_Command_Index );
						}
						if( l_ret > 0 ){
							m_Command_Index += l_ret;
						}
						else {
							if( l_ret != 0 ){
								l_end = true;
							}
						}

						l_loop++;
						// After 100 passes a frame request is forced, so commands returning 0
						// cannot keep one call looping.
						if( l_loop >= 100 ){
							m_Command_Default.m_Command_FrameRequest = true;
						}
					}

					// ヘルプ・お問い合わせ.
					if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ){
						l_end = true;
					}

					// 動作終了.
					if( l_end == true ){
						m_Command_Default = null;
						m_Command_String = null;
						m_Command_Index = -1;

						// Returning to INIT lets a new run start if its start condition still
						// holds.
						m_Step = eStep.INIT;
					}
				}
				return true;

			default:
				return true;
		}
	}

	int CustomDoCommand( string[] a_command_string, int a_command_index )
	{
		if( a_command_index >= a_command_string.Length ){
			return -1;
		}
  		return -1;
	}

  //GetCommand_01_01_700
	string[] GetCommand_01_01_700()
	{
		return new string[] {
						"StopWarningSe",
						"SetDramaState",
						"GetCommand_01_01_700",
						"DramaStart",
						"01_01_700",
						"DEFAULT",
						"false",
            "IsDramaPlayEnd",
            "SetTutoClear",
            TutoData.eTutoDef.STEP_AREANA1.ToString(),
            "DramaReset",
		};
	}
}
