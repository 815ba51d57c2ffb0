/*
 * Gives typed views of the parameters of talk, text and info commands. A processor builds one from
 * its command string and reads only the properties meant for that command, so one index means
 * different things to different properties: index 1 is the message label for open commands but the
 * wait in seconds for close commands. Wait properties turn seconds into frames as (int)(seconds ×
 * frame rate) − 1, floored at 0. Play-time properties replace a non-positive value with a default,
 * and wait-cancel flags default to true.
 */
using UnityEngine;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  会話用スクリプトコマンド解析情報クラス.
 */
/*********************************************************************/
	public class ScriptCmdInfoTalk : ScriptCmdInfoBase
	{
		// 固定メッセージを使うID
		public const string WHO_NAME_CHARA_ID	= "ch0019";

    /*===================================================================*/
    /**
     *  コンストラクタ.
     *
     *  @param  data  スクリプトコマンド分割前データ
     *  @param  state スクリプトコマンド解析状態
     */
    /*===================================================================*/
		public ScriptCmdInfoTalk(
			string data,
			EnSUPPORT state
		)
		:
		base(data, state)
		{
			
			
		}

    /*===================================================================*/
    /**
     *  メッセージデータラベル取得
     *
     *  @return 会話メッセージラベル
     */
    /*===================================================================*/
		public string LoadMsgLabel{
		get{
		 	// Reads the same parameter 1 as TalkOpenMsgLabel and TextOpenMsgLabel. The
		 	// load-message processor reads it to request the message load.
		 	return GetParamString( 1 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  会話開始メッセージラベル取得
     *
     *  @return 会話メッセージラベル
     */
    /*===================================================================*/
		public string TalkOpenMsgLabel{
		get{
		 	return GetParamString( 1 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  会話開始時の名前ラベル取得
     *
     *  @return 名前ラベル
     */
    /*===================================================================*/
		public string TalkOpenNameLabel{
		get{
		 	// Parameter 2 is returned as raw text, with no mapping applied here.
		 	return GetParamString( 2 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  会話開始時のネームプレート情報
     *
     *  @return ネームプレートの状態
     */
    /*===================================================================*/
		public DramaDisp2DTalkWindow.eNAME_TYPE TalkOpenNamePlate{
		get{
			// ネーム有無
			switch( GetParamString( 3 ) ){
			// Parameter 3 picks the name plate: "LEFT" gives SHORT and "LEFT_LONG" gives LONG.
			case "LEFT":		return DramaDisp2DTalkWindow.eNAME_TYPE.SHORT;
			case "LEFT_LONG":	return DramaDisp2DTalkWindow.eNAME_TYPE.LONG;
			// Any other value, including a missing parameter, gives NONE.
			default:			return DramaDisp2DTalkWindow.eNAME_TYPE.NONE;
			}
		}}
		
    /*===================================================================*/
    /**
     *  会話開始時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int TalkOpenWaitTime{
		get{
		 	// Converts seconds to frames, minus one. If the frame rate is 30, then 0.5 gives
		 	// (int)15.0 − 1 = 14 frames. The cast truncates, so 0.51 (15.3) also gives 14.
		 	int wait_time = (int)( GetParamFloat( 4, 0.0f ) * AppEnv.GetFrameRate() )-1;
			// A missing or zero parameter gives −1 at this point. The clamp turns that into 0, so
			// callers never get a negative wait.
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  会話開始時のウェイトキャンセル取得
     *
     *  @return ウェイトキャンセルの有無
     */
    /*===================================================================*/
		public bool TalkOpenWaitCancel{
		get{
		 	// Defaults to true, so the wait stays cancellable unless parameter 5 says otherwise.
		 	return GetParamBool( 5, true );
		 }
		}
		
    /*===================================================================*/
    /**
     *  会話終了時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int TalkCloseWaitTime{
		get{
		 	// Close commands carry the wait in parameter 1 and use the same formula and clamp as
		 	// TalkOpenWaitTime. The talk-close processor stores the result in DramaMgr.WaitFrame
		 	// and returns WAIT only when it is above 0.
		 	int wait_time = (int)( GetParamFloat( 1, 0.0f ) * AppEnv.GetFrameRate() ) -1;
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト開始メッセージラベル取得
     *
     *  @return テキストメッセージラベル
     */
    /*===================================================================*/
		public string TextOpenMsgLabel{
		get{
		 	return GetParamString( 1 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト待機再生時間取得
     *
     *  @return 時間
     */
    /*===================================================================*/
		public float TextOpenPlayTime{
		get{
		 	float time =  GetParamFloat( 2, 0.0f );
			// Zero, negative and missing times are all replaced here, since a missing parameter
			// arrives as the 0.0 default.
			if( time <= 0.0f ){ time = DramaDefine.ANIME_TEXT_WIN_TIME; }	// デフォルト値
			return time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト開始時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int TextOpenWaitTime{
		get{
		 	// Text open reads its wait from parameter 3, using the same conversion as
		 	// TalkOpenWaitTime. For example, 1.0 s at 30 fps gives 30 − 1 = 29 frames.
		 	int wait_time = (int)( GetParamFloat( 3, 0.0f ) * AppEnv.GetFrameRate() ) -1;
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト開始時のウェイトキャンセル取得
     *
     *  @return ウェイトキャンセルの有無
     */
    /*===================================================================*/
		public bool TextOpenWaitCancel{
		get{
		 	// Parameter 4, defaulting to true when absent.
		 	return GetParamBool( 4, true );
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト終了時再生時間取得
     *
     *  @return 時間
     */
    /*===================================================================*/
		public float TextClosePlayTime{
		get{
		 	// Close play time is parameter 1. Non-positive values fall back to the same default as
		 	// in TextOpenPlayTime.
		 	float time =  GetParamFloat( 1, 0.0f );
			if( time <= 0.0f ){ time = DramaDefine.ANIME_TEXT_WIN_TIME; }	// デフォルト値
			return time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  テキスト終了時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int TextCloseWaitTime{
		get{
		 	// Text close reads its wait from parameter 2, after the play time in parameter 1. It
		 	// uses the same conversion and clamp to 0.
		 	int wait_time = (int)( GetParamFloat( 2, 0.0f ) * AppEnv.GetFrameRate() ) -1;
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文開始メッセージラベル取得
     *
     *  @return テキストメッセージラベル
     */
    /*===================================================================*/
		public string InfoOpenMsgLabel{
		get{
		 	return GetParamString( 1 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文位置タイプ取得
     *
     *  @return 位置タイプ
     */
    /*===================================================================*/
		public string InfoOpenPosType{
		get{
		 	// Parameter 2 is returned as raw text, with no validation or mapping here.
		 	return GetParamString( 2 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文表示X位置取得
     *
     *  @return X位置
     */
    /*===================================================================*/
		public int InfoOpenPosX{
		get{
		 	// Parameter 2 read as an integer, with 0 as the default when it gives none.
		 	return GetParamInt( 2, 0 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文表示Y位置取得
     *
     *  @return Y位置
     */
    /*===================================================================*/
		public int InfoOpenPosY{
		get{
		 	// Parameter 3 read as an integer, with a default of 0.
		 	return GetParamInt( 3, 0 );
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文開始時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int InfoOpenWaitTime{
		get{
		 	// Parameter 4 in seconds is turned into frames, minus one, and floored at 0. For
		 	// example, 2.0 s at 30 fps gives 59 frames.
		 	int wait_time = (int)( GetParamFloat( 4, 0.0f ) * AppEnv.GetFrameRate() ) -1;
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文開始時のウェイトキャンセル取得
     *
     *  @return ウェイトキャンセルの有無
     */
    /*===================================================================*/
		public bool InfoOpenWaitCancel{
		get{
		 	// Parameter 5, defaulting to true.
		 	return GetParamBool( 5, true );
		 }
		}
		
    /*===================================================================*/
    /**
     *  説明文終了時の待ちフレーム取得
     *
     *  @return 待ちフレーム
     */
    /*===================================================================*/
		public int InfoCloseWaitTime{
		get{
		 	// Info close reads its wait from parameter 1 and converts and clamps it like the other
		 	// waits.
		 	int wait_time = (int)( GetParamFloat( 1, 0.0f ) * AppEnv.GetFrameRate() ) -1;
			if( wait_time < 0 ){ wait_time = 0; }
			return wait_time;
		 }
		}
	}
}
