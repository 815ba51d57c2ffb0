//----------------------------------------------------------------------
// ScriptCmdProc_INFO_CLOSE.cs
//		情報ウィンドウを閉じる
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_INFO_CLOSE
// Summary	: 情報ウィンドウを閉じる
//----------------------------------------------------------------------
public class ScriptCmdProc_INFO_CLOSE : ScriptCmdProcBase{
	public ScriptCmdProc_INFO_CLOSE(){
	}
	/// <summary>
	/// Parses the command string with ScriptCmdInfoTalk, starts closing the info window over the
	/// fixed DramaDefine.ANIME_TALK_WIN_TIME, then takes the script wait from the parsed close wait
	/// time.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		Disp2DMgr.InfoWindowClose( DramaDefine.ANIME_TALK_WIN_TIME );

		DramaMgr.WaitFrame = input.InfoCloseWaitTime;
		// Of these close commands, only this one also clears DramaMgr.WaitCancelFg.
		DramaMgr.WaitCancelFg = false;
		// A positive wait returns WAIT; zero or a negative value returns SYNC.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
