/*
 * Plays a partial voice clip named by parameter 1 through SoundMgr.PlayVoice, with both flags
 * false. A missing parameter (null) plays nothing. The SE command makes the same PlayVoice call
 * for PACK_ names, but with the second flag true and the loop flag taken from the script. The
 * command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  部分音声開始処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_PART_VOICE : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_PART_VOICE()
            :
        base()
        {
            
        }

    /*===================================================================*/
    /**
     *  処理コマンドの取得.
     *
     *  主処理コマンドを取得する。
     *
     *  @param  cmd_str   処理コマンド文字列
     *  @return 取得終了後の次処理
     */
    /*===================================================================*/
        public override EnNEXT_PROC MainProcCmd(
            string cmd_str
        )
        {
            ScriptCmdInfo info = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // 再生情報
            string voice_data = info.GetParamString( 1 );

            if( voice_data == null ){
            }
            else {
                // 部分音声再生のリクエストを発行
                SoundMgr.PlayVoice( voice_data, false, false );
            }


            return EnNEXT_PROC.SYNC;
        }
    };
}
