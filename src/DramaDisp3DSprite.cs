/*
 * Owns one 3D character model that is loaded from an asset bundle over several frames. Init checks
 * the id and requests LOAD_ASSET; ContMain polls the bundle read each frame until it is ready,
 * creates a hidden model, then steps on to MAIN_LOOP. SetFinish unloads at once, and the next
 * ContMain brings the step back to NONE. The model is shown only when both the sprite's own flag
 * and the parent flag passed to ContMain are true.
 */
using UnityEngine;

public class DramaDisp3DSprite
{
	private Model	m_Model;
	private eSTEP	m_Step		= eSTEP.NONE;
	private eSTEP	m_StepReq	= eSTEP.NONE;
	private int		m_CntStep	= -1;

	private bool	m_Visible	= false;
	/// <summary>
	/// Starts true so that the model follows SetDisp alone until a parent passes false.
	/// </summary>
	private bool	m_ParentVisible	= true;

	private int		m_SpriteId	= -1;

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

	// 準備完了フラグ.
	public bool LoadFlg { get { return m_Model != null; } }

	/// <summary>
	/// シーン切替用破棄.
	/// </summary>
	public void ContChangeScene()
	{
		UnityTool.GC_Collect(GetType().FullName, false);
	}

	/// <summary>
	/// プレビューメイン.
	/// </summary>
	public void ContMain(bool visible = true)
	{
		// ステップが変わったら最初にフレーム数を１にして欲しいので、-1を代入しておいて、下のフレーム更新で１になるように.
		// -1を入れておいてRESET処理が入ると、RESET処理→main_loop（ここ）→カウンターアップ（ここ）となる.
		if( Step != StepReq )
		{
			Step = StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount(ref m_CntStep, 1);

		switch( Step )
		{
		case eSTEP.INIT_WAIT:		initWait();			break;
		case eSTEP.LOAD_ASSET:		initLoadAssetModel();	break;
		case eSTEP.MAIN_LOOP:		mainLoop();			break;
		case eSTEP.EXIT_WAIT:		exitWait();			break;
		}

		// The model is updated here only when the parent flag changes; for example, with the
		// parent false, SetDisp(true) keeps it hidden, and on the frame the parent turns true it
		// is shown because m_Visible is true.
		if( m_ParentVisible != visible )
		{
			m_ParentVisible = visible;
			if( m_Model != null )
			{
				m_Model.Enable = (m_ParentVisible) ? m_Visible : false;
				m_Model.Visible = (m_ParentVisible) ? m_Visible : false;
			}
		}
	}
	/// <summary>
	/// GUIメイン.
	/// </summary>
	public void ContGuiMain()
	{
	}

	/// <summary>
	/// 初期化スタート.
	/// </summary>
	private void initStart(int id)
	{
		// Calling Init again with a valid id releases the model and bundle data of the previous id
		// before taking the new one.
		if( m_SpriteId != -1 )
		{
			Unload();
		}

		m_SpriteId = id;
		StepReq = eSTEP.LOAD_ASSET;
	}
	/// <summary>
	/// 立ち絵素材の初期化(ロード開始をリクエストして完了を待つ).
	/// </summary>
	private void initLoadAssetModel()
	{
		int nReqRet = AssetBundleData.ContReadReq(AssetBundleDef.eKind.MOD_SPIRIT, m_SpriteId, false);
		// Only a result of 1 creates the model and moves on; 0 and 2 leave LOAD_ASSET requested,
		// so the read request is repeated next frame.
		switch( nReqRet )
		{
		case 0:
			break;
		case 1:
			Load();
			StepReq = eSTEP.INIT_WAIT;
			break;
		case 2:
			break;
		}
	}
	/// <summary>
	/// 初期化待ち.
	/// </summary>
	private void initWait()
	{
		// 初期化完了.
		StepReq = eSTEP.MAIN_LOOP;
	}
	/// <summary>
	/// 終了開始(自分で呼ぶことことは考えにくい).
	/// </summary>
	private void exitStart()
	{
		// 演出も消えるべきなのでUnload()する.
		Unload();

		StepReq = eSTEP.EXIT_WAIT;
	}
	/// <summary>
	/// 終了待ち.
	/// </summary>
	private void exitWait()
	{
		Step		= eSTEP.NONE;
		StepReq		= eSTEP.NONE;
		m_CntStep	= -1;
	}
	/// <summary>
	/// メインループ.
	/// </summary>
	private void mainLoop()
	{
	}

	/// <summary>
	/// ロード.
	/// </summary>
	private void Load()
	{
		GameObject loaded = AssetBundleData.InitData(AssetBundleDef.eKind.MOD_SPIRIT, m_SpriteId) as GameObject;
		m_Model = Model.Create(loaded, "0");
		m_Model.Layer = 17;
		// A new model starts disabled and hidden and stays so until SetDisp or a change of the
		// parent flag sets it.
		m_Model.Enable = false;
		m_Model.Visible = false;
	}
	/// <summary>
	/// アンロード.
	/// </summary>
	private void Unload()
	{
		if(m_Model != null)
		{
			Model.Delete(m_Model);
			m_Model = null;
		}

		AssetBundleData.SetDeleteData(AssetBundleData.GetAssetDataNo(AssetBundleDef.eKind.MOD_SPIRIT, m_SpriteId), true, false);
		m_SpriteId = -1;

		UnityTool.GC_Collect(GetType().FullName, false);
	}

	/// <summary>
	/// 初期化開始.
	/// </summary>
	public void Init(int id)
	{
		int nMax = AssetBundleData.GetAssetDataNum(AssetBundleDef.eKind.MOD_SPIRIT);
		// An id outside 1 to nMax-1 is ignored: the step stays NONE, no model is created and
		// LoadFlg stays false.
		if( id > 0 && id < nMax )
		{
			initStart(id);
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
	public void SetFinish()
	{
		exitStart();
	}
	/// <summary>
	/// 終了確認.
	/// </summary>
	public bool IsFinishEnd()
	{
		return StepReq == eSTEP.NONE;
	}

	/// <summary>
	/// 表示フラグ設定.
	/// </summary>
	public void SetDisp(bool visible)
	{
		m_Visible = visible;
		if( m_Model != null )
		{
			m_Model.Enable = (m_ParentVisible) ? visible : false;
			m_Model.Visible = (m_ParentVisible) ? visible : false;
		}
	}

// 列挙.
	// ステップ.
	private enum eSTEP
	{
		NONE	= 0,

		LOAD_ASSET,				// 素材ロード.

		INIT_WAIT,				// 初期化待ち.

		MAIN_LOOP,				// メインループ.

		EXIT_WAIT,				// 終了待ち.

		NUM,
	};
}
