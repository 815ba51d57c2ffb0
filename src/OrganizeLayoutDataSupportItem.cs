/// <summary>
/// Shows one support entry: up to three weapon-and-character mini panels, the summed support value,
/// the entry's name text and type icon, and a select button. The constructor builds the three mini
/// sub layouts. InitStart loads the panel layout and creates the connect nodes, texts, icons and
/// three empty-slot backgrounds. SetDisp(true, index) fills them from the work data's support list
/// at that index. The parent passes its panel position both as m_ParentIndex, fixed for the
/// collector name, and as the support index on each SetDisp. A select press reports the stored
/// support index to the callback.
/// </summary>
public class OrganizeLayoutDataSupportItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "OrganizeLayoutDataSupportItem";

	private LayoutScreen m_LayoutScreen = null;
	private IOrganizeLayoutDataSupportItem m_CallBack = null;
	private OrganizeTool.OrganizeWorkData m_WorkData = null;
	private OrganizeLayoutDataSupport m_Parent = null;
	/// <summary>
	/// Position among the parent's panels. It is set once in the constructor and appended to the
	/// collector name, so each of the parent's panels gets its own name, such as
	/// OrganizeLayoutDataSupportItem.3.
	/// </summary>
	private int m_ParentIndex = -1;
	/// <summary>
	/// Which support-list entry is shown: -1 until SetDisp(true) sets it, and reset to -1 by
	/// InitStart and SetFinish.
	/// </summary>
	private int m_SupportIndex = -1;

	// UI定義
	private LayoutDataWeaponAndCharaMini[]		m_LayoutData_WAC_Mini = null;
	/// <summary>
	/// Entry ii is the node named sel_list_slot_unit_min_00N that mini panel ii is attached to.
	/// </summary>
	private LayoutAbsolute[]					m_ConnectPoint_WAC_Mini_LayoutAbsolute = null;
	private LayoutImageButton					m_Select_LayoutImageButton = null;
	private LayoutTextView						m_SupportValue_LayoutTextView = null;
	private LayoutTextView						m_SupportName_LayoutTextView = null;
	private LayoutImageView						m_SupportIndexIcon_LayoutImageView = null;
	private LayoutImageView						m_NoSelectIcon_LayoutImageView = null;
	/// <summary>
	/// Empty-slot backgrounds, one per mini slot; SetDisp shows each one exactly when its slot has
	/// no entry.
	/// </summary>
	private LayoutImageView[]					m_ItemBg_LayoutImageView = null;

	// コンストラクタ
	public OrganizeLayoutDataSupportItem(
		OrganizeTool.OrganizeWorkData a_workdata,
		OrganizeLayoutDataSupport a_parent,
		int a_index,
		IOrganizeLayoutDataSupportItem a_callback,
		Render2DManager.eLayer a_layer,
		LayoutItemCollector a_layoutitemcollector,
		Layout2TouchManager a_touchmanager
	)
	: base()
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;

		this.InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;

		// フレンドサポート
		m_LayoutData_WAC_Mini = new LayoutDataWeaponAndCharaMini[3];
		for(int ii=0;ii<m_LayoutData_WAC_Mini.Length;ii++)
		{
			// The minis share this panel's layer, callback and work data.
			m_LayoutData_WAC_Mini[ii] = new LayoutDataWeaponAndCharaMini(
				a_workdata,
				a_callback,
				a_layer,
				a_layoutitemcollector,
				a_touchmanager
			);
			// The name is ii+1 padded to three digits: ii 0 gives sel_list_slot_unit_min_001, and
			// ii 2 gives sel_list_slot_unit_min_003; InitStart creates nodes under the same names.
			m_LayoutScreen.AddSubLayout(
				false,
				m_LayoutData_WAC_Mini[ii],
				null, null,
				"sel_list_slot_unit_min_"+(ii+1).ToString("d3")
			);
		}


		// ★ここ大事で、自分で作ったLayoutは、必ずCollectorに登録する。
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}

	// 初期化＆解放クリア
	private void InitSetFinishClear()
	{
		// m_SupportIndex is reset along with the elements, so a select press after SetFinish or a
		// new InitStart reports -1 until SetDisp(true) runs.
		m_SupportIndex = -1;
		InstanceDeleter.SetFinish(ref m_Select_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_SupportValue_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SupportName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SupportIndexIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_NoSelectIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_ItemBg_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_WAC_Mini_LayoutAbsolute);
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

	// その他
	public int GetParentIndex() { return m_ParentIndex; }
	
	// ----
	// 初期化処理開始
	// ----
	public void InitStart()
	{
		this.InitSetFinishClear();
		// Loads the panel layout with both the organize pack and the common unit pack, each with
		// its UV list.
		m_LayoutScreen.InitStart( "parts_sup_win_layout", new string[]{"orga_pack", "common_unit_pack"}, new string[]{"orga_pack_uvlist", "common_unit_pack_uvlist"}, LayoutScreen.GuiType.Off );

		// リストエリア準備
		m_LayoutScreen.AddScrollSubLayout(
			null, null, null, null, null,
			LayoutScreen.GuiType.Off, -1
			);

		// ★ここ大事で、自分で作ったLayoutは、必ずCollectorに登録する。
		m_LayoutScreen.RegToLayoutItemCollector(OrganizeLayoutDataSupportItem.s_MyClassName+"."+m_ParentIndex.ToString());

		// サブレイアウトを作る上での登録位置
		m_ConnectPoint_WAC_Mini_LayoutAbsolute = new LayoutAbsolute[3];
		int l_count = m_ConnectPoint_WAC_Mini_LayoutAbsolute.Length;
		for(int ii=0;ii<l_count;ii++)
		{
			m_ConnectPoint_WAC_Mini_LayoutAbsolute[ii] = m_LayoutScreen.CreateLayoutAbsolute(
				null, null, null, "sel_list_slot_unit_min_"+(ii+1).ToString("d3"),
				true
			);
		}

		m_SupportIndex = -1;

		// 選択
		m_Select_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_wep_support_fr", "btn", false,
			this.cbButtonSelect, new CallBackSoundData(ComSound.eSeList.YES), "SELECT"
		);

		// バリュー
		m_SupportValue_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
			null, null, null, "tx_wep_support_status_total", true
		);
		// 名前
		m_SupportName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
			null, null, null, "tx_wep_support_status_title", true
		);
		// 種別アイコン
		m_SupportIndexIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			null, null, null, "icon_sup_win_status", true
		);

		// 「なし」表示
		m_NoSelectIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			null, null, null, "parts_wep_support_non", true
		);

		// 「空の枠」背景
		m_ItemBg_LayoutImageView = new LayoutImageView[3];
		l_count = m_ItemBg_LayoutImageView.Length;
		for(int ii=0;ii<l_count;ii++)
		{
			m_ItemBg_LayoutImageView[ii] = m_LayoutScreen.CreateLayoutImageView(
				null, null, null, "parts_wep_support_empty_"+(ii+1).ToString("d3"), true
			);
		}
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
		// Same phase handling as the parent screen: a finished init or disable phase is closed,
		// then the screen's own update runs.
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
	public void SetDisp(bool a_disp, int a_support_index)
	{
		// OFF指定は即出来る
		if( a_disp == false )
		{
			// Off only hides the screen; the slots, texts and icons are not changed here.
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
			// Stored before the loop because every lookup, value, text and icon below uses it. It
			// must be a valid index into m_WorkData.m_SupportList.
			m_SupportIndex = a_support_index;

			// スキルバリューの集計と
			// 表示のタイプを切り替える

			long l_total_value = 0;
			// Counts the filled slots; a count of zero shows the none image below.
			int l_support_member_count = 0;

			int l_count = m_LayoutData_WAC_Mini.Length;
			// Only three slots are read, so entries past the third in the support list are neither
			// shown nor summed.
			for(int ii=0;ii<l_count;ii++)
			{

				LayoutParam_WeaponAndChara l_param = null;
				// Slots past the end of a shorter list stay null, and an entry whose m_Param_WAC
				// is null is treated as empty too.
				if (ii < m_WorkData.m_SupportList[m_SupportIndex].Count)
				{
					l_param = m_WorkData.m_SupportList[m_SupportIndex][ii].m_Param_WAC;
				}

				if( l_param != null )
				{
					m_ConnectPoint_WAC_Mini_LayoutAbsolute[ii].SetEnable(true);
					if( m_LayoutData_WAC_Mini[ii] != null ) { m_LayoutData_WAC_Mini[ii].SetDisp(true, l_param, m_SupportIndex); }
					
					m_ItemBg_LayoutImageView[ii].SetEnable(false);
					
					//スキルバリューの集計
					l_total_value += l_param.GetSupportValue(m_SupportIndex);
					l_support_member_count ++;
				}
				else
				{
					// For an empty slot the node is disabled and its empty background is shown
					// instead.
					m_ConnectPoint_WAC_Mini_LayoutAbsolute[ii].SetEnable(false);
					m_ItemBg_LayoutImageView[ii].SetEnable(true);
				}
			}


			m_Select_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			// The total is passed as a long inside an object array to the named text format.
			m_SupportValue_LayoutTextView.SetTextFormat(true, "TextFormat_Organize_SupportValue", new object[]{l_total_value});
			// The name text is formatted from the index itself, cast to long like the total.
			m_SupportName_LayoutTextView.SetTextFormat(true, "TextFormat_Organize_SupportName", new object[]{(long)m_SupportIndex});
			// The support index selects the UV entry of the icon texture data.
			m_SupportIndexIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_wep_support_st_xxx"), m_SupportIndex, true);

			
			//サポートメンバーのカウントは0なら…
			if(l_support_member_count == 0)
			{
				// An empty list, or one whose first three params are all null, gives count 0 and
				// total 0 and shows the none image.
				m_NoSelectIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_NoSelectIcon_LayoutImageView.SetEnable(false);
			}
		
		}
		else
		{
		}
	}

	// 選択
	private void cbButtonSelect()
	{
		// Sends the stored support index, which is -1 if no SetDisp(true) has run since the last
		// clear.
		m_CallBack.Req_Select(m_SupportIndex);
	}
}
