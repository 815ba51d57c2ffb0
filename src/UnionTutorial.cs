/*
 * Runs a script of string commands a bounded number of lines per frame, in a two-step state
 * machine. In ACTION, ContMainAfter gives each line to CustomDoCommand first, and to the
 * CollectorCommand default handler when that returns a negative value. It advances by the returned
 * count and goes back to INIT when the script ends, a command fails or an error page is requested.
 * IsBusy is true only in ACTION.
 */
using UnityEngine;


//****************************************************************
// チュートリアル用の制御クラス.
//****************************************************************
public class UnionTutorial
{
	//========================================================
	//========================================================
private enum eStep
{
	NONE = 0,	// なし.
	
	INIT,	// 開始準備をする.
	ACTION,	// 演出中.
}

private LayoutItemCollector m_LayoutItemCollector;
private UnionTutorial.eStep m_Step;
private CollectorCommand m_Command_Default;

private string[] m_Command_String;
/// <summary>
/// -1 together with a null script means no script is loaded, and the finish path restores this.
/// </summary>
private int m_Command_Index = -1;

	//========================================================
	//========================================================
public UnionTutorial( LayoutItemCollector a_layout_itemcollector )
{
	m_LayoutItemCollector = a_layout_itemcollector;
	m_Step = UnionTutorial.eStep.INIT;
	m_Command_Default = null;
	
	m_Command_String = null;
	m_Command_Index = -1;
}

	//========================================================
	// 演出中か判定.
	// true...演出中.
	// false...演出終了.
	//========================================================
public bool IsBusy()
{
	if( m_Step == UnionTutorial.eStep.ACTION )
	{
		return true;
	}
	
	return false;
}

	// 毎フレーム処理.
public bool ContMainAfter()
{
	// Returns false only in INIT; ACTION and any other step return true.
	switch( m_Step )
	{
		case UnionTutorial.eStep.INIT:
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
			{
				// エラー画面要求があったら何もしない.
			}
			return false;
		case UnionTutorial.eStep.ACTION:
			{
			// Cleared each frame. A command handler can set it to end this frame's pass, and the
			// loop also sets it at the script's end or after 100 passes.
			m_Command_Default.m_Command_FrameRequest = false;
			int loop_count = 0;
			bool is_finish = false;
			while( m_Command_Default.m_Command_FrameRequest == false )
			{
				if( m_Command_Index >= m_Command_String.Length )
				{
					// 全部終了した.
					is_finish = true;
					m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				int  ret = CustomDoCommand(m_Command_String,m_Command_Index);
				if( ret < 0 )
				{
					ret = m_Command_Default.DoCommand(m_Command_String,m_Command_Index);
				}
				// The return value is the number of lines to advance: 2 moves ahead two lines, 0
				// runs the same line again on the next pass, and a negative value marks the run
				// finished.
				if( ret > 0 )
				{
					m_Command_Index += ret;
				}
				else if( ret == 0  )
				{
					// 1行読み込み成功したので、次の1行へ進んでいかない.
				}
				else // ret < 0
				{
					// エラーが出た時は終わらせる.
					is_finish = true;
				}
				// 1フレームで処理する行数の上限.
				loop_count++;
				// Limits one frame to 100 handler calls, so a long script is spread over several
				// frames.
				if( loop_count >= 100 )
				{
					m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			// 以降の演出をしない.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
			{
				// 全部終了したことにする.
				is_finish = true;
			}
			// 全部終了している場合はInitに戻る.
			if( is_finish == true )
			{
				// Finishing drops the script and the handler and returns to INIT, so IsBusy
				// becomes false.
				m_Command_Default = null;
				m_Command_String = null;
				m_Command_Index = -1;
				m_Step = UnionTutorial.eStep.INIT;
			}
			}
			return true;
		default:
			return true;
	}
}

// デフォルト以外の実装をしたいクラスはここに.
// (次に進む行数かあるいはマイナス値を戻り値とする)
// 0以上...通常の流れをする.
// マイナス...デフォルトの処理を行う.
private int CustomDoCommand( string[] a_command_string, int a_command_index )
{
	// Both paths return -1, so every line goes to the default handler.
	if( a_command_index >= a_command_string.Length )
	{
		return -1;
	}
	
	return -1;
}

}
