/*
 * Sets the visibility of a named 2D object: parameter 1 names the object and parameter 2 is the
 * flag, false when absent. The call is made only when at least three parameters are present, so a
 * command with only two does nothing. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  2D設定処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SET_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SET_2D()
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
            if( info.GetParamNum() >= 3 )
            {
                Disp2DMgr.SetDisp2D( info.GetParamString( 1 ), info.GetParamBool( 2, false ) );
            }
            else
            {
            }


            return EnNEXT_PROC.SYNC;
        }
    };
}
