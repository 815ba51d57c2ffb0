/// <summary>
/// Builds and runs an arena battle confirmation window on one shared Disp2DScreen2. The window
/// holds a base layout with a close button, two battle-power readouts, and two rows of UNIT_ORG_MAX
/// slot panels, one for the opponent's formation and one for the user's own, with a face unit
/// attached to each panel. InitStart builds everything at once and requests IDLE, and ContMain must
/// then be called every frame, with ContDraw and ContOnGUI rendering through the same screen. Touch
/// callbacks only record the pressed button in SelectButtonId and SelectUnitNo and lock touch, so
/// the caller polls these, reacts and calls ResetButtonInfo. After WindowClose, the IDLE step hides
/// the screen and turns touch off once the base animation has ended.
/// </summary>
public class VillageArenaDispConfirm
{
	public enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDLE,
		NUM,
	}


	//ボタンアクション
	public enum eBUTTON
	{
		NONE = 0,
		START,
		CLOSE,
		ORG_NEXT,
		ORG_PREV,
		PANEL_INFO,

		NUM,
	}

	/// <summary>
	/// Number of slots in each formation row. Both row arrays, both build loops in StepInit and the
	/// slot loop in SetMyOrganizeData use it, so the panel count per row and the slots read from
	/// ParamOrganize stay equal.
	/// </summary>
	public const int UNIT_ORG_MAX = 4;
	/// <summary>
	/// Unit keys passed to CreateUnit. The row keys get ",&lt;slot&gt;" appended and face units
	/// ",&lt;slot&gt;,face" on top of that, e.g. "unit_my_org,2,face".
	/// </summary>
	public const string UNIT_BASE = "unit_base";
	public const string UNIT_CLOSE = "unit_close";
	public const string UNIT_MY_ORG = "unit_my_org";
	public const string UNIT_OP_ORG = "unit_op_org";
	public const string UNIT_MY_BATTLE_POWER = "unit_my_power";
	public const string UNIT_OP_BATTLE_POWER = "unit_op_power";

	/// <summary>
	/// m_DrawLayer is the caller's layer and is used for the base unit. StepInit sets
	/// m_DrawLayerMax one above it, and both are exposed through Layer and LayerMax.
	/// </summary>
	Render2DManager.eLayer m_DrawLayer = default(Render2DManager.eLayer);
	Render2DManager.eLayer m_DrawLayerMax = default(Render2DManager.eLayer);

	Layout2TouchManager m_TouchMgr;

	nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	ComArenaConfirmBaseUnitLayout2 m_UnitBase;
	/// <summary>
	/// Opponent row panels and their face units, indexed by slot 0 to UNIT_ORG_MAX-1. The face unit
	/// at an index is attached into the panel at the same index, and the m_MyUnit arrays follow the
	/// same rule for the user's row.
	/// </summary>
	ComQuestConfirmPanelUnitLayout2[] m_UnitPanelList;
	ComSelListImageFacePanelUnitLayout2[] m_UnitFaceList;
	ComQuestConfirmPanelUnitLayout2[] m_MyUnitPanelList;
	ComSelListImageFacePanelUnitLayout2[] m_MyUnitFaceList;
	ComBattlePowerMiddleUnitLayout2 m_MyUnitBattlePower;
	ComBattlePowerMiddleUnitLayout2 m_OpUnitBattlePower;

	bool m_Enable;

	VillageArenaDispConfirm.eSTEP m_Step;
	VillageArenaDispConfirm.eSTEP m_StepReq;

	/// <summary>
	/// Starts at -1 so that the first increment in ContMain gives 0. It is reset to -1 on every
	/// step change, so the first call in each step sees 0.
	/// </summary>
	int m_StepCnt = -1; //各ステップの呼び出し

	/// <summary>
	/// Written by the touch callbacks and kept until ResetButtonInfo or another press.
	/// m_SelectUnitNo holds the panel slot for PANEL_INFO and -1 otherwise.
	/// </summary>
	eBUTTON	m_SelectButtonId;
	int		m_SelectUnitNo = -1;

	/// <summary>
	/// Set by WindowOpen and cleared by WindowClose. While it is false, StepIdle hides the screen
	/// as soon as no animation is playing.
	/// </summary>
	bool m_OpenWindowFg;

	//--------------------------------------------------------------------
	public VillageArenaDispConfirm(Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
	{
		//タッチマネージャ
		m_TouchMgr = touchMgr;

		//レイアウト保存用
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchMgr);

		//レイヤー情報
		m_DrawLayer = drawLayer;
	}

	//--------------------------------------------------------------------
	//プロパティ
	//--------------------------------------------------------------------
	/// <summary>
	/// 有効どうか取得
	/// </summary>
	/// <value><c>true</c> if enable; 有効otherwise, <c>false</c>.</value>
	public bool Enable{get{ return m_Enable; }}

	/// <summary>
	/// 最初のステップ取得
	/// </summary>
	private bool IsFirstStep { get { return m_StepCnt == 0; } }

	/// <summary>
	/// ステップの文字列メッセージ
	/// </summary>
	/// <value>The state message.</value>
	public string StepMsg { get{ return m_Step.ToString(); } }

	/// <summary>
	/// タッチフラグ
	/// </summary>
	public bool TouchEnable
	{
		get
		{
			// ContChangeScene and StepExit set m_Screen to null. After that, reads return false
			// and writes are ignored; DispEnable below behaves the same way.
			if (m_Screen != null)
			{
				return m_Screen.TouchEnable;
			}

			return false;
		}
		set
		{
			if (m_Screen != null)
			{
				m_Screen.SetTouchCheck(value);
			}
		}
	}

	/// <summary>
	/// 表示フラグ
	/// </summary>
	public bool DispEnable
	{
		get
		{
			if (m_Screen != null)
			{
				return m_Screen.IsDisp();
			}

			return false;
		}
		set
		{
			if (m_Screen != null)
			{
				m_Screen.SetDisp(value);
			}
		}
	}

	/// <summary>
	/// ボタン情報のセット
	/// </summary>
	public eBUTTON SelectButtonId
	{
		get { return m_SelectButtonId; }
		set { m_SelectButtonId = value; }
	}

	/// <summary>
	/// ボタン情報のセット
	/// </summary>
	public int SelectUnitNo
	{
		get { return m_SelectUnitNo; }
		set { m_SelectUnitNo = value; }
	}

	/// <summary>
	/// 自分自身のレイヤーの更新
	/// </summary>
	public Render2DManager.eLayer Layer { get { return m_DrawLayer; } }

	/// <summary>
	/// 自分自身のレイヤーの最大値を更新
	/// </summary>
	public Render2DManager.eLayer LayerMax{ get { return m_DrawLayerMax; } }

	public bool OpenWindowFg { get { return m_OpenWindowFg; } }

	//--------------------------------------------------------------------
	//static
	//--------------------------------------------------------------------
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Passes the same reference data to the static setters of the three layout classes that
		// StepInit instantiates.
		ComArenaConfirmBaseUnitLayout2.SetDataReferenceItem(data);
		ComQuestConfirmPanelUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
	}

	//****************************************************************************
	// Public Functions
	//****************************************************************************
	/// <summary>
	/// シーン切り替え時の解放
	/// </summary>
	public void ContChangeScene()
	{
		// Clears every held reference, including the touch manager and screen. After this, the
		// m_Screen null checks turn ContMain's layout update, ContDraw, ContOnGUI and the Touch
		// and Disp properties into no-ops.
		m_MyUnitBattlePower = null;
		m_OpUnitBattlePower = null;
		m_MyUnitFaceList = null;
		m_MyUnitPanelList = null;
		m_UnitFaceList = null;
		m_UnitPanelList = null;
		m_UnitBase = null;
		m_TouchMgr = null;
		m_Screen = null;
	}

	/// <summary>
	/// メイン該当関数
	/// </summary>
	public void ContMain()
	{
		// ステップが変わった場合は、stepCknt を 0 にする
		if (m_Step != m_StepReq)
		{
			// A step written to m_StepReq only takes effect on the next ContMain call. For
			// example, after InitStart the step is INIT and the request is IDLE, so the next call
			// switches to IDLE with a count of 0.
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		m_StepCnt++;

		//----------------------------
		// state毎処理
		//----------------------------
		switch (m_Step)
		{
			// InitStart has already moved the request on to IDLE, so INIT does not run a second
			// time here. After SetFinish, the step stays EXIT and StepExit repeats on each call,
			// finding m_Screen already null. NONE and NUM fall through and do nothing.
			case VillageArenaDispConfirm.eSTEP.INIT: StepInit(); break;
			case VillageArenaDispConfirm.eSTEP.EXIT: StepExit(); break;
			case VillageArenaDispConfirm.eSTEP.IDLE: StepIdle(); break;
		}

		//----------------------------
		// レイアウト関係
		//----------------------------
		if (m_Screen != null)
		{
			// Advances all layouts on the screen by the frame time. The second argument is true
			// whenever the screen is hidden.
			m_Screen.Update(AppEnv.GetFrameSec(), !DispEnable, false);
		}
	}

	/// <summary>
	/// 描画に関する処理
	/// </summary>
	public void ContDraw()
	{
		if (m_Screen != null)
		{
			m_Screen.Draw(!DispEnable);
		}
	}

	/// <summary>
	/// GUI用の描画
	/// </summary>
	public void ContOnGUI()
	{
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}

	/// <summary>
	/// シーン開始
	/// </summary>
	public void InitStart()
	{
		// Ignored while already built. Enable only becomes true at the end of StepInit and false
		// in StepExit, so a second call before SetFinish does nothing.
		if (Enable == false)
		{
			m_Step = VillageArenaDispConfirm.eSTEP.INIT;
			m_StepReq = VillageArenaDispConfirm.eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	/// <summary>
	/// シーン終了
	/// </summary>
	public void SetFinish()
	{
		// Runs the exit step immediately instead of waiting for ContMain. Calls made before
		// InitStart or made twice do nothing.
		if (Enable == true)
		{
			m_Step = VillageArenaDispConfirm.eSTEP.EXIT;
			m_StepReq = VillageArenaDispConfirm.eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}

	}

	//****************************************************************************
	// Private Functions
	//****************************************************************************
	/// <summary>
	/// シーン開始
	/// </summary>
	private void StepInit()
	{
		//----------------------------
		// レイアウト作成
		//----------------------------
		m_UnitBase = new ComArenaConfirmBaseUnitLayout2(true, m_Screen);
		// Only the base unit uses the caller's layer; every child below uses m_UnitBase.DrawLayer.
		// Both the base and the close button send their touches to CallbackMenuButton.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr,
			new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));

		// Children and all four row arrays are only built when the base unit was created. m_Enable
		// and the IDLE request are set either way.
		if (m_UnitBase.Enable == true)
		{
			//閉じるボタン
			ComCommBtnCloseUnitLayout2 closeBtn = new ComCommBtnCloseUnitLayout2(m_Screen);
			closeBtn.CreateUnit(UNIT_CLOSE,-1, m_UnitBase.DrawLayer, true, m_TouchMgr,
				new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));

			if (closeBtn.Enable == true)
			{
				m_UnitBase.AddCloseButtonUnit(closeBtn);
			}

			//自分の戦力
			m_MyUnitBattlePower = new ComBattlePowerMiddleUnitLayout2(m_Screen);
			// The battle-power units get no touch manager and no callback, so they only display.
			m_MyUnitBattlePower.CreateUnit(
				VillageArenaDispConfirm.UNIT_MY_BATTLE_POWER,
				-1,
				m_UnitBase.DrawLayer,
				true,
				null,
				null
			);

			if (m_MyUnitBattlePower.Enable == true)
			{
				m_UnitBase.AddMyBattlePowerUnit(m_MyUnitBattlePower);
			}
			//相手の戦力
			m_OpUnitBattlePower = new ComBattlePowerMiddleUnitLayout2(m_Screen);
			m_OpUnitBattlePower.CreateUnit(
				VillageArenaDispConfirm.UNIT_OP_BATTLE_POWER,
				-1,
				m_UnitBase.DrawLayer,
				true,
				null,
				null
			);

			if (m_OpUnitBattlePower.Enable == true)
			{
				m_UnitBase.AddOpBattlePowerUnit(m_OpUnitBattlePower);
			}

			//--自分が思考した編成--
			m_UnitPanelList = new ComQuestConfirmPanelUnitLayout2[UNIT_ORG_MAX];
			m_UnitFaceList = new ComSelListImageFacePanelUnitLayout2[UNIT_ORG_MAX];
			for (int i = 0; i < UNIT_ORG_MAX; ++i)
			{
				// Keys run from "unit_op_org,0" to "unit_op_org,3". The slot index i is also
				// passed as the unit number of each panel and face.
				string key = VillageArenaDispConfirm.UNIT_OP_ORG + "," + i;

				m_UnitPanelList[i] = new ComQuestConfirmPanelUnitLayout2(true, m_Screen);
				m_UnitPanelList[i].CreateUnit(key, i, m_UnitBase.DrawLayer, true, m_TouchMgr,
					new Layout2TouchInfo.EventCallback(this.CallbackPanelButton));

				if (m_UnitPanelList[i].Enable == true)
				{
					// Each slot starts empty: slot number shown, face and info button hidden,
					// until SetOpponentsOrganizeUnit fills it.
					m_UnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					m_UnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					m_UnitPanelList[i].SetInfoButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

					m_UnitBase.AddOpponentsOrganizeUnit(i, m_UnitPanelList[i]);

					//--顔--
					m_UnitFaceList[i] = new ComSelListImageFacePanelUnitLayout2(true, m_Screen);
					// The face unit gets no touch manager, so touches on a slot reach only the
					// panel's CallbackPanelButton. It is created only when its panel was created.
					m_UnitFaceList[i].CreateUnit(key + ",face", i, m_UnitBase.DrawLayer, true, null, null);

					if (m_UnitFaceList[i].Enable == true)
					{
						//自分が思考した編成へ
						m_UnitPanelList[i].AddFaceUnit(m_UnitFaceList[i].UnitLayout.layout);
					}
				}
			}

			//--ユーザ本来の編成--
			m_MyUnitPanelList = new ComQuestConfirmPanelUnitLayout2[UNIT_ORG_MAX];
			m_MyUnitFaceList = new ComSelListImageFacePanelUnitLayout2[UNIT_ORG_MAX];
			for (int i = 0; i < UNIT_ORG_MAX; ++i)
			{
				string key = VillageArenaDispConfirm.UNIT_MY_ORG + "," + i;

				m_MyUnitPanelList[i] = new ComQuestConfirmPanelUnitLayout2(true, m_Screen);
				m_MyUnitPanelList[i].CreateUnit(key, i, m_UnitBase.DrawLayer, true, m_TouchMgr,
					new Layout2TouchInfo.EventCallback(this.CallbackPanelButton));

				if (m_MyUnitPanelList[i].Enable == true)
				{
					m_MyUnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					m_MyUnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					m_MyUnitPanelList[i].SetInfoButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

					m_UnitBase.AddMyOrganizeUnit(i, m_MyUnitPanelList[i]);

					//--顔--
					m_MyUnitFaceList[i] = new ComSelListImageFacePanelUnitLayout2(true, m_Screen);
					m_MyUnitFaceList[i].CreateUnit(key + ",face", i, m_UnitBase.DrawLayer, true, null, null);

					if (m_MyUnitFaceList[i].Enable == true)
					{
						//ユーザ本来の編成へ
						m_MyUnitPanelList[i].AddFaceUnit(m_MyUnitFaceList[i].UnitLayout.layout);
					}
				}
			}
		}

		// Reserves one layer above the base, e.g. a base layer value n gives n + 1.
		m_DrawLayerMax = m_DrawLayer + 1;

		//----------------------------
		// 初期化完了
		//----------------------------
		m_Enable = true;

		// Takes effect on the next ContMain call, which then runs StepIdle every frame.
		m_StepReq = VillageArenaDispConfirm.eSTEP.IDLE;
	}

	/// <summary>
	/// シーン終了
	/// </summary>
	private void StepExit()
	{
		//----------------------------
		// レイアウト削除
		//----------------------------
		if (m_Screen != null)
		{
			// m_Screen is set to null so that the null-guarded calls in ContMain, ContDraw,
			// ContOnGUI and the properties stop using it.
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitFaceList = null;
		m_UnitPanelList = null;
		m_UnitBase = null;

		m_Enable = false;
	}

	//--------------------------------------------------------------------
	// アイドル
	private void StepIdle()
	{
		//アニメ中は止めてはダメ
		if (!OpenWindowFg && !m_UnitBase.IsPlayAnime)
		{
			// Runs on every IDLE frame. Once WindowClose has cleared the flag and the close
			// animation stops, the window hides itself and stops touch, and WindowOpen must be
			// called to show it again.
			DispEnable 		= false;
			TouchEnable 	= false;
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// ボタン情報のセット
	/// </summary>
	/// <param name="id"></param>
	private void SetButtonInfo(VillageArenaDispConfirm.eBUTTON id = VillageArenaDispConfirm.eBUTTON.NONE, int unitNo = -1)
	{
		// The defaults NONE and -1 are the same cleared state that ResetButtonInfo writes.
		m_SelectButtonId	= id;
		m_SelectUnitNo 		= unitNo;
	}

	//--------------------------------------------------------------------
	public void ResetButtonInfo()
	{
		SetButtonInfo(VillageArenaDispConfirm.eBUTTON.NONE, -1);
	}

	/// <summary>
	/// ボタン情報のセット
	/// </summary>
	/// <param name="id"></param>
	/// <param name="disp"></param>
	public void SetButtonDisp(VillageArenaDispConfirm.eBUTTON id,
		int no, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// Only PANEL_INFO reads no, as an index into the opponent panel row. NONE and NUM are
		// ignored.
		switch (id)
		{
			case VillageArenaDispConfirm.eBUTTON.START:
			{
				// These button names match the touch IDs handled in CallbackMenuButton.
				m_UnitBase.SetButtonDisp("btn_start", disp);
			}
			break;

			case VillageArenaDispConfirm.eBUTTON.ORG_NEXT:
			{
				m_UnitBase.SetButtonDisp("btn_next", disp);
			}
			break;

			case VillageArenaDispConfirm.eBUTTON.ORG_PREV:
			{
				m_UnitBase.SetButtonDisp("btn_prev", disp);
			}
			break;

			case VillageArenaDispConfirm.eBUTTON.CLOSE:
			{
				m_UnitBase.SetCloseButtonDisp(disp);
			}
			break;

			case VillageArenaDispConfirm.eBUTTON.PANEL_INFO:
			{
				m_UnitPanelList[no].SetInfoButtonDisp(disp);
			}
			break;
		}
	}

	/// <summary>
	/// ボタン情報のセット
	/// </summary>
	/// <param name="id"></param>
	/// <param name="disp"></param>
	public void SetButtonDisp(VillageArenaDispConfirm.eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		SetButtonDisp(id, -1, disp);
	}

	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Touch is locked on any press so a second tap cannot overwrite the recorded button before
		// the caller reads it. Unknown IDs clear the selection and unlock touch again.
		TouchEnable = false;

		switch (info.ID)
		{
			case "btn_start":
			{
				SetButtonInfo(VillageArenaDispConfirm.eBUTTON.START);
			}
			break;

			case "btn_next":
			{
				SetButtonInfo(VillageArenaDispConfirm.eBUTTON.ORG_NEXT);
			}
			break;

			case "btn_prev":
			{
				SetButtonInfo(VillageArenaDispConfirm.eBUTTON.ORG_PREV);
			}
			break;

			case "comm_btn_close":
			{
				SetButtonInfo(VillageArenaDispConfirm.eBUTTON.CLOSE);

			}
			break;

			default:
			{
				ResetButtonInfo();
				TouchEnable = true;
			}
			break;
		}
	}

	private void CallbackPanelButton(Layout2TouchInfo info)
	{
		// Only the panels' info button is recognised, and its info.No becomes SelectUnitNo.
		TouchEnable = false;

		switch (info.ID)
		{
			case "btn_info":
			{
				SetButtonInfo(VillageArenaDispConfirm.eBUTTON.PANEL_INFO, info.No);
			}
			break;

			default:
			{
				ResetButtonInfo();
				TouchEnable = true;
			}
			break;
		}
	}

	/// <summary>
	/// ウィンドウオープン
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="touchEnable">touchEnable=true : オープン完了後にタッチ可能にします.</param>
	public void WindowOpen(float time, bool touchEnable)
	{
		// Shows the screen before starting the open animation. With touchEnable false, touch stays
		// off until the caller turns it on.
		DispEnable			= true;
		TouchEnable			= touchEnable;
		m_UnitBase.SetWindowOpen(time);

		//オープン
		m_OpenWindowFg 			= true;
	}

	/// <summary>
	/// ウィンドウクローズ
	/// </summary>
	public void WindowClose(float time)
	{
		// Touch goes off at once, but the screen stays displayed until StepIdle sees that the
		// close animation has ended.
		TouchEnable 			= false;
		m_UnitBase.SetWindowClose(time);

		//クローズ
		m_OpenWindowFg			= false;
	}

	/// <summary>
	/// 相手の情報をセット
	/// </summary>
	/// <param name="name"></param>
	/// <param name="rank"></param>
	/// <param name="category"></param>
	public void SetOpponentsInfo(string name, int rank, int category)
	{
		// Passed straight to the base layout.
		m_UnitBase.SetOpponentsInfo(name, rank, category);
	}

	/// <summary>
	/// 相手の保有の編成
	/// </summary>
	/// <param name="slotNo"></param>
	/// <param name="wepMID"></param>
	/// <param name="wepLv"></param>
	/// <param name="wepRank"></param>
	/// <param name="charaMID"></param>
	public void SetOpponentsOrganizeUnit(int slotNo, int wepMID, int wepLv, int wepRank, int charaMID)
	{
		{
			// Resets the slot to a visible bare panel with rarity 0 and no face. This state
			// remains if wepMID is -1 or no weapon master data is found.
			m_UnitPanelList[slotNo].SetSlotNoDisp(slotNo, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			m_UnitPanelList[slotNo].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			m_UnitPanelList[slotNo].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			m_UnitPanelList[slotNo].SetRarity(0, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}

		//トレーニング以外は武装のID
		if (wepMID != -1)
		{
			ParamWeapon paramWeapon = ParamCommon.GetWeapon(wepMID);

			if (paramWeapon != null)
			{
				// Parameters 2 and 3 of the weapon master are read as kind and rarity, the same
				// indices SetMyOrganizeData uses.
				int kind	= paramWeapon.GetParam(2);
				int rarity	= paramWeapon.GetParam(3);

				m_UnitFaceList[slotNo].SetWeaponKindIcon(kind, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_UnitFaceList[slotNo].SetLevel(wepLv, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_UnitFaceList[slotNo].SetRank(wepRank, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_UnitFaceList[slotNo].SetRality(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				// Opponent data carries master IDs, so the character image here is looked up by
				// master ID, while SetMyOrganizeData looks it up by UID.
				m_UnitFaceList[slotNo].SetAegisNo(
					ImageIdPurser.Instance.GetSprImg2ListNo(wepMID),
					nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

				// With charaMID -1, the soldier image is left unset while the weapon details still
				// show.
				if (charaMID != -1)
				{
					m_UnitFaceList[slotNo].SetSoldierNo(
						ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(charaMID),
						nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
					);
				}

				m_UnitPanelList[slotNo].SetRarity(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_UnitPanelList[slotNo].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_UnitPanelList[slotNo].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
		}
	}


	/// <summary>
	/// 自分の編成をセット
	/// </summary>
	/// <param name="data"></param>
	/// <param name="no"></param>
	/// <param name="max"></param>
	public void SetMyOrganizeData(ParamOrganize data, int no, int max)
	{
		// Counts the slots whose weapon resolved to master data; this decides whether START is
		// shown or greyed out below.
		int userUnitNum = 0;

		for (int i = 0; i < UNIT_ORG_MAX; ++i)
		{
			long wepUID		= data.GetWeaponId(i);
			long charaUID	= data.GetCharaId(i);
			OwnerWeapon			ownWpn		= null;
			ParamWeapon			paramWpn	= null;

			// A slot gets a filled face only when the weapon ID is not -1, the user owns that
			// weapon, and its master data exists. Any failure leaves paramWpn null.
			if (wepUID != -1)
			{
				ownWpn = ComUser.GetWeaponIdToOwnerWeapon(wepUID);
				if (ownWpn != null)
				{
					paramWpn = ownWpn.GetParamWeapon();
					if (paramWpn != null)
					{
						int rarity	= paramWpn.GetParam(3);
						int kind	= paramWpn.GetParam(2);

						m_MyUnitFaceList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitFaceList[i].SetRality(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitFaceList[i].SetWeaponKindIcon(kind, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitFaceList[i].SetLevel(ownWpn.Level, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitFaceList[i].SetRank(ownWpn.RankPoint, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitFaceList[i].SetAegisNo(
							ImageIdPurser.Instance.GetSprImg2ListNo(wepUID),
							nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
						);
						m_MyUnitFaceList[i].SetSoldierNo(
							ImageIdPurser.Instance.GetCharaUIDtoSoldierImgNo(charaUID),
							nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
						);

						m_MyUnitPanelList[i].SetRarity(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						m_MyUnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

						++userUnitNum;
					}
				}
			}

			// Covers an empty or unresolved slot: the panel is shown with its slot number only.
			if (paramWpn == null)
			{
				m_MyUnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_MyUnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_MyUnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		// no is zero-based and is passed one-based, e.g. no 0 with max 3 becomes 1 and 3.
		m_UnitBase.SetMyOrganizeNo(no + 1, max);

		//有効なユニットがあればボタン表示
		if (userUnitNum > 0)
		{
			SetButtonDisp(VillageArenaDispConfirm.eBUTTON.START, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			// With no usable unit, the start button is set to GLAYOUT rather than hidden.
			SetButtonDisp(VillageArenaDispConfirm.eBUTTON.START, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
		}
	}

	/// <summary>
	/// 戦力の表示
	/// </summary>
	/// <param name="myFg"></param>
	/// <param name="point"></param>
	public void SetBattlePoint(bool myFg, long point)
	{
		// Formats the point through a named text format first, then hands the string to the user's
		// or the opponent's power unit depending on myFg.
		string battlePoint = LayoutDataTool.TextFormatConvert(
				"TextFormat_Common_Simple_PowerValue",
				point
		);

		if (myFg)
		{
			m_MyUnitBattlePower.SetBattlePoint(battlePoint);
		}
		else
		{
			m_OpUnitBattlePower.SetBattlePoint(battlePoint);
		}
	}
}
