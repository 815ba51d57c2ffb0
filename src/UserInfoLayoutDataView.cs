/*
 * Builds and fills a user profile screen. The constructor creates a LayoutScreen and attaches a
 * close button, a power-value panel and four weapon-and-character panels as sub-layouts under
 * named anchors. InitStart loads the layout packs, creates the text, image, bar and button views,
 * and creates an anchor under the same name as each sub-layout. SetDisp(true) copies the shared
 * UserInfoWorkData into those views and derives a team power value from the four unit slots and
 * the support points. Button presses are handed back through the IUserInfoLayoutDataView callback.
 */
using System;
using nsCOMMON_HD;
using nsSWF_SPRITE_ID;

// 【UserInfoLayoutDataView】
public class UserInfoLayoutDataView : IComDispLayoutDataInterface
{
	/// <summary>
	/// Passed to the close-button and power-value sub-layouts, and used as the key in
	/// RegToLayoutItemCollector.
	/// </summary>
	public const string s_MyClassName = "UserInfoLayoutDataView";
	
	private LayoutScreen m_LayoutScreen;
	private IUserInfoLayoutDataView m_CallBack;
	/// <summary>
	/// Shared work data read by SetDisp. The same object is handed to every sub-layout, and
	/// cbButtonUserComment writes the cached comment back into it.
	/// </summary>
	private UserInfoTool.UserInfoWorkData m_WorkData;
	
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
	private LayoutDataPowerValue m_LayoutData_PowerValue;
	/// <summary>
	/// One panel per unit slot: index i is attached at anchor common_unit_(i+1) and is filled from
	/// m_WorkData.m_Param_WAC[i].
	/// </summary>
	private LayoutDataWeaponAndChara[] m_LayoutData_WeaponAndChara_Multi;
	
	private LayoutImageView m_FriendIcon_LayoutImageView;
	private LayoutImageView m_UnionIcon_LayoutImageView;
	private LayoutTextView m_UnionName_LayoutTextView;
	private LayoutTextView m_UnionRank_LayoutTextView;
	private LayoutImageButton m_UnionJump_LayoutImageButton;
	private LayoutTextView m_UserName_LayoutTextView;
	private LayoutTextView m_UserLevel_LayoutTextView;
	private LayoutSwfView m_UserExpBar_SwfView;
	private LayoutTextView m_LastTime_LayoutTextView;
	/// <summary>
	/// Turns the union emblem ID into the base and mark icon indices used by the two emblem views.
	/// It is created with ID 0 in InitStart and updated in SetDisp.
	/// </summary>
	private UnionEmblemParam m_Emblem_Param;
	private LayoutImageView m_Emblem_Base_LayoutImageView;
	private LayoutImageView m_Emblem_Mark_LayoutImageView;
	private LayoutTextView m_OpenUserId_LayoutTextView;
	private LayoutTextView m_UserComment_LayoutTextView;
	/// <summary>
	/// Comment text as last shown by SetDisp. It is copied back into the work data when the edit
	/// button is pressed.
	/// </summary>
	private string m_UserComment_Text;
	private LayoutImageButton m_UserComment_LayoutImageButton;
	private LayoutImageButton m_ChangeName_LayoutImageButton;
	
	// レイアウト外から参照する
	private LayoutAbsolute[] m_ConnectPoint_WeaponAndChara_LayoutAbsolute;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutAbsolute m_ConnectPoint_PowerValue_LayoutAbsoluete;

	public UserInfoLayoutDataView(UserInfoTool.UserInfoWorkData a_workdata, IUserInfoLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		// Stored before the cleanup call, which touches only view, anchor and emblem fields and
		// never the work data.
		m_WorkData = a_workdata;
		
		this.InitSetFinishClear();
		
		// レイヤーを作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		
		m_CallBack = a_callback;
		
		// 画面を管理するレイアウトを追加
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager,
		                                                       LayoutDataReturnButton.ButtonType.CloseS, s_MyClassName);
		// The anchor name given here matches the LayoutAbsolute that InitStart creates under the
		// same name, and SetDisp enables that anchor.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, null, "common_hd_bt_close_s");
		
		m_LayoutData_PowerValue = new LayoutDataPowerValue(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager,
		                                                   LayoutDataPowerValue.ViewType.M, s_MyClassName);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_PowerValue, null, null, "common_hd_total_m");
		
		// 武器とキャラのアイコンだけのレイアウトを追加
		m_LayoutData_WeaponAndChara_Multi = new LayoutDataWeaponAndChara[4];
		// Unit panels are drawn one layer above this screen. For example, a layer value of 5 gives
		// 6 for all four panels.
		m_LayoutData_WeaponAndChara_Multi[0] = new LayoutDataWeaponAndChara(a_workdata, a_callback, (Render2DManager.eLayer)(a_layer + 1), a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[0], null, null, "common_unit_1");
		m_LayoutData_WeaponAndChara_Multi[1] = new LayoutDataWeaponAndChara(a_workdata, a_callback, (Render2DManager.eLayer)(a_layer + 1), a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[1], null, null, "common_unit_2");
		m_LayoutData_WeaponAndChara_Multi[2] = new LayoutDataWeaponAndChara(a_workdata, a_callback, (Render2DManager.eLayer)(a_layer + 1), a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[2], null, null, "common_unit_3");
		m_LayoutData_WeaponAndChara_Multi[3] = new LayoutDataWeaponAndChara(a_workdata, a_callback, (Render2DManager.eLayer)(a_layer + 1), a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[3], null, null, "common_unit_4");

		// 入力を受けたら、コレクターに通知してもらえるようにする
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}
	/// <summary>
	/// Passes each view and anchor field by reference to InstanceDeleter.SetFinish and sets the
	/// emblem parameter to null. It runs in the constructor, at the start of InitStart and after
	/// the screen is finished, so every InitStart begins from the same cleared field set.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_FriendIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_UnionIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_UnionName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UnionRank_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UnionJump_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_UserName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UserLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UserExpBar_SwfView);
		InstanceDeleter.SetFinish(ref m_LastTime_LayoutTextView);
		m_Emblem_Param = null;
		InstanceDeleter.SetFinish(ref m_Emblem_Base_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Emblem_Mark_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_OpenUserId_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UserComment_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UserComment_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_ChangeName_LayoutImageButton);
		
		InstanceDeleter.SetFinish(ref m_ConnectPoint_WeaponAndChara_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_PowerValue_LayoutAbsoluete);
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
		// Views left from an earlier run are released before new ones are taken from the freshly
		// loaded layout.
		this.InitSetFinishClear();
		
		// レイアウトリソースの読み込みを開始
		m_LayoutScreen.InitStart("info_player_layout",
		                         new string[] {
									"info_pack", 
									"common_unit_pack"
								 }, 
		                         new string[] { 
									"info_pack_uvlist", 
									"common_unit_pack_uvlist"
								 },
								 LayoutScreen.GuiType.Off);
		
		// 番兵
		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off);

		// レイアウトから取得するオブジェクトを登録しておく
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		{ // アイコン
			// The last argument is false for the friend and union icons, the comment view and the
			// two edit buttons. SetDisp enables or disables each of these explicitly.
			m_FriendIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "icon_info_friend", false);
			m_UnionIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "icon_info_union", false);
			m_UnionName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "uni_name", true);
			// Unlike most views here, the rank text is looked up under the union_plate parent
			// rather than with a null parent.
			m_UnionRank_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "union_plate", "uni_rank", true);
			m_UnionJump_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton
				(
					null, null, "btn_info2", "btn", true, 
					new BaseUIC.UICEventerCall(this.cbButtonUnionJump),
					new CallBackSoundData(ComSound.eSeList.YES),"JUMP"
				);
			m_UserName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "player_name", true);
			m_UserLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "player_lv", true);
			m_UserExpBar_SwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "common_hd_pl_barl", "COMMON_HD_PL_BAR", true,
			                                                          typeof(common_hd_anm_data.eCOMMON_HD_ANM_DATA), 
			                                                          common_hd_anm_data.AnmList, 
			                                                          sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_HD_SWF_PACK);
			m_UserExpBar_SwfView.SetLabel_Loop(0, 1);
			m_LastTime_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "lastplay_time", "lastplay_time", true);
			// The emblem ID starts at 0 until SetDisp sets the union's emblem ID from the work
			// data.
			m_Emblem_Param = new UnionEmblemParam(); m_Emblem_Param.SetEmblemID(0);
			m_Emblem_Base_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "dummy_info_emb_base", true);
			m_Emblem_Mark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "dummy_info_emb_mark", true);
			m_OpenUserId_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_player_id", true);
			m_UserComment_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "self_intro_view", false);
			// Created for the self-introduction input anchor; the returned view is not kept in a
			// field.
			m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "self_intro_input", false);
			m_UserComment_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton
				(
					null, null, "btn_edit", "btn_01", false, 
					new BaseUIC.UICEventerCall(this.cbButtonUserComment),
					new CallBackSoundData(ComSound.eSeList.YES),"USERCOMMENT"
				);
			m_ChangeName_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton
				(
					null, null, "btn_edit2", "btn", false, 
					new BaseUIC.UICEventerCall(this.cbButtonChangeName),
					new CallBackSoundData(ComSound.eSeList.YES),"CHANGENAME"
				);
		}
		{ // 武器とステータスで使うアンカに接続するポイント
			// Uses the same four anchor names the constructor gave the unit panels, so index i
			// here and in m_LayoutData_WeaponAndChara_Multi mean the same slot. SetDisp enables or
			// disables both together.
			m_ConnectPoint_WeaponAndChara_LayoutAbsolute = new LayoutAbsolute[4];
			m_ConnectPoint_WeaponAndChara_LayoutAbsolute[0] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_unit_1", true);
			m_ConnectPoint_WeaponAndChara_LayoutAbsolute[1] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_unit_2", true);
			m_ConnectPoint_WeaponAndChara_LayoutAbsolute[2] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_unit_3", true);
			m_ConnectPoint_WeaponAndChara_LayoutAbsolute[3] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_unit_4", true);
		}
		{ // 他ステータスで使うアンカに接続するポイント
			// Anchors for the close button and power panel, both enabled on every SetDisp(true).
			m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_close_s", true);
			m_ConnectPoint_PowerValue_LayoutAbsoluete = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_total_m", true);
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
		// GetContMainState reports the screen's phase and fills l_return_value. When that value is
		// false while initializing or disabling, the matching End call moves the screen out of
		// that phase before the screen's own ContMain runs in the same frame.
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
	
	/// <summary>
	/// With false, only the screen is switched off and the views keep their contents. With true,
	/// every view is refreshed from m_WorkData and views created in InitStart are used without null
	/// checks, so InitStart must have run first.
	/// </summary>
	public void SetDisp(bool a_disp)
	{
		if(a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if(m_LayoutScreen.SetDisp())
			{
			}
		}
		
		if(a_disp)
		{
			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			m_ConnectPoint_PowerValue_LayoutAbsoluete.SetEnable(true);
			m_FriendIcon_LayoutImageView.SetEnable(m_WorkData.m_IsFriend);
			m_UnionIcon_LayoutImageView.SetEnable(m_WorkData.m_IsMyUnionMember);
			m_Emblem_Param.SetEmblemID(m_WorkData.m_UnionEmblemId);
			
			// A negative union ID means no union. For example, -1 shows the free-union text and
			// disables the jump button and both emblem layers, while 0 or more shows the union
			// name and emblem.
			if(0 <= m_WorkData.m_UnionId)
			{
				m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnionName", m_WorkData.m_UnionName);
				// The rank is shown as "---" in both the union and no-union branches.
				m_UnionRank_LayoutTextView.SetTextFormat(true, "---");
				if(m_WorkData.m_VisibleJumpUnionButton)
				{
					// Even for a union member, the jump button is shown only when the work data
					// allows it.
					m_UnionJump_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				}
				else
				{
					m_UnionJump_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
				}
				if(m_Emblem_Base_LayoutImageView != null)
				{
					// Emblem base and mark come from two different UV texture sets, indexed by the
					// icon IDs derived from m_UnionEmblemId just above.
					m_Emblem_Base_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"),
					                                           m_Emblem_Param.GetIconID_Base(), 
					                                           true);
				}
				if(m_Emblem_Mark_LayoutImageView != null)
				{
					m_Emblem_Mark_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"),
					                                           m_Emblem_Param.GetIconID_Mark(), 
					                                           true);
				}
			}
			else
			{
				m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_UserInfo_FreeUnion");
				m_UnionRank_LayoutTextView.SetTextFormat(true, "---");
				m_UnionJump_LayoutImageButton.SetEnable(false);
				if(m_Emblem_Base_LayoutImageView != null)
				{
					m_Emblem_Base_LayoutImageView.SetEnable(false);
				}
				if(m_Emblem_Mark_LayoutImageView != null)
				{
					m_Emblem_Mark_LayoutImageView.SetEnable(false);
				}
			}

			m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", m_WorkData.m_UserName);
			m_UserLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_PlayerLevel", m_WorkData.m_UserLevel);
			if(m_UserExpBar_SwfView != null)
			{
				m_UserExpBar_SwfView.SetEnable(true);
				m_UserExpBar_SwfView.Play_Per(m_WorkData.m_UserExpPer);
			}
			m_LastTime_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_OldDate", m_WorkData.m_LastUpdateTime);
			m_OpenUserId_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_OpenUserId", m_WorkData.m_OpenUserId);
			// Only the viewer's own profile gets the comment-edit and name-change buttons. The
			// comment text is shown and cached in both cases.
			if(ComUser.UserId == m_WorkData.m_UserId)
			{
				m_UserComment_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				m_UserComment_LayoutTextView.SetEnable(true);
				m_UserComment_LayoutTextView.SetTextFormat(true, "TextFormat_UserInfo_UserComment", m_WorkData.m_UserComment);
				m_UserComment_Text = m_WorkData.m_UserComment;
				m_ChangeName_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_UserComment_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
				m_UserComment_LayoutTextView.SetEnable(true);
				m_UserComment_LayoutTextView.SetTextFormat(true, "TextFormat_UserInfo_UserComment", m_WorkData.m_UserComment);
				m_UserComment_Text = m_WorkData.m_UserComment;
				m_ChangeName_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
			// m_Param_WAC needs at least as many entries as there are panels (4). A null entry
			// hides both the panel and its anchor.
			for(int a_i=0; a_i<m_LayoutData_WeaponAndChara_Multi.Length; a_i++)
			{
				if(m_WorkData.m_Param_WAC[a_i] != null)
				{
					m_LayoutData_WeaponAndChara_Multi[a_i].SetDisp(true, m_WorkData.m_Param_WAC[a_i], LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
					m_ConnectPoint_WeaponAndChara_LayoutAbsolute[a_i].SetEnable(true);
				}
				else
				{
					m_LayoutData_WeaponAndChara_Multi[a_i].SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
					m_ConnectPoint_WeaponAndChara_LayoutAbsolute[a_i].SetEnable(false);
				}
			}
			if(m_LayoutData_ReturnButton != null)
			{
				m_LayoutData_ReturnButton.SetDisp(true);
			}
			if(m_LayoutData_PowerValue != null)
			{
				// One entry per unit slot. Slots without a usable weapon and character keep 0 in
				// all six arrays.
				long[] l_attack = new long[m_LayoutData_WeaponAndChara_Multi.Length];
				long[] l_defence = new long[l_attack.Length];
				long[] l_hp = new long[l_attack.Length];
				long[] l_recover = new long[l_attack.Length];
				long[] l_chara_level = new long[l_attack.Length];
				long[] l_skill_powervalue = new long[l_attack.Length];
				
				for(int l_i=0; l_i<l_attack.Length; l_i++)
				{
					l_attack[l_i] = 0;
					l_defence[l_i] = 0;
					l_hp[l_i] = 0;
					l_recover[l_i] = 0;
					l_chara_level[l_i] = 0;
					l_skill_powervalue[l_i] = 0;
				}
				
				// サポート武器パワー値
				long a_supportpowervalue = 0;
				// サポート武器ポイント配布
				long a_support_hp = 0;
				long a_support_attack = 0;
				long a_support_defence = 0;
				long a_support_recover = 0;
				long a_support_vshuman = 0;
				long a_support_vsdragon = 0;
				long a_support_vsbeast = 0;
				long a_support_vsinsect = 0;
				// 出所は異なるが全て共通の型のリストを使いたいので、仕方がない。
				if(ComUser.UserId == m_WorkData.m_UserId)
				{
					// 自分の譲渡ポイントの場合
					a_support_hp = ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value;
					a_support_attack = ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value;
					a_support_defence = ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value;
					a_support_recover = ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value;
					a_support_vshuman = ComUser.GetSupportData(ParamSupport.Type.VsHuman).m_Value;
					a_support_vsdragon = ComUser.GetSupportData(ParamSupport.Type.VsDragon).m_Value;
					a_support_vsbeast = ComUser.GetSupportData(ParamSupport.Type.VsBeast).m_Value;
					a_support_vsinsect = ComUser.GetSupportData(ParamSupport.Type.VsInsect).m_Value;
					// For the viewer's own profile, the support power is computed from the eight
					// support point types held in ComUser. For anyone else, the precomputed
					// m_SupportPowerValue from the work data is used as it is.
					a_supportpowervalue = ParamWeapon.GetPowerValue_Support(
						a_support_hp,
						a_support_attack,
						a_support_defence,
						a_support_recover,
						a_support_vshuman,
						a_support_vsdragon,
						a_support_vsbeast,
						a_support_vsinsect
					);
				}
				else
				{
					// 他人の譲渡ポイントの場合、値を全部持っていない。（実際の計算値があれば十分）
					a_supportpowervalue = m_WorkData.m_SupportPowerValue;
				}
				
				// 基礎攻撃力などは一緒に計算した方が良さそうね。
				for(int l_i=0; l_i<4; l_i++)
				{
					// The literal 4 matches the panel count, so m_Param_WAC needs at least four
					// entries here as well.
					LayoutParam_WeaponAndChara l_param = m_WorkData.m_Param_WAC[l_i];
					// A slot counts only when its parameter exists and both master IDs are 0 or
					// more. For example, a weapon ID of -1 leaves all six values for that slot at
					// 0.
					if((l_param != null)&&
					   (0 <= l_param.m_WeaponMasterId)&&
					   (0 <= l_param.m_CharaMasterId))
					{
						if(ComUser.UserId == m_WorkData.m_UserId)
						{
							// Each stat is passed with its weapon kind, the flags false and false,
							// and the IDs -1 and -1. The other-user branch below makes the same
							// calls on the received weapon values.
							l_attack[l_i] = ParamWeapon.CalcAttack_FacAndSupport(l_param.m_Weapon_Attack, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_defence[l_i] = ParamWeapon.CalcDefence_FacAndSupport(l_param.m_Weapon_Defense, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_hp[l_i] = ParamWeapon.CalcHp_FacAndSupport(l_param.m_Weapon_Hp, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_recover[l_i] = ParamWeapon.CalcRecover_FacAndSupport(l_param.m_Weapon_Recover, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
						}
						// 受け取ったデータを使う場合
						else
						{
							l_attack[l_i] = ParamWeapon.CalcAttack_FacAndSupport(l_param.m_Weapon_Attack, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_defence[l_i] = ParamWeapon.CalcDefence_FacAndSupport(l_param.m_Weapon_Defense, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_hp[l_i] = ParamWeapon.CalcHp_FacAndSupport(l_param.m_Weapon_Hp, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
							l_recover[l_i] = ParamWeapon.CalcRecover_FacAndSupport(l_param.m_Weapon_Recover, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
						}
						// スキル数値は普通に計算
						l_chara_level[l_i] = l_param.m_Chara_Level;
						// Skill power reads the first three skill ID and level pairs, so both
						// lists need at least three entries for any slot that gets here.
						l_skill_powervalue[l_i] = ParamWeapon.GetPowerValue_Skill(l_param.m_Weapon_SkillIdList[0], l_param.m_Weapon_SkillLevelList[0],
						                                                          l_param.m_Weapon_SkillIdList[1], l_param.m_Weapon_SkillLevelList[1],
						                                                          l_param.m_Weapon_SkillIdList[2], l_param.m_Weapon_SkillLevelList[2]);
					}
				}
				
				// パワー値反映
				m_LayoutData_PowerValue.SetDisp(true, ParamWeapon.GetPowerValue_Team(
					l_attack, l_defence, l_hp, l_recover, l_chara_level, l_skill_powervalue, a_supportpowervalue));
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// The button callbacks only forward to the owner through m_CallBack; none of them changes the
	/// layout itself.
	/// </summary>
	private void cbButtonUnionJump()
	{
		m_CallBack.Req_UnionJump();
	}
	private void cbButtonUserComment()
	{
		// Copies the comment shown by the last SetDisp back into the work data before the owner's
		// request call runs.
		m_WorkData.m_UserComment = m_UserComment_Text;
		m_CallBack.Req_UserComment();
	}
	private void cbButtonChangeName()
	{
		m_CallBack.Req_ChangeName();
	}
}
