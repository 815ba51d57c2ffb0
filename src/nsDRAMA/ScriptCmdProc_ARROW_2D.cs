/*
 * Drives the highlight arrow. With four or more parameters, it looks up an animation list by
 * parameter 2 and moves the arrow named by parameter 1 to a target position. With two or three, it
 * calls SetArrow2D with a null list at position 0,0. A target coordinate is either a literal
 * integer or the token COM_POS_X or COM_POS_Y, which reads the shared Variable.ComPosX or
 * Variable.ComPosY at run time. Fewer than two parameters do nothing, and all paths return SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  矢印アニメーション再生処理クラス.
 *
 *  @note   描画位置ジャンプ型の処理を行う際に、チュートリアルの強調枠表示などで自動的に使用される。<br>
 *          通常のスクリプト制作では使用不要であることに注意！
 */
/*********************************************************************/
    public class ScriptCmdProc_ARROW_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_ARROW_2D()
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
     *  @note   強調枠のアニメと移動を制御する。<br>　通常処理では使用不要だが、
								コマンドの指定の仕方が特殊なため、詳細はソースを見るしかない
     */
    /*===================================================================*/
        public override EnNEXT_PROC MainProcCmd(
            string cmd_str
        )
        {
            ScriptCmdInfo info = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);
            if( info.GetParamNum() >= 4 )
            {
                DramaResourceAnime.AnimeList anime_list = DramaResourceAnime.GetAnimeList( info.GetParamString( 2 ) );
                // An unknown list name makes the same call as the short form: a null list at 0,0.
                if( anime_list == null )
                {
                    Disp2DMgr.SetArrow2D( info.GetParamString( 1 ), null, 0, 0 );
                }
                else
                {
                    int pos_x = 0;
                    int pos_y = 0;
                    // 移動先のXが共通変数？
                    if( info.GetParamString( 3 ) == "COM_POS_X" )
                    {
                        // The token takes the coordinate from the shared variable. For example,
                        // COM_POS_X with Variable.ComPosX = 120 gives pos_x 120.
                        pos_x = Variable.ComPosX;
                    }
                    else
                    {
                        // Otherwise parameter 3 is parsed as an integer, giving 0 if it is not
                        // one.
                        pos_x = info.GetParamInt( 3, 0 );
                    }
                    // 移動先のYが共通変数？
                    if( info.GetParamString( 4 ) == "COM_POS_Y" )
                    {
                        // Same token rule for Y, read from Variable.ComPosY.
                        pos_y = Variable.ComPosY;
                    }
                    else
                    {
                        pos_y = info.GetParamInt( 4, 0 );
                    }
                    // 強調枠を移動
                    Disp2DMgr.SetArrow2D( info.GetParamString( 1 ), anime_list, pos_x, pos_y );
                }
            }
            else if( info.GetParamNum() >= 2 )
            {
                // Two or three parameters make the same call as an unknown list: a null list at
                // 0,0.
                Disp2DMgr.SetArrow2D( info.GetParamString( 1 ), null, 0, 0 );
            }
            else
            {
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
