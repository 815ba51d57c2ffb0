/*
 * Sets up a talk character's display from six script parameters passed to the six-argument
 * Disp2DMgr.SetChara2D. The call order differs from the script order: the pack name, which is
 * script parameter 3, goes first, followed by the file, the main animation and three further
 * animations. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話キャラ2D設定処理処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SET_2D_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SET_2D_CHARA()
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

            // 会話キャラ情報
            string file_main = info.GetParamString( 1 );
            // "_0" is appended to the main animation, so "smile" becomes "smile_0". A null
            // parameter becomes just "_0", because of how C# string concatenation treats null.
            string anime_main = info.GetParamString( 2 ) + "_0";
            string pack_name = info.GetParamString( 3 );
            string anime1 = info.GetParamString( 4 );
            string anime2 = info.GetParamString( 5 );
            string anime3 = info.GetParamString( 6 );

            Disp2DMgr.SetChara2D( pack_name, file_main, anime_main, anime1, anime2, anime3 );

            return EnNEXT_PROC.SYNC;
        }
    };
}
