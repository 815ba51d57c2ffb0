/*
 * Assigns one of four shared script variables. Parameter 1 names the variable (RESULT, COM_BOOL,
 * COM_INT or COM_STR) and parameter 2 supplies the value, parsed as an int, bool, int or string
 * respectively. Fewer than two parameters, or an unknown name, returns ERROR and leaves Variable
 * unchanged. A successful assignment returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  変数宣言処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_VAR : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_VAR()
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
		    // 要素数チェック
            if( info.GetParamNum() < 2 )
            {
                // Checked first, so ERROR is returned before any name is compared.
                return EnNEXT_PROC.ERROR;
			}

            string name = info.GetParamString( 1 );
            if( name == "RESULT" )
            {
                // A value that cannot be parsed falls back to the default passed in: 0 for the int
                // variables and false for COM_BOOL.
                int val = info.GetParamInt( 2, 0 );
                Variable.Result = val;
            }
            else if( name == "COM_BOOL" )
            {
                bool val = info.GetParamBool( 2, false );
                Variable.ComBool = val;
            }
            else if( name == "COM_INT" )
            {
                int val = info.GetParamInt( 2, 0 );
                Variable.ComInt = val;
            }
            else if( name == "COM_STR" )
            {
                string val = info.GetParamString( 2 );
                // COM_STR stores parameter 2 as it is, with no parsing.
                Variable.ComStr = val;
			}
			else
			{
                // Name matching is exact and case-sensitive, so "result" ends here with ERROR.
                return EnNEXT_PROC.ERROR;
			}
            return EnNEXT_PROC.SYNC;
        }
    };
}
