/*
 * Hosts the reward result window inside an animated frame. The constructor builds a
 * MailLayoutDataResultDialog and attaches it twice at the info_main_anm point, once at the base
 * and once under mask. InitStart creates the two matching LayoutAbsolute connect points and an
 * open/close animation between the on and off layouts. The open and close methods start that
 * animation, and SetDisp_IsAnime reports whether it is still playing. SetDisp shows the frame and
 * passes the reward list down to the inner window.
 */
using UnityEngine;
using nsComDisp2DScreen;

/*---------------------------------------------------------------------------------------------------------
	受取った報酬レイアウト
---------------------------------------------------------------------------------------------------------*/

public class MailLayoutDataResultDialogRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataResultDialogRoot";
	
	/* ---------------------------------------------------------------- */
	/*	インスタンス.													*/
	/* ---------------------------------------------------------------- */
	private LayoutScreen					m_LayoutScreen;

	/* ---------------------------------------------------------------- */
	/*	会話インターフェース.											*/
	/* ---------------------------------------------------------------- */
	private IMailLayoutDataResultDialogRoot	m_CallBack;

	/* ---------------------------------------------------------------- */
	/*	ワークデータ.													*/
	/* ---------------------------------------------------------------- */
	private MailTool.MailWorkData			m_WorkData;

	/* ---------------------------------------------------------------- */
	/*	レイアウト.														*/
	/* ---------------------------------------------------------------- */
	private MailLayoutDataResultDialog		m_LayoutData_Window = null;

	/* ---------------------------------------------------------------- */
	/*	レイアウトオブジェクト群.										*/
	/* ---------------------------------------------------------------- */
	private LayoutAbsolute		m_ConnectPoint_Base_LayoutAbsolute;			//こいつにレイアウトを接続.
	/// <summary>
	/// Both connect points are looked up at info_main_anm, the attach point used in the
	/// constructor's AddSubLayout calls, and SetDisp enables them before showing the window.
	/// </summary>
	private LayoutAbsolute		m_ConnectPoint_Mask_LayoutAbsolute;			//こいつにレイアウトを接続.

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ.													*/ 
	/*	※iTween対応.													*/
	/* ---------------------------------------------------------------- */
	public MailLayoutDataResultDialogRoot(MailTool.MailWorkData a_workdata, IMailLayoutDataResultDialogRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;

		//サブで使うウィンドウレイアウトを作成.
		this.m_LayoutData_Window = new MailLayoutDataResultDialog(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);

		//レイアウトを登録.
		this.m_LayoutScreen.AddSubLayout(false,this.m_LayoutData_Window,		null,	null, "info_main_anm");
		// The same window is attached a second time. The first call uses flag false with no mask
		// parts, and this one uses flag true with mask on both sides, both at info_main_anm.
		this.m_LayoutScreen.AddSubLayout(true, this.m_LayoutData_Window,		"mask",	"mask", "info_main_anm");

		//コレクター登録.
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/* ---------------------------------------------------------------- */
	/*	メンバ初期化＆終了処理.											*/
	/* ---------------------------------------------------------------- */
	private void InitSetFinishClear()
	{
		// Finishes both connect points by reference, and it is called from the constructor,
		// SetFinish and InitStart.
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_Base_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_Mask_LayoutAbsolute);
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

		// Loads info_anm_off_layout with no texture packs, then adds the same layout again as the
		// scroll sub-layout under mask with no scroll area name.
		this.m_LayoutScreen.InitStart("info_anm_off_layout");
		this.m_LayoutScreen.AddScrollSubLayout("info_anm_off_layout", null, null, null,"mask");
		// Builds the open/close animation from the on and off layouts, which SetDisp_SetOpenAnime
		// and SetDisp_SetCloseAnime later drive.
		this.m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout", "info_anm_on_layout", "info_anm_off_layout");

		this.m_LayoutScreen.RegToLayoutItemCollector(MailLayoutDataResultDialogRoot.s_MyClassName);

		// This base connect point at the screen root matches the first AddSubLayout call in the
		// constructor.
		this.m_ConnectPoint_Base_LayoutAbsolute		= this.m_LayoutScreen.CreateLayoutAbsolute(null,	null, null, "info_main_anm", true);
		// This mask connect point matches the second AddSubLayout call.
		this.m_ConnectPoint_Mask_LayoutAbsolute		= this.m_LayoutScreen.CreateLayoutAbsolute("mask",	null, null, "info_main_anm", true);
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
		// Uses the same phase check as the other layouts: init or disable is closed only when
		// main_end is false.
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
	/*	アニメーション開く設定.											*/
	/* ---------------------------------------------------------------- */
	public void SetDisp_SetOpenAnime()
	{
		// Starts the opening animation created in InitStart, and SetDisp_IsAnime tells when it has
		// finished.
		this.m_LayoutScreen.OpenCloseAnime_Open();
	}

	/* ---------------------------------------------------------------- */
	/*	アニメーション閉じる設定.										*/
	/* ---------------------------------------------------------------- */
	public void SetDisp_SetCloseAnime()
	{
		// Starts the closing animation without changing the frame's display state.
		this.m_LayoutScreen.OpenCloseAnime_Close();
	}

	/* ---------------------------------------------------------------- */
	/*	アニメーション中か取得.											*/
	/* ---------------------------------------------------------------- */
	public bool SetDisp_IsAnime()
	{
		// True while the open or close animation is still playing.
		return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
	}

	/* ---------------------------------------------------------------- */
	/*	表示設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetDisp(bool a_disp, LayoutParam_Reward[] a_rewarditem_list)
	{
		//表示物設定.
		if (this.m_LayoutScreen.SetDisp() == true)
		{

		}

		//onの場合はrootの設定(リソースが未ロードの場合はこの時点でダメ。ここから処理を振り分け.)
		if (this.m_LayoutData_Window != null)
		{
			// m_LayoutData_Window is assigned in the constructor, so this branch runs for every
			// constructed frame. Both connect points are turned on even when a_disp is false, and
			// only the inner window hides.
			this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			this.m_ConnectPoint_Mask_LayoutAbsolute.SetEnable(true);
			// The reward list goes unchanged to the window, which shows at most fifty rows.
			this.m_LayoutData_Window.SetDisp(a_disp, a_rewarditem_list);
		}
	}
}
