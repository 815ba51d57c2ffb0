/*
 * Sets the shared DramaMgr.ReturnBgm flag from parameter 1 during the init phase, using false as
 * the default when the parameter gives no boolean. Nothing is played here; the flag is only stored
 * for code that reads DramaMgr.ReturnBgm. The command returns SYNC and defines no main-phase
 * override.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  BGM復帰の設定クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_BGM_RETURN : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_BGM_RETURN()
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
            ScriptCmdInfo info = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // 再生フラグ
            bool flag = info.GetParamBool( 1, false );
            // フラグセット
            DramaMgr.ReturnBgm = flag;

            return EnNEXT_PROC.SYNC;
        }
    };
}
