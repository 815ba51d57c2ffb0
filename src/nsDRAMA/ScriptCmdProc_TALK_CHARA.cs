/*
 * Restores the normal color on each character listed in the command. Every parameter from index 1
 * up to, but not including, GetElementNum() is treated as a character id. A trailing _who marker
 * is removed first, then the id goes to Disp2DMgr.SetColorChara2D with DramaDefine's NORMAL color.
 * The command returns SYNC.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  キャラ会話用スクリプトコマンド処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_TALK_CHARA : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_TALK_CHARA()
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
            
            string name = null;
            string id   = null;
            // The loop bound comes from GetElementNum rather than GetParamNum. With no listed
            // names, the loop body never runs.
            for( int i=1;  i<info.GetElementNum(); i++ ){
                name = info.GetParamString( i );
                // 話者指定の接尾辞を外す
                if( name.EndsWith( "_who" ) == true ){
                    // Replace removes every "_who" in the name, not only the trailing one. For
                    // example, "ch02_who" gives "ch02".
                    id = name.Replace( "_who", string.Empty );
                }else{
                    id = name;
                }
                // 会話キャラを通常色に戻す
                Disp2DMgr.SetColorChara2D( id, DramaDefine.GetColor(DramaDefine.eCOLOR.NORMAL) );
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
