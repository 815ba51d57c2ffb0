/*
 * Holds a pending error-page request in static fields and, on the scene's update, switches to the
 * error-page scene with fade-out on and fade-in off.
 */
using System.Runtime.InteropServices;    /* Marshalling */
using UnityEngine;

/*
	Scene「ゲームモード」
*/

public class SceneGame : SceneBase
{
	//[エラーページ]
	private static eErrorType m_ErrorType = eErrorType.NONE;
	private static int m_ErrorCode = -1;
	private static string m_ErrorMessage;
	private static bool m_ErrorReq;
	
	public static eErrorType ErrorType
	{
		get
		{
			return m_ErrorType;
		}
		set
		{
			m_ErrorType = value;
		}
	}
	public string ErrorMessage
	{
		get
		{
			return m_ErrorMessage;
		}
	}
	public int ErrorCode
	{
		get
		{
			return m_ErrorCode;
		}
	}
	
		/// <summary>
		/// The flag is cleared right after NextScene, so each direct SetErrorPage request causes
		/// one scene switch.
		/// </summary>
		protected override void DoUpdate2(){

		//画面切替要求(エラーページ)

		if(m_ErrorReq == true)	{
			NextScene(SceneDef.eSceneId.MODE_ERROR_PAGE, SceneBase.eFadeOut.ON, SceneBase.eFadeIn.OFF);

			m_ErrorReq = false;
		}
	}

	/*
		複数シーンからのエラー表示用
	*/
	//-------------------------------------------------------------------------
	//	エラーページ設定
	//-------------------------------------------------------------------------
	public static void SetErrorPage(eErrorType type, int code, string mes,bool delay=true)
	{
		// With delay the request is handed to ComDisp2DJumpSceneRequest; otherwise the fields are
		// set here and DoUpdate2 acts on them.
		if(delay)		{
			ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(type, code, mes);
		}else	{
			m_ErrorType = type;
			m_ErrorCode = code;
			m_ErrorReq = true;
			m_ErrorMessage = mes;
		}
	}
}
