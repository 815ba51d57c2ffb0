/*
 * Switches the displayed background to the texture named by parameter 1 through
 * Disp2DMgr.SetDispBG. Parameter 2 is a skip flag, passed through unchanged and false when absent.
 * No parameter count is checked. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  背景設定処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SET_BG : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SET_BG()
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
		    // テクスチャ情報
            string file_main = info.GetParamString( 1 );
            bool skip_fg = info.GetParamBool( 2, false );

            Disp2DMgr.SetDispBG( file_main, skip_fg );

            return EnNEXT_PROC.SYNC;
        }
    };
}
