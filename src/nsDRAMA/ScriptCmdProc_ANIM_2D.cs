/*
 * Starts a 2D animation on a named display object and makes the object visible, choosing between
 * two forms by parameter count. With three or more parameters, two integers go straight to
 * Disp2DMgr.SetAnim2D. With exactly two, the second parameter is looked up as an animation list in
 * DramaResourceAnime. Fewer than two parameters do nothing, and every path returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  アニメーション再生処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_ANIM_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_ANIM_2D()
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
            if( info.GetParamNum() >= 3 )
            {
                // Integer form: parameters 2 and 3 default to 0 when they are not integers. The
                // object is shown only after the animation is set.
                Disp2DMgr.SetAnim2D( info.GetParamString( 1 ), info.GetParamInt( 2, 0 ), info.GetParamInt( 3, 0 ) );
                Disp2DMgr.SetDisp2D( info.GetParamString( 1 ), true );
            }
            else if( info.GetParamNum() >= 2 )
            {
                // Two-parameter form: parameter 2 names an animation list rather than giving
                // numbers.
                DramaResourceAnime.AnimeList anime_list = DramaResourceAnime.GetAnimeList( info.GetParamString( 2 ) );
                // An unknown list name skips the animation change, but the object is still shown
                // below.
                if( anime_list != null )
                {
                    Disp2DMgr.SetAnim2D( info.GetParamString( 1 ), anime_list, null );
                }
                Disp2DMgr.SetDisp2D( info.GetParamString( 1 ), true );
            }
            else
            {
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
