/*
 * Turns a tapped village map cell into a scene request, answers queries about buildings under
 * construction, level-up or reposition, checks whether a facility can be built, and drives the
 * tutorial stages that play dramas and limit buttons. A tap flows from ContMainInputUpdate into
 * SetConstStart, which sets m_SetConst and NextVilSceneReq; ChkNoTouch later reads m_SetConst to
 * decide whether other touch handling is blocked. Footprint queries scan m_ConstWorkList, while
 * count checks walk fixed slots of m_ConstData. Tutorial progress sits in static fields of
 * VillageMapContTutoParam behind the m_Tuto* properties, so all controller instances share it, and
 * ContChkTutoFlag must finish a pending clear before ContTutoStartCheck or ContTutoUpdateInner go
 * on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanbeTix;

//=========================================================
//村マップコントロールベース.
//=========================================================
public class VillageMapContBase
{
	//--------------------------------------------------------------------------------------------------------------------------
	//定数.
	//--------------------------------------------------------------------------------------------------------------------------
	public const int STORY_1_5 = 6;		//ストーリー1-5.
	/// <summary>
	/// The STORY_ constants, STORY_1_5 above included, are compared with ComUser.StoryQuestId:
	/// &gt;= picks later tutorial paths in ContTutoStartCheck and ContChkTutoFlag, and &lt; keeps
	/// buttons locked in ContTutoButtonLimit.
	/// </summary>
	public const int STORY_1_6 = 7;		//ストーリー1-6.
	public const int STORY_1_8 = 9;		//ストーリー1-8.
	public const int STORY_1_9 = 10;	//ストーリー1-9.
	public const int STORY_1_10 = 11;	//ストーリー1-10.

	//チュートリアル実行フラグ.
	public enum eTuto
	{
		/// <summary>
		/// Each FLAGn_SRT reuses the value of the previous FLAGn_END, so every stage is a half-open
		/// range [SRT, END) and the IDs count up by one. The values run ID_085=0, ID_090=1,
		/// ID_091=2, ID_180=3, ID_220=4, ID_260=5, ID_301..ID_360=6..9, ID_365=10,
		/// ID_370..ID_385=11..13, ID_390=14, ID_730=15, and NUM=16. These values index the drama
		/// name table in PlayTutoDrama, so inserting or reordering entries shifts which drama
		/// plays.
		/// </summary>
		FLAG0_SRT = 0,      //チュートリアル０:最初.
		ID_085 = FLAG0_SRT,     //チュートリアル０１０：挨拶
		ID_090,     //チュートリアル０２０：説明1
		FLAG0_END,  //
		FLAG1_SRT = FLAG0_END,		//チュートリアル１:マップセットアップ完了.
		ID_091 = FLAG1_SRT,     //
		FLAG1_END,  //
		FLAG2_SRT = FLAG1_END,		//チュートリアル２:武器錬成完了.
		ID_180 = FLAG2_SRT,     //チュートリアル１８０:フレンドキャラ召喚
		FLAG2_END,  //
		FLAG3_SRT = FLAG2_END,      //チュートリアル３:召喚完了.
		ID_220 = FLAG3_SRT,     //チュートリアル２２０:編成画面に移動
		FLAG3_END,  //
		FLAG4_SRT = FLAG3_END,      //チュートリアル４:編成完了.
		ID_260 = FLAG4_SRT,     //チュートリアル２６０:新クエストが開く
		FLAG4_END,  //
		FLAG5_SRT = FLAG4_END,      //チュートリアル５:クエスト完了.
		ID_301 = FLAG5_SRT,     //
		ID_302,         //２つフロアを起動
		ID_350,         //キャラ強化
		ID_360,         //召喚と鍛冶と施設会話
		FLAG5_END,  //
		FLAG6_SRT = FLAG5_END,      //チュートリアル６:街ランク４到達.
		ID_365 = FLAG6_SRT,     //
		FLAG6_END,  //
		FLAG7_SRT = FLAG6_END,      //チュートリアル７:マテリアル開発完了.
		ID_370 = FLAG7_SRT,     //
		ID_380,         //開発施設解説
		ID_385,         //新規開発成功
		FLAG7_END,  //
		FLAG10_SRT = FLAG7_END, // チュートリアルのフラグ 10
		ID_390 = FLAG10_SRT,    // ドラマ id390
		FLAG10_END, //
		FLAG_CORPS_SRT = FLAG10_END,     //チュートリアル軍団チュートリアル.
		ID_730 = FLAG_CORPS_SRT,    // チュートリアル７３０
		FLAG_CORPS_END,     //
		NUM = FLAG_CORPS_END,
	};

	//実行チュートリアルドラマ範囲(チュートリアルIDごと).
	protected int[ , ] m_TutoRange = new int[ , ]
	{
		{   (int)eTuto.ID_085,      (int)eTuto.FLAG0_END        },		//0
		{   (int)eTuto.ID_091,      (int)eTuto.FLAG1_END        },		//1
		{   (int)eTuto.ID_180,      (int)eTuto.FLAG2_END        },		//2
		{   (int)eTuto.ID_220,      (int)eTuto.FLAG3_END        },		//3
		{   (int)eTuto.ID_260,      (int)eTuto.FLAG4_END        },		//4
		{   (int)eTuto.ID_301,      (int)eTuto.FLAG5_END        },		//5
		{   (int)eTuto.ID_365,      (int)eTuto.FLAG6_END        },      //6
		{   (int)eTuto.ID_370,      (int)eTuto.FLAG7_END        },      //7
		{   -1,                     -1                          },      //8
		{   -1,                     -1                          },      //9
		{   (int)eTuto.ID_390,      (int)eTuto.FLAG10_END       },      //10
		{   -1,                     -1                          },      //11
		{   -1,                     -1                          },      //12
		{   -1,                     -1                          },      //13
		{   -1,                     -1                          },      //14
		{   -1,                     -1                          },      //15
		{   -1,                     -1                          },      //16
		{   -1,                     -1                          },      //17
		{   -1,                     -1                          },      //18
		{   -1,                     -1                          },      //19
		{   -1,                     -1                          },      //20
		{   -1,                     -1                          },      //21
		{   -1,                     -1                          },      //22
		{   -1,                     -1                          },      //23
		{   -1,                     -1                          },      //24
		{   -1,                     -1                          },      //25
		{   -1,                     -1                          },      //26
		{   -1,                     -1                          },      //27
		{   (int)eTuto.ID_730,      (int)eTuto.FLAG_CORPS_END   },      //28:軍団へ案内ドラマ、ホーム画面で再生する
	};

	/// <summary>
	/// Set to MOVE_FACILITIES only by the debug path of SetConstStart, which uses it in place of
	/// requesting the FAC_OTHER scene.
	/// </summary>
	protected eSubInput m_SubInputType;     //入力サブ種別.
	/// <summary>
	/// Cell of the last tap given to SetConstStart, stored before any tutorial check, so a refused
	/// tap still updates it.
	/// </summary>
	protected int m_SubInputPosX;     //村マップ入力.建設中建物Ｘ位置.
	protected int m_SubInputPosY;     //村マップ入力.建設中建物Ｙ位置.
	/// <summary>
	/// Read by IsDevelopment and IsConstruct; while it is CONSTRUCT, SetConstStart ignores taps on
	/// developable cells.
	/// </summary>
	protected VillageDefine.eMapMode m_MapMode;    //マップモード.

	protected enum eSubInput
	{
		NONE = 0,
		MOVE_FACILITIES,        //施設情報表示(移動も可能).
		NUM
	};

	// チュートリアルボタン制御タイミング
	public enum eTutoBtnTiming
	{
		/// <summary>
		/// Passed by ContTutoButtonLimit for each tutorial stage and mapped to a list of buttons in
		/// SetTutoButtonTiming.
		/// </summary>
		FIRST = 0,		// 最初.
		FIN_BLACKSMITH,	// 鍛冶屋終了.
		FIN_ORGANIZE,   // 編成終了.
		FIN_BUILD,      // 建設終了.
		FIN_DEVELOP,    // 開発終了.
		NUM
	}

	/// <summary>
	/// Map cell that ContChkTutoFlag checks for a finished development to decide that tutorial 7
	/// can be cleared.
	/// </summary>
	protected const int DEV_TUTO_X = 16;
	protected const int DEV_TUTO_Y = 17;

	/// <summary>
	/// Both stay -1 until SetSymbolPos is called, and GetSymbolPos hands them back unchanged, so
	/// callers see -1 while no position is set.
	/// </summary>
	protected int m_SymbolPosX = -1;      //エンブレム１：Ｘ位置.
	protected int m_SymbolPosY = -1;      //エンブレム１：Ｙ位置.
	protected VillageMain m_Main;     //村メイン.
	protected VillageMapMain m_MapMain;     //村マップメイン.
	protected VillageMapDisp2DMain m_MapDisp2D;     //村マップ表示２Ｄメイン.
	protected VillageMapData m_MapData;     //マップデータ.
	/// <summary>
	/// Fixed slot array: ContConstUpdate reads its first ComUser.WorkPointMax slots,
	/// ChkBuildTypeNum and ChkFacSameBuildMax read 50 slots, and a slot whose Stat is NONE counts
	/// as free.
	/// </summary>
	protected VillageMapConst[] m_ConstData;    //建設データ.
	/// <summary>
	/// Entries scanned by footprint in the Get*Data and Is*Complete queries; the indices those
	/// queries return point into this list, not into m_ConstData.
	/// </summary>
	protected List<VillageMapConst> m_ConstWorkList;  //建設ワークリスト.

	/// <summary>
	/// Set by ReqModeChange and exposed through MapModeChange; nothing in this class clears it.
	/// </summary>
	protected bool m_ModeChange;        //モード変更.
	protected bool m_ModeChanged;       //モード変更完了.
	/// <summary>
	/// Tap result read by ChkNoTouch: -1 means no tap was handled this frame, 0 a tap that was
	/// refused or led to no action, and 1 a tap that was accepted.
	/// </summary>
	protected int	m_SetConst = -1;	//建設セット.
	public bool HubDisp { get { return m_HubDisp; } }               //ハブ表示.
	/// <summary>
	/// ContTutoButtonLimit opens HUB_QUEST in tutorial 5 only while this is true.
	/// </summary>
	public bool HubTouch { get { return m_HubTouch; } set { m_HubTouch = value; } }            //ハブタッチON.
	/// <summary>
	/// Cleared by ContTutoTalkOnlyDrama; nothing in this class sets it back to true.
	/// </summary>
	protected bool m_HubDisp = true;                                //ハブ表示.
	protected bool m_HubTouch = true;                               //ハブタッチ.
	protected bool m_NoSiwtchChange;    //開発スイッチ切り替えチェック.
	protected bool m_ChkWindow;         //ウインドウ追加チェック.
	/// <summary>
	/// First gate in IsAndroidFinishEnable after the back-key flag; while false, the Android back
	/// key cannot finish.
	/// </summary>
	protected bool m_AndroidFinishEnable;    //アンドロイドリターンで終了できる.

	/// <summary>
	/// Instance state of the tutorial clear check, unlike the m_Tuto* properties, which are static.
	/// Step 0 looks for a finished condition, and step 1 means a clear request for m_ChkTutoFlagId
	/// is pending.
	/// </summary>
	private int m_ChkTutoFlagStep;    //チュートリアルフラグチェック用ステップ.
	private int m_ChkTutoFlagId;      //チュートリアルフラグチェック用ＩＤ.

	/// <summary>
	/// チュートリアルダイアログのやっつけ用存在チェック 
	/// </summary>
	protected bool m_NewQuestNotice;

	//--------------------------------------------------------------------------------------------------------------------------
	//プロパティ.
	//--------------------------------------------------------------------------------------------------------------------------
	public VillageDefine.eMapMode MapMode { get { return m_MapMode; } }                     //マップモード.
	public bool IsDevelopment { get { return (m_MapMode == VillageDefine.eMapMode.DEVELOPMENT); } } //村開発判定.
	public bool IsConstruct { get { return (m_MapMode == VillageDefine.eMapMode.CONSTRUCT); } } //建設判定.
	public VillageMain Main { get { return m_Main; } }                                      //村メイン.
	public VillageMapData MapData { get { return m_MapData; } }                             //マップデータ.
	public VillageMapConst[] ConstData { get { return m_ConstData; } }                      //建設リスト.
	public List<VillageMapConst> ConstWorkData { get { return m_ConstWorkList; } }          //建設ワークリスト.
	public int SubInputPosX { get { return m_SubInputPosX; } }                              //建設中建物Ｘ位置.
	public int SubInputPosY { get { return m_SubInputPosY; } }                              //建設中建物Ｙ位置.
	public bool MapModeChange { get { return m_ModeChange; } }                              //モード変更.
	public bool MapModeChanged { set { m_ModeChanged = value; } }                           //モード変更完了.
	public VillageMapDisp2DMain MapDisp2D { get { return m_MapDisp2D; } }                   //村マップ表示２Ｄメイン.
	/// <summary>
	/// These three properties forward to m_MapMain, so they need it to be non-null; the default
	/// constructor and ContChangeScene both leave it null.
	/// </summary>
	public VillageMain.eVilScene NextVilSceneReq                                            //村次シーンリクエスト.
	{
		get { return m_MapMain.NextVilSceneReq; }
		set { m_MapMain.NextVilSceneReq = value; }
	}
	public VillageMain.eVilScene InitVilSceneReq                                            //村初期シーンリクエスト.
	{
		get { return m_MapMain.InitVilSceneReq; }
		set { m_MapMain.InitVilSceneReq = value; }
	}
	public bool InitNoFadeIn                                                                //村初期フェードインブロック.
	{
		get { return m_MapMain.InitNoFadeIn; }
		set { m_MapMain.InitNoFadeIn = value; }
	}

	//--------------------------------------------------------------------------------------------------------------------------
	//初期化、終了.
	//--------------------------------------------------------------------------------------------------------------------------
	//============================.
	//生成.
	//============================.
	public VillageMapContBase()
	{
		// Every reference is left null, m_ConstWorkList included, so none of the map or
		// construction methods can run until these fields are assigned.
		m_Main = null;
		m_MapMain = null;
		m_MapData = null;
		m_MapDisp2D = null;
		m_ConstData = null;
	}

	//============================.
	//生成.
	//============================.
	public VillageMapContBase(VillageMain vil_main, VillageMapMain parent)
	{
		// Only the two parents are stored; m_MapData, m_MapDisp2D, m_ConstData and m_ConstWorkList
		// stay null in this constructor.
		m_Main = vil_main;
		m_MapMain = parent;
	}

	//============================.
	//初期化.
	//============================.
	public virtual void ContChangeScene()
	{
		m_Main = null;
		m_MapMain = null;
		m_MapData = null;
		m_MapDisp2D = null;
		// m_ConstWorkList is cleared and dropped here, so this controller must not be updated
		// again after this call. The shared tutorial state is reset last.
		m_ConstWorkList.Clear();
		m_ConstWorkList = null;

		VillageMapContTutoParam.Initialize();
	}

	//============================.
	//メイン.
	//============================.
	public virtual void ContMain()
	{
	}

	//============================.
	//GUIメイン.
	//============================.
	public virtual void ContGuiMain()
	{
	}

	//============================.
	//背景メイン.
	//============================.
	public virtual void ContMenuBackgroundMain()
	{
	}

	//============================.
	//建設更新.
	//============================.
	protected virtual void ContConstUpdate()
	{
		//建設更新.
		int i, fin;
		// Each work entry advances its own state, then its origin cell (PosX, PosY) is queued for
		// a recheck in VillageMapCheck.
		for (i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst wk = m_ConstWorkList[i];
			wk.ContUpdate();
			VillageMapCheck.Instance.AddUpdateList(wk.PosX, wk.PosY);		//再チェック座標の追加.
		}

		//作業残りポイント計算.
		fin = 0;
		// Example: with WorkPointMax 3 and slot stats NONE, BUILD, NONE, fin counts 2, so
		// WorkPointRest becomes 2. m_ConstData needs at least WorkPointMax slots for this loop.
		for (i = 0; i < ComUser.WorkPointMax; i++)
		{
			if (m_ConstData[i].Stat == VillageMapConst.eStat.NONE) fin++;
		}
		ComUser.WorkPointRest = fin;
	}

	//============================.
	//建設開始.
	//============================.
	protected virtual void SetConstStart(int x1, int y1, bool debug)
	{
		// The position is saved first and m_SetConst starts at 0, so a case that leaves early,
		// such as POSS_BUILD or a refused tutorial tap, marks the tap as handled with no action.
		m_SubInputPosX = x1;			//入力サブ座標を保存.
		m_SubInputPosY = y1;
		m_SetConst = 0;

		switch (m_MapData.GetDevStat(x1, y1))
		{
			case eDevStat.UNREASON: //開発不可.
				// While a tutorial runs, the tap is refused unless the cell matches the required
				// kind and position. m_TutoKind NONE1 and a position of -1 mean no constraint on
				// that axis.
				if (m_TutoPlay)
				{
					// The checks run in the order kind, X, then Y, and any mismatch refuses the
					// tap with m_SetConst 0. The break leaves the whole switch, so no scene is
					// requested. The same three checks appear in the POSS_DEVELOP and facility
					// cases.
					if (m_TutoKind != eBuildKind.NONE1 && m_TutoKind != m_MapData.GetBuildKind(m_SubInputPosX, m_SubInputPosY))
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosX != -1 && m_TutoPosX != m_SubInputPosX)
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosY != -1 && m_TutoPosY != m_SubInputPosY)
					{
						m_SetConst = 0;
						break;
					}
				}
				{
					//いつでも開発できるようにしたいので処理を施設作成処理に入れ込んでる.
					eBuildKind eKind = m_MapData.GetBuildKind(x1, y1);
					// An undevelopable cell can still open the development screen when its build
					// kind has a develop parameter other than UNREASON or POSS_BUILD.
					eDevStat eStat = (eDevStat)VillageDefine.GetBuildParam(eKind, VillageDefine.eBuildItem.DEVELOP);
					if (eStat != eDevStat.UNREASON && eStat != eDevStat.POSS_BUILD)
					{
						m_SetConst = 1;
						//.開発画面へ.

						//酒場開発.
						if (m_MapData.GetBuildKind(x1, y1) == eBuildKind.WEDGE)
						{
							NextVilSceneReq = VillageMain.eVilScene.DEV_WEDGE_BEFORE;
						}
						else
						{
							NextVilSceneReq = VillageMain.eVilScene.DEV_BEFORE;
						}

						VillageMapInput.SelGroupNo = -1;

						ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
					}

					// For castle parts (CASTLE_GATE through CASTLE_LEFT_TOP) the selected
					// development position is cleared to -1 instead of being stored.
					if (eKind >= eBuildKind.CASTLE_GATE && eKind <= eBuildKind.CASTLE_LEFT_TOP)
					{
						// This selection update runs whether or not the develop screen was
						// requested above, so an undevelopable cell whose develop parameter is
						// UNREASON or POSS_BUILD still changes the selected position while
						// m_SetConst stays 0.
						VillageMapInput.SelDevPosX = -1;
						VillageMapInput.SelDevPosY = -1;
					}
					else
					{
						VillageMapInput.SelDevPosX = m_SubInputPosX;			//建設中建物座標を保存.
						VillageMapInput.SelDevPosY = m_SubInputPosY;
					}
				}
				break;
			case eDevStat.POSS_DEVELOP: //開発可能.
				// In construct mode, a developable cell keeps m_SetConst at 0 and does nothing.
				if (IsConstruct)
				{
					//建設モードでは開発しない.
					break;
				}

				// Unlike the undevelopable case, m_SetConst is raised to 1 before the tutorial
				// checks, which lower it back to 0 on a mismatch.
				m_SetConst = 1;
				if (m_TutoPlay)
				{
					if (m_TutoKind != eBuildKind.NONE1 && m_TutoKind != m_MapData.GetBuildKind(m_SubInputPosX, m_SubInputPosY))
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosX != -1 && m_TutoPosX != m_SubInputPosX)
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosY != -1 && m_TutoPosY != m_SubInputPosY)
					{
						m_SetConst = 0;
						break;
					}
				}
				//.開発画面へ.
				//酒場開発.
				if (m_MapData.GetBuildKind(x1, y1) == eBuildKind.WEDGE)
				{
					NextVilSceneReq = VillageMain.eVilScene.DEV_WEDGE_BEFORE;
				}
				else
				{
					NextVilSceneReq = VillageMain.eVilScene.DEV_BEFORE;
				}

				VillageMapInput.SelGroupNo = -1;

				VillageMapInput.SelDevPosX = m_SubInputPosX;            //建設中建物座標を保存.
				VillageMapInput.SelDevPosY = m_SubInputPosY;

				ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				break;
			case eDevStat.POSS_BUILD:   //建設可能.
				//開発は地面タッチに移動.
				break;
			case eDevStat.NOW_BUILD:    //建設中.
				// Cells under construction get no tutorial check: any tap here is accepted and
				// picks either the completion scene or the under-construction window.
				m_SetConst = 1;

				//建設終了かチェック.
				if (IsBuildComplete(m_SubInputPosX, m_SubInputPosY))
				{
					//建設終了シーンセット.
					NextVilSceneReq = VillageMain.eVilScene.FAC_COMPLETE;   //建設完了へ.
				}
				else
				{
					//建設中シーンセット.
					NextVilSceneReq = VillageMain.eVilScene.FAC_NOW_BUILD;  //工事中ウインドウへ.
				}

				// Unlike the develop cases, which select group -1, the group number of the tapped
				// cell is taken from the map data here.
				VillageMapInput.SelGroupNo = m_MapData.GetGroupNo(m_SubInputPosX, m_SubInputPosY);
				VillageMapInput.SelDevPosX = m_SubInputPosX;            //建設中建物座標を保存.
				VillageMapInput.SelDevPosY = m_SubInputPosY;

				ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				break;
			case eDevStat.FACILITIES:   //設置済み施設.
			case eDevStat.NOW_LEVELUP:  //レベルアップ中.
			case eDevStat.REPOSITION:	//再配置中.
										//グループ番号をセット.

				m_SetConst = 1;
				// The type is read before the tutorial check, because a long press below uses it
				// to refuse moving SYMBOL and TOWN buildings.
				eBuildType eType = (eBuildType)VillageDefine.GetBuildParam(m_MapData.GetBuildKind(x1, y1), VillageDefine.eBuildItem.TYPE);
				// The selection is written before the tutorial checks, so a refused tap still
				// changes SelGroupNo and SelDevPos.
				VillageMapInput.SelGroupNo = m_MapData.GetGroupNo(m_SubInputPosX, m_SubInputPosY);
				VillageMapInput.SelDevPosX = m_SubInputPosX;                //建設中建物座標を保存.
				VillageMapInput.SelDevPosY = m_SubInputPosY;

				if (m_TutoPlay)
				{
					if (m_TutoKind != eBuildKind.NONE1 && m_TutoKind != m_MapData.GetBuildKind(m_SubInputPosX, m_SubInputPosY))
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosX != -1 && m_TutoPosX != m_SubInputPosX)
					{
						m_SetConst = 0;
						break;
					}
					else if (m_TutoPosY != -1 && m_TutoPosY != m_SubInputPosY)
					{
						m_SetConst = 0;
						break;
					}
				}


				// A finished level-up or reposition takes priority over the long press, so tapping
				// a completed building always opens the completion scene first.
				if (IsConstComplete(x1, y1, VillageMapConst.eStat.LEVELUP))
				{
					//レベルアップ終了シーンセット.
					//※アップ後の終了演出なので、建設終了と同じ.
					NextVilSceneReq = VillageMain.eVilScene.FAC_COMPLETE;
					ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				}
				else if (IsConstComplete(x1, y1, VillageMapConst.eStat.REPOSITION))
				{
					//再配置終了シーンをセット.
					//※終了演出なので建設終了と同じく.
					NextVilSceneReq = VillageMain.eVilScene.FAC_COMPLETE;
					ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				}
				else if (VillageMapInput.IsMapChipTouchLong)
				{
					//施設移動タップ.
					if (eType == eBuildType.SYMBOL || eType == eBuildType.TOWN)
					{
						//エンブレムか居住区は動かせません.
						m_SetConst = 0;
						break;
					}
					// A move is also refused when the tutorial puts any limit other than NONE on
					// MAP_REPLACE, which SetTutoButtonTiming sets in its FIN_BUILD and FIN_DEVELOP
					// groups.
					if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.MAP_REPLACE) != ComTutorial.eLimitType.NONE)
					{
						//いどうボタンの禁止なら移動させない.
						m_SetConst = 0;
						break;
					}

					// The pickup cell is copied to MapChipMoveX and MapChipMoveY, and this path
					// plays MAP_PICKUP instead of MAP_TOUCH.
					NextVilSceneReq = VillageMain.eVilScene.FAC_MOVE;       //移動画面へ.
					VillageMapInput.MapChipMoveX = m_SubInputPosX;
					VillageMapInput.MapChipMoveY = m_SubInputPosY;
					ComSound.PlaySe(ComSound.eSeList.MAP_PICKUP);
				}
				else
				{
					// debug selects the in-place info mode instead of requesting the FAC_OTHER
					// scene.
					if (debug)
					{
						//施設情報画面へ.
						m_SubInputType = eSubInput.MOVE_FACILITIES;
					}
					else
					{
						//施設情報画面確認し、次の情報画面へ.
						NextVilSceneReq = VillageMain.eVilScene.FAC_OTHER;
					}
					ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				}
				break;

			case eDevStat.SCALE:		//スケール.
				// Scale cells get no tutorial check and always request DEV_SCALE_BEFORE with group
				// -1 selected.
				m_SetConst = 1;
				{
					NextVilSceneReq = VillageMain.eVilScene.DEV_SCALE_BEFORE;

					VillageMapInput.SelGroupNo = -1;

					VillageMapInput.SelDevPosX = m_SubInputPosX;
					VillageMapInput.SelDevPosY = m_SubInputPosY;

					ComSound.PlaySe(ComSound.eSeList.MAP_TOUCH);
				}
				break;
		}
	}

	//============================.
	//マップ画面タッチ更新.
	//============================.
	protected virtual void ContMainInputUpdate()
	{
		// -1 means no tap was handled this frame. It is reset before input is read so that
		// ChkNoTouch does not see a stale value.
		m_SetConst = -1;

		// A negative MapChipTouchX means no map cell is under the touch, so nothing runs and
		// m_SetConst stays -1.
		if (VillageMapInput.MapChipTouchX >= 0)
		{
			// No tap is processed while a map network request is in progress.
			if (m_Main.NetMapReq != false)
			{
				return;
			}

			// The develop state is read here only to pick the trigger; SetConstStart reads it
			// again for the same cell.
			eDevStat stat = m_MapData.GetDevStat(VillageMapInput.MapChipTouchX, VillageMapInput.MapChipTouchY);

			// Placed facilities react to a long press as well as to a release, so that moving a
			// building can start without lifting the finger. Every other cell reacts to release
			// only.
			if( stat == eDevStat.FACILITIES )
			{
				if(VillageMapInput.IsMapChipTouchLong != false)
				{
					//長押しなのでロングフラグをチェック.
					SetConstStart(VillageMapInput.MapChipTouchX, VillageMapInput.MapChipTouchY, false);
				}
				else if( VillageMapInput.IsMapChipTouchRelease != false )
				{
					SetConstStart( VillageMapInput.MapChipTouchX, VillageMapInput.MapChipTouchY, false );
				}
			}
			else
			{
				if (VillageMapInput.IsMapChipTouchRelease != false)
				{
					//リリースならOK.
					SetConstStart(VillageMapInput.MapChipTouchX, VillageMapInput.MapChipTouchY, false);
				}
			}
		}
	}

	//============================.
	//タッチ禁止判定.
	//============================.
	protected bool ChkNoTouch()
	{
		// A tap refused by SetConstStart (m_SetConst 0), or a release that hit no map chip, counts
		// as blocked, but only while TouchStateEnable is on; TouchNoProcess then decides the final
		// answer.
		bool bNo = false;
		if (VillageMapInput.TouchStateEnable)
		{
			if (m_SetConst == 0)
			{
				bNo = true;         //建設タッチ以外の処理をしない.
			}
			else
			{
				if (VillageMapInput.TouchRelease)
				{
					//マップチップ以外のリリース.
					if (VillageMapInput.MapChipTouchType == VillageMapInput.eChipTouchType.NONE)
					{
						bNo = true;
					}
				}
			}

			//空振り演出したり.
			if (bNo)
			{
				// The base TouchNoProcess returns false, so unless it is overridden ChkNoTouch
				// returns false in every case.
				bNo = TouchNoProcess();
			}
		}
		return (bNo);
	}

	/// <summary>
	/// 空振りタッチ時の挙動.
	/// </summary>
	protected virtual bool TouchNoProcess()
	{
		// Its return value becomes the result of ChkNoTouch, so an override that returns true
		// keeps the touch blocked.
		return (false);
	}

	//============================.
	//建設中建物データ番号取得.
	//============================.
	public int GetBuildData(int x1, int y1)
	{
		// Each entry covers SizeX by SizeY cells from (PosX, PosY). Example: PosX 10, PosY 5,
		// SizeX 2, SizeY 2 covers x 10 to 11 and y 5 to 6, so (11, 6) matches. Covering entries
		// whose stat is not BUILD are skipped and the scan goes on. The first match in list order
		// wins and its list index is returned; -1 means no match.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst const_data = m_ConstWorkList[i];
			for (int ri = 0; ri < const_data.SizeY; ri++)
			{
				for (int ci = 0; ci < const_data.SizeX; ci++)
				{
					if ((const_data.PosX + ci) == x1 && (const_data.PosY + ri) == y1)
					{
						if (const_data.Stat == VillageMapConst.eStat.BUILD)
						{
							return (i);
						}
					}
				}
			}
		}
		return (-1);
	}

	//============================.
	//レベルアップ中データ番号取得.
	//============================.
	public int GetLevelUpData(int x1, int y1)
	{
		// Same footprint scan as GetBuildData, matching LEVELUP entries; ChkFacilityWork uses it
		// to report a facility as working.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst const_data = m_ConstWorkList[i];
			for (int ri = 0; ri < const_data.SizeY; ri++)
			{
				for (int ci = 0; ci < const_data.SizeX; ci++)
				{
					if ((const_data.PosX + ci) == x1 && (const_data.PosY + ri) == y1)
					{
						if (const_data.Stat == VillageMapConst.eStat.LEVELUP)
						{
							return (i);
						}
					}
				}
			}
		}
		return (-1);
	}

	//============================.
	//再配置中データ番号取得.
	//============================.
	public int GetRepositionData(int x1, int y1)
	{
		// Same footprint scan as GetBuildData, matching REPOSITION entries.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst const_data = m_ConstWorkList[i];
			for (int ri = 0; ri < const_data.SizeY; ri++)
			{
				for (int ci = 0; ci < const_data.SizeX; ci++)
				{
					if ((const_data.PosX + ci) == x1 && (const_data.PosY + ri) == y1)
					{
						if (const_data.Stat == VillageMapConst.eStat.REPOSITION)
						{
							return (i);
						}
					}
				}
			}
		}
		return (-1);
	}

	//============================.
	//指定座標が建設終了したものかチェック(建設）.
	//============================.
	public bool IsBuildComplete(int x1, int y1)
	{
		return (IsConstComplete(x1, y1, VillageMapConst.eStat.BUILD));
	}

	//============================.
	//指定座標が建設終了したものかチェック(レベルアップ).
	//============================.
	public bool IsLevelupComplete(int x1, int y1)
	{
		return (IsConstComplete(x1, y1, VillageMapConst.eStat.LEVELUP));
	}

	//============================.
	//指定座標が建設終了したものかチェック(再配置).
	//============================.
	public bool IsRepositionComplete(int x1, int y1)
	{
		return (IsConstComplete(x1, y1, VillageMapConst.eStat.REPOSITION));
	}

	//============================.
	//指定座標が建設終了したものかチェック.
	//============================.
	private bool IsConstComplete(int x1, int y1, VillageMapConst.eStat stat)
	{
		// A covering entry counts only when CompAccessFg is set and its stat equals the one
		// requested. An entry with CompAccessFg false is passed over, so an unfinished build at
		// the cell gives false.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst const_work = m_ConstWorkList[i];
			for (int ri = 0; ri < const_work.SizeY; ri++)
			{
				for (int ci = 0; ci < const_work.SizeX; ci++)
				{
					if ((const_work.PosX + ci) == x1 && (const_work.PosY + ri) == y1)
					{
						if (const_work.CompAccessFg != false)
						{
							if (const_work.Stat == stat)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	//============================.
	//指定座標の建設完了情報のステータスを返す.
	//============================.
	public VillageMapConst.eStat GetConstComplete(int x1, int y1)
	{
		// Unlike IsConstComplete, this returns the stat of the first covering entry with
		// CompAccessFg set, whatever that stat is; NONE means no such entry.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst const_work = m_ConstWorkList[i];
			for (int ri = 0; ri < const_work.SizeY; ri++)
			{
				for (int ci = 0; ci < const_work.SizeX; ci++)
				{
					if ((const_work.PosX + ci) == x1 && (const_work.PosY + ri) == y1)
					{
						if (const_work.CompAccessFg != false)
						{
							return (const_work.Stat);
						}
					}
				}
			}
		}
		return (VillageMapConst.eStat.NONE);
	}

	//============================.
	//建設中建物の種類を取得.
	//============================.
	public eBuildKind GetBuildKind(int no1)
	{
		// no1 indexes m_ConstData directly and must be a valid slot. Slots not in BUILD give
		// NONE2, which ChkFacSameBuildMax then converts and compares as a build type.
		if (m_ConstData[no1].Stat == VillageMapConst.eStat.BUILD)
		{
			return (m_ConstData[no1].BuildKind);
		}
		return (eBuildKind.NONE2);
	}

	//============================.
	//指定の建設種類で建設中のものの個数を取得.
	//============================.
	public int ChkBuildTypeNum(eBuildType type)
	{
		// Scans a fixed 50 slots of m_ConstData, so the array must hold at least 50 entries.
		int wk;
		int num = 0;
		for (wk = 0; wk < 50; wk++)
		{
			// Only slots in BUILD are counted; slots in LEVELUP or REPOSITION of the same type are
			// not.
			if (m_ConstData[wk].Stat == VillageMapConst.eStat.BUILD && VillageDefine.ConvBuildKindToBuildType(m_ConstData[wk].BuildKind) == type)
			{
				num++;
			}
		}
		return (num);
	}

	//============================.
	//指定の建設種類で指定のステータスのものがある場合、有無を取得.
	//============================.
	public bool ChkBuildTypeStat(eBuildType type, VillageMapConst.eStat stat)
	{
		// Only build type and stat are compared, with no position; the first entry that matches
		// both gives true.
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst wk = m_ConstWorkList[i];
			if (VillageDefine.ConvBuildKindToBuildType(wk.BuildKind) == type && wk.Stat == stat)
			{
				return (true);
			}
		}
		return (false);
	}

	//============================.
	//指定施設リンクIDの建設中or設置済み施設が有るならそのグループ番号を取得.
	//============================.
	public int ChkConstConnectFacId(long fac_id)
	{
		// Negative ids are turned away here, so -1 comes back both for them and when no entry
		// links to the id.
		if (fac_id < 0)
		{
			//施設つながり情報ＩＤがない？.
			return (-1);
		}
		for (int i = 0; i < m_ConstWorkList.Count; i++)
		{
			VillageMapConst wk = m_ConstWorkList[i];
			if (wk.Stat != VillageMapConst.eStat.NONE)
			{
				// Each entry holds 12 linked facility ids, and all of them are compared. Entries
				// in NONE are skipped, and the first hit returns that entry's GroupNo.
				for (int ci = 0; ci < 12; ci++)
				{
					if (wk.ConnectFac[ci] == fac_id)
					{
						return (wk.GroupNo);
					}
				}
			}
		}
		return (-1);
	}


	//============================.
	//施設建設可能かフラグを取得.
	//============================.
	public uint ChkBuildPossibleFlag(eBuildKind knd, int new_lvl = 1)
	{
		int fac_no1;
		int fac_lvl;

		// The out values are thrown away; callers that need the facility number and level use the
		// overload below.
		return ChkBuildPossibleFlag(out fac_no1, out fac_lvl, knd, new_lvl);
	}

	//============================.
	//施設建設可能かフラグを取得.
	//============================.
	public uint ChkBuildPossibleFlag(out int fac_no1, out int fac_lvl, eBuildKind knd, int new_lvl = 1)
	{
		// Each failed condition sets one bit, 1 shifted by the eFacBuild value, so 0 means every
		// check passed and several reasons can be reported together.
		uint flag = (0);

		System.Func<eFacBuild, uint> CreateMask = (eFacBuild fac_build) => { return 1u << (int)fac_build; };

		int lvl = new_lvl;
		// A level of 0 or below is clamped to 1 for all table lookups, but new_lvl itself still
		// chooses the check below: 1 or more tests the level cap, and 0 or less tests the
		// same-type count.
		if (lvl < 1) lvl = 1;

		int need_okane = VillageDefine.GetFacLevelParam(knd, lvl, VillageDefine.eFacLevelItem.MATERIAL);//資材.
		int need_money = VillageDefine.GetFacLevelParam(knd, lvl, VillageDefine.eFacLevelItem.MONEY);  //お金.
		int need_lvl = VillageDefine.GetFacLevelParam(knd, lvl, VillageDefine.eFacLevelItem.NEED_SYMBOL_LVL);//シンボルレベル.

		fac_no1 = -1;
		fac_lvl = 0;

		if (new_lvl >= 1)
		{
			if (lvl > VillageDefine.GetFacLevelMax(knd))
			{
				//施設レベルが最大レベルを超えてるので不可フラグ.
				flag |= CreateMask(eFacBuild.LEVEL_MAX);
			}
		}
		if (new_lvl <= 0)
		{
			if (ChkFacSameBuildMax(knd))
			{
				//所有施設で最大数を超えてるので不可フラグ.
				flag |= CreateMask(eFacBuild.SAME_MAX);
			}
		}

		// Example: NEED_SYMBOL_LVL 3 with ComUser.SymbolLevel 2 sets NO_SYMBOL_LEVEL, while
		// SymbolLevel 3 passes because the test is strictly greater.
		if (need_lvl > ComUser.SymbolLevel)
		{
			flag |= CreateMask(eFacBuild.NO_SYMBOL_LEVEL);   //国家レベル条件を満たしていない.
		}

		// The loop runs once, for item slot 0. Parameter index 4 holds the item id and index 5 the
		// required count. A shortfall sets NO_ITEM and also bit 9+slot to mark which item is
		// missing.
		for (int wk = 0; wk < 1; wk++)
		{
			int item_id;
			int need_num;
			int wk2 = 4 + (wk * 2);
			item_id = VillageDefine.GetFacLevelParam(knd, lvl, (VillageDefine.eFacLevelItem)wk2);
			if (item_id > 0)
			{
				need_num = VillageDefine.GetFacLevelParam(knd, lvl, (VillageDefine.eFacLevelItem)(wk2 + 1));    //必要数.
				if (need_num > ComUser.GetItemNum(item_id))
				{
					flag |= CreateMask(eFacBuild.NO_ITEM);
					// With wk 0 the extra bit is 1u << 9, that is 512, alongside the NO_ITEM bit.
					flag |= CreateMask((eFacBuild)(9 + wk));
				}
			}
		}

		// Money and material use strict less-than, so holding exactly the amount needed passes.
		if (ComUser.MoneyRest < need_money)
		{
			flag |= CreateMask(eFacBuild.NO_MONEY);      //お金なし.
		}
		if (ComUser.MaterialRest < need_okane)
		{
			flag |= CreateMask(eFacBuild.NO_MATERIAL);   //資材なし.
		}

		return (flag);
	}

	//============================.
	//施設所持制限数チェック.
	//============================.
	public bool ChkFacSameBuildMax(eBuildKind knd)
	{
		// The kind is first turned into its build type, so the limit is counted per type and not
		// per kind.
		return (ChkFacSameBuildMax((eBuildType)VillageDefine.GetBuildParam(knd, VillageDefine.eBuildItem.TYPE)));
	}

	//============================.
	//施設所持制限数チェック.
	//============================.
	public bool ChkFacSameBuildMax(eBuildType type)
	{
		// Owned facilities in 64 owner slots and building entries in 50 m_ConstData slots of the
		// same type are added up, and the result is true once the total reaches fac_max.
		int fac_max = 999;       //制限数.

		int num = 0;
		int wk;
		for (wk = 0; wk < 64; wk++)
		{
			if (ComUser.GetOwnerFac(wk).BuildType == type) num++;
		}
		for (wk = 0; wk < 50; wk++)
		{
			if ((int)VillageDefine.ConvBuildKindToBuildType(GetBuildKind(wk)) == (int)type) num++;
		}
		GetFacSameBuildMax(type);
		if (num >= fac_max) return (true);
		return (false);
	}

	//============================.
	//施設所持制限数取得.
	//============================.
	public int GetFacSameBuildMax(eBuildType type)
	{
		// Reads MapFacBuildNum.m_FacBuildMax: cell [0,0] holds the column count, each later row
		// holds a build type in column 0 followed by required symbol levels, and a negative column
		// 0 ends the table. Columns are tried from the last one down to 1, values of 0 or less are
		// skipped, and the first level not above ComUser.SymbolLevel gives the limit as its column
		// index.
		int n;
		int n2;
		int n3;
		int knd_max;

		n2 = 0;
		n3 = MapFacBuildNum.m_FacBuildMax[0, 0];
		n = 1;
		while (MapFacBuildNum.m_FacBuildMax[n, 0] >= 0)
		{
			if ((int)MapFacBuildNum.m_FacBuildMax[n, 0] == (int)type)
			{
				// Example: column count 4 and row {type, 1, 3, 5} with SymbolLevel 4. Column 3
				// needs 5 and fails, column 2 needs 3 and passes, so 2 is returned. If no column
				// qualifies, n2 stays 0 and later rows of the same type are still tried; 0 comes
				// back when none qualify.
				for (knd_max = n3 - 1; knd_max > 0; knd_max--)
				{
					if (MapFacBuildNum.m_FacBuildMax[n, knd_max] <= 0)
					{
						continue;
					}
					if (MapFacBuildNum.m_FacBuildMax[n, knd_max] <= ComUser.SymbolLevel)
					{
						//必要レベルを満たしているので.
						n2 = knd_max;
						break;
					}
				}
				if (n2 != 0)
				{
					break;
				}
			}
			n++;
		}
		return (n2);
	}

	//============================.
	//施設建設に必要な素材個数を取得.
	//============================.
	public int[ , ] GetBuildNeedItem(eBuildKind knd, int new_lvl = 1)
	{
		int[ , ] need; //必要アイテム.

		// Mirrors the item loop of ChkBuildPossibleFlag: one item slot, with parameter index 4 for
		// the id and 5 for the count, and the level clamped to at least 1.
		int lvl = new_lvl;
		int need_num = 0;
		if (lvl < 1) lvl = 1;
		int i;
		for (i = 0; i < 1; i++)
		{
			int wk2 = 4 + (i * 2);
			int item_id = VillageDefine.GetFacLevelParam(knd, lvl, (VillageDefine.eFacLevelItem)wk2);
			if (item_id > 0)
			{
				need_num++;
			}
		}
		if (need_num <= 0)
		{
			//必要な素材がないので終わり.
			return (null);
		}

		// Null is returned when no item is needed; otherwise the array has need_num rows of [item
		// id, count], which with the single slot is one row.
		need = new int[need_num, 2];
		int item_n;
		i = 0;
		for (item_n = 0; item_n < 1; item_n++)
		{
			int wk2 = 4 + (item_n * 2);
			int item_id = VillageDefine.GetFacLevelParam(knd, lvl, (VillageDefine.eFacLevelItem)wk2);
			if (item_id > 0)
			{
				need[i, 1] = VillageDefine.GetFacLevelParam(knd, lvl, (VillageDefine.eFacLevelItem)(wk2 + 1));  //必要数.
				need[i, 0] = item_id;
				i++;
			}
		}
		return (need);
	}

	//============================.
	//施設が作業中かチェック.
	//============================.
	public bool ChkFacilityWork(int x1, int y1)
	{
		// Only a level-up in progress counts as work; a building or reposition entry at the cell
		// gives false.
		eBuildKind knd = m_MapData.GetBuildKind(x1, y1);
		eBuildType type = (eBuildType)VillageDefine.GetBuildParam(knd, VillageDefine.eBuildItem.TYPE);
		// Build types ordered below FAC_START are not facilities and never count as working.
		if (type < eBuildType.FAC_START) return (false);    //施設以外.

		//レベルアップがあるか.
		if (GetLevelUpData(x1, y1) >= 0) return (true);

		return (false);
	}

	//============================.
	//施設座標取得.
	//============================.
	public bool ChkFacilityPos(out int x1, out int y1, long faci_id)
	{
		// Rows and then columns are scanned from the map minimum up to, but not including, the map
		// size, and the first cell whose facility id matches wins. On a miss x1 and y1 are set to
		// 0, which is also a real cell, so callers must check the return value.
		for (int ri = m_MapData.MapMinY; ri < m_MapData.MapSizeY; ri++)
		{
			for (int ci = m_MapData.MapMinX; ci < m_MapData.MapSizeX; ci++)
			{
				if (m_MapData.GetFacId(ci, ri) == faci_id)
				{
					x1 = ci;
					y1 = ri;
					return (true);
				}
			}
		}
		x1 = 0;
		y1 = 0;
		return (false);
	}

	//============================.
	//エンブレム座標取得.
	//============================.
	public void GetSymbolPos(out int x1, out int y1)
	{
		x1 = m_SymbolPosX;
		y1 = m_SymbolPosY;
	}

	//============================.
	//エンブレム座標セット.
	//============================.
	public void SetSymbolPos(int x1, int y1)
	{
		m_SymbolPosX = x1;
		m_SymbolPosY = y1;
	}

	//============================.
	//シーン遷移予約.
	//============================.
	protected virtual void ContNextVilSceneChange()
	{
	}

	//============================.
	//画面フェードアウトが必要なシーン遷移かチェック.
	//============================.
	protected virtual bool IsFadeOutVilSceneReq()
	{
		// NextVilSceneReq is read through m_MapMain, so that must be set. The listed requests give
		// false, and any other value, including one equal to the current scene, gives true.
		bool bFade = true;
		switch (NextVilSceneReq)
		{
			case VillageMain.eVilScene.DEVELOP:
			case VillageMain.eVilScene.DEV_BEFORE:
			case VillageMain.eVilScene.DEV_WEDGE_BEFORE:
			case VillageMain.eVilScene.DEV_SCALE_BEFORE:
			case VillageMain.eVilScene.DEV_STOP:
			case VillageMain.eVilScene.FAC_BEFORE:
			case VillageMain.eVilScene.FAC_BUILD:
			case VillageMain.eVilScene.FAC_REPLACE:
			case VillageMain.eVilScene.FAC_MOVE:
			case VillageMain.eVilScene.FAC_OTHER:
			case VillageMain.eVilScene.FAC_NOW_BUILD:
			case VillageMain.eVilScene.FAC_NOW_DEVELOP:
			case VillageMain.eVilScene.FAC_COMPLETE:
			case VillageMain.eVilScene.REP_DEV:
			case VillageMain.eVilScene.REP_SCALE_DEV:
			case VillageMain.eVilScene.MOVING:
				//フェードアウトをスキップするシーンはここ.
				bFade = false;
				break;
		}
		return (bFade);
	}

	//============================.
	//アンドロイドリターンで終了できる状況判定.
	//============================.
	protected virtual bool IsAndroidFinishEnable()
	{
		// A pending back-key flag allows finishing before any of the other checks are made.
		if (ComUpdate.Instance.AndBackKeyFg)
		{
			return (true);
		}
		// The remaining checks run in a fixed order and the first blocking state gives false: the
		// enable flag, the platform, a running HTTP request, input and touch locks, open overlays,
		// the shop, and finally a scene change that is still pending.
		if (!m_AndroidFinishEnable)
		{
			return (false);
		}
		if (AppEnv.ChkAndroid() == false)
		{
			return (false);
		}
		if (URLRequestManager.Executing)
		{
			//http中は処理できない.
			return (false);
		}
		if (m_Main.MapModel.ForbidInput)
		{
			//入力禁止処理中.
			return (false);
		}
		if (m_MapDisp2D.ForbidTouch)
		{
			//入力禁止処理中.
			return (false);
		}
		if (m_MapDisp2D.IsDispNewsList)
		{
			//ニュース中.
			return (false);
		}
		if (m_MapDisp2D.IsDispBombDra)
		{
			//ドラマ入力禁止処理中.
			return (false);
		}
		if (m_MapDisp2D.IsDispMagicStoneReq)
		{
			//魔法石確認中.
			return (false);
		}
		if (m_MapDisp2D.IsDispInfoUserReq)
		{
			//ユーザー情報中.
			return (false);
		}
		if (ComUpdate.Instance.Shop.IsDisp)
		{
			//ショップ表示中.
			return (false);
		}
		if (ComUpdate.Instance.Shop.ChkShopOpen())
		{
			return (false);
		}
		// Finishing is refused while a scene change is requested but has not yet happened.
		if (NextVilSceneReq != m_Main.VilScene)
		{
			//シーン遷移確認.
			return (false);
		}
		return (true);
	}

	//============================.
	//アンドロイドリターンキー押し処理.
	//============================.
	public virtual void ContAndroidBackFinish() { }

	//============================.
	//強制モード切替要求.
	//============================.
	public void ReqModeChange()
	{
		m_ModeChange = true;
	}

	//============================.
	//強制モード切替.
	//============================.
	public virtual void ForceModeChange(bool no_switch = false)
	{
	}

	//============================.
	//ホーム画面要求.
	//============================.
	public virtual void ReqHome() { }

	//============================.
	//お知らせアラート有効.
	//============================.
	public void NoticeAlert()
	{
		m_ChkWindow = true;    //ウインドウ追加ON.
	}


	/// チュートリアル進行.
	protected eTuto m_Tuto
	{
		// Backed by a static field, so every controller instance reads and writes the same
		// progress, which lasts until ContChangeScene calls VillageMapContTutoParam.Initialize.
		get { return VillageMapContTutoParam.m_Tuto; }
		set { VillageMapContTutoParam.m_Tuto = value; }
	}

	/// チュートリアルのフラグに対応するナンバー
	protected int m_TutoNo
	{
		// Tutorial id of the current stage, also used as the row of m_TutoRange. CompChkTutoFlag
		// sets it to -1 so that the next ContTutoStartCheck sees a new stage and resets m_Tuto.
		get { return VillageMapContTutoParam.m_TutoNo; }
		set { VillageMapContTutoParam.m_TutoNo = value; }
	}

	/// チュートリアル処理ステップ
	protected int m_TutoStep
	{
		// Step of ContTutoTalkOnlyDrama: 0 starts the drama, 1 waits for it to end, and 2 is done.
		// Nothing in this class sets it back to 0.
		get { return VillageMapContTutoParam.m_TutoStep; }
		set { VillageMapContTutoParam.m_TutoStep = value; }
	}

	/// チュートリアル実行判定.
	protected bool m_TutoPlay
	{
		// Turns on the tap limits in SetConstStart, where m_TutoKind NONE1 and positions of -1
		// lift the limit on that axis.
		get { return VillageMapContTutoParam.m_TutoPlay; }
		set { VillageMapContTutoParam.m_TutoPlay = value; }
	}

	/// チュートリアルで開く施設の種類
	protected eBuildKind m_TutoKind
	{
		get { return VillageMapContTutoParam.m_TutoKind; }
		set { VillageMapContTutoParam.m_TutoKind = value; }
	}

	/// チュートリアルで操作してよい建物X座標
	protected int m_TutoPosX
	{
		get { return VillageMapContTutoParam.m_TutoPosX; }
		set { VillageMapContTutoParam.m_TutoPosX = value; }
	}

	/// チュートリアルで操作にしてよい建物Y座標
	protected int m_TutoPosY
	{
		get { return VillageMapContTutoParam.m_TutoPosY; }
		set { VillageMapContTutoParam.m_TutoPosY = value; }
	}

	/// チュートリアル開始チェック
	protected bool ContTutoStartCheck()
	{
		// Stages are tried in order and the first whose tutorial id is not cleared is used; the
		// ids checked are 0, 2 to 7, 10 and 28. Returns true when m_Tuto falls inside that stage's
		// drama range, meaning a drama should play.
		bool change = false;

		// While a clear request is pending, no new drama is started that frame.
		if (ContChkTutoFlag())
		{
			//処理中なら抜ける.
			return (false);
		}

		if (!ComTutorial.ChkTutoId(0))
		{
			// When the stage number changes, m_Tuto is reset to the end of the previous stage,
			// which equals this stage's start value.
			if (m_TutoNo != 0)
			{
				m_Tuto = eTuto.FLAG0_SRT;
				m_TutoNo = 0;
			}
			if (m_Tuto == eTuto.ID_090)
			{
				change = true;
			}
			else if (m_Tuto >= eTuto.FLAG0_SRT && m_Tuto < eTuto.FLAG1_SRT)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(2))
		{
			if (m_TutoNo != 2)
			{
				m_Tuto = eTuto.FLAG1_END;
				m_TutoNo = 2;
			}
			if (m_Tuto >= eTuto.FLAG2_SRT && m_Tuto < eTuto.FLAG2_END)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(3))
		{
			if (m_TutoNo != 3)
			{
				m_Tuto = eTuto.FLAG2_END;
				m_TutoNo = 3;
			}
			// Example: after CompChkTutoFlag leaves m_TutoNo at -1, reaching this stage sets
			// m_Tuto to FLAG2_END, which is 4 and equals FLAG3_SRT, so change is true and ID_220
			// is the drama to play.
			if (m_Tuto >= eTuto.FLAG3_SRT && m_Tuto < eTuto.FLAG3_END)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(4))
		{
			if (m_TutoNo != 4)
			{
				m_Tuto = eTuto.FLAG3_END;
				m_TutoNo = 4;
			}
			if (m_Tuto >= eTuto.FLAG4_SRT && m_Tuto < eTuto.FLAG4_END)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(5))
		{
			if (m_TutoNo != 5)
			{
				m_Tuto = eTuto.FLAG4_END;
				m_TutoNo = 5;
			}
			// Story progress lets stage 5 skip ahead. At STORY_1_6 or later, anything before
			// ID_350 jumps to ID_350. At STORY_1_5, ID_301 jumps to ID_302, and once m_Tuto is
			// already at ID_302 or later no drama plays.
			if (m_Tuto >= eTuto.FLAG5_SRT && m_Tuto < eTuto.FLAG5_END)
			{
				change = true;
				if (ComUser.StoryQuestId >= STORY_1_6)
				{
					if (m_Tuto < eTuto.ID_350)
					{
						m_Tuto = eTuto.ID_350;
					}
				}
				else if (ComUser.StoryQuestId >= STORY_1_5)
				{
					if (m_Tuto < eTuto.ID_302)
					{
						m_Tuto = eTuto.ID_302;
					}
					else
					{
						//フラグ２つ進行中.
						change = false;
					}
				}
				else
				{
					// Before STORY_1_5, only ID_301 plays, and later values in this stage wait.
					if (m_Tuto > eTuto.ID_301)
					{
						change = false;
					}
				}
			}
		}
		else if (!ComTutorial.ChkTutoId(6))
		{
			if (m_TutoNo != 6)
			{
				m_Tuto = eTuto.FLAG5_END;
				m_TutoNo = 6;
			}
			if (m_Tuto >= eTuto.FLAG6_SRT && m_Tuto < eTuto.FLAG6_END)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(7))
		{
			if (m_TutoNo != 7)
			{
				m_Tuto = eTuto.FLAG6_END;
				m_TutoNo = 7;
			}
			if (m_Tuto >= eTuto.FLAG7_SRT && m_Tuto < eTuto.FLAG7_END)
			{
				change = true;
			}
		}
		else if (!ComTutorial.ChkTutoId(10))
		{
			if (m_TutoNo != 10)
			{
				m_Tuto = eTuto.FLAG7_END;
				m_TutoNo = 10;
			}
			if (m_Tuto >= eTuto.FLAG10_SRT && m_Tuto < eTuto.FLAG10_END)
			{
				change = true;
				// FLAG7_END has the same value as ID_390 (14). When m_Play_390 is not set, m_Tuto
				// is moved to 15, and the check below then suppresses the drama, so ID_390 plays
				// only while that flag is set.
				if (m_Tuto == eTuto.FLAG7_END)
				{
					if (!VillageMapContTutoParam.m_Play_390)
					{
						m_Tuto = eTuto.FLAG7_END + 1;
					}
				}
				if (m_Tuto > eTuto.ID_390)  //＋1のため
				{
					change = false;
				}
			}
		}
		else if (!ComTutorial.ChkTutoId(28) && ComUser.StoryQuestId >= STORY_1_9)
		{
			// This stage is entered only at STORY_1_9 or later; before that no branch matches and
			// change stays false.
			if (m_TutoNo != 28)
			{
				m_Tuto = eTuto.FLAG10_END;
				m_TutoNo = 28;
			}
			if (m_Tuto >= eTuto.FLAG_CORPS_SRT && m_Tuto < eTuto.FLAG_CORPS_END)
			{
				change = true;
			}
		}

		return (change);
	}

	/// チュートリアルフラグチェック
	protected bool ContChkTutoFlag()
	{
		// Works as a two-step state machine across frames. Step 0 looks for the finish condition
		// of the first uncleared id among 2, 5, 6, 7 and 8, and step 1 sends the clear request
		// until ContAccessSetTutoClear returns true.
		bool bRet = false;
		if (m_ChkTutoFlagStep == 0)
		{
			//チュートリアルイベント用追加内容.
			if (!ComTutorial.ChkTutoId(2))
			{
				if (m_Tuto >= eTuto.FLAG2_SRT && m_Tuto < eTuto.FLAG2_END)
				{
					// The scan stops at the first match and skips null owner entries.
					for (int wk = 0; wk < ComUser.OwnerCharaNum; wk++)
					{
						OwnerChara owner = ComUser.GetOwnerChara(wk);
						// Owning character number 9 is the condition for clearing tutorial 2.
						if (owner != null && owner.CharaNo == 9)
						{
							//キャラ所持チェック
							m_ChkTutoFlagId = 2;
							m_ChkTutoFlagStep++;
							break;
						}
					}
				}
			}
			else if (!ComTutorial.ChkTutoId(5))
			{
				if (m_Tuto >= eTuto.FLAG5_SRT && m_Tuto < eTuto.FLAG5_END)
				{
					// Stage 5 clears only at STORY_1_6 or later and with more than 4 completed
					// buildings, for example 5.
					if (ComUser.StoryQuestId >= STORY_1_6 && m_MapMain.GetBuildCompNum() > 4)
					{
						//建設完了数チェック.
						m_ChkTutoFlagId = 5;
						m_ChkTutoFlagStep++;
					}
				}
			}
			else if (!ComTutorial.ChkTutoId(6))
			{
				// Tutorial 6 uses the same count test as tutorial 5, more than 4 completed
				// buildings, but with no story or m_Tuto condition.
				if (m_MapMain.GetBuildCompNum() > 4)
				{
					//施設増えたか.
					m_ChkTutoFlagId = 6;
					m_ChkTutoFlagStep++;
				}
			}
			else if (!ComTutorial.ChkTutoId(7))
			{
				//マテリアル生成したか.
				if (m_MapMain.MapContDev.MapData.GetDevelopFg(DEV_TUTO_X, DEV_TUTO_Y))
				{
					// Reached when the develop flag is set at (DEV_TUTO_X, DEV_TUTO_Y) in map data
					// read through m_MapMain.MapContDev rather than through this controller's
					// m_MapData.
					m_ChkTutoFlagId = 7;
					m_ChkTutoFlagStep++;
				}
			}
			else if (!ComTutorial.ChkTutoId(8))
			{
				//酒場建設したか.
				if (ComUser.StoryQuestId >= STORY_1_9 && ComUser.GetOwnerFacFromBuildType(eBuildType.FAC_INN) != null)
				{
					// Tutorial 8 needs STORY_1_9 or later and an owned FAC_INN facility.
					// ContTutoStartCheck has no stage for id 8, so this clear is its only handling
					// in this class.
					m_ChkTutoFlagId = 8;
					m_ChkTutoFlagStep++;
				}
			}
		}
		// bRet is taken before step 1 runs. On the frame the clear succeeds and the step drops to
		// 0, the method still returns true, which holds the callers back for one more frame.
		bRet = (m_ChkTutoFlagStep != 0);
		if (m_ChkTutoFlagStep == 1)
		{
			if (!ComTutorial.ChkTutoId(m_ChkTutoFlagId))
			{
				//終了条件が整ったのでクリア通信.
				if (ComTutorial.ContAccessSetTutoClear(m_ChkTutoFlagId))
				{
					CompChkTutoFlag();
				}
			}
			else
			{
				// The id was already cleared by some other path, so the check just resets without
				// sending anything.
				m_ChkTutoFlagStep = 0;
			}
		}
		return (bRet);
	}

	/// チュートリアルフラグチェック完了共通部.
	protected virtual void CompChkTutoFlag()
	{
		// With m_Tuto at FLAG_CORPS_END and m_TutoNo at -1, GetPlayTutoId reports nothing to play,
		// and ContTutoStartCheck re-enters the next stage at its start value.
		m_ChkTutoFlagStep = 0;
		m_Tuto = eTuto.FLAG_CORPS_END;
		m_TutoNo = -1;
	}

	/// チュートリアル更新処理.
	protected void ContTutoUpdate()
	{
		if (ContChkTutoFlag())
		{
			//処理中なら抜ける.
			return;
		}

		// Subclass update logic runs only while no clear request is pending.
		ContTutoUpdateInner();
	}
	protected virtual void ContTutoUpdateInner() { }

	/// <summary>
	/// チュートリアル更新処理兼シーンチェンジ発行処理.
	/// 現在のチュートリアルによってはシーンチェンジが発行されるため,シーンチェンジする更新処理をサブクラスで上書きしてもよい
	/// </summary>
	public virtual void ContTutoUpdateEx() { }


	/// 再生チュートリアルID取得.
	protected eTuto GetPlayTutoId()
	{
		// Example: m_TutoNo 5 with m_Tuto ID_302, value 7, lies in row 5, [6, 10), so ID_302 is
		// returned. For a row of -1, -1 such as row 8, wk < -1 never holds, so the result is
		// FLAG_CORPS_END.
		int wk = (int)m_Tuto;
		// m_TutoRange.Length counts every element of the 2D array, so shifting it right by one
		// gives the row count: 58 >> 1 = 29.
		if (m_TutoNo >= 0 && m_TutoNo < (m_TutoRange.Length >> 1))
		{
			if (wk >= m_TutoRange[m_TutoNo, 0] && wk < m_TutoRange[m_TutoNo, 1])
			{
				return (m_Tuto);
			}
		}
		// FLAG_CORPS_END is the "nothing to play" result, returned when m_TutoNo is out of range
		// or m_Tuto lies outside its row.
		return (eTuto.FLAG_CORPS_END);
	}

	/// <summary>
	/// チュートリアルドラマを開始します
	/// </summary>
	protected virtual bool PlayTutoDrama()
	{
		// This table is indexed directly by (int)m_Tuto, so it must keep one entry per eTuto value
		// below NUM, in enum order. Entry 2 belongs to ID_091 and reuses the "090" drama.
		string[] sDramaName =
		{
			"085",     //  開始挨拶.
			"090",     //  カロ来た.
			"090",	//	カロ呼んだ.
			"180",		//	フレンド一体目システム説明.
			"220",		//
			"260",     //  クエストフラグが立った。
			"301",     //  クエストが進行した。
			"302",		//２つフロアを起動.
			"350",     // キャラ強化.
			"360",			//召喚と鍛冶と施設会話.
			"365",		//住宅ランク４到達.
			"370",     //  開発素材の所持フラグが立った。
			"380",  //開発施設ドラマ.
			"385",  //開発新規に開発(鍛冶屋クリアした事）
			"390",  //開発再開始.
			"730",		//チュートリアル軍団案内.
		};

		// The drama id is the fixed prefix plus the table entry. The check against ComDrama.PlayId
		// avoids restarting a drama that is already playing.
		string tuto_num = "01_01_" + sDramaName[(int)m_Tuto];

		// m_Tuto must be below NUM, which is 16, when this runs, because sDramaName has exactly 16
		// entries.
		bool block = false;
		// Only these three dramas are started with the block flag set.
		if (sDramaName[(int)m_Tuto] == "085" ||
			sDramaName[(int)m_Tuto] == "350" ||
			sDramaName[(int)m_Tuto] == "370" )
		{
			block = true;
		}

		// Returns true only when a new drama was started. It returns false when that drama is
		// already the one playing or when DramaStart fails, and ContTutoTalkOnlyDrama then tries
		// again on its next call.
		if (ComDrama.PlayId != tuto_num)
		{
			if (ComDrama.DramaStart(tuto_num, block, (DramaVariable)null, Render2DManager.eLayer.CEN_TOP))
			{
				return true;
			}
		}

		return (false);
	}


	/// 表示なしで再生する.
	protected bool ContTutoTalkOnlyDrama()
	{
		// Each call reapplies the input, zoom and touch locks and hides the 2D display and hub,
		// then runs one step. It returns true while the drama has not finished and false from the
		// frame it ends. None of the locks are released here.
		bool bRet = true;

		m_TutoPlay = bRet;
		m_Main.MapModel.ForbidInput = true;             //全体入力禁止.
		m_Main.MapModel.ForbidZoom = true;              //ズーム拡縮禁止.
		m_MapDisp2D.ForbidTouch = true;                 //台帳やマップタッチ禁止.
		m_MapMain.MapDisp2D.SetDisp(false);             //２Ｄ表示OFF.
		m_HubDisp = false;

		switch (m_TutoStep)
		{
			case 0:
				if (PlayTutoDrama())
				{
					// If the drama does not start, the step stays at 0 and the start is tried
					// again on the next call.
					m_TutoStep++;
				}
				break;
			case 1:
				//チュートリアル会話再生終了待ち.
				if (ComDrama.IsDramaPlayEnd())
				{
					// The 2D display is restored and the scene BGM stopped only once, when the
					// drama ends. Step 2 after that just keeps the display on.
					ComDrama.DramaReset();
					m_MapMain.MapDisp2D.SetDisp(true);                      //２Ｄ表示ON.
					m_Main.SoundMain.StopBgmScene();
					m_TutoStep++;
					bRet = false;
				}
				break;
			// At step 2 each call still applies the locks above, then shows the 2D display again
			// and returns false.
			case 2:
				//通常進行.
				m_MapMain.MapDisp2D.SetDisp(true);
				bRet = false;
				break;
		}

		return (bRet);
	}

	/// ボタン制限の共通処理
	protected void ContTutoButtonLimit()
	{
		//チュートリアル進行状況によって制御するボタンを変更する
		ComTutorial.SetButLimitAll(ComTutorial.eLimitType.NONE);

		// All limits are reset to NONE first, then the first uncleared id among 0, 2, 3, 4, 5, 6
		// and 7 picks a branch. Within a branch later calls override earlier ones:
		// SetButLimitAll(OFF), then a timing group, then single buttons. In stage 0, for example,
		// FIRST sets HUB_QUEST to type 1 and the next call reopens it with NONE.
		if (!ComTutorial.ChkTutoId(0))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//設定種別変更.
			SetTutoButtonTiming(eTutoBtnTiming.FIRST, 1);
			//クエストは開放する.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, ComTutorial.eLimitType.NONE);
			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(2))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//設定種別変更.
			SetTutoButtonTiming(eTutoBtnTiming.FIRST, 1);
			//マップ酒場は開放.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_ENTER_BAR, ComTutorial.eLimitType.NONE);
			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(3))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//設定種別変更.
			SetTutoButtonTiming(eTutoBtnTiming.FIRST, 1);
			//マップ召喚は開放する.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_SUMMON, ComTutorial.eLimitType.NONE);
			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(4))     // 編成するまでは封印.
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//設定種別変更.
			SetTutoButtonTiming(eTutoBtnTiming.FIN_BLACKSMITH, 1);
			//編成開放.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_ORGANIZE, ComTutorial.eLimitType.NONE);
			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(5))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			// In stage 5 the story position picks the button set. The exploration buttons at the
			// end are set to OFF after the timing group, overriding what FIN_ORGANIZE gave them.
			if (ComUser.StoryQuestId < STORY_1_5)
			{
				if (m_Tuto <= eTuto.ID_302)
				{
					//設定種別変更.
					SetTutoButtonTiming(eTutoBtnTiming.FIN_ORGANIZE, 1);
					// The quest button is opened only while m_HubTouch is on.
					if (m_HubTouch)
					{
						//クエ入力許可.
						//(タッチ禁止要因ドラマがない時のみ)
						ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, ComTutorial.eLimitType.NONE);
					}
				}
			}
			else if (ComUser.StoryQuestId < STORY_1_6)
			{
				// Once m_Tuto is past ID_302, the organize group is given type 0, and the bar,
				// enhance and summon buttons are opened one by one.
				if (m_Tuto <= eTuto.ID_302)
				{
					//設定種別変更.
					SetTutoButtonTiming(eTutoBtnTiming.FIN_ORGANIZE, 1);
				}
				else
				{
					//設定種別変更.
					SetTutoButtonTiming(eTutoBtnTiming.FIN_ORGANIZE, 0);

					//施設会話.
					ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_ENTER_BAR, ComTutorial.eLimitType.NONE);
					//施設レベルアップ.
					ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_ENHANCE, ComTutorial.eLimitType.NONE);
					//施設内召喚.
					ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_SUMMON, ComTutorial.eLimitType.NONE);
				}
			}
			else
			{
				//建設解放.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.NONE);
				//設定種別変更.
				SetTutoButtonTiming(eTutoBtnTiming.FIN_ORGANIZE, 1);
			}

			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(6))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//設定種別変更.
			SetTutoButtonTiming(eTutoBtnTiming.FIN_ORGANIZE, 1);
			//建設封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.OFF);
			//戻る.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.NONE);
			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ACHIEVEMENT, ComTutorial.eLimitType.OFF);
		}
		else if (!ComTutorial.ChkTutoId(7))
		{
			//ホーム画面は基本的に禁止.
			ComTutorial.SetButLimitAll(ComTutorial.eLimitType.OFF);
			//マテリアルショップ禁止.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MATERIAL_SHOP, ComTutorial.eLimitType.INPUT_OFF);
			// FLAG6_END has the value 11, the same as ID_370, so this branch covers the first
			// drama of stage 7. An m_Tuto other than 11, 12 or 13 gets only the material shop and
			// exploration limits.
			if (m_Tuto == eTuto.FLAG6_END)
			{
				//魔石ショップがまだ.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, ComTutorial.eLimitType.INPUT_OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, ComTutorial.eLimitType.INPUT_OFF);
			}
			else if (m_Tuto == eTuto.ID_380)
			{
				//設定種別変更.
				SetTutoButtonTiming(eTutoBtnTiming.FIN_BUILD, 1);
				//開発施設とかへ移動可能にする.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_DEVELOP, ComTutorial.eLimitType.NONE);
			}
			else if (m_Tuto == eTuto.ID_385)
			{
				//設定種別変更.
				SetTutoButtonTiming(eTutoBtnTiming.FIN_BUILD, 1);
				//開発施設会話禁止.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.DEV_HOME, ComTutorial.eLimitType.INPUT_OFF);
			}

			//探索とかは封印.
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
			ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
		}
		else if (ComTutorial.ChkTutoId(14))
		{
			//マップ的なチュートリアルはここまで.

			if (ComUser.StoryQuestId < STORY_1_8)
			{
				//ショップ封印.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PEDDLER_SHOP, ComTutorial.eLimitType.OFF);
			}
			// Reached only when ids 0 and 2 to 7 are cleared and id 14 is cleared. If id 14 is not
			// cleared, every button keeps the NONE set at the top. Before STORY_1_9 the hub union,
			// corps, news, extra, event and exploration buttons stay off.
			if (ComUser.StoryQuestId < STORY_1_9)
			{
				//ホーム画下線解放制限.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_UNION, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_CORPS, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_NEWS, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXTRA, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EVENT, ComTutorial.eLimitType.OFF);
				//探索とかは封印.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, ComTutorial.eLimitType.OFF);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, ComTutorial.eLimitType.OFF);
			}
		}
	}

	/// ボタン制限タイミングを取得して設定する.
	/// <param name="timing">設定タイミング</param>
	/// <param name="type">受け取るタイプ</param>
	protected void SetTutoButtonTiming(eTutoBtnTiming timing, int type)
	{
		// type is cast straight to eLimitType, so it must be a defined value of that enum; the
		// callers here pass 0 or 1.
		ComTutorial.eLimitType cType = (ComTutorial.eLimitType)type;
		switch (timing)
		{
			// Each group lists every button of the one before plus more. FIN_BLACKSMITH adds
			// HUB_WEAPON. FIN_ORGANIZE adds HUB_OTHER, HUB_ORGANIZE, HOME_MAIL and the exploration
			// and gacha buttons. FIN_BUILD adds HUB_CONSTRUCT and four map info buttons.
			// FIN_DEVELOP adds HUB_DEVELOP and the material and peddler shops.
			case eTutoBtnTiming.FIRST:		// 最初と鍛冶屋開始前
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_STAMINA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PLAYER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, cType);
				break;
			case eTutoBtnTiming.FIN_BLACKSMITH:		// 鍛冶屋終了.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_WEAPON, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_STAMINA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PLAYER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, cType);
				break;
			case eTutoBtnTiming.FIN_ORGANIZE:		// 編成終了.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_OTHER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_WEAPON, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_ORGANIZE, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_STAMINA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PLAYER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAIL, cType);
				//探索など.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GACHA, cType);
				break;
			case eTutoBtnTiming.FIN_BUILD:		// 建設終了.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_OTHER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_WEAPON, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_ORGANIZE, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_STAMINA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PLAYER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAIL, cType);
				//探索など.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GACHA, cType);

				//マップ情報ボタン制限.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_STATUS, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_LEVELUP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_REPLACE, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_TIME_SHORTENING, cType);
				break;
			case eTutoBtnTiming.FIN_DEVELOP:		// 開発終了.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_OTHER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_DEVELOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_WEAPON, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_ORGANIZE, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_QUEST, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HUB_STAMINA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PLAYER, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MATERIAL_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_PEDDLER_SHOP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_MAIL, cType);
				//探索など.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_EXPEDITION, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_DAILY, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_ARENA, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.HOME_GACHA, cType);

				//マップ情報ボタン制限.
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_STATUS, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_LEVELUP, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_REPLACE, cType);
				ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_TIME_SHORTENING, cType);
				break;
		}
	}

	//============================.
	// GUI表示.
	//============================.
	public void ContTutoDebugGuiMain()
	{
	}
}
