/*
 * Plays a scripted tutorial sequence on the bomb screen through a CollectorCommand. ContMainAfter
 * is called repeatedly. In INIT it checks the error page, a tutorial id and the drama state, and
 * when the drama state names this sequence it builds the command list and switches to ACTION. In
 * ACTION it executes commands until the frame-request flag is set, the list runs out or 100
 * commands have run in one call. Running past the end, a failing command or an error-page request
 * sends it back to INIT, and IsBusy reports true only in ACTION.
 */
using System;

/// <summary>
/// ボム導入2.
/// </summary>
public class BombDoraTutorial
{
	//----------------------------------------------------------------------
	// "Define" && enum
	//----------------------------------------------------------------------
	private enum eStep		//ステップ.
	{
		NONE = 0,			//.なし.

		INIT,				//.初期化.
		ACTION,				//.アクション.
	}

	//----------------------------------------------------------------------
	// プライベート.
	//----------------------------------------------------------------------
	private	LayoutItemCollector			m_LayoutItemCollector;	//レイアウトアイテム.

	//----------------------------------------------------------------------
	// プロパティ.
	//----------------------------------------------------------------------
	private BombDoraTutorial.eStep		m_Step;					//現在ステップ.
		
	//----------------------------------------------------------------------
	// プロパティ.
	//----------------------------------------------------------------------
	private CollectorCommand			m_Command_Default;		//デフォルトコマンド.
	/// <summary>
	/// Flat list of command names, each followed by its arguments; m_Command_Index moves forward by
	/// the count each executed command returns.
	/// </summary>
	private string[]					m_Command_String=null;	//実行データ.
	/// <summary>
	/// Set to -1 while no sequence is loaded; INIT sets it to 0 when a run starts.
	/// </summary>
	private int							m_Command_Index=-1;		//次の実行コマンド場所.

	//----------------------------------------------------------------------
	// コンストラクタ.
	//----------------------------------------------------------------------
	public BombDoraTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		m_LayoutItemCollector = a_layout_itemcollector;

		//プロパティ.
		m_Step = BombDoraTutorial.eStep.INIT;

		//プライベート.
		m_Command_Default=null;
		m_Command_String=null;
		m_Command_Index=-1;
	}
	
	//----------------------------------------------------------------------
	// 今ビジー中かどうか.
	//----------------------------------------------------------------------
	public bool IsBusy()
	{
		if( m_Step == eStep.ACTION ) { return true; }

		return false;
	}

	//----------------------------------------------------------------------
	// ContMainの逆側（ボタン押し前に行う）.
	//----------------------------------------------------------------------
	public bool ContMainAfter()
	{
		//ステップで分岐.
		switch( m_Step )
		{
		//.初期化処理.
		case eStep.INIT:
			//エラー通信中の場合はスルー.
			//チュートリアルのボム導入
			if( !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
			{
				//重複しないようにしておく.
				if( !ComTutorial.ChkTutoId(17) )
				{
					// The drama state is set only when GetDramaState returns String.Empty, so a
					// state set elsewhere is not overwritten. The check below does not depend on
					// the tutorial id, so a sequence whose state is still set starts again.
					if( CollectorCommand.GetDramaState() == String.Empty )
					{
						//.01_01_670_A
						CollectorCommand.SetDramaState( "GetCommand_01_01_670_A" );
					}
				}
				
				//.01_01_670_A
				if( CollectorCommand.GetDramaState() == "GetCommand_01_01_670_A" )
				{
					//.コマンド作製.
					m_Command_Default = new CollectorCommand( m_LayoutItemCollector );
					// A new CollectorCommand is built for each run, so no command state carries
					// over from an earlier run; when no run starts, INIT returns false.
					m_Command_Index=0;
					m_Command_String = GetCommand_01_01_670_A();
					
					//次へ.
					m_Step = eStep.ACTION; return true;
				}
			}
			//ここまで.

			return false;
		//.動作.
		case eStep.ACTION:
			//フレームリクエストを0にしておく.
			m_Command_Default.m_Command_FrameRequest = false;
			
			//実行処理.
			int					_command_count			= 0;	//表示のチラつき防止に、念のため、実行数チェック.
			// At most 100 commands run per call; reaching 100 sets the frame flag, and the
			// remaining commands run on the next call.
			bool				_command_error			= false;//エラー.

			while( m_Command_Default.m_Command_FrameRequest == false )
			{
				//.データ未設定.
				if( m_Command_Index >= m_Command_String.Length )
				{
					//終了.
					_command_error = true;
					// Running past the end counts as an error, which sends the step back to INIT
					// after the loop.
					m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				
				//次の実行.
				int				_command_next;
				
				//...通常コマンド.
				_command_next = CustomDoCommand(m_Command_String,m_Command_Index);
				if( _command_next < 0 )
				{
					// CustomDoCommand returns -1 in every case, so each command is actually
					// executed by DoCommand.
					_command_next = m_Command_Default.DoCommand(m_Command_String,m_Command_Index);
				}
				
				//成功したので次のコマンド場所を検索.
				if( _command_next > 0 )
				{
					// Example: a return of 4 at index 5 moves the next command to index 9; a
					// return of 0 leaves the index unchanged, so the same command runs again.
					m_Command_Index += _command_next;
				}
				//エラー.
				else if( _command_next < 0 )
				{
					//終了.
					_command_error = true;
				}
				
				//実行数チェック.
				_command_count ++;
				if( _command_count >= 100 )
				{
					//1フレーム終了.
					m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			
			//.エラー.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
			{
				// An error-page request ends the sequence even if every command succeeded.
				_command_error = true;
			}
			
			//終了表示.
			if( _command_error == true )
			{
				//終了.
				m_Command_Default = null;
				// Clearing these fields restores the constructor state, so the next INIT can build
				// a fresh sequence.
				m_Command_String = null;
				m_Command_Index=-1;
				
				//初期化へ.
				m_Step = eStep.INIT;
			}
			
			break;
		}
		
		// ACTION always returns true; only INIT with no sequence to start returns false.
		return true;
	}
	
	//----------------------------------------------------------------------
	//.Tutorial用 コマンドデータ実行.
	//----------------------------------------------------------------------
	private int CustomDoCommand(string[] a_command_string, int a_command_index)
	{
		//データ未設定.
		if( a_command_index >= a_command_string.Length )
		{
			//終了.
			return (-1);
		}
		
		return (-1);
	}
	
	//----------------------------------------------------------------------
	//.Drama用 コマンドデータ返し.
	//----------------------------------------------------------------------
	private	string[] GetCommand_01_01_670_A()
	{
		//コマンドデータ.
		return new string[]{
			//警告音ストップ.
			"StopWarningSe",
			
			//.データを設定.
			"WaitInitLayoutData",
			
			//◆ボム画面を表示する.
			"BombDoraLayoutDataView",	//開く.
			"WaitOpenLayoutData",
			"BombDoraLayoutDataView",

			//----- 「01_01_670_A」 -----.
			//ボタンを押せなくする.
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.Gold.PlusButton",	"true","true",
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.Material.PlusButton","true","true",
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.MagicStone.PlusButton","true","true",
			//戻るボタンを押せなくする.
			"NoGrayLockButton","BombDoraLayoutDataView.ReturnButton",			"true","true",
			//.ボム画面を開いた時に行動を起こす.
			"CallCollectEvent","BombDoraLayoutDataViewRoot","GetCommand_01_01_670_A_GrayLock","1",

			//ドラマ再生.
			"DramaStart","01_01_670","DEFAULT","false",	//ドラマが再生されるまで待つ.
			"IsDramaPlayEnd",
			//ドラマ再生が終わったらここから実行される.
			"SetTutoClear",TutoData.eTutoDef.STEP_BOMB.ToString(),
			
			//無しにしておく.
			"DramaReset",
			"SetDramaState",string.Empty,
			
			//警告音スタート.
			"StartWarningSe",

			//ボタンを押せるようにする.
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.Gold.PlusButton",	"false","false",
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.Material.PlusButton","false","false",
			"NoGrayLockButton","BombDoraLayoutDataViewRoot.MagicStone.PlusButton","false","false",
			//戻るボタンを押せるようにする.
			"NoGrayLockButton","BombDoraLayoutDataView.ReturnButton",			"false","false",
			//.ボム画面を開いた時に行動を起こす.
			"CallCollectEvent","BombDoraLayoutDataViewRoot","GetCommand_01_01_670_A_GrayLock","0",
			
		};
	}
}
