/// <summary>
/// Drives one frame-select layout screen that holds a dummy image button and a root absolute node.
/// The constructor creates the LayoutScreen, sets its layer and hooks it to the item collector.
/// InitStart then loads the layout and creates the two elements. ContMain, called every update,
/// closes the init and disable phases once the screen reports them finished. SetDisp and
/// SetDisp_Position act on the root node, so they need InitStart to have run first.
/// </summary>
public class OrganizeLayoutDataNewViewSelectItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "OrganizeLayoutDataNewViewSelectItem";

	private LayoutScreen m_LayoutScreen = null;
	private IOrganizeLayoutDataNewViewSelectItem m_CallBack = null;
	private OrganizeTool.OrganizeWorkData m_WorkData = null;

	// UI定義
	private LayoutImageButton		m_Dummy_LayoutImageButton = null;
	private LayoutAbsolute			m_Root_LayoutAbsolute = null;


	// コンストラクタ
	public OrganizeLayoutDataNewViewSelectItem(
		OrganizeTool.OrganizeWorkData a_workdata,
		IOrganizeLayoutDataNewViewSelectItem a_callback,
		Render2DManager.eLayer a_layer,
		LayoutItemCollector a_layoutitemcollector,
		Layout2TouchManager a_touchmanager
	)
	: base()
	{
		m_WorkData = a_workdata;
		// Runs the same clearing as SetFinish and InitStart, so the element fields go through
		// InstanceDeleter before the screen that creates them exists.
		this.InitSetFinishClear();
		// The screen is named by the runtime type's full name.
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		// Registered after the layer and callback are set; CollectorEventCallBack then receives
		// the collector's events for this screen.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}

	// 初期化＆解放クリア
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_Dummy_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
	}

	// LayoutScreen
	public LayoutScreen GetLayoutScreen() { return m_LayoutScreen; }
	// レンダラーへのフリーインスタンスの解放
	public void SetFinish()
	{
		// The screen is finished before the element references are cleared, since both elements
		// were created by this screen.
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
		// Starts the screen's init phase on this layout; ContMain later closes the phase through
		// SetContMainState_EndInit.
		m_LayoutScreen.InitStart( "orga_fr_select_layout", new string[]{"orga_pack"}, new string[]{"orga_pack_uvlist"}, LayoutScreen.GuiType.Off );

		m_Dummy_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			null, null, null, "btn_orga_fr_dummy", true,
			null, null, "DUMMY"
		);

		m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
			null, null, null, null, true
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
		// nowcall is filled by the call, and the code treats false as the point to close the
		// current init or disable phase.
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
		// Every event name, listed or not, ends in true; the listed names take no action here.
		if( a_eventname == "GetCommand_01_01_280_A_GrayLock" )
		{
		}
		else if( a_eventname == "GetCommand_01_01_280_C_GrayLock" )
		{
		}
		else if( a_eventname == "GetCommand_01_01_280_XXX_GrayLock" )
		{
		}

		return (true);
	}

	// リソースへの登録Renderレイヤーの設定
	public void SetLayer(Render2DManager.eLayer a_layer) { m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM); }

	// 表示座標設定
	public void SetDisp_Position(float a_x, float a_y)
	{
		// Offsets the root node created in InitStart, so this must not be called before InitStart.
		m_Root_LayoutAbsolute.SetOffsetPos(a_x, a_y);
	}

	// 表示ONOFF設定
	public void SetDisp(bool a_disp)
	{
		// OFF指定は即出来る
		if( a_disp == false )
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// 処理中とかだとfalseが返る
			if( m_LayoutScreen.SetDisp() == true )
			{
			}
		}

		// The root node follows a_disp whatever the screen's SetDisp returned, so it is enabled
		// even when the screen refuses the request.
		if( a_disp == true )
		{
			m_Root_LayoutAbsolute.SetEnable(true);
		}
		else
		{
			m_Root_LayoutAbsolute.SetEnable(false);
		}

	}

}
