//----------------------------------------------
// UNION
//----------------------------------------------
using UnityEngine;
//============================================
// UNIONメンバー操作 レイアウトデータ
//============================================
public class UnionLayoutDataPop : IComDispLayoutDataInterface
{
	/// <summary>
	/// Registration name for the collector, also passed as the owner name to the return button.
	/// </summary>
	public const string s_MyClassName = "UnionLayoutDataPop";// クラス名
	
	// 表示管理
	private LayoutScreen				m_LayoutScreen;
	// コールバック
	private IUnionLayoutDataPop			m_CallBack;
	// ワークデータ
	private UnionTool.UnionWorkData		m_WorkData;

	// 戻るボタン
	private LayoutDataReturnButton		m_LayoutData_ReturnButton;

	// 名前
	private LayoutTextView				m_Title_LayoutTextView;
	// UNION脱退
	private LayoutImageButton			m_Retire_LayoutImageButton;
	// UNION追放
	private LayoutImageButton			m_Expulsion_LayoutImageButton;
	// UNION解散
	private LayoutImageButton			m_Break_LayoutImageButton;
	// 団長任命　
	private LayoutImageButton			m_AptLeader_LayoutImageButton;

	// 戻るボタンの基準点
	private LayoutAbsolute				m_ConnectPoint_ReturnButton_LayoutAbsolute;

	// データリスト番号
	private int							m_Data_ListIndex = -1;

	//============================================
	// コンストラクタ
	//============================================
	public UnionLayoutDataPop(
			UnionTool.UnionWorkData				a_workdata,
			IUnionLayoutDataPop					a_callback,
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
		
		// 戻るボタン
		m_LayoutData_ReturnButton = null;
		// Built with this layout's callback, so the return request goes to the same receiver as
		// the member action requests.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(
				a_workdata,
				a_callback,
				a_layer,
				a_layoutitemcollector,
				a_touchmanager,
				LayoutDataReturnButton.ButtonType.CloseS,
				s_MyClassName
			);
		// Attached under "common_hd_bt_close_s", the label InitStart also uses for the return
		// button's anchor, which SetDisp enables before the button is shown.
		m_LayoutScreen.AddSubLayout(
				false,
				m_LayoutData_ReturnButton,
				null,// サブレイアウト作成要求のキーワード
				null,// オープン／クローズの注視点ラベル
				"common_hd_bt_close_s"// ItemCollector登録ラベル
			);
		
		
		// レイアウト収集
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}

	//============================================
	// 初期化と完了時クリーン
	//============================================
	private void _InitSetFinishClear()
	{
		// データリスト番号
		m_Data_ListIndex = -1;

		// 名前
		InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);
		// UNION脱退
		InstanceDeleter.SetFinish(ref m_Retire_LayoutImageButton);
		// UNION追放
		InstanceDeleter.SetFinish(ref m_Expulsion_LayoutImageButton);
		// UNION解散
		InstanceDeleter.SetFinish(ref m_Break_LayoutImageButton);
		// 団長任命　
		InstanceDeleter.SetFinish(ref m_AptLeader_LayoutImageButton);

		// 戻るボタンの基準点
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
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
				"union2_pop_sub_layout",
				new string[]{"union_pack"},
				new string[]{"union_pack_uvlist"},
				LayoutScreen.GuiType.Off
			);
		// スクロールサブレイアウト
		m_LayoutScreen.AddScrollSubLayout();
		// レイアウト収集登録
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
		
		// パーツ生成
		m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_player_name2", true);
		// All four action buttons are created with false as their fifth argument; SetDisp then
		// shows or hides each one based on the selected member and the viewer's role. Expulsion
		// plays WINDOW_LACK, the others YES.
		m_Retire_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_retire", "btn_12", false, cbButtonRetire, new CallBackSoundData(ComSound.eSeList.YES), "RETIRE");
		m_Expulsion_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_expulsion", "btn_11_3", false, cbButtonExpulsion, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), "EXPULSION");
		m_Break_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_uni_break", "btn_12_2", false, cbButtonBreak, new CallBackSoundData(ComSound.eSeList.YES), "BREAK");
		m_AptLeader_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_apt_leader", "btn_11_4", false, cbButtonAptLeader, new CallBackSoundData(ComSound.eSeList.YES), "APTLEADER");
		// 戻るボタンの基準点
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
				null,
				null,
				null,
				"common_hd_bt_close_s",// 表示有効な基準点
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
			// No per-frame work is done while displayed; the buttons are set only in SetDisp.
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
	// 表示処理
	//============================================
	public void SetDisp(int a_data_listindex)
	{
		// タブ部分の表示
		if(m_LayoutScreen.SetDisp())
		{
			// 遅延開放
		}

		// データリスト番号
		m_Data_ListIndex = a_data_listindex;

		// 戻るボタンの基準点
		m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);

		// ユーザ名
		string ss = m_WorkData.m_MemberList[m_Data_ListIndex].GetUserName(true);
		// The title shows the selected member's name from GetUserName(true). a_data_listindex has
		// to be a valid index into m_MemberList, because it is read here before any check.
		m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", ss);
		// 団体所属中に団長か否か
		bool flag_me_leader = false;
		// 選択されたメンバーが自分か
		bool flag_me_notmember = false;
		int member_num = 0;
		// Scans every slot: slots with m_UserId >= 0 count as members, and the viewer is leader
		// when their own entry has m_UserPostId 0. For example, slots with IDs 5, 9 and -1 give
		// member_num 2.
		for(int j=0; j<m_WorkData.m_MemberList.Count; j++)
		{
			if(m_WorkData.m_MemberList[j].m_UserId >= 0)
			{
				if(m_WorkData.m_MemberList[j].m_UserId == ComUser.UserId && m_WorkData.m_MemberList[j].m_UserPostId == 0)
				{
					flag_me_leader = true;
				}
				member_num++;
			}
		}
		// Despite its name, flag_me_notmember is true when the selected member is the viewer.
		if(m_WorkData.m_MemberList[m_Data_ListIndex].m_UserId == ComUser.UserId)
		{
			flag_me_notmember = true;
		}

		// UNION追放
		if(!flag_me_notmember && flag_me_leader)
		{
			// Expulsion is shown only when a leader views another member; it is hidden in every
			// other case.
			m_Expulsion_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}
		else
		{
			m_Expulsion_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
		}
		// UNION脱退		UNION解散
		if(flag_me_notmember)
		{
			// When viewing oneself, a leader who is the only member (member_num == 1) gets Break
			// and not Retire; anyone else, including a leader with other members, gets Retire and
			// not Break. When viewing another member, both are hidden.
			if(flag_me_leader && member_num == 1)
			{
				// UNION解散
				m_Break_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				// UNION脱退
				m_Retire_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
			else
			{
				// UNION脱退
				m_Retire_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				// UNION解散
				m_Break_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
		}
		else
		{
			// UNION解散
			m_Break_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			// UNION脱退
			m_Retire_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
		}
		// 団長任命　
		if(!flag_me_notmember && flag_me_leader)
		{
			// Leader appointment follows the same rule as expulsion: it is shown only to a leader
			// viewing another member.
			m_AptLeader_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}
		else
		{
			m_AptLeader_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
		}

		// 戻るボタン
		if(m_LayoutData_ReturnButton != null)
		{
			m_LayoutData_ReturnButton.SetDisp(true);
		}
	}

	//============================================
	// UNION脱退
	//============================================
	void cbButtonRetire()
	{
		// Every action sends m_Data_ListIndex as last stored by SetDisp; after a clear it is -1.
		m_CallBack.Req_Retire(m_Data_ListIndex);
	}
	//============================================
	// UNION追放
	//============================================
	void cbButtonExpulsion()
	{
		m_CallBack.Req_Expulsion(m_Data_ListIndex);
	}
	//============================================
	// UNION解散
	//============================================
	void cbButtonBreak()
	{
		m_CallBack.Req_Break(m_Data_ListIndex);
	}
	//============================================
	// 団長任命
	//============================================
	void cbButtonAptLeader()
	{
		// Requests post 0 for the selected member, the same post value SetDisp treats as leader.
		m_CallBack.Req_UserPost(m_Data_ListIndex, 0);
	}
}
