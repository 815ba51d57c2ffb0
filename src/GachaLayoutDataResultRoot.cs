/// <summary>
/// Shows one gacha draw result on a layout screen: the prize's name, frame, star and type images,
/// plus a rarity logo animation for weapon prizes. The constructor creates the LayoutScreen.
/// InitStart then builds the layout and every view, and it must run before SetDisp or ContMain,
/// which use those views. SetDisp picks an entry of m_WorkData.m_RecvData.m_RecvList, fills the
/// views and starts the logo's one-shot animation. Each frame, ContMain switches that logo to its
/// loop and turns taps into Req_Next calls on the callback. SetFinish closes the screen and clears
/// the view fields again.
/// </summary>
public class GachaLayoutDataResultRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "GachaLayoutDataResultRoot";

	/// <summary>
	/// Owns the whole layout; every button and view below is created from it in InitStart.
	/// </summary>
	private LayoutScreen							m_LayoutScreen = null;
	/// <summary>
	/// Receives Req_Next from the NEXT button or from a tap elsewhere, and Req_Info from the INFO
	/// button.
	/// </summary>
	private IGachaLayoutDataResultRoot						m_CallBack;
	/// <summary>
	/// Holds the receive list that m_Data_ListIndex indexes into when SetDisp and ContMain read the
	/// shown prize.
	/// </summary>
	private GachaTool.GachaWorkData							m_WorkData;

	// Layout
	private LayoutImageButton						m_Next_LayoutImageButton = null;
	private LayoutImageButton						m_Info_LayoutImageButton = null;
	
	/// <summary>
	/// One logo per rarity band. SetDisp enables at most one of the five and hides the rest.
	/// </summary>
	private LayoutSwfView							m_Logo_S0_Rare_LayoutSwfView = null;
	private LayoutSwfView							m_Logo_S1_Rare_LayoutSwfView = null;
	private LayoutSwfView							m_Logo_S2_Rare_LayoutSwfView = null;
	private LayoutSwfView							m_Logo_S3_Rare_LayoutSwfView = null;
	private LayoutSwfView							m_Logo_S4_Rare_LayoutSwfView = null;
	
	private LayoutTextView							m_Name_LayoutTextView = null;
	private LayoutImageView							m_Waku_LayoutImageView = null;
	private LayoutImageView							m_Hosi_LayoutImageView = null;
	private LayoutImageView							m_Type_LayoutImageView = null;

	// 裏で使用
	private int										m_Data_ListIndex = -1;
	/// <summary>
	/// Logo progress: -1 means no intro is running, 0 means the one-shot animation was started by
	/// SetDisp, and 1 means ContMain has switched it to the loop.
	/// </summary>
	private int										m_Logo_Step = -1;	// 0..

	/// <summary>
	/// Only creates the screen and stores its collaborators; the views do not exist until
	/// InitStart.
	/// </summary>
	public GachaLayoutDataResultRoot(GachaTool.GachaWorkData a_workdata, IGachaLayoutDataResultRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		// Runs before the screen exists, so every view field starts out cleared.
		InitSetFinishClear();

		// LayoutScreenをつくる
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;

		// The callback passed here accepts every collector event, since CollectorEventCallBack
		// always returns true.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	/// <summary>
	/// Passes each view field by reference to InstanceDeleter.SetFinish and resets the logo step.
	/// The constructor, InitStart and SetFinish all call it, so a rebuild never starts with views
	/// left over from an earlier layout.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_Next_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);

		m_Logo_Step = -1;
		InstanceDeleter.SetFinish(ref m_Logo_S0_Rare_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Logo_S1_Rare_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Logo_S2_Rare_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Logo_S3_Rare_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Logo_S4_Rare_LayoutSwfView);

		InstanceDeleter.SetFinish(ref m_Name_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Waku_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Hosi_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Type_LayoutImageView);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	/// <summary>
	/// Finishes the screen first, then clears the fields of the views it created.
	/// </summary>
	public void SetFinish()
	{
		// メニューから抜ける
		m_LayoutScreen.SetFinish();

		InitSetFinishClear();
	}

	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	/// <summary>
	/// Clears any views from a previous run and rebuilds them, so it can be called again after
	/// SetFinish.
	/// </summary>
	public void InitStart()		// シーケンサ用
	{
		InitSetFinishClear();
		
		// レイアウトをつくる
		{
			// Loads the off-state layout, using two texture packs with their matching UV lists.
			m_LayoutScreen.InitStart("gacha2_single_rslt_off_layout", new string[]{ "gacha2_pack", "common_unit_pack" }, new string[]{ "gacha2_pack_uvlist", "common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off);
			
			// サブレイアウトを作る
			m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

			//////////////////////////////////////
			// LayoutAnime に於いても展開が早くなると思うので、制御は外部からやる!!
			m_LayoutScreen.CreateOpenCloseAnime("gacha2_single_rslt_on_layout",
												"gacha2_single_rslt_off_layout",
												null,
												null
												);
			
			// コレクタにおいておく
			m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

			///////////////////
			m_Data_ListIndex = -1;

			{
				m_Next_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_next", "btn_10_3", true, cbButtonNext, new CallBackSoundData(ComSound.eSeList.IMPORTANT1), "NEXT");
				m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_gacha_info", "btn", true, cbButtonInfo, null, "INFO");

				// Only the INFO button is registered with the item collector; NEXT is not.
				m_Info_LayoutImageButton.RegToLayoutItemCollector( "GachaLayoutDataResultRoot.InfoButton" );
			
				m_Logo_Step = -1;
				// All five logos get the same label setup. SetDisp starts Play_Once, and ContMain
				// later switches the visible logo to Play_Loop.
				m_Logo_S0_Rare_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "gacha2_logo_rare",			"GACHA2_LOGO_RARE",	true, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL);
				m_Logo_S0_Rare_LayoutSwfView.SetLabel_Loop(2, 3);
				m_Logo_S0_Rare_LayoutSwfView.SetLabel_Once(0, 1);
				
				m_Logo_S1_Rare_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "gacha2_logo_srare", "GACHA2_LOGO_SRARE", true, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL);
				m_Logo_S1_Rare_LayoutSwfView.SetLabel_Loop(2, 3);
				m_Logo_S1_Rare_LayoutSwfView.SetLabel_Once(0, 1);
				
				m_Logo_S2_Rare_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "gacha2_logo_ssrare",	"GACHA2_LOGO_SSRARE", true, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL);
				m_Logo_S2_Rare_LayoutSwfView.SetLabel_Loop(2, 3);
				m_Logo_S2_Rare_LayoutSwfView.SetLabel_Once(0, 1);
				
				m_Logo_S3_Rare_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "gacha2_logo_6ssrare",	"GACHA2_LOGO_6SSRARE", true, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL);
				m_Logo_S3_Rare_LayoutSwfView.SetLabel_Loop(2, 3);
				m_Logo_S3_Rare_LayoutSwfView.SetLabel_Once(0, 1);
				
				m_Logo_S4_Rare_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "gacha2_logo_7ssrare",	"GACHA2_LOGO_7SSRARE", true, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL);
				m_Logo_S4_Rare_LayoutSwfView.SetLabel_Loop(2, 3);
				m_Logo_S4_Rare_LayoutSwfView.SetLabel_Once(0, 1);
				
				// Name, frame, star and type views; SetDisp fills their content for each prize.
				m_Name_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_aegis_name", true);
				m_Waku_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "name_hd_dtl_tx", true);
				m_Hosi_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "gh_result_rare", true);
				m_Type_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "icon_common_unit_kind_sword", true);
			}
		}
	}
	
	public bool IsInitNow()			// シーケンサ用
	{
		return m_LayoutScreen.IsInitNow();
	}
	
	/// <summary>
	/// The fade flag and delay count go straight to the screen.
	/// </summary>
	public void DisableStart(bool a_fadeout, int a_delay_count)			// シーケンサ用　オプションで遅延が必要
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()		// シーケンサ用
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	/// <summary>
	/// Called every frame. It finishes state changes, handles taps, advances the logo and finally
	/// runs the screen's own update.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		{
			bool	uic_flag = a_uic_flag;
			bool	initing = false;
			// GetContMainState also reports, through initing, whether the screen is still busy.
			// Init and disable are only marked as ended once that flag is false.
			switch(m_LayoutScreen.GetContMainState(ref initing))
			{
			case LayoutScreen.ContMainState.InitNow:
				if(initing == false)
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;
			case LayoutScreen.ContMainState.DisableNow:
				if(initing == false)
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;
			case LayoutScreen.ContMainState.DispNow:
				if(initing == false)
				{
					MyTouchInfo		touch_info = new MyTouchInfo();
					GameInput.eTouchType		touch_type = GameInput.GetTouchType(out touch_info.x, out touch_info.y);
					// Reacts only to the start of a touch, and never while the open or close
					// animation is playing.
					if(
						touch_type == GameInput.eTouchType.INPUT_START &&
						m_LayoutScreen.OpenCloseAnime_IsAnime() == false
					)
					{
						// The empty branches make sure a tap on INFO or NEXT does not also trigger
						// Req_Next from here. A tap anywhere else on the screen advances to the
						// next result.
						if(m_Info_LayoutImageButton.IsHitCheck(touch_info) == true)
						{
						}
						else if(m_Next_LayoutImageButton.IsHitCheck(touch_info) == true)
						{
						}
						else
						{
							m_CallBack.Req_Next();
						}
					}
				}

				// The step is 0 only after SetDisp started a logo for a weapon with rarity 1 or
				// more, so the weapon parameters are non-null here. This check sits outside the
				// initing test but still inside the DispNow state.
				if(m_Logo_Step == 0)
				{
					LayoutParam_WeaponAndChara		param = m_WorkData.m_RecvData.m_RecvList[ m_Data_ListIndex ].m_Reward.Get_Weapon_Param_WAC();
					// Uses the same rarity mapping as SetDisp: 1 maps to S0, 2 to S1, 3 or 4 to
					// S2, 5 to S3, and 6 or more to S4. For example, rarity 4 waits until S2's
					// one-shot animation stops, then starts its loop and moves the step to 1, so
					// this runs only once per prize.
					if(param.m_Weapon_Rarity <= 0)
					{
						// do nothing
					}
					else if(param.m_Weapon_Rarity == 1)
					{
						if(m_Logo_S0_Rare_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Logo_S0_Rare_LayoutSwfView.Play_Loop();
							m_Logo_Step ++;			// 1..
						}
					}
					else if(param.m_Weapon_Rarity == 2)
					{
						if(m_Logo_S1_Rare_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Logo_S1_Rare_LayoutSwfView.Play_Loop();
							m_Logo_Step ++;			// 1..
						}
					}
					else if(param.m_Weapon_Rarity == 3 || param.m_Weapon_Rarity == 4)
					{
						if(m_Logo_S2_Rare_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Logo_S2_Rare_LayoutSwfView.Play_Loop();
							m_Logo_Step ++;			// 1..
						}
					}
					else if(param.m_Weapon_Rarity == 5)
					{
						if(m_Logo_S3_Rare_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Logo_S3_Rare_LayoutSwfView.Play_Loop();
							m_Logo_Step ++;			// 1..
						}
					}
					else if(param.m_Weapon_Rarity >= 6)
					{
						if(m_Logo_S4_Rare_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Logo_S4_Rare_LayoutSwfView.Play_Loop();
							m_Logo_Step ++;			// 1..
						}
					}
				}
				break;
			}//switch(m_LayoutScreen.GetContMainState())
			// The screen's own update runs after the switch in every state, including states the
			// switch does not handle.
			m_LayoutScreen.ContMain(uic_flag, true);
		}
	}

	/// <summary>
	/// Accepts every collector event without inspecting it.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	/// <summary>
	/// Uses the same layer arguments as the constructor.
	/// </summary>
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
	/// Hiding only turns the screen off and leaves the shown data as it is. Showing also rebuilds
	/// every view's content from the chosen list entry.
	/// </summary>
	public void SetDisp(bool a_disp, int a_data_listindex)
	{
		if(a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// The result of SetDisp is not used.
			if(m_LayoutScreen.SetDisp())
			{
			}
		}

		// 表示するなら、リストから表示内容を作りましょう
		if(a_disp)
		{
			// 指定の場所にあるデータをつかう
			if(m_Data_ListIndex != a_data_listindex)
			{
				m_Logo_Step = -1;
			}
			m_Data_ListIndex = a_data_listindex;
			// The index must be valid for m_RecvList, because it is used here without a range
			// check.
			LayoutParam_Reward				reward = m_WorkData.m_RecvData.m_RecvList[ m_Data_ListIndex ].m_Reward;

			// あとはそれぞれ
			{
				// Both buttons are enabled again every time the screen is shown.
				m_Next_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);

				// A non-null weapon parameter set selects the weapon layout; anything else falls
				// through to the item layout.
				if(reward.Get_Weapon_Param_WAC() != null)	// 武器が出た場合!!
				{
					// A rarity of 0 or less shows no logo and leaves the step at -1, so ContMain
					// skips the logo branch.
					if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity <= 0)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_Step = -1;
					}
					else if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 1)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(true);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
						// Only starts the intro when the step is below zero, so calling SetDisp
						// again for the same shown prize does not restart the animation. The step
						// goes back to -1 through InitSetFinishClear, a new list index, a
						// non-weapon prize or a rarity of 0 or less.
						if(m_Logo_Step < 0)
						{
							m_Logo_Step = 0;		// 0..
							m_Logo_S0_Rare_LayoutSwfView.Play_Once();
						}
					}
					else if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 2)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(true);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
						if(m_Logo_Step < 0)
						{
							m_Logo_Step = 0;		// 0..
							m_Logo_S1_Rare_LayoutSwfView.Play_Once();
						}
					}
					else if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 3 || reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 4)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(true);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
						if(m_Logo_Step < 0)
						{
							m_Logo_Step = 0;		// 0..
							m_Logo_S2_Rare_LayoutSwfView.Play_Once();
						}
					}
					else if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 5)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(true);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
						if(m_Logo_Step < 0)
						{
							m_Logo_Step = 0;		// 0..
							m_Logo_S3_Rare_LayoutSwfView.Play_Once();
						}
					}
					else if(reward.Get_Weapon_Param_WAC().m_Weapon_Rarity >= 6)
					{
						m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
						m_Logo_S4_Rare_LayoutSwfView.SetEnable(true);
						if(m_Logo_Step < 0)
						{
							m_Logo_Step = 0;		// 0..
							m_Logo_S4_Rare_LayoutSwfView.Play_Once();
						}
					}

					// The name line is formatted from the weapon's master id and rank point.
					m_Name_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_WeaponKindAndWeaponName", new object[]{ reward.Get_Weapon_Param_WAC().m_WeaponMasterId, reward.Get_Weapon_Param_WAC().m_Weapon_RankPoint });
					// The rarity value picks the frame image and the star image, and the weapon
					// kind picks the type icon.
					m_Waku_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_fr_wp_xxx"), reward.Get_Weapon_Param_WAC().m_Weapon_Rarity, true);
					m_Hosi_LayoutImageView.SetEnable(true);
					m_Hosi_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("gacha_rarex"), reward.Get_Weapon_Param_WAC().m_Weapon_Rarity, true);
					m_Type_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_xxx"), reward.Get_Weapon_Param_WAC().m_Weapon_Kind, true);
				}
				else
				{
					// A non-weapon prize hides all five logos and sets the step to -1, so ContMain
					// never reads its weapon parameters.
					m_Logo_S0_Rare_LayoutSwfView.SetEnable(false);
					m_Logo_S1_Rare_LayoutSwfView.SetEnable(false);
					m_Logo_S2_Rare_LayoutSwfView.SetEnable(false);
					m_Logo_S3_Rare_LayoutSwfView.SetEnable(false);
					m_Logo_S4_Rare_LayoutSwfView.SetEnable(false);
					m_Logo_Step = -1;
					// Items show their name and count instead of the weapon's kind and name.
					m_Name_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_ItemNameAndCount", new object[]{ reward.Get_Name(), reward.Get_Count() });
					// A fixed 10 takes the place of the rarity as the frame index for items, and
					// the type icon below uses the same 10.
					m_Waku_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_fr_wp_xxx"), 10/*GACHA2_PARTS_RARENO_CMN*/, true);
					// The star image is hidden for items, because they have no rarity.
					m_Hosi_LayoutImageView.SetEnable(false);
					m_Type_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_xxx"), 10/*gacha2_pack CommonNo*/, true);
				}
			}
		}
		else
		{
			// 何もしない
		}
	}
	
	/// <summary>
	/// Click handler attached to the NEXT button in InitStart; it makes the same Req_Next request
	/// as a tap outside the buttons.
	/// </summary>
	private void cbButtonNext()
	{
		m_CallBack.Req_Next();
	}
	
	/// <summary>
	/// Click handler attached to the INFO button in InitStart.
	/// </summary>
	private void cbButtonInfo()
	{
		m_CallBack.Req_Info();
	}

}
