/*
 * Starts a screen fade-in from a fade command, using ScriptCmdInfoFade to read its time and color.
 * The init and main phases do the same work: set the fader color, start the fade-in with the
 * command's time, and return FADE rather than SYNC. Because each phase builds its own info object
 * from the string, the two phases stay independent of each other.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  フェードイン用スクリプトコマンド処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_FADE_IN : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_FADE_IN()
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
            // The color is set before the fade starts so that the fade uses it. It is WHITE or
            // BLACK, with black as the default.
            Fader.SetColor(info.FadeColor);
            // FadeTime is parameter 1 in seconds, or 0.0 when absent.
            Fader.StartFadeIn(info.FadeTime, false);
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

            // フェードイン開始
            Fader.SetColor(info.FadeColor);
            // Same sequence as InitProcCmd, so the command behaves the same in either phase.
            Fader.StartFadeIn(info.FadeTime, false);
            return EnNEXT_PROC.FADE;
        }
    };
}
