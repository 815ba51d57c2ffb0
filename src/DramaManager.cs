/*
 * Runs a scenario script frame by frame. Startup resets the per-run state and requests the script.
 * ContMain then ticks the four sub-managers and runs either the load step or the play step.
 * Loading waits for sub-manager init, retries failed script reads after a delay, then loads voices
 * and background assets, and only moves to playback once Play has set its request flag. During
 * playback, lines run until one returns a wait kind, which is kept in m_Wait and checked by
 * IsWaitEnd on later frames. PlayFinish is the one exit for both TERM and exhausted retries.
 */
using nsDRAMA;

/// <summary>
/// ドラマ(シナリオスクリプト)再生の本体.
/// Startup でスクリプトを読み、Play で START 行までを初期化処理(InitProcCmd)、その後を本処理(MainProcCmd)として
/// 1フレームに SYNC の行をまとめて進め、待ち(WAIT/FADE/WINDOW/SLEEP/LOAD_MSG)で止まり、TERM で終わる.
/// </summary>
public class DramaManager
{
	/// <summary>
	/// With 256, a script that loops through SYNC lines with no wait gives control back after 256
	/// lines this frame and carries on next frame, instead of hanging the game.
	/// </summary>
	private const int RUN_CMD_MAX = 256;				// 1フレームに進める行の上限(待ちの無い繰り返しで止まらないように)

	private enum eSTEP {
		NONE = 0,						// なにもしてない
		LOAD,							// スクリプト/ボイス読み込み
		PLAY,							// 再生中
	};

	private DramaScenarioManager	m_ScenarioMgr;		// シナリオ
	private DramaMessageManager		m_MsgMgr;			// メッセージ
	private DramaVariable			m_Variable;			// 共通変数
	private DramaDisp2DManager		m_Disp2DMgr;		// 2D表示
	private DramaDisp3DManager		m_Disp3DMgr;		// 3D表示
	private DramaSoundManager		m_SoundMgr;			// サウンド
	private ComReferenceItemUnitLayout2	m_RefItem2D;	// 背景の読み込み(レイアウト/テクスチャ/UV)

	private eSTEP	m_Step		= eSTEP.NONE;
	/// <summary>
	/// Sub-step inside LOAD: 0 while the script is still being read, 1 while voices and backgrounds
	/// load; only Startup puts it back to 0.
	/// </summary>
	private int		m_StepSub	= 0;
	private bool	m_InitReqFg	= false;				// 初期化要求済み
	private bool	m_PlayReq	= false;				// 再生要求
	private string	m_PackName	= string.Empty;			// スクリプトのラベル
	private bool	m_CancelFg	= false;				// スキップ可
	private bool	m_CancelReq	= false;				// スキップされた
	private int		m_RetryCnt	= 0;					// 読み込みリトライ回数
	private int		m_RetryWait	= 0;					// リトライまでの待ちフレーム
	/// <summary>
	/// Wait kind the last run line asked for; SYNC means none. IsWaitEnd puts it back to SYNC once
	/// the wait clears.
	/// </summary>
	private ScriptCmdProcBase.EnNEXT_PROC	m_Wait	= ScriptCmdProcBase.EnNEXT_PROC.SYNC;	// 待ちの種類
	/// <summary>
	/// Captured in Startup before the script can change the BGM, so PlayFinish can restore it.
	/// </summary>
	private VillageSoundMain.eBgmType	m_ReturnBgmType	= VillageSoundMain.eBgmType.NONE;	// 再生前のBGM

	private int		m_WaitFrame		= 0;
	private bool	m_WaitCancelFg	= false;
	private bool	m_Sleep			= false;
	private bool	m_InitProcMode	= true;
	private bool	m_ReturnBgm		= false;
	private bool	m_IsLoadingFg	= false;
	private bool	m_IsPlayStart	= false;
	private bool	m_PlayEnd		= false;

	public DramaScenarioManager ScenarioMgr	{ get { return m_ScenarioMgr; } }
	public DramaMessageManager MsgMgr		{ get { return m_MsgMgr; } }
	public DramaVariable Variable			{ get { return m_Variable; } }
	public DramaDisp2DManager Disp2DMgr		{ get { return m_Disp2DMgr; } }
	public DramaSoundManager SoundMgr		{ get { return m_SoundMgr; } }
	/// <summary>
	/// These pass straight through to the sound manager; setting SoundVoiceMgr also makes it forget
	/// its loaded voice names and last channel.
	/// </summary>
	public VillageSoundMain SoundBgmMgr		{ get { return m_SoundMgr.Sound; } set { m_SoundMgr.Sound = value; } }
	public TutorialSoundMain SoundBgmMgrTuto	{ get { return m_SoundMgr.SoundTuto; } set { m_SoundMgr.SoundTuto = value; } }
	public EasySound SoundVoiceMgr			{ get { return m_SoundMgr.Voice; } set { m_SoundMgr.Voice = value; } }

	/// <summary>待ちフレーム数(WAIT の次のフレームから1ずつ減らす)</summary>
	public int WaitFrame		{ get { return m_WaitFrame; } set { m_WaitFrame = value; } }
	/// <summary>待ちをタッチで切り上げられるか</summary>
	public bool WaitCancelFg	{ get { return m_WaitCancelFg; } set { m_WaitCancelFg = value; } }
	/// <summary>一時停止中(SLEEP). 外から false にすると続きを再生する</summary>
	public bool Sleep			{ get { return m_Sleep; } set { m_Sleep = value; } }
	/// <summary>START 行までの初期化処理中</summary>
	public bool InitProcMode	{ get { return m_InitProcMode; } set { m_InitProcMode = value; } }
	/// <summary>終了時に再生前のBGMへ戻す</summary>
	public bool ReturnBgm		{ get { return m_ReturnBgm; } set { m_ReturnBgm = value; } }
	public bool IsLoadingFg		{ get { return m_IsLoadingFg; } }
	public bool IsPlayStart		{ get { return m_IsPlayStart; } }
	public bool PlayEnd			{ get { return m_PlayEnd; } }

	public DramaManager( Render2DManager.eLayer layer )
	{
		m_ScenarioMgr	= new DramaScenarioManager( new ScriptCmdCallbackList() );
		m_MsgMgr		= new DramaMessageManager();
		m_Variable		= new DramaVariable();
		m_Disp2DMgr		= new DramaDisp2DManager( layer );
		m_Disp3DMgr		= new DramaDisp3DManager();
		m_SoundMgr		= new DramaSoundManager();
	}

	//----------------------------------------------------------------
	// 初期化/終了/リセット
	//----------------------------------------------------------------
	public void InitStart()
	{
		// Makes repeated calls start sub-manager init only once; this class never clears the flag,
		// so a later InitStart does nothing.
		if( m_InitReqFg ) return;
		m_InitReqFg = true;
		m_ScenarioMgr.InitStart();
		m_MsgMgr.InitStart();
		m_Disp2DMgr.InitStart();
		m_Disp3DMgr.InitStart();
	}
	/// <summary>
	/// ContLoad checks this every frame and does nothing until all four sub-managers report done.
	/// </summary>
	public bool IsInitEnd()
	{
		return m_ScenarioMgr.IsInitEnd() && m_MsgMgr.IsInitEnd() && m_Disp2DMgr.IsInitEnd() && m_Disp3DMgr.IsInitEnd();
	}
	public void SetFinish()
	{
		// Background asset references are released before the sub-managers finish.
		EndRef2D();
		m_SoundMgr.StopVoice( true );
		m_ScenarioMgr.SetFinish();
		m_MsgMgr.SetFinish();
		m_Disp2DMgr.SetFinish();
		m_Disp3DMgr.SetFinish();
		m_Step = eSTEP.NONE;
	}
	/// <summary>
	/// 再生を止めて表示を片付ける(初期化は残る)
	/// </summary>
	public void SetReset()
	{
		EndRef2D();
		m_SoundMgr.StopVoice( true );
		m_ScenarioMgr.SetReset();
		m_MsgMgr.SetReset();
		m_Disp2DMgr.SetReset();
		m_Disp3DMgr.SetReset();
		// With m_Step at NONE, ContMain only ticks the sub-managers; m_PlayReq is cleared so
		// playback needs a new Play call.
		m_Step			= eSTEP.NONE;
		m_PlayReq		= false;
		m_Sleep			= false;
		m_IsLoadingFg	= false;
		m_IsPlayStart	= false;
		m_PlayEnd		= false;
	}
	public bool IsResetEnd()
	{
		return m_ScenarioMgr.IsResetEnd() && m_MsgMgr.IsResetEnd() && m_Disp2DMgr.IsResetEnd() && m_Disp3DMgr.IsResetEnd();
	}
	public void SetDisp( bool visible )
	{
		m_Disp2DMgr.SetDisp( visible );
		m_Disp3DMgr.SetDisp( visible );
	}

	//----------------------------------------------------------------
	// 再生
	//----------------------------------------------------------------
	/// <summary>
	/// スクリプトの読み込みを始める. var は共通変数の初期値.
	/// </summary>
	public void Startup( string packName, bool cancelFg, Render2DManager.eLayer layer, DramaVariable var )
	{
		m_PackName		= packName;
		m_CancelFg		= cancelFg;
		m_CancelReq		= false;
		m_Disp2DMgr.SetLayer( layer );
		m_Disp2DMgr.LogListClear();
		// Builds a new DramaVariable from var and initializes it, replacing the previous run's
		// instance.
		m_Variable		= new DramaVariable( var );
		m_Variable.Init();
		// Falls back to NONE when no village sound is attached.
		m_ReturnBgmType	= (SoundBgmMgr != null) ? SoundBgmMgr.BgmType : VillageSoundMain.eBgmType.NONE;

		m_WaitFrame		= 0;
		m_WaitCancelFg	= false;
		m_Sleep			= false;
		m_InitProcMode	= true;
		m_ReturnBgm		= false;
		m_IsLoadingFg	= true;
		m_IsPlayStart	= false;
		m_PlayEnd		= false;
		m_PlayReq		= false;
		m_Wait			= ScriptCmdProcBase.EnNEXT_PROC.SYNC;
		m_RetryCnt		= 0;
		m_RetryWait		= 0;

		// The result is polled by ContLoad from the next ContMain on.
		m_ScenarioMgr.ReqLoadScenario( m_PackName );
		m_Step		= eSTEP.LOAD;
		m_StepSub	= 0;
	}
	/// <summary>
	/// 読み込みが済み次第再生する.
	/// </summary>
	public void Play()
	{
		m_PlayReq = true;
	}

	public void ContMain()
	{
		m_ScenarioMgr.ContMain();
		m_MsgMgr.ContMain();
		m_Disp2DMgr.ContMain();
		m_Disp3DMgr.ContMain();

		switch( m_Step ){
		case eSTEP.LOAD:	ContLoad();		break;
		case eSTEP.PLAY:	ContPlay();		break;
		}
	}

	/// <summary>
	/// Sub-step 0 waits for the script. On a load error it schedules a retry after LOAD_RETRY_WAIT
	/// frames, up to LOAD_RETRY_COUNT times, then ends through PlayFinish. Once the script is
	/// loaded, it passes the voice names on and starts background loading. Sub-step 1 waits for
	/// both and switches to PLAY only if Play has been called.
	/// </summary>
	private void ContLoad()
	{
		// リセット/初期化が済むまで待つ
		if( !IsInitEnd() ) return;

		if( m_StepSub == 0 ){
			if( m_RetryWait > 0 ){
				m_RetryWait--;
				// The request is sent again on the frame the count reaches zero, and this frame
				// still returns. Example: with a wait of 3, three frames count 3→2, 2→1, 1→0 (and
				// re-request), and PreRunCmd is checked on the fourth.
				if( m_RetryWait == 0 ) m_ScenarioMgr.ReqLoadScenario( m_PackName );
				return;
			}
			// False while the script is not yet ready to run; checked again next frame.
			if( !m_ScenarioMgr.PreRunCmd() ) return;
			if( m_ScenarioMgr.IsLoadedError() ){
				if( m_RetryCnt < DramaDefine.LOAD_RETRY_COUNT ){
					m_RetryCnt++;
					m_RetryWait = DramaDefine.LOAD_RETRY_WAIT;
				}else{
					PlayFinish();
				}
				return;
			}
			string[] voice = m_ScenarioMgr.GetVoiceNameList();
			string[] part  = m_ScenarioMgr.GetPartVoiceNameList();
			// Voice names come first and part-voice names after. Example: 2 voices and 1 part give
			// [v0, v1, p0]; duplicates are kept.
			string[] list  = new string[ voice.Length + part.Length ];
			voice.CopyTo( list, 0 );
			part.CopyTo( list, voice.Length );
			m_SoundMgr.SetVoiceList( list );
			StartRef2D();
			m_StepSub++;
		}
		if( !m_SoundMgr.ContLoadVoice() ) return;
		// Until Play is requested, the step keeps passing these checks every frame and waits here
		// with everything loaded.
		if( m_RefItem2D != null && !m_RefItem2D.LoadAssetBundle_Update() ) return;
		if( m_PlayReq ){
			m_Step = eSTEP.PLAY;
			// Runs the first lines on the same frame the load finishes, with no one-frame gap.
			ContPlay();
		}
	}

	/// <summary>
	/// 待ちが明けたら、待ちか終わりになる行まで進める.
	/// </summary>
	private void ContPlay()
	{
		// スキップボタン
		if( m_CancelFg && !m_CancelReq && m_IsPlayStart && m_Disp2DMgr.IsSkipButtonEnable() ){
			// Skip is latched once per run. From then on RunCmd gets cancel=true, and WAIT and
			// WINDOW waits end at once; the button only counts after START.
			m_CancelReq = true;
			m_Disp2DMgr.SetSkipButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
		// While a wait is pending, no script line runs this frame.
		if( !IsWaitEnd() ) return;

		for( int i = 0; i < RUN_CMD_MAX; i++ ){
			// m_InitProcMode tells commands whether they are before or after START; commands can
			// change it through the InitProcMode property.
			ScriptCmdProcBase.EnNEXT_PROC next = m_ScenarioMgr.RunCmd( this, m_InitProcMode, m_CancelReq );
			switch( next ){
			case ScriptCmdProcBase.EnNEXT_PROC.SYNC:
			// SYNC and ERROR both go on to the next line in the same frame, so a failing line does
			// not stop the script.
			case ScriptCmdProcBase.EnNEXT_PROC.ERROR:
				break;
			case ScriptCmdProcBase.EnNEXT_PROC.START:
				// ここから本処理
				m_IsLoadingFg = false;
				m_IsPlayStart = true;
				if( m_CancelFg ){
					m_Disp2DMgr.ResetSkipButtonEnable();
					m_Disp2DMgr.SetSkipButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}
				break;
			case ScriptCmdProcBase.EnNEXT_PROC.TERM:
				PlayFinish();
				return;
			case ScriptCmdProcBase.EnNEXT_PROC.NEXT:
				// Ends this frame's run without setting a wait, so lines carry on next frame.
				return;
			default:
				// WAIT, FADE, WINDOW, SLEEP and LOAD_MSG are stored and first checked on the next
				// frame.
				m_Wait = next;
				return;
			}
		}
	}

	private bool IsWaitEnd()
	{
		switch( m_Wait ){
		case ScriptCmdProcBase.EnNEXT_PROC.WAIT:
			// Skipping, or an allowed touch release, zeroes the count so the wait ends now.
			// Example: WaitFrame 2 with no touch blocks two frames (2→1, 1→0), and lines resume on
			// the third.
			if( m_CancelReq || (m_WaitCancelFg && TouchManager.Instance.ObjectTouchRelease) ) m_WaitFrame = 0;
			if( m_WaitFrame > 0 ){
				m_WaitFrame--;
				return false;
			}
			// Touch-cancel permission lasts for one wait only.
			m_WaitCancelFg = false;
			break;
		case ScriptCmdProcBase.EnNEXT_PROC.FADE:
			if( Fader.ChkFadeNow() ) return false;
			break;
		case ScriptCmdProcBase.EnNEXT_PROC.WINDOW:
			// Skip ends a window wait without reading the window, so RESULT keeps its earlier
			// value.
			if( !m_CancelReq && !IsWindowEnd() ) return false;
			break;
		case ScriptCmdProcBase.EnNEXT_PROC.SLEEP:
			if( m_Sleep ) return false;
			break;
		case ScriptCmdProcBase.EnNEXT_PROC.LOAD_MSG:
			if( !m_MsgMgr.IsLoadMsg() ) return false;
			break;
		}
		// Also reached for kinds that never block, SYNC among them.
		m_Wait = ScriptCmdProcBase.EnNEXT_PROC.SYNC;
		return true;
	}

	/// <summary>
	/// 共通ウィンドウ(COM_WIN_0x)は閉じたら押したボタンを RESULT(0..2) に、会話ウィンドウはメッセージを読み終えたら.
	/// </summary>
	private bool IsWindowEnd()
	{
		// While a common window is still shown, the wait holds. Example: SELECT3_3 sets RESULT to
		// 2, and any button without its own case sets 0.
		if( ComAlart.ChkWindowDisp() ) return false;
		ComAlart.eButton button = ComAlart.GetInputButton();
		if( button == ComAlart.eButton.NONE ) return m_Disp2DMgr.IsTalkMessageEnd();

		switch( button ){
		case ComAlart.eButton.CANCEL:
		case ComAlart.eButton.SELECT3_2:	m_Variable.Result = 1;	break;
		case ComAlart.eButton.SELECT3_3:	m_Variable.Result = 2;	break;
		default:							m_Variable.Result = 0;	break;
		}
		return true;
	}

	/// <summary>
	/// シナリオの背景(PreRunCmd が集めた LOAD_BG/SET_BG のラベル)のレイアウト・テクスチャ・UVを読み込み始める.
	/// </summary>
	private void StartRef2D()
	{
		EndRef2D();
		// A new reference object is made for each run and kept until EndRef2D releases it.
		m_RefItem2D = new ComReferenceItemUnitLayout2( ToString() );
		foreach( string item in m_ScenarioMgr.GetLoad2DLabelList() ){
			string[] kind = item.Split( ',' );	// [0]種類,[1]ラベル
			// Each entry is "kind,label"; only LOAD_BG and BG entries whose label has a layout
			// path are added, and all others are ignored.
			nsComDisp2DScreen.UnitLayoutPath path = ( kind[0] == "LOAD_BG" || kind[0] == "BG" ) ? DramaResourceLayout.GetPathData( kind[1] ) : null;
			if( path != null ) ComKaiwaSceneUnitLayout2.SetDataReferenceItem( m_RefItem2D, path );
		}
		m_RefItem2D.AddRefItem();
		m_RefItem2D.StartReference();
		m_RefItem2D.LoadAssetBundle_Start();
	}
	private void EndRef2D()
	{
		// Calling this again after a release does nothing, because the field is set to null.
		if( m_RefItem2D != null ){
			m_RefItem2D.EndReference();
			m_RefItem2D = null;
		}
	}

	/// <summary>
	/// BGM is restored only when the script set ReturnBgm and a village sound exists. Voices and
	/// backgrounds stay loaded until SetReset or SetFinish.
	/// </summary>
	private void PlayFinish()
	{
		if( m_CancelFg ){
			m_Disp2DMgr.SetSkipButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
		if( m_ReturnBgm && SoundBgmMgr != null ){
			SoundBgmMgr.PlayBgm( m_ReturnBgmType );
		}
		m_IsLoadingFg	= false;
		m_PlayEnd		= true;
		m_Step			= eSTEP.NONE;
	}
}
