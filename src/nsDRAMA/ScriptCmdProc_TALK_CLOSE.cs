/*
 * Closes the talk window. All characters are first given the TALK_GLAYOUT color through a null id.
 * The window is then closed over DramaDefine.ANIME_TALK_WIN_TIME, and the wait from parameter 1 is
 * stored in the shared DramaMgr.WaitFrame before the next-step value is chosen.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  キャラ会話の終了を指定するスクリプトコマンドの処理クラス.
 *    ※ 共通のキャラ会話終了スクリプトコマンド中で使用
 */
/*********************************************************************/
    public class ScriptCmdProc_TALK_CLOSE : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_TALK_CLOSE()
            :
        base()
        {
            
        }

    /*===================================================================*/
    /**
     *  主処理コマンドの取得.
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
            ScriptCmdInfoTalk info = new ScriptCmdInfoTalk(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // キャラを途中で押した際にもクローズできるように。
            Disp2DMgr.SetColorChara2D( null, DramaDefine.GetColor(DramaDefine.eCOLOR.TALK_GLAYOUT) );

            // スクロール終了
            Disp2DMgr.TalkWindowClose( DramaDefine.ANIME_TALK_WIN_TIME );

            // ウエイトを追加
            DramaMgr.WaitFrame = info.TalkCloseWaitTime;
            // WAIT is returned only for a positive frame count. Because TalkCloseWaitTime is
            // clamped at 0, a missing or very short wait returns SYNC. For example, 0.02 s at 30
            // fps gives (int)0.6 − 1 = −1, which is clamped to 0.
            if( DramaMgr.WaitFrame > 0 ){
                return EnNEXT_PROC.WAIT;
            }else{
                return EnNEXT_PROC.SYNC;
            }
        }
    };

}
