/*
 * Drives the quest-detail popup: it builds its layout units on a 2D screen, fills them from a
 * VillageSoloQuestDetail and the current organization, and reports button presses through
 * SelectButtonId and SelectUnitNo. ContMain runs a small step machine each frame. InitStart builds
 * everything and moves to IDLE. WindowOpen and WindowClose play the open and close animations, and
 * IDLE hides the window only after both close animations finish. SetFinish releases the screen.
 * Touch callbacks turn touch off for recognized menu buttons, so the owner must turn it back on
 * after handling the selection.
 */
using System.Collections.Generic;

public class VillageSoloDispQuestDetail
{
	/// <summary>
	/// ContMain acts only on INIT, EXIT and IDLE. NONE is the starting value of m_Step, so nothing
	/// runs until InitStart is called.
	/// </summary>
	public enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDLE,
		NUM
	};

	public enum eBUTTON
	{
		NONE = 0,
		CLOSE,
		ANIMA,
		DECK,
		ORG_NEXT,
		ORG_PREV,
		BOMDORA,
		SORTIE,
		NUM
	};

	public const float ANIME_TIME = 0.05f;
	/// <summary>
	/// This is the fixed number of panels. Quest data with more Bomdora entries shows only the
	/// first ten.
	/// </summary>
	public const int UNIT_BOMDORA_MAX = 10;
	/// <summary>
	/// This matches the literal 4 in the SetOrgData loop.
	/// </summary>
	public const int UNIT_ORG_MAX = 4;

	public const string UNIT_BASE = "unit_base";
	public const string UNIT_MASK = "unit_mask";
	public const string UNIT_CLOSE = "unit_colse";
	public const string UNIT_PANEL = "unit_panel";
	public const string UNIT_ORG = "unit_org";
	public const string UNIT_BATTLE_POWER = "unit_battle_power";

	// 管理用
	private int m_StepCnt = -1;
	private Render2DManager.eLayer m_Layer;
	/// <summary>
	/// Set by StepInit to m_Layer + 1, which is the layer the mask unit is created on.
	/// </summary>
	private Render2DManager.eLayer m_LayerMax;

	// 2D描画
	private Layout2TouchManager					m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2		m_Screen;

	private ComQuestDtlBaseUnitLayout2			m_UnitBase;
	private ComQuestDtlMaskUnitLayout2			m_UnitMask;

	private ComQuestDtlPanelUnitLayout2[]		m_UnitPanelList;
	private ComSelListImageFacePanelUnitLayout2[]	m_FaceIcon;

	private ComBattlePowerMiddleUnitLayout2		m_UnitBattlePower;

	private bool m_Enable;

	// ステップ
	private eSTEP m_Step;
	private eSTEP m_StepReq;

	// 設定データ
	private eBUTTON m_SelectButtonId;
	/// <summary>
	/// -1 means no unit. For BOMDORA it holds the selected panel index.
	/// </summary>
	private int m_SelectUnitNo = -1;
	private int m_BomdoraNo = -1;

	// 挙動用
	private bool m_OpenWindowFg = false;
	/// <summary>
	/// WindowClose sets this flag, and StepIdle clears it once both close animations have ended.
	/// </summary>
	private bool m_ReqCloseWindowFg = false;

	// キーコード
	private static Dictionary<string, int> ks;
	
	// 初期化
	public VillageSoloDispQuestDetail(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchMgr);

		m_Layer = layer;
	}

	public bool Enable { get { return m_Enable; } }

	private bool IsFirstStep { get { return m_StepCnt == 0; } }

	// タッチ許可
	public bool TouchEnable
	{
		// After StepExit or ContChangeScene the screen is null, so the getter returns false and
		// the setter does nothing.
		get
		{
			if(m_Screen != null)
			{
				return m_Screen.TouchEnable;
			}

			return false;
		}
		set
		{
			if(m_Screen != null)
			{
				m_Screen.SetTouchCheck(value);
			}
		}
	}

	public bool DispEnable
	{
		set
		{
			if(m_Screen != null)
			{
				m_Screen.SetDisp(value);
			}
		}
		get
		{
			if(m_Screen != null)
			{
				return m_Screen.IsDisp();
			}

			return false;
		}
	}

	public eBUTTON SelectButtonId { set { m_SelectButtonId = value; } get { return m_SelectButtonId; } }
	public int SelectUnitNo { set { m_SelectUnitNo = value; } get { return m_SelectUnitNo; } }

	public Render2DManager.eLayer Layer { get { return m_Layer; } }
	public Render2DManager.eLayer LayerMax { get { return m_LayerMax; } }

	public bool OpenWindowFg { get { return m_OpenWindowFg; } }

	/// <summary>
	/// Passes the same reference item to all four layout classes this popup uses.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComQuestDtlBaseUnitLayout2.SetDataReferenceItem(data);
		ComQuestDtlMaskUnitLayout2.SetDataReferenceItem(data);
		ComQuestDtlPanelUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
	}

	/// <summary>
	/// Only drops the references; unlike StepExit, it does not call m_Screen.Release. Most methods
	/// dereference these fields, so the object cannot be used after this.
	/// </summary>
	public void ContChangeScene()
	{
		m_UnitBattlePower = null;
		m_FaceIcon = null;
		m_UnitPanelList = null;

		m_UnitMask = null;
		m_UnitBase = null;

		m_TouchMgr = null;
		m_Screen = null;
	}

	// 毎フレームの処理
	public void ContMain()
	{
		// ステップ切り替えがあった場合
		if(m_Step != m_StepReq)
		{
			// Switching steps resets the counter, so the new step starts its count again.
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}

		// ステップの加算
		Utility.AddCount(ref m_StepCnt, 1);

		// ステップに合わせて処理
		switch(m_Step)
		{
		case eSTEP.INIT: StepInit(); break;
		case eSTEP.EXIT: StepExit(); break;
		case eSTEP.IDLE: StepIdle(); break;
		}

		if(m_Screen != null)
		{
			m_Screen.Update(AppEnv.GetFrameSec(), !DispEnable, false);
		}
	}

	// 毎フレームの描画
	public void ContDraw()
	{
		if(m_Screen != null)
		{
			m_Screen.Draw(!DispEnable);
		}
	}

	public void ContOnGUI()
	{
		if(m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}

	// 外部呼び出し(初期化)
	public void InitStart()
	{
		// Repeated calls while the popup is enabled do nothing. StepInit runs within this call,
		// and its request for IDLE takes effect on the next ContMain.
		if(!Enable)
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;

			StepInit();
		}
	}

	// 外部呼び出し(終了)
	public void SetFinish()
	{
		// Does nothing unless the popup is enabled. StepExit runs at once rather than on the next
		// frame.
		if(Enable)
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;

			StepExit();
		}
	}

	// 内部処理(初期化)
	private void StepInit()
	{
		// 2Dオブジェクト
		m_UnitBase = new ComQuestDtlBaseUnitLayout2(true, m_Screen);
		// The base is created on m_Layer and the mask one layer above it, so the mask draws over
		// the base.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton);

		m_UnitMask = new ComQuestDtlMaskUnitLayout2(true, m_Screen);
		m_UnitMask.CreateUnit(UNIT_MASK, -1, (Render2DManager.eLayer)(m_Layer + 1), true, m_TouchMgr, CallbackMenuButton);

		// 閉じるボタン
		if(m_UnitMask.Enable)
		{
			ComCommBtnCloseUnitLayout2 btn_close = new ComCommBtnCloseUnitLayout2(m_Screen);
			btn_close.CreateUnit(UNIT_CLOSE, 1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if(btn_close.Enable)
			{
				btn_close.AddToUnit(m_UnitMask, "atp_close");
			}

			m_UnitBattlePower = new ComBattlePowerMiddleUnitLayout2(m_Screen);
			m_UnitBattlePower.CreateUnit(UNIT_BATTLE_POWER, -1, m_UnitMask.DrawLayer, true);
			if(m_UnitBattlePower.Enable)
			{
				m_UnitMask.AddBattlePowerUnit(m_UnitBattlePower);
			}
		}

		// ボムドラパネル
		m_UnitPanelList = new ComQuestDtlPanelUnitLayout2[UNIT_BOMDORA_MAX];
		for(int i=0; i<UNIT_BOMDORA_MAX; i++)
		{
			// The ids run from "unit_panel,0" to "unit_panel,9". Index i is also passed as the
			// unit number, which CallbackBomdoraButton reads back as info.No to index
			// m_UnitPanelList.
			string unitid = UNIT_PANEL + "," + i;
			m_UnitPanelList[i] = new ComQuestDtlPanelUnitLayout2(true, m_Screen);
			m_UnitPanelList[i].CreateUnit(unitid, i, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackBomdoraButton);
			if(m_UnitPanelList[i].Enable)
			{
				Layout2TouchInfo btn_body = m_UnitPanelList[i].UnitLayout.GetButtonEvent("btn_body");
				if(btn_body != null)
				{
					// The same select voice plays on release, on long press and on long-press
					// release.
					btn_body.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, Network.APP_VOICE_TYPE.IN_QUEST_BOMDORA_SELECT);
					btn_body.SetEventSe(ViewBase2.eTouchState.LONG_TOUCH, Network.APP_VOICE_TYPE.IN_QUEST_BOMDORA_SELECT);
					btn_body.SetEventSe(ViewBase2.eTouchState.LONG_TOUCH_UP, Network.APP_VOICE_TYPE.IN_QUEST_BOMDORA_SELECT);
				}

				// Only enabled panels join the scr_bomdora scroll list.
				m_Screen.AddScrollUnit("scr_bomdora", unitid, true);
			}

			m_Screen.SetScrollMargin("scr_bomdora", new UnityEngine.RectOffset(0, 0, 0, 24), new UnityEngine.RectOffset(0, 0, 0, 0));
			m_Screen.SortScrollUnit("scr_bomdora", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		}

		// 編成表示
		m_FaceIcon = new ComSelListImageFacePanelUnitLayout2[UNIT_ORG_MAX];
		for(int i=0; i<UNIT_ORG_MAX; i++)
		{
			string unitid = UNIT_ORG + "," + i;
			m_FaceIcon[i] = new ComSelListImageFacePanelUnitLayout2(true, m_Screen);
			m_FaceIcon[i].CreateUnit(unitid, -1, m_UnitMask.DrawLayer, true);
			if(m_FaceIcon[i].Enable)
			{
				// Face icon i is attached to the mask at anchor atp_icon0 to atp_icon3, in slot
				// order.
				m_FaceIcon[i].AddToUnit(UNIT_MASK, "atp_icon" + i);
			}
		}

		m_BomdoraNo = -1;

		m_LayerMax = m_Layer + 1;

		// 有効化
		m_Enable = true;

		// 次のステップへ
		m_StepReq = eSTEP.IDLE;
	}

	// 内部処理(終了)
	private void StepExit()
	{
		// 以下 GUI表示物の削除
		if(m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitPanelList = null;
		m_FaceIcon = null;

		m_UnitMask = null;
		m_UnitBase = null;

		// 無効化
		m_Enable = false;
	}

	// 内部処理(実行中)
	private void StepIdle()
	{
		// A close request waits here until both the base and mask animations stop, and only then
		// hides the window and clears both flags.
		if(m_ReqCloseWindowFg)
		{
			if(m_UnitBase.IsPlayAnime)
			{
				return ;
			}

			if(m_UnitMask.IsPlayAnime)
			{
				return ;
			}

			DispEnable = false;
			m_ReqCloseWindowFg = false;
			m_OpenWindowFg = false;
		}
	}

	// ボタン情報の設定
	private void SetButtonInfo(eBUTTON id=eBUTTON.NONE, int unitNo=-1)
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	public void ResetButtonInfo()
	{
		SetButtonInfo(eBUTTON.NONE, -1);
	}

	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// ANIMA and NONE have no effect. BOMDORA changes the scroll view inside the base unit
		// rather than a single button.
		switch(id)
		{
		case eBUTTON.CLOSE:
			m_Screen.GetUnit(UNIT_CLOSE, true).SetButtonEventDisp("comm_btn_close", disp);
			break;
		case eBUTTON.DECK:
			m_UnitMask.SetButtonDisp("btn_deck", disp);
			break;
		case eBUTTON.ORG_NEXT:
			m_UnitMask.SetButtonDisp("btn_org_next", disp);
			break;
		case eBUTTON.ORG_PREV:
			m_UnitMask.SetButtonDisp("btn_org_prev", disp);
			break;
		case eBUTTON.SORTIE:
			m_UnitMask.SetButtonDisp("btn_sortie", disp);
			break;
		case eBUTTON.BOMDORA:
			m_UnitBase.SetRefViewDisp("scr_bomdora", disp);
			break;
		}
	}
	
	// 外部呼び出し(メニューボタンのコールバック)
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// ボタン操作不許可に設定
		TouchEnable = false;

		// Recognized buttons record the selection and leave touch off until the owner re-enables
		// it. Any other id clears the selection and turns touch back on.
		switch(info.ID)
		{
		case "comm_btn_close":
			SetButtonInfo(eBUTTON.CLOSE);
			break;
		case "btn_deck":
			SetButtonInfo(eBUTTON.DECK);
			break;
		case "btn_org_next":
			SetButtonInfo(eBUTTON.ORG_NEXT);
			break;
		case "btn_org_prev":
			SetButtonInfo(eBUTTON.ORG_PREV);
			break;
		case "btn_sortie":
			SetButtonInfo(eBUTTON.SORTIE);
			break;
		default:
			ResetButtonInfo();
			// ボタン操作を許可に戻す
			TouchEnable = true;
			break;
		}
	}

	// 外部呼び出し(ボムドラボタンのコールバック)
	private void CallbackBomdoraButton(Layout2TouchInfo info)
	{
		// 全てのボタンの選択表示を無にする
		for(int i=0; i<UNIT_BOMDORA_MAX; i++)
		{
			// Every panel is reset to VISIBLE first, so at most one panel is highlighted
			// afterwards.
			m_UnitPanelList[i].SetRefViewDisp("btn_body", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}

		// ボップアップしたときの判定外タッチ
		if(info.No == -1)
		{
			// An id of -1 only clears the highlights; the previous selection and m_BomdoraNo stay
			// unchanged.
			return;
		}
		else
		{
			// info.No must be 0 to 9, or the array index throws.
			m_UnitPanelList[info.No].SetRefViewDisp("btn_body", nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}

		// Unlike the menu callback, touch stays enabled after a panel is chosen.
		SetButtonInfo(eBUTTON.BOMDORA, info.No);
		m_BomdoraNo = info.No;
	}

	public void WindowOpen()
	{
		DispEnable = true;
		TouchEnable = true;

		// Both units animate together, and StepIdle later waits on both when closing.
		m_UnitBase.SetAnime("anm_base_open", ANIME_TIME);
		m_UnitMask.SetAnime("anm_mask_open", ANIME_TIME);

		m_OpenWindowFg = true;
	}

	public void WindowClose()
	{
		// Touch stops at once, but hiding waits for StepIdle once the close animations end.
		TouchEnable = false;

		m_UnitBase.SetAnime("anm_base_close", ANIME_TIME);
		m_UnitMask.SetAnime("anm_mask_close", ANIME_TIME);

		m_ReqCloseWindowFg = true;
	}

	public void SetQuestData(VillageSoloQuestDetail data)
	{
		// タイトルと説明
		m_UnitMask.SetTitle(data.m_QuestName, data.m_QuestDesc);

		m_UnitMask.SetRecommedLevel(data.m_RecommendLevel);

		if(data.m_BossFg)
		{
			// The boss id stays -1 when no character parameter is found for m_BossImageId.
			int bossId = -1;
			ParamChara pCharaP = ParamCommon.GetCharaFromCharaId(data.m_BossImageId);
			if (pCharaP != null) bossId = pCharaP.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);

			int imgNo = ImageIdPurser.Instance.GetBossIDtoImgNo(bossId);
			// A NEW quest shows the boss only as a silhouette.
			if(data.m_QuestStatus == VillageSoloMain.eQuestStat.NEW)
			{
				m_UnitMask.SetBossImageNo(imgNo, nsComDisp2DScreen.UnitLayout2.eDISP.SILHOUETTE);
			}
			else
			{
				m_UnitMask.SetBossImageNo(imgNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}

			// HPのゲージ
			if(data.m_BossHp != 0)
			{
				// For example, 990 damage against 1000 HP gives 0.01, which is raised to 0.02 so a
				// sliver stays visible. Exactly 0 stays 0, and any other value below 0.02,
				// including a negative result, becomes 0.02.
				float hp = 1.0f - (float)data.m_BossDamage / (float)data.m_BossHp;
				if(hp < 0.02f)
				{
					if(hp != 0)
					{
						hp = 0.02f;
					}
				}

				m_UnitMask.SetBossHpBar(hp, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			else
			{
				// When HP is zero the bar is hidden, and no division takes place.
				m_UnitMask.SetBossHpBar(0.0f, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}

			m_UnitMask.SetBossDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			m_UnitMask.SetBossDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}

		// ボムドラパネル
		for(int i=0; i<UNIT_BOMDORA_MAX; i++)
		{
			// Panels up to the entry count are filled, and the rest are hidden.
			if(data.m_BomdoraSkillId.Length > i)
			{
				string name = ParamCommon.GetSkill(data.m_BomdoraSkillId[i]).GetName();
				int count = data.m_BomdoraCount[i];
				int icon_no = data.m_BomdoraIconId[i];
				int level = VillageDefine.GetBombLevel(data.m_BomdoraItemId[i]);

				m_UnitPanelList[i].SetData(name, count);
				m_UnitPanelList[i].SetIconNo(icon_no);
				m_UnitPanelList[i].SetLevel(level);

				if(data.m_BomdoraEnable)
				{
					m_UnitPanelList[i].SetViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				}
				else
				{
					// When Bomdora is disabled the panels still show their data, but greyed out.
					m_UnitPanelList[i].SetViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				}
			}
			else
			{
				m_UnitPanelList[i].SetViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		// The list is sorted again because panel visibility has just changed.
		m_Screen.SortScrollUnit("scr_bomdora", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);

		// ボムドラの有効度
		if(!data.m_BomdoraEnable)
		{
			// Disabled Bomdora takes priority over the empty-list message and also locks
			// scrolling.
			string text = ComMessage.GetText(ComMessage.eMesData.COMMON, 747);
			m_UnitMask.SetBomDoraGuideDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			// ボムドラをスクロールするのを不許可に
			m_Screen.SetScrollEnable("scr_bomdora", false);
		}
		else if(data.m_BomdoraSkillId.Length <= 0)
		{
			// Bomdora is enabled but the quest has no entries.
			string text = ComMessage.GetText(ComMessage.eMesData.COMMON, 730);
			m_UnitMask.SetBomDoraGuideDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			// ボムドラをスクロールを許可に
			m_Screen.SetScrollEnable("scr_bomdora", true);
		}
		else
		{
			m_UnitMask.SetBomDoraGuideDisp(string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	public void SetOrgData(VillageSoloQuestDetail dtlData, ParamOrganize orgData, int no, int max)
	{
		string text;

		int owner_num = 0;

		// Each call starts with the sortie button enabled and its text empty; the checks below may
		// then grey it out.
		m_UnitMask.SetSortieButtonDisp(string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		// 編成アイコン
		m_UnitMask.SetOrgNum(no+1, max);
		for(int i=0; i<4; i++)
		{
			long weaponId = orgData.GetWeaponId(i);

			// A weapon id of -1 marks an empty slot, which shows rarity 0 and a hidden icon.
			if (weaponId != -1)
			{
				OwnerWeapon weapon = null;
				ParamWeapon paramW = null;

				// オーナー武器情報を所持していれば情報を取得
				if (weaponId >= 0) weapon = ComUser.GetWeaponIdToOwnerWeapon(weaponId);
				if (weapon != null) paramW = weapon.GetParamWeapon();

				int rarity = paramW.GetParam(ParamWeapon.RARITY);
				int kind = paramW.GetParam(ParamWeapon.KIND);

				float[] exp = new float[2];
				weapon.AddExp(0, exp);
				exp[0] -= weapon.Level;
				if(weapon.Level >= weapon.LevelLimit)
				{
					exp[0] = 1.0f;
				}

				m_UnitMask.SetRarity(i, rarity);

				m_FaceIcon[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetRality(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetLevel((int)weapon.Level, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetRank((int)weapon.RankPoint, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetWeaponKindIcon(kind, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetAegisNo(ImageIdPurser.Instance.GetSprImg2ListNo(weaponId), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				m_FaceIcon[i].SetSoldierNo(ImageIdPurser.Instance.GetCharaUIDtoSoldierImgNo(weapon.EquipCharaId), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

				owner_num ++;
			}
			else
			{
				m_UnitMask.SetRarity(i, 0);
				m_FaceIcon[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		// With no weapon in any slot, sortie is greyed out whatever the level rules say.
		if(owner_num == 0)
		{
			text = ComMessage.GetText(ComMessage.eMesData.COMMON, 742);
			m_UnitMask.SetSortieButtonDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
		}
		else if((dtlData != null) && (dtlData.m_LimitWepLvType != VillageSoloMain.eLimitWepLvType.NONE))
		{
			// These level checks read the user's current organization through ComUser, not the
			// orgData argument. A null dtlData skips them.
			if(dtlData.m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ONE)
			{
				// This rule needs the highest weapon level to reach the limit. For example, a
				// limit of 30 with a top level of 28 greys the button out.
				if(dtlData.m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponTopLevel())
				{
					text = ComMessage.GetText(ComMessage.eMesData.COMMON, 743, dtlData.m_LimitWepLv);
					m_UnitMask.SetSortieButtonDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				}
			}
			else if(dtlData.m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ALL)
			{
				// This rule needs the lowest weapon level to reach the limit, so every weapon must
				// be at or above it.
				if(dtlData.m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponLowLevel())
				{
					text = ComMessage.GetText(ComMessage.eMesData.COMMON, 744, dtlData.m_LimitWepLv);
					m_UnitMask.SetSortieButtonDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				}
			}
			else if(dtlData.m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ONE)
			{
				// The button is greyed out when the lowest weapon level is above the limit.
				if(dtlData.m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponLowLevel())
				{
					text = ComMessage.GetText(ComMessage.eMesData.COMMON, 745, dtlData.m_LimitWepLv);
					m_UnitMask.SetSortieButtonDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				}
			}
			else if(dtlData.m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ALL)
			{
				// The button is greyed out when the highest weapon level is above the limit, so
				// every weapon must be at or below it.
				if(dtlData.m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponTopLevel())
				{
					text = ComMessage.GetText(ComMessage.eMesData.COMMON, 746, dtlData.m_LimitWepLv);
					m_UnitMask.SetSortieButtonDisp(text, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				}
			}
		}
	}

	public void SetBomdoraNo(int no)
	{
		// Selects a panel from code through the same path as a touch. Passing -1 only clears the
		// highlights.
		Layout2TouchInfo info = new Layout2TouchInfo(string.Empty, no);

		CallbackBomdoraButton(info);
	}
	
	public void SetBattlePoint(long point)
	{
		// The point is formatted through the common power-value text format before it is shown.
		string text = LayoutDataTool.TextFormatConvert("TextFormat_Common_Simple_PowerValue", point);
		m_UnitBattlePower.SetBattlePoint(text);
	}
}
