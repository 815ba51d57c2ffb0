//----------------------------------------------------------------------
// ScriptCmdProc_COM_WINDOW.cs
//		共通ウィンドウを開く(COM_WIN_01:OK COM_WIN_02:はい/いいえ COM_WIN_03:三択)
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_COM_WINDOW
// Summary	: 共通ウィンドウを開き、閉じるまで待つ(押したボタンは RESULT に入る)
//----------------------------------------------------------------------
public class ScriptCmdProc_COM_WINDOW : ScriptCmdProcBase{
	public ScriptCmdProc_COM_WINDOW(){
	}
	/// <summary>
	/// Parses the command and resolves body label [1] to text. It then fills the shared ComAlart
	/// window by command name; any name other than COM_WIN_01 or COM_WIN_02 falls to the
	/// three-choice layout.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		// [1]本文ラベル　COM_WIN_03 は [2]～[4] 選択肢ラベル
		ScriptCmdInfo input = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		string msg = MessageMgr.GetMsg( input.GetParamString( 1 ), Variable );
		switch( input.GetCommand() ){
		case "COM_WIN_01":	ComAlart.SetNormalSMWindowOk( -1, msg );		break;
		case "COM_WIN_02":	ComAlart.SetNormalSMWindowYesNo( -1, msg );	break;
		default:
			// The three-choice layout is set first, and the SetText calls after it fill the body
			// slot SEL_M_BOTTOM and the choice slots.
			ComAlart.SetNormalSelect3Window();
			ComAlart.SetText( ComAlart.eText.SEL_M_BOTTOM, -1, msg );
			for( int i=0; i<3; i++ ){
				// Choice i reads label [2+i] into slot SELECT3_1+i, so this relies on the three
				// SELECT3 slots being consecutive enum values; for example, i=2 puts parameter [4]
				// into SELECT3_1+2.
				ComAlart.SetText( (ComAlart.eText)((int)ComAlart.eText.SELECT3_1 + i), -1, MessageMgr.GetMsg( input.GetParamString( 2+i ), Variable ) );
			}
			break;
		}
		// Every variant returns WINDOW, so the script waits on the window instead of a timer.
		return EnNEXT_PROC.WINDOW;
	}
}

}
