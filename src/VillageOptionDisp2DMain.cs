/*
 * Builds and runs the option screen's 2D layer: three volume bars set by touch, plus close,
 * download and push-settings buttons, all read from one layout and one texture pack. InitStart
 * must run before ContMain. ContMain is called each frame by VillageOptionMain; it reads input,
 * moves the bars, writes the volumes into ComOption and draws. SetFinish tears everything down and
 * sets the flag that makes later ContMain calls return at once. While the push dialog is open, the
 * main buttons are disabled and each frame is also handed to the dialog until it reports it has
 * closed.
 */
using System;
using nsOPTION;

public class VillageOptionDisp2DMain
{

	//================================================================================

	// 定数定義.
	private const Render2DManager.eLayer     DEFAULT_LAYER       = Render2DManager.eLayer.BOTTOM;
	private const float                      DIALOG_LAYOUT_ANIME_SEC = 0.15f;

	private const int                        PUSH_SETTING_MAX    = 2;	// Push設定数
	private const int                        VOLUME_MAX          = 100;	// 音量設定可能値(最大).
	private const int                        VOLUME_MIN          = 0;	// 音量設定可能値(最小).

	/// <summary>
	/// The order matches name_list and eventer in InitFlashData, so index 2 is the push button that
	/// is disabled on WebPlayer and standalone builds.
	/// </summary>
	private enum eAbLayout
	{
		BUTTON_CLOSE = 0,
		BUTTON_DOWNLOAD,
		BUTTON_PUSH,
		BUTTON_NUM,
		NUM = BUTTON_NUM
	}
	private const int                        LAYOUT_NUM          = (int)eAbLayout.BUTTON_NUM;

	/// <summary>
	/// These values index m_Volume, m_SwfView, m_SwfAnime and m_VolumeArea; NONE means no bar has
	/// been held since the last release.
	/// </summary>
	private enum eVolume
	{
		NONE = -1,

		BGM_VOLUME,		// BGM音量.
		SE_VOLUME,		// SE音量.
		VOICE_VOLUME,	// VOICE音量.

		NUM
	}
	private const int                        BAR_NUM             = (int)eVolume.NUM;

	//================================================================================
	// メンバ変数.
	private FontObject.PrefabObject          m_PrefabFont;	// プレハブフォント.

	private VillageOptionMain                m_OptionMain;							// SceneOption
	private VillageOptionDisp2DPushDialog    m_PushDialog;							// Push設定ダイアログ.

	private Layout                           m_LayoutBase;
	private UICManager                       m_UicManager;
	private BaseUIC[]                        m_BaseUic;
	private SwfView[]                        m_SwfView;
	private SpriteAnime[]                    m_SwfAnime;
	private AbsoluteLayout[]                 m_VolumeArea;
	private AbsoluteLayout[]                 m_AbLayout;
	private ImageButton[]                    m_ViewButton;

	private Render2DManager.eLayer           m_Layer = DEFAULT_LAYER;				/** 描画layer. */
	private bool                             m_FinishFg;							/** 終了したか. */
	/// <summary>
	/// Set while a bar is held and cleared on the first frame with no touch on any bar, so the SE
	/// or voice sample plays once per release rather than every frame.
	/// </summary>
	private eVolume                          m_LastTouchType = eVolume.NONE;		// 最後に触った場所.
	private int[]                            m_Volume;								/** 変更する音量. */
	
	/// <summary>
	/// Set by the push button and cleared when the dialog's ContMain returns true; it stays false
	/// on WebPlayer because m_PushDialog is null there.
	/// </summary>
	private bool                             m_PushDialogFg;						// Pushダイアログ表示フラグ.

	//================================================================================
	// メソッド定義.
	public VillageOptionDisp2DMain(VillageOptionMain option_main)	//++
	{
		m_OptionMain = option_main;

		m_FinishFg = false;

	}

	public VillageOptionMain OptionMain
	{
		get { return m_OptionMain; }
	}

	~VillageOptionDisp2DMain()	//++
	{

	}

	/// <summary>
	/// Loads the volumes from ComOption so the bars open at the saved values. The dialog is created
	/// before InitFlashData and started after it, on the draw layer one above this screen.
	/// </summary>
	public void InitStart()	//++
	{
		m_LayoutBase      = new Layout();
		m_UicManager      = new UICManager();
		m_BaseUic         = new BaseUIC[LAYOUT_NUM];
		m_SwfView         = new SwfView[BAR_NUM];
		m_SwfAnime        = new SpriteAnime[BAR_NUM];
		m_VolumeArea      = new AbsoluteLayout[BAR_NUM];
		m_AbLayout        = new AbsoluteLayout[LAYOUT_NUM];
		m_ViewButton      = new ImageButton[LAYOUT_NUM];
		m_Volume          = new int[BAR_NUM];
		for (int i = 0; i < m_SwfAnime.Length; ++i)
		{
			m_SwfAnime[i] = new SpriteAnime();
		}
		for (int i = 0; i < m_VolumeArea.Length; ++i)
		{
			m_VolumeArea[i] = new AbsoluteLayout();
		}
		if (!AppEnv.ChkWebPlayer())		// WebPlayerでは無効.
		{
			m_PushDialog = new VillageOptionDisp2DPushDialog( this );
		}
		
		m_PrefabFont = SystemManager.Instance.FontPrefab;

		m_Volume[(int)eVolume.BGM_VOLUME]   = ComOption.VolBgm;
		m_Volume[(int)eVolume.SE_VOLUME]    = ComOption.VolSe;
		m_Volume[(int)eVolume.VOICE_VOLUME] = ComOption.VolVoice;

		InitFlashData();

		// 先にダイアログの読み込み開始
		if (m_PushDialog != null)
		{
			m_PushDialog.InitStart( (Render2DManager.eLayer)(m_Layer+1) );	// ダイアログは1つ上に.
		}

		m_FinishFg = false;

		// データ削除対象から外す
		AssetBundleData.SetDeleteData("option_pack", false, false);
	}

	/// <summary>
	/// Finishes the dialog first, which also unloads option_pack, then deletes the sprite
	/// animations and layouts before the textures are unloaded; setting m_FinishFg last makes every
	/// later ContMain return immediately.
	/// </summary>
	public void SetFinish()	//++
	{
		if (m_PushDialog   != null)	{ m_PushDialog.SetFinish();   }
		m_PushDialog   = null;

		for (int i = 0; i < m_SwfAnime.Length; ++i)
		{
			m_SwfAnime[i].Delete();
		}
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_UicManager.Clear();

		// テクスチャ破棄.
		FlashResourceManager.Instance.UnloadTexture("2D/Image/option_swf_pack");
		ResourceManager.Instance.UnloadAsset("Layout/tex/option_pack");
		ResourceManager.Instance.UnloadUnusedAssets();


		m_Volume          = null;
		m_ViewButton      = null;
		m_AbLayout        = null;
		m_VolumeArea      = null;
		m_SwfAnime        = null;
		m_SwfView         = null;
		m_BaseUic         = null;
		m_UicManager      = null;
		m_LayoutBase      = null;

		UnityTool.GC_Collect(GetType().FullName, false);

		m_FinishFg = true;
	}

	/// <summary>
	/// Binds each button by its layout name to its release callback, looks up the three bar views
	/// and their hit areas by id, and gives each bar its own SpriteAnime built from
	/// option_anm_data.
	/// </summary>
	private void InitFlashData()	//++
	{
		TextureChain texture_chain;
		// テクスチャ制作開始.
		TexUVList temp_uvlist = new TexUVList();

		// UI初期化.
		string[,] name_list = new string[,]
		{
			{"btn_close", "btn_00"},		/** ダイアログを閉じるボタン */
			{"btn_option_dl", "btn"},		/** ダウンロードボタン */
			{"btn_option_alm", "btn"}		/** プッシュ設定ボタン */
		};

		// UICにタッチを登録.
		BaseUIC.UICEventerCall[] eventer = new BaseUIC.UICEventerCall[LAYOUT_NUM]
		{
			this.ContCbButtonBack,
			this.ContCbButtonDownload,
			this.ContCbButtonPush
		};

		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

		m_LayoutBase.ReadXmlWithCache("Layout/layout/option/option_1_layout");

		texture_chain = TextureChain.CreateTextureChain(AssetBundleData.InitData("option_pack", null));
		temp_uvlist.InitTex("Layout/tex/option_pack_uvlist", texture_chain);

		m_LayoutBase.SettingTexture(temp_uvlist);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);

		// Length of a 2D array counts every element, so 3 rows × 2 columns = 6, and halving it
		// gives the 3 button rows.
		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_BaseUic[i] = new BaseUIC(m_LayoutBase, name_list[i, 0], name_list[i, 1]);
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, eventer[i]);
			m_UicManager.AddUIC(m_BaseUic[i]);
		}

		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase, 0);
		m_UicManager.InputEnable = true;

		// スワップ初期化.
		m_SwfView[(int)eVolume.BGM_VOLUME]     = (m_LayoutBase.FindViewFromId("bgm_anm") as SwfView);
		m_SwfView[(int)eVolume.SE_VOLUME]      = (m_LayoutBase.FindViewFromId("se_anm")  as SwfView);
		m_SwfView[(int)eVolume.VOICE_VOLUME]   = (m_LayoutBase.FindViewFromId("voice_anm") as SwfView);

		m_VolumeArea[(int)eVolume.BGM_VOLUME]   = (m_LayoutBase.FindViewFromId("bgm_area")  as AbsoluteLayout);
		m_VolumeArea[(int)eVolume.SE_VOLUME]    = (m_LayoutBase.FindViewFromId("se_area")   as AbsoluteLayout);
		m_VolumeArea[(int)eVolume.VOICE_VOLUME] = (m_LayoutBase.FindViewFromId("voice_area")as AbsoluteLayout);


		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_AbLayout[i] = (m_LayoutBase.FindViewFromId(name_list[i, 0]) as AbsoluteLayout);
		}
		for (int i = 0; i < name_list.Length / 2; ++i)
		{
			m_ViewButton[i] = (m_LayoutBase.FindViewFromId(name_list[i, 0], name_list[i, 1]) as ImageButton);
		}

		// Covers the BGM, SE and VOICE indexes 0 to 2.
		for (int i = 0; i <= (int)eVolume.VOICE_VOLUME; ++i)
		{
			m_SwfAnime[i].SetAnime(0, option_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_OPTION_SWF_PACK);
			m_SwfView[i].SpAnime = m_SwfAnime[i];
		}

		// Index 2 is BUTTON_PUSH; it is disabled on WebPlayer and on standalone builds and enabled
		// everywhere else.
		if (AppEnv.ChkWebPlayer() || AppEnv.ChkStandAlone())
		{
			// WebPlayerで無効.
			m_AbLayout[2].enabled = false;
		}
		else
		{
			m_AbLayout[2].enabled = true;
		}
	}

	// 表示の更新.
	private void ContDispUpdate(bool input_fg)	//++
	{
		// VillageOptionMain passes false while a download runs, so in that case the bars, button
		// states and ComOption volumes stay as they were.
		if (!input_fg)
		{
			return;
		}

		// Pushダイアログ表示中は使えない.
		if (m_PushDialogFg)
		{
			// The loop bound of 2 also covers all three buttons, which are disabled while the
			// dialog is open; the bars are still redrawn from m_Volume so they keep their
			// positions.
			for (int i = 0; i <= (int)eVolume.VOICE_VOLUME; ++i)
			{
				m_BaseUic[i].IsEnable = false;
				m_ViewButton[i].TouchAnimeForbid = true;
			}
			for (int i = 0; i <= (int)eVolume.VOICE_VOLUME; ++i)
			{
				m_SwfAnime[i].PlayPerFrameFromLabel(0, 1, (float)m_Volume[i] / 100.0f);
			}
			return;
		}

		// The buttons are re-enabled on every frame that the dialog is closed, which undoes the
		// disabling above.
		for (int i = 0; i < (int)LAYOUT_NUM; ++i)
		{
			m_BaseUic[i].IsEnable = true;
			m_ViewButton[i].TouchAnimeForbid = false;
		}

		float touch_x;
		float touch_y;
		bool dateFg = false;



		for (int i = 0; i <= (int)eVolume.VOICE_VOLUME; ++i)
		{
			// A touch counts for a bar when it lies within the area's height and within its width
			// widened by 3% on each side. For example, an area at x 100 with width 200 accepts x
			// from 94 to 306.
			if (GameInput.GetTouchNow(out touch_x, out touch_y) &&
					touch_x >= m_VolumeArea[i].LayoutX - m_VolumeArea[i].LayoutWidth * 0.03f &&
					touch_x <= m_VolumeArea[i].LayoutX + m_VolumeArea[i].LayoutWidth * 1.03f &&
					touch_y >= m_VolumeArea[i].LayoutY &&
					touch_y <= m_VolumeArea[i].LayoutY + m_VolumeArea[i].LayoutHeight)
			{
				// タッチした場所をレイアウトの位置に換える.
				m_Volume[i] = Utility.GetPerConv(
					(int)touch_x,					// 計算する値.
					(int)m_VolumeArea[i].LayoutX,	// 入力下限値.
					(int)(m_VolumeArea[i].LayoutX + m_VolumeArea[i].LayoutWidth),	// 入力上限値.
					VOLUME_MIN,						// 範囲内の下限値.
					VOLUME_MAX,						// 範囲内の上限値.
					true);
				// Results of 0, 1 or 2 become 0, so the bar can reach silence even when the finger
				// lands just right of the left edge.
				if (m_Volume[i] <= 2)
				{
					// ちょっとだけ2以下だと0になるように.
					m_Volume[i] = 0;
				}
				// ボリューム操作しました.
				m_LastTouchType = (eVolume)i;
				// dateFg records that some bar is held this frame, and it decides whether the
				// release sample below plays.
				dateFg = true;
			}
			// The animation position is the volume divided by 100; for example, 50 draws the bar
			// at 0.5 of its animation.
			m_SwfAnime[i].PlayPerFrameFromLabel(0, 1, (float)m_Volume[i] / 100.0f);
		}

		// These are written on every frame that input is enabled, whether or not a bar moved;
		// VillageOptionMain saves them with ComOption.ContSave on exit.
		ComOption.VolBgm   = m_Volume[(int)eVolume.BGM_VOLUME];
		ComOption.VolSe    = m_Volume[(int)eVolume.SE_VOLUME];
		ComOption.VolVoice = m_Volume[(int)eVolume.VOICE_VOLUME];

		// 何も押してなければ.
		if (!dateFg)
		{
			// A sample plays only for SE and voice, on the first frame after the finger leaves the
			// bar; BGM has none.
			if (m_LastTouchType == eVolume.SE_VOLUME)
			{
				// SE音量が最後に操作された.
				ComSound.SetOk();
			}
			else if (m_LastTouchType == eVolume.VOICE_VOLUME)
			{
				int random;
				// Range with int bounds excludes the maximum, so with three names the index is 0,
				// 1 or 2.
				random      = UnityEngine.Random.Range(0, m_OptionMain.m_VoiceNameList.Length);
				// ボイス音量が最後に操作された.
				m_OptionMain.EasyVoice.PlayVoice( random );

			}
			// Cleared so that the sample plays only once per release.
			m_LastTouchType = eVolume.NONE;
		}
	}

	//================================================================================
	// コールバック関数.

	// 戻るボタン.
	private void ContCbButtonBack()	//++
	{
		// Only requests the exit; VillageOptionMain switches to EXIT_ALL in its next
		// ContSettingMain.
		m_OptionMain.SetInputExit();
		ComSound.SetCancel();
	}

	// ダウンロードボタン.
	private void ContCbButtonDownload()	//++
	{
		// While this is true, VillageOptionMain runs ComDownload and passes input_fg false here
		// until the download returns nonzero.
		m_OptionMain.DownloadFg = true;
		ComSound.SetOk();
	}

	// PUSH設定.
	private void ContCbButtonPush()	//++
	{
		// WebPlayerでは使えない.
		if (m_PushDialog == null)
		{
			return;
		}

		// From now on, ContMain runs the dialog each frame until the dialog returns true.
		m_PushDialogFg = true;
		ComSound.SetOk();
	}

	// ダイアログの閉じるボタン.
	private void ContCbButtonDialogClose()
	{
		ComSound.SetOk();
	}

	//================================================================================
	// ステップ.

	// メイン関数.
	public void ContMain(bool input_fg)	//++
	{
		// After SetFinish the fields are null, so this flag must stop any later call.
		if (m_FinishFg)
		{
			return;
		}
		if (AppEnv.ChkPc() == true)
		{
			int mouse_x;
			int mouse_y;
			TouchManager.Instance.GetMousePos(out mouse_x, out mouse_y);
			m_UicManager.SetCursorOverPos(mouse_x, mouse_y);
		}

		// 表示更新処理.
		ContDispUpdate(input_fg);
		// Pushダイアログ.
		if (m_PushDialogFg)
		{
			// The dialog returns true only from its FINISH step, after its closing animation has
			// run out; it also resets itself to INIT_START, so the next opening starts over.
			if (m_PushDialog.ContMain())
			{
				m_PushDialogFg = false;
			}
		}

		// The Android back key acts as the close button, except while a download is running.
		if (TouchInput.GetAndroidBack() && !m_OptionMain.DownloadFg)
		{
			ContCbButtonBack();
		}

		// Buttons and layout are updated and drawn even when input_fg is false, so the screen
		// stays visible during a download.
		m_UicManager.Update(true, true);
		m_LayoutBase.UpdateAll();
		m_LayoutBase.Draw();
	}

	// GUI描画メイン関数.
	public void ContGuiMain()
	{
	}
}
