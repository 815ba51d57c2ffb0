/*
 * Loads a talk character's 2D data in the init phase. Parameter 1 is the character file and
 * parameter 2 an optional pack name. Disp2DMgr.LoadChara2D takes the pack first and the file
 * second, the reverse of the script order. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話キャラ2D読み込み処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_LOAD_2D_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_LOAD_2D_CHARA()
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
		    // 会話キャラ情報
            string file_main = info.GetParamString( 1 );
            string pack_name = info.GetParamString( 2 );
            // Without parameter 2, the file name also serves as the pack name. For example, "ch01"
            // alone loads pack "ch01" with file "ch01".
            if( pack_name == null ) pack_name = file_main;

            Disp2DMgr.LoadChara2D( pack_name, file_main );

            return EnNEXT_PROC.SYNC;
        }
    };
}
