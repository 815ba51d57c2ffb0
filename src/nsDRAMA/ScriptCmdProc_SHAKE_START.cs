/*
 * Starts a shake effect lasting parameter 3 seconds, converted to frames with the app frame rate.
 * Parameter 1 picks the group (ALL, BG, BG_CHARA or CHARA), parameter 2 names a preset in
 * DramaResourceShake, and parameter 4 names a specific target. Each group is passed to
 * Disp2DMgr.PlayShake. An unknown preset gives zero power and damping with no randomness, and an
 * unknown group plays nothing. SYNC is returned either way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  シェイク開始用スクリプトコマンドの処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SHAKE_START : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SHAKE_START()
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
            ScriptCmdInfo info = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // 条件指定
            string condition = info.GetParamString( 1 );
            // シェイク指定
            string shake_id = info.GetParamString( 2 );
            // The cast truncates and, unlike the talk wait frames, nothing is subtracted. For
            // example, 1.5 s at 30 fps gives 45 frames, and 0.0 gives 0.
            int frame_time = (int)( info.GetParamFloat( 3, 0.0f ) * AppEnv.GetFrameRate() );
            string target = info.GetParamString( 4 );

            Vector4 pow   = Vector4.zero;
            Vector4 dumper = Vector4.zero;
            bool rand_fg = false;
            DramaResourceShake.ShakeInfo shake_info =
                    DramaResourceShake.GetShakeInfo( shake_id );
            // Without a preset, Vector4.zero and false are passed on, so the shake call is still
            // made.
            if( shake_info != null ){
                pow   = shake_info.Power;
                dumper = shake_info.Dumper;
                rand_fg = shake_info.RandFg;
            }

            // ALL passes null in place of parameter 4. The other groups pass the target as read.
            if( condition == "ALL" ){
                // 全部
                Disp2DMgr.PlayShake(
                    DramaDisp2DManager.eSHAKE_TYPE.ALL, null,
                    rand_fg, pow, dumper, frame_time
                );
            }else
            if( condition == "BG" ){
                // 背景
                Disp2DMgr.PlayShake(
                    DramaDisp2DManager.eSHAKE_TYPE.BG, target,
                    rand_fg, pow, dumper, frame_time
                );
            }else
            if( condition == "BG_CHARA" ){
                // 背景とキャラ
                Disp2DMgr.PlayShake(
                    DramaDisp2DManager.eSHAKE_TYPE.BG_CHARA, target,
                    rand_fg, pow, dumper, frame_time
                );
            }else
            if( condition == "CHARA" ){
                // 全キャラ
                Disp2DMgr.PlayShake(
                    DramaDisp2DManager.eSHAKE_TYPE.CHARA, target,
                    rand_fg, pow, dumper, frame_time
                );
            }else{
                // 指定無し
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
