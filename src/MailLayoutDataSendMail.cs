/*
 * Drives the send-mail screen. It has a return button attached to a mask point, a name, label and
 * date header, an Info button, a Send button and a multi-line edit field for the body, inside a
 * vertically sorted scroll area. InitStart loads the mail layouts and creates the parts. SetDisp
 * fills the header and decides whether Info is shown, and SetDisp_Body loads a starting body.
 * While the screen is displayed, ContMain re-splits the edited text into lines on each change and
 * enables Send only when the first line has text, and the Info, Send and Edit handlers pass the
 * stored user id and body lines to the callback.
 */
using System;
using nsComDisp2DScreen;

/*---------------------------------------------------------------------------------------------------------
	メールを送る画面のレイアウト
---------------------------------------------------------------------------------------------------------*/

public class MailLayoutDataSendMail : IComDispLayoutDataInterface
{
	/// <summary>
	/// This name is used both for the collector registration and for the return button.
	/// </summary>
	public const string s_MyClassName = "MailLayoutDataSendMail";
	
	/* ---------------------------------------------------------------- */
	/*	インスタンス.													*/
	/* ---------------------------------------------------------------- */
	private LayoutScreen				m_LayoutScreen;

	/* ---------------------------------------------------------------- */
	/*	会話インターフェース.											*/
	/* ---------------------------------------------------------------- */
	private IMailLayoutDataSendMail		m_CallBack;

	/* ---------------------------------------------------------------- */
	/*	ワークデータ.													*/
	/* ---------------------------------------------------------------- */
	private MailTool.MailWorkData		m_WorkData;

	/* ---------------------------------------------------------------- */
	/*	レイアウト.														*/
	/* ---------------------------------------------------------------- */
	private LayoutDataReturnButton		m_LayoutData_ReturnButton = null;

	/* ---------------------------------------------------------------- */
	/*	情報.															*/
	/* ---------------------------------------------------------------- */
	private long						m_UserId				= -1;		//プレイヤー情報ボタンＩＤ.
	/// <summary>
	/// Body lines, null after InitStart until SetDisp_Body or an edit seen in ContMain sets them,
	/// and passed as they are by cbButtonSend and cbButtonEdit.
	/// </summary>
	private string[]					m_Body					= null;		//本文.
	private string						m_OpenUserId			= null;		//自分の識別ＩＤ保存.
	private string						m_UserName				= null;		//自分のプレイヤーネーム保存.

	//LayoutDataAbsolute
	private LayoutAbsolute				m_ConnectPoint_ReturnButton_LayoutAbsolute;					//接続専用.
	private LayoutTextView				m_PlayerName_LayoutTextView;
	private LayoutTextView				m_Label_LayoutTextView;
	private LayoutTextView				m_Date_LayoutTextView;
	private LayoutImageButton			m_Info_LayoutImageButton;									//プレイヤー情報.
	private LayoutImageButton			m_Send_LayoutImageButton;									//送る.
	private LayoutImageButton			m_Edit_LayoutImageButton;									//再編集.
	private LayoutTextView				m_Gui_LayoutTextView;										//メッセージ.
	/// <summary>
	/// The edit field whose changes ContMain turns into m_Body.
	/// </summary>
	private LayoutEditTextView			m_Gui_LayoutEditTextView;									//本文編集のおおもと.
	private LayoutScrollView			m_ScrollView;

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ.													*/ 
	/*	※iTween対応.													*/
	/* ---------------------------------------------------------------- */
	public MailLayoutDataSendMail(MailTool.MailWorkData a_workdata, IMailLayoutDataSendMail a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;

		//戻るボタン.
		this.m_LayoutData_ReturnButton = null;	//生成時は非表示にしてるとタイミングズレて「戻る」押しちゃうかもしんないから表示は生成後.
		// The return button is a separate layout of type CloseS, tagged with this class's name and
		// sharing the layer, collector and touch manager.
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, MailLayoutDataSendMail.s_MyClassName);
		// It is attached under mask at common_hd_bt_close_s, the same name InitStart uses for
		// m_ConnectPoint_ReturnButton_LayoutAbsolute.
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_close_s");

		//コレクター登録.
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/* ---------------------------------------------------------------- */
	/*	メンバ初期化＆終了処理.											*/
	/* ---------------------------------------------------------------- */
	private void InitSetFinishClear()
	{
		// Resets the stored ids and body, then finishes every found part by reference. It is
		// called from the constructor, SetFinish and InitStart.
		this.m_Body					= null;
		this.m_UserId				= -1;
		this.m_OpenUserId			= null;
		this.m_UserName				= null;

		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref this.m_PlayerName_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Date_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Info_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_Send_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_Edit_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_Gui_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Gui_LayoutEditTextView);
		InstanceDeleter.SetFinish(ref this.m_ScrollView);
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウトスクリーン取得.										*/
	/* ---------------------------------------------------------------- */
	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	/* ---------------------------------------------------------------- */
	/*	終了設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetFinish()
	{
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウト入力フラグ設定.										*/
	/* ---------------------------------------------------------------- */
	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	絶対無効化イベント設定.											*/
	/* ---------------------------------------------------------------- */
	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	通信結果はウィンドウ初期化用処理開始.							*/
	/* ---------------------------------------------------------------- */
	public void InitStart()
	{
		this.InitSetFinishClear();

		// Loads the base layout with both mail texture packs and their UV lists. The top layout
		// added next uses the same two packs and becomes the scroll sub-layout in mail_body_area
		// under mask.
		this.m_LayoutScreen.InitStart("mail_win_base_layout", new string[]{"mail_1_pack", "mail_2_pack"}, new string[]{"mail_1_pack_uvlist", "mail_2_pack_uvlist"});

		this.m_LayoutScreen.AddScrollSubLayout("mail_win_top_layout", new string[]{"mail_1_pack", "mail_2_pack"}, new string[]{"mail_1_pack_uvlist", "mail_2_pack_uvlist"}, "mail_body_area", "mask");

		this.m_LayoutScreen.RegToLayoutItemCollector(MailLayoutDataSendMail.s_MyClassName);

		//初期化.
		this.m_Body									= null;
		this.m_UserId								= -1;
		this.m_OpenUserId							= null;
		this.m_UserName								= null;

		//m_ConnectPoint_ReturnButton_LayoutAbsoluteだけ生成したらこの時点で表示設定してる.
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute	= this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_close_s", true);
		// The console image is looked up with the flag false, and its reference is not kept.
		this.m_LayoutScreen.CreateLayoutImageView("mask", null, null, "console", false);
		this.m_PlayerName_LayoutTextView				= this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_player_name", true);
		this.m_Label_LayoutTextView						= this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_mail_from", true);

		//開けるボタン表示のみ.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_yet_prev",
			"btn_14_1",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.NO),
			"PREVUNREAD"
		);
		
		//開けるボタン表示のみ.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_yet_next",
			"btn_14_4",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.NO),
			"NEXTUNREAD"
		);

		//開けるボタン表示のみ.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_newer",
			"btn_14_2",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.NO),
			"PREV"
		);
		
		//開けるボタン表示のみ.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_older",
			"btn_14_3",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.NO),
			"NEXT"
		);

		this.m_Date_LayoutTextView						= this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_recieve_date", true);

		//プレイヤー情報ボタンはここで追加.
		this.m_Info_LayoutImageButton					= this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_prof",
			"btn_13",
			true,
			new BaseUIC.UICEventerCall(this.cbButtonInfo),
			new CallBackSoundData(ComSound.eSeList.WINDOW_ON),
			"INFO"
		);

		// DELETE, REWARD and REPLY are created with the flag false, no event callback and no
		// stored reference, so nothing in this class reacts to them or changes them later.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_del",
			"btn_12",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.YES),
			"DELETE"
		);
		
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_get_item",
			"btn_01_3",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.YES),
			"REWARD"
		);

		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_res",
			"btn_01_2",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.YES),
			"REPLY"
		);

		// Send is the only button here wired to cbButtonSend, and it plays MAIL_SEND. Its enabled
		// state is later set by SetDisp_Body and ContMain from the body's first line.
		this.m_Send_LayoutImageButton					= this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_send",
			"btn_01",
			true,
			new BaseUIC.UICEventerCall(this.cbButtonSend),
			new CallBackSoundData(ComSound.eSeList.MAIL_SEND),
			"SEND"
		);

		//初期は消しとく.
		this.m_Edit_LayoutImageButton					= this.m_LayoutScreen.CreateLayoutImageButton(
			null,	//後で追加しますよー.
			null,
			"btn_edit",
			"btn_03",
			false,
			new BaseUIC.UICEventerCall(this.cbButtonEdit),
			new CallBackSoundData(ComSound.eSeList.YES),
			"EDIT"
		);

		// The plain text view is looked up with the flag false, and the edit field below is where
		// the body is typed and read back.
		this.m_Gui_LayoutTextView						= this.m_LayoutScreen.CreateLayoutTextView(null,	null, null, "tx_mail_main_view", false);
		this.m_Gui_LayoutEditTextView					= this.m_LayoutScreen.CreateLayoutEditTextView(null,	null, null, "tx_mail_main_input", true);
		// Multi-line mode is switched on with the values 100 and 100, and the text range is fixed
		// for the field that ContMain reads.
		this.m_Gui_LayoutEditTextView.SetMultiLineMode(100, 100);
		this.m_Gui_LayoutEditTextView.SetTexRangeFix(true);

		// LOCK and UNLOCK, like the other display-only buttons, have no callback and are not
		// stored.
		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_mail_unlock",
			"btn",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.YES),
			"LOCK"
		);

		this.m_LayoutScreen.CreateLayoutImageButton(
			"mask",
			null,
			"btn_mail_lock",
			"btn",
			false,
			null,
			new CallBackSoundData(ComSound.eSeList.YES),
			"UNLOCK"
		);

		//スクロールビュー.
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// Vertical sort with zero margins, the same as the reward window, and SetDisp later
		// disables this scroll view.
		this.m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 0, 0);
	}

	/* ---------------------------------------------------------------- */
	/*	初期化処理が動いているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理.														*/
	/* ---------------------------------------------------------------- */
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理がおわっているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	/* ---------------------------------------------------------------- */
	/*	通信中ギミック処理実体.											*/
	/* ---------------------------------------------------------------- */
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	/* ---------------------------------------------------------------- */
	/*	メイン処理.														*/
	/* ---------------------------------------------------------------- */
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		//描画の前にライフチェック.
		bool main_end = false;
		// Init and disable phases end as in the other layouts, and in DispNow the edit field is
		// also checked for changes before ContMain runs.
		switch (this.m_LayoutScreen.GetContMainState(ref main_end))
		{
		//初期化中.
		case LayoutScreen.ContMainState.InitNow:
			//初期化中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		//破棄中.
		case LayoutScreen.ContMainState.DisableNow:
			//破棄中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		//稼働中.
		case LayoutScreen.ContMainState.DispNow:

			//変更あったら本文内容を保存.
			if (this.m_Gui_LayoutEditTextView.IsChange() == true)
			{
				//改行が使えないから\rが吐き出されたらUnity内で\n分解見たいので吐き出しておく.
				this.m_Gui_LayoutEditTextView.ConvertText(true);

				//本文入力欄.
				this.m_Body = this.m_Gui_LayoutEditTextView.GetText().Split(new char[]{'\n', '\r'});

				//入力にエラーあり.
				if (this.m_Body.Length <= 0)
				{
					this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
				}
				//本文となるテキストがからっぽ.
				else if (this.m_Body[0].Length <= 0)
				{
					// Split treats \n and \r as separate breaks, so "Hi\r\nyou" gives {"Hi", "",
					// "you"} and "\nHi" gives {"", "Hi"}. Only the first element decides, so the
					// second case disables Send even though text follows.
					this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
				}
				//表示物を戻す.
				else
				{
					// Any text in the first line turns Send back on, and later lines are not
					// checked.
					this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				}
			}
			break;
		}

		//メイン.
		this.m_LayoutScreen.ContMain(uic_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ用レイアウト別コールバック.						*/
	/* ---------------------------------------------------------------- */
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event.
		return true;
	}

	/* ---------------------------------------------------------------- */
	/*	レイヤー設定.													*/
	/* ---------------------------------------------------------------- */
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/* ---------------------------------------------------------------- */
	/*	表示設定本文.													*/
	/* ---------------------------------------------------------------- */
	public void SetDisp_Body(string[] a_body)
	{
		// The array is kept as given and is what Send and Edit pass on until the next change in
		// the edit field.
		this.m_Body = a_body;

		//表示失敗テレ隠し用表示.
		if (this.m_Body.Length <= 0)
		{
			// An empty array shows an empty field with Send disabled.
			this.m_Gui_LayoutEditTextView.SetText(string.Empty, true);
			this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
		}
		//本文となるテキストがからっぽ.
		else if (this.m_Body[0].Length <= 0)
		{
			// Example: {"", "Hello"} shows only the empty first line, so the later lines are not
			// shown and Send is disabled.
			this.m_Gui_LayoutEditTextView.SetText(this.m_Body[0], true);
			this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
		}
		//表示物を戻す.
		else
		{
			// When the first line has text, the field shows the given lines joined by line breaks
			// while Send is enabled.
			this.m_Gui_LayoutEditTextView.SetText(string.Join("\n", this.m_Body), true);
			this.m_Send_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}
	}

	/* ---------------------------------------------------------------- */
	/*	表示設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetDisp(
		bool a_disp,
		long a_userid,
		string a_openuserid,
		string a_username
	)
	{
		//表示物設定.
		if (a_disp == false)
		{
			// Hiding only calls SetDispOff and leaves the stored ids and parts unchanged, and when
			// showing, the SetDisp() result is not used.
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp() == true)
		{
		}

		//onの場合.
		if (a_disp == true)
		{
			//ユーザＩＤは送り主のもの.
			this.m_UserId		= a_userid;
			this.m_OpenUserId	= a_openuserid;
			this.m_UserName		= a_username;	//送り主じゃなくて自分のプレイヤーネームを返す.

			//返すボタン表示.
			{
				// The connect point is enabled together with the return button that the
				// constructor attached to it.
				this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
				if (this.m_LayoutData_ReturnButton != null)
				{
					this.m_LayoutData_ReturnButton.SetDisp(true);
				}
			}

			this.m_PlayerName_LayoutTextView.SetTextFormat(true,	"TextFormat_Common_Simple_UserName", a_username);
			this.m_Label_LayoutTextView.SetTextFormat(true,			"TextFormat_Text_LabelSender");
			// The date line shows the current clock time from UtilClock, not a date passed in by
			// the caller.
			this.m_Date_LayoutTextView.SetTextFormat(true,			"TextFormat_Common_Simple_YYYYMMDD", UtilClock.GetDateTime());

			//ボタン有効.
			if (this.m_UserId >= 0)
			{
				// Example: a user id of 0 or above shows and enables Info, while the default -1
				// sets all three flags false, so Info is shown only for a non-negative id.
				this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			//ボタンが無効なら透明にする.
			else
			{
				this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
			// Edit is always hidden here. It was created with no parent part, and no method in
			// this class shows it again.
			this.m_Edit_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);

			// The scroll view is disabled each time this screen is shown.
			this.m_ScrollView.SetEnable(false);
		}
		//offの場合.
		else
		{
			//non.
		}
	}

	/* ---------------------------------------------------------------- */
	/*	プレイヤー情報ボタンイベント.									*/
	/* ---------------------------------------------------------------- */
	private void cbButtonInfo()
	{
		// Passes the id stored by SetDisp, the same value that decided whether this button was
		// shown.
		this.m_CallBack.Req_Info(this.m_UserId);
	}

	/* ---------------------------------------------------------------- */
	/*	送信するボタンイベント.											*/
	/* ---------------------------------------------------------------- */
	private void cbButtonSend()
	{
		//本文だけ送信して後は共通処理.
		this.m_CallBack.Req_SendMail(
			this.m_Body,
			this.m_UserId
		);
	}

	/* ---------------------------------------------------------------- */
	/*	再編集ボタンイベント.											*/
	/* ---------------------------------------------------------------- */
	private void cbButtonEdit()
	{
		// Passes the current body lines back for re-editing, and like Send it uses whatever m_Body
		// holds at the moment of the press.
		this.m_CallBack.Req_Edit(this.m_Body);
	}
}
