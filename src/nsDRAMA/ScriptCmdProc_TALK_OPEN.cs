/*
 * Handles the character talk command, and TALK_MSG as well. It resolves the message text and the
 * speaker name, then opens the talk window and starts the voice for the message label. Finally it
 * sets the shared wait state and chooses whether the script waits on a timer or on the window.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  キャラ会話の開始を指定するスクリプトコマンドの処理クラス.
 *    ※ TALK_MSG もこのクラスで処理する
 */
/*********************************************************************/
    public class ScriptCmdProc_TALK_OPEN : ScriptCmdProcBase
    {
    /*===================================================================*/
    /**
     *  コンストラクタ.
     */
    /*===================================================================*/
        public ScriptCmdProc_TALK_OPEN()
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
            // [1]メッセージラベル,[2]名前ラベル,[3]ネームプレート,[4]待ち秒,[5]待ちキャンセル
            ScriptCmdInfoTalk info = new ScriptCmdInfoTalk(cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE);

            // メッセージファイル(LOAD_MSG)が無ければ、スクリプトに書いた文をそのまま出す
            string msg  = MessageMgr.GetMsg( info.TalkOpenMsgLabel, Variable ) ?? info.TalkOpenMsgLabel;
            // name stays null when the name label is empty, so the window opens with no speaker
            // name.
            string name = null;
            string name_label = info.TalkOpenNameLabel;
            // The special WHO_NAME_CHARA_ID label is resolved as a message with Variable, while
            // any other non-empty label goes through GetName.
            if( name_label == ScriptCmdInfoTalk.WHO_NAME_CHARA_ID ){
                // 固定メッセージの名前
                name = MessageMgr.GetMsg( name_label, Variable );
            }else if( !string.IsNullOrEmpty( name_label ) ){
                name = MessageMgr.GetName( name_label );
            }

            // ウィンドウを開いてメッセージとボイス
            Disp2DMgr.TalkWindowOpen( info.TalkOpenNamePlate, msg, name, DramaDefine.ANIME_TALK_WIN_TIME );
            // The voice is keyed by the message label itself, not by the resolved text.
            SoundMgr.PlayVoice( info.TalkOpenMsgLabel, false, false );

            // 待ち指定があれば時間で進む、無ければ読み終わり(次へ)を待つ
            DramaMgr.WaitFrame = info.TalkOpenWaitTime;
            DramaMgr.WaitCancelFg = info.TalkOpenWaitCancel;
            // A positive wait returns WAIT. Otherwise WINDOW makes the script wait on the talk
            // window, unlike INFO_OPEN and TEXT_OPEN, which return SYNC.
            if( DramaMgr.WaitFrame > 0 ){
                return EnNEXT_PROC.WAIT;
            }else{
                return EnNEXT_PROC.WINDOW;
            }
        }
    };

}
