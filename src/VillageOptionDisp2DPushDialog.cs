/// <summary>
/// Shows the push-notification dialog over the option screen and keeps its two switches in step
/// with the server. ContMain is a per-frame step machine. It opens with an animation, fetches the
/// settings once, and waits while the user toggles. On close, it registers a tag through Pnote,
/// sends the settings if they changed, plays a closing animation and returns true. For each type,
/// m_PushSetting holds the last confirmed value in column 0 and the edited value in column 1. The
/// net request objects receive this instance, and PushGroup and PushSetting are exposed publicly.
/// </summary>
public class VillageOptionDisp2DPushDialog
{
	//================================================================================
	// 定数定義.
	private const float                      DIALOG_LAYOUT_ANIME_SEC = 0.15f;

	/// <summary>
	/// These values also serve as the row index of m_PushSetting and m_PushGroup.
	/// </summary>
	public enum ePushSettingType
	{
		MANAGE = 0,		// 編成通知.
		CORPS,			// 出撃編成通知.
		NUM
	}

	/// <summary>
	/// The order matches name_list and eventer: on buttons are at 1–2 and off buttons at 3–4, so
	/// setting type i uses 1+i and 3+i in ContDispUpdate.
	/// </summary>
	private enum eAbLayout
	{
		BUTTON_CLOSE = 0,
		BUTTON_SETTING1_ON,
		BUTTON_SETTING2_ON,
		BUTTON_SETTING1_OFF,
		BUTTON_SETTING2_OFF,
		BUTTON_NUM,			//汎用ボタンの数
		NUM = BUTTON_NUM
	}
	private const int                        LAYOUT_NUM = (int)eAbLayout.BUTTON_NUM;

	private enum eViewText
	{
		SETTING1 = 0,
		SETTING2,
		NUM
	}
	private const int                        VIEW_TEXT_NUM = (int)eViewText.NUM;

	/// <summary>
	/// Most steps advance with m_MainStep + 1, so the declared order is the run order; FINISH goes
	/// back to INIT_START.
	/// </summary>
	private enum eStep
	{
		NONE = -1,

		INIT_START,

		ACCESS_GET_LIST,	//プッシュ一覧取得
		CONT_WAIT,
		ACCESS_SET_PUSH1,	//プッシュ設定1
		ACCESS_SET_PUSH2,	//プッシュ設定2

		CLOSE,

		FINISH,

		NUM,
	}

	/// <summary>
	/// Only MAIN is drawn; OFF and ON only hold the target animation states that are copied into
	/// MAIN.
	/// </summary>
	private enum eLayoutAnime
	{
		MAIN = 0,
		OFF,
		ON,
		NUM,
	}

	//================================================================================
	// メンバ変数.
	private VillageOptionMain                m_OptionMain;
	private VillageOptionDisp2DMain          m_Disp2DMain;
	private FontObject.PrefabObject          m_PrefabFont;	// プレハブフォント.

	private VillageOptionNetGetPushList      m_NetGetPushList;
	private VillageOptionNetSetPush2         m_NetSetPush2;

	private Layout                           m_LayoutBase;
	private Layout[]                         m_LayoutAnime;
	private UICManager                       m_UicManager;
	private BaseUIC[]                        m_BaseUic;
	private AbsoluteLayout[]                 m_AbLayout;
	private ImageButton[]                    m_ViewButton;
	private TextView[]                       m_ViewText;

	private Render2DManager.eLayer           m_Layer;

	private eStep                            m_MainStep      = eStep.NONE;		// メインの状態.
	/// <summary>
	/// Starting at INIT_START, different from NONE, makes the first ContMain call switch steps and
	/// begin opening.
	/// </summary>
	private eStep                            m_MainStepReq   = eStep.INIT_START;	// 要求するメインの状態.
	private int[]                            m_PushGroup;						// グループごとのID
	/// <summary>
	/// Reset to -1 on every step change, so after AddCount the steps treat a count of 0 as their
	/// first pass.
	/// </summary>
	private int                              m_CntMain       = -1;				// メインのカウント.

	/// <summary>
	/// Starts at OFF with m_AnimeRestFrm at 0, the same pair that ends the dialog, so the ON
	/// request must be applied before the finish check in ContMain.
	/// </summary>
	private eLayoutAnime                     m_LayoutAnimeStep    = eLayoutAnime.OFF;
	private eLayoutAnime                     m_LayoutAnimeStepReq = eLayoutAnime.OFF;
	private int                              m_AnimeRestFrm;
	private bool[,]                          m_PushSetting;
	/// <summary>
	/// Never cleared, so later openings skip the fetch and keep the values already in
	/// m_PushSetting.
	/// </summary>
	private bool                             m_GetPushSettingList;				// プッシュ設定のリストを取得済か.
	//================================================================================
	// メソッド定義.
	public VillageOptionDisp2DPushDialog(VillageOptionDisp2DMain parent)	//++
	{
		m_Disp2DMain      = parent;
		m_OptionMain      = m_Disp2DMain.OptionMain;
		m_PushGroup       = new int[(int)ePushSettingType.NUM];
		m_PushSetting     = new bool[(int)ePushSettingType.NUM, 2];
		for (int i = 0; i < (int)ePushSettingType.NUM; ++i)
		{
			// Group ids start at -1, and both columns of every setting start false until the list
			// is fetched.
			m_PushGroup[i]      = -1;
			m_PushSetting[i, 0] = false;
			m_PushSetting[i, 1] = false;
		}
	}

	public int[] PushGroup
	{
		get{ return m_PushGroup; }
		set{ m_PushGroup = value; }
	}

	public bool[,] PushSetting
	{
		get { return m_PushSetting; }
		set { m_PushSetting = value; }
	}

	~VillageOptionDisp2DPushDialog()	//++
	{

	}

	/// <summary>
	/// Called once by VillageOptionDisp2DMain.InitStart with a layer one above the main screen; the
	/// net objects are handed this instance.
	/// </summary>
	public void InitStart(Render2DManager.eLayer layer)	//++
	{

		m_Layer          = layer;
		m_NetGetPushList = new VillageOptionNetGetPushList( this );
		m_NetSetPush2    = new VillageOptionNetSetPush2( this );
		m_LayoutBase     = new Layout();
		m_LayoutAnime    = new Layout[(int)eLayoutAnime.NUM];
		m_UicManager     = new UICManager();
		m_BaseUic        = new BaseUIC[LAYOUT_NUM];
		m_AbLayout       = new AbsoluteLayout[LAYOUT_NUM];
		m_ViewButton     = new ImageButton[LAYOUT_NUM];
		m_ViewText       = new TextView[VIEW_TEXT_NUM];

		for (int i = 0; i < m_LayoutAnime.Length; ++i)
		{
			m_LayoutAnime[i] = new Layout();
		}

		m_PrefabFont     = SystemManager.Instance.FontPrefab;

		InitFlashData();

		m_CntMain        = -1;
	}

	/// <summary>
	/// Destroys the three animation layouts and the base layout, then unloads option_pack, which
	/// the main screen unloads again after this returns; m_PushSetting and m_PushGroup are kept.
	/// </summary>
	public void SetFinish()	//++
	{
		for (int i = 0; i < m_LayoutAnime.Length; ++i)
		{
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}

		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_UicManager.Clear();

		// テクスチャ破棄.
		ResourceManager.Instance.UnloadAsset("Layout/tex/option_pack");
		ResourceManager.Instance.UnloadUnusedAssets();

		m_ViewText       = null;
		m_ViewButton     = null;
		m_AbLayout       = null;
		m_BaseUic        = null;
		m_LayoutAnime    = null;
		m_LayoutBase     = null;
		m_NetSetPush2    = null;
		m_NetGetPushList = null;
	}

	// フラッシュのデータ取得.
	private void InitFlashData()	//++
	{
		// Loads the button layout and the three animation layouts, binds the five buttons to their
		// callbacks, and places the button layout's root inside MAIN's option_alt view, so drawing
		// MAIN also draws the buttons.
		TextureChain texture_chain;
		// テクスチャ制作開始.
		TexUVList temp_uvlist = new TexUVList();

		string[] text_name_list = new string[]
		{
			"tx_alm_hd_1",
			"tx_alm_hd_2",
		};

		// UI初期化.
		string[,] name_list = new string[,]
		{
			{"btn_option_ok", "btn"},
			{"btn_option_on_1", "btn"},
			{"btn_option_on_2", "btn"},
			{"btn_option_off_1", "btn"},
			{"btn_option_off_2", "btn"},
		};

		// UICにタッチを登録.
		BaseUIC.UICEventerCall[] eventer = new BaseUIC.UICEventerCall[LAYOUT_NUM]
		{
			this.ContCbButtonDialogClose,
			this.ContCbButtonSetting1On,
			this.ContCbButtonSetting2On,
			this.ContCbButtonSetting1Off,
			this.ContCbButtonSetting2Off,
		};

		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

		m_LayoutBase.ReadXmlWithCache("Layout/layout/option/option_alt_layout");

		texture_chain = TextureChain.CreateTextureChain(AssetBundleData.InitData("option_pack", null));
		temp_uvlist.InitTex("Layout/tex/option_pack_uvlist", texture_chain);

		m_LayoutBase.SettingTexture(temp_uvlist);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);

		// ダイアログ(短)
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/option/option_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/option/option_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/option/option_on_layout");

		// Only MAIN is given a draw layer and shown; OFF and ON are never drawn.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
					
		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_BaseUic[i] = new BaseUIC(m_LayoutBase, name_list[i, 0], name_list[i, 1]);
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, eventer[i]);
			m_UicManager.AddUIC(m_BaseUic[i]);
		}

		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase, 0);
		m_UicManager.InputEnable = true;


		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_AbLayout[i] = (m_LayoutBase.FindViewFromId(name_list[i, 0]) as AbsoluteLayout);
		}
		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_ViewButton[i] = (m_LayoutBase.FindViewFromId(name_list[i, 0], name_list[i, 1]) as ImageButton);
		}
					
		// テキスト初期化.
		for (int i = 0; i < text_name_list.Length; ++i)
		{
			// The two header texts are drawn as sprites and filled from message ids 79 and 80 at
			// the end of this method.
			m_ViewText[i] = (m_LayoutBase.FindViewFromId(text_name_list[i]) as TextView);
			m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite;
			m_ViewText[i].enabled = true;
		}

		(m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("option_alt") as AbsoluteLayout).AddView(m_LayoutBase.Root);

		m_ViewText[(int)eViewText.SETTING1].Text = ComMessage.GetText(79);
		m_ViewText[(int)eViewText.SETTING2].Text = ComMessage.GetText(80);
	}

	//================================================================================
	// コールバック関数.

	// ダイアログを閉じるボタン.
	private void ContCbButtonDialogClose()
	{
		// From CONT_WAIT this moves to ACCESS_SET_PUSH1, which starts the save-and-close sequence.
		m_MainStepReq = m_MainStep + 1;	// 閉じるステップへ.
		ComSound.SetOk();
	}

	// 通知設定のON/OFF.
	private void ContCbButtonSettingAll(int setting_no, bool fg1)	//++
	{
		const bool fgno = true;

		// XOR with true negates fg1, so the On callbacks store false and the Off callbacks store
		// true. Because ContDispUpdate shows the on button only while the flag is true, pressing
		// the visible button flips the switch.
		m_PushSetting[setting_no, 1] = (fg1 ^ fgno);

		ComSound.SetOk();
	}

	// 編成通知ON.
	private void ContCbButtonSetting1On() { ContCbButtonSettingAll((int)ePushSettingType.MANAGE, true ); }
	// 編成通知OFF.
	private void ContCbButtonSetting1Off(){ ContCbButtonSettingAll((int)ePushSettingType.MANAGE, false); }
	// 出撃編成通知ON.
	private void ContCbButtonSetting2On() { ContCbButtonSettingAll((int)ePushSettingType.CORPS,  true ); }
	// 出撃編成通知OFF.
	private void ContCbButtonSetting2Off(){ ContCbButtonSettingAll((int)ePushSettingType.CORPS,  false); }

	//================================================================================
	// ステップ.

	public void ContDispUpdate()	//++
	{
		// 表示更新.
		for (int i = 0; i < (int)ePushSettingType.NUM; ++i)
		{
			// Exactly one of each type's on and off buttons is enabled; for example, MANAGE true
			// shows button 1 and hides button 3.
			if (m_PushSetting[i, 1])
			{
				m_ViewButton[1 + i].enabled = true;
				m_ViewButton[3 + i].enabled = false;
			}
			else
			{
				m_ViewButton[3 + i].enabled = true;
				m_ViewButton[1 + i].enabled = false;
			}
		}

		// 状態に変更があれば.
		if (m_LayoutAnimeStep != m_LayoutAnimeStepReq)
		{
			// Applied once per change: MAIN's animations restart with a 0.15 s length and take
			// their target state from the ON or OFF layout.
			m_LayoutAnimeStep   = m_LayoutAnimeStepReq;

			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DIALOG_LAYOUT_ANIME_SEC);
			// The number of frames to wait, plus one; at 60 fps, 60 × 0.15 truncates to 9, giving
			// 10.
			m_AnimeRestFrm = (int)(AppEnv.GetFrameRate() * DIALOG_LAYOUT_ANIME_SEC) + 1;

			// 一度その状態にしないと変化しない.
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
		}
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());
		// Counts down to 0 and stays there; ContMain ends the dialog once this is 0 and the state
		// is OFF.
		if (m_AnimeRestFrm > 0)
		{
			--m_AnimeRestFrm;
		}
	}

	//====================
	// パケット送信.
	//====================

	// プッシュ一覧取得.
	private bool ContAccessGetList()	//++
	{
		// 準備完了.

		if (m_CntMain == 0)
		{
			// The request is sent only on the step's first pass; later passes only poll.
			m_NetGetPushList.Request();
		}

		// 成功.
		if (m_NetGetPushList.ChkSuccess())
		{
			// Returns true only on success; on a failed result or a communication error it opens
			// the error page and keeps returning false, so the step does not advance.
			return true;
		}
		// サーバーエラー.
		if (m_NetGetPushList.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetPushList.ResultCode, m_NetGetPushList.ErrorMessage, true);
		}
		// 通信エラー.
		else if (m_NetGetPushList.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetPushList.ResultCode, m_NetGetPushList.ErrorMessage, true);
		}
		return false;
	}

	// PUSH設定.
	private bool ContSetPushSetting1()	//++
	{
		// Sends "1" or "0" from the edited MANAGE value through Pnote on every close, changed or
		// not, and completes at once.
		string temppush = (m_PushSetting[0,1] == true) ?"1":"0";
		Pnote.Instance.sendTagRegist( temppush);

		return true;
	}
	// PUSH設定.
	private bool ContSetPushSetting2()	//++
	{
		// 準備完了.
        if (m_CntMain == 0)
        {
            // i stops at the first type whose edited value differs from the confirmed one; if none
            // differ, it reaches NUM and the step ends without a request. For example, MANAGE with
            // false then true stops at 0.
            int i;
            for (i = 0; i < (int)ePushSettingType.NUM; ++i)
            {
                if (m_PushSetting[i, 0] != m_PushSetting[i, 1])
                {
                    break;
                }
            }
	
            // 変更がなければ終了.
            if (i >= (int)ePushSettingType.NUM)
            {
                return true;
            }
	
            // Sent only on the first pass; later passes poll the result.
            m_NetSetPush2.Request();
        }

		// 成功.
		if (m_NetSetPush2.ChkSuccess())
		{
			// The edited values become the confirmed ones only on success, so the next close
			// compares against what the server accepted.
			for (int i = 0; i < (int)ePushSettingType.NUM; ++i)
			{
				m_PushSetting[i, 0] = m_PushSetting[i, 1];
			}
			return true;
		}
		// サーバーエラー.
		if (m_NetSetPush2.ChkFailed())
		{
			// Failure and error also return true, so the dialog still closes while column 0 keeps
			// the old values.
			return true;
		}
		// 通信エラー.
		if (m_NetSetPush2.ChkError())
		{
			return true;
		}

		return false;
	}

	// メイン関数.
	public bool ContMain()	//++
	{
		// Only the steps from CONT_WAIT onward set this, so nothing is drawn or touchable while
		// the dialog opens and fetches the list.
		bool disp_controll_fg = false;		// 表示操作.

		// ステップのカウント.
		if (m_MainStep != m_MainStepReq)
		{
			// A step requested in one call takes effect at the start of the next call.
			m_MainStep  = m_MainStepReq;
			m_CntMain   = -1;
		}
		Utility.AddCount(ref m_CntMain);


		switch (m_MainStep)
		{
			case eStep.INIT_START:
				// The opening animation is applied by ContDispUpdate, which first runs at
				// CONT_WAIT.
				m_LayoutAnimeStepReq = eLayoutAnime.ON;
				m_MainStepReq = m_MainStep + 1;
				break;

			case eStep.ACCESS_GET_LIST:
				// True on later openings, so the fetch is skipped.
				if (m_GetPushSettingList)
				{
					// 取得済なら.
					m_MainStepReq = m_MainStep + 1;
				}
				else if (ContAccessGetList())
				{
					m_GetPushSettingList = true;
					m_MainStepReq = m_MainStep + 1;
				}
				break;

			case eStep.CONT_WAIT:
				disp_controll_fg =  true;
				break;

			case eStep.ACCESS_SET_PUSH1:
				if (ContSetPushSetting1())
				{
					m_MainStepReq = m_MainStep + 1;
				}
				disp_controll_fg =  true;
				break;

			case eStep.ACCESS_SET_PUSH2:
				if (ContSetPushSetting2())
				{
					m_MainStepReq = m_MainStep + 1;
				}
				disp_controll_fg =  true;
				break;

			case eStep.CLOSE:
				// 小さくなるアニメーションを開始.
				if (m_CntMain == 0)
				{
					// OFF is requested once; after m_AnimeRestFrm frames the check below moves to
					// FINISH.
					m_LayoutAnimeStepReq = eLayoutAnime.OFF;
				}
				disp_controll_fg =  true;
				break;

			case eStep.FINISH:
				// Reset so that the next opening starts from INIT_START; returning true tells
				// VillageOptionDisp2DMain to clear its dialog flag.
				m_MainStepReq = eStep.INIT_START;
				return true;
		}

		// ダイアログが開いていたら.
		if (disp_controll_fg)
		{
			// This must run before the finish check so that on the first CONT_WAIT frame the ON
			// request replaces the initial OFF state.
			ContDispUpdate();

			m_UicManager.Update(true, true);
			m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();

			// アニメの終了待ち.
			if (m_AnimeRestFrm == 0 &&
					m_LayoutAnimeStep == eLayoutAnime.OFF)
			{
				// 完了.
				m_MainStepReq = eStep.FINISH;
			}
		}

		return false;
	}

	// GUI描画メイン関数.
	public void ContGuiMain()
	{
	}
}
