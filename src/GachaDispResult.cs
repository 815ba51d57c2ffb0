/*
 * Runs the display of one gacha result as a step machine that is polled each frame through
 * ContMain, while ContGuiMain passes GUI work on to the dialog helper and the layout. DispStart
 * queues STEP_LOAD only when nothing is running. Loading picks the first unfinished entry from the
 * work data's received list, marks it finished, finds a voice number and builds the layout root.
 * STEP_INIT and VIEW_START wait for model setup, fades and network traffic. VIEW_ACTION then fires
 * sounds and animation on model events and turns a pending Next, Cancel or Info request into a
 * request step. Next and Cancel leave through the exit fade and STEP_EXITWAIT, which clears state
 * and returns to NONE.
 */
using UnityEngine;
//============================================================================================================
//!	ガチャ結果
//------------------------------------------------------------------------------------------------------------
public class GachaDispResult : IGachaLayoutDataResultRoot {
	//============================================================================================================
	//メンバ
	//------------------------------------------------------------------------------------------------------------
	public  const string s_MyClassName = "GachaDispResult";
	/// <summary>
	/// Supplies m_RecvData.m_RecvList. STEP_LOAD sets the m_ResultEnd flag of the entry it picks,
	/// so successive DispStart calls walk the list in order.
	/// </summary>
	private GachaTool.GachaWorkData			m_WorkData						;
	/// <summary>
	/// Result object handed to DispStart. It is marked as success when a Next or Cancel request
	/// completes, and EndStartClear drops it.
	/// </summary>
	private CallBackResultData				m_ResultData					;

	private ComDisp2DDefaultCallBack		m_CallBack						;
	private LayoutData_DialogStepManager<eStep>	m_DialogWindow				;	//!< ダイアログ表示

	/// <summary>
	/// Built anew in each STEP_LOAD over the layout root. It drives STEP_LAYOUTACTION and is nulled
	/// on finish.
	/// </summary>
	private LayoutDataStepManager<eStep>	m_LayoutDataStepManager			;
	/// <summary>
	/// m_Step changes only at the top of ContMain, copied from m_StepReq, and each change resets
	/// m_SubStep to 0. m_SubStepReq adds one to the sub step at the start of the next call, so
	/// every stage lasts at least one frame.
	/// </summary>
	private eStep							m_Step							;		//!< ステップ
	private eStep							m_StepReq						;		//!< ステップ要望
	private int								m_SubStep						;		//!< サブステップ
	private bool							m_SubStepReq					;		//!< サブステップ要望

	private GachaLayoutDataResultRoot		m_LayoutData					;

	private Render2DManager.eLayer			m_Layer							= Render2DManager.eLayer.NUM;
	private bool							m_DispLayout					;

	private GachaModelDataResult			m_ModelData						;	//! モデル制御
	/// <summary>
	/// Key and delay given to FadeCheck and DisableStart in STEP_EXITSTART. Both request-wait steps
	/// set them to "FADEKEY_FADEOUT" and -1.
	/// </summary>
	private string							m_Exit_FadeKey					;	//!< 終了時フェードキー
	private int								m_Exit_DelayCount				;	//!< 終了時遅延カウント

	/// <summary>
	/// Index into m_RecvList of the entry being shown, or -1 when every entry already has
	/// m_ResultEnd set. With -1, model setup is skipped and VIEW_ACTION raises Next by itself.
	/// </summary>
	private int								m_Data_ListIndex				= -1;	//!< データリストインデックス
	/// <summary>
	/// Reset callback for the request in progress. StartRequest stores it; RequestFix calls it and
	/// clears it.
	/// </summary>
	private Call_RequestFix					m_Call_RequestFix				;		//!< リクエストコールバック
	/// <summary>
	/// These three fields act as flags, and non-null means a request is pending. The objects carry
	/// no data. A flag stays set until its reset runs through RequestFix, so repeated presses
	/// collapse into one request.
	/// </summary>
	private Req_Next_Param					m_Req_Next_Param				;		//!< Nextリクエストパラメータ
	private Req_Cancel_Param				m_Req_Cancel_Param				;		//!< Cancelリクエストパラメータ
	private Req_Info_Param					m_Req_Info_Param				;		//!< Infoリクエストパラメータ
	/// <summary>
	/// Voice taken from the shown weapon's spirit, or -1 when there is none. It is played when the
	/// open animation event arrives.
	/// </summary>
	private int								m_VoiceNo						= -1;
	//============================================================================================================
	//構築
	//------------------------------------------------------------------------------------------------------------
	public GachaDispResult( GachaTool.GachaWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer ) {
		//ワークの保存
		m_WorkData					= a_workdata;
		m_CallBack					= a_callback;
		// The dialog helper is given eStep.NUM and STEP_DIALOGWAIT as its step values.
		m_DialogWindow				= new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		m_Layer						= a_layer;

		m_LayoutData				= null;
		m_LayoutDataStepManager		= null;

		m_Step						= eStep.NONE;
		m_StepReq					= eStep.NONE;
		m_SubStep					= 0;
		m_SubStepReq				= false;

		m_Exit_FadeKey				= null;
		m_Exit_DelayCount			= 0;


		// Starts from a cleared state. The layout is still null here, so no SetFinish call
		// happens.
		EndStartClear();

		m_ModelData					= new GachaModelDataResult();
	}
	//============================================================================================================
	//コールバック
	//------------------------------------------------------------------------------------------------------------
	//!リクエスト処理のスタート（リクエスト後の解除を遅らせる必要がある場合）
	private eStep StartRequest( eStep a_step_to, Call_RequestFix a_callback ) {
		// Locks input at once, but leaves the request flag set until RequestFix, so VIEW_ACTION
		// cannot raise a second request meanwhile.
		if ( m_LayoutData != null ) {
			m_LayoutData.SetInput( false );
		}

		// Clearing first means += leaves exactly one callback, whatever was stored before.
		m_Call_RequestFix				= null;
		m_Call_RequestFix				+= a_callback;
		return a_step_to;
	}
	//!リクエスト処理
	private eStep RequestFix( eStep a_step_to ) {
		if ( m_LayoutData != null ) {
			m_LayoutData.SetInput( false );
		}

		// Requires that StartRequest stored a callback earlier. The callback nulls the request
		// flag, so returning to VIEW_ACTION does not start the same request again.
		m_Call_RequestFix();
		m_Call_RequestFix				= null;
		return a_step_to;
	}
	//!音の再生
	public void Req_PlaySound( CallBackSoundData a_sounddata) {
		m_CallBack.PlaySound( a_sounddata );
	}
	//Nextリクエストのリセット
	private void Req_Next_Reset() {
		m_Req_Next_Param			= null;
	} 
	//!Next
	public void Req_Next() {
		// Creates the flag only when none is pending, so a second call before it is handled
		// changes nothing.
		if ( m_Req_Next_Param == null ) {
			m_Req_Next_Param		= new Req_Next_Param();
		}
	}
	//Cancelリクエストのリセット
	private void Req_Cancel_Reset() {
		m_Req_Cancel_Param			= null;
	} 
	//!Cancel
	public void Req_Cancel() {
		if ( m_Req_Cancel_Param == null ) {
			m_Req_Cancel_Param		= new Req_Cancel_Param();
		}
	}
	//Infoリクエストのリセット
	private void Req_Info_Reset() {
		m_Req_Info_Param			= null;
	} 
	//!Info
	public void Req_Info() {
		if ( m_Req_Info_Param == null ) {
			m_Req_Info_Param		= new Req_Info_Param();
		}
	}
	//============================================================================================================
	//外部へのアクセス関数
	//------------------------------------------------------------------------------------------------------------
	//!開始準備
	public void InitStart() {
	}
	//!終了
	public void SetFinish() {
		// Tears down only the layout; the step fields are left unchanged.
		if ( m_LayoutData != null ) {
			m_LayoutData.SetFinish();
			m_LayoutData				= null;
		}
		m_LayoutDataStepManager			= null;
	}

	//!終了時の初期化
	private void EndStartClear() {
		m_DispLayout					= false;
		m_ResultData					= null;
		m_Call_RequestFix				= null;

		// Finishes any layout still alive before the reference is dropped, so a new DispStart
		// builds a fresh one.
		if ( m_LayoutData != null ) {
			m_LayoutData.SetFinish();
			m_LayoutData				= null;
		}
		m_LayoutDataStepManager			= null;

		Req_Next_Reset();
		Req_Cancel_Reset();
		Req_Info_Reset();
	}
	//!入力切り替え
	public void SetMustDisableEvent( bool a_flag ) {
		if ( m_LayoutData != null ) {
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}
	//!レイヤー設定
	public void SetLayer( Render2DManager.eLayer a_layer ) {
		m_Layer							= a_layer;

		if ( m_LayoutData != null ) {
			m_LayoutData.SetLayer( a_layer );
		}
	}
	//!表示スタート
	public bool DispStart( CallBackResultData a_resultdata ) {
		// Accepts only when both the current and the requested step are NONE; otherwise the data
		// is ignored and false is returned. EndStartClear must run before storing the result,
		// because it nulls m_ResultData.
		if ( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) {
			m_StepReq					= eStep.STEP_LOAD;
			EndStartClear();
			m_ResultData				= a_resultdata;
			return true;
		}
		return false;
	}
	//!ビジー中か
	public bool IsBusy( bool a_complete_stop ) {
		if ( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) {
			return false;
		}

		// During STEP_EXITWAIT this reports idle unless a_complete_stop is true, so callers can
		// move on while the layout is still disabling. Example: step EXITWAIT with false returns
		// false, and with true returns true.
		if ( m_Step == eStep.STEP_EXITWAIT ) {
			if ( !a_complete_stop ) {
				return false;
			}
		}

		return true;
	}
	//============================================================================================================
	//メイン
	//------------------------------------------------------------------------------------------------------------
	//!ＧＵＩメイン
	public void ContGuiMain() {
		m_DialogWindow.Action_GuiMain();	//!< ダイアログ表示

		if ( m_LayoutData != null ) {
			m_LayoutData.ContGuiMain();
		}
	}
	//!メイン
	public bool ContMain( bool a_uic_flag ) {
		bool _uic_flag					= a_uic_flag;

		//サブステップ要望
		if ( m_SubStepReq ) {
			// If a sub step request and a step change land together, the change below wins and the
			// sub step ends at 0.
			m_SubStepReq				= false;
			m_SubStep					+= 1;
		}

		//ステップ要望
		if ( m_Step != m_StepReq ) {
			m_Step						= m_StepReq;
			m_SubStep					= 0;
		}
		//ステップ情報が無いなら処理しない
		if ( m_Step == eStep.NONE ) {
			// When idle, false is returned and the layout and network updates at the end are
			// skipped.
			return	false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step ) {
		//Exit開始
		case eStep.STEP_EXITSTART:
			if ( m_SubStep == 0 ) {
				//Fade処理トライ
				if ( !Fader.ChkFadeNow() ) {
					// Runs only when no fade is in progress; otherwise it retries next frame. With
					// no key, or when FadeCheck reports no fade, the step jumps straight to
					// STEP_EXITWAIT.
					bool _fadetry		= false;
					if ( m_Exit_FadeKey != null ) {
						m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref _fadetry );
						if ( m_LayoutData != null ) {
							m_LayoutData.DisableStart( _fadetry, m_Exit_DelayCount ); 
						}
					}
					if ( _fadetry ) {
						//成功
						m_SubStepReq		= true;
					} else {
						//失敗＝リクエストなし
						m_StepReq			= eStep.STEP_EXITWAIT;
					}
				}
			} else if ( m_SubStep == 1 ) {
				//////////////////////////////////////////
				//フェード待ち
				if ( Fader.ChkFadeNow() ) {				//表示物をＯＦＦしたので、フェード抜けをＯＦＦにする
					// Keeps waiting until the fade ends, and only then finishes the model work.
					break;
				}
				//////////////////////////////////////////
				//モデルワークの終了
				m_ModelData.SetFinish();
				//////////////////////////////////////////
				m_StepReq				= eStep.STEP_EXITWAIT;
			}
			break;
		//Exit完了待ち
		case eStep.STEP_EXITWAIT:
			if ( m_LayoutData != null ) {
				// Waits while the layout is still disabling. After that it releases voices, clears
				// state and goes back to NONE, so DispStart can be accepted again.
				if ( m_LayoutData.IsDisableNow() ) {
					break;
				}
			}
			ComVoice.SetRelease();

			EndStartClear();						//Resultの判定後に処理する

			m_StepReq					= eStep.NONE;
			break;

		//ダイアログウィンドウ完了待ち
		case eStep.STEP_DIALOGWAIT:
			// The helper may rewrite m_StepReq through the ref.
			m_DialogWindow.Action_Main( ref m_StepReq );	//!< ダイアログ表示
			break;
		//レイアウトデータ
		case eStep.STEP_LAYOUTACTION:
			if ( m_LayoutDataStepManager != null ) {
				// The step manager may redirect m_StepReq through the ref, and does nothing if
				// STEP_LOAD has not created it.
				m_LayoutDataStepManager.Action( ref m_StepReq );
			}
			break;
		//------------------------
		//シーンへの参加
		case eStep.STEP_LOAD:
			if ( m_SubStep == 0 ) {
				//リソース
				if ( m_LayoutData == null ) {
					Layout2TouchManager	_touch_manager		= null;
					m_CallBack.GetTouchManager( s_MyClassName, ref _touch_manager );
					// The layout root is created once per display and is given this object as its
					// IGachaLayoutDataResultRoot.
					m_LayoutData			= new GachaLayoutDataResultRoot( m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), _touch_manager );
					m_LayoutData.InitStart();
				}
				//ブロック管理作成
				m_LayoutDataStepManager		= new LayoutDataStepManager<eStep>( m_LayoutData, eStep.STEP_LAYOUTACTION );
				//送受信のためのアドレス読み込み
				m_Data_ListIndex			= -1;
				// Takes the first entry whose m_ResultEnd is false and marks it done. Example:
				// flags [true,false,false] give index 1 and become [true,true,false].
				for ( int i=0; i<m_WorkData.m_RecvData.m_RecvList.Count; i++ ) {
					if ( !m_WorkData.m_RecvData.m_RecvList[ i ].m_ResultEnd ) {
						if ( m_Data_ListIndex < 0 ) {	//一つ目だけ
							m_Data_ListIndex	= i;
							m_WorkData.m_RecvData.m_RecvList[ i ].m_ResultEnd	= true;
							break;
						}
					}
				}
				//ボイスを取得
				m_VoiceNo					= -1;
				// Voice lookup goes from the weapon reward to the weapon master's SPIRIT_NO, then
				// to the spirit's VOICE_NO. It stays -1 when the reward is not a weapon, the
				// weapon param is missing, or the spirit id is negative.
				if ( m_Data_ListIndex >= 0 ) {
					if ( m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC() != null ) {
						ParamWeapon _param_weapon	= ParamCommon.GetWeapon( (int)m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId );
						if ( _param_weapon != null ) {
							long _spirit_id			= _param_weapon.GetParam( ParamWeapon.SPIRIT_NO );	//妖精
							if ( _spirit_id >= 0 ) {
								ParamSpirit _param_spirit	= ParamCommon.GetSpirit( (int)_spirit_id );	//妖精
								m_VoiceNo			= _param_spirit.GetParam( ParamSpirit.VOICE_NO );
							}
						}
					}
				}
				ComVoice.InitStart( 1 );
				m_SubStepReq				= true;
			} else if ( m_SubStep == 1 ) {
				//Fader表示中だと巡回できないので、ロードゲートの時点でのトラブルを回避するためのFadeロジック
				if ( Fader.ChkFadeNow() ) {
					// Each check in sub step 1 breaks and retries next frame. STEP_INIT starts
					// only once no fade is running, the network is idle and the layout has
					// finished initialising.
					break;
				}
				//ネットワーク巡回管理
				if ( m_CallBack.IsBusy_Net() ) {	//ProcUI.ConNetMain 優先
					break;
				}
				//初期化待ち
				if ( m_LayoutData != null ) {
					if ( m_LayoutData.IsInitNow() ) {
						break;
					}
				}
				//■	準備完了
				m_StepReq					= eStep.STEP_INIT;
			}
			break;
		case eStep.STEP_INIT:
			// With an entry, model setup starts and sub step 1 waits for it. With no entry, the
			// step goes straight to VIEW_START.
			if ( m_SubStep == 0 ) {
				//初期化
				if ( m_Data_ListIndex >= 0 ) {
					//モデルデータ
					m_ModelData.InitStart( m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward );
					m_SubStepReq			= true;
				} else {
					m_StepReq				= eStep.VIEW_START;
				}
			} else if ( m_SubStep == 1 ) {

				if ( AssetBundleData.RetryDialogFg ) {
					Fader.MustDisable = true;
				}

				//モデルデータ完了待ち
				if ( m_ModelData.InitWait() ) {
					// InitWait returning true moves to sub step 2, whose branch moves on to
					// VIEW_START one frame later.
					m_SubStepReq			= true;
				}
			} else {
				m_StepReq					= eStep.VIEW_START;
			}
			break;
		//------------------------
		//スタート
		case eStep.VIEW_START:
			if ( m_SubStep == 0 ) {
				// Sub step 0 only advances, so the fade and network checks run at least one frame
				// after entry.
				m_SubStepReq				= true;
			} else if ( m_SubStep == 1 ) {
				//Fader表示中だと巡回できない認識なので、Fader表示中に表示物をONにしない
				if ( Fader.ChkFadeNow() ) {
					break;
				}
				//ネットワーク巡回管理
				if ( m_CallBack.IsBusy_Net() ) {	//ProcUI.ConNetMain 優先
					break;
				}
				//初期状態
				if ( !m_DispLayout ) {
					m_DispLayout				= true;
				}
				//●	はじまり完了
				m_StepReq					= eStep.VIEW_ACTION;
			}
			break;
		//------------------------
		//レイアウト
		case eStep.VIEW_ACTION:
			if ( m_SubStep == 0 ) {
				// Runs on the first frame only. With an entry it fades in if FadeCheck allows it
				// and the screen is faded out, then enables input; with no entry, input stays off.
				if ( m_Data_ListIndex >= 0 ) {
					bool _fadetry		= false;
					m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref _fadetry );
					if ( _fadetry ) {
						if ( Fader.ChkFadeOut() ) {
							Fader.StartFadeIn();
						}
					}
					//ここから入力
					if ( m_LayoutData != null ) {
						m_LayoutData.SetInput( true );
					}
				} else {
					//	Fadeを使用してOutを抜ける
				}
				m_SubStepReq			= true;
			}
			// The model updates on every frame of this step, and its return value is compared with
			// model step values to fire one-off effects.
			int _action					= m_ModelData.Update();
			switch( _action ) {
			case (int)GachaModelDataResult.eStep.OPEN_ANIME:
				if ( m_LayoutData != null ) {
					// Shows the picked entry, starts its open animation and plays the spirit
					// voice, if there is one.
					m_LayoutData.SetDisp( true, m_Data_ListIndex );
					m_LayoutData.SetDisp_SetOpenAnime();
					if ( m_VoiceNo >= 0 ) {
						ComVoice.SetPlay( m_VoiceNo, 1 );
					}
				}
				break;
			case (int)GachaModelDataResult.eStep.CUTIN_BEF_ANIME:
				// A weapon of rarity 1 or lower plays GET_ITEM, a higher rarity plays GET_RARE,
				// and a non-weapon reward plays GET_ITEM. Example: rarity 3 gives GET_RARE.
				if ( m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC() != null ) {
					if ( m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity <= 1 ) {
						Req_PlaySound( new CallBackSoundData( ComSound.eSeList.GET_ITEM ) );
					} else {
						Req_PlaySound( new CallBackSoundData( ComSound.eSeList.GET_RARE ) );
					}
				} else {
					Req_PlaySound( new CallBackSoundData( ComSound.eSeList.GET_ITEM ) );
				}
				break;
			case (int)GachaModelDataResult.eStep.RESULT_SE:
				Req_PlaySound( new CallBackSoundData( VillageSoundMain.eSeType.MAIL_GET_ITEM, false ) );
				break;
			}

			//ガチャはつねに次へしか行かないので理想的にはNEXTだけにしたい
			//デフォルトの個数による判定
			if ( m_Data_ListIndex < 0 ) {
				Req_Next();
			}

			//復旧不能エラー判定
			if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
				Req_Cancel();
			}

			//アクセスポイント
			if ( m_Req_Next_Param != null ) {
				// When several requests are pending, Next comes first, then Cancel, then Info.
				// Only one starts per frame.
				m_StepReq				= StartRequest( eStep.REQ_NEXT, new Call_RequestFix( Req_Next_Reset ) );
			} else if ( m_Req_Cancel_Param != null ) {
				m_StepReq				= StartRequest( eStep.REQ_CANCEL, new Call_RequestFix( Req_Cancel_Reset ) );
			} else if ( m_Req_Info_Param != null ) {
				m_StepReq				= StartRequest( eStep.REQ_INFO, new Call_RequestFix( Req_Info_Reset ) );
			}
			break;
		//------------------------
		//要望：次へプラン
		case eStep.REQ_NEXT:
			if ( m_DispLayout ) {
				// Clears the display flag before the wait step handles the result and exit.
				m_DispLayout			= false;
			}
			m_StepReq					= eStep.REQ_NEXT_WAIT;
			break;
		//処理待ち
		case eStep.REQ_NEXT_WAIT:
			{
				// Next and Cancel both mark the result as success with no message and exit through
				// the fade-out key with delay -1.
				m_Exit_FadeKey			= "FADEKEY_FADEOUT";
				m_Exit_DelayCount		= -1;

				//解決結果（キャンセル不能はボタン挙動にはいってこないので処理なし）
				if ( m_ResultData != null ) {
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}
			}
			// RequestFix clears the Next flag and sends the machine to STEP_EXITSTART.
			m_StepReq					= RequestFix( eStep.STEP_EXITSTART );
			break;
		//------------------------
		//要望：キャンセルプラン
		case eStep.REQ_CANCEL:
			if ( m_DispLayout ) {
				m_DispLayout			= false;
			}
			m_StepReq					= eStep.REQ_CANCEL_WAIT;
			break;
		//処理待ち
		case eStep.REQ_CANCEL_WAIT:
			{
				m_Exit_FadeKey			= "FADEKEY_FADEOUT";
				m_Exit_DelayCount		= -1;

				//解決結果（キャンセル不能はボタン挙動にはいってこないので処理なし）
				if ( m_ResultData != null ) {
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}
			}
			m_StepReq					= RequestFix( eStep.STEP_EXITSTART );
			break;
		//------------------------
		//要望：インフォプラン
		case eStep.REQ_INFO:
			// Opens an info window on the first frame. A weapon with save id 0 or above shows
			// owned status; otherwise its owner param is shown as external status. An item shows
			// its info with the count from GetComUserCount.
			if ( m_SubStep == 0 ) {
				//ウィンドウ表示
				m_SubStepReq		= true;
				if ( m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC() != null ) {
					//装備
					long _weapon	= m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC().m_WeaponSaveId;
					if ( _weapon >= 0 ) {
						ComDisp2DMain.Window.SetWeaponStatusReq( LayoutDataTool.GetLayer(  2, m_Layer ), _weapon, true, -1 );
					} else {
						OwnerWeapon	_owner_weapon	= m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Weapon_Param_WAC().m_Weapon_OwnerParam;
						if ( _owner_weapon != null ) {
							ComDisp2DMain.Window.SetWeaponExternalStatusReq( LayoutDataTool.GetLayer(  2, m_Layer ), _owner_weapon, false );
						}
					}
				} else {
					//アイテム
					int _item_id	= (int)m_WorkData.m_RecvData.m_RecvList[m_Data_ListIndex].m_Reward.Get_Item_MasterId();
					int _com_count	= (int)LayoutParam_Reward.GetComUserCount( _item_id );
					ComAlart.SetItemInfoWindow( _item_id, _com_count );
				}
			} else {
				// Waits until both kinds of window have closed. RequestFix then clears the Info
				// flag and returns to VIEW_ACTION, where sub step 0 runs again and re-enables
				// input.
				if ( ComAlart.ChkWindowDisp() ) {
					break;
				}
				if ( ComDisp2DMain.Window.ChkWindowDisp( false ) ) {
					break;
				}
				//表示モードへ復旧
				m_StepReq				= RequestFix( eStep.VIEW_ACTION );
			}
			break;
		}

		//レイアウト動作
		if ( m_LayoutData != null ) {
			// Runs after the step logic on every active frame. It is skipped on the frame
			// STEP_EXITWAIT clears the layout, because the layout is then null.
			m_LayoutData.ContMain( _uic_flag );
		}

		//ネットワーク巡回管理（サーバー通信にかかっているマジックなオブジェクトの管理）
		m_CallBack.ContNetMain();

		return	true;
	}
	//============================================================================================================
	//内部定義
	//------------------------------------------------------------------------------------------------------------
	//!ステップ
	private enum eStep {
		NONE					,
		STEP_EXITSTART			,	//!< 終了開始
		STEP_EXITWAIT			,	//!< 終了完了待ち
		STEP_DIALOGWAIT			,	//!< ダイアログ表示（準備）
		STEP_LAYOUTACTION		,	//!< レイアウト

		STEP_LOAD				,	//!< ロード開始
		STEP_INIT				,	//!< 初期化開始

		/// <summary>
		/// VIEW_ steps show the result; the REQ_ steps keep a request active until RequestFix runs.
		/// </summary>
		VIEW_START				,	//!< 見切り発車開始
		VIEW_ACTION				,	//!< 見切り発車レイアウト

		REQ_NEXT				,	//!< 要望：次へ
		REQ_NEXT_WAIT			,	//!< 要望：次へ：待機
		REQ_CANCEL				,	//!< 要望：戻る
		REQ_CANCEL_WAIT			,	//!< 要望：戻る：待機
		REQ_INFO				,	//!< 要望：インフォ

		NUM						,	//!< 最大
	}
	//============================================================================================================
	//構造体
	//------------------------------------------------------------------------------------------------------------
	///< リクエストコールバック
	private delegate void Call_RequestFix()	;		//!< リクエストコールバック
	///< 要望：次へ
	private class Req_Next_Param {					//!<  リクエストタイプ パラメータ
	}
	///< 要望：キャンセル
	private class Req_Cancel_Param {				//!<  リクエストタイプ パラメータ
	}
	///< 要望：インフォ
	private class Req_Info_Param {					//!<  リクエストタイプ パラメータ
	}
	//============================================================================================================
}
