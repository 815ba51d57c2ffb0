/*
 * Plays a sound effect named by parameter 1, with parameter 2 as a loop flag that defaults to
 * false. The name's prefix picks the route: PACK_ names play as voice packs, SYS_ names as common
 * system sounds, and any other name goes through the main sound player once DramaResourceSound
 * maps it to an id. A null name, or a name with no id, plays nothing. SYNC is returned in every
 * case.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  SE開始処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_SE : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_SE()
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

            // SE ID
            string se_id    = info.GetParamString( 1 );
            // ループFG
            bool   loop_fg = info.GetParamBool( 2, false );

            if( se_id == null ){
            }else if( se_id.StartsWith( "PACK_" ) == true ){
                // パック名？
                string pack_name = se_id.Substring( "PACK_".Length );
                // The prefix is cut off, so "PACK_door" plays pack "door", and the loop flag is
                // passed on. No id lookup happens on this route.
                SoundMgr.PlayVoice( pack_name, true, loop_fg );
            }else{
                int id = DramaResourceSound.GetSoundId( se_id );
                // −1 means the name has no id, so nothing plays; this also holds for SYS_ names.
                if( id == -1 ){
                }else if( se_id.StartsWith( "SYS_" ) == true ){
                    // システムSE？
                    ComSound.PlaySe( (ComSound.eSeList)id );
                }else if( loop_fg == true ){
                    // ループする
                    if( SoundMgr.Sound != null ){
                        // Looped and single effects both need SoundMgr.Sound and are skipped
                        // without it. The SYS_ check runs first, so SYS_ sounds ignore the loop
                        // flag.
                        SoundMgr.Sound.PlaySeLoop( (VillageSoundMain.eSeType)id );
                    }
                }else{
                    // ループしない
                    if( SoundMgr.Sound != null ){
                        SoundMgr.Sound.PlaySe( (VillageSoundMain.eSeType)id );
                    }
                }
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
