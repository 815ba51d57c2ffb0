/*
 * Wraps UserInfoLayoutDataView in an outer screen that adds open and close animations. The
 * constructor attaches the inner view as a sub-layout at the info_main_anm anchor. InitStart loads
 * the outer layout, registers the on and off animation layouts and creates the matching anchor.
 * SetDisp enables that anchor and passes the display flag down. The inner view receives the same
 * work data, callback, layer, collector and touch manager, so both screens read one
 * UserInfoWorkData.
 */
using nsCOMMON_HD;
using nsSWF_SPRITE_ID;

// 【UserInfoLayoutDataViewRoot】
public class UserInfoLayoutDataViewRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "UserInfoLayoutDataViewRoot";
	
	private LayoutScreen m_LayoutScreen;
	private IUserInfoLayoutDataViewRoot m_CallBack;
	private UserInfoTool.UserInfoWorkData m_WorkData;
	
	/// <summary>
	/// The inner screen. SetDisp skips it while it is null.
	/// </summary>
	private UserInfoLayoutDataView m_LayoutData_Window;

	private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

	public UserInfoLayoutDataViewRoot(UserInfoTool.UserInfoWorkData a_workdata, IUserInfoLayoutDataViewRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		
		this.InitSetFinishClear();
		
		// レイヤーを作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		
		m_CallBack = a_callback;
		
		m_LayoutData_Window = null;
		m_LayoutData_Window = new UserInfoLayoutDataView(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_Window, null, null, "info_main_anm");

		// 入力を受けたら、コレクターに通知してもらえるようにする
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
	}

	// レイアウトのスクリーンを取得する
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	
	// レイアウトを終了する
	public void SetFinish()
	{
		// 中のリソースを全て解放
		m_LayoutScreen.SetFinish();
		
		// 全ての参照を外す
		this.InitSetFinishClear();
	}

	// 入力するかどうかのフラグ
	public void SetInput(bool a_flag)
	{
		// スクリーンの入力フラグを立てる
		m_LayoutScreen.SetInput(a_flag);
	}
	
	// 終了中のレイアウトでも強制Disdableをしてもらうかどうかのフラグ
	public void SetMustDisableEvent(bool a_flag)
	{
		// スクリーンのMustDisableフラグを立てる
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	
	// 開始する
	public void InitStart()
	{
		this.InitSetFinishClear();
		
		// レイアウトリソースの読み込みを開始
		m_LayoutScreen.InitStart("info_anm_off_layout",	new string[] { "info_pack" }, new string[] { "info_pack_uvlist" }, LayoutScreen.GuiType.Off);
		
		// 番兵
		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off);
		
		// Registers the on and off layouts driven by SetDisp_SetOpenAnime and
		// SetDisp_SetCloseAnime. SetDisp_IsAnime reports whether either is running.
		m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout", null, null);

		// レイアウトから取得するオブジェクトを登録しておく
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
		
		{ // 座標取得用
			// Has the same name as the inner view's sub-layout slot and is enabled each time
			// SetDisp runs.
			m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "info_main_anm", true);
		}
	}
	
	// レイアウトのセットアップ中かどうか
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}
	
	// レイアウトを終了開始する
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	
	// レイアウトの終了中かどうか
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}
	
	// 右ボタンの更新
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}
	
	// 更新処理
	public void ContMain(bool a_uic_flag)
	{
		bool l_uic_flag = a_uic_flag;

		// もしUIC系がfalseを返してきたら、次の更新用にUIC系を完了させておく
		bool l_return_value = false;
		switch(m_LayoutScreen.GetContMainState(ref l_return_value))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(l_return_value == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(l_return_value == false)
			{
				// 終了完了終了処理
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			
			break;
		case LayoutScreen.ContMainState.DispNow:
			// 表示中の処理
			break;
		}
		
		// スクリーン用の更新
		m_LayoutScreen.ContMain(l_uic_flag, true);
	}

	// レイアウトのスクリーンから呼ばれるコールバック
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// 上のレイヤーでイベントが発生
		
		return true;
	}
	
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	
	public void SetDisp_SetOpenAnime()
	{
		m_LayoutScreen.OpenCloseAnime_Open();
	}
	public void SetDisp_SetCloseAnime()
	{
		m_LayoutScreen.OpenCloseAnime_Close();
	}
	public bool SetDisp_IsAnime()
	{
		return m_LayoutScreen.OpenCloseAnime_IsAnime();
	}
	/// <summary>
	/// The outer screen's SetDisp is called for both values of a_disp. Only the inner view receives
	/// the flag, and with true it refills every view from the work data.
	/// </summary>
	public void SetDisp(bool a_disp)
	{
		if(m_LayoutScreen.SetDisp())
		{
		}
		
		if(m_LayoutData_Window != null)
		{
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			m_LayoutData_Window.SetDisp(a_disp);
		}
	}
}
