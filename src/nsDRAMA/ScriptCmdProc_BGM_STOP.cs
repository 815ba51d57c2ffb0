/*
 * Stops background music, taking a stop time in seconds from parameter 1 with 0.0 as the default.
 * SoundMgr.Sound is tried first and receives that time. When it is null, SoundMgr.SoundTuto is
 * stopped with 0.0 instead of the script's time. With neither present nothing happens, and SYNC is
 * returned either way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  BGM停止処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_BGM_STOP : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_BGM_STOP()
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

            // 停止時間
            float time = info.GetParamFloat( 1, 0.0f );
            if( SoundMgr.Sound != null ){
                SoundMgr.Sound.StopBgm( time );
            }
            else if( SoundMgr.SoundTuto != null ){
                SoundMgr.SoundTuto.StopBgm( 0.0f );
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
