/*
 * Shows an error alert and then returns to the title scene. DoAwake stops the BGM, closes all
 * windows, resets the village and command state, and turns auto-sleep back on. DoUpdate then runs
 * a step machine through m_MainStep. INIT waits until no alert is up and no URL request is busy,
 * frees unreferenced data, starts the fade-in and opens an alert picked from ErrorCode and
 * ErrorType. Each wait step restarts the fade-in whenever a fade-out has finished. A confirming
 * button starts a fade-out, AFTER waits for it to end, and FINISH loads the title scene.
 */
using UnityEngine;

/// <summary>
/// エラーページシーン.
/// </summary>
public class ErrorPageScene : SceneGame
{
	private enum eMainStep
	{
		INIT = 0 ,
		WAIT_ERROR ,
		WAIT_BAN ,
		WAIT_MAINTE ,
		AFTER ,
		FINISH ,
		NUM ,
	}
	/// <summary>
	/// Set back to INIT in DoAwake, so each entry into this scene starts from alert selection.
	/// </summary>
	private eMainStep m_MainStep = eMainStep.INIT;
	
	// エラーコード以外のエラーメッセージ.
	private string[]	m_ErrorText = new string[]{"データダウンロードに失敗しました。\n通信環境を確認したあと、\nＯＫを押してください。",			//ダウンロードエラー.
													"データダウンロードに失敗しました。\n通信環境を確認したあと、\nＯＫを押してください。",			//タイトル前エラー.
													"データダウンロードに失敗しました。\n通信環境を確認したあと、\nＯＫを押してください。",			//タイトル前エラー.
													"通信に失敗しました。\nタイトル画面に戻ります。",		//通信失敗.
	};
	
	// 初期化前.
	protected override void DoAwake()
	{
		m_MainStep = eMainStep.INIT;
		
		// BGM停止
		ComSound.StopBgm();
		if(Sound.Instance != null){
			Sound.Instance.Release();
		}

		// ウィンドウクローズ.
		ComDisp2DMain.Window.SetAllWindowClose();
		
		//一時的な方法.
		CollectorCommand.ResetFromErrorPage();
		
		VillageMain.VilSceneBattleSt = VillageMain.eVilScene.NONE;

		// スリープOFF.
		ComUpdate.Instance.SetAutoSleep( true );

	}
	
	// 初期化.
	protected override void DoStart()
	{
	}
	
	// 更新.
	protected override void DoUpdate()
	{
		switch(m_MainStep)
		{
		// This step holds until no alert is shown and no URL request is busy, asking the current
		// alert to close and checking again on the next frame.
		case eMainStep.INIT:
			{
				// 通信失敗アラートの表示やインターネット状態の更新中にアラートを表示しないと止まってしまう.
				if(ComDisp2DAlart.DispFg || URLRequestManager.IsBusy){
					ComDisp2DAlart.DispReq = false;
					break;
				}

				// ウィンドウ強制消去.
				ComAlart.SetDispInterruptWait( false );
				
				// リソース開放.
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.ErrorPage , false );
				
				// アラート表示開始.
				Fader.StartFadeInFromErrorPage();
				// The order of checks sets priority: the -19005 code beats every ErrorType, while
				// -10101 is reached only if ErrorType is not NEW_DATA, TITLE_BEFORE1,
				// TITLE_BEFORE2 or DOWNLOAD_ERROR.
				if( ErrorCode == -19005 ){
					//ログインするとメンテのエラーを返す.
					ComAlart.SetNormalSMWindowYesNo( -1 , ErrorMessage );
					ComAlart.SetButtonTexture( ComAlart.eButton.CANCEL , ComAlart.eButtonTexNo.TITLE );
					ComAlart.SetButtonTexture( ComAlart.eButton.DECIDE , ComAlart.eButtonTexNo.WEB_PAGE );
					ComAlart.SetButtonClearOffReq( ComAlart.eButton.DECIDE );
					
					m_MainStep = eMainStep.WAIT_MAINTE;
				}
				else if( ErrorType == eErrorType.NEW_DATA	)
				{
					//ユーザー情報エラー.
					ComAlart.SetNormalSMWindowOk(  4 ) ;
					//meesage_data によるテキスト行.
					m_MainStep = eMainStep.WAIT_ERROR;
				}
				else if( ErrorType == eErrorType.TITLE_BEFORE1	)
				{
					// タイトル前エラー.
					ComAlart.SetNormalSMWindowOk( -1 , m_ErrorText[0] );
					m_MainStep = eMainStep.WAIT_ERROR;
				}
				else if( ErrorType == eErrorType.TITLE_BEFORE2 )
				{
					// タイトル前エラー.
					ComAlart.SetNormalSMWindowOk( -1 , m_ErrorText[1] );
					m_MainStep = eMainStep.WAIT_ERROR;
				}
				else if( ErrorType == eErrorType.DOWNLOAD_ERROR )
				{
					// バンドル生成エラーなど.
					ComAlart.SetNormalSMWindowOk( -1 , m_ErrorText[2] );
					m_MainStep = eMainStep.WAIT_ERROR;
				}
				else if( ErrorCode == -10101	)//BANユーザ.
				{
					// The alert has no buttons, and WAIT_BAN only keeps the fade going, so this
					// path never moves on to AFTER.
					ComAlart.SetNormalSMWindowNone(  44 ) ;
					m_MainStep = eMainStep.WAIT_BAN;
				}
				else if( ErrorType == eErrorType.RETRY_CANCEL )
				{
					// やりなおし選択.
					ComAlart.SetNormalSMWindowOk( -1 , m_ErrorText[3] );
					m_MainStep = eMainStep.WAIT_ERROR;
				}
				else
				{
					// Any other code shows the text looked up for ErrorCode itself.
					string wk_txt = ComMessage.GetErrorCodeText( ErrorCode );
					ComAlart.SetNormalSMWindowOk( 0 , wk_txt );
					m_MainStep = eMainStep.WAIT_ERROR;
				} 
			}
			break;

		case eMainStep.WAIT_ERROR:
			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
			if(ComAlart.GetInputButton() == ComAlart.eButton.OK){
				m_MainStep = eMainStep.AFTER;
				Fader.StartFadeOut();
			}
			break;

		case eMainStep.WAIT_BAN:
			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
			break;
		case eMainStep.WAIT_MAINTE:
			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
			// DECIDE opens the maintenance page and leaves the step unchanged, so the alert stays
			// up and the user can still press CANCEL to leave.
			switch(ComAlart.GetInputButton() )
			{
				case ComAlart.eButton.DECIDE:
				{
				    //WebPage
					 ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetTeaserSiteCommonUrl() + "news/maintenance/");
				}
				break;
				case ComAlart.eButton.CANCEL:
				{
					m_MainStep = eMainStep.AFTER;
					Fader.StartFadeOut();
				}
				break;
			}
			break;

		case eMainStep.AFTER:
			if( Fader.ChkFadeOut() ){
				m_MainStep = eMainStep.FINISH;
			}
			break;
		
		case eMainStep.FINISH:
			// ErrorType is cleared before the title scene is requested, with both scene fades off
			// because AFTER has already waited out this scene's fade-out.
			ErrorType = eErrorType.NONE;
			NextScene(SceneDef.eSceneId.MODE_TITLE,SceneBase.eFadeOut.OFF,SceneBase.eFadeIn.OFF);
			break;
		}
	}

	/// <summary>
	/// 次のシーンに行くとき.
	/// </summary>
	protected override bool DoNextScene ( string next )
	{
		// Every transition is accepted.
		return true;
	}

	/// <summary>
	/// 画面に何か表示がしたいとき.
	/// </summary>
	protected override void DoOnGUI()
	{
	}
}
