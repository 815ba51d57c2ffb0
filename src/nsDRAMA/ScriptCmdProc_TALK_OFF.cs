//----------------------------------------------------------------------
// ScriptCmdProc_TALK_OFF.cs
//		台詞ウィンドウ消去
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_TALK_OFF
// Summary	: 台詞ウィンドウ消去
//----------------------------------------------------------------------
public class ScriptCmdProc_TALK_OFF : ScriptCmdProcBase{
	public ScriptCmdProc_TALK_OFF(){
	}
	/// <summary>
	/// Parses the command, tints 2D characters with the TALK_GLAYOUT color (passing null as the
	/// first argument), then turns off the talk window.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		Disp2DMgr.SetColorChara2D( null, DramaDefine.GetColor( DramaDefine.eCOLOR.TALK_GLAYOUT ) );
		// The animation length is the fixed ANIME_TALK_WIN_TIME, while the wait below comes from
		// the parsed TalkCloseWaitTime.
		Disp2DMgr.TalkWindowOff( DramaDefine.ANIME_TALK_WIN_TIME );

		DramaMgr.WaitFrame = input.TalkCloseWaitTime;
		// A positive wait returns WAIT; zero or a negative value returns SYNC.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
