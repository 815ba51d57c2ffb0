/*
 * Requests loading of a message set during the init phase. With at least one parameter, the label
 * from ScriptCmdInfoTalk.LoadMsgLabel (parameter 1) is passed to MessageMgr.ReqLoadMsg. The
 * command returns LOAD_MSG rather than SYNC, whether or not a request was made.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話指定用スクリプトコマンド解釈クラス.
 */
/*********************************************************************/
	public class ScriptCmdProc_LOAD_MSG : ScriptCmdProcBase
	{

    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
		public ScriptCmdProc_LOAD_MSG()
		:
		base()
		{
			
		}
		
    /*===================================================================*/
    /**
     *  初期化処理コマンドの取得.
     *
     *  初期化処理コマンドを取得する。
     *
     *  @param  cmd_str   処理コマンド文字列
     *  @return 取得終了後の次処理
     */
    /*===================================================================*/
        public override EnNEXT_PROC InitProcCmd(
            string cmd_str
        )
        {
            // スクリプトを切る
            ScriptCmdInfoTalk info = new ScriptCmdInfoTalk(  cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
			if( info.GetParamNum() >= 1 ){
				// メッセージをロードする
				MessageMgr.ReqLoadMsg( info.LoadMsgLabel );
			}else{
			}
			// Returned even when no parameter was given and nothing was requested.
			return EnNEXT_PROC.LOAD_MSG;
		}
	};
}
