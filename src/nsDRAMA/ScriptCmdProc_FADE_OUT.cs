/*
 * Starts a screen fade-out from a fade command, reading time and color through ScriptCmdInfoFade.
 * The init and main phases both set the fader color first, start the fade-out with the command's
 * time, and return FADE rather than SYNC. Unlike the fade-in, StartFadeOut takes only the time.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  フェードアウト用スクリプトコマンド処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_FADE_OUT : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_FADE_OUT()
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
            ScriptCmdInfoFade info = new ScriptCmdInfoFade(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);
            // Setting the color first makes the fade-out use it. An unrecognized or missing
            // keyword gives black.
            Fader.SetColor(info.FadeColor);
            // Parameter 1 in seconds, with 0.0 when absent.
            Fader.StartFadeOut(info.FadeTime);
            return EnNEXT_PROC.FADE;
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
            ScriptCmdInfoFade info = new ScriptCmdInfoFade(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // フェードアウト開始
            Fader.SetColor(info.FadeColor);
            // Same sequence as InitProcCmd, so either phase gives the same fade.
            Fader.StartFadeOut(info.FadeTime);
            return EnNEXT_PROC.FADE;
        }
    };

}
