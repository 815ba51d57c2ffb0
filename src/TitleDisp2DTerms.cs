/// <summary>
/// Shows the terms-of-use agreement dialog and reports which button closed it. ContMain builds the
/// layouts on its first call, and again after a finish because SetFinish sets m_CntMain to -1. Each
/// call then refreshes the input state, runs the open or close animation and draws. The decide and
/// cancel callbacks only record m_InputType; ContDispUpdate turns that into a close animation with
/// a frame countdown, and ContMain returns the button and tears everything down once the countdown
/// reaches zero.
/// </summary>
public class TitleDisp2DTerms
{
	private enum eLayoutAnime
	{
		MAIN = 0,
		OFF = 1,
		ON = 2,
		NUM = 3
	}

	public enum eLayoutButton
	{
		NONE = -1,
		DECIDE = 0,
		CANCEL = 1,
		TERMS = 2,
		NUM = 3
	}

	private enum eViewText
	{
		MAIN_TEXT = 0,
		NUM = 1
	}

	private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;

	private const float DISP_ANIME_SEC = 0.1f;

	private FontObject.PrefabObject m_PrefabFont;

	private TitleTerms m_Terms;

	/// <summary>
	/// Indexed by eLayoutAnime: MAIN is the layout that is displayed, while OFF and ON are loaded
	/// only as animation sources copied onto MAIN.
	/// </summary>
	private Layout[] m_LayoutAnime;
	private Layout m_LayoutBase;
	private UICManager m_UicManager;
	private BaseUIC[] m_BaseUic;

	private TextView[] m_ViewText;
	private ImageButton[] m_ViewButton;

	private int m_CntMain;

	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CENTER;

	/// <summary>
	/// Starts at OFF while InitStart requests ON, so the first ContDispUpdate call plays the
	/// opening animation.
	/// </summary>
	private eLayoutAnime m_LayoutAnimeStep = eLayoutAnime.OFF;

	private eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;


	private eLayoutButton m_InputType = eLayoutButton.NONE;

	/// <summary>
	/// Frames left before a decide or cancel result is returned; it is set when the close animation
	/// starts and decremented on every ContDispUpdate call.
	/// </summary>
	private int m_CntCloseRest = -1;

	public TitleDisp2DTerms(TitleTerms parent)
	{
		m_Terms = parent;

		m_PrefabFont = SystemManager.Instance.FontPrefab;
	}

	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadAsset("Layout/tex/datalink_pack");
	}

	#region 初期化
	private void InitStart()
	{
		m_LayoutAnime = new Layout[(int)eLayoutAnime.NUM];
		m_LayoutBase = new Layout();

		m_UicManager = new UICManager();
		m_BaseUic = new BaseUIC[(int)eLayoutButton.NUM];

		m_ViewText = new TextView[(int)eViewText.NUM];
		m_ViewButton = new ImageButton[(int)eLayoutButton.NUM];
		
		for (int i = 0; i < m_LayoutAnime.Length; i++)
		{
			m_LayoutAnime[i] = new Layout();
		}

		InitFlashData();

		m_InputType = eLayoutButton.NONE;
		m_LayoutAnimeStepReq = eLayoutAnime.ON;
	}

	private void SetFinish()
	{
		for (int i = 0; i < m_LayoutAnime.Length; i++)
		{
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}

		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();

		m_UicManager.Clear();

		m_LayoutAnime = null;
		m_LayoutBase = null;
		m_UicManager = null;
		m_BaseUic = null;

		m_ViewText = null;
		m_ViewButton = null;

		m_InputType = eLayoutButton.NONE;
		m_CntMain = -1;

		// Releases the texture pack that InitFlashData loads.
		ResourceManager.Instance.UnloadAsset("use_agreement_pack");
		ResourceManager.Instance.UnloadUnusedAssets();
	}

	private void InitFlashData()
	{
		string[] id_text = {
			"tx_body_agreement"
		};

		// Each row holds a parent id and a view id, in eLayoutButton order; a null parent means
		// the view is looked up by its own id alone.
		string[,] id_button = {
			{ "btn_yes", "btn" },
			{ "btn_no", "btn" },
			{ null, "btn_riyokiyaku" },
		};

		// Indexed like the rows above, so the order must stay DECIDE, CANCEL, TERMS.
		BaseUIC.UICEventerCall[] cb_button =
		{
			new BaseUIC.UICEventerCall(ContCbButtonDecide),
			new BaseUIC.UICEventerCall(ContCbButtonCancel),
			new BaseUIC.UICEventerCall(ContCbButtonTerms),
		};

		TextureChain texture_chain;
		TexUVList tex_uv_list = new TexUVList();
		int i;

		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/use_agreement/use_agreement_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/use_agreement/use_agreement_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/use_agreement/use_agreement_on_layout");

		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);

		//------------------

		m_LayoutBase.ReadXmlWithCache("Layout/layout/use_agreement/use_agreement_sub_layout");

		texture_chain = TextureChain.CreateTextureChain(AssetBundleData.InitData("use_agreement_pack", null));
		tex_uv_list.InitTex("Layout/tex/use_agreement_pack_uvlist", texture_chain);
		m_LayoutBase.SettingTexture(tex_uv_list);

		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);

		for (i = 0; i < id_text.Length; i++)
		{
			m_ViewText[i] = m_LayoutBase.FindViewFromId(id_text[0]) as TextView;
			m_ViewText[i].Text = "";
			m_ViewText[i].enabled = true;
			m_ViewText[i].SetRichColorUse();
		}

		// Length of a two-dimensional array counts every element, so 3 rows × 2 columns gives 6,
		// and dividing by 2 gives the 3 rows.
		for (i = 0; i < id_button.Length / 2; i++)
		{
			if (id_button[i, 0] == null)
			{
				m_ViewButton[i] = m_LayoutBase.FindViewFromId(id_button[i, 1]) as ImageButton;
			}
			else
			{
				m_ViewButton[i] = m_LayoutBase.FindViewFromId(id_button[i, 0], id_button[i, 1]) as ImageButton;
			}

			m_ViewButton[i].GetPixelFlag = false;
		}

		//------------------

		(m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("use_agreement_sub") as AbsoluteLayout).AddView(m_LayoutBase.Root);

		// Each button gets a UIC bound to the same id pair, which fires its callback on release
		// inside the button.
		for (i = 0; i < m_BaseUic.Length; i++)
		{
			if (id_button[i, 0] == null)
			{
				m_BaseUic[i] = new BaseUIC(m_LayoutBase, id_button[i, 1]);
			}
			else
			{
				m_BaseUic[i] = new BaseUIC(m_LayoutBase, id_button[i, 0], id_button[i, 1]);
			}
			
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, cb_button[i]);
			m_UicManager.AddUIC(m_BaseUic[i]);
		}


		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase, 0);

		m_UicManager.InputEnable = true;

		m_ViewText[0].Text = ComMessage.GetText((int)ComMessage.eText.TITLE_029_0001);

	}
	#endregion


	#region ボタン入力
	private void ContCbButtonDecide()
	{
		// Presses are ignored while an alert window is shown; the same check guards all three
		// buttons.
		if (ComAlart.ChkWindowDisp()) return;

		m_InputType = eLayoutButton.DECIDE;

		ComSound.SetOk();
	}

	private void ContCbButtonCancel()
	{
		if (ComAlart.ChkWindowDisp()) return;

		m_InputType = eLayoutButton.CANCEL;

		ComSound.SetCancel();
	}

	private void ContCbButtonTerms()
	{
		if (ComAlart.ChkWindowDisp()) return;
		// Leaves m_InputType at NONE, so the dialog stays open and no close animation starts.
		m_Terms.SetMainStepReq(TitleTerms.eMainStep.WAIT_BROWSER);
		ComSound.SetOk();
	}
	#endregion

	private void ContDispUpdate()
	{
		// エラーダイアログ等が出ているときボタンを押せなくする
		if (ComAlart.ChkWindowDisp())
		{
			for (int i = 0; i < m_BaseUic.Length; i++)
			{
				m_BaseUic[i].IsEnable = false;
			}

			for (int i = 0; i < m_ViewButton.Length; i++)
			{
				m_ViewButton[i].TouchAnimeForbid = true;
			}
		}
		else
		{
			for (int i = 0; i < m_BaseUic.Length; i++)
			{
				m_BaseUic[i].IsEnable = true;
			}

			for (int i = 0; i < m_ViewButton.Length; i++)
			{
				m_ViewButton[i].TouchAnimeForbid = false;
			}
		}

		// Any recorded press requests the close animation; TERMS never sets m_InputType, so only
		// DECIDE and CANCEL lead here.
		if (m_InputType != eLayoutButton.NONE)
		{
			m_LayoutAnimeStepReq = eLayoutAnime.OFF;
		}

		if (m_LayoutAnimeStep != m_LayoutAnimeStepReq)
		{
			m_LayoutAnimeStep = m_LayoutAnimeStepReq;

			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
			// MAIN takes over the animation of the OFF or ON layout and restarts it with
			// DISP_ANIME_SEC.
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);

			if (m_LayoutAnimeStep == eLayoutAnime.OFF)
			{
				// If GetFrameSec returned 30, this gives 3 + 2 = 5. After the decrement below,
				// ContMain sees 4, 3, 2, 1 and 0, and returns on the fourth call after this one.
				m_CntCloseRest = (int)(AppEnv.GetFrameSec() * DISP_ANIME_SEC) + 2;
			}
		}

		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());

		m_CntCloseRest--;
	}

	public eLayoutButton ContMain()
	{
		bool is_ui_input = true;
		eLayoutButton ret = eLayoutButton.NONE;

		// m_CntMain is 0 before the first call and -1 after SetFinish, so either case rebuilds the
		// dialog.
		if (m_CntMain <= 0)
		{
			InitStart();

			m_LayoutAnime[(int)eLayoutAnime.MAIN].Root.enabled = true;

			m_CntMain = 0;
		}
		Utility.AddCount(ref m_CntMain, 1);

		ContDispUpdate();

		if (is_ui_input)
		{
			m_UicManager.Update();
		}

		if (m_InputType == eLayoutButton.DECIDE ||
			m_InputType == eLayoutButton.CANCEL)
		{
			// SetFinish nulls the layouts, so this call returns before the update and draw below.
			if (m_CntCloseRest == 0)
			{
				ret = m_InputType;

				SetFinish();

				return ret;
			}
		}

		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
		m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();

		return ret;
	}
}
