//----------------------------------------------------------------------
// ScriptCmdProc_TEXT_OPEN.cs
//		対比テキスト入りウィンドウを開く
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_TEXT_OPEN
// Summary	: 対比テキスト入りウィンドウを開く(TEXT_MSG も同じ)
//----------------------------------------------------------------------
public class ScriptCmdProc_TEXT_OPEN : ScriptCmdProcBase{
	public ScriptCmdProc_TEXT_OPEN(){
	}
	/// <summary>
	/// Opens the text window with the resolved message and its play time, plays the voice keyed by
	/// the same label, then sets the shared wait state.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		// [1]メッセージラベル,[2]再生時間,[3]待ち秒,[4]待ちキャンセル
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		Disp2DMgr.TextWindowOpen( MessageMgr.GetMsg( input.TextOpenMsgLabel, Variable ), input.TextOpenPlayTime );
		SoundMgr.PlayVoice( input.TextOpenMsgLabel, false, false );

		// Both wait fields are rewritten on every call.
		DramaMgr.WaitFrame = input.TextOpenWaitTime;
		DramaMgr.WaitCancelFg = input.TextOpenWaitCancel;
		// A positive wait returns WAIT and anything else returns SYNC, the same rule as INFO_OPEN;
		// for example, a wait of 0 gives SYNC.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
