//----------------------------------------------------------------------
// ScriptCmdProc_INFO_OPEN_NOT_ICON.cs
//		アイコン表示なし情報ウィンドウを開く
//----------------------------------------------------------------------

using UnityEngine;

namespace nsDRAMA{
//----------------------------------------------------------------------
// Class	: ScriptCmdProc_INFO_OPEN_NOT_ICON
// Summary	: アイコン表示なし情報ウィンドウを開く
//----------------------------------------------------------------------
public class ScriptCmdProc_INFO_OPEN_NOT_ICON : ScriptCmdProc_INFO_OPEN{
	public ScriptCmdProc_INFO_OPEN_NOT_ICON(){
	}
	/// <summary>
	/// Runs the inherited open processing on the same command string first, then calls
	/// InfoWindowIconDisp(false) afterwards, so that call has the last word on the icon. The base's
	/// next-process result is passed through unchanged.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ){
		//-----------------------------------------
		EnNEXT_PROC result = base.MainProcCmd( cmd_str );
		//-----------------------------------------
		Disp2DMgr.InfoWindowIconDisp( false );
		return result;
	}
}

}
