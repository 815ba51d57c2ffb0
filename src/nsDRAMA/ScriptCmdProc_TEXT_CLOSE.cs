//----------------------------------------------------------------------
// ScriptCmdProc_TEXT_CLOSE.cs
//		対比テキスト入りウィンドウを閉じる
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_TEXT_CLOSE
// Summary	: 対比テキスト入りウィンドウを閉じる
//----------------------------------------------------------------------
public class ScriptCmdProc_TEXT_CLOSE : ScriptCmdProcBase{
	public ScriptCmdProc_TEXT_CLOSE(){
	}
	/// <summary>
	/// Both the close animation time and the wait are taken from the parsed command, as
	/// TextClosePlayTime and TextCloseWaitTime, and are set independently.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		Disp2DMgr.TextWindowClose( input.TextClosePlayTime );

		DramaMgr.WaitFrame = input.TextCloseWaitTime;
		// A positive wait returns WAIT; zero or a negative value returns SYNC.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
