/*
 * Drives the arena top screen through a LayoutScreen. The constructor attaches the return button,
 * the power readout and four unit slots as sub-layouts. InitStart creates the buttons, texts and
 * animations, SetDisp fills them from the shared ArenaTopWorkData, and ContMain keeps them live
 * each frame. SetDisp and the display branch of ContMain use parts made in InitStart, so InitStart
 * must run before them. Each display frame refreshes the stamina timer, the combo expiry and the
 * sortie button, and runs a banner download followed by a two-step image swap. Buttons raise Req_
 * calls on the callback, except the page arrows, which change the shared page index and redraw.
 */
using System;
using UnityEngine;

/// <summary>
/// アリーナトップ画面の見た目動作制御
/// </summary>
public class ArenaTopLayoutDataView : IComDispLayoutDataInterface{//此処からInterface継承をしている限りこの形を守っていく前提(他を出したい場合はPublicにして直接触る)

	/// <summary>
	/// Name tag handed to the header sub-layouts and registered with the item collector in
	/// InitStart.
	/// </summary>
	public const string s_MyClassName = "ArenaTopLayoutDataView";

	/// <summary>
	/// レイアウト制御インスタンス(実際のLayoutScreen実装を入れる)
	/// </summary>
	private LayoutScreen		m_LayoutScreen;
	/// <summary>
	/// Receiver for the Req_ notifications raised by the button handlers. The same object is also
	/// passed to the return button, power and unit sub-layouts.
	/// </summary>
	private IArenaTopLayoutDataView m_CallBack;

	/// <summary>
	/// データリスト
	/// </summary>
	private ArenaTopTool.ArenaTopWorkData			m_WorkData;
	/// <summary>
	/// Index into m_WorkData.arena_list chosen by SetDisp. Here -1, or any value outside the list,
	/// means there is no arena entry, and every reader range-checks it before indexing.
	/// </summary>
	private int m_Data_ListIndex = -1;
	/// <summary>
	/// Index into m_WorkData.arrival_list, with the same out-of-range-means-none rule. It is kept
	/// so the page arrows can call SetDisp again with the same pair of indexes.
	/// </summary>
	private int m_Arrival_ListIndex = -1;

	/// <summary>
	/// These sub-layouts are created in the constructor rather than in InitStart, and
	/// InitSetFinishClear does not release them.
	/// </summary>
	private LayoutDataReturnButton		m_LayoutData_ReturnButton;			//レイアウト制御クラスインスタンス
	private LayoutDataPowerValue		m_LayoutData_PowerValue;			//レイアウト制御クラスインスタンス
	/// <summary>
	/// Four unit slots, one per organization position. Each is matched by index to
	/// m_Multi_ConnectPoint_LayoutAbsolute.
	/// </summary>
	private LayoutDataWeaponAndChara[]	m_LayoutData_WeaponAndChara_Multi;	//レイアウト制御クラスインスタンス

	/// <summary>
	/// Anchors created in InitStart with the same names that the constructor passes to
	/// AddSubLayout. SetDisp enables a unit anchor only when its position is filled.
	/// </summary>
	private LayoutAbsolute[]		m_Multi_ConnectPoint_LayoutAbsolute;		//レイアウト制御クラスインスタンス
	private LayoutAbsolute			m_ConnectPoint_ReturnButton_LayoutAbsolute;	//レイアウト制御クラスインスタンス
	private LayoutAbsolute			m_ConnectPoint_PowerValue_LayoutAbsolute;	//レイアウト制御クラスインスタンス
	/// <summary>
	/// Number of positions in the current organize page whose character id is zero or more. SetDisp
	/// recomputes it and a hide resets it to zero, and it gates the sortie button.
	/// </summary>
	private int						m_OkUnitCount = 0;							//編成出来ているユニット数

	private LayoutImageButton		m_Help_LayoutImageButton;			//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Organize_LayoutImageButton;		//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Decide_LayoutImageButton;			//レイアウト制御クラスインスタンス
	private LayoutTextView			m_UseStamina_LayoutTextView;		//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Title_LayoutTextView;				//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Date_LayouttextView;				//レイアウト制御クラスインスタンス
	private LayoutImageView			m_CategoryIcon_LayoutImageView;		//レイアウト制御クラスインスタンス
	private LayoutTextView			m_CategoryName_LayoutTextView;		//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Rank_Label_LayoutTextView;		//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Rank_Value_LayoutTextView;		//レイアウト制御クラスインスタンス
	private LayoutTextView			m_RankPoint_Label_LayoutTextView;	//レイアウト制御クラスインスタンス
	private LayoutTextView			m_RankPoint_Value_LayoutTextView;	//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Guide_LayoutTextView;				//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Arrival_TotalPoint_Label_LayoutTextView;	//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Arrival_TotalPoint_Value_LayoutTextView;	//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Arrival_Date_LayouttextView;					//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_RankButton_LayoutImageButton;					//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_InfoButton_LayoutImageButton;					//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Organize_Left_LayoutImageButton;				//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Organize_Right_LayoutImageButton;				//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Organize_PageIndex_LayoutTextView;			//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Stamina_LayoutImageButton;					//レイアウト制御クラスインスタンス
	private LayoutSwfView			m_Stamina_LayoutSwfView;						//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Stamina_Time_LayoutTextView;					//レイアウト制御クラスインスタンス
	private LayoutImageView[]		m_Stamina_Icon_On_LayoutImageView;				//レイアウト制御クラスインスタンス
	private LayoutImageView[]		m_Stamina_Icon_Off_LayoutImageView;				//レイアウト制御クラスインスタンス
	private LayoutAbsolute			m_Stamina_Add_Root_LayoutAbsolute;				//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Stamina_Add_Value_LayoutTextView;				//レイアウト制御クラスインスタンス
	private LayoutAbsolute			m_Combo_Root_LayoutAbsolute;					//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Combo_LimitTime_LayoutTextView;				//レイアウト制御クラスインスタンス
	private LayoutTextView			m_Combo_Info_LayoutTextView;					//レイアウト制御クラスインスタンス
	private LayoutTextView 			m_Combo_Count_LayoutTextView;					//レイアウト制御クラスインスタンス
	private LayoutTextView 			m_Combo_State_LayoutTextView;					//レイアウト制御クラスインスタンス
	private LayoutImageView			m_Combo_Bg_LayoutImageView;						//レイアウト制御クラスインスタンス
	private LayoutSwfView			m_Combo_LayoutSwfView;							//レイアウト制御クラスインスタンス
	private LayoutImageView			m_Chara_LayoutImageView;						//レイアウト制御クラスインスタンス
	
	private LayoutSwfView			m_Banner_LayoutSwfView;							//レイアウト制御クラスインスタンス
	private LayoutImageButton		m_Banner_LayoutImageButton;						//レイアウト制御クラスインスタンス

	/// <summary>
	/// Stores downloaded banner textures by image slot number. ContMain adds to it when a download
	/// finishes and reads key 10 + m_Banner_ViewIndexReq.
	/// </summary>
	private LayoutUvTextureData		m_Banner_LayoutUvTextureData;
	/// <summary>
	/// Banner slot currently shown in the banner animation. A value of -1 means the animation still
	/// shows its default image.
	/// </summary>
	private int						m_Banner_ViewIndex = -1;
	/// <summary>
	/// Banner slot requested for display. SetDisp sets it to 0, and ContMain swaps the image once
	/// it differs from m_Banner_ViewIndex and its texture is present.
	/// </summary>
	private int						m_Banner_ViewIndexReq = -1;

	/// <summary>
	/// Pending banner download. It is replaced when the arena's banner URL changes and dropped
	/// after a result arrives.
	/// </summary>
	private DataReferenceAssetBundle.LoadItem m_Banner_AssetBundle_LoadItem = null;
	/// <summary>
	/// Download gate. InitStart sets it to 0, which lets ContMain request the banner; the first
	/// result, or a clear, sets it back to -1, which stops further loads.
	/// </summary>
	private int						m_Banner_LoadStep = -1;

	/// <summary>
	/// Builds only the screen shell and the sub-layouts; the screen's own parts do not exist until
	/// InitStart. The return button sits two layers above a_layer, the unit slots sit one layer
	/// above it, and the power readout shares a_layer.
	/// </summary>
	public ArenaTopLayoutDataView(	ArenaTopTool.ArenaTopWorkData			a_workdata,
							IArenaTopLayoutDataView					a_callback,
							Render2DManager.eLayer					a_layer,
										LayoutItemCollector		a_layoutitemcollector,
											Layout2TouchManager							a_touchmanager
									) {

		// The same work data object is shared with every sub-layout below, so changes such as
		// combo_count or the page index are seen by all of them.
		m_WorkData = a_workdata;//データリスト

		// Runs before m_LayoutScreen exists, so it only resets part references, indexes and the
		// banner state to the values InitStart starts from.
		InitSetFinishClear();//クリア処理


		//レイアウト関連処理の初期化
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);//レイアウト制御システム初期化
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		//レイアウトアイテムコレクター
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

		//各分割クラス初期化

		//戻るボタン
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(			a_workdata, a_callback, a_layer+2, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
		// The anchor name given here must match the CreateLayoutAbsolute name used in InitStart,
		// for example common_hd_bt_back.
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_ReturnButton, null, null,	"common_hd_bt_back");

		//部隊総合戦力
		m_LayoutData_PowerValue = new LayoutDataPowerValue(				a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataPowerValue.ViewType.M, s_MyClassName);
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_PowerValue, null, null,	"common_hd_total_m");

		//武器とキャラ
		m_LayoutData_WeaponAndChara_Multi = new LayoutDataWeaponAndChara[4];
		// The four slots are built identically and differ only in their anchor name, common_unit_1
		// to common_unit_4. Array index i is the organization position that SetDisp reads.
		m_LayoutData_WeaponAndChara_Multi[0] = new LayoutDataWeaponAndChara(		a_workdata, a_callback, a_layer+1, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_WeaponAndChara_Multi[0], null, null,	"common_unit_1");
		m_LayoutData_WeaponAndChara_Multi[1] = new LayoutDataWeaponAndChara(		a_workdata, a_callback, a_layer+1, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_WeaponAndChara_Multi[1], null, null,	"common_unit_2");
		m_LayoutData_WeaponAndChara_Multi[2] = new LayoutDataWeaponAndChara(		a_workdata, a_callback, a_layer+1, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_WeaponAndChara_Multi[2], null, null,	"common_unit_3");
		m_LayoutData_WeaponAndChara_Multi[3] = new LayoutDataWeaponAndChara(		a_workdata, a_callback, a_layer+1, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false,	m_LayoutData_WeaponAndChara_Multi[3], null, null,	"common_unit_4");


	}

	/// <summary>
	/// セット・フィニッシュ・初期化・の初期化
	/// </summary>
	private void InitSetFinishClear(){

		//部品
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);			//開放
		InstanceDeleter.SetFinish(ref m_ConnectPoint_PowerValue_LayoutAbsolute);			//開放
		InstanceDeleter.SetFinish(ref m_Multi_ConnectPoint_LayoutAbsolute);					//開放

		// The indexes and the unit count are reset alongside the releases, so a cleared view
		// reports no arena, no arrival entry and no filled units.
		m_Data_ListIndex = -1;
		m_Arrival_ListIndex = -1;
		m_OkUnitCount = 0;//編成出来ているユニット数

		InstanceDeleter.SetFinish(ref m_Help_LayoutImageButton);				//開放
		InstanceDeleter.SetFinish(ref m_Organize_LayoutImageButton);			//開放
		InstanceDeleter.SetFinish(ref m_Decide_LayoutImageButton);				//開放
		InstanceDeleter.SetFinish(ref m_UseStamina_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);					//開放
		InstanceDeleter.SetFinish(ref m_Date_LayouttextView);					//開放
		InstanceDeleter.SetFinish(ref m_CategoryIcon_LayoutImageView);			//開放
		InstanceDeleter.SetFinish(ref m_CategoryName_LayoutTextView);			//開放
		InstanceDeleter.SetFinish(ref m_Rank_Label_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_Rank_Value_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_RankPoint_Label_LayoutTextView);		//開放
		InstanceDeleter.SetFinish(ref m_RankPoint_Value_LayoutTextView);		//開放
		InstanceDeleter.SetFinish(ref m_Guide_LayoutTextView);					//開放
		InstanceDeleter.SetFinish(ref m_Arrival_TotalPoint_Label_LayoutTextView);		//開放
		InstanceDeleter.SetFinish(ref m_Arrival_TotalPoint_Value_LayoutTextView);		//開放
		InstanceDeleter.SetFinish(ref m_Arrival_Date_LayouttextView);					//開放
		InstanceDeleter.SetFinish(ref m_RankButton_LayoutImageButton);					//開放
		InstanceDeleter.SetFinish(ref m_InfoButton_LayoutImageButton);					//開放
		InstanceDeleter.SetFinish(ref m_Organize_Left_LayoutImageButton);				//開放
		InstanceDeleter.SetFinish(ref m_Organize_Right_LayoutImageButton);				//開放
		InstanceDeleter.SetFinish(ref m_Organize_PageIndex_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_Stamina_LayoutImageButton);						//開放
		InstanceDeleter.SetFinish(ref m_Stamina_LayoutSwfView);							//開放
		InstanceDeleter.SetFinish(ref m_Stamina_Time_LayoutTextView);					//開放
		InstanceDeleter.SetFinish(ref m_Stamina_Icon_On_LayoutImageView);				//開放
		InstanceDeleter.SetFinish(ref m_Stamina_Icon_Off_LayoutImageView);				//開放
		InstanceDeleter.SetFinish(ref m_Stamina_Add_Root_LayoutAbsolute);				//開放
		InstanceDeleter.SetFinish(ref m_Stamina_Add_Value_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_Combo_Root_LayoutAbsolute);						//開放
		InstanceDeleter.SetFinish(ref m_Combo_LimitTime_LayoutTextView);				//開放
		InstanceDeleter.SetFinish(ref m_Combo_Info_LayoutTextView);						//開放
		InstanceDeleter.SetFinish(ref m_Combo_Count_LayoutTextView);					//開放
		InstanceDeleter.SetFinish(ref m_Combo_State_LayoutTextView);					//開放
		InstanceDeleter.SetFinish(ref m_Combo_Bg_LayoutImageView);						//開放
		InstanceDeleter.SetFinish(ref m_Combo_LayoutSwfView);							//開放
		InstanceDeleter.SetFinish(ref m_Chara_LayoutImageView);							//開放
		
		// The banner views are released with the rest of the parts. The download item is not
		// touched here; only ContMain drops it.
		InstanceDeleter.SetFinish(ref m_Banner_LayoutSwfView);			//開放
		InstanceDeleter.SetFinish(ref m_Banner_LayoutImageButton);		//開放

		InstanceDeleter.SetFinish(ref m_Banner_LayoutUvTextureData);	//開放

		m_Banner_ViewIndex = -1;
		m_Banner_ViewIndexReq = -1;

		// A value of -1 keeps ContMain from starting a banner download until InitStart sets the
		// gate back to 0.
		m_Banner_LoadStep = -1;

	}
	/// <summary>
	/// LayoutScreenクラスを返す(LayoutScreen.GuiMainからしか触らない前提で)
	/// </summary>
	/// <returns></returns>
	public LayoutScreen GetLayoutScreen(){
		return m_LayoutScreen;
	}

	/// <summary>
	/// 終了要求
	/// </summary>
	public void SetFinish()
	{
		//親開放
		m_LayoutScreen.SetFinish();
		//子は忠継描画の為順序開放で良い

		InitSetFinishClear();//クリア処理

	}
	
	/// <summary>
	/// inputフラグをセットする(true=入力を有効にする false=入力を無効にする)
	/// </summary>
	/// <param name="a_flag"></param>
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	
	/// <summary>
	/// Alpha制御無しで呼ばれてもイベントを完全に切る(True=切る False=普通)
	/// </summary>
	/// <param name="a_flag"></param>
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	/// <summary>
	/// Init開始時に呼んでください　アニメを順次再生を開始します
	/// </summary>
	public void InitStart()
	{
		//クリア
		InitSetFinishClear();

		//表レイアウト番号を入れる-1はNULL
		m_LayoutScreen.InitStart("arena_layout", new string[]{"arena_pack" ,"win_alart_pack" ,"common_unit_pack" ,"kaiwa_bg32a_pack" ,
															},
														new string[]{"arena_pack_uvlist" ,"win_alart_pack_uvlist" ,"common_unit_pack_uvlist" ,"kaiwa_bg32a_pack_uvlist" ,
															},
														LayoutScreen.GuiType.Off);

		//スクロールと違う物かスクロールを書いてください 自動でpackを読みに行く	//LayoutScreen.GuiType.Swf と GuiType.OFFの場合　引数を入れない（nullを入れる）、Unityに任せると重いのでLayoutItemCollector.CollectItemsを使用してください
		m_LayoutScreen.AddScrollSubLayout(null,
													null,
													null, null, null,
													LayoutScreen.GuiType.Off, -1
													);

		//アイテム表示スクロールを行う部分にする("アイテムスクロールが親"のコンポーネントの名前を入れること)
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		//アイテムの部品作成

		m_Help_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_help"				,									"btn",
																		false, new BaseUIC.UICEventerCall(cbButtonHelp) , new CallBackSoundData(ComSound.eSeList.YES), "HELP");
		// The Organize and Decide buttons only forward to the callback. Decide's active state is
		// decided later by SetDisp and ContMain.
		m_Organize_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_orga"				,									"btn",
																		false, new BaseUIC.UICEventerCall(cbButtonOrganize) , new CallBackSoundData(ComSound.eSeList.YES), "ORGANIZE");
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_vs_sel"				,									"btn",
																		false, new BaseUIC.UICEventerCall(cbButtonDecide) , new CallBackSoundData(ComSound.eSeList.YES), "DECIDE");

		m_UseStamina_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"btn_arena_vs_sel"				,	"tx_arena_cost"					,
																		true);

		m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_hd"				,	"tx_arena_hd"					,
																		true);
		m_Date_LayouttextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_hd"				,	"tx_arena_hd_date"					,
																		true);
		// Rich-text mode is turned on only for the arena date text.
		m_Date_LayouttextView.SetRitchTextMode();

		m_CategoryIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null,	"set_arena_rank"				,		"icon_common_unit_rank"				,
																		true);
		m_CategoryName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_rank_cat"					,
																		true);
		m_Rank_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_rank_hd"					,
																		true);
		m_Rank_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_rank"					,
																		true);
		m_RankPoint_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_rank_pt_hd"					,
																		true);
		m_RankPoint_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_rank_pt"					,
																		true);
		m_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank"				,	"tx_arena_guide"					,
																		true);
		// Shading is forced off for the guide text alone. The combo texts turn theirs on in
		// SetDisp instead.
		m_Guide_LayoutTextView.SetMustShadeOff();

		m_Arrival_TotalPoint_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank_total"				,	"tx_arena_rank_total_hd"					,
																		true);
		m_Arrival_TotalPoint_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank_total"				,	"tx_arena_rank_total"					,
																		true);
		m_Arrival_Date_LayouttextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_rank_total"				,	"tx_arena_rank_total_date"					,
																		true);

		m_RankButton_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_rw_1"				,									"btn",
																		true, new BaseUIC.UICEventerCall(cbButtonRank) , new CallBackSoundData(ComSound.eSeList.YES), "RANK");
		m_InfoButton_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_reg"				,									"btn",
																		true, new BaseUIC.UICEventerCall(cbButtonInfo) , new CallBackSoundData(ComSound.eSeList.YES), "INFO");

		// The left handler is bound to the part named btn_arena_unit_r and the right handler to
		// btn_arena_unit_l. cbButtonLeft increments the page index and cbButtonRight decrements
		// it.
		m_Organize_Left_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_unit_r"				,									"btn",
																		true, new BaseUIC.UICEventerCall(cbButtonLeft) , new CallBackSoundData(ComSound.eSeList.TAB), "LEFT");
		m_Organize_Right_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_unit_l"				,									"btn",
																		true, new BaseUIC.UICEventerCall(cbButtonRight) , new CallBackSoundData(ComSound.eSeList.TAB), "RIGHT");

		m_Organize_PageIndex_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_unit"				,	"tx_arena_unit_num"					,
																		true);
		// Pressing the stamina area plays the map-touch sound and raises Req_Shop.
		m_Stamina_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_arena_stamina"				,									"btn",
																		true, new BaseUIC.UICEventerCall(cbButtonShop) , new CallBackSoundData(ComSound.eSeList.MAP_TOUCH), "STAMINASHOP");
		m_Stamina_Time_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"btn_arena_stamina"				,	"tx_stamina"					,
																		true);
		m_Stamina_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(		null, null, 	null
															, "arena_pbtn_eff"
															, "ARENA_PBTN_EFF"
															, false
															, typeof(nsARENA.arena_anm_data.eARENA_ANM_DATA) , nsARENA.arena_anm_data.AnmList
															, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ARENA_SWF_PACK
															);
		// Labels 0 to 1 form the loop range. SetDisp starts the loop with Play_Loop.
		m_Stamina_LayoutSwfView.SetLabel_Loop(0, 1); 
																//再生ラベルを入れておいてください　　Loop再生と祖膜再生ができます
		string[] OnText = { "icon_common_unit_stm_arena_1" ,"icon_common_unit_stm_arena_2" ,"icon_common_unit_stm_arena_3" ,"icon_common_unit_stm_arena_4" ,"icon_common_unit_stm_arena_5" };
		// Both arrays are sized from their five-name lists, so the on and off arrays each have
		// five entries. SetDisp indexes both with the same i.
		m_Stamina_Icon_On_LayoutImageView = new LayoutImageView[OnText.Length];
		for (int i = 0; i < m_Stamina_Icon_On_LayoutImageView.Length; i++)
		{
			m_Stamina_Icon_On_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, null,	"btn_arena_stamina"				,	OnText[i]					,
																		false);
		}
		string[] OffText = { "icon_common_unit_stm_arena_off_1" ,"icon_common_unit_stm_arena_off_2" ,"icon_common_unit_stm_arena_off_3" ,"icon_common_unit_stm_arena_off_4" ,"icon_common_unit_stm_arena_off_5" };
		m_Stamina_Icon_Off_LayoutImageView = new LayoutImageView[OffText.Length];
		for (int i = 0; i < m_Stamina_Icon_Off_LayoutImageView.Length; i++)
		{
			m_Stamina_Icon_Off_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, null,	"btn_arena_stamina"				,	OffText[i]					,
																		false);
		}
		// Root of the bonus bubble. SetDisp shows it only when the arena item count is above zero.
		m_Stamina_Add_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"btn_arena_stamina"				,	"parts_arena_stamina_huki"					,
																		false);
		m_Stamina_Add_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"parts_arena_stamina_huki"				,	"tx_stamina_more"					,
																		true);
		// The combo group root has no parent group. SetDisp hides the whole combo block through it
		// when combo_count is negative.
		m_Combo_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null,	null				,	"set_arena_combo"					,
																		false);
		m_Combo_LimitTime_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_combo"				,	"tx_arena_combo_limit"					,
																		true);
		m_Combo_Info_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_combo"				,	"tx_arena_combo_info"					,
																		true);
		m_Combo_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_combo"				,	"tx_arena_combo_1"					,
																		true);
		m_Combo_State_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null,	"set_arena_combo"				,	"tx_arena_combo_2"					,
																		true);
		m_Combo_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null,	"set_arena_combo"				,	"parts_arena_combo_back"					,
																		true);
		// The combo effect loops over labels 0 to 1 while a combo is running, and is disabled
		// otherwise.
		m_Combo_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(		null, null, 	null
															, "arena_combo_ef"
															, "ARENA_COMBO_EF"
															, false
															, typeof(nsARENA.arena_anm_data.eARENA_ANM_DATA) , nsARENA.arena_anm_data.AnmList
															, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ARENA_SWF_PACK
															);
		m_Combo_LayoutSwfView.SetLabel_Loop(0
											, 1);
										//再生ラベルを入れておいてください　　Loop再生と祖膜再生ができます

		m_Chara_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null,	null				,	"dummy_arena_ch"					,
																		false);
		
		// Banner animation: the 00 labels play once after a new image is swapped in, and the 01
		// labels loop afterward. The custom play step (0 waiting, 1 playing once) is the state
		// that ContMain switches on.
		m_Banner_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(		null, null, 	null
															, "gacha2_banner"
															, "GACHA2_BANNER"
															, false
															, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA) , nsGACHA2.gacha2_anm_data.AnmList
															, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK
															);
		m_Banner_LayoutSwfView.SetLabel_Once((int)nsGACHA2.gacha2_label_data.eGACHA2_LABEL_DATA.LABEL_GACHA2_BANNER_00S, (int)nsGACHA2.gacha2_label_data.eGACHA2_LABEL_DATA.LABEL_GACHA2_BANNER_00E);
																																		//再生ラベルを入れておいてください　　Once再生です
		m_Banner_LayoutSwfView.SetLabel_Loop((int)nsGACHA2.gacha2_label_data.eGACHA2_LABEL_DATA.LABEL_GACHA2_BANNER_01S, (int)nsGACHA2.gacha2_label_data.eGACHA2_LABEL_DATA.LABEL_GACHA2_BANNER_01E); 
																																		//再生ラベルを入れておいてください　　Loop再生です
		m_Banner_LayoutSwfView.SetCustomPlayStep(0);
		// ContMain makes this button active only after the once-range ends and the arena entry's
		// banner_trantype is not s_TranType_None.
		m_Banner_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null,	"btn_banner"				,									"btn",
																		false, new BaseUIC.UICEventerCall(cbButtonBanner) , new CallBackSoundData(ComSound.eSeList.YES), "BANNER");

		// A fresh texture store is made for each InitStart, and the ContMain download fills it.
		m_Banner_LayoutUvTextureData = new LayoutUvTextureData();

		m_Banner_ViewIndex		= -1;//アニメがデフォルト表示のまま
		m_Banner_ViewIndexReq	= -1;//アニメがデフォルト表示のまま

		// Opens the download gate. ContMain issues the request on the first display frame that has
		// a valid arena entry.
		m_Banner_LoadStep = 0;

		//接続ポイント作成
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null,	null                ,	"common_hd_bt_back"				,	true);
		// The power and unit anchors are created under set_arena_unit, using the same names passed
		// to AddSubLayout in the constructor.
		m_ConnectPoint_PowerValue_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"set_arena_unit"                ,	"common_hd_total_m"				,	true);
		// Four entries, to match m_LayoutData_WeaponAndChara_Multi. SetDisp enables them with the
		// same index i.
		m_Multi_ConnectPoint_LayoutAbsolute = new LayoutAbsolute[4];
		m_Multi_ConnectPoint_LayoutAbsolute[0] = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"set_arena_unit"                ,	"common_unit_1"				,	true);
		m_Multi_ConnectPoint_LayoutAbsolute[1] = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"set_arena_unit"                ,	"common_unit_2"				,	true);
		m_Multi_ConnectPoint_LayoutAbsolute[2] = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"set_arena_unit"                ,	"common_unit_3"				,	true);
		m_Multi_ConnectPoint_LayoutAbsolute[3] = m_LayoutScreen.CreateLayoutAbsolute(null, null,	"set_arena_unit"                ,	"common_unit_4"				,	true);
	}
	
	/// <summary>
	/// 初期化完了しているか
	/// </summary>
	/// <returns></returns>
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow(); //Screenにエラーチェックを任す
	}

	/// <summary>
	/// 消える
	/// </summary>
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	
	/// <summary>
	/// Disable動作が完了しているかどうか取得
	/// </summary>
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();//Screenにエラーチェックを任す
	}
	
	/// <summary>
	/// サブレイアウト毎に持つべきGUI部分、1フレーム一度だけ呼んでください
	/// </summary>
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	/// <summary>
	/// Layoutが生きている場合は毎フレーム呼んでください(サブレイアウトのLayoutScreenから一生触らない場合でも親は行う)
	/// </summary>
	/// <param name="a_uic_flag"></param>
	public void ContMain(bool a_uic_flag)
	{
		// The caller's flag is copied here and passed unchanged to the screen's ContMain at the
		// end, in every phase.
		bool Loc_UicFlag = a_uic_flag;
		bool Loc_isContinue = false;
		// The screen reports its phase, and through the ref flag whether its transition is still
		// running. This method only has to register the end of init or of disable once that flag
		// is false.
		LayoutScreen.ContMainState Loc_State = m_LayoutScreen.GetContMainState(ref Loc_isContinue);


		switch (Loc_State)
		{
			case LayoutScreen.ContMainState.InitNow://初期化中
			if (Loc_isContinue == false)
			{
				// The end of init is registered only after the screen's init transition reports
				// that it is no longer continuing.
				m_LayoutScreen.SetContMainState_EndInit();//初期化完了を登録
			}
				break;

			case LayoutScreen.ContMainState.DisableNow://終了中
				if (Loc_isContinue == false)
				{
					// The end of disable is registered under the same rule as the end of init.
					m_LayoutScreen.SetContMainState_EndDisable();//終了完了を登録
				}
				break;

			// Per-frame updates run only in the display phase. The stamina timer text is rewritten
			// every frame from the remaining refill time.
			case LayoutScreen.ContMainState.DispNow://通常稼働中

				//・・・・・Contが必要な処理・・・・・
				m_Stamina_Time_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Stamina_Time", ComUser.GetSortieArenaPointAddRestTime());
				
				ArenaTopTool.ArenaListItem Loc_ArenaWorkData = null;
				// The index stored by SetDisp is checked against the list's current count. An
				// index now past the end yields no entry and skips the rest of this frame's
				// updates, including the banner.
				if ((0 <= m_Data_ListIndex) && (m_Data_ListIndex < m_WorkData.arena_list.Count))
				{
					Loc_ArenaWorkData = m_WorkData.arena_list[m_Data_ListIndex];
				}

				if (Loc_ArenaWorkData != null)
				{
					//連戦ポイント表示
					#region 連戦ポイント表示
					//更新
					if (m_WorkData.combo_count < 0){
						//連戦ポイント情報無し
					}else if (m_WorkData.combo_count == 0){
						//したことが無い
					}else{
						//したことあり(有効かどうかは処理必要)
						long Loc_EndTime = m_WorkData.combo_endtime;
						//期限チェック表示制御
						long Loc_ServerTime = ComUpdate.Instance.GetServerClockLong();
						// Default for the case where either clock is not positive. With 99999999
						// the combo counts as still running; for example, a server time of 0 keeps
						// the countdown showing instead of expiring it.
						long Loc_Div = 99999999;
						if ((Loc_ServerTime > 0) && (Loc_EndTime > 0))
						{
							Loc_Div = UtilClock.GetDateTimeDiv(Loc_EndTime, Loc_ServerTime, false);
						}
						// A difference of zero or less is treated as expiry of the combo.
						if (Loc_Div > 0)
						{
							//連戦継続有り
							m_Combo_LimitTime_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_LimitTime", m_WorkData.combo_endtime);
						}
						else
						{
							//切れた
							m_WorkData.combo_count = 0;
							
							// An expiry found during display writes 0 into the shared work data
							// and redraws the block in the gray zero state. On the next frame the
							// count-zero branch is taken, and it does nothing more.
							m_Combo_Root_LayoutAbsolute.SetEnable(true);
							m_Combo_LimitTime_LayoutTextView.SetTextFormat(true, "---");
							m_Combo_Info_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Zero_Info");
							m_Combo_Count_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Count", m_WorkData.combo_count);
							m_Combo_Count_LayoutTextView.SetColor("GRAY");
							m_Combo_State_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Zero_State");
							m_Combo_State_LayoutTextView.SetColor("GRAY");
							m_Combo_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_arena_combo_back_x"), 0, true);
							m_Combo_LayoutSwfView.SetEnable(false);
						}
					}
					#endregion

					//・・・・・「出撃ボタン配置判定、（enableはFALSE）」・・・・・

					///m_OkUnitCount=0は除く
					bool Loc_durationIsOk = false;
					// The same sortie rule as in SetDisp, checked again each frame. For example,
					// with deadline_time 500 and a server time of 501 the button turns inactive.
					if (Loc_ArenaWorkData != null)
					{
						long Loc_ServerTime = ComUpdate.Instance.GetServerClockLong();
						if (Loc_ArenaWorkData.deadline_time > Loc_ServerTime)
						{
							Loc_durationIsOk = true;
						}
					}

					if ((Loc_ArenaWorkData != null) && (m_OkUnitCount > 0) && (Loc_durationIsOk))
					{
						// Only the last argument differs between the branches. The button stays
						// shown, and only its active flag follows the rule.
						m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
					}
					else
					{
						m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
					}


					//・・・・・「アニメーション再生」・・・・・

					if ((Loc_ArenaWorkData != null) && (Loc_ArenaWorkData.visible_flag))
					{
						// The date text is rewritten each frame under the same visible_flag rule
						// that SetDisp applies.
						m_Date_LayouttextView.SetTextFormat(true, "TextFormat_ArenaTop_Date", Loc_ArenaWorkData.start_time
																							, Loc_ArenaWorkData.deadline_time);
					}
					else
					{
						m_Date_LayouttextView.SetTextFormat(true, "---");
					}

					// Banner swap state machine. Step 0 waits for a requested slot whose texture
					// is loaded; step 1 waits for the once-range to finish.
					int BannerStep = m_Banner_LayoutSwfView.GetCustomPlayStep();
					if (BannerStep == 0)
					{
						// A request of -1 means there is no request, and an equal view index means
						// that image is already shown, so each new request swaps the image only
						// once.
						if (m_Banner_ViewIndex != m_Banner_ViewIndexReq
						&& 0 <= m_Banner_ViewIndexReq)
						{
							//画像を作り直しに行く処理

							UvData_And_Texture Loc_Item = m_Banner_LayoutUvTextureData.GetItem(10 + m_Banner_ViewIndexReq);
							// If no stored item exists for key 10 + request, the texture is still
							// null, or ChkAccessApple returns true, the step stays 0 and the check
							// repeats next frame. With the request 0 set by SetDisp the key is 10,
							// the same number later given to SetParam_GachaBanner.
							if (Loc_Item != null)
							{
								if (Loc_Item.texture != null)
								{
									if (HttpAdrData.ChkAccessApple() == false)
									{
										// The view index is updated before the swap, so once the
										// machine returns to step 0 the same image is not swapped
										// in again.
										m_Banner_ViewIndex = m_Banner_ViewIndexReq;
										m_Banner_LayoutSwfView.SetEnable(true);
										// The downloaded texture replaces image 1 of the
										// animation, and then the once-range plays. Step 1 waits
										// for it to end.
										m_Banner_LayoutSwfView.ReplaceImage(Loc_Item.texture, 1);
										m_Banner_LayoutSwfView.Play_Once();
										m_Banner_LayoutSwfView.SetCustomPlayStep(1);
									}
								}
							}
						}
					}
					else if (BannerStep == 1)
					{
						// When the once-range has ended, looping starts and the machine goes back
						// to step 0.
						if (m_Banner_LayoutSwfView.IsPlayAnime() == false)
						{
							m_Banner_LayoutSwfView.Play_Loop();
							m_Banner_LayoutSwfView.SetCustomPlayStep(0);
							// The banner becomes pressable only if the arena entry's
							// banner_trantype is not s_TranType_None. An out-of-range index also
							// leaves it off.
							bool PushOk = false;
							if ((0 <= m_Data_ListIndex) && (m_Data_ListIndex < m_WorkData.arena_list.Count))
							{
								if (m_WorkData.arena_list[m_Data_ListIndex].banner_trantype == ArenaTopTool.s_TranType_None)
								{
									PushOk = false;
								}
								else
								{
									PushOk = true;
								}
							}
							else
							{
								PushOk = false;
							}
							if (PushOk)
							{
								m_Banner_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
							}
							else
							{
								m_Banner_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
							}
						}
					}

					// The download runs only while the gate is open. After a result the gate
					// closes, and later frames take the else branch, which discards the item.
					if (0 <= m_Banner_LoadStep)
					{
						// This count is always 0 here, so the load targets image slot 10.
						int BannerCount = 0;
						bool EnJResource = false;
						// banner_id is zero-padded to four digits, so an id of 7 gives b10007.png
						// under the Image folder of the asset URL.
						string BannerURL = HttpAdrData.GetAssetBundleUrl(-2, EnJResource) + "Image/" + "b1" + Loc_ArenaWorkData.banner_id.ToString("d4") + ".png";
						//別のバナーを読んでいたら作り直す
						if (m_Banner_AssetBundle_LoadItem != null)
						{
							// A different URL means the arena entry's banner has changed. The old
							// request is abandoned and a new one is built below.
							if (m_Banner_AssetBundle_LoadItem.GetAssetName() != BannerURL)
							{
								m_Banner_AssetBundle_LoadItem = null;
							}
						}
						//使われていなかったら新しい物を作る
						if (m_Banner_AssetBundle_LoadItem == null)
						{
							m_Banner_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
							m_Banner_AssetBundle_LoadItem.SetParam_GachaBanner(BannerURL, 10 + BannerCount);
						}

						if (m_Banner_AssetBundle_LoadItem != null)
						{
							// Any result other than None ends the wait, including an error.
							// The texture is read from the image slot in either case.
							if (m_Banner_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
							{
								//データを取ってきている　or　エラー
								int Data_ListIndex = m_Banner_AssetBundle_LoadItem.GetDataListIndex();
								// The texture is read from the global image slot that the load
								// item reports. It is added to the store under that same number,
								// which the step-0 lookup reads as 10 + m_Banner_ViewIndexReq.
								TextureChain Texture = ComDisp2DMain.ImageLoad[Data_ListIndex].GetTexture();
								
								//テクスチャ情報を使ってuvを作る
								m_Banner_LayoutUvTextureData.AddItem(Data_ListIndex, Texture);
								
								//使わないならさようなら
								m_Banner_AssetBundle_LoadItem = null;
								// Closing the gate means the banner is fetched once per InitStart,
								// because SetDisp does not reopen it.
								m_Banner_LoadStep = -1;

							}
						}
					}
					else
					{
						m_Banner_AssetBundle_LoadItem = null;
					}
				}

				break;
		}

		//Layoutを生きさせる処理
		m_LayoutScreen.ContMain(Loc_UicFlag, true);
	}
	

	/// <summary>
	/// アイテムのコールバック(このままで良いので消さないこと)
	/// </summary>
	/// <returns>Trueは呼ばせ続ける アイテム座標が画面外になったときなど　Falseだとコレクターが動作を終了する</returns>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// No event names are handled, so each event falls to the default case.
		switch (a_eventname)
		{
			default:
				break;
		}
		// Returning true keeps the collector calling back.
		return true;
	}

	/// <summary>
	/// LayoutScreenの各オブジェクトについているTouchの優先フレーム(標準はDefaultPrio)
	/// </summary>
	/// <param name="a_layer"></param>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	
	/// <summary>
	/// Shows or hides the screen. When showing, it redraws the parts from the arena entry at
	/// a_data_listindex, the arrival entry at a_arrival_listindex and the organization at
	/// current_organize_pageindex. Out-of-range indexes are accepted and produce "---" texts and
	/// inactive buttons. Hiding keeps the stored indexes.
	/// </summary>
	public void SetDisp(bool a_disp, int a_data_listindex, int a_arrival_listindex)
	{

		if (a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			m_LayoutScreen.SetDisp();
		}
		// The unit count is reset on both paths, so a hidden view reports no filled units.
		m_OkUnitCount = 0;//編成出来ているユニット数

		if (a_disp)
		{
			m_Data_ListIndex = a_data_listindex;
			ArenaTopTool.ArenaListItem Loc_ArenaWorkData = null;
			bool Loc_Arena_VisibleFlag = false;
			// visible_flag gates the date, category, rank and rank point texts. A missing entry
			// counts as not visible.
			if ((0 <= m_Data_ListIndex) && (m_Data_ListIndex < m_WorkData.arena_list.Count))
			{
				Loc_ArenaWorkData = m_WorkData.arena_list[m_Data_ListIndex];
				if (Loc_ArenaWorkData != null)
				{
					Loc_Arena_VisibleFlag = Loc_ArenaWorkData.visible_flag;
				}
			}
			
			m_Arrival_ListIndex = a_arrival_listindex;
			ArenaTopTool.ArrivalListItem Loc_ArrivalWorkData = null;
			bool Loc_Arrival_VisibleFlag = false;
			// The arrival entry's own flag separately gates the three arrival texts.
			if ((0 <= m_Arrival_ListIndex) && (m_Arrival_ListIndex < m_WorkData.arrival_list.Count))
			{
				Loc_ArrivalWorkData = m_WorkData.arrival_list[m_Arrival_ListIndex];
				if (Loc_ArrivalWorkData != null)
				{
					Loc_Arrival_VisibleFlag = Loc_ArrivalWorkData.visible_flag;
				}
			}

			// Requests banner slot 0. If slot 0 is already shown the banner is not replayed,
			// because ContMain swaps only when the request and the view index differ.
			m_Banner_ViewIndexReq = 0;

			//接続フラグを作る
			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			m_ConnectPoint_PowerValue_LayoutAbsolute.SetEnable(true);
			//子供の表示
			if (m_LayoutData_ReturnButton != null)
			{
				m_LayoutData_ReturnButton.SetDisp(true);
			}
			if (m_LayoutData_PowerValue != null)
			{
				// The power value comes from the organization at the current page, which is read
				// again below for the unit slots.
				ParamOrganize Loc_Org = ComUser.GetOrgData((int)m_WorkData.current_organize_pageindex);
				m_LayoutData_PowerValue.SetDisp(true, Loc_Org.CalcPowerValue());

			}
			LayoutParam_WeaponAndChara Loc_ChangeLeader = null;
			m_OkUnitCount = 0;//編成出来ているユニット数
			ParamOrganize Loc_Org2 = ComUser.GetOrgData((int)m_WorkData.current_organize_pageindex);
			for (int i = 0; i < m_LayoutData_WeaponAndChara_Multi.Length; i++)
			{
				// A negative id marks an empty position. A non-negative id counts as a filled unit
				// even if the owner lookup finds nothing; that slot is then shown with null data.
				long Loc_CharaId = Loc_Org2.GetCharaId(i);
				if (Loc_CharaId >= 0)
				{
					m_OkUnitCount++;//編成出来ているユニット数
					OwnerChara Loc_CharaOwnerChara = null;
					ParamChara Loc_CharaParamChara = null;
					OwnerWeapon Loc_WeaponOwnerWeapon = null;
					ParamWeapon Loc_WeaponParamWeapon = null;
					if (Loc_CharaId >= 0)
					{
						Loc_CharaOwnerChara = ComUser.GetCharaIdToOwnerChara(Loc_CharaId);
					}
					if (Loc_CharaOwnerChara != null)
					{
						// The weapon is looked up only for a character that was found and has a
						// non-negative EquipWeaponId. Otherwise both weapon values stay null.
						if (Loc_CharaOwnerChara.EquipWeaponId >= 0)
						{
							Loc_WeaponOwnerWeapon = ComUser.GetWeaponIdToOwnerWeapon(Loc_CharaOwnerChara.EquipWeaponId);
						}
					}
					if (Loc_WeaponOwnerWeapon != null)
					{
						Loc_WeaponParamWeapon = Loc_WeaponOwnerWeapon.GetParamWeapon();
					}
					if (Loc_CharaOwnerChara != null)
					{
						Loc_CharaParamChara = Loc_CharaOwnerChara.GetParamChara();
					}
					LayoutParam_WeaponAndChara Loc_Param = new LayoutParam_WeaponAndChara();
					Loc_Param.SetParam(Loc_CharaOwnerChara, Loc_CharaParamChara, Loc_WeaponOwnerWeapon, Loc_WeaponParamWeapon);
					m_LayoutData_WeaponAndChara_Multi[i].SetDisp(true, Loc_Param, LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
					//接続フラグを作る
					m_Multi_ConnectPoint_LayoutAbsolute[i].SetEnable(true);
					// The first filled position is the default leader, and only the position named
					// by GetLeaderPosition replaces it. For example, with positions 0 and 2
					// filled, leader position 2 shows position 2, while leader position 1 (empty)
					// keeps position 0.
					if (Loc_ChangeLeader == null)
					{
						Loc_ChangeLeader = Loc_Param;
					}
					else
					{
						if (Loc_Org2.GetLeaderPosition() == i)
						{
							Loc_ChangeLeader = Loc_Param;
						}
					}

				}
				else
				{
					m_LayoutData_WeaponAndChara_Multi[i].SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
					//接続フラグを作る
					m_Multi_ConnectPoint_LayoutAbsolute[i].SetEnable(false);
					
				}
			}
			// When no position is filled, the leader portrait is hidden.
			if (Loc_ChangeLeader == null)
			{
				m_Chara_LayoutImageView.SetEnable(false);
				
			}
			else
			{
				m_Chara_LayoutImageView.SetEnable(true);
				// The portrait's UV index is the leader's character master id.
				m_Chara_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("ico_chrxxxxxx"), Loc_ChangeLeader.m_CharaMasterId, true);
			}

			m_Help_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			m_Organize_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);

			//・・・・・「出撃ボタン配置判定、（enableはFALSE）」・・・・・

			///m_OkUnitCount=0は除く
			bool Loc_durationIsOk = false;
			if (Loc_ArenaWorkData != null)
			{
				long Loc_ServerTime = ComUpdate.Instance.GetServerClockLong();
				if (Loc_ArenaWorkData.deadline_time > Loc_ServerTime)
				{
					Loc_durationIsOk = true;
				}
			}

			// Sortie needs an arena entry, at least one filled unit and a deadline later than the
			// server time. Otherwise the button stays shown but inactive.
			if ((Loc_ArenaWorkData != null) && (m_OkUnitCount > 0) && (Loc_durationIsOk))
			{
				m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			}
			
			//・・・・・「置き換える文字列が２つ以上」・・・・・
			if (Loc_ArenaWorkData != null)
			{
				m_UseStamina_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_UseStamina", Loc_ArenaWorkData.usepoint);
			}
			else
			{
				// A cost of -1 is passed when there is no arena entry.
				m_UseStamina_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_UseStamina", -1L);
			}
			if (Loc_ArenaWorkData != null)
			{
				m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Title", Loc_ArenaWorkData.title);
			}
			else
			{
				m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_NoTitle");
			}


			if ((Loc_ArenaWorkData != null) && (Loc_Arena_VisibleFlag))
			{
				m_Date_LayouttextView.SetTextFormat(true, "TextFormat_ArenaTop_Date", Loc_ArenaWorkData.start_time
																						, Loc_ArenaWorkData.deadline_time);
			}
			else
			{
				m_Date_LayouttextView.SetTextFormat(true, "---");
			}


			if ((Loc_ArenaWorkData != null) && (Loc_Arena_VisibleFlag))
			{
				// A rank of 0 or below hides the category icon and shows "---" for the category
				// name, while the rank label and value below still show. The category value
				// selects the icon's UV index.
				if (Loc_ArenaWorkData.rank > 0)
				{
					m_CategoryIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_rank_xxx"), Loc_ArenaWorkData.category, true);
				}
				else
				{
					m_CategoryIcon_LayoutImageView.SetEnable(false);
				}
			}
			else
			{
				m_CategoryIcon_LayoutImageView.SetEnable(false);
			}
			
			if ((Loc_ArenaWorkData != null) && (Loc_Arena_VisibleFlag))
			{
				if (Loc_ArenaWorkData.rank > 0)
				{
					m_CategoryName_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Category_Name"
																				, Loc_ArenaWorkData.category);
				}
				else
				{
					m_CategoryName_LayoutTextView.SetTextFormat(true, "---"
																				);
				}
			}
			else
			{
				m_CategoryName_LayoutTextView.SetTextFormat(true, "---"
															);
			}
			
			if ((Loc_ArenaWorkData != null) && (Loc_Arena_VisibleFlag))
			{
				m_Rank_Label_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Rank_Label");
				m_Rank_Value_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Rank_Value"
															, Loc_ArenaWorkData.rank);
			}
			else
			{
				m_Rank_Label_LayoutTextView.SetTextFormat(true, "---");
				m_Rank_Value_LayoutTextView.SetTextFormat(true, "---");
			}
			
			if ((Loc_ArenaWorkData != null) && (Loc_Arena_VisibleFlag))
			{
				m_RankPoint_Label_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_RankPoint_Label");
				m_RankPoint_Value_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_RankPoint_Value"
																			, Loc_ArenaWorkData.rankpoint);
			}
			else
			{
				m_RankPoint_Label_LayoutTextView.SetTextFormat(true, "---");
				m_RankPoint_Value_LayoutTextView.SetTextFormat(true, "---");
			}
			m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Guide");
			
			// The rank button needs either entry, while the info button below needs the arena
			// entry.
			if ((Loc_ArenaWorkData != null) || (Loc_ArrivalWorkData != null))
			{
				m_RankButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_RankButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			}

			if (Loc_ArenaWorkData != null)
			{
				m_InfoButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_InfoButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			}
			
			if ((Loc_ArrivalWorkData != null) && (Loc_Arrival_VisibleFlag))
			{
				m_Arrival_TotalPoint_Label_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Arrival_TotalPoint_Label");
				m_Arrival_TotalPoint_Value_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Arrival_TotalPoint_Value"
																				, Loc_ArrivalWorkData.totalpoint);
				m_Arrival_Date_LayouttextView.SetTextFormat(true, "TextFormat_ArenaTop_Arrival_Date"
																				, Loc_ArrivalWorkData.start_time
																				, Loc_ArrivalWorkData.deadline_time);
			}
			else
			{
				m_Arrival_TotalPoint_Label_LayoutTextView.SetTextFormat(true, "---");
				m_Arrival_TotalPoint_Value_LayoutTextView.SetTextFormat(true, "---");
				m_Arrival_Date_LayouttextView.SetTextFormat(true, "---");
			}
			
				//常にTrue
				m_Organize_Left_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				// Both page arrows stay active, because the page index wraps in both directions.
				m_Organize_Right_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			
			// The page is shown as index + 1 out of a fixed 5, matching the 0 to 4 wrap in the
			// arrow handlers; for example, index 4 shows 5 of 5.
			m_Organize_PageIndex_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax"
																		, m_WorkData.current_organize_pageindex + 1	//今のページ
																		, 5L	//定数として5を固定に変えました	//最大のページ
																		);
			
			m_Stamina_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			m_Stamina_LayoutSwfView.SetEnable(true);
			m_Stamina_LayoutSwfView.Play_Loop();
			m_Stamina_Time_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Stamina_Time", ComUser.GetSortieArenaPointAddRestTime());

			// Icon i is lit while i is below the remaining count. For example, a rest of 3 lights
			// icons 0 to 2 and shows the off icons for 3 and 4. The loop covers five positions
			// only.
			for (int i = 0; i < m_Stamina_Icon_On_LayoutImageView.Length; i++)
			{
				if (i < ComUser.SortieArenaPointRest)
				{
					m_Stamina_Icon_On_LayoutImageView[i].SetEnable(true);
					m_Stamina_Icon_Off_LayoutImageView[i].SetEnable(false);
				}
				else
				{
					m_Stamina_Icon_On_LayoutImageView[i].SetEnable(false);
					m_Stamina_Icon_Off_LayoutImageView[i].SetEnable(true);
				}
			}
			// The bonus bubble shows only when the arena item count is above zero; otherwise its
			// text is reset to "---".
			long Loc_ItemNum = ComUser.ChkItemArenaItem();
			if (Loc_ItemNum > 0)
			{
				m_Stamina_Add_Root_LayoutAbsolute.SetEnable(true);
				m_Stamina_Add_Value_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Stamina_Add", Loc_ItemNum);
			}
			else
			{
				m_Stamina_Add_Root_LayoutAbsolute.SetEnable(false);
				m_Stamina_Add_Value_LayoutTextView.SetTextFormat(true, "---");
			}

			//再表示
			//連戦ポイント表示
			#region 連戦ポイント表示
			//キャッシュ
			if (m_WorkData.combo_count > 0) {
				// Expiry is checked before drawing, so a combo that ended while the screen was
				// hidden shows the zero state and is written back as 0. The 99999999 default keeps
				// the combo running when either clock is not positive.
				long Loc_EndTime = m_WorkData.combo_endtime;
				//期限チェック表示制御
				long Loc_ServerTime = ComUpdate.Instance.GetServerClockLong();
				long Loc_Div = 99999999;
				if ((Loc_ServerTime > 0) && (Loc_EndTime > 0)) {
					Loc_Div = UtilClock.GetDateTimeDiv(Loc_EndTime, Loc_ServerTime, false);
				}
				if (Loc_Div <= 0) {
					//切れた
					m_WorkData.combo_count = 0;
				}
			}
			//表示
			if (m_WorkData.combo_count < 0) {
				//連戦ポイント情報無し
				m_Combo_Root_LayoutAbsolute.SetEnable(false);
			} else if (m_WorkData.combo_count == 0) {
				//したことが無い
				m_Combo_Root_LayoutAbsolute.SetEnable(true);
				// A combo_count of 0 shows the gray zero state with background UV index 0 and the
				// effect off. A negative count, handled above, hides the whole block.
				m_Combo_LimitTime_LayoutTextView.SetTextFormat(true, "---");
				m_Combo_Info_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Zero_Info");
				m_Combo_Count_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Count", m_WorkData.combo_count);
				m_Combo_Count_LayoutTextView.SetColor("GRAY");
				m_Combo_Count_LayoutTextView.SetMustShadeOn();
				m_Combo_State_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Zero_State");
				m_Combo_State_LayoutTextView.SetColor("GRAY");
				m_Combo_State_LayoutTextView.SetMustShadeOn();
				m_Combo_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_arena_combo_back_x"), 0, true);
				m_Combo_LayoutSwfView.SetEnable(false);
			} else {
				//したことあり(有効かどうかは処理必要)
				m_Combo_Root_LayoutAbsolute.SetEnable(true);
				// A running combo shows the end time, the rate and the count in yellow, with
				// background UV index 1 and the looping effect.
				m_Combo_LimitTime_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_LimitTime", m_WorkData.combo_endtime);
				m_Combo_Info_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_One_Info", m_WorkData.combo_rate);
				m_Combo_Count_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_Count", m_WorkData.combo_count);
				m_Combo_Count_LayoutTextView.SetColor("YELLOW");
				m_Combo_Count_LayoutTextView.SetMustShadeOn();
				m_Combo_State_LayoutTextView.SetTextFormat(true, "TextFormat_ArenaTop_Combo_One_State");
				m_Combo_State_LayoutTextView.SetColor("YELLOW");
				m_Combo_State_LayoutTextView.SetMustShadeOn();
				m_Combo_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_arena_combo_back_x"), 1, true);
				m_Combo_LayoutSwfView.SetEnable(true);
				m_Combo_LayoutSwfView.Play_Loop();
			}
			#endregion
		}
		else
		{
			//以前の表示が必要なら以前の表示の時のデータを使って表示非表示を行ってください  再表示の前に消す設計が多いです
			m_LayoutData_ReturnButton.SetDisp(false);
			// Hiding turns off only the two header sub-layouts. The unit slots and the part values
			// are left as they were.
			m_LayoutData_PowerValue.SetDisp(false,0);

		}
	}
	
	
	/// <summary>
	/// bool ComTouchHit(全てのボタンで呼ばれます。お気に入りを呼んでいる場所を見て動作を使用してください。呼ばなくてもUIC_Button辺りが飛んだ場所で怪データコールバックを呼んでボタンのみのシーンの場合は何もしなくても聞いてくれます)
	/// </summary>
	private void cbButtonHelp()//from m_Help_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Help();
	}

	private void cbButtonOrganize()//from m_Organize_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Organize();
	}

	/// <summary>
	/// Sends the current page index, so the sortie uses the organization that SetDisp last
	/// displayed.
	/// </summary>
	private void cbButtonDecide()//from m_Decide_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Decide((int)m_WorkData.current_organize_pageindex);
	}
	
	private void cbButtonRank()//from m_RankButton_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Rank();
	}

	private void cbButtonInfo()//from m_InfoButton_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Info();
	}
	
	private void cbButtonLeft()//from m_Organize_Left_LayoutImageButton
	{
		// Wraps upward: index 4 becomes 5 and then 0.
		m_WorkData.current_organize_pageindex++;
		if (m_WorkData.current_organize_pageindex >= 5)
		{
			m_WorkData.current_organize_pageindex = 0;
		}
		// Redraws with the stored indexes, so the unit slots, the power value and the page text
		// follow the new page.
		SetDisp(true, m_Data_ListIndex, m_Arrival_ListIndex);
	}
	
	private void cbButtonRight()//from m_Organize_Right_LayoutImageButton
	{
		// Wraps downward: index 0 becomes -1 and then 4.
		m_WorkData.current_organize_pageindex--;
		if (m_WorkData.current_organize_pageindex < 0)
		{
			m_WorkData.current_organize_pageindex = 4;
		}
		// Same redraw as the left arrow, with the same stored indexes.
		SetDisp(true, m_Data_ListIndex, m_Arrival_ListIndex);
	}
	
	private void cbButtonShop()//from m_Stamina_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Shop();
	}

	/// <summary>
	/// The banner button is active only after the banner's once-range has played and a transition
	/// type is set.
	/// </summary>
	private void cbButtonBanner()//from m_Banner_LayoutImageButton
	{
		//通知を返す
		m_CallBack.Req_Banner();
	}
}
