/*
 * Plays a one-shot animation as a step machine that the caller drives by calling ContMain once per
 * frame. DispStart stores the result and animation data and requests STEP_LOAD. The run then goes
 * through load, init, view and close, and finally an exit fade and cleanup that return the machine
 * to NONE. Every step change is written to m_StepReq and only takes effect at the start of the
 * next ContMain call. Close requests from Req_Close, a load failure, the end of the animation or
 * an error page all lead through REQ_CLOSE.
 */
using System;
using UnityEngine;

public class VoAnimeDispRW
{
	public const string s_MyClassName = "VoAnimeDispRW";
	
	/// <summary>
	/// NONE means idle. NUM is handed to the dialog manager together with STEP_DIALOGWAIT.
	/// </summary>
	private enum eStep
	{
		NONE = 0,
		STEP_EXITSTART,			// 退場処理(さよなら演出)
		STEP_EXITWAIT,			// 退場待ち
		STEP_DIALOGWAIT,		// ダイアログ表示
		STEP_LAYOUTACTION,		// レイアウト動作中
		STEP_LOAD,				// ロード開始
		STEP_INIT,				// 初期化
		VIEW_START,				// 表示開始
		VIEW_ACTION,			// 表示中
		REQ_CLOSE,				// 閉じるリクエストFix
		NUM,
	}
	
	private ComDisp2DDefaultCallBack m_CallBack = null;								// コールバック
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;				// ダイアログ表示クラス
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;					// レイヤー
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;			// レイアウト管理
	
	/// <summary>
	/// Holds ten flash objects, one per item slot. STEP_INIT finds them by name and hides them, and
	/// VIEW_ACTION shows each one at its own frame.
	/// </summary>
	private UnityEngine.GameObject[] m_SozaiFlashList = null;
	
	/// <summary>
	/// m_Step is the step being run and m_StepReq is the requested one. ContMain copies the request
	/// over at its next call and resets m_SubStep to 0.
	/// </summary>
	private eStep								m_Step = eStep.NONE;				// ステップ
	private eStep								m_StepReq = eStep.NONE;				// ステップリクエスト
	private int									m_SubStep = 0;						// サブステップ
	/// <summary>
	/// When set, m_SubStep is incremented once at the start of the next ContMain call.
	/// </summary>
	private bool								m_SubStepReq = false;				// サブステップ(リクエスト)
	
	private string								m_Exit_FadeKey = null;				// 退場フェードキー
	private int									m_Exit_DelayCount = 0;				// 退場ディレイカウント
	private CallBackResultData					m_ResultData = null;				// 戻りデータ
	private ComAssetLoadVoAnime					m_VoAnimeLoader = null;				// アニメ
	private VoAnimeTool.VoAnimeData				m_VoAnimeData = null;				// アニメデータ
	/// <summary>
	/// m_Frame is -1 while idle. STEP_INIT sets it to 0, and it is incremented on each VIEW_ACTION
	/// call.
	/// </summary>
	private int									m_Frame = -1;						// フレーム
	private GameObject							m_InstanceRoot_GameObejct = null;	
	
	private delegate void Call_RequestFix();
	/// <summary>
	/// Stored by StartRequest and invoked once by RequestFix when REQ_CLOSE runs.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;								// リクエストFix
	
	
	private class Req_Close_Param
	{
		public CallBackResultData	m_ResultData = null;							// 戻りデータ
		public VoAnimeTool.VoAnimeData m_VoAnimeData = null;
		
		public Req_Close_Param( CallBackResultData a_resultdat, VoAnimeTool.VoAnimeData a_VoAnimedata )
		{
			m_ResultData = a_resultdat;
			m_VoAnimeData = a_VoAnimedata;
		}

	}
	
	
	/// <summary>
	/// Non-null means a close is pending. Only the first Req_Close call creates it, so it keeps the
	/// animation data of that moment.
	/// </summary>
	private Req_Close_Param m_Req_Close_Param = null;								// 閉じるリクエストのパラメータ
	
	//------------------------------------
	// リクエストFix
	private eStep StartRequest( eStep a_step_to, Call_RequestFix a_callback )
	{
		// The field is reset to null before the add, so exactly one callback is pending. The
		// target step is returned for assignment to m_StepReq.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	private eStep RequestFix( eStep a_step_to )
	{
		// Runs the callback from the last StartRequest and then clears it. For REQ_CLOSE this is
		// Req_Close_Reset, which drops the close parameter before the exit begins.
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	//------------------------------------
	// 閉じるリクエスト
	private void Req_Close_Reset()
	{
		m_Req_Close_Param = null;
	}
	
	public void Req_Close()
	{
		if( m_Req_Close_Param == null ){
			m_Req_Close_Param = new Req_Close_Param(new CallBackResultData(), m_VoAnimeData );
		}
	}
	
	
	//--------------------------------------------------------------------
	// コンストラクタ
	public VoAnimeDispRW( ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer )
	{
		m_CallBack = a_callback;
		// The dialog manager runs its own step flow within STEP_DIALOGWAIT.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );
		m_Layer = a_layer;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		EndStartClear();
	}
	//--------------------------------------
	// 初期化開始
	public void InitStart()
	{
	}
	//--------------------------------------
	// セット終了
	public void SetFinish()
	{
		m_LayoutDataStepManager = null;
	}

	
	//--------------------------------------------------------------------
	// 終了開始クリア
	private void EndStartClear()
	{
		m_SozaiFlashList = null;
		m_ResultData = null;
		m_VoAnimeData = null;
		m_Frame = -1;
		m_InstanceRoot_GameObejct = null;
		m_Call_RequestFix = null;
		Req_Close_Reset();
		m_LayoutDataStepManager = null;
	}
	//--------------------------------------
	// イベント無効化フラグのセット
	public void SetMustDisableEvent( bool a_flag )
	{
	}
	//--------------------------------------
	// レイヤー書き換え
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;
	}
	//--------------------------------------
	// Disp開始
	public bool DispStart( CallBackResultData a_resultdata, VoAnimeTool.VoAnimeData a_VoAnimedata )
	{
		// A start is accepted only when both the current and the requested step are NONE.
		// Otherwise it returns false and the running display is left untouched. Leftovers from the
		// last run are cleared before the new data is stored.
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) ){
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();
			m_ResultData = a_resultdata;
			m_VoAnimeData = a_VoAnimedata;
			
			m_Frame = -1;
			m_InstanceRoot_GameObejct = null;
			
			return true;
		}
		return false;
	}
	//--------------------------------------
	// 外部コール
	public bool IsBusy( bool a_complete_stop )
	{
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) ){
			return false;
		}
		// During the final cleanup frame the display counts as idle unless the caller asks for a
		// complete stop.
		if( (m_Step == eStep.STEP_EXITWAIT) && (a_complete_stop == false) ){
			return false;
		}
		return true;
	}
	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();
	}
	public bool ContMain( bool a_uic_flag )
	{
		
		// The substep increment is applied first and a step change second. A step change in the
		// same call therefore wins and leaves the substep at 0.
		if( m_SubStepReq ){
			m_SubStepReq = false;
			m_SubStep++;
		}
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		if( m_Step == eStep.NONE ){
			return false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step )
		{

		case eStep.STEP_EXITSTART:				// 退場処理(さよなら演出)
			// Substep 0 waits while any fade runs. If an exit fade key is set and the callback
			// confirms it, a fade-out is started and substep 1 is requested once it is faded out.
			// With no key, or no confirmation, the code goes straight to STEP_EXITWAIT.
			if( m_SubStep == 0 ){
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				bool fade_key_check = false;
				if (m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_key_check);
				}
				else
				{
					// NOP.
				}
				
				if (fade_key_check == true)
				{
					if (Fader.ChkFadeIn() == true)
					{
						Fader.StartFadeOut();
					}
					if (Fader.ChkFadeOut() == true)
					{
						m_SubStepReq = true;
					}
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else if( m_SubStep == 1 ){
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;
		case eStep.STEP_EXITWAIT:				// 退場待ち
			// Clears all per-run data and goes idle. The next ContMain call then sets m_Step to
			// NONE and returns false.
			EndStartClear();
			m_StepReq = eStep.NONE;
			break;
		case eStep.STEP_DIALOGWAIT:				// ダイアログ表示
			m_DialogWindow.Action_Main( ref m_StepReq );
			break;
		case eStep.STEP_LAYOUTACTION:			// レイアウト動作中
			if( m_LayoutDataStepManager != null ){
				m_LayoutDataStepManager.Action( ref m_StepReq );
			}
			break;
		case eStep.STEP_LOAD:					// ロード開始
			if( m_SubStep == 0 ){
				// Substep 0 creates the layout manager. Substep 1 waits until no fade is running
				// and the network is idle.
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( null, eStep.STEP_LAYOUTACTION );
				m_SubStepReq = true;
			}
			else if( m_SubStep == 1 ){
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				if (m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				m_StepReq = eStep.STEP_INIT;
			}
			break;
		case eStep.STEP_INIT:					// 初期化
			if( m_SubStep == 0 ){
				m_Frame = 0;
				
				// The loader is kept across frames. AssetLoad returns false while loading, so
				// substep 0 repeats until it finishes.
				if (m_VoAnimeLoader == null)
				{
					m_VoAnimeLoader = new ComAssetLoadVoAnime(ComAssetLoadVoAnime.eFileId.VO_RW);
				}
				if (m_VoAnimeLoader.AssetLoad() == false)
				{
					break;
				}
				
				// ロードされたアニメデータを取得
				GameObject load_object;
				
				if (m_VoAnimeLoader.IsLoadSuccess == true)
				{
					load_object = m_VoAnimeLoader.VoAnime;
					m_VoAnimeLoader.AssetClean();
					m_VoAnimeLoader = null;
				}
				else
				{
					// ロードに失敗した場合は閉じる
					m_VoAnimeLoader.AssetClean();
					m_VoAnimeLoader = null;
					
					Req_Close();
					m_StepReq = StartRequest(eStep.REQ_CLOSE, Req_Close_Reset);
					break;
				}
				
				//アニメ設定
				Model model = Model.Create(load_object, "wepup_anime");
				model.Enable = true;
				m_InstanceRoot_GameObejct = model.gameObject;
				
				if (m_VoAnimeData != null)
				{
					// One TexUVMaterial is reused. Each Init call points it at another named part.
					TexUVMaterial texuv = new TexUVMaterial();
					//0~9の空ポーチアイコンも付ける
					for (int i = 0; i < 10; i++ )
					{
						// Slot i uses part sozai_01 through sozai_10; for example, i=0 gives
						// "sozai_01". A slot whose uvdata is null is hidden.
						if (texuv.Init("sozai_" + (i + 1).ToString("D2"), "icon_m") == true)
						{
							if( m_VoAnimeData.item_uvdata[i] != null  ){
								texuv.SetTexture( m_VoAnimeData.item_uvdata[i], m_VoAnimeData.item_uvlist[i], true );
								texuv.Visible = true;
							}
							else{
								texuv.Visible = false;
							}
						}
						else
						{
							// NOP.
						}
					}
					
					//Imgフラッシュ
					m_SozaiFlashList = new GameObject[10];
					for(int i=0;i<m_SozaiFlashList.Length;i++){
						m_SozaiFlashList[i] = GameObject.Find("sozai_flash"+(i+1).ToString("D2"));
						m_SozaiFlashList[i].SetActive(false);
					}
					
					//武器アイコン
					if ( texuv.Init("main", "spirit_dummy") == true)
					{
						if( m_VoAnimeData.weapon_uvdata != null  ){
							texuv.SetTexture( m_VoAnimeData.weapon_uvdata, m_VoAnimeData.weapon_uvlist, true );
						}
					}
					else
					{
						// NOP.
					}
					//エフェクトアイコン
					if ( texuv.Init("eff_01", "spirit_eff_dummy") == true)
					{
						if( m_VoAnimeData.effect_uvdata != null  ){
							texuv.SetTexture( m_VoAnimeData.effect_uvdata, m_VoAnimeData.effect_uvlist, true );
						}
					}
					else
					{
						// NOP.
					}
					//エフェクトアイコン
					if ( texuv.Init("eff_02", "spirit_eff_dummy") == true)
					{
						if( m_VoAnimeData.effect_uvdata != null  ){
							texuv.SetTexture( m_VoAnimeData.effect_uvdata, m_VoAnimeData.effect_uvlist, true );
						}
					}
					else
					{
						// NOP.
					}
				}
				
				
				// 上記が終了した後に表示開始
				m_StepReq = eStep.VIEW_START;
				
			}
			break;
		case eStep.VIEW_START:					// 表示開始
			if( m_SubStep == 0 ){
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				if (m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				m_StepReq = eStep.VIEW_ACTION;
			}
			break;
		case eStep.VIEW_ACTION:					// 表示中
			// Substep 0 runs on the first view frame only: it starts a fade-in if the key is
			// confirmed, plays the sound effect, then advances the substep.
			if( m_SubStep == 0 ){
				bool fade_key_check = false;
				m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref fade_key_check );
				if( fade_key_check ){
					if( Fader.ChkFadeOut() ){
						Fader.StartFadeIn();
					}
				}
				if( m_VoAnimeData.village_sound != null ){
					m_VoAnimeData.village_sound.PlaySe(VillageSoundMain.eSeType.ENH_WEAPON_A);
				}
				m_SubStepReq = true;
			}
			

			
			//フレーム処理
			m_Frame++;
			
			//画面やボタンをクリックでスキップする
			if( m_Frame>30 ){
				int tap_count = TouchManager.Instance.TouchCount;
				if( tap_count > 0 ){
					m_Frame = 9999;
				}
			}
			
			//ソーザイのエフェクト発生
			for(int i=0;i<m_SozaiFlashList.Length;i++){
				// Slot i flashes at frame 104 + 10i, so slot 0 flashes at 104 and slot 9 at 194,
				// and only if that slot has an item. The test uses equality, so a skip to 9999
				// shows no flashes.
				if ( m_Frame == 109+i*10-5 && m_VoAnimeData.item_uvdata[i]!=null  ){
					m_SozaiFlashList[i].SetActive(true);
				}
			}
			
			//終了フェードチェック
			if( m_Frame>=280 ){
				Fader.SetColor( Color.white );
				if( Fader.FadeOutNow( false ) ){
					if( m_VoAnimeData.village_sound != null ){
						m_VoAnimeData.village_sound.StopSe(-1);
					}
					Req_Close();
				}
			}
			//エラーページチェック
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
				Req_Close();
			}
			// Turns any pending close request into REQ_CLOSE, with Req_Close_Reset stored as the
			// callback to run there.
			if( m_Req_Close_Param != null ){
				m_StepReq = StartRequest( eStep.REQ_CLOSE, Req_Close_Reset );
			}

			break;
		case eStep.REQ_CLOSE:					// 閉じるリクエストFix
			
			//アニメ削除
			if ( m_InstanceRoot_GameObejct != null)
			{
				// Destroys the model built in STEP_INIT.
				UnityEngine.Object.Destroy(m_InstanceRoot_GameObejct);
			}
			
			m_InstanceRoot_GameObejct = null;

			// The fade key makes STEP_EXITSTART ask the callback about FADEKEY_FADEOUT.
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;
			if( m_ResultData != null ){
				// The result is marked as a success with no message on every close path, the load
				// failure included.
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			
			m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			break;
		}
		
		
		// Network processing runs on every active frame. The return value true means the display
		// is still running.
		m_CallBack.ContNetMain();
		return true;
	} // public bool ContMain( bool a_uic_flag )
} // public class VoAnimeDispRW

// EOF
