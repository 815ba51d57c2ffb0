/*
 * Parses a 2D position command into a ScriptCmdInfo and returns SYNC. Apart from the parse,
 * MainProcCmd makes no call to Disp2DMgr or any other manager, and it reads no parameter from the
 * parsed info.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  2D位置設定処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_POS_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_POS_2D()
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

            return EnNEXT_PROC.SYNC;
        }
    };
}
