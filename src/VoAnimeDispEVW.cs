/* ボイス集　演出表示（エビテキフィルター内で使用する用） */
public class VoAnimeDispEVW
{
	/// <summary>
	/// Holds the class name as a string constant for use wherever a name string is needed.
	/// </summary>
	public const string s_MyClassName = "VoAnimeDispEVW";
	//================================================================================
	// コールバック設定用デリゲート
	//================================================================================
	private delegate void Call_RequestFix();				//Requestの再設定

	/* 開始前に固定したい要求 */
	private VoAnimeDispEVW.Call_RequestFix m_Call_RequestFix;

	/* リクエスト中REQ_CLOSEへ行きたい時真 */
	private VoAnimeDispEVW.Req_Close_Param m_Req_Close_Param;

 	//--------------------------------------------------
	/* 外部通知 */
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	//--------------------------------------------------
	ComDisp2DDefaultCallBack m_CallBack;

	//--------------------------------------------------
	/* ダイアログウィンドー */
	private LayoutData_DialogStepManager<VoAnimeDispEVW.eStep> m_DialogWindow;

	/* ステップ管理 */
	private LayoutDataStepManager<VoAnimeDispEVW.eStep> m_LayoutDataStepManager;

	/* 状態遷移 */
	enum eStep
	{
		//--------------------------------------------------
		/* 何もなし */
		NONE = 0,

		/* EXIT中 */
		STEP_EXITSTART,
		/// <summary>
		/// Reached after the exit fade finishes, or at once when no fade was requested; while here,
		/// IsBusy(false) already reports not busy.
		/// </summary>
		STEP_EXITWAIT,

		/* ダイアログ待ち */
		STEP_DIALOGWAIT,

		/* レイアウトアクション */
		STEP_LAYOUTACTION,

		//--------------------------------------------------
		/* 読み込み */
		STEP_LOAD,

		/* 初期化 */
		STEP_INIT,

		/* 画面表示開始 */
		VIEW_START,

		/* 画面操作中 */
		VIEW_ACTION,

		/* 終了要求 */
		REQ_CLOSE,

		/* 数 */
		NUM,
	};

	//--------------------------------------------------
	// リクエスト関連

	/* 進行状態 */
	private VoAnimeDispEVW.eStep m_Step;
	/// <summary>
	/// The step asked for next: ContMain copies it into m_Step at the start of its next call and
	/// resets m_SubStep to 0, so a request made in one frame takes effect in the following frame.
	/// </summary>
	private VoAnimeDispEVW.eStep m_StepReq;

	/* 進行状態（サブステップ） */
	private int m_SubStep;
	/// <summary>
	/// When true, the next ContMain call advances m_SubStep by one; this runs before the
	/// step-change check, so a step change in the same call still resets the sub-step to 0.
	/// </summary>
	private bool m_SubStepReq;

	/* 要求された終了時処理 */
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount;

	/* 画面終了した時に返すパラメータ */
	private CallBackResultData m_ResultData;

	//--------------------------------------------------
	/* ボイス集データ製作クラス */
	private ComAssetLoadVoAnime m_VoAnimeLoader;

	/* ボイス集データ */
	private VoAnimeTool.VoAnimeData m_VoAnimeData;

	/* ボイス集データインスタンスルート */
	private UnityEngine.GameObject m_InstanceRoot_GameObejct;

	/* 素材のフラッシュエフェクト */
	private UnityEngine.GameObject[] m_SozaiFlashList;

	/* 現在のフレーム */
	private int m_Frame = -1;

	//--------------------------------------------------
	/* コンストラクタ */
	public VoAnimeDispEVW( ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer )
	{
		m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		m_Layer = a_layer;
		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		
		m_SubStep = 0;
		m_SubStepReq = false;
		
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// Starts the per-display fields in the same cleared state that STEP_EXITWAIT leaves
		// behind.
		EndStartClear();
	}

	/* 切り替え時の最優先固定要求 */
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// Setting the delegate to null before adding means only one fix callback is ever held; the
		// target step is returned so callers can assign m_StepReq in one statement.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}


	/* Requestの再設定 */
	private eStep RequestFix(eStep a_step_to)
	{
		// Invoking an unset delegate throws, so REQ_CLOSE must only be entered through
		// StartRequest, which stores the callback.
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	
	/* CLOSEリクエスト後にReq_Closeに流れる所用のリセット */
	private void Req_Close_Reset()
	{
		// Clearing the parameter lets a later Req_Close create a new one; VIEW_ACTION treats a
		// non-null value as a pending close.
		m_Req_Close_Param = null;
	}

	/* 終了リクエスト */
	public void Req_Close()
	{	
		// Only the first request creates the parameter object, so repeated calls while a close is
		// pending have no further effect.
		if( m_Req_Close_Param == null )
		{
			m_Req_Close_Param = new Req_Close_Param( new CallBackResultData(), m_VoAnimeData );
		}
	}

	/// <summary>
	/// ゲーム開始時に値の初期化を行います。
	/// </summary>
	public void InitStart()
	{
	}
	
	/// <summary>
	/// ゲーム終了時の後始末を継続的にチェックします
	/// </summary>
	public void SetFinish()
	{
		m_LayoutDataStepManager = null;
	}

	//--------------------------------------------------
	// ボイス集
	
	/// <summary>
    /// 終了時クリアをする処理
    /// </summary>
	private void EndStartClear()
	{
		// Drops all per-display references and sets the frame back to -1 so that a new DispStart
		// begins with no leftover data.
		m_SozaiFlashList = null;
		m_ResultData = null;
		m_VoAnimeData = null;
		m_Frame = -1;
		m_InstanceRoot_GameObejct = null;
		m_Call_RequestFix = null;
		Req_Close_Reset();
		m_LayoutDataStepManager = null;
	}

	//--------------------------------------------------
	/* 外部通知 */
	
	/// <summary>
	/// 必中イベント要求設定
	/// </summary>
	/// <param name="a_flag">If set to <c>true</c> a_flag.</param>
	public void SetMustDisableEvent(bool a_flag)
	{
	}

	//--------------------------------------------------
	/* 外部関数 */
	
	/// <summary>
	/// レイヤー設定
	/// </summary>
	/// <param name="a_layer">A_layer.</param>
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;
	}

	/// <summary>
	/// ボイス集画面開始
	/// </summary>
	/// <param name="a_resultdata">A_resultdata.</param>
	/// <param name="a_VoAnimedata">A_voanimedata.</param>
	public bool DispStart( CallBackResultData a_resultdata, VoAnimeTool.VoAnimeData a_VoAnimedata)
	{
		// A display is accepted only when both the current and requested steps are NONE; a call
		// during a running display returns false and changes nothing.
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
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

    /// <summary>
    /// リクエストが処理中か調べる
    /// </summary>
    public bool IsBusy( bool a_complete_stop )
    {
		// 動作していない
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) return false;
		// EXIT_WAIT中で指示があれば制御返し
		if( m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false ) return false;
		// Busy from STEP_LOAD through the exit fade; STEP_EXITWAIT counts as busy only when
		// a_complete_stop is true.
		return true;
    }

	/// <summary>
	/// GUI継続メイン
	/// </summary>
	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();
	}
	
	/// <summary>
    /// メイン継続
    /// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		// Sub-step advance is applied first and the step change second, so a new step always
		// starts at sub-step 0.
		if( m_SubStepReq == true )
		{
			m_SubStepReq = false;
			m_SubStep ++;
		}
		
		// 状態遷移
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// 何も動作がなければ処理しない
		if( m_Step == eStep.NONE )
		{
			return false;
		}

        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step )
		{
		//--------------------------------------------------
		/* EXIT中 */
		/* フェードアウトして終了 */
		case eStep.STEP_EXITSTART:
		{
			// Sub-step 0 decides whether to fade out; sub-step 1 waits for that fade to end.
			if( m_SubStep == 0 )
			{
				
				// 既にフェード中なら何もせず待つ(UIC_mezumeページの戻るかもしれないので・・）
				if( Fader.ChkFadeNow() )	break;
				
				// フェードアウト
				bool fade_req = false;
				
				// FadeCheck sets fade_req through ref; with no key, fade_req stays false and no
				// fade is done.
				if( m_Exit_FadeKey != null)
				{
				    m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref fade_req );
				}
				

				// Without a fade request the exit skips straight to STEP_EXITWAIT.
				if( fade_req == false)
				{
					// フェードアウトリクエスト発行しない
					m_StepReq = eStep.STEP_EXITWAIT;
				}
				else
				{
					// フェードアウトリクエスト発行
					if( Fader.ChkFadeIn() )
					{
						// フェードインだったらフェードアウトに切り替える
						Fader.StartFadeOut();
					}
					
					// フェードアウト終了待ち
					if( Fader.ChkFadeOut() )
					{
						// フェードアウト終了
						m_SubStepReq = true;
					}
				}
			}
			else if( m_SubStep == 1 )
			{
				// フェード中なら何もせず待つ
				if( Fader.ChkFadeNow() )	break;
				
				// EXITWAITへ行く
				m_StepReq = eStep.STEP_EXITWAIT;
			}
		}
		break;
		
		//--------------------------------------------------
		/* EXIT待ち」 */
		/* 待つだけ */
		case eStep.STEP_EXITWAIT:
		{
			// 終了クリア
			EndStartClear();

			// 何もなしへ（これでMainCtrl_URIは処理できるようになる）
			m_StepReq = eStep.NONE;
		}
		break;
		
		//--------------------------------------------------
		/* ダイアログ待ち」 */
		case eStep.STEP_DIALOGWAIT:
		{

			// 閉じるボタンアクションチェック
			m_DialogWindow.Action_Main( ref m_StepReq );
		}
		break;
		
		//--------------------------------------------------
		/* レイアウトアクションステップ */
		/* レイアウトの動作まち */
		case eStep.STEP_LAYOUTACTION:
		{
			// The step manager is created in STEP_LOAD and cleared in EndStartClear and SetFinish,
			// so it may be null here.
			if( m_LayoutDataStepManager != null )
			{
				// ステップ管理からの変更要求在ったら反映
				m_LayoutDataStepManager.Action( ref m_StepReq );
			}
		}
		break;
		
		//--------------------------------------------------
		/* 読み込み */
		case eStep.STEP_LOAD:
		{
			// Sub-step 0 builds the step manager and advances at once; sub-step 1 waits for fades
			// and network work before moving to initialisation.
			if( m_SubStep == 0 )
			{

				// ステップ管理開始
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( null, eStep.STEP_LAYOUTACTION );

				m_SubStepReq = true;
			}
			else if( m_SubStep == 1 )
			{
				if( Fader.ChkFadeNow() == true )	break;		// フェードがなくなるまで待ち（PL002決定待ち→この画面に来るとフェードアウト中のため）
				
				// このページから処理できない通信処理を待つ処理
				if( m_CallBack.IsBusy_Net() == true ) break;
				
				// 初期化へ
				m_StepReq = eStep.STEP_INIT;
			}
		}
		break;

		//--------------------------------------------------
		/* 初期化 */
		case eStep.STEP_INIT:
		{
			if( m_SubStep == 0 )
			{
				// Stays at sub-step 0 on every frame while the asset loads, so this reset repeats;
				// the view frame count starts from 0 when VIEW_ACTION begins.
				m_Frame = 0;
				
				// インスタンス作成
				if( m_VoAnimeLoader == null )
				{
					// Created only once and kept across frames until loading ends, when it is
					// cleaned and set to null.
					m_VoAnimeLoader = new ComAssetLoadVoAnime( ComAssetLoadVoAnime.eFileId.VO_EVW );
				}
				
				// プレハブ読み込み
				if( m_VoAnimeLoader.AssetLoad() == false )
				{
					// A false result means loading is not finished; the same code runs again next
					// frame.
					break;
				}
				
				UnityEngine.GameObject prefab;
				if( m_VoAnimeLoader.IsLoadSuccess == true )
				{
					// 正しく取れたなら表示
					prefab = m_VoAnimeLoader.VoAnime;
					
					// 読み込んだアセット開放
					m_VoAnimeLoader.AssetClean();
					m_VoAnimeLoader = null;
				}
				else
				{
					// 取得できなかったので問題発生としてで終了
					// 読み込んだアセット開放
					m_VoAnimeLoader.AssetClean();
					m_VoAnimeLoader = null;

					// A failed load closes the view with no display, passing Req_Close_Reset so
					// REQ_CLOSE clears the close parameter when it applies the step.
					Req_Close();
					m_StepReq = StartRequest( eStep.REQ_CLOSE, Req_Close_Reset );
					break;
				}
				
				// モデルにする
				Model anime = Model.Create( prefab, "evo_anime" );
				//アクティブ
				anime.Enable = true;
				// Kept so REQ_CLOSE can destroy the whole instance.
				m_InstanceRoot_GameObejct = anime.gameObject;

				//表示前の設定
				if( m_VoAnimeData != null )
				{
					// One helper is reused for every part; each Init call binds it to a new named
					// object before textures are set.
					var uvmaterial_data = new TexUVMaterial();
					//装備
					for( int i = 0; i < 3; i++ )
					{
						// Names are built with two digits, for example i = 0 gives "sozai_01".
						if( uvmaterial_data.Init( "sozai_" + ( i + 1 ).ToString( "D2" ), "icon_m" ) == true )
						{
							if( m_VoAnimeData.item_uvdata[i] != null )
							{
								uvmaterial_data.SetTexture( m_VoAnimeData.item_uvdata[i], m_VoAnimeData.item_uvlist[i], true );
								uvmaterial_data.Visible = true;
							}
							else
							{
								uvmaterial_data.Visible = false;
							}
						}
					}

					//エフェクト動作
					m_SozaiFlashList = new UnityEngine.GameObject[3];
					// Slots with an item keep their flash object active so it can be hidden at
					// frame 120; slots without one are hidden and nulled so that later loop skips
					// them.
					for( int i = 0; i < m_SozaiFlashList.Length; i++ )
					{
						if( m_VoAnimeData.item_uvdata[i] != null )
						{
							m_SozaiFlashList[i] = UnityEngine.GameObject.Find( "sozai_" + ( i + 1 ).ToString( "D2" ) );
							m_SozaiFlashList[i].SetActive( true );
						}
						else
						{
							m_SozaiFlashList[i] = UnityEngine.GameObject.Find( "sozai_" + ( i + 1 ).ToString( "D2" ) );
							m_SozaiFlashList[i].SetActive( false );
							m_SozaiFlashList[i] = null;
						}
					}
					//武器
					if( uvmaterial_data.Init( "main", "spirit_dummy" ) == true )
					{
						if( m_VoAnimeData.weapon_uvdata != null )
						{
							uvmaterial_data.SetTexture( m_VoAnimeData.weapon_uvdata, m_VoAnimeData.weapon_uvlist, true );
						}
					}
					//素材集中線
					if( uvmaterial_data.Init( "eff_01", "spirit_eff_dummy" ) == true )
					{
						if( m_VoAnimeData.effect_uvdata != null )
						{
							uvmaterial_data.SetTexture( m_VoAnimeData.effect_uvdata, m_VoAnimeData.effect_uvlist, true );
						}
					}
					//武器集中線
					if( uvmaterial_data.Init( "eff_02", "spirit_eff_dummy" ) == true )
					{
						// Both focus-line parts take the same effect texture data.
						if( m_VoAnimeData.effect_uvdata != null )
						{
							uvmaterial_data.SetTexture( m_VoAnimeData.effect_uvdata, m_VoAnimeData.effect_uvlist, true );
						}
					}
					
				}

				// 表示開始
				m_StepReq = eStep.VIEW_START;
			}
		}
		break;

		//--------------------------------------------------
		/* 表示開始 */
		case eStep.VIEW_START:
		{
			// Waits for any fade and network work before user interaction begins.
			if( m_SubStep == 0 )
			{
				// フェード中なら何もせず待つ
				if( Fader.ChkFadeNow() ) break;
				// 画面表示中待ち
				if( m_CallBack.IsBusy_Net() == true ) break;
				
				// 画面操作中へ。
				m_StepReq = eStep.VIEW_ACTION;
			}
		}
		break;

		//--------------------------------------------------
		/* 画面操作中 */
		case eStep.VIEW_ACTION:
		{
			if( m_SubStep == 0 )
			{
				bool fade_req = false;
				// Sub-step 0 runs once: it may start the fade-in and plays one SE, then advances
				// so later frames only count time.
				m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref fade_req );
				
				// フェードインリクエスト発行
				if( fade_req == true )
				{
					// フェードアウト終了待ち
					if( Fader.ChkFadeOut() )
					{
						Fader.StartFadeIn();
					}
				}

				if( m_VoAnimeData.village_sound != null )
				{
					m_VoAnimeData.village_sound.PlaySe( VillageSoundMain.eSeType.ENH_WEAPON_A );
				}
				
				m_SubStepReq = true;
			}
			
			// Timeline in frames: after frame 30 any touch sets 9999, which meets the 280 test at
			// once; at frame 120 the flashes switch off; from 280 a white fade-out runs until it
			// reports done.
			m_Frame++;
			if( m_Frame > 30 )
			{
				//何かボタンを押したら終了
                int sizetouch = TouchManager.Instance.TouchCount;
				if( sizetouch > 0 )
				{
					m_Frame = 9999;
				}
			}

			if( m_Frame == 4 * 30 )
			{
				for( int i = 0; i < m_SozaiFlashList.Length; i++ )
				{
					if( m_SozaiFlashList[i] != null )
					{
						m_SozaiFlashList[i].SetActive( false );
					}
				}
			}

			if( m_Frame >= 280 )
			{
				// UIと連動したフェードアウトをする（先にUIは消えていく）
				//UIに依存しないフェードアウト
				Fader.SetColor( UnityEngine.Color.white );
				// The SE is stopped and the close is requested only once this fade reports true.
				if( Fader.FadeOutNow( true ) == true )
				{
					// 終了時SEストップ
					if( m_VoAnimeData.village_sound != null )
					{
						m_VoAnimeData.village_sound.StopSe( -1 );
					}
					
					Req_Close();
				}
			}

			// エラーページへのジャンプ要求があったらこの画面終了
            if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
            {
                // An error-page jump request also ends this view through the same close path.
                Req_Close();
            }
			
			// A pending close turns into REQ_CLOSE in the same frame it is seen.
			if( m_Req_Close_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_CLOSE, Req_Close_Reset );
			}
		}
		break;

		//--------------------------------------------------
		/* 終了要求 */
		case eStep.REQ_CLOSE:
		{
			//終了
			if( m_InstanceRoot_GameObejct != null )
			{
				// Destroying the root removes the model and every child object, including the
				// flash objects.
				UnityEngine.MonoBehaviour.Destroy( m_InstanceRoot_GameObejct );
			}
			m_InstanceRoot_GameObejct = null;

			// 終了指示
			m_Exit_FadeKey = "FADEKEY_FADEOUT";
			// Exit then goes through STEP_EXITSTART with this fade key, and RequestFix runs the
			// stored callback to clear the close parameter.
			m_Exit_DelayCount = -1;
			
			// 終了時データ設定
			if( m_ResultData != null )
			{
				// The result reports success whichever path led here, the failed-load path
				// included.
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			
			// 次STEPはクローズへ
			m_StepReq = RequestFix( eStep.STEP_EXITSTART );
		}
		break;
		}

        // 継続通信チェック
        m_CallBack.ContNetMain();
        
		// 共通仕様なのでスタックを進める
        return true;

	}

	//--------------------------------------------------
	// パラメータ郡
	
	//==============================
	/* 完了要求パラメータ */
	private class Req_Close_Param
	{
		/// <summary>
		/// Its presence alone marks a pending close; it carries the result and voice data from the
		/// time of the request.
		/// </summary>
		public CallBackResultData m_ResultData;
		public VoAnimeTool.VoAnimeData m_VoAnimeData;
		public Req_Close_Param(CallBackResultData a_resultdat, VoAnimeTool.VoAnimeData a_VoAnimedata)
		{
			m_ResultData = a_resultdat;
			m_VoAnimeData = a_VoAnimedata;
		}
	}

};
