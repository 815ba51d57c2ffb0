/*
 * Resets a talk character's animations by passing four parameters straight to the four-argument
 * Disp2DMgr.SetChara2D: character file, main animation and two further animations. No count check
 * is made, so missing trailing parameters reach SetChara2D as GetParamString returns them. Unlike
 * SET_2D_CHARA, no "_0" suffix is added to the main animation. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話キャラ2D再設定処理処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_CHANGE_2D_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_CHANGE_2D_CHARA()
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
            string anime1 = info.GetParamString( 3 );
            string anime2 = info.GetParamString( 4 );

            Disp2DMgr.SetChara2D( file_main, anime_main, anime1, anime2 );

            return EnNEXT_PROC.SYNC;
        }
    };
}
