/*
 * Loads a 2D resource during the init phase through Disp2DMgr.Load2D. With one parameter, that
 * value is passed as both arguments. With two or more, parameter 2 goes first and parameter 1
 * second, which reverses the script order. Zero parameters do nothing, and SYNC is returned either
 * way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  2D読み込み処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_LOAD_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_LOAD_2D()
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
            ScriptCmdInfo info = new ScriptCmdInfo(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);
		    // パック情報
            if( info.GetParamNum() == 1 )
            {
                // One parameter, for example "icon", gives Load2D("icon", "icon").
                Disp2DMgr.Load2D( info.GetParamString( 1 ) , info.GetParamString(1) );
            }
            else if( info.GetParamNum() >= 2 )
            {
                // Two parameters, for example "icon" then "set", give Load2D("set", "icon").
                Disp2DMgr.Load2D( info.GetParamString( 2 ), info.GetParamString( 1 ) );
            }
            else
            {
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
