//============================================================================
///**
// *  @file   BattleScene.cs
// */
//============================================================================
//----------------------------------------------------------------------------
/**
*  @brief      バトルシーン
*/
//----------------------------------------------------------------------------
public class BattleScene : SceneGame
{

    //============================================================================
    /**
     * 次のシーンに指示出すためのenum
     */
    //============================================================================
    public enum eNextScene : int
    {
        NONE = 0,

        VILLAGE,    // 村へ戻る
        DEBUG_MENU, // デバッグメニューへ戻る

        NUM,
    }
    //============================================================================

    //============================================================================
    /**
     * Constant Define
     */
    //============================================================================
    private const int SCENE_START_WAIT_FRAME = 5;   // バトル準備に必要なフレーム数
    //============================================================================

    private BattleMain		m_BattleMain;		// バトルのメインクラス

    private eNextScene m_NextSceneReq;  // 次のシーンへの移行要求
    private int m_NextSceneCnt;         // 次のシーンへの移行準備カウント
    private int m_CntStart;             // スタート時用カウント
    /// <summary>
    /// This is the number of frames DoUpdate waits before it creates the battle, taken from
    /// SCENE_START_WAIT_FRAME in DoAwake.
    /// </summary>
    private int m_CntWaitMax;           // スタート時用カウント
    //--------------------------------------------------
    // NextScene_Fg
    //--------------------------------------------------
    private bool    m_NextSceneFg;
    /// <summary>
    /// Once a transition is requested this stays true, because nothing in this class sets it back
    /// to false, so SetNextSceneReq ignores later requests.
    /// </summary>
    public bool     NextSceneFg {
                        get {
                            return m_NextSceneFg;
                        }
                    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      初期化処理
    */
    //----------------------------------------------------------------------------
    protected override void DoAwake()
    {
        m_CntWaitMax = SCENE_START_WAIT_FRAME;  // バトルが始まるまで、数フレーム待つ
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      シーンの遷移開始時の処理(フェードアウトを始める)
    */
    //----------------------------------------------------------------------------
    protected override void DoChangeScene()
    {
        // m_BattleMain stays null until InitStart runs, so a scene change during the startup wait
        // skips this call.
        if( m_BattleMain != null )
        {
            m_BattleMain.ContChangeScene();
        }
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      開始処理
    */
    //----------------------------------------------------------------------------
    protected override void DoStart()
    {
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      シーンの準備を開始
    */
    //----------------------------------------------------------------------------
    private void InitStart()
    {        
        // 参照カウンタのリセット(リストにある参照データを参照中扱いにする)
        DataReferenceCounter.ResetList();
        // 参照されていないデータを、1度アンロードしておく
        DataReferenceCounter.UnloadUnReferenceData(
            DataReferenceCounter.UnReferenceType.Ingame, // クエスト内で使われるデータなので
            false); // 強制アンロードフラグ

        //バトルデータの生成
        m_BattleMain = new BattleMain(this);
        //エフェクトマネージャーの生成
        SingletonMonoBehaviour<EffectManager>.Create();
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      更新時の処理
    */
    //----------------------------------------------------------------------------
    protected override void DoUpdate()
    {
		// Steps the start counter. With a wait of 5, frames 1 to 4 return early, frame 5 runs
		// InitStart, and from frame 6 the battle updates every frame.
		Utility.AddCount(ref m_CntStart, 1);
        if (m_CntStart < m_CntWaitMax)
        {
            return;
        }
        // InitStart runs on exactly one frame, and that frame returns without updating, so
        // ContMain first runs on the frame after BattleMain is created.
        if( m_CntStart == m_CntWaitMax )
        {
            InitStart();
            return;
        }

        // The fade-out and scene switch are driven from here, ahead of the battle's own update on
        // the same frame.
        if (m_NextSceneFg)
        {
            ContNextSceneChange();
        }

        m_BattleMain.ContMain();
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      更新時の処理(遅延呼出し）
    */
    //----------------------------------------------------------------------------
    protected override void DoLateUpdate()
    {
        // The <= also skips the InitStart frame, matching DoUpdate, so LateContMain never runs
        // before the first ContMain.
        if (m_CntStart <= m_CntWaitMax)
        {
            return;
        }

        m_BattleMain.LateContMain();
    }

    //----------------------------------------------------------------------------
    /**
     *  @brief      次のシーンに移行
     */
    //----------------------------------------------------------------------------
    protected override bool DoNextScene(string next)
    {
        // Puts the delta time speed back to normal before leaving, so a changed speed is not
        // carried into the next scene.
        ComUpdate.Instance.SetDeltaTimeSpeed(1.0f);

        return true;
    }

    //----------------------------------------------------------------------------
    /**
     *  @brief      終了処理
     */
    //----------------------------------------------------------------------------
    protected override void DoOnDestroy()
    {
        // Deletes the battle only if InitStart created it, and nulling it makes a repeated call
        // skip Delete.
        if( m_BattleMain != null )
        {
            m_BattleMain.Delete();
            m_BattleMain = null;
        }
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      次のシーンへの移行をリクエスト
    */
    //----------------------------------------------------------------------------
    public void SetNextSceneReq(eNextScene next)
    {
        // The first request is kept, and later calls made while a transition is pending are
        // dropped.
        if (m_NextSceneFg)
        {
            return;
        }

        m_NextSceneReq = next;
        m_NextSceneFg = true;
        // Resetting the step counter makes ContNextSceneChange start the fade on its next run.
        m_NextSceneCnt = 0;
    }

    //----------------------------------------------------------------------------
    /**
    *  @brief      次のシーンへの移行準備処理開始
    */
    //----------------------------------------------------------------------------
    private void ContNextSceneChange()
    {
        // Only step 0 starts the fade, and m_NextSceneCnt is not advanced here, so StartFadeOut is
        // called on each frame while the flag is set.
        switch(m_NextSceneCnt)
        {
        case 0:
            Fader.StartFadeOut();
            break;
        }

        // Checks each frame whether the fader reports the fade-out finished, and only then picks
        // the destination.
        if (Fader.ChkFadeOut())
        {
            // A tutorial battle goes to the tutorial intro whatever scene was requested, and both
            // fade flags are OFF because the fade-out has already run here.
            if (ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL)
            {
                // 戦闘クリアのフラグを立てる。
                ComBattle.TutoBattleClearFg = true;

                NextScene(SceneDef.eSceneId.MODE_TUTO_INTRO, eFadeOut.OFF, eFadeIn.OFF, null);
            } else if (m_NextSceneReq == eNextScene.VILLAGE) {
                // A VILLAGE request goes to the village, while DEBUG_MENU and NONE pick no scene
                // here, so the fade-out ends without a switch.
                NextScene(SceneDef.eSceneId.MODE_VILLAGE, eFadeOut.OFF, eFadeIn.OFF, null);
            }
        }
    }
}
