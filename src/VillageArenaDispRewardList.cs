//**************************************************
// アリーナが開催された時に
// アリーナの報酬リストを確認する事ができるシーン
//**************************************************
public class VillageArenaDispRewardList
{
	public VillageArenaDispRewardList(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_Layer = layer;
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
			return m_SelectUnitNo;
		}
		set
		{
			m_SelectUnitNo = value;
		}
	}

	//描画レイアー
	//帯背景画像
	public Render2DManager.eLayer Layer
	{
		get
		{
			return m_Layer;
		}
	}
	//ﾒﾆｭｰ（帯背景画像含む）
	public Render2DManager.eLayer LayerMax
	{
		get
		{
			return m_LayerMax;
		}
	}

	//参照リンクidなどの情報を渡す、ユニットを生成する前に行う（ユニットlayoutで使える）
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Covers the five unit layout types StepInit builds into its fields and lists; the close
		// button type is not among them.
		ComCorpsEventRewardListBaseUnitLayout2.SetDataReferenceItem(data);
		ComArenaRewardListMaskUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRewardListPanelUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRewardListBarUnitLayout2.SetDataReferenceItem(data);
		ComArenaRewardListBarRankUnitLayout2.SetDataReferenceItem(data);
	}

	//----------------------
	//コントロール
	//----------------------
	//ﾁｪﾝｼﾞｼｰﾝ
	public void ContChangeScene()
	{
		// Drops references without releasing the screen and leaves m_Enable and the step fields as
		// they are.
		m_UnitMask		= null;
		m_UnitBarList	= null;
		m_UnitBarRankList	= null;
		m_UnitPanelList = null;
		m_TouchMgr		= null;
		m_Screen		= null;
	}

	//main
	public void ContMain()
	{
		//ｽﾃｯﾌﾟ確認
		if (m_Step != m_StepReq)
		{
			// The requested step takes effect here with the counter restarting at -1, so it is 0
			// on the step's first run.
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
		// Guarded by Enable; StepInit builds all units synchronously on this call.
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
		// Touch stays off after building until TouchEnable is set to true.
		m_Screen.SetTouchCheck(false);

		//=====ベース=====
		ComCorpsEventRewardListBaseUnitLayout2	unitBase;
		// The base unit is only a local; its DrawLayer is the layer for every panel and bar below.
		unitBase = new ComCorpsEventRewardListBaseUnitLayout2(true, m_Screen);
		unitBase.CreateUnit(UNIT_BASE, -1, m_Layer, true, m_TouchMgr, this.CallbackMenuButton);


		//=====マスク=====
		m_UnitMask = new ComArenaRewardListMaskUnitLayout2(true, m_Screen);
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_Layer + 1, true, m_TouchMgr, this.CallbackMenuButton);
		if (m_UnitMask.Enable)
		{
			//背景のCLOSEボタンだけは、配置位置がMaskの下のLayer先になっている為、ここで個別に配置する
			ComCommBtnCloseUnitLayout2	unitBtnClose = new ComCommBtnCloseUnitLayout2(m_Screen);
			// Created only when the mask built; its layout object, not the unit itself, is handed
			// to the mask.
			unitBtnClose.CreateUnit(UNIT_CLOSE, -1, m_Layer + 1, true, m_TouchMgr, this.CallbackMenuButton);
			if (unitBtnClose.Enable)
			{
				m_UnitMask.AddCloseButtonUnit(unitBtnClose.UnitLayout.layout);
			}
		}

		//=====パーツ=====
		//●リストのパーツ一つ目
		m_UnitPanelList = new ComCorpsEventRewardListPanelUnitLayout2[PANEL_MAX];
		// These are added to scr_reward here, but SetRankingRewardList and SetTotalRewardList
		// clear the scroll and re-add only the units they use, in their own order.
		for (int i = 0; i < PANEL_MAX; i++)
		{
			string unit_id;
			unit_id = UNIT_PANEL + "," + i;

			m_UnitPanelList[i] = new ComCorpsEventRewardListPanelUnitLayout2(true, m_Screen);
			m_UnitPanelList[i].CreateUnit(unit_id, i, unitBase.DrawLayer, true, m_TouchMgr);
			if (m_UnitPanelList[i].Enable)
			{
				m_Screen.AddScrollUnit("scr_reward", unit_id, false);
			}
		}

		//●リストのパーツ二つ目
		m_UnitBarList = new ComCorpsEventRewardListBarUnitLayout2[PANEL_MAX];
		// Separator bars share PANEL_MAX; the list methods add at most one before each entry after
		// the first, so no more than 49 are used.
		for (int i = 0; i < PANEL_MAX; i++)
		{
			string unit_id = UNIT_BAR + "," + i;

			m_UnitBarList[i] = new ComCorpsEventRewardListBarUnitLayout2(true, m_Screen);
			m_UnitBarList[i].CreateUnit(unit_id, i, unitBase.DrawLayer, true, m_TouchMgr);

			if (m_UnitBarList[i].Enable)
			{
				m_Screen.AddScrollUnit("scr_reward", unit_id, false);
			}
		}

		// Exactly four rank bars, matched to categories 1 to 4 in SetRankingRewardList; bar i gets
		// base type BRONZE + i, so category 1 shows BRONZE, category 2 BRONZE + 1, and so on.
		m_UnitBarRankList = new ComArenaRewardListBarRankUnitLayout2[4];
		for (int i = 0; i < m_UnitBarRankList.Length; i++)
		{
			string unit_id = UNIT_BAR_RANK + "," + i;

			m_UnitBarRankList[i] = new ComArenaRewardListBarRankUnitLayout2(true, m_Screen);
			m_UnitBarRankList[i].CreateUnit(unit_id, i, unitBase.DrawLayer, true, m_TouchMgr);
			if (m_UnitBarRankList[i].Enable)
			{
				m_UnitBarRankList[i].SetBaseType(ComArenaRewardListBarRankUnitLayout2.eBaseType.BRONZE + i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_Screen.AddScrollUnit("scr_reward", unit_id, false);
			}
		}




		m_Screen.SortScrollUnit("scr_reward", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);

		//========================
		//UIを構築した後の処理
		//========================
		m_LayerMax = m_Layer + 1;
		// Enable becomes true only after every unit exists.
		m_Enable = true;

		m_StepReq = eSTEP.IDLE;
	}
	//終了
	private void StepExit()
	{
		// Unlike ContChangeScene, this releases the screen and clears every unit reference, then
		// returns to NONE so Enable is false and ContMain dispatches nothing.
		if (m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitMask = null;
		m_UnitBarList = null;
		m_UnitBarRankList = null;
		m_UnitPanelList = null;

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
			case eBUTTON.CLOSE:
				break;
		}
	}

	//Touch関数（同期なし）
	//メニューボタン
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Only comm_btn_close keeps touch off and records CLOSE; any other ID clears the selection
		// and turns touch back on.
		this.TouchEnable = false;

		switch (info.ID)
		{
			case "comm_btn_close":
				SetButtonInfo(eBUTTON.CLOSE);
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
	//ランキング報酬情報を渡す
	public void SetRankingRewardList(ArenaRewardData[] list, int listNum, int rank, int point)
	{
		// Rebuilds scr_reward: for each entry up to listNum it adds a separator bar once a panel
		// exists, a rank bar when the category changes, then one panel per pair of rewards. The
		// first panel of an entry carries the rank text and later ones are cleared; after 50
		// panels the remaining entries are dropped.
		string text = string.Empty;
		// Starts at -1 so the first entry with any other category adds its category bar.
		int pre_category = -1;
		// pre_index counts panels added so far and is also the index of the next panel to fill;
		// reward_idx counts separator bars used.
		int pre_index = 0;
		int reward_idx = 0;

		m_UnitMask.SetTitle(1);

		//報酬ボード設定
		text = ComMessage.GetText(ComMessage.eMesData.COMMON, 1495, point);	//?pt
		m_UnitMask.SetPointDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		// Clearing the scroll first lets the ranking and total lists reuse the same panels and
		// bars.
		m_Screen.RemoveScrollAllUnit("scr_reward", false);
		for (int i = 0; i < PANEL_MAX; i++)
		{
			//データがなければ終了
			if (listNum <= i)
			{
				// Stops at listNum, so with listNum 0 nothing is added and scr_reward stays empty.
				break;	//for
			}

			//仕分け
			//1
			if (pre_index != 0)		//初回作成の場合は、区切りを作らない
			{
				//区切りを設定
				m_Screen.AddScrollUnit("scr_reward", m_UnitBarList[reward_idx].UnitId, true);

				//カウントアップ
				reward_idx++;
			}
			//2
			if (pre_category != list[i].m_Category)
			{
				//記録更新
				pre_category	= list[i].m_Category;

				//区切りを設定
				if ((pre_category > 0) && (pre_category <= 4))
				{
					// Category 1 to 4 maps to rank bar index 0 to 3; a changed category outside
					// that range adds no bar but is still recorded for comparison with the next
					// entry.
					m_Screen.AddScrollUnit("scr_reward", m_UnitBarRankList[pre_category - 1].UnitId, true);
				}
			}

			//順位
			if ((listNum - 1) == i)
			{
				//以下
				text = "" + list[i].m_FromRank + "位\n以下";
				// The last entry is labelled as that rank and below, e.g. from-rank 11 gives 11位
				// and 以下 on two lines; it is still marked only when rank lies between its from and
				// to ranks.
				m_UnitPanelList[pre_index].SetRank(text, false);
			}
			else if (list[i].m_FromRank == list[i].m_ToRank)
			{
				//〇位
				text = "" + list[i].m_FromRank + "位";
				// A single-rank entry, e.g. 1 to 1, shows 1位 and is the only case passing true to
				// SetRank.
				m_UnitPanelList[pre_index].SetRank(text, true);
			}
			else
			{
				//〇位～〇位
				text = "" + list[i].m_FromRank + "位\n～\n" + list[i].m_ToRank + "位";
				// A range, e.g. 2 to 10, shows 2位, ～ and 10位 on three lines.
				m_UnitPanelList[pre_index].SetRank(text, false);
			}
			//順位入ってた？
			if ((rank >= list[i].m_FromRank) &&
				(rank <= list[i].m_ToRank))
			{
				// Marked when rank lies in from..to inclusive, e.g. rank 5 marks the 2 to 10
				// entry.
				m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}

			//報酬設定
			for (int j = 0; j < list[i].m_RewardKind.Length; j += 2)
			{
				//1つ目は確定
				text = string.Empty;
				// The loop walks m_RewardKind.Length two at a time, one panel per pair, while the
				// second slot is checked against m_RewardListNum; with 3 rewards and a length of
				// 4, j takes 0 and 2, giving two panels, the second with its right slot hidden.
				if (list[i].m_RewardCount[j] != -1)
				{
					text = "x" + list[i].m_RewardCount[j];
				}
				m_UnitPanelList[pre_index].SetItemData(
					0,
					list[i].m_RewardName[j],
					text,
					list[i].m_RewardImageNo[j],
					list[i].m_RewardRare[j],
					nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
				);

				//2つ目はないかも
				if (j + 1 < list[i].m_RewardListNum)
				{
					text = string.Empty;
					if (list[i].m_RewardCount[j + 1] != -1)
					{
						text = "x" + list[i].m_RewardCount[j + 1];
					}
					m_UnitPanelList[pre_index].SetItemData(
						1,
						list[i].m_RewardName[j+1],
						text,
						list[i].m_RewardImageNo[j+1],
						list[i].m_RewardRare[j + 1],
						nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
					);
				}
				else
				{
					// Hides the second slot when the pair has only one reward, clearing its text
					// and passing -1 as rarity.
					m_UnitPanelList[pre_index].SetItemData(1, string.Empty, string.Empty, 0, -1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}


				//ユニットを追加
				m_Screen.AddScrollUnit("scr_reward", m_UnitPanelList[pre_index].UnitId, true);

				//カウントアップ
				pre_index++;

				// After each panel the next one is reset to an empty rank and hidden mark, so
				// panels for the second and later pairs of an entry show no rank; reaching 50
				// panels ends the reward loop.
				if (PANEL_MAX > pre_index)
				{
					//データを再度初期化しておく
					m_UnitPanelList[pre_index].SetRank(string.Empty, true);
					m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				else
				{
					break;	//for
				}
			}

			//最後に通過したものが最後のデータなら終了
			if (pre_index >= PANEL_MAX)
			{
				// Reaching 50 panels also ends the entry loop, so remaining entries are dropped.
				break;
			}
		}

		//ソート
		m_Screen.SortScrollUnit("scr_reward", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
	}
	//トータル報酬情報を渡す
	public void SetTotalRewardList(ArenaRewardData[] list, int listNum, int point)
	{
		// Same panel and separator layout as SetRankingRewardList, but with no category bars, a
		// different title and point message, and labels in points; m_FromRank and m_ToRank are
		// shown as point values here and point is tested against them.
		string text = string.Empty;
		int pre_index = 0;
		int reward_idx = 0;

		m_UnitMask.SetTitle(2);

		//報酬ボード設定
		text = ComMessage.GetText(ComMessage.eMesData.COMMON, 1493, point);	//?pt
		m_UnitMask.SetPointDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		m_Screen.RemoveScrollAllUnit("scr_reward", false);
		for (int i = 0; i < PANEL_MAX; i++)
		{
			//データがなければ終了
			if (listNum <= i)
			{
				break;	//for
			}

			//仕分け
			if (pre_index != 0)		//初回作成の場合は、区切りを作らない
			{
				//区切りを設定
				m_Screen.AddScrollUnit("scr_reward", m_UnitBarList[reward_idx].UnitId, true);

				//カウントアップ
				reward_idx++;
			}
			// The first entry reads as from-points and above, e.g. 1000 gives 1000pt and 以上; later
			// single-value entries show just the value.
			if (i == 0)
			{
				//n位以上
				text = "" + list[i].m_FromRank + "pt\n以上";
				m_UnitPanelList[pre_index].SetRank(text, false);
			}
			else if (list[i].m_FromRank == list[i].m_ToRank)
			{
				//n位
				text = "" + list[i].m_FromRank + "pt";
				m_UnitPanelList[pre_index].SetRank(text, false);
			}
			else
			{
				//〇位～〇位
				text = "" + list[i].m_ToRank + "pt\n～\n" + list[i].m_FromRank + "pt";
				// A range puts m_ToRank first, e.g. from 500 to 999 shows 999pt, ～, 500pt.
				m_UnitPanelList[pre_index].SetRank(text, false);
			}

			//ポイント入ってた？
			if ((point >= list[i].m_FromRank) &&
				(point <= list[i].m_ToRank))
			{
				// Marked when point lies in from..to inclusive, e.g. 700 marks the 500 to 999
				// entry; the first entry is marked only inside its own range.
				m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}

			//報酬設定
			for (int j = 0; j < list[i].m_RewardKind.Length; j += 2)
			{
				//1つ目は確定
				text = string.Empty;
				// As in the ranking list, a count of -1 leaves the amount blank, otherwise e.g. 3
				// shows x3.
				if (list[i].m_RewardCount[j] != -1)
				{
					text = "x" + list[i].m_RewardCount[j];
				}
				m_UnitPanelList[pre_index].SetItemData(
					0,
					list[i].m_RewardName[j],
					text,
					list[i].m_RewardImageNo[j],
					list[i].m_RewardRare[j],
					nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
				);

				//2つ目はないかも
				if (j + 1 < list[i].m_RewardListNum)
				{
					text = string.Empty;
					if (list[i].m_RewardCount[j + 1] != -1)
					{
						text = "x" + list[i].m_RewardCount[j + 1];
					}
					m_UnitPanelList[pre_index].SetItemData(
						1,
						list[i].m_RewardName[j + 1],
						text,
						list[i].m_RewardImageNo[j+1],
						list[i].m_RewardRare[j + 1],
						nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
					);
				}
				else
				{
					m_UnitPanelList[pre_index].SetItemData(1, string.Empty, string.Empty, 0, -1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}

				//ユニットを追加
				m_Screen.AddScrollUnit("scr_reward", m_UnitPanelList[pre_index].UnitId, true);

				//カウントアップ
				pre_index++;

				if (PANEL_MAX > pre_index)
				{
					//データを再度初期化しておく
					m_UnitPanelList[pre_index].SetRank(string.Empty, true);
					m_UnitPanelList[pre_index].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				else
				{
					break;	//for
				}
			}

			//最後に通過したものが最後のデータなら終了
			if (pre_index >= PANEL_MAX)
			{
				break;
			}
		}

		//ソート
		m_Screen.SortScrollUnit("scr_reward", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
	}

	//============================================================
	//enum
	//============================================================
	public enum eBUTTON
	{
		NONE = 0,

		CLOSE,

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
	public const int PANEL_MAX = 50;

	/// <summary>
	/// Base unit IDs; panel, bar and rank-bar IDs get a comma and index appended in StepInit.
	/// </summary>
	public const string UNIT_BASE =			"unit_base";
	public const string UNIT_MASK =			"unit_mask";
	public const string UNIT_CLOSE =		"unit_close";
	public const string UNIT_PANEL =		"unit_panel";
	public const string UNIT_BAR =			"unit_bar";
	public const string UNIT_BAR_RANK =		"unit_bar_rank";
	public const string UNIT_ITEM =			"unit_item";

	//============================================================
	private Render2DManager.eLayer m_Layer;
	private Render2DManager.eLayer m_LayerMax;

	// 画面タッチ情報を取得するコンポーネント
	private Layout2TouchManager m_TouchMgr;

	// 描画制御クラス.全てのユニット管理
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	// 各ユニットクラス
	private ComArenaRewardListMaskUnitLayout2 m_UnitMask;
	private ComCorpsEventRewardListPanelUnitLayout2[] m_UnitPanelList;
	private ComCorpsEventRewardListBarUnitLayout2[] m_UnitBarList;
	private ComArenaRewardListBarRankUnitLayout2[] m_UnitBarRankList;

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
	eBUTTON m_SelectButtonId;
	/// <summary>
	/// Every path through CallbackMenuButton leaves this at -1.
	/// </summary>
	int m_SelectUnitNo = -1;
};
