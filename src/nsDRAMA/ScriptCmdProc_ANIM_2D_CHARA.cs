/*
 * Changes a talk character's animation. Parameter 1, the character file, and parameter 2, the
 * animation, go to the two-argument Disp2DMgr.SetChara2D. No parameter count is checked, so a
 * missing parameter reaches SetChara2D as whatever GetParamString returns for it. The only return
 * is SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話キャラアニメーション再生処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_ANIM_2D_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_ANIM_2D_CHARA()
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

            // 変更キャラ情報
            string file_main = info.GetParamString( 1 );
            string anime_main = info.GetParamString( 2 );
            Disp2DMgr.SetChara2D( file_main, anime_main );

            return EnNEXT_PROC.SYNC;
        }
    };
}
