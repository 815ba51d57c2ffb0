//**************************************************
// ギルド戦が開催された時に
// 順位を確認する事ができるシーン
//**************************************************
public class VillageArenaDispRanking
{
	/// <summary>
	/// Only the screen is created here; no units exist until InitStart runs StepInit, so Enable is
	/// false and the Set methods, which use m_UnitMask and the panel arrays, cannot be called yet.
	/// </summary>
	public VillageArenaDispRanking(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);
	}

	//----------------------
	//アクセス関数
	//----------------------
	public bool Enable
	{
		get
		{
			return m_Enable;
		}
	}
	//ﾌﾗｸﾞ
	private bool IsFirstStep
	{
		get
		{
			// Reads 0 on a step's first run: ContMain sets the counter to -1 on a step change and
			// then adds 1, while InitStart and SetFinish set it to 0 directly.
			return m_StepCnt == 0;
		}
	}

	//デバッグ用
	public string StepMsg
	{
		get
		{
			return m_Step.ToString();
		}
	}

	//タッチ処理
	public bool TouchEnable
	{
		get
		{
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

	//描画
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

	public eBUTTON SelectButtonId
	{
		get
		{
			return m_SelectButtonId;
		}
		set
		{
			m_SelectButtonId = value;
		}
	}

	public int SelectUnitNo
	{
		get
		{
			// Every path through CallbackMenuButton leaves this at -1, since SetButtonInfo is only
			// called with its default unit number.
			return m_SelectUnitNo;
		}
		set
		{
			m_SelectUnitNo = value;
		}
	}

	//描画レイアー
	//帯背景画像
	public Render2DManager.eLayer DrawLayer
	{
		get
		{
			return m_DrawLayer;
		}
	}
	//ﾒﾆｭｰ（帯背景画像含む）
	public Render2DManager.eLayer DrawLayerMax
	{
		get
		{
			return m_DrawLayerMax;
		}
	}

	//参照リンクidなどの情報を渡す、ユニットを生成する前に行う（ユニットlayoutで使える）
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComCorpsEventRankBaseUnitLayout2.SetDataReferenceItem(data);
		ComArenaRankMaskUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRankUnionPanelUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRankItemPanelUnitLayout2.SetDataReferenceItem(data);
		ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
	}

	//----------------------
	//コントロール
	//----------------------
	//ﾁｪﾝｼﾞｼｰﾝ
	public void ContChangeScene()
	{
		// Only drops references; unlike StepExit it does not call m_Screen.Release and leaves
		// m_Enable and the step fields unchanged, so Enable can still read true afterwards.
		m_UnitRewardList = null;
		m_UnitPanelList = null;
		m_UnitMask = null;
		m_TouchMgr = null;
		m_Screen = null;
	}

	//main
	public void ContMain()
	{
		//ｽﾃｯﾌﾟ確認
		if (m_Step != m_StepReq)
		{
			// A change requested through m_StepReq takes effect here, on the next ContMain; the
			// counter restarts at -1 so that adding 1 below makes it 0 for the step's first run.
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}

		//ｶｳﾝﾄ更新
		Utility.AddCount(ref m_StepCnt, 1);

		//==========
		//ｽﾃｯﾌﾟ
		//==========
		switch (m_Step)
		{
			// After InitStart, m_Step is INIT while m_StepReq is IDLE, so the next call switches
			// to IDLE; after SetFinish both are NONE and no case runs.
			case eSTEP.INIT:
				StepInit();
				break;
			case eSTEP.EXIT:
				StepExit();
				break;
			case eSTEP.IDLE:
				StepIdle();
				break;
		}

		//UI
		if (m_Screen != null)
		{
			m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		}
	}

	//描画
	public void ContDraw()
	{
		//UI
		if (m_Screen != null)
		{
			m_Screen.Draw(false);
		}
	}

	//ONGUI
	public void ContOnGUI()
	{
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}

	//----------------------
	//step
	//----------------------
	//初期化開始
	public void InitStart()
	{
		// The Enable check stops a second call from building a second set of units; StepInit runs
		// at once instead of waiting for ContMain.
		if (!Enable)
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	//終了
	public void SetFinish()
	{
		if (Enable)
		{
			// StepExit runs immediately and itself resets the step to NONE, so the EXIT value set
			// here never reaches the switch in ContMain.
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}


	//----------------------
	//生成
	//----------------------
	//init
	private void StepInit()
	{
		// Touch remains off after StepInit returns, until TouchEnable is set to true.
		m_Screen.SetTouchCheck(false);

		//=====ベース=====
		ComCorpsEventRankBaseUnitLayout2	unitBase;
		// The base unit is kept only as a local; its DrawLayer is reused below as the layer for
		// every rank and reward panel.
		unitBase = new ComCorpsEventRankBaseUnitLayout2(true, m_Screen);
		unitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, this.CallbackMenuButton);

		//=====マスク=====
		m_UnitMask = new ComArenaRankMaskUnitLayout2(true, m_Screen);
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_DrawLayer + 1, true, m_TouchMgr, this.CallbackMenuButton);
		// The back button is built only when the mask built, and is added to the mask under the
		// name atp_back on the mask's draw layer.
		if (m_UnitMask.Enable)
		{
			//戻るボタン
			ComCommBtnBackUnitLayout2 unitBtnBack;
			unitBtnBack = new ComCommBtnBackUnitLayout2(true, m_Screen);
			unitBtnBack.CreateUnit(UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, this.CallbackMenuButton);
			if (unitBtnBack.Enable)
			{
				unitBtnBack.AddToUnit(m_UnitMask, "atp_back");
			}
		}

		//=====ユニオン順位パネル=====
		m_UnitPanelList = new ComCorpsEventRankUnionPanelUnitLayout2[PANEL_MAX];
		// Builds 50 panels with IDs unit_panel,0 to unit_panel,49; a panel that fails to build is
		// not added to scr_rank1 but keeps its slot in the array.
		for (int i = 0; i < PANEL_MAX; i++)
		{
			string unit_id;
			unit_id = UNIT_PANEL + "," + i;

			m_UnitPanelList[i] = new ComCorpsEventRankUnionPanelUnitLayout2(true, m_Screen);
			m_UnitPanelList[i].CreateUnit(unit_id, i, unitBase.DrawLayer, true, m_TouchMgr);
			if (m_UnitPanelList[i].Enable)
			{
				m_Screen.AddScrollUnit("scr_rank1", unit_id, true);
			}
		}
		m_Screen.SortScrollUnit("scr_rank1", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);

		//=====報酬パネル=====
		m_UnitRewardList = new ComCorpsEventRankItemPanelUnitLayout2[REWARD_MAX];
		// Same pattern for the 10 reward panels, IDs unit_reward,0 to unit_reward,9, which are
		// added to scr_rank2 with false where the rank panels pass true.
		for (int i = 0; i < REWARD_MAX; i++)
		{
			string unit_id;
			unit_id = UNIT_REWARD + "," + i;

			m_UnitRewardList[i] = new ComCorpsEventRankItemPanelUnitLayout2(true, m_Screen);
			m_UnitRewardList[i].CreateUnit(unit_id, i, unitBase.DrawLayer, true, m_TouchMgr);
			if (m_UnitRewardList[i].Enable)
			{
				m_Screen.AddScrollUnit("scr_rank2", unit_id, false);
			}
		}
		m_Screen.SortScrollUnit("scr_rank2", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);

		//========================
		//UIを構築した後の処理
		//========================
		m_DrawLayerMax = m_DrawLayer + 1;
		// m_Enable turns true only once every unit has been created; InitStart and SetFinish both
		// key off it.
		m_Enable = true;

		m_StepReq = eSTEP.IDLE;
	}
	//終了
	private void StepExit()
	{
		if (m_Screen != null)
		{
			// Only the screen is released and nulled here; m_UnitMask and the panel arrays keep
			// their references.
			m_Screen.Release();
			m_Screen = null;
		}

		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}
	//通常時
	private void StepIdle()
	{
	}

	//ボタン情報
	private void SetButtonInfo(eBUTTON id = eBUTTON.NONE, int unitNo = -1)
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}
	public void ResetButtonInfo()
	{
		this.SetButtonInfo(eBUTTON.NONE);
	}

	//ボタン表示のオン・オフ設定
	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		switch (id)
		{
			case eBUTTON.BACK:
				break;
		}
	}

	//Touch関数（同期なし）
	//メニューボタン
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Touch goes off before the ID is checked; a recognised button keeps it off so only one
		// press is recorded, while the default branch clears the selection and turns touch back
		// on.
		this.TouchEnable = false;


		switch (info.ID)
		{
			case "comm_btn_back":
				this.SetButtonInfo(eBUTTON.BACK);
				break;

			case "btn_rank_near":
				SetButtonInfo(eBUTTON.RANK_NEAR);
				break;
			case "btn_rank_top10":
				SetButtonInfo(eBUTTON.RANK_TOP10);
				break;

			case "btn_reward_list_1":
				SetButtonInfo(eBUTTON.REWARD_RANKING);
				break;
			case "btn_reward_list_2":
				SetButtonInfo(eBUTTON.REWARD_TOTAL);
				break;

			default:
				this.ResetButtonInfo();
				this.TouchEnable = true;
				break;
		}
	}

	//==================================
	//各レイアウト先（ROOT）の、表示情報を設定
	//==================================
	//メニューのデータをセットする（アリーナマスクより）
	public void SetMenuData(bool nearRankFg, int rankupNum, string eventHd, string eventPeriod, string totalHd, string totalPeriod)
	{
		m_UnitMask.SetEventDesc(eventHd, eventPeriod, totalHd, totalPeriod);

		if (nearRankFg)
		{
			m_UnitMask.SetRankType(ComArenaRankMaskUnitLayout2.eRankType.NEAR);
		}
		else
		{
			m_UnitMask.SetRankType(ComArenaRankMaskUnitLayout2.eRankType.TOP10);
		}

		m_UnitMask.SetRankupNum(rankupNum);

	}
	//上部自分データをセットする（アリーナマスクより）
	public void SetPlayerData(string name, int rankPoint, int totalPoint)
	{
		m_UnitMask.SetPlayerData(name, rankPoint, totalPoint);
	}

	//各順位のパネルデータをセットする
	public void SetRankList(ArenaRankData[] list, int num, int userId)
	{
		// A null list or num 0 shows the no-ranking state; num must not exceed list.Length,
		// because the loop reads list whenever num > i.
		if ((list == null) || (num == 0))
		{
			m_UnitMask.SetNotRankingEnable(true);
		}
		else
		{
			m_UnitMask.SetNotRankingEnable(false);
		}

		// Panels 0 to num-1 are filled and shown, the rest hidden; e.g. num 3 fills 0 to 2 and
		// hides 3 to 49, and entries past index 49 never appear.
		for (int i = 0; i < PANEL_MAX; i++)
		{
			if (num > i)
			{
				//自分データなら
				bool	fg;
				// fg is false only for the entry whose m_UserId equals userId, so the player's own
				// row is the one passed false.
				if (userId == list[i].m_UserId)
				{
					fg = false;
				}
				else
				{
					fg = true;
				}

				m_UnitPanelList[i].SetData(fg, list[i].m_RankPoint, list[i].m_UserName, list[i].m_Rank);
				m_UnitPanelList[i].SetRefViewDisp("ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				m_UnitPanelList[i].SetRefViewDisp("ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		// Re-sorted each time the list changes, as SetRewardData does for scr_rank2.
		m_Screen.SortScrollUnit("scr_rank1", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
	}

	//報酬をセットする
	public void SetRewardData(ArenaRewardData data)
	{
		for (int i = 0; i < REWARD_MAX; i++)
		{
			// Panel i is filled only when m_RewardValue has more than i entries; m_RewardName,
			// m_RewardCount, m_RewardImageNo and m_RewardRare are read at the same i, so they must
			// be at least that long. Null data hides all ten panels.
			if ((data != null) && (data.m_RewardValue != null) && (data.m_RewardValue.Length > i))
			{
				string text1, text2;

				//報酬
				text1 = data.m_RewardName[i];

				//量
				text2 = string.Empty;
				// A count of -1 leaves the amount blank; any other count, e.g. 5, is shown as x5.
				if (data.m_RewardCount[i] != -1)
				{
					text2 = "x" + data.m_RewardCount[i];
				}

				m_UnitRewardList[i].SetData(text1, text2, data.m_RewardImageNo[i], data.m_RewardRare[i]);
				m_UnitRewardList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				m_UnitRewardList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		m_Screen.SortScrollUnit("scr_rank2", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
	}

	//集計情報をセットする
	public void SetUpdateTime(string beforeTime, string afterTime)
	{
		m_UnitMask.SetUpdateTime(beforeTime, afterTime);
	}
	

	//============================================================
	//enum
	//============================================================
	public enum eBUTTON
	{
		NONE = 0,
		BACK,

		RANK_NEAR,
		RANK_TOP10,

		REWARD_RANKING,
		REWARD_TOTAL,

		NUM,
	};

	private enum eSTEP
	{
		NONE = 0,

		INIT,
		EXIT,

		IDLE,

		NUM,	// ステップの総数
	}

	//============================================================
	//パラメータ
	//============================================================
	public	const	int		PANEL_MAX =				50;
	/// <summary>
	/// Reward entries past index 9 are never shown, as only 10 reward panels are built.
	/// </summary>
	public	const	int		REWARD_MAX =			10;

	public const string UNIT_BASE = "unit_base";
	public const string UNIT_MASK = "unit_mask";
	public const string UNIT_BACK = "unit_badk";
	public const string UNIT_PANEL = "unit_panel";
	public const string UNIT_REWARD = "unit_reward";

	//============================================================
	private Render2DManager.eLayer m_DrawLayer;
	private Render2DManager.eLayer m_DrawLayerMax;

	// 画面タッチ情報を取得するコンポーネント
	private Layout2TouchManager m_TouchMgr;

	// 描画制御クラス.全てのユニット管理
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	// 各ユニットクラス
	private ComArenaRankMaskUnitLayout2 m_UnitMask;
	private ComCorpsEventRankUnionPanelUnitLayout2[] m_UnitPanelList;
	private ComCorpsEventRankItemPanelUnitLayout2[] m_UnitRewardList;

	//----------------------
	//管理用
	//----------------------
	bool m_Enable;					//使用可能になったら
	int m_StepCnt = -1;

	//----------------------
	//ステップ
	//----------------------
	private eSTEP m_Step;
	private eSTEP m_StepReq;

	//ボタン情報
	eBUTTON		m_SelectButtonId;
	int			m_SelectUnitNo = -1;
};
