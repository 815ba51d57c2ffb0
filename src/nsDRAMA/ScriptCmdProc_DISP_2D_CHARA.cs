/*
 * Shows or hides talk characters. Parameter 1 is a character id or the keyword ALL, and parameter
 * 2 is the visibility flag, false when absent. ALL is turned into null before the call, which is
 * how Disp2DMgr.SetDispChara2D is asked to act on every character. Any other string, including a
 * misspelled ALL, is passed on as an id. The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話キャラ表示状態設定処理処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_DISP_2D_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_DISP_2D_CHARA()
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
            string id_or_all = info.GetParamString( 1 );
            bool disp_fg = info.GetParamBool( 2, false );

            if( id_or_all == "ALL" )
            {
                // 条件：全キャラ 表示ＯＮ／オフ
                id_or_all = null;
            }
            Disp2DMgr.SetDispChara2D( id_or_all, disp_fg );

            return EnNEXT_PROC.SYNC;
        }
    };

}
