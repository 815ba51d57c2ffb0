/// <summary>
/// 武器MAX化
/// </summary>
public class ComDisp2DWeaponMax
{
    /// <summary>
    /// Only the field's starting value, because the constructor always overwrites m_Layer with its
    /// argument.
    /// </summary>
    const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;

    /// <summary>
    /// 入力タイプ
    /// </summary>
    public enum eInputType
    {
        NONE = 0,	// なし
        EXIT,		// 終了
    }


    // ------------------------
    // メンバ変数
    // ------------------------
    // 引数
    VillageMain m_Main;						// メインモジュール

    Render2DManager.eLayer m_Layer = DEFAULT_LAYER;	// 描画レイヤー

    // ワーク
    Layout2TouchManager m_TouchManager;		// タッチマネジャ
    LayoutItemCollector m_LayoutItemCollector;	// レイアウトアイテムコレクター(選択ウィンドウ管理用)

    WeaponMaxTool.WeaponMaxWorkData m_Work_Data;		// ワークデータ
    WeaponMaxCallBack m_Work_CallBack;					// ワーク用コールバック

    CallBackResultData m_Work_ResultData;

    // アセットバンドルデータ
    DataReferenceItem m_DataReferenceItem;			// アセットバンドルの参照

    // 制御用
    bool m_DispReq;							// 表示リクエスト
    bool m_UnDispReq;						// 非表示リクエスト
    bool m_DispFg;							// 表示中
    int m_SubStep;							// サブステップ
    eInputType m_InputType;					// 入力タイプ


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ComDisp2DWeaponMax(Render2DManager.eLayer a_layer, VillageMain a_main)
    {
        m_Main = a_main;
        // A null main falls back to VillageDefine.VillageMain. InitStart needs it for its
        // SoundMain.
        if (m_Main == null)
        {
            m_Main = VillageDefine.VillageMain;
        }

        m_Layer = a_layer;
        m_TouchManager = null;
        m_LayoutItemCollector = null;
        m_Work_Data = null;
        m_Work_CallBack = null;
        m_Work_ResultData = null;
        m_DispReq = false;
        m_UnDispReq = false;
        m_DispFg = false;

        // Keyed by ToString(). This class does not override it, so the key is the type name.
        // ContMain starts and ends the reference around each display.
        m_DataReferenceItem = new DataReferenceItem(ToString());
    }

	/// <summary>
	/// 稼働チェック
	/// </summary>
    public bool IsBusy
    {
        get
        {
            // Busy from SetDispReq until ContMain has seen the window view finish and cleared
            // m_DispFg.
            if (m_DispReq || m_DispFg) { return true; }
            return false;
        }
    }


    /// <summary>
    /// 入力タイプの取得・設定
    /// </summary>
    public ComDisp2DWeaponMax.eInputType InputType
    {
        get
        {
            return m_InputType;
        }
        set
        {
            m_InputType = value;
        }
    }

    /// <summary>
    /// ダイアログタイプの取得・設定
    /// </summary>
    public void SetDialogType(WeaponMaxTool.DialogType a_dialogtype)
    {
        // m_Work_Data only exists between InitStart and SetFinish, so this must be called inside
        // that span.
        m_Work_Data.m_DialogType = a_dialogtype;
    }

    /// <summary>
    /// レイヤーの設定
    /// </summary>
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_Layer = a_layer;
    }

	/// <summary>
	/// 初期化開始
	/// </summary>
	public WeaponMaxTool.WeaponMaxWorkData InitStart()
	{
		// タッチマネジャ生成
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;

		// レイアウトアイテムコレクター生成
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain(null);

		// ワークデータ生成
        m_Work_Data = new WeaponMaxTool.WeaponMaxWorkData();

        // ワーク用コールバック生成
		m_Work_CallBack = new WeaponMaxCallBack(WeaponMaxCallBack.eMode.Window);
        // The callback shares the work data returned to the caller, along with the collector and
        // touch manager created just above.
        m_Work_CallBack.Init(m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain);


		// 制御用初期化
		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;

		return m_Work_Data;
	}

	/// <summary>
	/// 初期化完了
	/// </summary>
	public void SetFinish()
	{
		// ワーク用コールバック破棄
		m_Work_CallBack.Release();
		// Assumes InitStart ran first, because m_Work_CallBack is used without a null check.
		m_Work_CallBack = null;

		// ワーク用リザルト破棄
		m_Work_ResultData = null;

		// ワークデータ破棄
		m_Work_Data = null;


		// 制御用初期化
		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;
	}

	/// <summary>
	/// メインの継続処理
	/// </summary>
    public void ContMain()
    {
		// DLリトライ
		if (URLRequestManager.RetryDialogFg)
		{
			// While the download retry dialog is flagged, this is set on every ContMain call.
			Fader.MustDisable = true;
		}



		// 非表示状態？
		if (!m_DispFg)
		{
			// 表示リクエストあり？
			if (m_DispReq)
			{
				// 制御用初期化
				m_DispReq = false;
				// The request is used up here. A new result object is created for each display and
				// passed to the callback in step 0.
				m_DispFg = true;

				// 資源の参照を開始
				DataReferenceCounter.StartReference(m_DataReferenceItem);

            
				// ワーク用リザルト生成
				m_Work_ResultData = new CallBackResultData();


				// サブステップ初期化
				m_SubStep = 0;

				// アセットバンドルのロード開始
				m_DataReferenceItem.LoadAssetBundle_Start();
			}
		}
		// 表示状態？
		else
		{
			// Step 0 polls the asset bundle load until it reports done, then starts the window
			// view. Step 1 waits for that view to stop being busy, then sets EXIT and ends the
			// resource reference.
			switch (m_SubStep)
			{
				// アセットバンドルのロード更新
			case 0:
                // Returns false while still loading, so this step repeats on later calls. The
                // retry flag also sets Fader.MustDisable during the wait.
                if (!m_DataReferenceItem.LoadAssetBundle_Update())
				{
					// DLリトライ
					if (AssetBundleData.RetryDialogFg)
					{
						Fader.MustDisable = true;
						break;
					}
					break;
				}

				m_Work_CallBack.SetLayer_WeaponMaxDisp_View(m_Layer);
				m_Work_CallBack.Req_WeaponMaxDisp_View(m_Work_ResultData);


				// サブステップ更新
				m_SubStep++;
				break;

				// 汎用ウィンドウ表示中制御
			case 1:
				if (!m_Work_CallBack.IsBusy_WeaponMaxDisp_View(true))
				{
					// 制御用初期化
					m_DispFg = false;
		
					// 入力タイプ設定
					m_InputType = eInputType.EXIT;
		
					// 資源の参照を終了
					DataReferenceCounter.EndReference(m_DataReferenceItem);
				}
				else
				{
					// 消去リクエスト中？
					if (m_UnDispReq)
					{
						// While the view is busy, an erase request is only cleared here.
						m_UnDispReq = false;		// 強い処理なので再度リクエストする必要あり
					}
				}
				break;
			}
		}


		// ワーク用コールバックあり？
		if (m_Work_CallBack != null)
		{
			// ワーク用コールバックのメイン継続
			m_Work_CallBack.ContMain(true);
		}
    }

	/// <summary>
	/// 表示要求
	/// </summary>
	public void SetDispReq()
	{
		// A new display request also cancels any pending erase request.
		m_DispReq = true;
		m_UnDispReq = false;
	}

	/// <summary>
	/// 消去要求
	/// </summary>
	public void SetEraseReq()
	{
		m_UnDispReq = true;
	}

	/// <summary>
	/// ウィンドウ用GUIのメイン継続処理
	/// </summary>
    public void ContGuiMain()
    {
		// ワーク用コールバックあり？
		if (m_Work_CallBack != null)
		{
			// ワーク用コールバックのGUIメイン継続
			m_Work_CallBack.ContGuiMain();
		}
    }

}
