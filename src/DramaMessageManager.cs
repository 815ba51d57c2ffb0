/*
 * Maps message file names to their index at initialisation and serves text from one default
 * message set. ContMain runs the same request-then-apply step machine as the other drama managers.
 * After the step handler, it keeps calling Load for a requested set each frame until ComMessage
 * reports it complete, then makes it the default. ReqLoadMsg chooses the set by group name, and
 * GetMsg reads a label from the default set and fills in placeholders. Exit clears the map and
 * both message ids, while reset only rebuilds the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class DramaMessageManager
{
// 公開変数.
	// 終了タイプ.
	public enum eFINISH_TYPE
	{
		NORMAL = 0,	// 特に無し.
		FADE_IN,	// フェードイン終了後に終了.
		FADE_OUT,	// フェードアウト終了後に終了.
	}
// ローカル変数.
	// メッセージグループリスト.
	private Dictionary<string, int>	m_DicMsgGroupList = null;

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

	private int	m_StepCnt	= -1;

	/// <summary>
	/// -1 in either id means none: m_DefaultLoadMsg is the set GetMsg reads, and m_ReqLoadMsgId is
	/// a set still loading.
	/// </summary>
	private int m_DefaultLoadMsg = -1;
	private int m_ReqLoadMsgId = -1;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public DramaMessageManager()
	{
		m_DicMsgGroupList = new Dictionary<string, int>();
	}

	/// <summary>
	/// シーン開始時処理.
	/// </summary>
	public void ContChangeScene()
	{
		m_DicMsgGroupList = new Dictionary<string, int>();
	}
	/// <summary>
	/// プレビューメイン.
	/// </summary>
	public void ContMain()
	{
		// ステップが変わったら最初にフレーム数を１にして欲しいので、-1を代入しておいて、下のフレーム更新で１になるように.
		// -1を入れておいてRESET処理が入ると、RESET処理→main_loop（ここ）→カウンターアップ（ここ）となる.
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		switch( m_Step )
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

		// This is retried every frame whatever the step; a failed or unfinished load leaves the
		// request in place, and only COMP promotes it to the default.
		if( m_ReqLoadMsgId != -1 )
		{
			if( Load((ComMessage.eMesData)m_ReqLoadMsgId) )
			{
				m_DefaultLoadMsg = m_ReqLoadMsgId;
				m_ReqLoadMsgId = -1;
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
	/// 初期化開始.
	/// </summary>
	private void initStart()
	{
		// Keys are overwritten rather than cleared first, so a reset keeps the entries from the
		// earlier run.
		string[] fname = ComMessage.MsgFileName;
		for(int i = 0; i < fname.Length; i++)
		{
			m_DicMsgGroupList[fname[i]] = i;
		}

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
			return;
		}
		if( m_FinishType == eFINISH_TYPE.FADE_OUT && !Fader.ChkFadeOut() )
		{
			return;
		}

		m_StepReq = eSTEP.EXIT_WAIT;
	}
	/// <summary>
	/// 終了待ち.
	/// </summary>
	private void exitWait()
	{
		// Runs on the frame after the exit request passes its fade check, since there are no child
		// objects to wait on.
		m_DicMsgGroupList.Clear();
		m_DefaultLoadMsg = -1;
		m_ReqLoadMsgId = -1;

		m_Step		= eSTEP.NONE;
		m_StepReq		= eSTEP.NONE;
		m_StepCnt	= -1;

		m_ReqInitFlg = false;
		m_ReqResetFlg = false;
	}
	/// <summary>
	/// リセット開始.
	/// </summary>
	private void resetStart()
	{
		// Reset skips the exit steps: the map and the loaded ids are kept, and resetWait only
		// rebuilds the map before initialisation resumes.
		m_StepReq = eSTEP.RESET_WAIT;
	}
	/// <summary>
	/// リセット待ち.
	/// </summary>
	private void resetWait()
	{
		initStart();
	}
	/// <summary>
	/// メインループ.
	/// </summary>
	private void mainLoop()
	{
	}

	private bool Load(ComMessage.eMesData type)
	{
		// Anything other than COMP, FAILE included, returns false so that the caller tries again
		// on a later frame.
		ComMessage.eLoadStep resLoad = ComMessage.ContLoadData(type, ComOption.Language);
		switch(resLoad)
		{
		case ComMessage.eLoadStep.COMP:
			return true;
		case ComMessage.eLoadStep.FAILE:
			// 読み込みリトライ.
			break;
		}

		return false;
	}

	/// <summary>
	/// 初期化開始.
	/// </summary>
	public void InitStart()
	{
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
		return m_StepReq == eSTEP.MAIN_LOOP;
	}

	/// <summary>
	/// 終了開始.
	/// </summary>
	public void SetFinish(eFINISH_TYPE type = eFINISH_TYPE.NORMAL)
	{
		if(m_ReqFinishFlg == false && m_ReqResetFlg == false)
		{
			m_ReqFinishFlg = true;

			m_FinishType = type;
			exitStart();
		}
	}
	/// <summary>
	/// 終了確認.
	/// </summary>
	public bool IsFinishEnd()
	{
		return m_StepReq == eSTEP.NONE;
	}

	/// <summary>
	/// データのリセット.
	/// </summary>
	public void SetReset()
	{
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
		return m_StepReq == eSTEP.MAIN_LOOP;
	}

	public void ReqLoadMsg(string group)
	{
		// Requests made before MAIN_LOOP is requested are dropped, not queued.
		if (IsInitEnd() == false)
		{
			return;
		}

		// Both ids are cleared first, so an unknown group leaves no default set, and GetMsg then
		// returns null.
		m_ReqLoadMsgId = -1;
		m_DefaultLoadMsg = -1;

		int type = -1;
		if(m_DicMsgGroupList.TryGetValue(group, out type) == false)
		{
			return;
		}

		if(ComMessage.IsExist((ComMessage.eMesData)type) == true)
		{
			// ロード済みならそれをデフォメッセージファイルとして利用.
			m_DefaultLoadMsg = type;
		}
		else
		{
			// 今回指定されたメッセージをロードする.
			m_ReqLoadMsgId = type;
			// The result of this first Load is ignored; ContMain keeps calling Load and sets the
			// default once a call there returns true.
			Load((ComMessage.eMesData)m_ReqLoadMsgId);
		}
	}
	public bool IsLoadMsg()
	{
		if( IsInitEnd() == false || m_DefaultLoadMsg == -1 )
		{
			return false;
		}

		// Asks ComMessage again, so this reports false while the default set's data is not
		// present.
		return ComMessage.IsExist((ComMessage.eMesData)m_DefaultLoadMsg);
	}

	/// <summary>
	/// メッセージ取得.
	/// </summary>
	public string GetMsg(string label, DramaVariable var, string debugMsg = "")
	{
		if( IsInitEnd() == false )
		{
			// This fixed text is returned instead of null until initialisation has requested
			// MAIN_LOOP.
			return "Message Manager is UNDER CONSTRUCTION";
		}

		string text = null;
		if(m_DefaultLoadMsg == -1)
		{
			return null;
		}

		// メッセージを出力.
		text = ComMessage.GetText((ComMessage.eMesData)m_DefaultLoadMsg, label);
		if(text==null)return null;

		// 置き換え.
		text = text.Replace("%PN%", ComUser.UserName);
		text = text.Replace("%S%", var.ComStr);
		text = text.Replace("%I%", var.ComInt.ToString());
		text = text.Replace("{%0}", debugMsg);

		return text;
	}

	public string GetName(string label)
	{
		if( IsInitEnd() == false )
		{
			return "Message Manager is UNDER CONSTRUCTION";
		}

		string data = string.Empty;

		// ラベルからキャラIDを取得.
		// 01:SPなのでチャラクターIDにして2桁からに変換.
		int id = int.Parse(label.Substring(2));
		ParamChara param = ParamCommon.GetCharaFromCharaId(id);
		if(param != null)
		{
			data = param.GetName();
		}

		return data;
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
