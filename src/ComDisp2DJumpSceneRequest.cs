//フェード前にデータを読み込むため、数フレーム待ちます。
public class ComDisp2DJumpSceneRequest
{

	/// <summary>
	/// Frames waited since the scene request; set to zero by JumpWaitRequest and by Reset.
	/// </summary>
	private static	int						s_Count = 0;
	/// <summary>
	/// NONE means no pending jump.
	/// </summary>
	private static VillageMain.eVilScene	s_SceneNo_Request = VillageMain.eVilScene.NONE;


	/// <summary>
	/// Pending error-page jump and its payload, held until ErrorPage_ContMain has waited enough
	/// calls.
	/// </summary>
	private static bool		s_errorpage_request = false;
	private static eErrorType	s_errorpage_type = eErrorType.NONE;
	private static int		s_errorpage_code = 0;
	private static string	s_errorpage_message = string.Empty;
	private static int		s_errorpage_count = 0;


	public static void Reset()
	{
		s_SceneNo_Request = VillageMain.eVilScene.NONE;
		s_Count = 0;
	}
		
	public static bool IsRequest()
	{
		if(s_SceneNo_Request == VillageMain.eVilScene.NONE) { return false; }
		return true;
	}

	public static VillageMain.eVilScene GetRequestSceneNo() { return s_SceneNo_Request; }
	public static void SetRequestSceneNo(VillageMain.eVilScene a_scene) { s_SceneNo_Request = a_scene; }
	
	
	public static void JumpWaitRequest()
	{
		s_Count = 0;
	}
	
	/// <summary>
	/// Each call with a pending scene adds one; on the 15th call the jump is issued with a
	/// ComResumeDummy and Reset clears the request.
	/// </summary>
	public static void ContMain(VillageMain a_main)
	{
		if(s_SceneNo_Request != VillageMain.eVilScene.NONE)
		{
			s_Count++;
			if(s_Count >= 15)
			{
				//リクエストされたシーンへ移動
				a_main.SetVilSceneReq(s_SceneNo_Request, true, new ComResumeDummy("ComDisp2DJumpSceneRequest"), false);	
				Reset();
			}
		}
	}
	
	//エラーが出た場合の遷移を登録する
	public static void ErrorPage_SetRequest(eErrorType a_errortype, int a_code, string a_message)
	{
		// The first error wins: the call is ignored while an error jump is pending or SceneGame
		// already has an error type.
		if(!ErrorPage_IsRequest() && !s_errorpage_request) {
			s_errorpage_request = true;
			s_errorpage_type = a_errortype;
			s_errorpage_code = a_code;
			s_errorpage_message = a_message;
			s_errorpage_count = 0;
		}
	}
	
	public static void ErrorPage_JumpWaitRequest()
	{
		s_errorpage_count = 0;
	}
	
	public static void ErrorPage_ContMain()
	{
		if(s_errorpage_request)
		{
			// Starts a fade-out only when no fade is running and the screen is not already faded
			// out.
			if(!Fader.ChkFadeNow() && !Fader.ChkFadeOut()) {
				Fader.StartFadeOut();
			}
			s_errorpage_count++;
			// After 15 calls the error page is set and every field returns to its empty value,
			// which allows the next request.
			if(s_errorpage_count >= 15)
			{
				SceneGame.SetErrorPage(s_errorpage_type, s_errorpage_code, s_errorpage_message, false);
				s_errorpage_request = false;
				s_errorpage_type = eErrorType.NONE;
				s_errorpage_code = 0;
				s_errorpage_message = string.Empty;
				s_errorpage_count = 0;
			}
			else {
			
			}
		}
		else {
		
		}
	}
	
	public static bool ErrorPage_IsRequest()
	{
		if(s_errorpage_request) {
			return true;
		}
		// Also true when the game is already in an error state, which blocks new requests in
		// ErrorPage_SetRequest.
		if(SceneGame.ErrorType != eErrorType.NONE) {
			return true;
		}
		
		return false;
	}
}
