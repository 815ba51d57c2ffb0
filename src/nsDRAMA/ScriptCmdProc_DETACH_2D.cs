/*
 * Detaches one 2D object from another by passing parameters 1 and 2 to Disp2DMgr.Detach2D. Unlike
 * the attach command, it makes no visibility change of its own. Fewer than two parameters do
 * nothing, and SYNC is returned either way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  デタッチ処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_DETACH_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_DETACH_2D()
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
            if( info.GetParamNum() >= 2 )
            {
                Disp2DMgr.Detach2D( info.GetParamString( 1 ), info.GetParamString( 2 ) );
            }
            else
            {
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
