/// <summary>
/// Drives a tutorial through a per-frame state machine keyed on the shared drama state string in
/// CollectorCommand. In INIT it matches three states, each with a fixed command script, and
/// switches to ACTION. In ACTION it executes the script through CollectorCommand.DoCommand until a
/// command asks to wait for the next frame, moving the index forward by each command's return
/// value. When the script runs out, a command fails or an error page is requested, it drops the
/// script and goes back to INIT, where the state set by the last script picks what comes next.
/// ContMainAfter has to be called every frame; IsBusy is true only during ACTION.
/// </summary>
public class GachaTutorial {
	/// <summary>
	/// ステップ
	/// </summary>
	private enum eStep {
		NONE				= 0,
		INIT,
		ACTION,
	};

	/// <summary>
	/// ガチャ選択画面親
	/// </summary>
	private LayoutItemCollector m_LayoutItemCollector;

	/// <summary>
	/// ステップ
	/// </summary>
	eStep m_Step;
	
	/// <summary>
	/// CollectorCommandのインスタンス
	/// </summary>
	CollectorCommand m_Command_Default;
	string[] m_Command_String;						// コマンドの引数分のテーブル.
	int m_Command_Index = -1;						// コマンドの配列Index.

	/// <summary>
	/// チュートリアル"コントローラー"
	/// </summary>
	public GachaTutorial(LayoutItemCollector a_layout_itemcollector) {
		m_LayoutItemCollector = a_layout_itemcollector;
		m_Step = eStep.INIT;
		m_Command_Default = null;
		m_Command_String = null;						// コマンドの引数分のテーブル.
		m_Command_Index = -1;							// コマンドの配列Index.
	}

	/// <summary>
	/// チュートリアル演出中かどうか.
	/// </summary>
	/// <returns>チュートリアル演出中はtrueを返す.</returns>
	public bool IsBusy() {
		switch (m_Step) {
			case eStep.ACTION:
				return true;
		}
		return false;
	}

	/// <summary>
	/// メインループ
	/// </summary>
	/// <returns>演出を行う場合はtrueを返す.</returns>
	public bool ContMainAfter() {
		switch (m_Step) {
			case eStep.INIT:
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ) {
					if ( m_LayoutItemCollector != null ) {
						// A first visit before the gacha outline step is cleared, with no drama
						// pending, starts script A.
						if( (ComTutorial.ChkTutoId((int)TutoData.eTutoDef.STEP_GACHA_OUTLINE) == false) && (CollectorCommand.GetDramaState() == string.Empty) ) {
							CollectorCommand.SetDramaState( "GetCommand_01_01_230_A" );
						}
						// States B and D, set at the end of scripts A and C, start nothing; INIT
						// simply returns false while they hold.
						if ( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_A" ) {
							// 初始化.
							m_Command_Default		= new CollectorCommand( m_LayoutItemCollector );
							m_Command_Index			= 0;
							m_Command_String		= GetCommand_01_01_230_A();
							m_Step = eStep.ACTION;
							return true;
						} else if ( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_B" ) {
							// 何もしないかも.
						} else if ( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_C" ) {
							// 初始化.
							m_Command_Default		= new CollectorCommand( m_LayoutItemCollector );
							m_Command_Index			= 0;
							m_Command_String		= GetCommand_01_01_230_C();
							m_Step = eStep.ACTION;
							return true;
						} else if ( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_D" ) {
							// 何もしないかも.
						} else if ( CollectorCommand.GetDramaState() == "GetCommand_01_01_250_A" ) {
							// 初始化.
							m_Command_Default		= new CollectorCommand( m_LayoutItemCollector );
							m_Command_Index			= 0;
							m_Command_String		= GetCommand_01_01_250_A();
							m_Step = eStep.ACTION;
							return true;
						}
					}
				}
				return false;
			case eStep.ACTION:			// 飛ぶまで終わらない.
				{
					// The flag is cleared so the loop runs until a command, the end of the script
					// or the iteration cap sets it.
					m_Command_Default.m_Command_FrameRequest = false;
					int nInCountCheck = 0;
					bool bFailedCheck = false;
					while(m_Command_Default.m_Command_FrameRequest == false) {
						if ( m_Command_Index >= m_Command_String.Length ) {
							// おわり.
							bFailedCheck = true;
							m_Command_Default.m_Command_FrameRequest = true;
							break;
						}

						// Overrideのコマンド.
						int Ret = CustomDoCommand(m_Command_String, m_Command_Index);
						// くるくるを見せたいときは、ここはすっ飛ばす.
						if (Ret < 0) {
							// デフォルトのコマンド.
							Ret = m_Command_Default.DoCommand(m_Command_String, m_Command_Index);
						}

						// A positive return moves the index by that many entries. A return of 0
						// keeps the index, so the same command runs again unless it set the frame
						// flag. A negative return marks the script for teardown at the end of this
						// frame.
						if (Ret > 0) {
							m_Command_Index += Ret;
						} else if (Ret == 0) {
							// 次のフレームでやる.
						} else {
							// 失敗は終わり.
							bFailedCheck = true;
						}

						// 止まんなくなった対策.
						nInCountCheck++;
						// Caps the work at 100 loop passes per frame so a command that never sets
						// the frame flag can't hang the frame.
						if (nInCountCheck >= 100) {
							m_Command_Default.m_Command_FrameRequest = true;
						}
					}

					if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true) {
						bFailedCheck = true;
					}

					// Running past the last command also ends up here, so a finished script and a
					// failed one are both torn down and return to INIT.
					if (bFailedCheck == true) {
						m_Command_Default = null;
						m_Command_String = null;						// コマンドの引数分のテーブル.
						m_Command_Index = -1;							// コマンドの配列Index.
						m_Step	= eStep.INIT;
					}
				}
				return true;
		}
		return true;
	}

	/// <summary>
	/// コマンドオーバーライド用のいてんされたもの(gotonextまでは濁さない).
	/// </summary>
	/// <returns>The do command.</returns>
	/// <param name="a_command_string">A_command_string.</param>
	/// <param name="a_command_index">A_command_index.</param>
	private int CustomDoCommand(string[] a_command_string, int a_command_index) {
		if (a_command_index >= a_command_string.Length) {
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// コマンド選択画面.
	/// </summary>
	private string[] GetCommand_01_01_230_A() {
		// Plays drama 01_01_230, then sets state B, so INIT starts nothing until other code
		// changes the state.
		string[] buff_split = {
			"StopWarningSe",
			"SetDramaState", "GetCommand_01_01_230_A",
			"DramaStart", "01_01_230", "DEFAULT", "true",
			"IsDramaPlayEnd",
			"DramaReset",
			"SetDramaState", "GetCommand_01_01_230_B",
		};
		
		return buff_split;
	}

	/// <summary>
	/// ガチャ引き後の演出終了待ち.
	/// </summary>
	private string[] GetCommand_01_01_230_C() {
		// Waits for the result layout to initialise and open, then sets state D.
		string[] buff_split = {
			"WaitInitLayoutData", "GachaLayoutDataResultRoot",
			"WaitOpenLayoutData", "GachaLayoutDataResultRoot",
			"SetDramaState", "GetCommand_01_01_230_D",
		};
		
		return buff_split;
	}

	/// <summary>
	/// ガチャスタンプ受取後の演出終了待ち.
	/// </summary>
	private string[] GetCommand_01_01_250_A() {
		// Plays drama 01_01_250, marks STEP_BLACKSMITH as cleared and sets the drama state to
		// empty, which stops any script from matching in INIT.
		string[] buff_split = {
			"StopWarningSe",
			"DramaStart", "01_01_250", "DEFAULT", "true",
			"IsDramaPlayEnd",
			"DramaReset",
			"SetTutoClear", TutoData.eTutoDef.STEP_BLACKSMITH.ToString(),
			"SetDramaState", string.Empty,
			"StartWarningSe",
		};
		
		return buff_split;
	}
}
