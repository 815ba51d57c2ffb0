/*
 * Drives a set of labelled 3D character sprites through a per-frame step machine. The public
 * requests InitStart, SetFinish and SetReset only write m_StepReq, and ContMain copies it into
 * Step on its next call, runs that step's handler, then updates every sprite with the manager's
 * visibility flag. Finishing can first wait for a fade, then tells each sprite to finish, waits
 * until all report done, and unloads and empties the list. Reset does the same but re-enters
 * initialisation. The Is*End queries read m_StepReq, so they turn true as soon as a handler has
 * requested the next step.
 */
using System.Collections.Generic;
using UnityEngine;

public class DramaDisp3DManager
{
// 公開変数.
	// 終了タイプ.
	public enum eFINISH_TYPE
	{
		NORMAL	= 0,	// 特に無し.
		FADE_IN,		// フェードイン終了後に終了.
		FADE_OUT,		// フェードアウト終了後に終了.
	}
// ローカル変数.
	// スプライトリスト.
	private Dictionary<string, DramaDisp3DSprite>	m_SpriteList	= null;

	// ステップ.
	private eSTEP	m_Step		= eSTEP.NONE;
	private eSTEP	m_StepReq	= eSTEP.NONE;
	// 初期化リクエスト済み.
	private bool	m_ReqInitFlg	= false;
	// 終了リクエスト済み.
	private bool	m_ReqFinishFlg	= false;
	// リセットリクエスト済み.
	private bool	m_ReqResetFlg	= false;
	// 終了タイプ.
	private eFINISH_TYPE	m_FinishType	= eFINISH_TYPE.NORMAL;

	private bool	m_Visible		= false;

	private int	m_CntStep	= -1;

	// ステップ.
	private eSTEP Step
	{
		get{ return m_Step; }
		set{ m_Step = value; }
	}
	private eSTEP StepReq
	{
		get{ return m_StepReq; }
		set{ m_StepReq = value; }
	}

	public bool Visible { get { return m_Visible; } }

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public DramaDisp3DManager()
	{
		m_SpriteList = new Dictionary<string, DramaDisp3DSprite>();
	}
	/// <summary>
	/// シーン開始時処理.
	/// </summary>
	public void ContChangeScene()
	{
		m_SpriteList = null;
	}
	/// <summary>
	/// プレビューメイン.
	/// </summary>
	public void ContMain()
	{
		// ステップが変わったら最初にフレーム数を１にして欲しいので、-1を代入しておいて、下のフレーム更新で１になるように.
		// -1を入れておいてRESET処理が入ると、RESET処理→main_loop（ここ）→カウンターアップ（ここ）となる.
		if( Step != StepReq )
		{
			Step = StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount(ref m_CntStep, 1);

		// Handlers run before the sprite loop below, so a wait step sees the sprites' state from
		// the previous frame; after SetReset the sprites reach NONE during the first frame, and
		// resetWait proceeds on the second.
		switch( Step )
		{
		case eSTEP.INIT_START:		initStart();		break;
		case eSTEP.INIT_WAIT:		initWait();			break;
		case eSTEP.MAIN_LOOP:		mainLoop();			break;
		case eSTEP.EXIT_START:		exitStart();		break;
		case eSTEP.EXIT_WAIT:		exitWait();			break;

		// リセットは終了して初期化して再び初期化待ちに入る.
		case eSTEP.RESET_START:		resetStart();		break;
		case eSTEP.RESET_WAIT:		resetWait();		break;
		}

		// スプライト更新.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			// Passing m_Visible each frame lets SetDisp(false) hide every sprite's model without
			// touching the sprites' own display flags.
			sprite.ContMain(m_Visible);
		}
	}
	/// <summary>
	/// GUIメイン.
	/// </summary>
	public void ContGuiMain()
	{
	}

	/// <summary>
	/// 初期化開始.
	/// </summary>
	private void initStart()
	{
		m_StepReq = eSTEP.INIT_START;

		// InitStart calls this directly, so INIT_WAIT is already requested before the next
		// ContMain; that frame's initWait requests MAIN_LOOP, making IsInitEnd true after one
		// update.
		m_StepReq = eSTEP.INIT_WAIT;
	}
	/// <summary>
	/// 初期化待ち.
	/// </summary>
	private void initWait()
	{
		m_ReqResetFlg = false;
		m_ReqFinishFlg = false;

		m_StepReq = eSTEP.MAIN_LOOP;
	}
	/// <summary>
	/// 終了開始.
	/// </summary>
	private void exitStart()
	{
		m_StepReq = eSTEP.EXIT_START;

		// フェード中に終了する場合の確認.
		if( m_FinishType == eFINISH_TYPE.FADE_IN && !Fader.ChkFadeIn() )
		{
			// While the chosen fade has not finished, EXIT_START stays requested and ContMain
			// repeats this check every frame; NORMAL skips both checks, so SetFinish reaches the
			// sprites in the same call.
			return;
		}
		if( m_FinishType == eFINISH_TYPE.FADE_OUT && !Fader.ChkFadeOut() )
		{
			return;
		}

		// 終了処理.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			// Each sprite unloads its model at once and needs only one more update to report
			// finished.
			sprite.SetFinish();
		}

		m_StepReq = eSTEP.EXIT_WAIT;
	}
	/// <summary>
	/// 終了待ち.
	/// </summary>
	private void exitWait()
	{
		// スプライトの終了確認.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			// Returning here leaves EXIT_WAIT requested, so the check repeats next frame until
			// every sprite reports NONE; an empty list passes at once.
			if( sprite.IsFinishEnd() == false )
			{
				return;
			}
		}

		// アンロード.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			sprite.ContChangeScene();
		}
		m_SpriteList.Clear();

		// Resetting Step as well as StepReq makes IsFinishEnd true and leaves ContMain running no
		// handler until InitStart is accepted again.
		Step		= eSTEP.NONE;
		StepReq		= eSTEP.NONE;
		m_CntStep	= -1;

		// Clearing the init flag lets InitStart be accepted again; the finish flag stays set until
		// the next initWait.
		m_ReqInitFlg = false;
		m_ReqResetFlg = false;
	}
	/// <summary>
	/// リセット開始.
	/// </summary>
	private void resetStart()
	{
		m_StepReq = eSTEP.RESET_START;

		// 状態を終了させていく.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			sprite.SetFinish();
		}
		// Unlike exitStart, reset does not look at the finish type and finishes the sprites in the
		// same call as SetReset.
		m_StepReq = eSTEP.RESET_WAIT;
	}
	/// <summary>
	/// リセット待ち.
	/// </summary>
	private void resetWait()
	{
		// スプライトの終了確認.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			if(sprite.IsFinishEnd() == false)
			{
				return;
			}
		}

		// アンロード.
		foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
		{
			sprite.ContChangeScene();
		}

		m_SpriteList.Clear();

		// After unloading, the cycle re-enters initialisation: initStart requests INIT_WAIT, and
		// the following frame's initWait requests MAIN_LOOP, which IsResetEnd reports.
		initStart();
	}
	/// <summary>
	/// メインループ.
	/// </summary>
	private void mainLoop()
	{
	}

	/// <summary>
	/// 初期化開始.
	/// </summary>
	public void InitStart()
	{
		// Ignored while an earlier init is still flagged or a reset is running, so calling this
		// every frame starts initialisation once.
		if( m_ReqInitFlg == false && m_ReqResetFlg == false )
		{
			m_ReqInitFlg = true;
			initStart();
		}
	}
	/// <summary>
	/// 初期化終了確認.
	/// </summary>
	public bool IsInitEnd()
	{
		return StepReq == eSTEP.MAIN_LOOP;
	}

	/// <summary>
	/// 終了開始.
	/// </summary>
	public void SetFinish(eFINISH_TYPE type = eFINISH_TYPE.NORMAL)
	{
		if(m_ReqFinishFlg == false && m_ReqResetFlg == false)
		{
			m_ReqFinishFlg = true;

			// The type is stored so that exitStart, rerun from ContMain on later frames, can
			// repeat its fade check.
			m_FinishType = type;
			exitStart();
		}
	}
	/// <summary>
	/// 終了確認.
	/// </summary>
	public bool IsFinishEnd()
	{
		return StepReq == eSTEP.NONE;
	}

	/// <summary>
	/// データのリセット.
	/// </summary>
	public void SetReset()
	{
		// A pending finish does not block reset, and while reset runs it blocks InitStart and
		// SetFinish until initWait clears the flag.
		if(m_ReqResetFlg == false)
		{
			m_ReqResetFlg = true;
			resetStart();
		}
	}
	/// <summary>
	/// データのリセット確認.
	/// </summary>
	public bool IsResetEnd()
	{
		return StepReq == eSTEP.MAIN_LOOP;
	}

//=============================================================================
// スプライト関連.
//=============================================================================
	public void SetDisp(bool visible) { m_Visible = visible; }

	/// <summary>
	/// スプライト取得.
	/// </summary>
	public DramaDisp3DSprite GetSprite(string label, bool log = true)
	{
		DramaDisp3DSprite sprite = null;
		// TryGetValue lets an unknown label return null instead of the KeyNotFoundException the
		// indexer would throw.
		if(m_SpriteList.TryGetValue(label, out sprite) == false)
		{
			return null;
		}

		return m_SpriteList[label];
	}

	/// <summary>
	/// 3D立ち絵の読み込み.
	/// </summary>
	public void LoadSprite(string label, int id)
	{
		// An existing label is kept as it is even if id differs, so giving a label a new id needs
		// an exit or reset first.
		if(GetSprite(label, false) != null)
		{
			return;
		}

		m_SpriteList[label] = new DramaDisp3DSprite();
		// Init only starts an asynchronous load; the model exists after later ContMain calls,
		// which IsLoadEndSprite reports.
		m_SpriteList[label].Init(id);
	}
	/// <summary>
	/// 3D立ち絵の読み込み終了.
	/// </summary>
	public bool IsLoadEndSprite(string label = null)
	{
		// A null label means every sprite must have its model; an empty list counts as loaded.
		if(label == null)
		{
			// 全チェック.
			foreach(DramaDisp3DSprite sprite in m_SpriteList.Values)
			{
				if(sprite.LoadFlg == false)
				{
					return false;
				}
			}
			return true;
		}

		DramaDisp3DSprite spr = GetSprite(label, false);
		// An unknown label reports not loaded rather than throwing.
		if(spr == null)
		{
			return false;
		}

		return (m_SpriteList[label].LoadFlg);
	}
	/// <summary>
	/// スプライトの表示設定.
	/// </summary>
	public void SetSprite(string label, bool visible)
	{
		DramaDisp3DSprite sprite = GetSprite(label);
		if(sprite != null)
		{
			sprite.SetDisp(visible);
		}
	}

// 列挙.
	// ステップ.
	private enum eSTEP
	{
		NONE = 0,

		INIT_START,				// 初期化開始.
		INIT_WAIT,				// 初期化待ち.

		MAIN_LOOP,				// メインループ.

		EXIT_START,				// 終了開始.
		EXIT_WAIT,				// 終了待ち.

		RESET_START,			// リセット開始.
		RESET_WAIT,				// リセット待ち.

		NUM,
	};
}
