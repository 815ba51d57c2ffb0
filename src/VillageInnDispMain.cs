/// <summary>
/// Owns the inn screen's display object and the textures it needs, and steps it through its life
/// cycle. The constructor creates a VillageInnDispBase and registers the inn, icon and face-icon
/// textures and UV lists with a VillageTextureAssetLoader, which LoadAsset then loads. Init starts
/// the base's setup, and ContMain runs its own step and then drives the base every frame. Once the
/// base reports init end, the parent's visitor list is handed to it. SetFinish tears the base down,
/// and exitWait then releases the textures. Button requests from the base are forwarded to the
/// VillageInnMain parent, and the remaining setters pass straight through to the base.
/// </summary>
public class VillageInnDispMain {
    //! ステップ
    private enum eStep {
        NONE = 0, //!< なし
        INIT_WAIT, //!< 初期化待ち
        MAIN_LOOP, //!< メイン
        EXIT_WAIT, //!< 終了待ち

        NUM
    };

    //! リクエスト
    public enum eRequest {
        NONE = 0,
    };

    //----------------------------------------------------------------------
    // メンバ変数
    //----------------------------------------------------------------------
    private Render2DManager.eLayer			m_DrawLayer;
    private VillageInnMain                  m_Parent;

    private VillageInnDispBase				m_ScreenBuildBase;
    private eStep							m_Step      =eStep.NONE;
    private eStep							m_StepReq   =eStep.NONE;
    /// <summary>
    /// Reset to -1 on every step change, as in the base class.
    /// </summary>
    private int								m_CntStep   =-1;  //ステップ変化カウント
    private VillageTextureAssetLoader		m_TALoader;

    //----------------------------------------------------------------------
    /**
     *  コンストラクタ
     */
    public VillageInnDispMain(VillageInnMain parent, Render2DManager.eLayer layer) {
        m_Parent = parent;
        m_DrawLayer = layer;

        //表示物登録
        m_ScreenBuildBase = new VillageInnDispBase(this, m_DrawLayer);

        //Textureのロードを登録
        m_TALoader = new VillageTextureAssetLoader(ToString());

        //読み込み
        m_TALoader.AddLoadLayoutTexture("inn_pack");						// INN
        // These are the textures and UV lists that the base's initStart and layouts name; they
        // stay referenced until exitWait or ContChangeScene ends the reference.
        m_TALoader.AddLoadLayoutTexture("common_const_ico_pack");			// OPTION
        m_TALoader.AddLoadLayoutUvList("common_const_ico_pack_uvlist");		// OPTION  
        m_TALoader.AddLoadLayoutTexture("ico_chr_a01_pack"); 				// 顔アイコン
        m_TALoader.AddLoadLayoutUvList("ico_chr_a01_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("ico_chr_a02_pack");
        m_TALoader.AddLoadLayoutUvList("ico_chr_a02_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("ico_aigis_a01_pack"); 				// 顔アイコン
        m_TALoader.AddLoadLayoutUvList("ico_aigis_a01_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("ico_aigis_a02_pack");
        m_TALoader.AddLoadLayoutUvList("ico_aigis_a02_pack_uvlist");
    }

    //----------------------------------------------------------------------
    /**
     *  ステップ変更
     */
    private eStep Step {
        get { return m_Step; }
        set { m_Step=value; }
    }

    //----------------------------------------------------------------------
    /**
     *  リクエスト変更
     */
    private eStep StepReq {
        get { return m_StepReq; }
        set { m_StepReq =value; }
    }

    public VillageDisp2DCommonHeader CommonHeader {
        get { return m_ScreenBuildBase.CommonHeader; }
    }

    //----------------------------------------------------------------------
    /**
     * シーン切り替え関係のみでクリアする変数群
     */
    public void ContChangeScene() {
        // The base is released first, then texture references are ended and unloaded. A garbage
        // collection follows everywhere except Android.
        m_ScreenBuildBase.ContChangeScene();
        m_ScreenBuildBase = null;
        // Textureのロードを解除
        m_TALoader.EndReference();
        m_TALoader.Unload();
        m_TALoader = null;

        if (!AppEnv.ChkAndroid()) {
            UnityTool.GC_Collect(GetType().FullName, false);
        }
    }

    //----------------------------------------------------------------------
    /**
     *  メイン制御
     */
    public void ContMain() {
        // ポップアップステップ制御
        if( Step != StepReq) {
            Step = StepReq;
            m_CntStep =-1;
        }
        // カウント
        Utility.AddCount(ref m_CntStep,1);

        switch( Step ) {
        case eStep.INIT_WAIT: //シーン初期化待ち
            initWait();
            break;
        case eStep.MAIN_LOOP: //メイン
            mainLoop();
            break;
        case eStep.EXIT_WAIT: //シーン出待ち
            exitWait();
            break;
        }
        // The base is driven every frame, whatever this class's step, and always after the step
        // logic.
        m_ScreenBuildBase.ContMain();
    }

    //----------------------------------------------------------------------
    /**
     *  ポップアップGUI制御
     */
    public void ContGuiMain() {
        if (m_ScreenBuildBase != null) {
        	m_ScreenBuildBase.ContGuiMain();
        }
    }

    //----------------------------------------------------------------------
    /**
     *  初期化開始
     */
    private void initStart() {
        // Both Init and this method request INIT_WAIT. The screen is shown and touch enabled right
        // after the base has built its units.
        m_ScreenBuildBase.Init();
        StepReq = eStep.INIT_WAIT;
        //データ処理
        SetDisp( true );
        SetUIC( true );
    }

    //----------------------------------------------------------------------
    /**
     *  初期化待ち
     */
    private void initWait() {
        // Waits for the base's init, then passes the parent's visitor list once; MAIN_LOOP takes
        // effect on the next frame.
        if (!m_ScreenBuildBase.IsInitEnd()) {
            return;
        }
        m_ScreenBuildBase.SetDataList(m_Parent.VisitorList, m_Parent.VisitorListNum);
        StepReq = eStep.MAIN_LOOP;
    }

    //----------------------------------------------------------------------
    /**
     *  終了開始
     */
    private void exitStart() {
        //データ処理
        m_ScreenBuildBase.SetFinish();
    }

    //----------------------------------------------------------------------
    /**
     *  終了待ち
     */
    private void exitWait() {
        // Textures are released only after the base has finished with them, and unused assets are
        // unloaded afterwards. Resetting to NONE makes IsFinishEnd true at once.
        if (!m_ScreenBuildBase.IsFinishEnd()) {
            return;
        }

        // Textureのロードを解除
        m_TALoader.EndReference();
        m_TALoader.Unload();

        ResourceManager.Instance.UnloadUnusedAssets();

        Step = eStep.NONE;
        StepReq = eStep.NONE;
        m_CntStep = -1;
    }

    //----------------------------------------------------------------------
    /**
     *  メイン処理中
     */
    private void mainLoop() {
    }

    //----------------------------------------------------------------------
    /**
     *  リソースロード
     */
    public bool LoadAsset() {
        // Textureのロード
        if (m_TALoader.LoadAndReference()) {
            // Returns true only when the loader's LoadAndReference reports true.
            return true;
        }
        return false;
    }

    //----------------------------------------------------------------------
    /**
     *  初期化開始
     */
    public void Init() {
        initStart();
        StepReq = eStep.INIT_WAIT;
    }

    //----------------------------------------------------------------------
    /**
     *  初期化終了確認
     */
    public bool IsInitEnd() {
        // True as soon as initWait requests MAIN_LOOP, which happens in the same call that hands
        // over the visitor list.
        return StepReq==eStep.MAIN_LOOP;
    }

    //----------------------------------------------------------------------
    /**
     *  ダイアログ終了
     */
    public void SetFinish() {
        exitStart();
        StepReq=eStep.EXIT_WAIT;
    }
    
    //----------------------------------------------------------------------
    /**
     *  ダイアログ終了確認
     */
    public bool IsFinishEnd() {
        return StepReq==eStep.NONE;
    }

    //----------------------------------------------------------------------
    /**
     *  表示設定
     */
    public void SetDisp(bool visible) {
        m_ScreenBuildBase.SetDisp(visible);
    }

    //----------------------------------------------------------------------
    /**
     *  入力設定
     */
    public void SetUIC( bool enable ) {
        m_ScreenBuildBase.SetUIC( enable );
    }

    //----------------------------------------------------------------------
    /**
     * SetFunds e
     */
    public void SetFunds( int funds ) {
        m_ScreenBuildBase.SetFunds( funds );
    }

    public void SetRecoverFundsDisable() {
        m_ScreenBuildBase.SetRecoverFundsDisable();
    }

    public void SetNoVisitorDisp() {
        m_ScreenBuildBase.SetNoVisitorDisp();
    }

    public void SetDataListClear() {
        m_ScreenBuildBase.SetDataListClear();
    }

    public void SetDataListDisp(bool disp) {
        m_ScreenBuildBase.SetDataListDisp(disp);
    }


    //----------------------------------------------------------------------
    /**
     * 終了ボタン
     */
    public void ReqExit() {
		// Each Req method forwards to the VillageInnMain parent when one is set. The base calls
		// ReqFunds from its funds button and the others from header buttons.
		if (m_Parent != null) {
       		m_Parent.ReqExit();
		}
    }

    //----------------------------------------------------------------------
    /**
     * ファンド受け取りボタン
     */
    public void ReqFunds() {
		if (m_Parent != null) {
			m_Parent.ReqFunds();
		}
    }

    //----------------------------------------------------------------------
    /**
     * ゴールド表示押下
     */
    public void ReqGold() {
		if (m_Parent != null) {
			m_Parent.ReqGold();
		}
	}

    //----------------------------------------------------------------------
    /**
    * 精錬素材表示押下
    */
    public void ReqMaterial() {
		if (m_Parent != null) {
			m_Parent.ReqMaterial();
		}
	}

    //----------------------------------------------------------------------
    /**
    * 魔石表示押下
    */
    public void ReqMagStone() {
		if (m_Parent != null) {
			m_Parent.ReqMagStone();
		}
	}
}
