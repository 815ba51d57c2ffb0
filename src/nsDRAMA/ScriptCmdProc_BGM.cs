/*
 * Plays background music named by parameter 1. DramaResourceSound.GetSoundId maps the name to a
 * numeric id, and −1, meaning an unknown name, plays nothing. SoundMgr.Sound is preferred, with
 * the id cast to VillageSoundMain.eBgmType. SoundMgr.SoundTuto is used with the raw int id only
 * when SoundMgr.Sound is null. With neither present nothing plays, and SYNC is returned either
 * way.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  BGM開始処理クラス.
 */
/*********************************************************************/
    public class ScriptCmdProc_BGM : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_BGM()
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

            // サウンドID
            string sound = info.GetParamString( 1 );
            int id = DramaResourceSound.GetSoundId( sound );
            if( id != -1 ){
                if( SoundMgr.Sound != null ){
                    SoundMgr.Sound.PlayBgm( (VillageSoundMain.eBgmType)id );
                }
                else if( SoundMgr.SoundTuto != null ){
                    SoundMgr.SoundTuto.PlayBgm( id );
                }
            }

            return EnNEXT_PROC.SYNC;
        }
    };
}
