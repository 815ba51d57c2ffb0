//----------------------------------------------
// UNION編集 オプション レイアウトデータ管理
//----------------------------------------------
using UnityEngine;
//============================================
/** UNION編集 レイアウトデータ */
//============================================
public class UnionLayoutDataOption : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "UnionLayoutDataOption";// クラス名

    // 表示管理
    private LayoutScreen				m_LayoutScreen;
	// コールバック
	private IUnionLayoutDataOption		m_CallBack;
	// ワークデータ
	private UnionTool.UnionWorkData		m_WorkData;

	// 戻るボタン
	private LayoutDataReturnButton		m_LayoutData_ReturnButton;

	// 戻るボタンの基準点
	private LayoutAbsolute				m_ConnectPoint_ReturnButton_LayoutAbsolute;
    /// <summary>
    /// Created in InitStart with the same cbButtonEmblem handler as
    /// m_Emblem_Change_LayoutImageButton, so both buttons raise the same emblem selection request;
    /// SetDisp sets it inactive with the "WHITE" argument.
    /// </summary>
    private LayoutImageButton			m_SelectEmblem_LayoutImageButton;

	// 決定管理.
	private	bool						m_Decide_Change;
	/// <summary>
	/// Dirty flag that ContMain reads and clears once per call in the display state. The recruit
	/// text edit and every button callback except decide set it, so the decide button's active
	/// state is recomputed on the next frame.
	/// </summary>
	private	LayoutImageButton			m_Decide_LayoutImageButton;

	// 自動承認
	private	bool						m_AutoJoin_Flag;// 自動承認OFF or ON
	/// <summary>
	/// Text labels and tab-mode buttons for the two auto-join choices;
	/// SetDisp_RecruitAutoJoinButton keeps the two buttons in opposite active states, driven by
	/// m_AutoJoin_Flag.
	/// </summary>
	private	LayoutTextView				m_AutoJoin_On_LayoutTextView;
	private	LayoutImageButton			m_AutoJoin_On_LayoutImageButton;
	private	LayoutTextView				m_AutoJoin_Off_LayoutTextView;
	private	LayoutImageButton			m_AutoJoin_Off_LayoutImageButton;
	// 募集文章入力文章
	private	LayoutEditTextView			m_InputRecruitText_LayoutEditTextView;
	private LayoutTextView				m_InputRecruitText_LayoutTextView;
	private	LayoutImageButton			m_InputRecruitText_LayoutImageButton;
	/// <summary>
	/// The guide text is reformatted with "TextFormat_Union_RecruitTextGuide" both in SetDisp and
	/// whenever ContMain sees the edit text change, so it follows the current input.
	/// </summary>
	private	LayoutTextView				m_InputRecruitText_Guide_LayoutTextView;
	
	// UNIONエンブレムパラメータ
	private UnionEmblemParam		m_Emblem_UnionEmblemParam;
	/// <summary>
	/// The base and mark icons are drawn from two separate UV texture sets, "com_emb_0_xx" and
	/// "com_emb_1_xx", using the icon IDs of m_Emblem_UnionEmblemParam; both are redrawn together
	/// whenever that param is replaced.
	/// </summary>
	private LayoutImageView			m_Emblem_Base_LayoutImageView;
	private LayoutImageView			m_Emblem_Mark_LayoutImageView;
	private LayoutImageButton		m_Emblem_Change_LayoutImageButton;

	//============================================
	/** コンストラクタ */
	//============================================
	public UnionLayoutDataOption(
			UnionTool.UnionWorkData				a_workdata,
			IUnionLayoutDataOption				a_callback,
			Render2DManager.eLayer				a_layer,
			LayoutItemCollector					a_layoutitemcollector,
			Layout2TouchManager					a_touchmanager
		)
	{
		// ワークデータ
		m_WorkData = a_workdata;
		// 初期化
		this.InitSetFinishClear();
		// 表示管理の初期化
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		// レイヤー
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		// コールバック
		m_CallBack = a_callback;

		// 戻るボタン
		m_LayoutData_ReturnButton = null;
		// The return button is built with the same work data, callback, layer, collector and touch
		// manager as this layout, so its requests go to the same receiver as the decide and emblem
		// requests.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(
			a_workdata,
			a_callback,
			a_layer,
			a_layoutitemcollector,
			a_touchmanager,
			LayoutDataReturnButton.ButtonType.CloseS,
			s_MyClassName
		);
		// Attached under the item-collector label "common_hd_bt_close_s", the same label InitStart
		// uses for m_ConnectPoint_ReturnButton_LayoutAbsolute, the return button's anchor point.
		m_LayoutScreen.AddSubLayout(
				false,
				m_LayoutData_ReturnButton,
				null,
				null,
				"common_hd_bt_close_s"
			);

		// レイアウト収集
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}
	
	//============================================
	/** 初期化と完了時クリーン */
	//============================================
	private void InitSetFinishClear()
	{
		// 戻るボタンの基準点
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
        // Each part is passed by reference to InstanceDeleter, so this one routine serves for a
        // fresh start in the constructor and InitStart and for teardown in SetFinish.
        InstanceDeleter.SetFinish(ref m_SelectEmblem_LayoutImageButton);

		// 決定管理.
		m_Decide_Change = false;
		InstanceDeleter.SetFinish(ref m_Decide_LayoutImageButton);

		// 自動承認
		m_AutoJoin_Flag = false;
		InstanceDeleter.SetFinish(ref m_AutoJoin_On_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_AutoJoin_On_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_AutoJoin_Off_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_AutoJoin_Off_LayoutImageButton);
		// 募集文章入力文章
		InstanceDeleter.SetFinish(ref m_InputRecruitText_LayoutEditTextView);
		InstanceDeleter.SetFinish(ref m_InputRecruitText_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_InputRecruitText_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_InputRecruitText_Guide_LayoutTextView);

		// UNIONエンブレムパラメータ
		m_Emblem_UnionEmblemParam = null;
		InstanceDeleter.SetFinish(ref m_Emblem_Base_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Emblem_Mark_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Emblem_Change_LayoutImageButton);
	}

	//============================================
	/* レイアウトを取得する */
	//============================================
	public LayoutScreen GetLayoutScreen()
	{
		// Gives the owner direct access to the screen that holds every part created in InitStart.
		return m_LayoutScreen;
	}

	//============================================
	/** 完了する */
	//============================================
	public void SetFinish()
	{
		// 表示管理の開放
		m_LayoutScreen.SetFinish();
		// 初期化と完了時クリーン
		this.InitSetFinishClear();
	}

	//============================================
	/** 入力ＯＮ／ＯＦＦ */
	//============================================
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	//============================================
	/** 強制破棄指定 */
	//============================================
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	//============================================
	/** 初期化処理開始 */
	//============================================
	public void InitStart()
	{
		// 初期化と完了時クリーン
		this.InitSetFinishClear();

		// レイアウト作成
		m_LayoutScreen.InitStart(
				"union2_mk_base_b_layout",
				new string[]{"union_pack"},
				new string[]{"union_pack_uvlist"},
				LayoutScreen.GuiType.Off
			);
		// スクロールサブレイアウト
		m_LayoutScreen.AddScrollSubLayout();

		// レイアウト収集登録
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		// X閉じるボタンの基準点
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
				null,
				null,
				null,
				"common_hd_bt_close_s",
				true
			);
		
		// パーツ生成
        m_SelectEmblem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_05", true, cbButtonEmblem, new CallBackSoundData(ComSound.eSeList.YES), "SELECTEMBLEM");
        // NoParentAbsolute mode is set on this button and on the recruit OK button; the auto-join
        // buttons use TabMode and the rest keep their default mode.
        m_SelectEmblem_LayoutImageButton.SetMode(LayoutImageButton.Mode.NoParentAbsolute);
		m_Decide_Change = false;
		// The decide button plays MAIL_SEND instead of YES, and its active state is driven by
		// m_Decide_Change in ContMain.
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_decision", "btn_02", true, cbButtonDecide, new CallBackSoundData(ComSound.eSeList.MAIL_SEND), "DECIDE");

		m_AutoJoin_Flag = false;
		// The two auto-join buttons are put in TabMode here and again on every
		// SetDisp_RecruitAutoJoinButton call, before their active states are set.
		m_AutoJoin_On_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_auto_on", "btn_04_1", true, cbButtonAutoJoinAllowMode, new CallBackSoundData(ComSound.eSeList.TAB), "AUTIJOIN_ON");
		m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
		m_AutoJoin_On_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_auto_on", true);
		m_AutoJoin_On_LayoutTextView.SetTextFormat(true, "TextFormat_Text_AutoJoinOn");
		m_AutoJoin_Off_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_auto_off", "btn_04_2", true, cbButtonAutoJoinDenyMode, new CallBackSoundData(ComSound.eSeList.TAB), "AUTOJOIN_OFF");
		m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
		m_AutoJoin_Off_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_auto_off", true);
		m_AutoJoin_Off_LayoutTextView.SetTextFormat(true, "TextFormat_Text_AutoJoinOff");
		m_InputRecruitText_LayoutEditTextView = m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "edit_uni_invite", true);
		// Multi-line mode is set with the values 60 and 62 before range fixing is turned off;
		// UnionLayoutDataOptionRoot later switches the range fix every frame from its open/close
		// animation state.
		m_InputRecruitText_LayoutEditTextView.SetMultiLineMode(60, 62);
		m_InputRecruitText_LayoutEditTextView.SetTexRangeFix(false);
		m_InputRecruitText_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "view_uni_invite", false);
		// The OK button next to the recruit text gets no callback and no sound, unlike every other
		// button here.
		m_InputRecruitText_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_07", true, null, null, "OK");
		m_InputRecruitText_LayoutImageButton.SetMode(LayoutImageButton.Mode.NoParentAbsolute);
		m_InputRecruitText_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_invite_guide", true);

		// The emblem param stays null until SetDisp builds it from the work data's emblem ID.
		m_Emblem_UnionEmblemParam = null;
		m_Emblem_Base_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_base", true);
		m_Emblem_Mark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_mark", true);
		// The change button shares cbButtonEmblem with m_SelectEmblem_LayoutImageButton, so either
		// one requests emblem selection with the current param.
		m_Emblem_Change_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_union_emb", "btn", true, cbButtonEmblem, new CallBackSoundData(ComSound.eSeList.YES), "CHANGE");
	}

	//============================================
	/** 初期化処理のダウンロード完了待ち.コールバックによる破棄タイプ */
	//============================================
	public bool IsInitNow()
	{
		// 表示管理によるコールバックによる破棄
		return m_LayoutScreen.IsInitNow();
	}

	//============================================
	/** 終了処理開始 */
	//============================================
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		// 表示管理の終了
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	//============================================
	/** 終了処理開始.コールバックによる破棄タイプ */
	//============================================
	public bool IsDisableNow()
	{
		// 表示管理によるコールバックによる破棄
		return m_LayoutScreen.IsDisableNow();
	}

	//============================================
	/** ＧＵＩメイン */
	//============================================
	public void ContGuiMain()
	{
		// 表示管理のＧＵＩメイン
		m_LayoutScreen.ContGuiMain();
	}

	//============================================
	/** メインスレッドからのコールバック */
	//============================================
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool first = false;

		// GetContMainState returns the current phase and sets first through the ref argument. The
		// init and disable phases end only on a call where first comes back false.
		switch(m_LayoutScreen.GetContMainState(ref first))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(first == false)
			{
				// データ初期化要求終了
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(first == false)
			{
				// データ終了要求終了
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			// IsChange reports an edit in the recruit text. Converting the text and refreshing the
			// guide here keeps both in step with what was typed, and setting m_Decide_Change makes
			// the length check below run in this same call.
			if(m_InputRecruitText_LayoutEditTextView.IsChange())
			{
				m_Decide_Change = true;
                m_InputRecruitText_LayoutEditTextView.ConvertText(true);
				m_InputRecruitText_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Union_RecruitTextGuide");
			}
			// Decide is active only when the text has at least one character. For example,
			// clearing the text gives length 0 and the button goes inactive; typing one character
			// gives length 1 > 0 and it goes active. The flag is cleared first so the check runs
			// once per change.
			if(m_Decide_Change)
			{
				m_Decide_Change = false;
                // 文字数チェック
                if (m_InputRecruitText_LayoutEditTextView.GetTextLength() > 0)
                {
                    m_Decide_LayoutImageButton.SetActive(true);
                }
                else
                {
                    m_Decide_LayoutImageButton.SetActive(false);
                }
			}
			break;
		}

		// 表示管理のメインスレッドからのコールバック
		m_LayoutScreen.ContMain(uic_flag, true);
	}
	
	//============================================
	/* コールバック関数 */
	//============================================
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event without acting on it.
		return(true);
	}
	
	//============================================
	/** レイヤーを切り替える */
	//============================================
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// レイヤー
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	//============================================
	/** 募集・自動承認ボタンの表示を切り替える */
	//============================================
	public void SetDisp_RecruitAutoJoinButton()
	{
		// The pair always stays in opposite active states. With the flag true, the On button gets
		// false as its last argument and the Off button gets true; with the flag false, the
		// reverse.
		if(m_AutoJoin_Flag)
		{
			m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			m_AutoJoin_On_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			m_AutoJoin_Off_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}
		else
		{
			m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			m_AutoJoin_On_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			m_AutoJoin_Off_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
		}
	}
	
	//============================================
	/** 募集メッセージの入力制御 */
	//============================================
	public void SetDisp_SetTexRangeFix(bool a_flag)
	{
		// Called by UnionLayoutDataOptionRoot.ContMain on each display frame, with false while the
		// open/close animation runs and true otherwise, and with false at the moment an animation
		// starts.
		m_InputRecruitText_LayoutEditTextView.SetTexRangeFix(a_flag);
  	}

	//============================================
	/** 表示処理設定 */
	//============================================
	public void SetDisp()
	{
		// The result of m_LayoutScreen.SetDisp is not used; the parts below are set on every call.
		if(m_LayoutScreen.SetDisp())
		{
			// 遅延開放
		}

		// UNIONエンブレムパラメータ
		m_Emblem_UnionEmblemParam = new UnionEmblemParam();
		// A new param is built from the work data's emblem ID alone, so on each SetDisp any emblem
		// applied earlier through SetEmblemParam is replaced by the stored one.
		m_Emblem_UnionEmblemParam.SetEmblemID(m_WorkData.m_UnionEmblemParam.GetEmblemID());
		m_Emblem_Change_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		// The base icon comes from the "com_emb_0_xx" set and the mark icon from "com_emb_1_xx",
		// using the icon IDs the param supplies.
		m_Emblem_Base_LayoutImageView.SetUvTexture(
				StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"),
				m_Emblem_UnionEmblemParam.GetIconID_Base(),
				true
			);
		m_Emblem_Mark_LayoutImageView.SetUvTexture(
				StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"),
				m_Emblem_UnionEmblemParam.GetIconID_Mark(),
				true
			);

		// 戻るボタンの基準点
		m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
        m_SelectEmblem_LayoutImageButton.SetActive(false, "WHITE");

		// 自動承認
		m_AutoJoin_Flag = m_WorkData.m_IsAutoJoin;
		// The stored auto-join setting is copied into m_AutoJoin_Flag first so that the tab
		// buttons reflect it.
		this.SetDisp_RecruitAutoJoinButton();
		// 募集文
		m_InputRecruitText_LayoutEditTextView.SetText(m_WorkData.m_RecruitText, true);
		m_InputRecruitText_LayoutImageButton.Set_Enable_Active(true, true);
		m_InputRecruitText_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Union_RecruitTextGuide");
		// 決定管理.
		m_Decide_Change = false;
		// Decide starts inactive on every SetDisp, even when stored recruit text exists. It
		// becomes active only after ContMain handles a text edit or a button sets m_Decide_Change.
		m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);

		// 戻るボタン
		if(m_LayoutData_ReturnButton != null)
		{
			m_LayoutData_ReturnButton.SetDisp(true);
		}
	}

	//============================================
	/** エンブレムパラメータを受け取る */
	//============================================
	public void SetEmblemParam(UnionEmblemParam a_unionemblemparam)
	{
		// A null param is ignored, and a param that IsCompare reports as equal to the current one
		// causes no redraw. Otherwise the passed object itself is kept and both icons are redrawn.
		if(a_unionemblemparam != null)
		{
			if(a_unionemblemparam.IsCompare(m_Emblem_UnionEmblemParam) == false)
			{
				m_Emblem_UnionEmblemParam = a_unionemblemparam;
				m_Emblem_Base_LayoutImageView.SetUvTexture(
						StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"),
						m_Emblem_UnionEmblemParam.GetIconID_Base(),
						true
					);
				m_Emblem_Mark_LayoutImageView.SetUvTexture(
						StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"),
						m_Emblem_UnionEmblemParam.GetIconID_Mark(),
						true
					);
			}
		}
	}

	//============================================
	// 決定ボタンが押された
	//============================================
	void cbButtonDecide()
	{
		// The edit text is run through CalcWrapText before sending, so the receiver gets the
		// wrapped form rather than the raw input.
		string ss = m_InputRecruitText_LayoutEditTextView.CalcWrapText( m_InputRecruitText_LayoutEditTextView.GetText() );
		// Sends the current emblem param, the wrapped text, a fixed true and the current auto-join
		// choice; this handler does not touch m_Decide_Change.
		m_CallBack.Req_Decide(m_Emblem_UnionEmblemParam, ss, true, m_AutoJoin_Flag);
    }
	//============================================
	// 自動承認の変更が押された
	//============================================
	void cbButtonAutoJoinAllowMode()
	{
		// Choosing a tab updates the flag, redraws both tabs, and marks a change so that ContMain
		// rechecks the decide button.
		m_AutoJoin_Flag = true;
		this.SetDisp_RecruitAutoJoinButton();
		m_Decide_Change = true;
    }
	//============================================
	// 自動承認の変更が押された
	//============================================
	void cbButtonAutoJoinDenyMode()
	{
		m_AutoJoin_Flag = false;
		this.SetDisp_RecruitAutoJoinButton();
		m_Decide_Change = true;
    }
	//============================================
	// UNION編集 エンブレム設定が押された
	//============================================
	void cbButtonEmblem()
	{
		// The request carries the current param; SetEmblemParam, which UnionLayoutDataOptionRoot
		// forwards to this class, is the entry point that applies a new emblem.
		m_CallBack.Req_SelectEmblem(m_Emblem_UnionEmblemParam);
		m_Decide_Change = true;
    }
}
