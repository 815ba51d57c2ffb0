/*
 * Starts a shake effect whose length is given as a count rather than in seconds. Parameter 1 picks
 * the target group (ALL, BG, BG_CHARA or CHARA), parameter 2 names a shake preset in
 * DramaResourceShake, parameter 3 is the count, and parameter 4 names a specific target. An
 * unknown preset leaves power and damping at zero with randomness off. An unknown group plays
 * nothing. SYNC is returned either way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  シェイク回数制限用スクリプトコマンドの処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SHAKE_COUNT : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SHAKE_COUNT()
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
            // Doubling turns the count into frames without using the frame rate, so 5 gives 10
            // frames and a missing count gives 0. SHAKE_START differs: it converts seconds
            // instead.
            int frame_time = info.GetParamInt( 3, 0 ) * 2;
            string          target = info.GetParamString( 4 );

            Vector4 pow    = new Vector4( 0.0f, 0.0f, 0.0f, 0.0f );
            Vector4 dumper = new Vector4( 0.0f, 0.0f, 0.0f, 0.0f );
            bool    rand_fg = false;
            DramaResourceShake.ShakeInfo shake_info =
                    DramaResourceShake.GetShakeInfo( shake_id );
            // Without a preset, the zero vectors and false flag set above are passed on unchanged.
            if( shake_info != null ){
                pow    = shake_info.Power;
                dumper = shake_info.Dumper;
                rand_fg = shake_info.RandFg;
            }

            // ALL passes null instead of parameter 4, so any target given is ignored for that
            // group. The other three groups pass the target through as read.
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
                // キャラ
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
