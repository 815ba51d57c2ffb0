//----------------------------------------------
// UNION編集
//----------------------------------------------
using UnityEngine;
//============================================
// UNION編集 レイアウトデータ
//============================================
public class UnionLayoutDataOptionRoot : IComDispLayoutDataInterface
{
	/// <summary>
	/// Registration name passed to RegToLayoutItemCollector in InitStart.
	/// </summary>
	public const string s_MyClassName = "UnionLayoutDataOptionRoot";// クラス名
	
	// 表示管理
	private LayoutScreen				m_LayoutScreen;
	// コールバック
	private IUnionLayoutDataOptionRoot	m_CallBack;
	// ワークデータ
	private UnionTool.UnionWorkData		m_WorkData;

	// 編集オプション
	UnionLayoutDataOption				m_LayoutData_Option;

	// 背景の収集用
	private LayoutAbsolute				m_ConnectPoint_Base_LayoutAbsolute;

	//============================================
	// コンストラクタ
	//============================================
	public UnionLayoutDataOptionRoot(
			UnionTool.UnionWorkData				a_workdata,
			IUnionLayoutDataOptionRoot			a_callback,
			Render2DManager.eLayer				a_layer,
			LayoutItemCollector					a_layoutitemcollector,
			Layout2TouchManager					a_touchmanager
		)
	{
		// ワークデータ
		m_WorkData = a_workdata;
		// 初期化
		_InitSetFinishClear();
		// 表示管理の初期化
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		// レイヤー
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		// コールバック
		m_CallBack = a_callback;

		// 編集オプション
		m_LayoutData_Option = null;
		// The root's callback is handed to the option layout, so the option's decide and emblem
		// requests go to the same receiver as the root's.
		m_LayoutData_Option = new UnionLayoutDataOption(
			a_workdata,
			a_callback,
			a_layer,
			a_layoutitemcollector,
			a_touchmanager
		);
		// The option layout is attached under "uni_pop_anm", the same label used for the base
		// anchor that InitStart creates and SetDisp enables.
		m_LayoutScreen.AddSubLayout(
				false,
				m_LayoutData_Option,
				null,// サブレイアウト作成要求のキーワード
				null,// オープン／クローズの注視点ラベル
				"uni_pop_anm"// ItemCollector登録ラベル
			);
		
		// レイアウト収集
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}
	
	//============================================
	// 初期化と完了時クリーン
	//============================================
	private void _InitSetFinishClear()
	{
		// 背景の収集用
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
	}

	//============================================
	// レイアウトを取得する
	//============================================
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	//============================================
	// 完了する
	//============================================
	public void SetFinish()
	{
		// 表示管理の開放
		m_LayoutScreen.SetFinish();
		// 初期化と完了時クリーン
		_InitSetFinishClear();
	}

	//============================================
	// 入力ＯＮ／ＯＦＦ
	//============================================
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	//============================================
	// 強制破棄指定
	//============================================
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	//============================================
	// 初期化処理開始
	//============================================
	public void InitStart()
	{
		// 初期化と完了時クリーン
		_InitSetFinishClear();

		// レイアウト作成
		m_LayoutScreen.InitStart(
				"union2_pop_off_layout",
				new string[]{"union_pack"},
				new string[]{"union_pack_uvlist"},
				LayoutScreen.GuiType.On
			);
		// スクロールサブレイアウト
		m_LayoutScreen.AddScrollSubLayout();
		// アニメ
		m_LayoutScreen.CreateOpenCloseAnime("union2_pop_on_layout", "union2_pop_off_layout", null, null);
		// レイアウト収集登録
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
		
		// パーツ生成
		m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
				null,
				null,
				null,
				"uni_pop_anm",// 表示有効な基準点
				true
			);
	}

	//============================================
	// 初期化処理のダウンロード完了待ち.コールバックによる破棄タイプ
	//============================================
	public bool IsInitNow()
	{
		// 表示管理によるコールバックによる破棄
		return m_LayoutScreen.IsInitNow();
	}

	//============================================
	// 終了処理開始
	//============================================
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		// 表示管理の終了
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	//============================================
	// 終了処理開始.コールバックによる破棄タイプ
	//============================================
	public bool IsDisableNow()
	{
		// 表示管理によるコールバックによる破棄
		return m_LayoutScreen.IsDisableNow();
	}

	//============================================
	// ＧＵＩメイン
	//============================================
	public void ContGuiMain()
	{
		// 表示管理のＧＵＩメイン
		m_LayoutScreen.ContGuiMain();
	}

	//============================================
	// メインスレッドからのコールバック
	//============================================
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool first = false;

		// The phases are handled as in the option layout: init and disable end only on a call
		// where first comes back false.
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
		// During display, range fixing on the option's recruit text is switched on every call:
		// false while the open/close animation plays, true once it stops. ContMain has to keep
		// being called through the animation for the switch back to true to happen.
		case LayoutScreen.ContMainState.DispNow:
			// 表示物の制御
			if(m_LayoutScreen.OpenCloseAnime_IsAnime())
			{
				// アニメ中は募集メッセージの入力を止める
				m_LayoutData_Option.SetDisp_SetTexRangeFix(false);
			}
			else
			{
				// アニメ中ではない
				m_LayoutData_Option.SetDisp_SetTexRangeFix(true);
			}
			break;
		}

		// 表示管理のメインスレッドからのコールバック
		m_LayoutScreen.ContMain(uic_flag, true);
	}
	
	//============================================
	// コールバック関数
	//============================================
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event without acting on it.
		return(true);
	}
	
	//============================================
	// レイヤーを切り替える
	//============================================
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// レイヤー
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	


	//============================================
	// 表示を開く時のアニメを開始する
	//============================================
	public void SetDisp_SetOpenAnime()
	{
		// Range fixing is set to false at once, so the recruit text is held from the moment the
		// animation starts rather than from the next ContMain.
		m_LayoutScreen.OpenCloseAnime_Open();
		// 表示物の制御
		m_LayoutData_Option.SetDisp_SetTexRangeFix(false);
 	}
	//============================================
	// 表示を閉じる時のアニメを開始する
	//============================================
	public void SetDisp_SetCloseAnime()
	{
		// The same applies to the close animation; ContMain does not set the range fix back to
		// true while the animation runs.
		m_LayoutScreen.OpenCloseAnime_Close();
		// 表示物の制御
		m_LayoutData_Option.SetDisp_SetTexRangeFix(false);
 	}
	//============================================
	// 表示を開く時、閉じる時のアニメ中か？
	//============================================
	public bool SetDisp_IsAnime()
	{
		// Callers can poll this after SetDisp_SetOpenAnime or SetDisp_SetCloseAnime to wait for
		// the animation to end.
		return (m_LayoutScreen.OpenCloseAnime_IsAnime());
	}

	//============================================
	// 表示処理
	//============================================
	public void SetDisp()
	{
		// タブ部分の表示
		if(m_LayoutScreen.SetDisp())
		{
			// 遅延開放
		}

		// 編集オプション
		if(m_LayoutData_Option != null)
		{
			// 背景の制御
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			// 編集オプション
			m_LayoutData_Option.SetDisp();
		}
	}

	//============================================
	// エンブレムパラメータを受け取る
	//============================================
	public void SetEmblemParam(UnionEmblemParam a_unionemblemparam)
	{
		// Forwards an emblem choice to the option layout, which ignores null params and params
		// equal to the current one.
		if(m_LayoutData_Option != null){
			m_LayoutData_Option.SetEmblemParam(a_unionemblemparam);
		}
	}
}
