/*
 * Stops sound according to parameter 1. True stops the voice through SoundMgr.StopVoice(true).
 * False or absent stops sound effects on SoundMgr.Sound, passing −1 to StopSe. The two branches
 * are exclusive, so one command never stops both. When SoundMgr.Sound is null, the effect branch
 * does nothing. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  SE停止処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SE_STOP : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SE_STOP()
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

            // 発声停止フラグ
            bool voice_fg = info.GetParamBool( 1, false );
            if( voice_fg == true ){
                // 発声停止
                SoundMgr.StopVoice( true );
            }else{
                // SE停止
                if( SoundMgr.Sound != null ){
                    SoundMgr.Sound.StopSe( -1 );
                }
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
