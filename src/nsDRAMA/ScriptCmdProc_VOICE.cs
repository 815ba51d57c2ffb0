/*
 * Handles the voice script command by wrapping its text in a ScriptCmdInfo marked
 * UNDER_CONSTRUCTION, then returning SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	public class ScriptCmdProc_VOICE : ScriptCmdProcBase
	{
		public ScriptCmdProc_VOICE()
		{
		}

		//★★★ 継承系
		override public ScriptCmdProcBase.EnNEXT_PROC
		MainProcCmd( string cmd_str )
		{
			ScriptCmdInfo cs = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.UNDER_CONSTRUCTION);
			return	ScriptCmdProcBase.EnNEXT_PROC.SYNC;
		}
	}
}//namespace
