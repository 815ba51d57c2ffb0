//----------------------------------------------------------------------
// ScriptCmdProc_TEXT_OFF.cs
//		対比テキストウィンドウ消去
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_TEXT_OFF
// Summary	: 対比テキストウィンドウ消去
//----------------------------------------------------------------------
public class ScriptCmdProc_TEXT_OFF : ScriptCmdProcBase{
	public ScriptCmdProc_TEXT_OFF(){
	}
	/// <summary>
	/// Matches TEXT_CLOSE except that it calls TextWindowOff rather than TextWindowClose, with the
	/// same parsed play time and wait.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		Disp2DMgr.TextWindowOff( input.TextClosePlayTime );

		DramaMgr.WaitFrame = input.TextCloseWaitTime;
		// A positive wait returns WAIT; zero or a negative value returns SYNC.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
