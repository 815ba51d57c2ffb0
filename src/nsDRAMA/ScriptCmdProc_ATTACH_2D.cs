/*
 * Attaches one 2D object to another. Parameters 1 to 3 go to Disp2DMgr.Attach2D with true, and
 * then the object named by parameter 3 is hidden. The hide comes after the attach call, so it acts
 * on that object once it is attached. Fewer than three parameters do nothing, and SYNC is returned
 * either way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  アタッチ処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_ATTACH_2D : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_ATTACH_2D()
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
                Disp2DMgr.Attach2D( info.GetParamString( 1 ), info.GetParamString( 2 ), info.GetParamString( 3 ), true );
                Disp2DMgr.SetDisp2D( info.GetParamString( 3 ), false );
            }
            else
            {
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
