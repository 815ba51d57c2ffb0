/// <summary>
/// Builds the support-select screen: a back button, eight support panels as sub layouts, and
/// Omakase and Help image buttons whose presses reach the callback as Req_Omakase and Req_Help. The
/// constructor creates the sub layouts and attaches each one to a named point. InitStart later
/// creates LayoutAbsolute nodes under the same names, so the two name lists must agree.
/// SetDisp(true) enables those nodes and shows panel ii with support index ii, so panel order
/// equals the index into the work data's support list. ContMain runs each update to close the init
/// and disable phases.
/// </summary>
public class OrganizeLayoutDataSupport : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "OrganizeLayoutDataSupport";

	private LayoutScreen m_LayoutScreen = null;
	private IOrganizeLayoutDataSupport m_CallBack = null;
	private OrganizeTool.OrganizeWorkData m_WorkData = null;

	// UI定義
	private LayoutDataReturnButton				m_LayoutData_ReturnButton = null;
	/// <summary>
	/// Eight panels, one for each support index 0 to 7; InitStart uses the same count for the
	/// connect points.
	/// </summary>
	private OrganizeLayoutDataSupportItem[]		m_LayoutData_Item = null;
	private LayoutAbsolute						m_ConnectPoint_ReturnButton_LayoutAbsolute = null;
	/// <summary>
	/// Parallel to m_LayoutData_Item: entry ii is the node named parts_sup_winNN that panel ii is
	/// attached to.
	/// </summary>
	private LayoutAbsolute[]					m_ConnectPoint_Item_LayoutAbsolute = null;
	private LayoutImageButton					m_Omakase_LayoutImageButton = null;
	private LayoutImageButton					m_Help_LayoutImageButton = null;


	// コンストラクタ
	public OrganizeLayoutDataSupport(
		OrganizeTool.OrganizeWorkData a_workdata,
		IOrganizeLayoutDataSupport a_callback,
		Render2DManager.eLayer a_layer,
		LayoutItemCollector a_layoutitemcollector,
		Layout2TouchManager a_touchmanager
	)
	: base()
	{
		m_WorkData = a_workdata;
		this.InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;

		// ★Itemは先に生成しておかないといけない
		int l_count = 0;
		
		// ボタン
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(
			a_workdata,
			a_callback,
			a_layer,
			a_layoutitemcollector,
			a_touchmanager,
			LayoutDataReturnButton.ButtonType.Back,
			OrganizeLayoutDataSupport.s_MyClassName
		);
		// Attached at common_hd_bt_back, the same name InitStart uses for
		// m_ConnectPoint_ReturnButton_LayoutAbsolute.
		m_LayoutScreen.AddSubLayout(
			false,
			m_LayoutData_ReturnButton,
			null, null,
			"common_hd_bt_back"
		);

		// エレメント種類分
		m_LayoutData_Item = new OrganizeLayoutDataSupportItem[8];
		l_count = m_LayoutData_Item.Length;
		for(int ii=0;ii<l_count;ii++)
		{
			// Each panel gets this screen as parent, its position ii, and the layer enum value one
			// above this screen's layer.
			m_LayoutData_Item[ii] = new OrganizeLayoutDataSupportItem(
				a_workdata,
				this,
				ii,
				a_callback,
				(Render2DManager.eLayer)((int)a_layer + 1),
				a_layoutitemcollector,
				a_touchmanager
			);
			// The attach name is ii+1 padded to two digits: ii 0 gives parts_sup_win01, and ii 7
			// gives parts_sup_win08.
			m_LayoutScreen.AddSubLayout(
				false,
				m_LayoutData_Item[ii],
				null, null,
				"parts_sup_win"+(ii+1).ToString("d2")
			);
		}

		// ★ここ大事で、自分で作ったLayoutは、必ずCollectorに登録する。
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}

	// 初期化＆解放クリア
	private void InitSetFinishClear()
	{
		// Only the elements created in InitStart are cleared here; the back button and panels
		// built in the constructor are kept across SetFinish and InitStart.
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Item_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Omakase_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Help_LayoutImageButton);
	}

	// LayoutScreen
	public LayoutScreen GetLayoutScreen() { return m_LayoutScreen; }
	// レンダラーへのフリーインスタンスの解放
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	// Screen系
	public void SetInput(bool a_flag) { m_LayoutScreen.SetInput(a_flag); }

	// 行儀の悪い事を強制的にする
	public void SetMustDisableEvent(bool a_flag) { m_LayoutScreen.SetMustDisableEvent(a_flag); }

	// ----
	// 初期化処理開始
	// ----
	public void InitStart()
	{
		this.InitSetFinishClear();
		// Starts the init phase on the base layout; the scroll area, collector registration and
		// element creation below all follow on the same screen.
		m_LayoutScreen.InitStart( "orga_sup_base_layout", new string[]{"orga_pack"}, new string[]{"orga_pack_uvlist"}, LayoutScreen.GuiType.Off );

		// リストエリア準備
		m_LayoutScreen.AddScrollSubLayout(
			null, null, null, null, null,
			LayoutScreen.GuiType.Off, -1
			);

		// ★ここ大事で、自分で作ったLayoutは、必ずCollectorに登録する。
		m_LayoutScreen.RegToLayoutItemCollector(OrganizeLayoutDataSupport.s_MyClassName);

		// サブレイアウトを作る上での登録位置
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
			null, null, null, "common_hd_bt_back", false
		); 
		// Eight nodes, matching the panel count and names from the constructor, because SetDisp
		// indexes both arrays with the same ii.
		m_ConnectPoint_Item_LayoutAbsolute = new LayoutAbsolute[8];
		int l_count = m_ConnectPoint_Item_LayoutAbsolute.Length;
		for(int ii=0;ii<l_count;ii++)
		{
			m_ConnectPoint_Item_LayoutAbsolute[ii] = m_LayoutScreen.CreateLayoutAbsolute(
				null, null, null, "parts_sup_win"+(ii+1).ToString("d2"), false
			);
		}

		// お任せ
		m_Omakase_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_sup_omakase", "btn", false,
			cbButtonOmakase, new CallBackSoundData(ComSound.eSeList.YES), "OMALASE"
		);

		// ヘルプ
		m_Help_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_orga_help", "btn", true,
			cbButtonHelp, new CallBackSoundData(ComSound.eSeList.YES), "HELP"
		);

	}

	// 初期化処理中かどうか
	public bool IsInitNow() { return (m_LayoutScreen.IsInitNow());}

	// ----
	// 終了処理開始
	// ----
	public void DisableStart(bool a_fadeout, int a_delay_count) { m_LayoutScreen.DisableStart(a_fadeout, a_delay_count); }
	// 終了処理中かどうか
	public bool IsDisableNow() { return (m_LayoutScreen.IsDisableNow()); }

	// ----
	// GUI作成コールバック - レイアウトから、GUIが作られたらコールされます
	// ----
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	// ----
	// Update毎呼び出し中の処理。
	// a_uic_flag … UI的なタッチはできないけど、カーソル移動は出来る時は「true」。Dialogが表示されている時など。
	// ----
	public void ContMain(bool a_uic_flag)
	{
		bool ui_touch = a_uic_flag;

		bool nowcall = false;
		// As in the other screens, nowcall false closes a running init or disable phase, and the
		// screen's own update runs afterwards in every state.
		switch( m_LayoutScreen.GetContMainState(ref nowcall) )
		{
		case LayoutScreen.ContMainState.InitNow:
			// 終了チェック
			if( nowcall == false )
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			// 終了チェック
			if( nowcall == false )
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			// 通常時
			break;
		}

		// タッチてけいれい処理
		m_LayoutScreen.ContMain(ui_touch, true);
	}

	// Collectorのイベントコールバック
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Returns true for every event without acting on it.
		return (true);
	}

	// リソースへの登録Renderレイヤーの設定
	public void SetLayer(Render2DManager.eLayer a_layer) { m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM); }

	// 表示ONOFF設定
	public void SetDisp(bool a_disp)
	{
		// OFF指定は即出来る
		if( a_disp == false )
		{
			// Hiding touches only the screen; the nodes, panels and buttons are not changed,
			// because the off branch below is empty.
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// 処理中とかだとfalseが返る
			if( m_LayoutScreen.SetDisp() == true )
			{
			}
		}

		if( a_disp == true )
		{
			// The nodes and buttons from InitStart are used without null checks, so SetDisp(true)
			// needs InitStart to have run; only the constructor-built back button and panel array
			// are checked.
			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			if( m_LayoutData_ReturnButton != null ) { m_LayoutData_ReturnButton.SetDisp(true); }

			int l_count = m_ConnectPoint_Item_LayoutAbsolute.Length;
			for(int ii=0;ii<l_count;ii++)
			{
				m_ConnectPoint_Item_LayoutAbsolute[ii].SetEnable(true);
			}
			if( m_LayoutData_Item != null )
			{
				l_count = m_LayoutData_Item.Length;
				for(int ii=0;ii<l_count;ii++)
				{
					// Panel ii shows support index ii, which it uses to read m_SupportList and to
					// pick its name text and icon.
					m_LayoutData_Item[ii].SetDisp(true, ii);
				}
			}

			m_Omakase_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_Help_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
		}
		else
		{
		}
	}

	private void cbButtonOmakase()
	{
		// Forwards the press to the callback; nothing else changes here.
		m_CallBack.Req_Omakase();
	}
	private void cbButtonHelp()
	{
		m_CallBack.Req_Help();
	}
}
