/*
 * Loads a background texture in the init phase. Parameter 1 is the texture file and parameter 2 an
 * optional pack name, which goes first in the call to Disp2DMgr.LoadBG. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  背景読み込み処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_LOAD_BG : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_LOAD_BG()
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
		    // テクスチャ情報
            string file_main = info.GetParamString( 1 );
            string pack_name = info.GetParamString( 2 );
            // Without parameter 2, the texture file name also serves as the pack name. For
            // example, "bg01" alone gives LoadBG("bg01", "bg01").
            if( pack_name == null ) pack_name = file_main;

            Disp2DMgr.LoadBG( pack_name, file_main );

            return EnNEXT_PROC.SYNC;
        }
    };
}
