/*
 * Plays the login-bonus presentation in a village scene. VillageLoginBonusMain is ticked every
 * frame and runs the flow: it requests the cumulative bonus over the network, and if one exists it
 * hides the map and has VillageLoginBonusDisp2DMain load its layout and flash textures. It then
 * waits for tips to clear, hands the bonus over for display, waits for the OK button and fades out
 * before finishing. VillageLoginBonusDisp2DMain is its own per-frame step machine: it lays out
 * seven reward slots, plays a day animation and then a get animation, and opens a reward popup.
 * MagicStoneDispView is a separate step machine that fetches magic-stone detail through its
 * callback object and shows it in a dialog before exiting.
 */
using System;

using UnityEngine;


/// <summary>
/// Step machine driven by ContMain once per frame. InitStart has to run before loading begins, and
/// SetBonusData only after IsPrepare turns true, because it looks up the base unit that
/// InitFlashData creates.
/// </summary>
public class VillageLoginBonusDisp2DMain
{
	/// <summary>
	/// Index into both m_SpriteAnime and m_SwfView; NUM sets the size of both arrays and the bound
	/// of the constructor's allocation loop.
	/// </summary>
	public enum eAnime : int
	{
		GET = 0,
		DAY,
		NUM
	}

	public enum eBonusType : int
	{
		TOTAL = 0,
		NUM
	}

	/// <summary>
	/// Steps follow declaration order. IsPrepare compares numerically against WAIT_INIT, and
	/// ContMain draws only from DAY onward, so reordering members changes both checks.
	/// </summary>
	public enum eStep : int
	{
		NONE = 0,
		WAIT_LOAD,		//ロード開始待ち
		WAIT_INIT,		//消し待ち(再開初期化)
		DAY,			//日付表示
		WAIT_DAY,		//日付表示待ち
		GET,			//ボーナス表示
		WAIT_GET,		//ボーナス表示待ち
		WAIT_WND,		//詳細表示待ち
		END,			//終了

		NUM
	};

	//レイヤー
	const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.BOTTOM;

	//最大取得数
	const int GET_DATA_LIST_MAX = 7;

	/// <summary>
	/// Unit names used as keys into m_InfoView. The base unit holds the seven slots, the OK button
	/// and the guide text; the days unit holds the day animation. SUB_NAME1 prefixes each slot's
	/// control keys, giving sub1_0 to sub1_6.
	/// </summary>
	private const string BASE_NAME = "-1";
	private const string SUB_NAME1 = "sub1";
	private const string DAYS_NAME = "unit_days";

	//ファイル
	VillageTextureAssetLoader m_TALoader;

	//表示クラス
	nsComDisp2DScreen.Disp2DScreen2 m_InfoView;
	/// <summary>
	/// The base unit is created on this layer and the days unit one layer above it, so the day
	/// animation draws over the slots.
	/// </summary>
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOTTOM;

	//表示まわり
	SpriteAnime[] m_SpriteAnime;
	SwfView2[] m_SwfView;

	//ヌルキー
	Layout2TouchManager m_TouchManager;

	//ステップ
	eStep m_Step;
	/// <summary>
	/// Requested step. ContMain copies it into m_Step at the start of its next call, so a change
	/// made during a frame, or in OnButtonOk, only takes effect on the following call.
	/// </summary>
	eStep m_StepReq;

	//表示情報
	LoginBonusBase m_Bonus;
	eBonusType m_BonusType;
	/// <summary>
	/// -1 marks no data. InitStart resets these fields, and SetTotalBonusData sets the m_Item
	/// fields only for the slot at today's position.
	/// </summary>
	int m_Days = -1;
	int m_ItemKind = -1;
	int m_ItemNo = -1;
	int m_ItemId = -1;
	int m_ItemCount = -1;

	/** コンストラクタ */
	public VillageLoginBonusDisp2DMain()
	{
		//リソースマネージャの作成
		m_TALoader = new VillageTextureAssetLoader(ToString());
		m_TouchManager = new Layout2TouchManager();
		m_InfoView = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);

		// Sprite animations are created right away, but the swf view slots stay null until
		// InitFlashData and SetTotalBonusData attach views to them. The texture packs above are
		// only registered here; loading happens in ContMain's WAIT_LOAD step.
		m_SpriteAnime = new SpriteAnime[(int)eAnime.NUM];
		m_SwfView = new SwfView2[(int)eAnime.NUM];

		//レイアウトデータの登録
		m_TALoader.AddLoadLayoutTexture("bonus_pack");

		//フラッシュの登録
		m_TALoader.AddLoadFlashTexture("bonus_swf_pack");

		//アニメ登録
		for(int i=0;i<(int)eAnime.NUM;i++)
		{
			m_SpriteAnime[i] = new SpriteAnime();
		}
		m_TouchManager.Enable = true;
	}

	//アニメ終了判定
	public bool IsFinish 
	{
		get{ return m_Step == eStep.END; }
	}
	public bool IsPrepare 
	{
		// True from WAIT_INIT on, which is reached only after the textures have loaded and
		// InitFlashData has built the layout.
		get{ return (int)m_Step >= (int)eStep.WAIT_INIT; }
	}

	//デストラクタ
	~VillageLoginBonusDisp2DMain()
	{
		// Finalizer that deletes any sprite animations still referenced and then drops its
		// references.
		if (m_SpriteAnime != null)
		{
			for (int i = 0; i < (int)eAnime.NUM; i++)
			{
				if (m_SpriteAnime[i] != null)
				{
					m_SpriteAnime[i].Delete();
				}
			}
		}
		m_SpriteAnime = null;
		m_SwfView = null;
		m_InfoView = null;
		m_TouchManager = null;
		m_Bonus = null;
	}

	/** シーン切り替え中処理 */
	public void ContChangeScene()
	{
		if (m_SpriteAnime != null)
		{
			for (int i = 0; i < (int)eAnime.NUM; i++)
			{
				if (m_SpriteAnime[i] != null)
				{
					m_SpriteAnime[i].Delete();
				}
			}
		}
		m_SpriteAnime	= null;
		m_SwfView		= null;
		m_InfoView		= null;
		m_TouchManager	= null;
		m_Bonus			= null;

		// The loader is dropped here as well, so this is the final teardown for the instance,
		// unlike SetFinish, which keeps the loader object.
		m_TALoader.EndReference();
		m_TALoader.Unload();
		m_TALoader = null;

		UnityTool.GC_Collect(this.GetType().FullName);
	}

	/** 初期化開始 */
	public void InitStart()
	{
		m_Days = -1;
		m_ItemKind = -1;
		m_ItemNo = -1;
		m_ItemId = -1;
		m_ItemCount = -1;
		// Both step fields are set so the next ContMain starts polling the loader. The item fields
		// go back to -1 so a previous run's reward does not carry into the popup.
		m_Step = eStep.WAIT_LOAD;
		m_StepReq = eStep.WAIT_LOAD;
	}

	/** 終了指示 */
	public void SetFinish()
	{
		if (m_SpriteAnime != null)
		{
			for (int i = 0; i < (int)eAnime.NUM; i++)
			{
				if (m_SpriteAnime[i] != null)
				{
					m_SpriteAnime[i].Delete();
				}
			}
		}
		// Clears the layout units, unloads the textures and asks the resource manager to unload
		// unused assets, but keeps m_TALoader itself.
		m_InfoView.Clear();
		m_Bonus = null;

		m_TALoader.EndReference();
		m_TALoader.Unload();
		
		ResourceManager.Instance.UnloadUnusedAssets();
		UnityTool.GC_Collect(this.GetType().FullName);
	}

	/** フラッシュ用データセット */
	private void InitFlashData()
	{
		// One frame image name per slot. AddImageCtrl below selects entry ii, so the array needs
		// at least GET_DATA_LIST_MAX entries.
		string[] frame_anm_name = new string[]{
			"parts_bonus_fr_1",
			"parts_bonus_fr_2",
			"parts_bonus_fr_3",
			"parts_bonus_fr_4",
			"parts_bonus_fr_5",
			"parts_bonus_fr_6",
			"parts_bonus_fr_7",
		};

		//	layoutpath
		const string LAYOUT_BONUS 		= "Layout/layout/bonus/bonus_layout";
		const string LAYOUT_BONUS_SCR 	= "Layout/layout/bonus/bonus_scr_layout";

		nsComDisp2DScreen.UnitLayoutPath unit_layoutpath1 = new nsComDisp2DScreen.UnitLayoutPath(LAYOUT_BONUS,new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("bonus_pack","Layout/tex/bonus_pack_uvlist")});
		nsComDisp2DScreen.UnitLayoutPath unit_layoutpath2 = new nsComDisp2DScreen.UnitLayoutPath(LAYOUT_BONUS_SCR,new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("bonus_pack","Layout/tex/bonus_pack_uvlist")});

		nsComDisp2DScreen.UnitLayout2 unit_layout;

		//	初期表示
		 UInt32 request_reserve_count = (uint)5;
		m_InfoView.SetDisp(true);
		m_InfoView.SetTouchCheck(true);

		// Every later lookup of the slots, button and guide text goes through the BASE_NAME unit
		// created here.
		unit_layout = m_InfoView.CreateUnit(BASE_NAME,new nsComDisp2DScreen.UnitLayoutResource(unit_layoutpath1),request_reserve_count,m_Layer);
		unit_layout.SetRootDisp(true);
		unit_layout.SetTouchCheck(true);

		//報酬の用意
		for( int ii = 0; ii < GET_DATA_LIST_MAX; ++ii )
		{
			// Layout parts are numbered from 1 (bonus_sub_1), while control keys are numbered from
			// 0 (sub1_0). SetTotalBonusData rebuilds both names with the same offsets, so the two
			// have to stay in step.
			string subname = "bonus_sub_" + (ii+1).ToString(); 
			string layoutnamekey = SUB_NAME1 + "_" + (ii).ToString(); 
		
			unit_layout.AddRefView(layoutnamekey,new string[]{subname},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			unit_layout.AddTextCtrl(layoutnamekey + "_item_name",new string[]{subname,"tx_item_name"},null);
			unit_layout.AddTextCtrl(layoutnamekey + "_item_num", new string[]{subname,"tx_item_count"},null);
			// The small collected icon starts hidden; SetTotalBonusData shows it on the slots
			// before today's.
			unit_layout.AddRefView(layoutnamekey + "_icon_s",new string[]{subname,"icon_get_s"},nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit_layout.AddImageCtrl(layoutnamekey + "_frame", new string[]{subname,"parts_bonus_fr"},frame_anm_name,(int)ii);
			
			// The large icon view starts with no sprite and hidden. SetTotalBonusData attaches the
			// get animation only to today's slot.
			var swfview = unit_layout.GetViewBase(new string[]{subname,"icon_get_l"}, true) as  SwfView2;
			if(null != swfview)
			{
				swfview.Sprite = null;
				swfview.DrawGroup = Render2D.SpriteGroupType.Top;
				swfview.SetDisp(false);
			}
		}
		//第アニメの設定
		m_SwfView[(int)eAnime.GET] = null; 	
		// The OK button's callback ends the sequence. ContMain's WAIT_WND step makes the button
		// visible once the reward popup has closed.
		unit_layout.AddButtonEvent("btn_ok",0,new string[]{"btn_bonus_ok","btn"},ViewBase2.eTouchState.TOUCH_UP,OnButtonOk ,nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,false,true);
		unit_layout.AddTextCtrl("txt_guide",new string[]{"tx_bonus_guide"},ComMessage.GetText(ComMessage.eMesData.COMMON,1223));
		// Both animations share the same animation list and image pack and differ only in the
		// anime index passed as the first argument.
		m_SpriteAnime[(int)eAnime.GET].SetAnime((int)eAnime.GET, nsBONUS.bonus_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BONUS_SWF_PACK);
		m_SpriteAnime[(int)eAnime.GET].UseAnimeMatrix = true;

		// The days unit is created one layer above the base unit.
		unit_layout = m_InfoView.CreateUnit(DAYS_NAME,new nsComDisp2DScreen.UnitLayoutResource(unit_layoutpath2),0,m_Layer+1);
		unit_layout.SetRootDisp(true);
		m_SpriteAnime[(int)eAnime.DAY].SetAnime((int)eAnime.DAY, nsBONUS.bonus_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BONUS_SWF_PACK);
		m_SpriteAnime[(int)eAnime.DAY].UseAnimeMatrix = true;
		var swf = unit_layout.GetViewBase(new string[]{"bonus_get_scr"}, true) as  SwfView2;
		if(null != swf)
		{
			// The day animation is bound here once, while the get animation is bound anew for each
			// showing in SetTotalBonusData.
			swf.Sprite = m_SpriteAnime[(int)eAnime.DAY];
			swf.DrawGroup = Render2D.SpriteGroupType.Top;
			swf.SetDisp(false);
		}
		m_SwfView[(int)eAnime.DAY] = swf; 	
	}


	/** 累計ボーナス用データセット */
	public void SetBonusData(LoginBonusBase bonus, eBonusType bonus_type)
	{
		// Stores the bonus and its day count, then fills the slots at once; the caller has to wait
		// for IsPrepare first.
		m_Bonus = bonus;
		m_Days = bonus.Days;
		m_BonusType = bonus_type;
		SetTotalBonusData();
	}

	/// <summary>
	/// Fills every slot from m_Bonus, marks which day is today, records today's reward for the
	/// popup, and finally requests the DAY step that starts the animation.
	/// </summary>
	private void SetTotalBonusData()
	{
		nsComDisp2DScreen.UnitLayout2 unit_layout = m_InfoView.GetUnit(BASE_NAME, true);

		int days;
		if (m_Bonus.Count > 0)
		{
			// Today's one-based position in the seven-day cycle. For example, 10 days gives 10 % 7
			// = 3, and 14 days gives 0, which the check below turns into 7. When the bonus has no
			// entries, the position falls back to 1.
			days = (int)m_Days % GET_DATA_LIST_MAX;
		}
		else
		{
			days = 1;
		}
		if (days == 0)
		{
			days = GET_DATA_LIST_MAX;
		}

		for (int i = 0; i < GET_DATA_LIST_MAX; i++)
		{
			var name = SUB_NAME1 + "_" + i.ToString();

			//ボーナス情報がない場合はINVISIBLEで終了
			if (i >= m_Bonus.Count || m_Bonus.BonusData[i].rewardKind == (int)eItemKind.NONE)
			{
				// Slots beyond the entry count, or with kind NONE, are hidden and skip all icon
				// and today handling.
				unit_layout.SetRefViewDisp(name, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				continue;
			}
			else
			{
				unit_layout.SetRefViewDisp(name, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				unit_layout.SetTextCtrlTextData(name + "_item_name", ParamCommon.GetItemKindName(m_Bonus.BonusData[i].rewardKind, m_Bonus.BonusData[i].itemId));
				unit_layout.SetTextCtrlTextData(name + "_item_num","×" + m_Bonus.BonusData[i].itemCount.ToString());

				//アイコンアニメ用
				string subname = "bonus_sub_" + (i+1).ToString(); 

				//アイテムフレーム設定
				int itemno = 0;
				int iconid = 0;
				switch ((eItemKind)m_Bonus.BonusData[i].rewardKind)
				{
				case eItemKind.ITEM:	//KIND1	アイテム
					itemno = m_Bonus.BonusData[i].itemId;
					{
						ParamItem work = ParamCommon.GetItemFromItemId(m_Bonus.BonusData[i].itemId);
						iconid = work.GetParam(ParamItem.ICON_NO) - 1;
					}
					break;
				case eItemKind.WEAPON:	//KIND2	武器
					itemno = m_Bonus.BonusData[i].itemId;
					{
						ParamWeapon work = ParamCommon.GetWeapon(m_Bonus.BonusData[i].itemId);
						eWeaponKind kind = (eWeaponKind)work.GetParam(ParamWeapon.KIND);
						switch(kind)
						{
						case eWeaponKind.AXE:		iconid = (int)eTYPE_ICON.AXE;		break;
						case eWeaponKind.SWORD:		iconid = (int)eTYPE_ICON.SWORD;		break;
						case eWeaponKind.SHIELD:	iconid = (int)eTYPE_ICON.SHIELD;	break;
						case eWeaponKind.BOW:		iconid = (int)eTYPE_ICON.BOW;		break;
						case eWeaponKind.HAMMER:	iconid = (int)eTYPE_ICON.HAMMER;	break;
						case eWeaponKind.SPEAR:
						default:					iconid = (int)eTYPE_ICON.AXE;		break;
						}
					}
					// Weapon icons come from the type-icon enum, which is one-based like ICON_NO,
					// so one is subtracted to index the icon table.
					iconid = iconid - 1;
					break;
				case eItemKind.CHARA:	//KIND5	キャラ
					itemno = -1;
					iconid = 0;
					break;
				// This kind and the ones below have no item entry of their own, so each looks up a
				// fixed item number to borrow that item's id and icon.
				case eItemKind.MAG_STONE:	//KIND7	マジックストーン
					{
						int mag_stone_id = ParamCommon.GetItemIdFromItemNo(10001); 
						ParamItem work = ParamCommon.GetItemFromItemId(mag_stone_id);
						itemno = mag_stone_id;
						iconid = work.GetParam(ParamItem.ICON_NO) - 1;
					}
					break;
				case eItemKind.MATERIAL:	//KIND8	強化素材
					{
						int mag_stone_id = ParamCommon.GetItemIdFromItemNo(110001);
						ParamItem work = ParamCommon.GetItemFromItemId(mag_stone_id);
						itemno = mag_stone_id;
						iconid = work.GetParam(ParamItem.ICON_NO) - 1;
					}
					break;
				case eItemKind.MONEY:	//特殊対応 お金
					{
						int mag_stone_id = ParamCommon.GetItemIdFromItemNo(100001);
						ParamItem work = ParamCommon.GetItemFromItemId(mag_stone_id);
						itemno = mag_stone_id;
						iconid = work.GetParam(ParamItem.ICON_NO) - 1;
					}
					break;
				case eItemKind.BLACK:	//ブラックチケット
					{
						int mag_stone_id = ParamCommon.GetItemIdFromItemNo(29001);
						ParamItem work = ParamCommon.GetItemFromItemId(mag_stone_id);
						itemno = mag_stone_id;
						iconid = work.GetParam(ParamItem.ICON_NO) - 1;
					}
					break;
				// Kinds without an item to show fall back to no item number and the first icon.
				case eItemKind.NONE:
				case eItemKind.PIECE:
				case eItemKind.PIECE_SEIRYU:
				default:
					itemno = -1;
					iconid = 0;
					break;
				}

				// A negative index only arises from an ICON_NO of 0; the slot's icon texture is
				// then left unchanged.
				if (iconid >= 0)
				{
					var img_frame = unit_layout.GetViewBase(new string[]{subname,"item_icon"}, true) as  ImageView2;
					if(null != img_frame)
					{
						img_frame.SetTexture(ComDisp2DMain.Instance.TexUVDataItemIcon[iconid]);					
					}
				}


				//アイコンアニメ用
				if (m_Bonus.Days > 0)
				{
					// Slot i stands for day i + 1 of the cycle. With days = 3, the slots for days
					// 1 and 2 show the small collected icon, day 3 gets the get animation and
					// supplies the popup's item, and days 4 to 7 show neither. When Days is 0,
					// none of this marking runs.
					int today = i + 1	;//今日はi+1
					
					//メダルアニメ
					var swfview = unit_layout.GetViewBase(new string[]{subname,"icon_get_l"}, true) as  SwfView2;
					if(null != swfview)
					{
						// The large icon is reset on every visible slot, so a previous showing
						// cannot leave the animation attached to another day.
						swfview.Sprite = null;
						swfview.SetDisp(false);
					}
					
					//表示状態
					if(today >= days)
					{
						//瞬間表示は非表示
						unit_layout.SetRefViewDisp(name + "_icon_s",nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

						//今日のをセット
						if( today == days )
						{
							if(null != swfview)
							{
								swfview.Sprite = m_SpriteAnime[(int)eAnime.GET];
								swfview.SetDisp(false);
								// Remembered so the GET step can show the view that carries the
								// animation.
								m_SwfView[(int)eAnime.GET] = swfview;
							}

							//セットはここで最後
							m_ItemNo = itemno;
							// These feed the popup in WAIT_GET. They are set only when a visible
							// slot exists for today; otherwise they keep the -1 values from
							// InitStart.
							m_ItemId = m_Bonus.BonusData[i].itemId;
							m_ItemKind = m_Bonus.BonusData[i].rewardKind;
							m_ItemCount = m_Bonus.BonusData[i].itemCount;
						}
					}
					else
					{
						//瞬間表示は表示
						unit_layout.SetRefViewDisp(name + "_icon_s",nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}
				}
			}
		}
		
		(m_SpriteAnime[(int)eAnime.DAY] as SpriteAnime).ReplaceImage(181,181 + days - 1);//再生前にデータを入れ替えて削除。デフォ1だけセットしておく
		// Requesting DAY starts the day animation on the next ContMain and also enables drawing,
		// which is gated on m_Step being at least DAY. Just before this, the day animation's
		// ReplaceImage is passed 181 and 181 + days - 1, which gives 183 when days is 3.
		m_StepReq = eStep.DAY;
	}

	/** 継続メイン処理 */
	public void ContMain()
	{
		// The pending step is applied first, so a request made in any step or in OnButtonOk takes
		// effect one call later.
		if( m_Step != m_StepReq )
		{
			//ステップ更新
			m_Step = m_StepReq;
		}

		switch (m_Step)
		{
		// Polls the loader every frame. Once it reports done, the layout is built and the machine
		// idles in WAIT_INIT, which has no case, until SetBonusData requests DAY.
		case eStep.WAIT_LOAD:
			{
				//ロード終了
				if (m_TALoader.LoadAndReference() == true)
				{
					//初期化を呼ぶ
					InitFlashData();

					m_StepReq = eStep.WAIT_INIT;
				}
			}
			break;
		// Plays the day animation once and shows its view with a sound, then moves to waiting for
		// it to stop.
		case eStep.DAY:
			(m_SpriteAnime[(int)eAnime.DAY] as SpriteAnime).PlayNormalOnce();
			m_SwfView[(int)eAnime.DAY].SetDisp(true);
			ComSound.PlaySe(ComSound.eSeList.WINDOW_ON);

			m_StepReq = eStep.WAIT_DAY;
			break;
		case eStep.WAIT_DAY:
			if (m_SpriteAnime[(int)eAnime.DAY].IsPlaying() == false)
			{
				m_StepReq = eStep.GET;
			}
			break;
		// Plays labels 0 to 1 of the get animation once on today's slot.
		case eStep.GET:
			{
				short start = 0;
				short end = 1;
				m_SpriteAnime[(int)eAnime.GET].PlayOnceByLabel(start,end);
				m_SwfView[(int)eAnime.GET].SetDisp(true);
				ComSound.PlaySe(ComSound.eSeList.MONEY_UP);
				m_StepReq = eStep.WAIT_GET;
			}
			break;
		case eStep.WAIT_GET:
			// After the one-shot part ends, labels 2 to 3 loop while the popup is open. The
			// message is built from m_Days, and the item name from the fields recorded in
			// SetTotalBonusData.
			if (m_SpriteAnime[(int)eAnime.GET].IsPlaying() == false)
			{
				short start;
				short end;
				
				start = 2;
				end = 3;
				
				m_SpriteAnime[(int)eAnime.GET].PlayLoopByLabel(start,end);
		
				string message;
				message = ComMessage.GetText(ComMessage.eMesData.COMMON, 1224,m_Days);

				string itemname = string.Format("{0} ｘ {1}",ParamCommon.GetItemKindName(m_ItemKind,m_ItemId),m_ItemCount);


				// A recorded item number opens the reward window with item details. A value of -1,
				// from a character, a piece, another kind without an item, or no slot for today,
				// opens a message-only window.
				if( m_ItemNo >= 0 )
				{
					//報酬を渡してあげるやで
					ComAlart.SetRewardSMWindowOk(m_ItemKind,m_ItemNo,0,message);
					ComAlart.SetHeaderText(0,"ログインボーナス");
					ComAlart.SetText(ComAlart.eText.ITEM_NAME,0,itemname );
				}
				else
				{
					ComAlart.SetNormalSMWindowClose(0,message);
				}

				ComSound.PlaySe(ComSound.eSeList.WINDOW_GLAD);
				m_StepReq = eStep.WAIT_WND;
			}
			break;
		case eStep.WAIT_WND:
			// Polled every frame while the popup is open. Once it closes, the OK button is shown,
			// and the step then waits for OnButtonOk to request END.
			if(false==ComAlart.ChkWindowDisp())
			{
				nsComDisp2DScreen.UnitLayout2 unit_layout = m_InfoView.GetUnit( BASE_NAME, true );
				unit_layout.SetButtonEventDisp("btn_ok",nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			}
			break;
		}
		// The touch list is cleared every frame, but views are updated, drawn and touch-checked
		// only from DAY on, so nothing appears while loading or waiting for the bonus data. END
		// also counts as past DAY, so the layout stays drawn until SetFinish.
		m_TouchManager.TouchCheckListClear();
		if (m_Step >= eStep.DAY)
		{
			m_InfoView.Update(AppEnv.GetFrameSec());
			m_InfoView.Draw();
			m_TouchManager.Update();
		}
	}

	/** 継続GUIメイン処理 */
	public void ContGuiMain()
	{
	}

	/** OKボタンタッチコールバック */
	private void OnButtonOk( Layout2TouchInfo info )
	{
		// Stops the looping get animation; END makes IsFinish true after the next ContMain applies
		// it.
		m_SpriteAnime[(int)eAnime.GET].Stop();		//動いていたら止める
		m_StepReq = eStep.END;
	}
};


/** 村：ログインボーナスメイン処理クラス */
public class VillageLoginBonusMain
{
	/** ステップ */
	private enum eStep
	{
		/// <summary>
		/// Steps mostly run top to bottom. CONT_ACCESS_BONUS jumps straight to EXIT_ALL when there
		/// is no bonus, and EXIT_ALL rewinds to INIT_START when it is done.
		/// </summary>
		INIT_START = 0,		//初期化開始
		CONT_ACCESS_BONUS,	//それぞれ、どのボーナス見せるか通信する
		CONT_LOAD_2D,		//ローディング開始
		CONT_WAIT_2D,		//ローディング終了待ち
		WAIT_TIPS,			//tips待ち
		CONT_TOTAL,			//累計報酬表示処理
		EXIT_ALL,			//外に出る

		NUM
	};

	//親クラス
	VillageMain m_VillageMain;

	//表示
	VillageLoginBonusDisp2DMain m_Disp2DMain;

	//通信
	VillageLoginBonusNetGetBonus m_NetGetBonus;
	
	//メインステップ
	eStep m_Step;
	/// <summary>
	/// Requested step, applied at the start of the next ContMain together with a reset of
	/// m_CntStep.
	/// </summary>
	eStep m_StepReq;

	//ExitのStep
	int m_ExitStep;

	//表示判定
	bool m_Finish;

	//フレーム
	int m_CntStep = -1;
	
	/// <summary>
	/// Set once the bonus has been shown; ContExitWait then lets the review handler run before the
	/// exit proceeds.
	/// </summary>
	bool 					m_BonusFg;
	TotalLoginBonus 		m_TotalBonus;
	VillageReview 			m_Review;


	/** コンストラクタ */
	public VillageLoginBonusMain(VillageMain main)
	{
		m_VillageMain = main;

		m_Disp2DMain = new VillageLoginBonusDisp2DMain();
		m_NetGetBonus = new VillageLoginBonusNetGetBonus(this);

		m_TotalBonus  = new TotalLoginBonus();
		m_Review = new VillageReview();
	}

	/** 累計ボーナス取得 */
	public TotalLoginBonus TotalBonus { get { return m_TotalBonus; } }

	/// <summary>
	/// True once ContExitWait completes; ContMain then does nothing until Reset clears it.
	/// </summary>
	public bool IsFinish
	{
		get{ return m_Finish; }
	}

	/** シーン切り替え中処理 */
	public void ContChangeScene()
	{
		m_Disp2DMain.ContChangeScene();
	}


	/** 継続メイン処理 */
	public void ContMain()
	{
		//終了してたら何もしない
		if (m_Finish == true)
		{
			return;
		}

		//StepFlame初期化
		if (m_Step != m_StepReq)
		{
			//ステップ更新
			m_Step = m_StepReq;
			// m_CntStep restarts at -1 on each step change and is advanced right after, so the
			// step methods treat 0 as the first frame of a step.
			m_CntStep = -1;
		}

		//フレームカウント更新
		Utility.AddCount(ref m_CntStep,1);

		//メインステップで分岐
		switch (m_Step)
		{
		// INIT_START and CONT_LOAD_2D finish in a single frame; the other steps poll until their
		// condition holds.
		case eStep.INIT_START:
			InitStart();
			break;

		case eStep.CONT_ACCESS_BONUS:
			ContAccessBonus();
			break;

		case eStep.CONT_LOAD_2D:
			m_Disp2DMain.InitStart();
			m_StepReq = eStep.CONT_WAIT_2D;
			break;

		case eStep.CONT_WAIT_2D:
			//表示の初期化待ち
			if( m_Disp2DMain.IsPrepare == true )
			{
				m_StepReq = eStep.WAIT_TIPS;
			}
			break;

		case eStep.WAIT_TIPS:
			//TIPS終わるまで待つ
			if( m_VillageMain.ChkTipsClear() == true )
			{
				m_StepReq = eStep.CONT_TOTAL;
			}
			break;

		case eStep.CONT_TOTAL:
			//ボーナス演出
			ContBonus();
			break;

		case eStep.EXIT_ALL:
			//終了待ち
			ContExitWait();
			break;
		}

		// The display is ticked every frame, even before its own InitStart; until then its step
		// matches no case and it does not draw.
		m_Disp2DMain.ContMain();
	}

	/** 初期化開始 */
	private void InitStart()
	{
		//終了フラグ
		m_Finish = false;
		
		//累計ボーナス情報初期化
		m_TotalBonus.Clear();

		// Clearing the bonus first keeps a previous run's result from deciding this one.
		m_StepReq = eStep.CONT_ACCESS_BONUS;
	}

	/** ボーナスアクセス */
	private void ContAccessBonus()
	{
		// The request is sent only on the step's first frame; later frames just poll its state.
		if (m_CntStep == 0)
		{
			//累計ボーナスだけアクセス
			m_NetGetBonus.Request();
		}

		if (m_NetGetBonus.ChkSuccess() == true)
		{
			// With a bonus, the map is hidden, its touch is disabled and the hub is closed before
			// the 2D load starts. Without one, the flow goes straight to exit, where IsExists is
			// false and no fade-out is started.
			if (TotalBonus.Exist == true)
			{
				//マップを非表示にしてボーナスの演出スタート
				m_VillageMain.MapMain.MapDisp2D.SetDisp(false);
				m_VillageMain.MapMain.MapDisp2D.SetTouchCheck(false);
				HubController.Instance.Close();

				m_StepReq = eStep.CONT_LOAD_2D;		//演出スタートで処理おわり
			}
			else
			{
				//処理おわり
				m_StepReq = eStep.EXIT_ALL;
			}
		}
		else if (m_NetGetBonus.ChkFailed() == true)
		{
			// Both failure outcomes send the scene to the error page and leave the step unchanged.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, 
									m_NetGetBonus.ResultCode,
									m_NetGetBonus.ErrorMessage);
		}
		else if (m_NetGetBonus.ChkError() == true)
		{
			//失敗時、指定されたURIに連打またはアクティビティ中
			//に呼び出された場合、エラー。
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, 
									m_NetGetBonus.ResultCode,
									m_NetGetBonus.ErrorMessage);
		}
	}


	/** ボーナス演出 */
	private void ContBonus()
	{
		// On the first frame the slots are filled. If the screen is faded out, a fade-in starts;
		// otherwise, if the map is switching, it is told to finish.
		if (m_CntStep == 0)
		{
			m_Disp2DMain.SetBonusData(m_TotalBonus, VillageLoginBonusDisp2DMain.eBonusType.TOTAL);		//月間表示

			if(Fader.ChkFadeOut())		{	Fader.StartFadeIn();						}
			else if (m_VillageMain.MapMain.MapDisp2D.IsSwitching())	{	m_VillageMain.MapMain.MapDisp2D.SwitchWaitFinish();		}

		}

		// IsFinish is only acted on once no fade is running and the map is no longer switching.
		if (Fader.ChkFadeNow() == false
			&& m_VillageMain.MapMain.MapDisp2D.IsSwitching() == false
			)
		{
			// 見せ終えたら終了ステップ
			if (m_Disp2DMain.IsFinish)
			{
				m_StepReq = eStep.EXIT_ALL;
				
				m_BonusFg = true;
			}

		}
	}

	/** 終了待ち */
	private void ContExitWait()
	{
		//レビューカウントが流れてる場合
		if( m_BonusFg == true && m_Review.ContMain() == false )
		{
			// While the review handler reports not done, the counter is held at -1, so the frame
			// after it finishes counts as frame 0 of the exit.
			m_CntStep = -1;
			return;
		}
		
		//m_ExitStep:0	//Fadeoutさせるか判断
		//m_ExitStep:1	//Fadeoutを待ちつつ状態更新継続。
		//m_ExitStep:2	//終了
		if (m_CntStep == 0)
		{
			// A fade-out starts only if a bonus exists. Otherwise m_ExitStep stays 0 and the code
			// below finishes in this same call.
			if (IsExists() == true)
			{
				//ボーナス情報があれば最後にフェードアウトする
				Fader.StartFadeOut();
				m_ExitStep = 1;
			}
		}
		else
		{
			//ふぇーどの終わりがみえたら
			if (Fader.ChkFadeOut() == true)
			{
				// Any frame after the first moves on to the final stage once the fader reports a
				// full fade-out.
				m_ExitStep = 2;
			}
		}

		switch(m_ExitStep)
		{
		// Stage 1 keeps the display updated while the fade-out runs and returns before reaching
		// the finish code.
		case 1:
			//情報が残っていたら表示更新
			if (IsExists() == true)
			{
				m_Disp2DMain.ContMain();
			}
			return;
		}

		//終了
		m_Finish = true;
		// Finishing tears down the display and rewinds the steps, so after Reset, ContMain starts
		// again from InitStart.
		m_Disp2DMain.SetFinish();
		m_Step = eStep.INIT_START;
		m_StepReq = eStep.INIT_START;
		m_CntStep = -1;
		m_ExitStep = 0;
	}

	/** 累計ボーナス情報の有り無しを返す */
	private bool IsExists()
	{
		return (m_TotalBonus.Exist == true);
	}

	/** 再起動処理 */
	public void Reset()
	{
		// Clears only the finish flag; ContExitWait has already rewound the steps.
		m_Finish = false;
	}
};

/** マジックストーンダイアログクラス */
public class MagicStoneDispView
{
	public const string s_MyClassName = "MagicStoneDispView";		// クラス名表示用

	//============================================================
	//define宣言
	//============================================================
	/** ステップ */
	private enum eStep
	{
		/// <summary>
		/// The base-system steps come first. The view flow then runs STEP_LOAD, STEP_INIT,
		/// VIEW_START, VIEW_ACTION, REQ_AUTO and REQ_AUTO_END, and ends through STEP_EXITSTART and
		/// STEP_EXITWAIT back to NONE.
		/// </summary>
		NONE = 0,			// 処理無し

		//基本システム------------------
		STEP_EXITSTART,		// 終了開始
		STEP_EXITWAIT,		// 終了待ち
		STEP_DIALOGWAIT,	// ダイアログ開始待ち
		STEP_LAYOUTACTION,	// レイアウトアクション終了待ち

		//ここから各処理-----------------
			STEP_LOAD,			// ロード開始待ち
			STEP_INIT,			// 初期化開始
		
			VIEW_START,			// 閲覧アイテムリストなどの取得
			VIEW_ACTION,		// アイテム詳細表示・操作

			REQ_AUTO,			// オート化開始
			REQ_AUTO_END,		// オート化処理終了

		NUM
	};
	
	//============================================================
	//デリゲート
	//============================================================
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds a pending auto request; VIEW_ACTION checks whether one exists.
	/// </summary>
	private class Req_Auto_Param
	{
		public CallBackResultData	m_ResultData;

		public Req_Auto_Param( CallBackResultData a_resultdata )
		{
			m_ResultData = a_resultdata;
		}
	}

	private MagicStoneTool.MagicStoneWorkData	m_WorkData;		// 作業用データ
	private CallBackResultData					m_ResultData;	// 終了時の結果引数(ダイアログここの画面では、結果引数は、RESULTへ渡す情報となります)
	private Render2DManager.eLayer				m_Layer = Render2DManager.eLayer.NUM;
	private ComDisp2DDefaultCallBack			m_CallBack;

	//------------------------------------------------------------
	//ダイアログ用
	//------------------------------------------------------------
	private LayoutData_DialogStepManager<eStep>	m_DialogWindow;
	
	//------------------------------------------------------------
	//レイアウト独自処理用
	//------------------------------------------------------------
	private LayoutDataStepManager<eStep>		m_LayoutDataStepManager;

	//------------------------------------------------------------
	//処理停止用
	//------------------------------------------------------------
	private eStep								m_Step;
	private eStep								m_StepReq;
	private int									m_SubStep;
	/// <summary>
	/// Set to advance m_SubStep by one at the start of the next ContMain. A step change in that
	/// same call resets m_SubStep to 0 anyway.
	/// </summary>
	private bool								m_SubStepReq;
	
	//------------------------------------------------------------
	//画面起動時に触ったボタンイベントを停止させておく事が出来るフラグ
	//------------------------------------------------------------
	private bool								m_DispLayout;

	//------------------------------------------------------------
	//その他
	//------------------------------------------------------------
	private Call_RequestFix						m_Call_RequestFix;
	/// <summary>
	/// Non-null while an auto request is pending. Req_Auto creates it only when none is pending, so
	/// repeated calls do not replace it.
	/// </summary>
	private Req_Auto_Param						m_Req_Auto_Param;
	/// <summary>
	/// Fade key checked in STEP_EXITSTART; while it is null, the fade check is skipped and the exit
	/// proceeds directly.
	/// </summary>
	private string								m_Exit_FadeKey;
	private int									m_Exit_DelayCount;	

	//============================================================
	//コントロール
	//============================================================

	/** コンストラクタ */
	public MagicStoneDispView(MagicStoneTool.MagicStoneWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		//セット
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		
		//ダイアログ開始
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);

		//指定レイヤーで生成
		m_Layer = a_layer;
		
		//ステップ停止
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		
		//初期化
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		
		EndStartClear();
	}

	/** 次ステップリクエスト開始(必ずRequestFixで終了しないといけません)*/
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// Only one completion callback is held: the field is cleared before adding, so a second
		// StartRequest replaces the first.
		m_Call_RequestFix = null;

		//指定メソッドコール
		m_Call_RequestFix += a_callback;

		return a_step_to;
	}
	
	/** 次ステップリクエスト終了 */
	private eStep RequestFix(eStep a_step_to)
	{
		//指定メソッドコール
		m_Call_RequestFix();

		// The delegate was invoked without a null check, so RequestFix has to follow a
		// StartRequest. Clearing it afterwards means each callback runs once.
		m_Call_RequestFix = null;

		return a_step_to;
	}

	/** サウンドを鳴らすリクエスト(直リンクでここの画面では、鳴らさせないため、リクエスト経由にてロードをばれないようにしてます) */
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}


	// ------------ ここからリクエストメソッド ------------
	
	/** オート化リクエストリセット */
	private void Req_Auto_Reset()
	{
		m_Req_Auto_Param = null;
	}
	/** オート化リクエスト */
	public void Req_Auto()
	{
		// Creates the request only if none is pending; VIEW_ACTION consumes it, and the completion
		// callback clears it.
		if (m_Req_Auto_Param == null)
		{
			m_Req_Auto_Param = new Req_Auto_Param(new CallBackResultData());
		}
	}

	// ------------ ここまでリクエストメソッド ------------

	/** 開始指示 */
	public void InitStart()
	{
	}

	/** 終了指示 */
	public void SetFinish()
	{
		m_LayoutDataStepManager = null;
	}
	
	/** 終了開始とかで使用する関数 */
	private void EndStartClear()
	{
		// Resets per-run state: the layout flag, result container, layout step manager, pending
		// callback and auto request. It runs at construction, in DispStart and in STEP_EXITWAIT.
		m_DispLayout = false;
		m_ResultData = null;

		m_Call_RequestFix = null;
		
		m_LayoutDataStepManager = null;

		m_Call_RequestFix = null;

		//各メソッドでのリクエスト初期化
		Req_Auto_Reset();
	}

	/** MUSTタッチを外すタイミングがとれない画面だとここでまとめて停めるフラグをONにしておいてもらう */
	public void SetMustDisableEvent(bool a_flag)
	{
	}

	/** レイヤーの再セット */
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	}


	/** 開始 */
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Accepted only when idle. While a run is in progress this returns false, so a second
		// start is ignored.
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			//ロード開始
			m_StepReq = eStep.STEP_LOAD;

			//初期化
			EndStartClear();			

			//結果コンテナセット
			m_ResultData = a_resultdata;
			
			return true;
		}

		return false;
	}

	/** 処理ビジー判定 */
	public bool IsBusy(bool a_complete_stop)
	{
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}

		// During STEP_EXITWAIT the view counts as free unless the caller asks for a complete stop.
		if (m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
		{
			//指定のステップの場合は仕掛け中と言う事にする(もうちょっとすると消える)
			return false;
		}

		return true;
	}

	/** ネットの無い、メインGUI処理のみ */
	public void ContGuiMain()
	{
		//ダイアログ用処理
		m_DialogWindow.Action_GuiMain();
	}
	
	/** 継続メイン処理(NGUIコントロールからでも、ネットや単純切り替えの処理が可能) */
	public bool ContMain(bool a_uic_flag)
	{
		//サブステップ共通リクエスト
		if (m_SubStepReq == true)
		{
			// The substep advance happens before the step check, so a new step always starts at
			// substep 0.
			m_SubStepReq = false;
			m_SubStep++;
		}

		//ステップ切り替え時の初期化
		if( m_Step != m_StepReq )
		{
			//ステップ更新
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		// Returns false only when idle. STEP_EXITWAIT's request for NONE makes the following call
		// return false.
		if(m_Step == eStep.NONE)
		{
			//何もしないならフラグ落として抜ける
			return false;
		}

		//============================================================
		//通信やシステムエラービューのジャンプ検査・受付データ更新等
		//============================================================
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		switch (m_Step)
		{
			
			//============================================================
			//基本システム処理
			//============================================================
		case eStep.STEP_EXITSTART:
			{
				//--------------------------------------------------
				//終了準備
				//--------------------------------------------------
				if (m_SubStep == 0)
				{
					//閲覧画面閉じる
					m_WorkData.m_ViewFlag = false;

					//フェード開始するなら準備OKまで待ってもらう
					if (Fader.ChkFadeNow() == false)
					{
						// bHit is set by the callback's fade check for the exit key. If it hits,
						// substep 1 waits for the fade to end. While a fade is already running,
						// substep 0 retries every frame.
						bool bHit = false;
						if (m_Exit_FadeKey != null)
						{
							m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref bHit);
						}
						
						if (bHit == true)
						{
							m_SubStepReq = true;
						}
						
						else
						{
							//その他ボタンやタッチ処理等、終了したくないが終了しないとシステムが止るなら終了始めちゃう(自動系なら特に！)
							m_StepReq = eStep.STEP_EXITWAIT;
						}
					}
				}
				else if (m_SubStep == 1)
				{
					//フェードチェック
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}

					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;

		// Clears state and requests NONE; IsBusy(false) already reports the view as free while it
		// is in this step.
		case eStep.STEP_EXITWAIT:
			{
				//--------------------------------------------------
				//終了待ち
				//--------------------------------------------------
				//全て初期化
				EndStartClear();
				
				//大本を終わらせる為に先にNONEにしておく(なので、ここでは判定されてないが)
				m_StepReq = eStep.NONE;
			}

			break;
		//============================================================
		//共通ダイアログ関連(共通部品 click:AA)
		//============================================================
		case eStep.STEP_DIALOGWAIT:
			{
				//--------------------------------------------------
				//ダイアログウェイト
				//--------------------------------------------------
				m_DialogWindow.Action_Main(ref m_StepReq);
			}
			break;

		//============================================================
		//レイアウトウェイト
		//============================================================
		case eStep.STEP_LAYOUTACTION:
			{
				//--------------------------------------------------
				//アクションウェイト
				//--------------------------------------------------
				if (m_LayoutDataStepManager != null)
				{
					// The layout step manager may change m_StepReq through the ref argument;
					// nothing happens while it is null.
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
			}
			break;
			//============================================================
			
		case eStep.STEP_LOAD:
			{
				//--------------------------------------------------
				//初ロード
				//--------------------------------------------------
				if (m_SubStep == 0)
				{
					//通知ダイアログ用ステップクラス生成
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(null, eStep.STEP_LAYOUTACTION);
					
					//サブステップ移行予約
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					//フェード待ち
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
					
					//Web通信待ち
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					
					// The load moves on only when no fade is running and the callback reports no
					// network activity.
					m_StepReq = eStep.STEP_INIT;
				}
			}
			break;

		case eStep.STEP_INIT:
			{
				//--------------------------------------------------
				//初回描画システム初期化
				//--------------------------------------------------
				if (m_SubStep == 0)
				{
					//サウンド
					ComSound.PlaySe(ComSound.eSeList.IMPORTANT1);
					
					//描画開始
					m_StepReq = eStep.VIEW_START;
				}
			}
			break;

		//============================================================
		//実処理
		//============================================================
		case eStep.VIEW_START:
			{
				//--------------------------------------------------
				//閲覧情報を拾って表示
				//--------------------------------------------------
				if (m_SubStep == 0)
				{
					//ゲット
					m_CallBack.Req_MagicStoneNet_GetMagicStoneDetail(new CallBackResultData(), m_WorkData);

					//待ち
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					//通信待ち
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					
					//待ち
					m_SubStepReq = true;
				}
				else if (m_SubStep == 2)
				{
					//フェード待ち
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
					
					//Web通信待ち
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					
					//表示完了
					m_WorkData.m_ViewFlag = true;

					//表示開始
					if (m_DispLayout == false)
					{
						// Marks the layout as shown for this run; EndStartClear resets it.
						m_DispLayout = true;
					}
					
					//決定処理待ち
					m_StepReq = eStep.VIEW_ACTION;
				}
			}
			break;

        case eStep.VIEW_ACTION:
			{
				//--------------------------------------------------
				//閲覧情報決定
				//--------------------------------------------------
				if (m_SubStep == 0)
				{
					//ブラックアウト見えるならブラックアウトする シーン切り替えで回り込んでる場合があるのでやっておく
					bool bHit = false;
					// A fade-in starts only when the callback reports a hit for the view key and
					// the screen is fully faded out.
					m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref bHit );
					
					if( bHit == true && Fader.ChkFadeOut() == true )
					{
						Fader.StartFadeIn();
					}
					
					// The auto request is raised on the first substep, so the check below moves to
					// REQ_AUTO within this same call.
					Req_Auto();			// オート化リクエスト

					//サブステップ移行予約
					m_SubStepReq = true;
				}

				//------------------
				//ジャンプチェック
				//------------------
				ComDisp2DJumpSceneRequest.ErrorPage_IsRequest();
				

				//------------------
				//オート化
				//------------------
				if( m_Req_Auto_Param != null )
				{
					// StartRequest stores Req_Auto_Reset as the completion callback. REQ_AUTO_END
					// runs it through RequestFix, which clears the pending request.
					m_StepReq = StartRequest( eStep.REQ_AUTO, Req_Auto_Reset );
				}
				
			}
			break;

		
		//============================================================
		//オート化
		//============================================================
		case eStep.REQ_AUTO:
			{
				//--------------------------------------------------
				//オート化
				//--------------------------------------------------

				// ダイアログ登録
				// 開始
				long a_free = m_WorkData.m_Free_Count;
				long a_ios_charge = m_WorkData.m_Charge_Ios_Count;
				long a_android_charge = m_WorkData.m_Charge_Android_Count;
				long a_dorbetor_charge = m_WorkData.m_Charge_Dorbetor_Count;
				long a_yahoo_charge = m_WorkData.m_Charge_Yahoo_Count;
				// The counts are read from m_WorkData, which VIEW_START passed to the detail
				// request. The dialog manager returns the step to switch to, with REQ_AUTO_END
				// passed as its first argument.
				m_StepReq = m_DialogWindow.StartDialog_ComAlart_MagicStoneInfo(eStep.REQ_AUTO_END, a_free, a_ios_charge, a_android_charge,a_dorbetor_charge,a_yahoo_charge);
			}
			break;

		case eStep.REQ_AUTO_END:
			{
				//--------------------------------------------------
				//終了リクエスト終了
				//--------------------------------------------------

				//終了の旨を記載
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				// Setting the exit fade key makes STEP_EXITSTART run a fade check before exiting.
				m_Exit_DelayCount = -1;
						
				//成功を結果に記録
				if (m_ResultData != null)
				{
					// Success is written into the container given to DispStart, if one was given.
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;	//リザルト返さない
				}
				
				//終了開始へ
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

		}

		//============================================================
		//実処理系ネット御用
		//============================================================
		m_CallBack.ContNetMain();

		
		// Reached on every frame while not idle, after the callback's network processing has run.
		return true;
	}

};
