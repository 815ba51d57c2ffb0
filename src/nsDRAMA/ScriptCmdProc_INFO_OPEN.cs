//----------------------------------------------------------------------
// ScriptCmdProc_INFO_OPEN.cs
//		情報ウィンドウを開く
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_INFO_OPEN
// Summary	: 情報ウィンドウを開く(INFO_MSG も同じ)
//----------------------------------------------------------------------
public class ScriptCmdProc_INFO_OPEN : ScriptCmdProcBase{
	public ScriptCmdProc_INFO_OPEN(){
	}
	/// <summary>
	/// Opens the info window at a script or shared position, then either waits a set time or
	/// carries on in sync.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//----------------------------------------------------------
		// [1]メッセージラベル,[2]X(COM_POS_X で共通変数),[3]Y(COM_POS_Y で共通変数),[4]待ち秒,[5]待ちキャンセル
		ScriptCmdInfoTalk input = new ScriptCmdInfoTalk( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		//----------------------------------------------------------
		int x = (input.InfoOpenPosType == "COM_POS_X") ? Variable.ComPosX : input.InfoOpenPosX;
		// The literal COM_POS_X or COM_POS_Y in a position parameter selects the common position
		// held in Variable in place of the script's number.
		int y = (input.GetParamString( 3 ) == "COM_POS_Y") ? Variable.ComPosY : input.InfoOpenPosY;
		Disp2DMgr.InfoWindowOpen( x, y, MessageMgr.GetMsg( input.InfoOpenMsgLabel, Variable ), DramaDefine.ANIME_INFO_WIN_TIME, true );

		// WaitFrame and WaitCancelFg are shared DramaMgr state, and both are overwritten on every
		// call, so no value lingers from the previous command.
		DramaMgr.WaitFrame = input.InfoOpenWaitTime;
		DramaMgr.WaitCancelFg = input.InfoOpenWaitCancel;
		// A positive wait returns WAIT, while zero or less returns SYNC; for example, a wait of 0
		// moves on without a timed pause.
		if( DramaMgr.WaitFrame > 0 ) return EnNEXT_PROC.WAIT;
		return EnNEXT_PROC.SYNC;
	}
}

}
