/*
 * Startup scene that waits for login data, then moves on to the title scene. SceneDef maps each
 * eSceneId to a scene name by array index. DoAwake sets m_GetLoginDataFg to 0 on web player and
 * standalone builds and raises it as login values arrive, either through GetLoginKeyFromWeb1/2 or
 * from command-line flags; other platforms keep its starting value of 2. DoAwake also sets the
 * frame rate and the static init flags, DoStart loads options and starts the network, and DoUpdate
 * calls NextScene for the title once the flag is nonzero.
 */
using System;
using UnityEngine;

public class SceneDef {
	/// <summary>
	/// Holds only a scene name; m_SceneTbl is indexed by eSceneId.
	/// </summary>
	public struct SceneInfo {
		public string m_Name;

		public SceneInfo(string name) {
			m_Name = name;
		}
	}
		
	// シーンID.
	public enum eSceneId {
		START_UP = 0, // 起動.
		MODE_TITLE, // タイトル.
		MODE_TUTO_INTRO, // チュートリアルイントロ.
		MODE_VILLAGE, // 村.
		MODE_BATTLE, // バトル.
		MODE_ERROR_PAGE, // エラーページシーン.    
		
		/// <summary>
		/// NUM is 6, the length of m_SceneTbl; a new id needs a new table entry at the same
		/// position.
		/// </summary>
		NUM // シーンの数.
	}
	
	/// <summary>
	/// Entry order must match eSceneId: for example, index 3, MODE_VILLAGE, maps to Village.
	/// </summary>
	public static SceneInfo[] m_SceneTbl = new SceneInfo[]
	{
		new SceneInfo("StartUp"),
		new SceneInfo("Title"),
		new SceneInfo("TutorialIntro"),
		new SceneInfo("Village"),
		new SceneInfo("Battle"),
		new SceneInfo("ErrorPage"),
	};
}

/// <summary>
/// 起動シーン.
/// </summary>
public class StartUpScene : SceneGame
{
    /// <summary>
    /// DoUpdate only tests for zero, so any nonzero count lets the scene move on; starting at 2,
    /// platforms other than web player and standalone leave on their first update.
    /// </summary>
    private int m_GetLoginDataFg = 2;
	//------------------------------------------
	// 初期化
	//------------------------------------------
	// 
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void DoAwake()
	{
        // WEBからの情報を取得
        // WEBプレイヤーだったら
        if (AppEnv.ChkWebPlayer())
        {
            // ExternalCall runs the named JavaScript function on the host page; the two public
            // GetLoginKeyFromWeb methods below store the keys and raise the flag.
            Application.ExternalCall("SendLoginKeyToUnity");
            // Zero holds DoUpdate back until a key arrives; the first of the two callbacks is
            // enough for it to leave.
            m_GetLoginDataFg = 0;
        }
        else if (AppEnv.ChkStandAlone())
        {
            m_GetLoginDataFg = 0;    // コマンドラインからの取得

            // コマンドライン引数を取得
            string[] cmds = System.Environment.GetCommandLineArgs();
            
            // Element 0 is the program path, so this needs at least one real argument.
            if (cmds != null && cmds.Length >= 2)
            {
                // Defaults used when no _S flag follows: protocol 10800 and access type 4, the
                // same as _S with an unrecognized value.
                AppEnv.SetProtocolVerNo(10800);
                ComOption.AccessType = 4;
                HttpAdrData.SetAccessType((HttpAdrData.eAccessType)ComOption.AccessType);
                // 引数の数だけ回す
                for (int i = 0; i < cmds.Length; i++)
                {
                    // Each flag takes the next argument as its value, and i++ skips it. The later
                    // checks in the same pass then test that value, not a new flag. Only _L, _T
                    // and _H raise the count, so a command line with just _S or _W leaves it at 0,
                    // and the scene waits.
                    if (cmds[i] == "_L")
                    {
                        ComOption.LoginId = cmds[i + 1];
                        ComUser.LoginId = cmds[i + 1];
                        ComUser.DebugUserLoginFg = true;
                        i++;
                        m_GetLoginDataFg++;
                    }
                    if (cmds[i] == "_T")
                    {
                        // Y stores 2 in WebPlayerString[1] and any other value stores 1; slot 1 is
                        // the one GetLoginKeyFromWeb2 fills on the web player.
                        if (cmds[i + 1] == "Y")
                        {
                            ComUser.WebPlayerString[1] = "2";
                        }
                        else
                        {
                            ComUser.WebPlayerString[1] = "1";
                        }
                        
                        i++;
                        m_GetLoginDataFg++;
                    }
                    if (cmds[i] == "_H")
                    {
                        // Slot 0, the same slot GetLoginKeyFromWeb1 fills.
                        ComUser.WebPlayerString[0] = cmds[i + 1];

                        i++;
                        m_GetLoginDataFg++;
                    }
                    if (cmds[i] == "_S")
                    {
                        // test gives protocol 310800 and access type 1, stage gives 210800 and 2,
                        // stage2 gives 110800 and 5, apple gives 10800 and 3, and anything else
                        // gives the defaults 10800 and 4.
                        if (cmds[i + 1] == "test")
                        {
                            AppEnv.SetProtocolVerNo(310800);
                            ComOption.AccessType = 1;
                        }
                        else if (cmds[i + 1] == "stage")
                        {
                            AppEnv.SetProtocolVerNo(210800);
                            ComOption.AccessType = 2;
                        }
                        else if (cmds[i + 1] == "stage2")
                        {
                            AppEnv.SetProtocolVerNo(110800);
                            ComOption.AccessType = 5;
                        }
                        else if (cmds[i + 1] == "apple")
                        {
                            AppEnv.SetProtocolVerNo(10800);
                            ComOption.AccessType = 3;
                        }
                        else
                        {
                            AppEnv.SetProtocolVerNo(10800);
                            ComOption.AccessType = 4;
                        }
                        // Applied after each _S, so the last _S on the command line overrides the
                        // default set before the loop.
                        HttpAdrData.SetAccessType((HttpAdrData.eAccessType)ComOption.AccessType);

                        i++;
                    }
                    if (cmds[i] == "_W")
                    {
                        // d, q and p map to ExeServerType 1, 2 and 3; any other value gives 4.
                        if (cmds[i + 1] == "d")
                        {
                            ComOption.ExeServerType = 1;
                        }
                        else if (cmds[i + 1] == "q")
                        {
                            ComOption.ExeServerType = 2;
                        }
                        else if (cmds[i + 1] == "p")
                        {
                            ComOption.ExeServerType = 3;
                        }
                        else
                        {
                            ComOption.ExeServerType = 4;
                        }

                        i++;
                    }
                }
            }
        }
        // 使用するFPS.
        Application.targetFrameRate = AppEnv.GetFrameRate();

        // 静的クラスの初期化.
        this.InitStaticClass();
    }

    /// <summary>
    /// 静的クラスの初期化.
    /// </summary>
    private void InitStaticClass()
    {
        // 静的ロードクラスの初期化.
        ComLoad.m_InitFg = true;
        // 静的メッセージクラスの初期化.
        ComMessage.m_InitFg = true;
        // 禁止ワードリストをロードするか? のフラグ.
        ComNgWord.m_InitFg = true;
        // 静的ボイスクラスの初期化
        ComVoice.m_InitFg = true;
        // 静的TIPSクラスの初期化.
        ComTips.SetDispClearReq();
        // 静的 バトルクラスの初期化.
        ComBattle.m_InitFg = true;
        // バトルdefine.
        BattleDefine.m_InitFg = true;
        // バトルse.
        BattleSeList.m_InitFg = true;
        // ボムドラのスキル使用要求をクリア
        BattleDispState.s_BombDora_UseSkillRequest = false;
        // 村コントローラー入力用.
        VillageMapInput.m_InitFg = true;
        // マップ情報.
        VillageMapTable.m_InitFg = true;
        //チュートリアル用のコントローラー.
        VillageMapContTutoParam.m_InitFg = true;
        // キングダムビュー設定用.
        VillageFaciDispParam.m_InitFg = true;
        // キングダムビューからのコメントセットアップ用.
        VillageHubConv.m_InitFg = true;
        // Last of the flags raised from DoAwake, so all of them are set before DoUpdate can leave
        // the scene.
        PopNews.m_InitFg = true; 
    }


	//------------------------------------------
	// シーン開始.
	//------------------------------------------
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void DoStart()
	{
        // レターボックス
        SystemManager.Instance.SetLetterBoxUse(0, new Color(1.0f, 1.0f, 1.0f, 1.0f),
            "2D/GUITexture/com_let_box",
            "2D/GUITexture/com_let_box");

        // セーブデータのロード
        ComOption.ContLoad();

        NetSystem.InitAll("Net/public", "Net/private");
    }


	//------------------------------------------
	// 更新.
	//------------------------------------------
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void DoUpdate()
	{
        // The scene stays put each frame until login data has arrived.
        if (m_GetLoginDataFg == 0)
        {
            return;
        }

        // iOS・AndroidではUUIDを使用する.
        if (AppEnv.ChkIos() || AppEnv.ChkAndroid())
        {
            // Set before leaving for the title, only on iOS and Android.
            ComUser.UseUuidFg = true;
        }

        // 強制的にアクセスタイプを固定.
        HttpAdrData.SelectAccessType = false;

        // ステート作成.
        base.NextScene(SceneDef.eSceneId.MODE_TITLE);
    }


	//------------------------------------------
	// シーン終了.
	//------------------------------------------
	/// <summary>
	/// Do the next scene.
	/// </summary>
	/// <returns>The next scene.</returns>
	/// <param name="next">Next.</param>
	protected override bool DoNextScene(string next)
	{
		// 今回は何もしない.

		return true;
	}


	//------------------------------------------
	// コントロール.
	//------------------------------------------
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	protected override void DoOnGUI()
	{
	}

    /// <summary>
    /// Puts the first key from the host page into slot 0 and raises the flag; this call alone lets
    /// DoUpdate move on.
    /// </summary>
    public void GetLoginKeyFromWeb1(string st1)
	{
        ComUser.WebPlayerString[0] = st1;

        m_GetLoginDataFg++;
	}

    /// <summary>
    /// Puts the second key into slot 1, the slot _T fills on standalone builds, and raises the
    /// flag.
    /// </summary>
    public void GetLoginKeyFromWeb2(string st1)
	{
        ComUser.WebPlayerString[1] = st1;

        m_GetLoginDataFg++;
	}
}
