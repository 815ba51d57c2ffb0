/*
 * Reads the parameters of a fade script command. The fade-in and fade-out processors build one
 * from the raw command string and read its time and color before starting the fader. Parameter 1
 * is the fade time in seconds and parameter 2 the color keyword.
 */
using UnityEngine;
using System.Collections.Generic;

namespace nsDRAMA
{
	/*********************************************************************/
/**
 *  フェード用スクリプトコマンド解析情報クラス.
 */
/*********************************************************************/
	public class ScriptCmdInfoFade : ScriptCmdInfoBase
	{
		// フェード用スクリプト色キーワード
		private const string COL_WHITE = "WHITE";
		private const string COL_BLACK = "BLACK";

    /*===================================================================*/
    /**
     * スクリプトコマンド色属性情報.
     */
    /*===================================================================*/
		private static Dictionary<string, int> colorMap;

    /*===================================================================*/
    /**
     *  コンストラクタ.
     *
     *  @param  data  スクリプトコマンド分割前データ
     *  @param  state スクリプトコマンド解析状態
     */
    /*===================================================================*/
		public ScriptCmdInfoFade(
			string data,
			EnSUPPORT state
		)
		:
		base(data, state)
		{
			
			
		}

    /*===================================================================*/
    /**
     *  フェード時間取得
     *
     *  @return フェード時間
     */
    /*===================================================================*/
		public float FadeTime{
		get{
		 	// Parameter 1 in seconds. The 0.0 default passed in is used when GetParamFloat cannot
		 	// supply a value, so such a fade is given zero time.
		 	return GetParamFloat( 1, 0.0f );
		 }
		}

    /*===================================================================*/
    /**
     *  フェード色取得
     *
     *  @return フェード色
     */
    /*===================================================================*/
		public Color FadeColor{
		get{
			// 色指定が文字列の場合があるので対応
			switch( GetParamString( 2 ) ){
			// Only these exact upper-case keywords are matched. The comparison is case-sensitive,
			// so "white" falls to the default.
			case COL_WHITE:
				return Color.white;
			case COL_BLACK:
				return Color.black;
			// Any other keyword gives black, and so does a missing parameter, because a switch on
			// a null string goes to default. Black is therefore the effective default color.
			default:
				return Color.black;
				}
			}
		}
		
	}
}
