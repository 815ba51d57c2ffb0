/*
 * Stops shake effects for a group named by parameter 1, with parameter 2 as the specific target.
 * The groups are the same four the shake-start commands use. ALL passes null as the target, while
 * the others pass parameter 2 unchanged. An unrecognized or missing group stops nothing, and the
 * command returns SYNC in every case.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  シェイク停止用スクリプトコマンドの処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SHAKE_STOP : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SHAKE_STOP()
            :
        base()
        {
            
        }

    /*===================================================================*/
    /**
     *  主処理コマンドの取得.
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

            // 条件指定
            string condition = info.GetParamString( 1 );
            // Read even for ALL, where it goes unused.
            string target = info.GetParamString( 2 );

            if( condition == "ALL" ){
                // 全部
                Disp2DMgr.StopShake(
                    DramaDisp2DManager.eSHAKE_TYPE.ALL, null
                );
            }else
            if( condition == "BG" ){
                // 背景
                Disp2DMgr.StopShake(
                    DramaDisp2DManager.eSHAKE_TYPE.BG, target
                );
            }else
            if( condition == "BG_CHARA" ){
                // 背景とキャラ
                Disp2DMgr.StopShake(
                    DramaDisp2DManager.eSHAKE_TYPE.BG_CHARA, target
                );
            }else
            if( condition == "CHARA" ){
                // 全キャラ
                Disp2DMgr.StopShake(
                    DramaDisp2DManager.eSHAKE_TYPE.CHARA, target
                );
            }else{
                // 指定無し
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
