/*
 * Turns the outcome of a finished battle into the result screen, then waits for the player's
 * choice. The owner hands in the outcome first through SetResultParam, SetBossHpStart,
 * SetBossHpNow and SetUnitPanelLayoutData, because SetResultData reads those values when InitStart
 * runs on the first frame after loading. From then on ContMain ticks the screen. ContDispUpdate
 * advances the presentation through m_DispStepReq, which takes effect one frame later. Button
 * callbacks only record an input type or a flag, which ContInputCheck, ContRetryUpdate and the
 * friend flow act on later. Leaving is signalled through BattleMain flags, and ContChangeScene
 * releases every view, so the object cannot be used afterwards.
 */
using UnityEngine;

/// <summary>
/// Result screen shown after a battle. ContMain drives it once per frame: it loads in steps, builds
/// the views once, runs the display step machine (eDispStep), then handles input, retry and friend
/// requests. Battle-type checks (CORPS, ARENA, TUTORIAL2, PARAM_TEST) switch whole blocks of the
/// screen on or off.
/// </summary>
public class BattleDisp2DResult
{
	//============================================================
	//	定数定義
	//============================================================
	private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.BOT_CEN;	//	BOTの真ン中を一番上のレイヤとする

	/// <summary>
	/// Length of each ON/OFF slide of the base and reward-list layouts. SetPlayerExpAdd also holds
	/// off for this long into UNIT_EXP. At 30 fps that is (int)(30 * 0.15) = 4 frames.
	/// </summary>
	private const float BASE_LAYOUT_ANIME_SEC = 0.15f;							//	レイアウトアニメ時間
	/// <summary>
	/// Delay before the base layout slides in. It is measured on m_CntMain in the BEFORE step, and
	/// at 30 fps (int)(30 * 0.1) gives 3 frames.
	/// </summary>
	private const float BASE_LAYOUT_START_SEC = 0.1f;							//	開始時ウェイト時間
	/// <summary>
	/// Slide time of the completion window, used when m_CompLayoutAnimStepReq changes in
	/// ContDispUpdate.
	/// </summary>
	private const float COMP_LAYOUT_ANIME_SEC = 0.1f;							//	レイアウトアニメ時間

	/// <summary>
	/// Sets the reward panel count and the stride of every per-panel enum block. Changing it
	/// requires matching changes to the eViewText, eViewImage and eViewSwf gaps.
	/// </summary>
	private const int REWARD_MAX = 10;											//	ドロップ報酬の最大
	/// <summary>
	/// Colour plates per reward panel. Indexes 0 to 2 pair with the three rows of
	/// ComBattle.CompDropItemNo and index 3 (eReward.BASIC) is the plain plate, which is why the
	/// comp loops run to REWARD_COLOR_NUM - 1.
	/// </summary>
	private const int REWARD_COLOR_NUM = 4;										//	ドロップ報酬のカラーの数

	/// <summary>
	/// Sizes m_UnitPanel and matches the five PANEL_UNIT rows of eAbLayout. SetResultData looks at
	/// the last panel (index 4) to decide whether the friend panel image is shown.
	/// </summary>
	private const int UNIT_MAX = 5;												//	パーティメンバの最大数

	/// <summary>
	/// Level fraction added per frame. At 30 fps one level takes about two-thirds of a second.
	/// </summary>
	private const float UNIT_EXP_UP_SPEED = 0.05f;								//	経験値増加速度

	/// <summary>
	/// Timing of the COMPLETE step in seconds. The notification fires at COMPLETE_DIR_SEC_START, a
	/// touch after COMPLETE_DIR_SEC_MIN ends the step, and reaching COMPLETE_DIR_SEC_MAX ends it
	/// anyway. At 30 fps these are frames 30, 45 and 150.
	/// </summary>
	private const float COMPLETE_DIR_SEC_MIN = 1.5f;							//	コンプリート演出最小時間
	private const float COMPLETE_DIR_SEC_MAX = 5.0f;							//	コンプリート演出最大時間
	private const float COMPLETE_DIR_SEC_START = 1.0f;							//	コンプリート演出開始時間

	/// <summary>
	/// Timing of the TREASURE step. Panels slide in at TREASURE_DIR_SEC_START and begin sliding out
	/// at TREASURE_DIR_SEC_MAX minus TREASURE_LAYOUT_ANIME_SEC. The step ends at
	/// TREASURE_DIR_SEC_MAX, and a touch counts only after TREASURE_DIR_SEC_MIN. At 30 fps these
	/// are frames 30, 117, 120 and 15.
	/// </summary>
	private const float TREASURE_DIR_SEC_MIN = 0.5f;							//	トレジャー演出最小時間
	private const float TREASURE_DIR_SEC_MAX = 4.0f;							//	トレジャー演出最大時間
	private const float TREASURE_DIR_SEC_START = 1.0f;							//	トレジャー演出開始時間
	private const float TREASURE_LAYOUT_ANIME_SEC = 0.1f;						//	レイアウトアニメ時間
	/// <summary>
	/// Sizes m_LayoutTreasure and m_TreasureFg, and matches the four slots that follow
	/// TREASURE_EXP, TREASURE_BOX and eAbLayout.TREASURE. ContTreasureDisp writes one slot per
	/// cleared treasure, so at most four cleared entries fit.
	/// </summary>
	private const int TREASURE_MAX = 4;											//	トレジャー取得数MAX

	/// <summary>
	/// In PLAYER_LEVELUP_WAIT the level-up logo starts its exit animation exactly on this frame
	/// count unless a touch came first. That is frame 120 at 30 fps.
	/// </summary>
	private const float PLAYER_LOGO_WAIT_SEC = 4.0f;							//	レベルアップロゴのウェイト開始時間

	private const float BOSS_HP_DIR_SEC = 1.0f;									//	演出時間

	/// <summary>
	/// Per-frame step of the arena count-up. Example: 250 points take 25 frames.
	/// </summary>
	private const int ARENA_ADD_POINT = 10;										//	ポイント加算単位
	/// <summary>
	/// Per-frame step of the arena rank count-down toward ArenaResultRank. Example: old rank 20 and
	/// new rank 17 take three frames and show 19, 18, 17.
	/// </summary>
	private const int ARENA_ADD_RANK = 1;										//	ランク変動単位

	//----------------------------------------------------
	//	表示レアサムネのタイプ数
	//----------------------------------------------------
	private const int RARE_ICON_TYPE_NUM = 5;

	//============================================================
	//	キャッシュ
	//============================================================
	FontObject.PrefabObject m_PrefabFont;						//	フォントプレハブ

	//============================================================
	//	パラメータ
	//============================================================
	BattleDisp2DMain					m_Disp2DMain;					//	親クラス
	/// <summary>
	/// Continue-offer animation. ContContinueUpdate ticks it with ContMain while in POPUP2 and
	/// calls SetFinish once the player decides.
	/// </summary>
	BattleDisp2DContinue				m_Disp2DContinue;				//	コンティニュー演出
	/// <summary>
	/// One panel per party slot, built in the constructor with this screen as parent and its own
	/// index. InitFlashData attaches each panel's root under the matching PANEL_UNIT row of the
	/// base layout.
	/// </summary>
	BattleDisp2DResultUnitPanel[]		m_UnitPanel;					//	ユニットパネル
	/// <summary>
	/// Continue request. ContContinueUpdate sends it in ACCESS1 and polls it every frame in
	/// ACCESS2.
	/// </summary>
	BattleNetContinue					m_NetContinue;					//	通信クラス(コンティニュー)
	/// <summary>
	/// Friend request. ContFriendReqUpdate sends it after a yes in its WAIT step and polls it every
	/// frame in ACCESS.
	/// </summary>
	ComNetReqFriendRequest				m_NetReqFriendRequest;			//	通信クラス(フレンド申請)

	//============================================================
	//	layout
	//============================================================
	Layout[]					m_LayoutBase;					//	フォント系
	/// <summary>
	/// Ten copies of one reward sub-layout, one per reward slot. SetResultData adds the used ones
	/// to m_ViewScroll and stacks them by height.
	/// </summary>
	Layout[]					m_LayoutRewardPanel;			//	報酬リスト表示
	/// <summary>
	/// Indexed by eLayoutBaseAnime, like m_LayoutBase and m_LayoutCompWindow. Only MAIN is drawn.
	/// OFF and ON are pose copies, and MAIN takes over their animation when the matching step
	/// request changes.
	/// </summary>
	Layout[]					m_LayoutRewardList;				//	報酬リスト表示
	Layout[]					m_LayoutCompWindow;				//	コンプリート演出表示
	/// <summary>
	/// The first index is the treasure slot (0 to TREASURE_MAX - 1) and the second is
	/// eLayoutBaseAnime.
	/// </summary>
	Layout[][]					m_LayoutTreasure;				//	トレジャー達成演出表示
	/// <summary>
	/// Premium-currency counter and its add button. It is attached under the MAG_STONE row and
	/// shown only outside CORPS battles.
	/// </summary>
	Layout						m_LayoutMagStone;				//	マグストン表示

	//----------------------------------------------------
	//	UI
	//----------------------------------------------------
	UICManager					m_UicManager;					//	UIC管理
	/// <summary>
	/// Indexed by eViewButton. Each entry binds a button id to a ReleaseIn callback and is
	/// registered with m_UicManager. ContButtonUpdate switches IsEnable on every frame.
	/// </summary>
	BaseUIC[]					m_BaseUic;						//	UIC
	/// <summary>
	/// Indexed by eAbLayout. Setting enabled on an entry shows or hides a whole block, which is how
	/// battle types switch parts of the screen on and off.
	/// </summary>
	AbsoluteLayout[]			m_AbLayout;						//	アブ部品
	TextView[]					m_ViewText;						//	テキスト
	ImageView[]					m_ViewImage;					//	画像
	/// <summary>
	/// Indexed as [reward slot, colour plate], with the colour order taken from box_open_name in
	/// InitFlashData.
	/// </summary>
	ImageView[,]				m_ViewImageReward;				//	報酬リストアイコン
	/// <summary>
	/// Indexed by eViewSwf. The reward rarity effects occupy indexes 13 to 62, in blocks of
	/// REWARD_MAX per rarity.
	/// </summary>
	SwfView[]					m_ViewSwf;						//	SWF
	ImageButton[]				m_ViewButton;					//	ボタン

	//----------------------------------------------------
	//	テクスチャ
	//----------------------------------------------------
	UvData_And_Texture[]		m_TexUVDataUnitRare;			//	ユニットパネルレア画像
	/// <summary>
	/// Six stamina images, one per displayed rest value from 0 to 5. In the arena, InitFlashData
	/// fills it from the arena image set instead.
	/// </summary>
	UvData_And_Texture[]		m_TexUVDataStaminaIcon;			//	スタミナアイコン
	/// <summary>
	/// Four box images in each array, indexed by eTexList. Comp icons are picked by comp colour and
	/// treasure icons by the treasure's COLOR value.
	/// </summary>
	UvData_And_Texture[]		m_TexUVDataCompIcon;			//	コンプリート画像
	UvData_And_Texture[]		m_TexUVDataTreasureIcon;		//	トレジャー画像

	//----------------------------------------------------
	//	テクスチャ
	//----------------------------------------------------
	TexUVList					m_TexUVListManagerBase;			//	マネージャが持つテクスチャ用
	TexUVList					m_TexUVListBase;				//	自分が持つテクスチャ用

	//----------------------------------------------------
	//	スクロールビュー
	//----------------------------------------------------
	ScrollView					m_ViewScroll;					//	スクロールビュー

	//----------------------------------------------------
	//	スプライトアニメ
	//----------------------------------------------------
	SpriteAnime[]				m_SpAnime1;						//	スプライトアニメ
	/// <summary>
	/// Holds the single boss HP meter animation, set up only in CORPS battles. m_SpAnime1 above
	/// holds the 50 reward rarity animations, one per eViewSwf slot from REWARD_A_RARE5.
	/// </summary>
	SpriteAnime[]				m_SpAnime2;						//	スプライトアニメ

	//============================================================
	//	ラベル
	//============================================================
	eInputType					m_InputType;					//	入力タイプ
	/// <summary>
	/// Retry popup flow, advanced once per frame by ContRetryUpdate. Any value other than NONE
	/// blocks button input in ContMain.
	/// </summary>
	eRetryStep					m_RetryStep;					//	再戦ステップ
	/// <summary>
	/// Continue popup flow. It goes back to INIT whenever ContContinueUpdate reports that the flow
	/// has ended.
	/// </summary>
	eContinueStep				m_ContinueStep;					//	続けるステップ
	/// <summary>
	/// Friend request flow. InitStart sets it to INIT and reaching NONE ends it.
	/// </summary>
	eFriendStep					m_FriendStep;					//	フレンド申請ステップ
	/// <summary>
	/// Current presentation step. Only ContDispUpdate (by copying m_DispStepReq) and SetFinish
	/// write it.
	/// </summary>
	eDispStep					m_DispStep;						//	表示ステップ
	/// <summary>
	/// Requested next step. Step handlers and ContInputCheck write it, and the switch happens at
	/// the start of the next ContDispUpdate.
	/// </summary>
	eDispStep					m_DispStepReq;					//	表示ステップ
	long						m_TotalDamage;					//	総ダメージ数
	float[]						m_PlayerLevelPer;				//	プレイヤーレベルの現在割合
	float[]						m_BossHpPer;					//	ボス用のHPメーター
	/// <summary>
	/// Touch Y from the previous frame while the reward list is dragged, so each frame scrolls by
	/// the difference.
	/// </summary>
	float						m_TouchOldY;					//	スクロールの準備
	/// <summary>
	/// Raw boss HP values indexed by eBossHpItem. SetBossHpStart and SetBossHpNow fill them, and
	/// SetResultData turns them into ratios.
	/// </summary>
	int[]						m_BossHp;						//	ボスのHP

	//----------------------------------------------------
	//	カウンタ
	//----------------------------------------------------
	int							m_CntMain;						//	メインカウンタ
	/// <summary>
	/// Number of reward panels actually shown. ContInputCheck allows drag scrolling only when it is
	/// above 3.
	/// </summary>
	int							m_DropRewardNum;				//	報酬数
	/// <summary>
	/// Step 0 loads textures and steps 1 to 5 prepare the unit panels. The next call finishes
	/// loading and resets the step to 0.
	/// </summary>
	int							m_DataLoadStep;					//	ロードステップ
	/// <summary>
	/// Arena point count-up. m_ArenaPoint is the shown value and m_ArenaPointMax its target; the
	/// value grows by ARENA_ADD_POINT per frame.
	/// </summary>
	int							m_ArenaPoint;					//	ランク変更演出用
	int							m_ArenaPointMax;				//	ランク変更演出用
	/// <summary>
	/// Arena ranks. m_ArenaRank1 is the rank before this battle, and m_ArenaRank2 is the shown
	/// value that counts down to ArenaResultRank.
	/// </summary>
	int							m_ArenaRank1;					//	ランク変更演出用
	int							m_ArenaRank2;					//	ランク変更演出用
	int							m_ArenaChainBonus;				//	連勝ボーナス点
	int							m_ArenaTimeBonus;				//	時間ボーナス点

	//----------------------------------------------------
	//	フラグ
	//----------------------------------------------------
	bool[]						m_SwfDispFg;					//	SWF表示するかどうかのフラグ
	/// <summary>
	/// One flag per treasure slot: whether ContTreasureDisp filled the slot and must animate it.
	/// </summary>
	bool[]						m_TreasureFg;					//	トレジャーの存在フラグ
	/// <summary>
	/// Set by the first InitStart so that the views are built only once.
	/// </summary>
	bool						m_InitFg;						//	初期化フラグ
	/// <summary>
	/// True when SetResultData finds all three comp slots settled and at least one obtained this
	/// time. It enables the COMPLETE step and the treasure box.
	/// </summary>
	bool						m_CompNewFg;					//	コンプリート新規取得フラグ
	bool						m_DropRewardScrollFg;			//	報酬スクロールしている
	/// <summary>
	/// Keeps further touches from restarting the logo's exit animation while it plays.
	/// </summary>
	bool						m_PlayerLogoSkipFg;				//	プレイヤーロゴのスキップフラグ
	bool						m_UnitLevelUpSeFg;				//	ユニットのレベルアップ演出でSE出力したかフラグ
	/// <summary>
	/// Makes ContBeforeResultRelease run only once, although load step 0 may repeat for several
	/// frames.
	/// </summary>
	bool						m_LowResultReleaseFg;			//	メモリ不足のためリザルトを一部開放
	/// <summary>
	/// Set when ContLoadData finishes. Until then ContMain does nothing but load.
	/// </summary>
	bool						m_LoadFg;						//	ロードフラグ
	/// <summary>
	/// Set by the CORPS button. SetFinish then points the village at the corps screen.
	/// </summary>
	bool						m_NextCorpsFg;					//	このリザルトが終った後にコープスに戻る
	/// <summary>
	/// Set by ContFirstRewardWait for quests 1001001 and 1001007 respectively, and read by the
	/// tutorial steps that follow.
	/// </summary>
	bool						m_TutoFirstRewardFg;			//	チュートリアル解説演出発生フラグ
	bool						m_TutoStaminaHintFg;			//	スタミナ解説演出発生フラグ
	/// <summary>
	/// False when no further arena match is allowed, which keeps the NEXT button greyed out.
	/// </summary>
	bool						m_ArenaNextButtonFg;			//	アリーナの次へボタンが押せるかのフラグ
	/// <summary>
	/// Set when the arena period check fails, so that the retry popup shows only the ban notice.
	/// </summary>
	bool						m_ArenaNextBanFg;				//	アリーナの期間外でリトライできないフラグ

	/// <summary>
	/// Base draw layer. The reward list, reward panels, comp window and treasures use the layer
	/// just below it.
	/// </summary>
	Render2DManager.eLayer		m_Layer = LAYER_BASE_MAIN;		//	描画レイヤ

	/// <summary>
	/// Each pair below holds a current pose and a requested pose. When they differ, the owning
	/// update copies the request, restarts the layout animation toward that pose, and keeps
	/// updating the animation every frame.
	/// </summary>
	eLayoutBaseAnime			m_BaseLayoutAnimStep = eLayoutBaseAnime.OFF;		//	レイアウトアニメステップ
	eLayoutBaseAnime			m_BaseLayoutAnimStepReq = eLayoutBaseAnime.OFF;		//	レイアウトアニメリクエスト

	eLayoutBaseAnime			m_CompLayoutAnimStep = eLayoutBaseAnime.OFF;		//	レイアウトアニメステップ
	eLayoutBaseAnime			m_CompLayoutAnimStepReq = eLayoutBaseAnime.OFF;		//	レイアウトアニメリクエスト

	eLayoutBaseAnime			m_TreasureLayoutAnimStep = eLayoutBaseAnime.OFF;	//	トレジャーレイアウトアニメステップ
	eLayoutBaseAnime			m_TreasureLayoutAnimStepReq = eLayoutBaseAnime.OFF;	//	レイアウトアニメリクエスト

	/// <summary>
	/// Stays -1 until SetResultParam runs. SetResultData reads 0 as a win and 2 as a draw, and
	/// treats any other value as a loss.
	/// </summary>
	int							m_ResultWinTeam = -1;			//	戦闘結果(リザルト画面に渡ってきた値をそのまま保持)
	/// <summary>
	/// Frame counter within the current display step. A step change sets it to -1, and AddCount
	/// makes it 0 on the step's first frame.
	/// </summary>
	int							m_CntDispStep = -1;				//	表示カウンタ

	//============================================================
	//	コンストラクタ
	//============================================================
	public BattleDisp2DResult( BattleDisp2DMain parent )
	{
		// Only allocates arrays and empty objects; no XML or texture is read here. That happens
		// through ContLoadData and InitFlashData once ContMain starts running.
		m_Disp2DMain = parent;
		m_Disp2DContinue = new BattleDisp2DContinue();
		m_UnitPanel = new BattleDisp2DResultUnitPanel[UNIT_MAX];
		m_NetContinue = new BattleNetContinue();
		m_NetReqFriendRequest = new ComNetReqFriendRequest();
		m_LayoutBase = new Layout[(int)eLayoutBaseAnime.NUM];
		m_LayoutRewardPanel = new Layout[REWARD_MAX];
		m_LayoutRewardList = new Layout[(int)eLayoutBaseAnime.NUM];
		m_LayoutCompWindow = new Layout[(int)eLayoutBaseAnime.NUM];
		m_LayoutTreasure = new Layout[TREASURE_MAX][];
		m_LayoutMagStone = new Layout();
		m_UicManager = new UICManager();
		m_BaseUic = new BaseUIC[(int)eViewButton.NUM];
		m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];
		m_ViewText = new TextView[(int)eViewText.NUM];
		m_ViewImage = new ImageView[(int)eViewImage.NUM];
		m_ViewImageReward = new ImageView[REWARD_MAX, REWARD_COLOR_NUM];
		m_ViewSwf = new SwfView[(int)eViewSwf.NUM];
		m_ViewButton = new ImageButton[(int)eViewButton.NUM];
		// These sizes match the name tables in InitFlashData: seven rarity plates and six stamina
		// images.
		m_TexUVDataUnitRare = new UvData_And_Texture[7];
		m_TexUVDataStaminaIcon = new UvData_And_Texture[6];
		m_TexUVDataCompIcon = new UvData_And_Texture[(int)eTexList.NUM];
		m_TexUVDataTreasureIcon = new UvData_And_Texture[(int)eTexList.NUM];
		m_TexUVListManagerBase = new TexUVList();
		m_TexUVListBase = new TexUVList();
		// REWARD_MAX * RARE_ICON_TYPE_NUM = 50, the same as eViewSwf.NUM - REWARD_A_RARE5 (63 -
		// 13), so animation entry n drives view REWARD_A_RARE5 + n.
		m_SpAnime1 = new SpriteAnime[REWARD_MAX * RARE_ICON_TYPE_NUM];
		m_SpAnime2 = new SpriteAnime[(int)eSpAnime2.NUM];
		// Player level entries, indexed by ePlayerExp (old, now, simulated), each a level plus a
		// fraction.
		m_PlayerLevelPer = new float[3];
		m_BossHpPer = new float[2];
		m_BossHp = new int[(int)eBossHpItem.NUM];
		m_SwfDispFg = new bool[(int)eViewSwf.NUM];
		m_TreasureFg = new bool[TREASURE_MAX];

		for( int i = 0; i < m_UnitPanel.Length; i++ )
		{
			// Each panel receives this screen, the base layer and its slot index from 0 to 4.
			m_UnitPanel[i] = new BattleDisp2DResultUnitPanel( this, m_Layer, i );
		}

		for( int i = 0; i < m_LayoutBase.Length; i++ )
		{
			m_LayoutBase[i] = new Layout();
		}

		for( int i = 0; i < m_LayoutRewardPanel.Length; i++ )
		{
			m_LayoutRewardPanel[i] = new Layout();
		}

		for( int i = 0; i < m_LayoutRewardList.Length; i++ )
		{
			m_LayoutRewardList[i] = new Layout();
		}

		for( int i = 0; i < m_LayoutCompWindow.Length; i++ )
		{
			m_LayoutCompWindow[i] = new Layout();
		}

		for( int i = 0; i < m_LayoutTreasure.Length; i++ )
		{
			m_LayoutTreasure[i] = new Layout[(int)eLayoutBaseAnime.NUM];
			for( int j = 0; j < m_LayoutTreasure[i].Length; j++ )
			{
				m_LayoutTreasure[i][j] = new Layout();
			}
		}

		for( int i = 0; i < m_SpAnime1.Length; i++ )
		{
			m_SpAnime1[i] = new SpriteAnime();
		}

		for( int i = 0; i < m_SpAnime2.Length; i++ )
		{
			m_SpAnime2[i] = new SpriteAnime();
		}

		// One font prefab is shared by the base, comp window, treasure and reward panel layouts.
		m_PrefabFont = SystemManager.Instance.FontPrefab;
		// NEXT starts out usable. SetResultData clears this flag when the arena allows no further
		// match.
		m_ArenaNextButtonFg = true;
		m_ArenaNextBanFg = false;
	}

	//============================================================
	//	プロパティ
	//============================================================
	public BattleDisp2DMain Disp2DMain { get{ return m_Disp2DMain; } }
	public TexUVList TexUVListManagerBase { get{ return m_TexUVListManagerBase; } }
	public TexUVList TexUVListBase { get{ return m_TexUVListBase; } }
	public UvData_And_Texture[] TexUVDataUnitRare { get{ return m_TexUVDataUnitRare;} }
	public int ResultWinTeam { get{ return m_ResultWinTeam; } }				//	戦闘結果

	public long TotalDamage
	{
		get { return m_TotalDamage;}										// 取得
		set { m_TotalDamage = value;}										// 設定		
	}
	public bool UnitLevelUpSeFg
	{
		set{ m_UnitLevelUpSeFg = value;}									//	設定
		get{ return m_UnitLevelUpSeFg;}										//	取得
	}
	//------------------------------------------------------------
	/*!
	@brief	シーン切り替え時の解放処理を行う
	*/
	//------------------------------------------------------------
	public void ContChangeScene()
	{
		// Tears down in dependency order: unit panels first, then SetFinish, then animations and
		// layouts, then the references themselves. Afterwards every array is null, so no other
		// method of this object may be called.
		for( int i = 0; i < m_UnitPanel.Length; i++ )
		{
			m_UnitPanel[i].ContChangeScene();
		}

		// SetFinish still walks m_UnitPanel and draws three MAIN layouts, so it has to run before
		// those are destroyed and nulled.
		SetFinish();

		for( int i = 0; i < m_SpAnime1.Length; i++ )
		{
			m_SpAnime1[i].Delete();
			m_SpAnime1[i] = null;
		}

		for( int i = 0; i < m_SpAnime2.Length; i++ )
		{
			m_SpAnime2[i].Delete();
			m_SpAnime2[i] = null;
		}

		for( int i = 0; i < m_LayoutBase.Length; i++ )
		{
			m_LayoutBase[i].Destroy();
			m_LayoutBase[i].ClearList();
			m_LayoutBase[i] = null;
		}

		for( int i = 0; i < m_LayoutRewardPanel.Length; i++ )
		{
			m_LayoutRewardPanel[i].Destroy();
			m_LayoutRewardPanel[i].ClearList();
			m_LayoutRewardPanel[i] = null;
		}

		for( int i = 0; i < m_LayoutCompWindow.Length; i++ )
		{
			m_LayoutCompWindow[i].Destroy();
			m_LayoutCompWindow[i].ClearList();
			m_LayoutCompWindow[i] = null;
		}

		for( int i = 0; i < m_LayoutRewardList.Length; i++ )
		{
			m_LayoutRewardList[i].Destroy();
			m_LayoutRewardList[i].ClearList();
			m_LayoutRewardList[i] = null;
		}

		for( int i = 0; i < m_LayoutTreasure.Length; i++ )
		{
			for( int j = 0; j < m_LayoutTreasure[i].Length; j++ )
			{
				m_LayoutTreasure[i][j].Destroy();
				m_LayoutTreasure[i][j].ClearList();
				m_LayoutTreasure[i][j] = null;
			}
			m_LayoutTreasure[i] = null;
		}

		// The premium-currency layout is a single object rather than an array entry, so it is
		// released on its own.
		m_LayoutMagStone.Destroy();
		m_LayoutMagStone.ClearList();

		m_UicManager.Clear();

		m_UnitPanel = null;
		m_LayoutBase = null;
		m_LayoutRewardPanel = null;
		m_LayoutRewardList = null;
		m_LayoutCompWindow = null;

		m_LayoutMagStone = null;
		m_LayoutTreasure = null;
		m_UicManager = null;
		m_BaseUic = null;
		m_AbLayout = null;
		m_ViewText = null;
		m_ViewImage = null;
		m_ViewImageReward = null;
		m_ViewSwf = null;
		m_ViewButton = null;
		m_TexUVDataUnitRare = null;
		m_TexUVDataStaminaIcon = null;
		m_TexUVDataCompIcon = null;
		m_TexUVDataTreasureIcon = null;
		m_TexUVListBase = null;
		m_ViewScroll = null;
		m_SpAnime1 = null;
		m_SpAnime2 = null;
		m_PlayerLevelPer = null;

		m_Disp2DContinue = null;

		m_SwfDispFg = null;
		m_TreasureFg = null;

		// Drops the result texture pack by path once nothing here refers to it any more.
		ResourceManager.Instance.UnloadAsset( "Layout/tex/result_pack" );
	}
	//------------------------------------------------------------
	/*!
	@brief	開始時セット
	*/
	//------------------------------------------------------------
	public void InitStart()
	{
		//-----------------------------------------------------
		//	メインループ初回
		//-----------------------------------------------------
		if( !m_InitFg )
		{
			//-------------------------------------------------
			//	ゴミ回収
			//-------------------------------------------------
			UnityTool.GC_Collect( GetType().FullName, true );

			//-------------------------------------------------
			//	フラッシュ初期化
			//-------------------------------------------------
			InitFlashData();
		}

		//-----------------------------------------------------
		//	初期化
		//-----------------------------------------------------
		m_InitFg = true;

		//-----------------------------------------------------
		//	情報初期化
		//-----------------------------------------------------
		m_InputType = eInputType.NONE;

		// m_InitFg guards only the view building. The resets below and SetResultData run on every
		// call. Because SetFinish puts m_CntMain back to 0, a ContMain after SetFinish calls
		// InitStart again.
		m_FriendStep = eFriendStep.INIT;

		m_DropRewardScrollFg = false;

		// Both level-up visuals start hidden. SetPlayerExpAdd shows them when the simulated level
		// crosses a whole number.
		m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsDisp = false;
		m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.IsDisp = false;

		//-----------------------------------------------------
		//	データ設定
		//-----------------------------------------------------
		SetResultData();
	}
	//------------------------------------------------------------
	/*!
	@brief	終了させる
	*/
	//------------------------------------------------------------
	public void SetFinish()
	{
		// Stops every unit panel, then returns the step machine and the input state to their
		// starting values.
		for( int i = 0; i < m_UnitPanel.Length; i++ )
		{
			m_UnitPanel[i].SetFinish();
		}

		m_DispStep = eDispStep.BEFORE;
		m_DispStepReq = eDispStep.BEFORE;

		m_InputType = eInputType.NONE;

		// With the main counter back at 0, the next ContMain runs InitStart again and BEFORE waits
		// out its start delay once more.
		m_CntMain = 0;

		//-----------------------------------------------------
		//	画面を閉じる(ContMain はもう描かないので、非表示で一度描いて文字とボタンを消す)
		//-----------------------------------------------------
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SetDisp( false );
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SetDisp( false );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SetDisp( false );
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].Draw();
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].Draw();
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].Draw();

		//-----------------------------------------------------
		//	コープス続行専用の設定
		//-----------------------------------------------------
		if( m_NextCorpsFg )
		{
			// Runs only when the CORPS button was used. It clears the ruin backup data, sets its
			// route to BATTLE, and sets the village's battle scene to BTL_RUIN.
			VillageBtlRuinBackupParam.Instance.Reset();
			VillageBtlRuinBackupParam.Instance.m_RouteId = VillageBtlRuinMain.eROUTE.BATTLE;
			VillageMain.VilSceneBattleSt = VillageMain.eVilScene.BTL_RUIN;
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	データ読み込み
	*/
	//------------------------------------------------------------
	bool ContLoadData()
	{
		// Called every frame from ContMain until m_LoadFg is set. Each call does at most one step,
		// and the method returns true only on the call that finishes.
		switch( m_DataLoadStep )
		{
		case 0:
			//----------------------------------------------------
			//	メモリ不足
			//----------------------------------------------------
			if( ComUpdate.Instance.LowTextureFg )				//	LOW用フラグ
			{
				// In low-texture mode the battle's own resources are released before the result
				// textures are loaded.
				if( !m_LowResultReleaseFg )
				{
					m_Disp2DMain.BattleMain.ContBeforeResultRelease();
					m_LowResultReleaseFg = true;
				}
			}

			//-----------------------------------------------------
			//	マネージャのテクスチャ
			//-----------------------------------------------------
			if( !m_Disp2DMain.BattleMain.Load.ContTexOtherLoad(1) )
			{
				// Step 0 repeats every frame until the battle loader reports the other textures
				// ready, and nothing after this point runs before then.
				return false;
			}

			//-----------------------------------------------------
			//	自分が持つテクスチャ
			//-----------------------------------------------------
			TextureChain chain = TextureChain.CreateTextureChain( AssetBundleData.InitData( "result_pack", (string)null ) );
			m_TexUVListBase.InitTex( "Layout/tex/result_pack_uvlist", chain );

			//-----------------------------------------------------
			//	マネージャのテクスチャ
			//-----------------------------------------------------
			m_TexUVListManagerBase.InitTex( "Layout/tex/result_pack_uvlist", chain );

			//-----------------------------------------------------
			//	マネージャのテクスチャ
			//-----------------------------------------------------
			m_TexUVListManagerBase.InitTex( "Layout/tex/common_num_pack_uvlist", ComDisp2DMain.Instance.TexNumber );

			//-----------------------------------------------------
			//	ハイ終了
			//-----------------------------------------------------
			m_DataLoadStep++;	
			// Doing one step per frame spreads the loading over several frames.
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			//----------------------------------------------------
			//	ユニットパネル
			//----------------------------------------------------
			{
				// Steps 1–5 map to panels 0–4. A step beyond the panel count still advances.
				int index = m_DataLoadStep - 1;
				if( index < m_UnitPanel.Length )
				{
					//-------------------------------------------------	
					//	フラッシュ初期化
					//-------------------------------------------------	
					m_UnitPanel[index].InitFlashData();					//	ユニットパネルのFlash初期化
				}

				//-----------------------------------------------------
				//	ハイ次
				//-----------------------------------------------------
				m_DataLoadStep++;
			}
			break;

		// Reached on the call after step 5. Resetting the step lets a later load start again from
		// 0.
		default:
			//-----------------------------------------------------
			//	最後の処理
			//-----------------------------------------------------
			m_DataLoadStep = 0;
			m_LoadFg = true;
			return true;
		}

		return false;
	}
	//------------------------------------------------------------
	/*!
	@brief	フラッシュ用アニメのリストを作成
	*/
	//------------------------------------------------------------
	private void InitFlashData()
	{
		// Builds every view once, during the first InitStart after loading. It reads the layout
		// XML, binds the loaded textures, looks views up by id into the indexed arrays, sets up
		// animations and button callbacks, and then frees unused assets. The name tables below are
		// positional: row i fills array slot i, so their order must match the enums at the end of
		// the class.
		int eff_num;

		//----------------------------------------------------
		//	スプライトアニメマネージャ
		//----------------------------------------------------
		SpriteAnimeManager tSpAnimeManager = new SpriteAnimeManager();
		
		//----------------------------------------------------
		//	テキストの名前
		//----------------------------------------------------
		string[,] layout_name =
		{
			{ null			, "tx_pl_name"			},		//	LEADER_NAME
			{ null			, "tx_lv_num"			},		//	LEADER_LEVEL
			{ null			, "stage_reward_gold"	},		//	REWARD_MONEY
			{ null			, "time_to_heal_txt"	},		//	STAMINA_TIME
			{ null			, "tx_stamina_stock"	},		//	STAMINA_ITEM
			{ null			, "tx_result_guide"		},		//	DROP_ITEM_RES
			{ null			, "tx_result_total_dm"	},		//	TOTAL_DAMAGE
			{ "btn_retry"	, "tx_result_cost"		},		//	RETRY_STAMINA
			{ "btn_chain"	, "tx_result_cost"		},		//	NEXT_STAMINA
			{ null			, "tx_left_time"		},		//	TIME_LEFT
			{ null			, "tx_result_corps_pt_hd"	},	//	CORPS_POINT1
			{ null			, "tx_result_corps_pt"	},		//	CORPS_POINT2
			{ null			, "tx_num_chain"		},		//	ARENA_CHAIN
			{ null			, "cap_rank"			},		//	ARENA_ITEM1
			{ null			, "cap_get"				},		//	ARENA_ITEM2
			{ null			, "cap_subtotal"		},		//	ARENA_ITEM3
			{ null			, "cap_all"				},		//	ARENA_ITEM4
			{ null			, "cap_chain_bonus"		},		//	ARENA_ITEM5
			{ null			, "cap_time_bonus"		},		//	ARENA_ITEM6
			{ null			, "tx_num_rank2"		},		//	ARENA_ITEM7
			{ null			, "tx_num_rank"			},		//	ARENA_RESULT1
			{ null			, "tx_num_get"			},		//	ARENA_RESULT2
			{ null			, "tx_num_subtotal"		},		//	ARENA_RESULT3
			{ null			, "tx_num_all"			},		//	ARENA_RESULT4
			{ null			, "tx_num_chain_bonus"	},		//	ARENA_RESULT5
			{ null			, "tx_num_time_bonus"	},		//	ARENA_RESULT6
		};

		// layout_name rows must run in eViewText order from LEADER_NAME to ARENA_RESULT6, 26 rows
		// in all. reward_layout_name gives the name and count ids inside each reward panel.
		string[] reward_layout_name =
		{
			"btl_reward_name"
			,"btl_reward_num"
		};

		// Text ids looked up once in the comp window and once in each treasure layout.
		string[] comp_item_layout_name =
		{
			"tx_bonus_get"
		};

		string[] treasure_layout_name =
		{
			"tx_achive_detail"
		};

		//----------------------------------------------------
		//	画像の名前
		//----------------------------------------------------
		string[,] swf_name =
		{
			{ null			, "box_blue"		},		//	ENEMY_DROP_A
			{ null			, "box_red"			},		//	ENEMY_DROP_B
			{ null			, "box_green"		},		//	ENEMY_DROP_C
			{ null			, "drop_panel1"		},		//	ENEMY_DROP_BOARD_A
			{ null			, "drop_panel2"		},		//	ENEMY_DROP_BOARD_B
			{ null			, "drop_panel3"		},		//	ENEMY_DROP_BOARD_C
			{ null			, "parts_result_get_1"	},	//	ENEMY_DROP_GET_A
			{ null			, "parts_result_get_2"	},	//	ENEMY_DROP_GET_B
			{ null			, "parts_result_get_3"	},	//	ENEMY_DROP_GET_C
			{ null			, "parts_result_get_4"	},	//	COMP_GET_ICON
			{ null			, "parts_rslt_stamina"	},	//	STAMINA_ICON
			{ null			, "parts_result_helper_slot"	},	//	FRIEND_PANEL
			{ null			, "parts_result_cost_item"		},	//	RETRY_BTN_ITEM_ICON
		};

		// Seven digit slots, filled from MAG_STONE_NUM1 upward. ContMagStoneUpdate writes the ones
		// digit into the first slot.
		string[] mag_stone_icon_layout_name =
		{
			"com_numd_1",
			"com_numd_2",
			"com_numd_3",
			"com_numd_4",
			"com_numd_5",
			"com_numd_6",
			"com_numd_7"
		};

		// Box image id looked up in each of the four treasure layouts.
		string[] treasure_icon_layout_name =
		{
			"bonus_box"
		};

		//----------------------------------------------------
		//	アブ部品
		//----------------------------------------------------
		string[,] btn_name =
		{
			{ null,"btn_corps"			},	//	BUTTON_CORPS
			{ null,"btn_finish"			},	//	BUTTON_EXIT
			{ null,"btn_retry"			},	//	BUTTON_RETRY
			{ null,"btn_chain"			},	//	BUTTON_NEXT
			{ null,"btn_friend"			},	//	BUTTON_FRIEND
			{ null,"btn_back"			},	//	BUTTON_BACK
			{ null,"stamina"			},	//	STAMINA_REST
			{ null,"btn_stamina_plus"	},	//	STAMINA_ADD
			{ null,"stamina_stock"		},	//	STAMINA_ITEM
			{ null,"result_res"			},	//	MAG_STONE
			{ null,"parts_result_comp"	},	//	COMP_ITEM_LIST
			{ null,"parts_result_guide"	},	//	DROP_ITEM_RES
			{ null,"parts_result_corps"	},	//	CORPS_DATA
			{ null,"set_result_left_time"},	//	TIME_LEFT
			{ null,"arena"				},	//	ARENA_DATA
			{ null,"chain_num"			},	//	ARENA_CHAIN
			{ "unit_set","unit_panel1"	},	//	PANEL_UNIT_A
			{ "unit_set","unit_panel2"	},	//	PANEL_UNIT_B
			{ "unit_set","unit_panel3"	},	//	PANEL_UNIT_C
			{ "unit_set","unit_panel4"	},	//	PANEL_UNIT_D
			{ "unit_set","unit_panel5"	},	//	PANEL_UNIT_E
			{ null,"result_achieve1"	},	//	TREASURE
			{ null,"result_achieve2"	},
			{ null,"result_achieve3"	},
			{ null,"result_achieve4"	},
		};

		//----------------------------------------------------
		//	ユニットパネルのレアアイコン
		//----------------------------------------------------
		string[] chara_icon_name =
		{
			"chr_meter_plate_brw",
			"chr_meter_plate_brw",
			"chr_meter_plate_silv",
			"chr_meter_plate_gold",
			"chr_meter_plate_gold",
			"chr_meter_plate_dia",
			"chr_meter_plate_pla"
		};

		//----------------------------------------------------
		//	スタミナアイコン
		//----------------------------------------------------
		string[] stamina_icon_name =
		{
			"parts_rslt_stamina0",
			"parts_rslt_stamina1",
			"parts_rslt_stamina2",
			"parts_rslt_stamina3",
			"parts_rslt_stamina4",
			"parts_rslt_stamina5"
		};
		// Arena variant of the six stamina images, used instead of the table above when the battle
		// type is ARENA.
		string[] arena_icon_name =
		{
			"parts_arena_stamina0",
			"parts_arena_stamina1",
			"parts_arena_stamina2",
			"parts_arena_stamina3",
			"parts_arena_stamina4",
			"parts_arena_stamina5"
		};

		//----------------------------------------------------
		//	報酬カラーアイコン
		//----------------------------------------------------
		string[] box_open_name =
		{
			"item_ico_plate_blue",				//　ブルー
			"item_ico_plate_red",				//　レッド
			"item_ico_plate_green",				//　グリーン
			"item_ico_plate_nml"				//　通常
		};

		//----------------------------------------------------
		//	ボタン
		//----------------------------------------------------
		string[,] effect_button =
		{
			{ "btn_corps"			,"btn_result_cps"	},	//	CORPS
			{ "btn_finish"			,"btn_01_3"	},	//	EXIT
			{ "btn_retry"			,"btn_01_5"	},	//	RETRY
			{ "btn_chain"			,"btn_01_6"	},	//	NEXT
			{ "btn_friend"			,"btn_01_7"	},	//	FRIEND
			{ "btn_back"			,"btn_01_8"	},	//	BACK
			{ "btn_stamina_plus"	,"btn_plus"	},	//	ADD_SORTIE
		};

		//----------------------------------------------------
		//	SWFの名前
		//----------------------------------------------------
		string[] eff_name =
		{
			"result_to_corps",
			"battle_rare_ef",
			"exp_now_l",
			"ex_bonus_item_ico",
			"logo_anm_pl_lv",
			"comp_box",
			"rslt_logo",
			"sortie_dtl_boss_hp",
			"arena_win_logo",
			"arena_lose_logo",
			"arena_draw_logo",
			"rslt_pbtn_eff",
		};

		//----------------------------------------------------
		//	報酬レアエフェクトの名前
		//----------------------------------------------------
		string[] levelup_name =
		{
			"rslt_font_7ssr",						//　REWARD_A_RARE5
			"rslt_font_6ssr",						//　REWARD_A_RARE4
			"rslt_font_ssr",						//　REWARD_A_RARE3
			"rslt_font_sr",							//　REWARD_A_RARE2
			"rslt_font_r",							//　REWARD_A_RARE1
		};

		//----------------------------------------------------
		//	マグストン追加ボタンのエフェクト名
		//----------------------------------------------------
		string[] eff1_name =
		{
			"rslt_plusbtn_eff",
		};

		//----------------------------------------------------
		//	箱オープン名
		//----------------------------------------------------
		string[] box_open_a =
		{
			"box_blue_open",
			"box_red_open",
			"box_green_open",
			"box_normal",
		};
		// box_open_a supplies the comp icon textures and box_open_b the treasure icon textures,
		// both in eTexList order. The last row of each names the same image.
		string[] box_open_b =
		{
			"box_blue",
			"box_red",
			"box_green",
			"box_normal",
		};

		//----------------------------------------------------
		//	報酬レアエフェクトのアニメ
		//----------------------------------------------------
		int[] reward_rare_anm =
		{
			7,		//　REWARD_A_RARE5
			6,		//　REWARD_A_RARE4
			10,		//　REWARD_A_RARE3
			9,		//　REWARD_A_RARE2
			8,		//　REWARD_A_RARE1
		};
		// Meter animation id, used only when the battle type is CORPS.
		int[] boss_meter_anm =
		{
			0,		//　ボスメーター
		};

		//----------------------------------------------------
		//	作成
		//----------------------------------------------------
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FontPrefab = m_PrefabFont;
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );

		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].FontPrefab = m_PrefabFont;
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );

		for( int i = 0; i < m_LayoutTreasure.Length; i++ )
		{
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].FontPrefab = m_PrefabFont;
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );
		}

		// MAIN and OFF read the same off-screen layout, so MAIN starts in the OFF pose. ON and OFF
		// serve only as animation targets.
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].ReadXmlWithCache( "Layout/layout/result/result_solo_off_layout" );
		m_LayoutBase[(int)eLayoutBaseAnime.ON].ReadXmlWithCache( "Layout/layout/result/result_solo_on_layout" );
		m_LayoutBase[(int)eLayoutBaseAnime.OFF].ReadXmlWithCache( "Layout/layout/result/result_solo_off_layout" );
		// Only MAIN gets textures, a draw layer and the SWF manager; the pose copies are never
		// drawn.
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SettingTexture( m_TexUVListManagerBase );
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SetDrawLayer( m_Layer );
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SetDisp( false );
		//-----------------------------------------------------
		//	マネージャに登録
		//-----------------------------------------------------
		tSpAnimeManager.InitSwf(typeof(nsRSLT.rslt_anm_data.eRSLT_ANM_DATA), nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13);
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SettingSwf(tSpAnimeManager);

		// Same MAIN/ON/OFF setup as the base layout, applied to the scrollable reward list.
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].ReadXmlWithCache( "Layout/layout/result/result_drop_scr_off_layout" );
		m_LayoutRewardList[(int)eLayoutBaseAnime.ON].ReadXmlWithCache( "Layout/layout/result/result_drop_scr_on_layout" );
		m_LayoutRewardList[(int)eLayoutBaseAnime.OFF].ReadXmlWithCache( "Layout/layout/result/result_drop_scr_off_layout" );
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SettingTexture( m_TexUVListManagerBase );
		// The reward list, reward panels, comp window and treasures draw one layer below the base
		// (m_Layer - 1). This relies on eLayer values being consecutive.
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SetDrawLayer( (Render2DManager.eLayer)( (int)m_Layer - 1 ) );
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SetDisp( false );

		for( int i = 0; i < m_LayoutRewardPanel.Length; i++ )
		{
			m_LayoutRewardPanel[i].FontPrefab = m_PrefabFont;
			m_LayoutRewardPanel[i].FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( (Render2DManager.eLayer)((int)m_Layer-1) ) );

			// The ten panels start visible. When there is a drop list, SetResultData hides them
			// all and shows the used ones again.
			m_LayoutRewardPanel[i].ReadXmlWithCache( "Layout/layout/result/result_sub_reward_layout" );
			m_LayoutRewardPanel[i].SettingTexture( m_TexUVListManagerBase );
			m_LayoutRewardPanel[i].SetDrawLayer( (Render2DManager.eLayer)((int)m_Layer-1) );
			m_LayoutRewardPanel[i].SetDisp( true );
		}

		// The completion window starts hidden. The COMPLETE step shows it when the notification
		// fires.
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].ReadXmlWithCache( "Layout/layout/result/result_bonus_off_layout" );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.OFF].ReadXmlWithCache( "Layout/layout/result/result_bonus_off_layout" );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.ON].ReadXmlWithCache( "Layout/layout/result/result_bonus_on_layout" );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SettingTexture( m_TexUVListManagerBase );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SetDrawLayer( (Render2DManager.eLayer)((int)m_Layer-1) );
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SetDisp( false );

		m_LayoutMagStone.ReadXmlWithCache( "Layout/layout/result/result_res_layout" );
		m_LayoutMagStone.SettingTexture( m_TexUVListManagerBase );
		m_LayoutMagStone.SetDrawLayer( m_Layer );
		// CORPS battles have no premium-currency display, so that layout is hidden and not
		// attached.
		if( ComBattle.BattleType != ComBattle.eBattleType.CORPS )
		{
			//-------------------------------------------------------------
			//	コープス以外OK
			//-------------------------------------------------------------
			m_LayoutMagStone.SetDisp( true );
		}
		else
		{
			//-------------------------------------------------------------
			//	コープスはNG
			//-------------------------------------------------------------
			m_LayoutMagStone.SetDisp( false );
		}

		// Each treasure layout gets the same three-pose setup, and its MAIN stays visible inside
		// its slot.
		for( int i = 0; i < m_LayoutTreasure.Length; i++ )
		{
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].ReadXmlWithCache( "Layout/layout/result/result_achieve_off_layout" );
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.ON].ReadXmlWithCache( "Layout/layout/result/result_achieve_on_layout" );
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.OFF].ReadXmlWithCache( "Layout/layout/result/result_achieve_off_layout" );

			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].SettingTexture( m_TexUVListManagerBase );
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].SetDrawLayer( (Render2DManager.eLayer)((int)m_Layer-1) );
			m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].SetDisp( true );
		}

		//----------------------------------------------------
		//	ユニットパネルレアアイコン
		//----------------------------------------------------
		for( int i = 0; i < m_TexUVDataUnitRare.Length; i++ )
		{
			// There are seven rarity plates, and index 0 and 1 share the same texture.
			m_TexUVDataUnitRare[i] = m_TexUVListManagerBase.GetUVDataAndTexture( chara_icon_name[i] );
		}

		//----------------------------------------------------
		//	スタミナアイコン
		//----------------------------------------------------
		for( int i = 0; i < m_TexUVDataStaminaIcon.Length; i++ )
		{
			// Arena uses its own stamina images. Both tables have six entries to match the icon
			// array.
			if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
			{
				m_TexUVDataStaminaIcon[i] = m_TexUVListManagerBase.GetUVDataAndTexture( arena_icon_name[i] );
			}
			else
			{
				m_TexUVDataStaminaIcon[i] = m_TexUVListManagerBase.GetUVDataAndTexture( stamina_icon_name[i] );
			}
		}

		//----------------------------------------------------
		//	コンプリート・トレジャーアイコン
		//----------------------------------------------------
		for( int i = 0; i < m_TexUVDataCompIcon.Length; i++ )
		{
			// Four entries each, matching eTexList.NUM and the four rows of box_open_a and
			// box_open_b.
			m_TexUVDataCompIcon[i]		= m_TexUVListManagerBase.GetUVDataAndTexture( box_open_a[i] );
			m_TexUVDataTreasureIcon[i]	= m_TexUVListManagerBase.GetUVDataAndTexture( box_open_b[i] );
		}

		//----------------------------------------------------
		//	テキスト取得
		//----------------------------------------------------
		for( int i = 0; i < layout_name.Length/2; i++ )
		{
			// A null first column means the id is looked up alone in the base layout. Otherwise
			// the first column names the parent under which the second is found.
			if( layout_name[i, 0] == null )
			{
				m_ViewText[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( layout_name[i,1] ) as TextView;
			}
			else
			{
				m_ViewText[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( layout_name[i,0],layout_name[i,1] ) as TextView;
			}
		}
		// Each reward panel gets its own name and number view at REWARD_A_NAME + i and
		// REWARD_A_NUM + i. The enum leaves exactly REWARD_MAX (10) slots for each.
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			// The pre-draw callback lets OnPreDrawText skip texts that have scrolled outside the
			// reward list.
			m_ViewText[i + (int)eViewText.REWARD_A_NAME]	= m_LayoutRewardPanel[i].FindViewFromId( reward_layout_name[0] ) as TextView;
			m_ViewText[i + (int)eViewText.REWARD_A_NUM]		= m_LayoutRewardPanel[i].FindViewFromId( reward_layout_name[1] ) as TextView;

			m_ViewText[i + (int)eViewText.REWARD_A_NAME].SetPreDrawCallBack( OnPreDrawText );
			m_ViewText[i + (int)eViewText.REWARD_A_NUM].SetPreDrawCallBack( OnPreDrawText );
		}
		m_ViewText[(int)eViewText.COMP_WINDOW]	= m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].FindViewFromId( comp_item_layout_name[0] ) as TextView;

		for( int i = 0; i < TREASURE_MAX; i++ )
		{
			// Treasure text slots run from TREASURE_EXP to TREASURE_EXP + 3, one per treasure
			// layout.
			m_ViewText[i + (int)eViewText.TREASURE_EXP]	= m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].FindViewFromId( treasure_layout_name[0] ) as TextView;
		}

		//----------------------------------------------------
		//	画像アイコン
		//----------------------------------------------------
		for( int i = 0; i < swf_name.Length/2; i++ )
		{
			if( swf_name[i,0] == null )			
			{
				// swf_name rows fill m_ViewImage 0 to 12, so they follow eViewImage from
				// ENEMY_DROP_A to RETRY_BTN_ITEM_ICON.
				m_ViewImage[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( swf_name[i,1] ) as ImageView;
			}
			else
			{
				m_ViewImage[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( swf_name[i,0], swf_name[i,1] ) as ImageView;
			}
		}
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			// Reward icons fill REWARD_A_ICON to REWARD_A_ICON + 9, that is, slots 13 to 22.
			m_ViewImage[i + (int)eViewImage.REWARD_A_ICON]	= m_LayoutRewardPanel[i].FindViewFromId( "item_ico" ) as ImageView;
		}
		for( int i = 0; i < mag_stone_icon_layout_name.Length; i++ )
		{
			m_ViewImage[i + (int)eViewImage.MAG_STONE_NUM1]	= m_LayoutMagStone.FindViewFromId( mag_stone_icon_layout_name[i] ) as ImageView;
		}
		m_ViewImage[(int)eViewImage.COMP_ITEM_ICON]		= m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].FindViewFromId( "dummy_result_item" ) as ImageView;

		for( int i = 0; i < TREASURE_MAX; i++ )
		{
			m_ViewImage[i + (int)eViewImage.TREASURE_BOX]		= m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].FindViewFromId( treasure_icon_layout_name[0] ) as ImageView;
		}

		//----------------------------------------------------
		//	報酬カラーアイコン
		//----------------------------------------------------
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			for( int j = 0; j < REWARD_COLOR_NUM; j++ )
			{
				// Colour plates are looked up in each panel by the ids in box_open_name, giving a
				// [slot, colour] grid.
				m_ViewImageReward[i,j]		= m_LayoutRewardPanel[i].FindViewFromId( box_open_name[j] ) as ImageView;
			}
		}

		//----------------------------------------------------
		//	ボタン取得
		//----------------------------------------------------
		for( int i = 0; i < effect_button.Length/2; i++ )			
		{
			// effect_button rows fill m_ViewButton 0 to 6 in eViewButton order. ADD_MAG_STONE
			// comes from the currency layout in the next statement.
			m_ViewButton[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( effect_button[i,0], effect_button[i,1] ) as ImageButton;
		}
		m_ViewButton[(int)eViewButton.ADD_MAG_STONE] = m_LayoutMagStone.FindViewFromId( "btn_common_hd_prop_plus", "btn" ) as ImageButton;

		//----------------------------------------------------
		//	ピクセル判定を全てOFF
		//----------------------------------------------------
		for( int i = 0; i < m_ViewButton.Length; i++ )
		{
			// The magstone button can be null when its layout was not found, so every entry is
			// checked before it is touched.
			if( m_ViewButton[i] != null )
			{
				m_ViewButton[i].GetPixelFlag = false;
			}
		}

		//----------------------------------------------------
		//	swfアイコン
		//----------------------------------------------------
		for( int i = 0; i < eff_name.Length; i++ )
		{
			// eff_name rows fill m_ViewSwf 0 to 11 in eViewSwf order. MAG_STONE_ADD_BTN (12) comes
			// from the currency layout.
			m_ViewSwf[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( eff_name[i] ) as SwfView;
		}
		m_ViewSwf[(int)eViewSwf.MAG_STONE_ADD_BTN]	= m_LayoutMagStone.FindViewFromId( eff1_name[0] ) as SwfView;

		//----------------------------------------------------
		//	報酬リストのレアエフェクト
		//----------------------------------------------------
		int j_num = (int)eViewSwf.REWARD_A_RARE5;
		for( int j = 0; j < levelup_name.Length; j++ )
		{
			for( int i = 0; i < REWARD_MAX; i++ )
			{
				m_ViewSwf[j_num]	= m_LayoutRewardPanel[i].FindViewFromId( levelup_name[j] ) as SwfView;
				j_num++;
			}
		}

		//----------------------------------------------------
		//	初期化
		//----------------------------------------------------
		for( int i = 0; i < m_SwfDispFg.Length; i++ )
		{
			// Every SWF starts marked as shown. SetResultData clears the marks for the reward
			// rarity effects and sets back only the ones it uses.
			m_SwfDispFg[i] = true;
		}

		//----------------------------------------------------
		//	スクロール
		//----------------------------------------------------
		m_ViewScroll = m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].FindViewFromId( "drop_item_area" ) as ScrollView;

		//----------------------------------------------------
		//	AbLayout
		//----------------------------------------------------
		for( int i = 0; i < btn_name.Length/2; i++ )
		{
			// btn_name has 25 rows, matching eAbLayout.NUM. TREASURE (21) covers rows 21 to 24,
			// one per TREASURE_MAX entry. The last three rows have no enum name of their own.
			if( btn_name[i,0] == null )
			{
				m_AbLayout[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( btn_name[i,1] ) as AbsoluteLayout;
			} 
			else
			{
				m_AbLayout[i]		= m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( btn_name[i,0],btn_name[i,1] ) as AbsoluteLayout;
			}
		}
		
		//----------------------------------------------------
		//	ユニットパネル
		//----------------------------------------------------
		for( int i = 0; i < m_UnitPanel.Length; i++ )
		{
			// Parents each unit panel's own layout under its slot. eff_num = PANEL_UNIT_A + i, so
			// panel 0 goes to row 16 and panel 4 to row 20.
			eff_num = i + (int)eAbLayout.PANEL_UNIT_A;
			( m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( btn_name[eff_num,0],btn_name[eff_num,1] ) as AbsoluteLayout ).AddView( m_UnitPanel[i].LayoutBase.Root );
		}

		//----------------------------------------------------
		//	マグストン
		//----------------------------------------------------
		if( ComBattle.BattleType != ComBattle.eBattleType.CORPS )
		{
			//-------------------------------------------------------------
			//	コープス以外
			//-------------------------------------------------------------
			eff_num = (int)eAbLayout.MAG_STONE;
			( m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( btn_name[eff_num,1] ) as AbsoluteLayout ).AddView( m_LayoutMagStone.Root );
		}

		//----------------------------------------------------
		//	トレジャー取得
		//----------------------------------------------------
		for( int i = 0; i < m_LayoutTreasure.Length; i++ )
		{
			// Treasure layouts are attached under rows TREASURE + i. With TREASURE = 21 and
			// TREASURE_MAX = 4 these are rows 21 to 24, the last rows of btn_name.
			eff_num = (int)eAbLayout.TREASURE + i;
			( m_LayoutBase[(int)eLayoutBaseAnime.MAIN].FindViewFromId( btn_name[eff_num,1] ) as AbsoluteLayout ).AddView( m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].Root );
		}

		//----------------------------------------------------
		//	報酬リストのレアエフェクトのアニメ
		//----------------------------------------------------
		int num = 0;
		// Uses the same rarity-major order as the lookup loop above. m_SpAnime1[num] therefore
		// pairs with m_ViewSwf[num + REWARD_A_RARE5]. reward_rare_anm must list its entries in the
		// same order as levelup_name.
		for( int j = 0; j < reward_rare_anm.Length; j++ )
		{
			for( int i = 0; i < REWARD_MAX; i++ )
			{
				// Each rarity effect view gets its own animation object and stays hidden until
				// SetResultData picks its rarity.
				m_SpAnime1[num].SetAnime( reward_rare_anm[j],nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );
				m_ViewSwf[num+(int)eViewSwf.REWARD_A_RARE5].SpAnime = m_SpAnime1[num];
				m_ViewSwf[num+(int)eViewSwf.REWARD_A_RARE5].enabled = false;
				num++;
			}
		}

		//----------------------------------------------------
		//	ボスメーター
		//----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			// The boss meter uses the sortie-detail animation list and is set up only in CORPS
			// battles.
			m_SpAnime2[(int)eSpAnime2.BOSS_METER].SetAnime( boss_meter_anm[0],nsSORTIE_DTL.sortie_dtl_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT15 );
			m_ViewSwf[(int)eViewSwf.BOSS_HP_METER].SpAnime = m_SpAnime2[(int)eSpAnime2.BOSS_METER];
			m_ViewSwf[(int)eViewSwf.BOSS_HP_METER].enabled = true;
		}

		//----------------------------------------------------
		//	プレイヤー経験値
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.PLAYER_EXP].SpAnime.SetAnime( 3,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );

		//----------------------------------------------------
		//	コンプリートアイコン
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.COMP_ICON].SpAnime.SetAnime( 4,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );

		//----------------------------------------------------
		//	プレイヤーレベル
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.SetAnime( 15,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );
		m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsDisp = false;

		//----------------------------------------------------
		//	トレジャー箱
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.TREASURE_BOX].SpAnime.SetAnime( 1,nsTREASURE.treasure_anm_data.AnmList,(int)eAnmFileList.ANM_TREASURE00 );

		//----------------------------------------------------
		//	プレイヤーレベルロゴ
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.SetAnime( 11,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );
		m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.IsDisp = false;
		// The level-up logo draws on the centre-top layer, above the rest of the screen.
		m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].DrawLayer = Render2DManager.eLayer.CEN_TOP;

		//----------------------------------------------------
		//	コープスエフェクト
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.CORPS_EFF].SpAnime.SetAnime( 40,nsBATTLE.battle_anm_data.AnmList,2 );
		// Enabled here, but ContDispUpdate switches both raid effects off on every frame when no
		// raid boss was found. BEFORE turns on the matching one when a raid boss was found.
		m_ViewSwf[(int)eViewSwf.CORPS_EFF].enabled = true;

		//----------------------------------------------------
		//	レアコープスエフェクト
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.RARE_CORPS_EFF].SpAnime.SetAnime( 29,nsBATTLE.battle_anm_data.AnmList,2 );
		m_ViewSwf[(int)eViewSwf.RARE_CORPS_EFF].enabled = false;

		//----------------------------------------------------
		//	追加ボタンのエフェクト
		//----------------------------------------------------
		m_ViewSwf[(int)eViewSwf.SORTIE_ADD_BTN].SpAnime.SetAnime( 14,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );
		m_ViewSwf[(int)eViewSwf.SORTIE_ADD_BTN].enabled = true;

		m_ViewSwf[(int)eViewSwf.MAG_STONE_ADD_BTN].SpAnime.SetAnime( 14,nsRSLT.rslt_anm_data.AnmList,(int)eAnmFileList.ANM_RESULT13 );
		m_ViewSwf[(int)eViewSwf.MAG_STONE_ADD_BTN].enabled = true;

		//----------------------------------------------------
		//	UIC
		//----------------------------------------------------
		m_BaseUic[(int)eViewButton.CORPS]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_result_cps" );
		m_BaseUic[(int)eViewButton.CORPS].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonCorps );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.CORPS] );

		m_BaseUic[(int)eViewButton.EXIT]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_01_3" );
		m_BaseUic[(int)eViewButton.EXIT].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonExit );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.EXIT] );

		m_BaseUic[(int)eViewButton.RETRY]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_01_5" );
		m_BaseUic[(int)eViewButton.RETRY].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonRetry );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.RETRY] );

		m_BaseUic[(int)eViewButton.NEXT]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_01_6" );
		// NEXT shares the retry callback. In the arena, ContRetryUpdate treats both as the next
		// match.
		m_BaseUic[(int)eViewButton.NEXT].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonRetry );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.NEXT] );

		m_BaseUic[(int)eViewButton.FRIEND]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_01_7" );
		m_BaseUic[(int)eViewButton.FRIEND].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonFriend );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.FRIEND] );

		m_BaseUic[(int)eViewButton.BACK]		= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_01_8" );
		// BACK shares the exit callback.
		m_BaseUic[(int)eViewButton.BACK].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonExit );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.BACK] );

		m_BaseUic[(int)eViewButton.ADD_SORTIE]	= new BaseUIC( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], "btn_plus" );
		m_BaseUic[(int)eViewButton.ADD_SORTIE].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonAddSortie );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.ADD_SORTIE] );

		m_BaseUic[(int)eViewButton.ADD_MAG_STONE]	= new BaseUIC( m_LayoutMagStone, "btn_common_hd_prop_plus", "btn" );
		m_BaseUic[(int)eViewButton.ADD_MAG_STONE].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ContCbButtonAddMagStone );
		m_UicManager.AddUIC( m_BaseUic[(int)eViewButton.ADD_MAG_STONE] );

		//----------------------------------------------------
		//	UIM
		//----------------------------------------------------
		m_UicManager.SetDelayCallbackFrm( 6 );
		m_UicManager.AddRootLayout( m_LayoutBase[(int)eLayoutBaseAnime.MAIN], (int)eLayoutBaseAnime.MAIN );
		m_UicManager.InputEnable = true;

		//----------------------------------------------------
		//	レイアウトアニメ初期化
		//----------------------------------------------------
		m_BaseLayoutAnimStep = eLayoutBaseAnime.OFF;
		m_BaseLayoutAnimStepReq = eLayoutBaseAnime.OFF;
		m_CompLayoutAnimStep = eLayoutBaseAnime.OFF;
		m_CompLayoutAnimStepReq = eLayoutBaseAnime.OFF;
		m_TreasureLayoutAnimStep = eLayoutBaseAnime.OFF;
		m_TreasureLayoutAnimStepReq = eLayoutBaseAnime.OFF;

		//----------------------------------------------------
		//	その他
		//----------------------------------------------------
		ContMagStoneUpdate();
		ContButtonUpdate();

		//----------------------------------------------------
		//	ローテクスチャの用意
		//----------------------------------------------------
		if( ComUpdate.Instance.LowTextureFg )				//	LOW用フラグ
		{
			// Marks the result packs so that the cleanup below does not unload them.
			// UnloadUnusedAssets then frees everything else before the GC pass.
			AssetBundleData.SetDeleteData( "result_pack_low", false, false );
		}

		//----------------------------------------------------
		//	リザルトが使う奴
		//----------------------------------------------------
		AssetBundleData.SetDeleteData( "result_pack", false, false );
		// UnloadUnusedAssets runs only after the packs in use have been marked, and the GC pass
		// follows it.
		ResourceManager.Instance.UnloadUnusedAssets();

		//-------------------------------------------------
		//	ゴミ回収
		//-------------------------------------------------
		UnityTool.GC_Collect( GetType().FullName, true );
	}
	//------------------------------------------------------------
	/*!
	@brief	コープスボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonCorps()
	{
		//----------------------------------------------------
		//	アフター実行中
		//----------------------------------------------------
		if( ComBattle.AfterDramaFg )
		{
			// When an after-battle drama is pending, the player is asked first. CORPS_LINK in
			// ContRetryUpdate reads the answer and, on yes, calls this method again with the flag
			// cleared.
			ComAlart.SetNormalSSWindowYesNo( 867 );		//	まだドラマが残っています
			m_RetryStep = eRetryStep.CORPS_LINK;
			return;
		}
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			// As in every button callback, a set ResultEndReq makes the tap do nothing; here the
			// drama check comes before it.
			return;
		}

		//----------------------------------------------------
		//	終了
		//----------------------------------------------------
		m_InputType = eInputType.EXIT;
		// EXIT leads from WAIT through FRIEND to FINISH, and m_NextCorpsFg makes SetFinish send
		// the village to the corps screen afterwards.
		m_NextCorpsFg = true;

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetImportant1();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	終了ボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonExit()
	{
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			return;
		}

		//----------------------------------------------------
		//	終了
		//----------------------------------------------------
		m_InputType = eInputType.EXIT;

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetImportant1();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	もう一回リトライボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonRetry()
	{
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			return;
		}

		//----------------------------------------------------
		//	アリーナ次階層、リトライを押すときは期間チェック入れる
		//----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			// The period check runs at the moment of the tap. Outside the period NEXT is hidden
			// and RETRY is still recorded, so POPUP1 shows the ban notice.
			if( !ChkArenaEventDate() )
			{
				//----------------------------------------------------
				//	SE
				//----------------------------------------------------
				ComSound.SetWarning();

				//-----------------------------------------------------
				//	次へのボタンを押せないようにする
				//-----------------------------------------------------
				m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = false;

				//----------------------------------------------------
				//	期間外
				//----------------------------------------------------
				m_ArenaNextBanFg = true;
				// Returns before the confirmation sound, because the warning sound above takes its
				// place.
				m_InputType = eInputType.RETRY;
				return;
			}
		}

		//----------------------------------------------------
		//	終了
		//----------------------------------------------------
		m_InputType = eInputType.RETRY;

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetOk();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	フレンド申請ボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonFriend()
	{
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			return;
		}

		//----------------------------------------------------
		//	終了
		//----------------------------------------------------
		m_InputType = eInputType.FRIEND;

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetOk();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	スタミナ追加ボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonAddSortie()
	{
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			return;
		}

		//-----------------------------------------------------
		//	アリーナか、出撃か
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			//----------------------------------------------------
			//	ショップに飛ぶ
			//----------------------------------------------------
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.ARENA );
		}
		else
		{
			//----------------------------------------------------
			//	ショップに飛ぶ
			//----------------------------------------------------
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.ENERGY );
		}

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetOk();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	マグ石ボタン押下
	*/
	//------------------------------------------------------------
	private void ContCbButtonAddMagStone()
	{
		//----------------------------------------------------
		//	終了リクエスト済み
		//----------------------------------------------------
		if( m_Disp2DMain.BattleMain.ResultEndReq )		//	リクエスト終了済み
		{
			return;
		}

		//----------------------------------------------------
		//	ショップに飛ぶ
		//----------------------------------------------------
		ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.MAG_STONE );

		//-----------------------------------------------------
		//	SE
		//-----------------------------------------------------
		ComSound.SetOk();			//	タップ音
	}
	//------------------------------------------------------------
	/*!
	@brief	リザルトデータを設定する
	*/
	//------------------------------------------------------------
	private void SetResultData()
	{
		// Fills every view from the battle outcome and runs on each InitStart. It reads
		// m_ResultWinTeam and m_BossHp, so SetResultParam and both boss HP setters must come
		// first. It also changes shared state: BattleMain.OwnerWeaponNum, the flags in
		// ComBattle.CompDropItemNo, and the stored arena rank.
		string	reward_header_name;
		string	comp_item_text;
		int[,]	reward_num;

		// One flag per comp colour, set when a shown drop matches that comp row. These flags
		// decide which "obtained" marks appear.
		bool[]	comp_head_fg	= { false, false, false };
		int		comp_all_num;
		int		comp_have_num;
		int		item_no;
		int		item_id;
		int		draw_icon_no;
		int		image_no;
		int		get_image_no;
		int		num;
		int		j;
		int		k;
		int		treasure_num;
		int		stamina_need;
		short	anm_group;
		short	anm_label;
		bool	comp_win_fg = false;
		bool	comp_new_fg;
		bool	comp_next_fg = true;
		int		add_num;
		int		top_offset = 0;

		//----------------------------------------------------
		//	ヘッダの取得フラグ
		//----------------------------------------------------
		for( int i = 0; i < comp_head_fg.Length; i++ )
		{
			comp_head_fg[i] = false;
		}

		//----------------------------------------------------
		//	SWFの描画フラグ
		//----------------------------------------------------
		for( int i = 0; i < REWARD_MAX*RARE_ICON_TYPE_NUM; i++ )
		{
			// Hides all 50 rarity effects and clears their marks. The rarity switch later
			// re-enables at most one effect per shown panel.
			m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE5].enabled = false;
			m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE5] = false;
		}

		//----------------------------------------------------
		//	勝利したかどうか
		//----------------------------------------------------
		if( m_ResultWinTeam == 0 )	//	0：勝利
		{
			// CORPS overrides this below: there, any result counts as a win for money and drops.
			comp_win_fg = true;
		}

		//----------------------------------------------------
		//	コープスかどうか
		//----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			m_AbLayout[(int)eAbLayout.COMP_ITEM_LIST].enabled = false;
			comp_win_fg = true;
		}
		else
		{
			m_AbLayout[(int)eAbLayout.COMP_ITEM_LIST].enabled = true;
		}

		//-----------------------------------------------------
		//	フレンド申請・戻るボタン
		//-----------------------------------------------------
		m_AbLayout[(int)eAbLayout.BUTTON_FRIEND].enabled = false;
		// Friend and back buttons start hidden, and only the arena block near the end enables
		// them.
		m_AbLayout[(int)eAbLayout.BUTTON_BACK].enabled = false;

		//-----------------------------------------------------
		//	アリーナのボタン
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			//-------------------------------------------------
			//	再戦ボタンの無効化
			//-------------------------------------------------
			if( m_Disp2DMain.BattleMain.ArenaTimeOverFg )
			{
				// Time over sets the match maximum to 0, so neither arena NEXT block in this
				// method runs.
				ComBattle.ArenaNextMatchMax = 0;
			}
			if( ComBattle.ArenaNextMatchMax > 0 )
			{
				m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = true;

				// Next match is blocked on the last allowed match. Example: with max 5, match
				// number 4 (4 >= 5 - 1) disables it and shows the ARENA_END text instead of the
				// cost "1".
				if( ComBattle.ArenaNextMatchNum >= ComBattle.ArenaNextMatchMax - 1 )
				{
					m_ArenaNextButtonFg = false;
				}
				else
				{
					m_ArenaNextButtonFg = true;
				}

                if( !m_ArenaNextButtonFg )
                {
                    //---------------------------------------------------------
                    //  再戦ボタンを押せなくする
                    //---------------------------------------------------------
                    m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = false;
                    m_BaseUic[(int)eViewButton.NEXT].IsEnable      = false;
                    m_ViewButton[(int)eViewButton.NEXT].TouchAnimeForbid   = true;
                    m_AbLayout[(int)eAbLayout.BUTTON_NEXT].SetChildColor( ComDefineData.m_ButtonGrayOut[2] );
					m_ViewText[(int)eViewText.NEXT_STAMINA].Text = ComMessage.GetText( ( int )ComMessage.eMessageIndex.ARENA_END );
                }
				else
				{
					// When another match is allowed, the NEXT cost text is a literal "1".
					m_ViewText[(int)eViewText.NEXT_STAMINA].Text = "1";
				}
			}
		}

		//----------------------------------------------------
		//	キャラ名
		//----------------------------------------------------
		m_ViewText[(int)eViewText.LEADER_NAME].Text = ComUser.UserName;

		//----------------------------------------------------
		//	経験値
		//----------------------------------------------------
		ComUser.AddUserExpLevelPer( m_Disp2DMain.BattleMain.GetExpPlayer, m_PlayerLevelPer );

		//-----------------------------------------------------
		//	演出用の経験値は前回から開始
		//-----------------------------------------------------
		m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] = m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_OLD];

		//----------------------------------------------------
		//	プレイヤーレベル
		//----------------------------------------------------
		int level_num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_OLD];
		m_ViewText[(int)eViewText.LEADER_LEVEL].Text = level_num.ToString();

		//----------------------------------------------------
		//	パネル
		//----------------------------------------------------
		for( int i = 0; i < UNIT_MAX; i++ )
		{
			// Each panel fills itself. The friend check next reads the last panel's WeaponNo.
			m_UnitPanel[i].SetResultData();
		}

		//----------------------------------------------------
		//	フレンド枠があるかどうかを判定
		//----------------------------------------------------
		if( m_UnitPanel[UNIT_MAX-1].WeaponNo >= 0 )
		{
			// The friend panel shows when the fifth slot holds a weapon, that is, when WeaponNo is
			// 0 or above.
			m_ViewImage[(int)eViewImage.FRIEND_PANEL].enabled = true;
		}
		else
		{
			m_ViewImage[(int)eViewImage.FRIEND_PANEL].enabled = false;
		}

		//-----------------------------------------------------
		//	コープスはスタミナ表示なし
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			// CORPS hides the stamina block and also switches off both add-button effects.
			m_AbLayout[(int)eAbLayout.STAMINA_REST].enabled = false;
			m_AbLayout[(int)eAbLayout.STAMINA_ADD].enabled = false;

			m_ViewSwf[(int)eViewSwf.SORTIE_ADD_BTN].enabled = false;
			m_ViewSwf[(int)eViewSwf.MAG_STONE_ADD_BTN].enabled = false;
		}
		else
		{
			m_AbLayout[(int)eAbLayout.STAMINA_REST].enabled = true;
			m_AbLayout[(int)eAbLayout.STAMINA_ADD].enabled = true;
		}

		//----------------------------------------------------
		//	報酬金の設定
		//----------------------------------------------------
		m_AbLayout[(int)eAbLayout.TIME_LEFT].enabled = false;
		// Money is read only from the first RewardList row, and only when its kind at [0,0] is 5.
		// The amount is in column 2. Any other case shows "0".
		if( comp_win_fg && m_Disp2DMain.BattleMain.RewardList != null )
		{
			//-------------------------------------------------
			//	お金から設定
			//-------------------------------------------------
			if( m_Disp2DMain.BattleMain.RewardList[0,0] == 5 )
			{
				add_num = m_Disp2DMain.BattleMain.RewardList[0,2];
				m_ViewText[(int)eViewText.REWARD_MONEY].Text = add_num.ToString();
			}
			else
			{
				m_ViewText[(int)eViewText.REWARD_MONEY].Text = "0";
			}
		}
		else
		{
			m_ViewText[(int)eViewText.REWARD_MONEY].Text = "0";
		}

		//----------------------------------------------------
		//	ドロップ報酬
		//----------------------------------------------------
		m_DropRewardNum = 0;
		if( comp_win_fg && m_Disp2DMain.BattleMain.DropList != null )
		{
			//-------------------------------------------------
			//	個数設定
			//-------------------------------------------------
			num = m_Disp2DMain.BattleMain.DropList.Length / (int)eDropItemData.NUM ;

			//-------------------------------------------------
			//	初期化
			//-------------------------------------------------
			reward_num = new int[ num , (int)eRewardItemData.NUM ];
			for( int i = 0; i < num; i++ )
			{
				// ITEM_KIND -1 marks an unused slot in the merged list, which has as many slots as
				// DropList has rows.
				reward_num[i, (int)eRewardItemData.ITEM_KIND] = -1;
			}

			//-------------------------------------------------
			//	アイテムをまとめる
			//-------------------------------------------------
			for( int i = 0; i < num; i++ )
			{
				// Free slots keep ITEM_KIND -1. A drop whose kind is itself -1 would therefore
				// match a free slot and be counted without being stored.
				for( j = 0; j < num; j++ )
				{
					if(		( m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_KIND] == reward_num[j,(int)eRewardItemData.ITEM_KIND] )
						&&	( m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NO] == reward_num[j,(int)eRewardItemData.ITEM_NO] ) )
					{
						if( m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NUM] <= 0 )
						{
							// Rows with the same kind and number merge into one slot, and a count
							// of 0 or less counts as 1. Example: two rows of one item with counts
							// 0 and 3 give a slot holding 1 + 3 = 4.
							reward_num[j,(int)eRewardItemData.ITEM_NUM]++;
						}
						else
						{
							reward_num[j,(int)eRewardItemData.ITEM_NUM] += m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NUM];
						}
						break;
					}
				}

				// The inner loop leaves j at num only when nothing matched. It stops early at the
				// break on a match, so this test means "new item kind/number".
				if( j >= num )
				{
					for( j = 0; j < num; j++ )
					{
						if( reward_num[j, (int)eRewardItemData.ITEM_KIND] < 0 )
						{
							reward_num[j, (int)eRewardItemData.ITEM_KIND] = m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_KIND];
							reward_num[j, (int)eRewardItemData.ITEM_NO] = m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NO];

							if( m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NUM] <= 0 )
							{
								reward_num[j, (int)eRewardItemData.ITEM_NUM] = 1;
							}
							else
							{
								reward_num[j, (int)eRewardItemData.ITEM_NUM] = m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_NUM];
							}
							break;
						}
					}
				}

				//----------------------------------------------------
				//	所有武器の数を増やす
				//----------------------------------------------------
				if(	m_Disp2DMain.BattleMain.DropList[i, (int)eDropItemData.ITEM_KIND] == 1 )
				{
					// Counted per drop row before merging, so two weapon rows add 2.
					m_Disp2DMain.BattleMain.OwnerWeaponNum += 1;
				}
			}

			//-------------------------------------------------
			//	全部非表示
			//-------------------------------------------------
			for( int i = 0; i < m_LayoutRewardPanel.Length; i++ )
			{
				m_LayoutRewardPanel[i].SetDisp( false );
			}

			k = 0;
			// Only the first REWARD_MAX merged entries are shown. k counts the panels actually
			// shown, so they stack with no gaps even when some entries are skipped.
			for( int i = 0; i < REWARD_MAX; i++ )
			{
				// Merged slots fill from index 0 upward, so unused or empty ones sit at the end.
				// Slots beyond REWARD_MAX are never shown.
				if( i >= num || reward_num[i, (int)eRewardItemData.ITEM_NUM] <= 0 )
				{
					continue;
				}

				//------------------------------------------------
				//	カラーを全部非表示
				//------------------------------------------------
				for( int index = 0; index < REWARD_COLOR_NUM-1;  index++ )
				{
					// Starts with only the basic plate. The comp check below swaps in a colour
					// plate when the item is a comp item.
					m_ViewImageReward[i,index].enabled = false;
				}
				m_ViewImageReward[i,(int)eReward.BASIC].enabled = true;

				//----------------------------------------------------
				//	追加
				//----------------------------------------------------
				m_ViewScroll.AddView( m_LayoutRewardPanel[i].Root );
				// Each panel's own height sets its Y, and the last height read also sizes the
				// scroll content below.
				top_offset = (int)m_LayoutRewardPanel[i].Root.Height;
				// Panels stack by their own height. Example: with a height of 40 the third shown
				// panel (k = 2) sits at Y = 80.
				m_LayoutRewardPanel[i].Root.Y = k * top_offset;
				m_LayoutRewardPanel[i].SetDisp( true );
				k++;

				item_no = reward_num[i, (int)eRewardItemData.ITEM_NO];
				item_id = reward_num[i, (int)eRewardItemData.ITEM_KIND];
				draw_icon_no = GetRewardIconNo( (eItemKind)item_id, item_no );

				//----------------------------------------------------
				//	アイテム名
				//----------------------------------------------------
				m_ViewText[(int)eViewText.REWARD_A_NAME + i].Text = ParamCommon.GetItemKindName( reward_num[i, (int)eRewardItemData.ITEM_KIND], item_no, true );

				//----------------------------------------------------
				//	レアアイテムのエフェクト
				//----------------------------------------------------
				switch( ParamCommon.GetItemKindRare( reward_num[i, (int)eRewardItemData.ITEM_KIND], item_no ) )
				{
				// Five rarity groups map to the five effect blocks. SR and UR share RARE3, and any
				// other rarity shows no effect.
				case eRare.UC:
					m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE1].enabled = true;
					m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE1] = true;
					break;

				case eRare.R:
					m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE2].enabled = true;
					m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE2] = true;
					break;

				case eRare.SR:
				case eRare.UR:
					m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE3].enabled = true;
					m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE3] = true;
					break;

				case eRare.L:
					m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE4].enabled = true;
					m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE4] = true;
					break;

				case eRare.SP:
					m_ViewSwf[i + (int)eViewSwf.REWARD_A_RARE5].enabled = true;
					m_SwfDispFg[i + (int)eViewSwf.REWARD_A_RARE5] = true;
					break;
				}

				//----------------------------------------------------
				//	数
				//----------------------------------------------------
				add_num = reward_num[i, (int)eRewardItemData.ITEM_NUM];
				if( add_num <= 0 )
				{
					add_num = 1;
				}
				m_ViewText[(int)eViewText.REWARD_A_NUM + i].Text = add_num.ToString();

				//----------------------------------------------------
				//	アイテムアイコン
				//----------------------------------------------------
				int num_set = (int)eViewImage.REWARD_A_ICON + i;
				// GetRewardIconNo returns 1-based numbers or -1. A value of 0 or less hides the
				// icon; any other value indexes TexUVDataItemIcon at n - 1.
				if( draw_icon_no <= 0 )
				{
					m_ViewImage[num_set].enabled = false;
				}
				else
				{
					m_ViewImage[num_set].SetTexture( ComDisp2DMain.Instance.TexUVDataItemIcon[draw_icon_no-1], false );
					m_ViewImage[num_set].enabled = true;
				}

				//-----------------------------------------------------
				//	コンプリートアイテムかどうか
				//-----------------------------------------------------
				for( j = 0; j < REWARD_COLOR_NUM-1; j++ )
				{
					// Compares against the first three comp rows. On a match, an unowned flag (0
					// or less) becomes 2, that colour plate replaces the basic one, and
					// comp_head_fg for that colour is set.
					if(		( item_id == ComBattle.CompDropItemNo[j, (int)eCompItem.ITEM_KIND] )
						&&	( item_no == ComBattle.CompDropItemNo[j, (int)eCompItem.ITEM_NO] ) )
					{
						if( ComBattle.CompDropItemNo[j, (int)eCompItem.ITEM_FLAG] <= 0 )
						{
							ComBattle.CompDropItemNo[j, (int)eCompItem.ITEM_FLAG] = 2;
						}

						m_ViewImageReward[i,j].enabled = true;
						m_ViewImageReward[i,(int)eReward.BASIC].enabled = false;
						comp_head_fg[j] = true;
						break;
					}
				}
				m_DropRewardNum++;
			}

			// More than three rows gets a content height that is the real stacked height. One to
			// three rows get a fixed 165 so the area stays at its minimum height. k = 0 leaves
			// ContentHeight unchanged.
			if( k > 3 )
			{
				m_ViewScroll.ContentHeight = k * top_offset;
			}
			else if( k > 0 )
			{
				//---------------------------------------------
				//	スクロール用領域
				//---------------------------------------------
				m_ViewScroll.ContentHeight = 165f;
			}
			// The scroll position goes back to the top for the new list.
			m_ViewScroll.SetTargetY( 0f, 1.0f, false );
			// The drop guide text is hidden whenever a drop list exists, even if every entry was
			// skipped.
			m_AbLayout[(int)eAbLayout.DROP_ITEM_RES].enabled = false;
		}
		else
		{
			//-------------------------------------------------
			//	報酬なしにはドロップなし
			//-------------------------------------------------
			for( int i = 0; i < REWARD_MAX; i++ )
			{
				//-------------------------------------------------
				//	素直に表示を消す
				//-------------------------------------------------
				m_ViewText[(int)eViewText.REWARD_A_NAME + i].Text = string.Empty;
				m_ViewText[(int)eViewText.REWARD_A_NUM + i].Text = string.Empty;

				//-------------------------------------------------
				//	全部非表示
				//-------------------------------------------------
				m_LayoutRewardPanel[i].SetDisp( false );
			}

			//-------------------------------------------------
			//	リザルト案内
			//-------------------------------------------------
			if( ( m_ResultWinTeam == 0 ) || ( m_ResultWinTeam == 2 ) )
			{
				// Without drops a guide text is shown instead: one message for a win or draw (0 or
				// 2), another for any other result.
				m_AbLayout[(int)eAbLayout.DROP_ITEM_RES].enabled = true;
				m_ViewText[(int)eViewText.DROP_ITEM_RES].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 857 );
			}
			else
			{
				m_AbLayout[(int)eAbLayout.DROP_ITEM_RES].enabled = true;
				m_ViewText[(int)eViewText.DROP_ITEM_RES].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 854 );
			}
		}

		//-----------------------------------------------------
		//	コンプリートアイテムがあるかどうか(1,2,3)
		//-----------------------------------------------------
		m_CompNewFg = false;
		comp_all_num = 0;
		comp_have_num = 0;
		comp_new_fg = false;
		// Outside CORPS, counts comp slots over the three colours. comp_all_num counts slots that
		// are either unset (kind < 0) or obtained. comp_have_num counts slots that are set. A
		// completion is new only when all three are settled and at least one flag is 2.
		if( ComBattle.BattleType != ComBattle.eBattleType.CORPS )
		{
			for( int i = 0; i < REWARD_COLOR_NUM-1; i++ )
			{
				image_no = (int)eViewImage.ENEMY_DROP_A + i;
				get_image_no = (int)eViewImage.ENEMY_DROP_GET_A + i;		//	取得したかどうか

				//-------------------------------------------------
				//	取得表示を非表示
				//-------------------------------------------------
				m_ViewImage[get_image_no].enabled = false;
				if( ComBattle.CompDropItemNo[i, (int)eCompItem.ITEM_KIND] < 0 )
				{
					//-------------------------------------------------
					//	コンプリートアイテムが設定されてない
					//-------------------------------------------------
					m_ViewImage[image_no].enabled = false;
					m_ViewImage[(int)eViewImage.ENEMY_DROP_BOARD_A + i].enabled = false;
					comp_all_num++;
				}
				else if( ComBattle.CompDropItemNo[i, (int)eCompItem.ITEM_FLAG] == 0 )
				{
					//-------------------------------------------------
					//	コンプリートアイテムをまだ取得していない
					//-------------------------------------------------
					m_CompNewFg = false;
					// Any comp slot that is set but not yet owned stops the "next" label from
					// playing.
					comp_next_fg = false;
					comp_have_num++;
				}
				else
				{
					//-------------------------------------------------
					//	今回取得した
					//-------------------------------------------------
					if( comp_head_fg[i] )
					{
						// The "obtained" mark appears only when this battle's drops matched that
						// colour.
						m_ViewImage[get_image_no].enabled = true;
					}

					//-------------------------------------------------
					//	コンプリートアイテムアイコン
					//-------------------------------------------------
					if( ComBattle.CompDropItemNo[i, (int)eCompItem.ITEM_FLAG] == 2 )
					{
						comp_new_fg = true;
					}
					// Owned slots show the opened box for their colour.
					m_ViewImage[image_no].SetTexture( m_TexUVDataCompIcon[i], false );
					comp_all_num++;
					comp_have_num++;
				}
			}

			//----------------------------------------------------
			//	新しくコンプリートしたかどうか
			//----------------------------------------------------
			if( ( comp_all_num >= 3 ) && comp_new_fg )
			{
				// Example: slot 0 unset, and slots 1 and 2 owned with slot 2 flagged 2, gives
				// comp_all_num 3 and a new completion. If slot 1 were still 0, comp_all_num would
				// be 2 and there would be none.
				m_CompNewFg = true;
			}

			//----------------------------------------------------
			//	コンプリートアイテムがひとつもない
			//----------------------------------------------------
			if( comp_have_num <= 0 )
			{
				// With no comp items set at all, the "next" comp animation label is not played.
				comp_next_fg = false;
			}
		}

		// With no new completion the treasure box stays hidden. The comp icon plays label 0, then
		// label 2 if every set comp item is already owned.
		if( !m_CompNewFg )
		{
			//-------------------------------------------------
			//	SWFの描画フラグ
			//-------------------------------------------------
			m_ViewSwf[(int)eViewSwf.TREASURE_BOX].enabled = false;
			m_ViewImage[(int)eViewImage.COMP_GET_ICON].enabled = false;

			//-------------------------------------------------
			//	コンプリートウィンドウ
			//-------------------------------------------------
			anm_label = 0;
			m_ViewSwf[(int)eViewSwf.COMP_ICON].SpAnime.PlayOnceByLabel( anm_label, anm_label );
			if( comp_next_fg )
			{
				anm_label = 2;
				m_ViewSwf[(int)eViewSwf.COMP_ICON].SpAnime.PlayOnceByLabel( anm_label, anm_label );
			}
		}
		else
		{
			m_ViewImage[(int)eViewImage.COMP_GET_ICON].enabled = false;

			//------------------------------------------------------------
			//	トレジャー箱
			//------------------------------------------------------------
			anm_group = 0;
			anm_label = 1;
			// The treasure box animation is armed here but kept hidden. The COMPLETE step shows it
			// on its first frame.
			m_ViewSwf[(int)eViewSwf.TREASURE_BOX].SpAnime.PlayOnceByLabel( anm_group, anm_label );
			m_ViewSwf[(int)eViewSwf.TREASURE_BOX].enabled = false;

			//-------------------------------------------------
			//	コンプリートウィンドウ
			//-------------------------------------------------
			anm_label = 1;
			m_ViewSwf[(int)eViewSwf.COMP_ICON].SpAnime.PlayOnceByLabel( anm_label, anm_label );

			// CompRewardData holds kind, item number and count at indexes 0, 1 and 2. Kinds 5 and
			// 6 use their own message with the count. Other kinds show the item name, with "x
			// count" appended when the count is above one.
			item_id = m_Disp2DMain.BattleMain.CompRewardData[0];
			item_no = m_Disp2DMain.BattleMain.CompRewardData[1];
			comp_item_text = ParamCommon.GetItemKindName( item_id, item_no, true );
			treasure_num = m_Disp2DMain.BattleMain.CompRewardData[2];
			if( item_id == 5 )
			{
				reward_header_name = ComMessage.GetText( ComMessage.eMesData.COMMON, 851, treasure_num.ToString() );
			}
			else if( item_id == 6 )
			{
				reward_header_name = ComMessage.GetText( ComMessage.eMesData.COMMON, 862, treasure_num.ToString() );
			}
			else
			{
				//-------------------------------------------------
				//	数がある表示
				//-------------------------------------------------
				if( treasure_num > 1 )
				{
					// Example: a count of 3 gives "<name>ｘ3".
					comp_item_text = comp_item_text + "ｘ" + treasure_num.ToString();
				}
				reward_header_name = ComMessage.GetText( ComMessage.eMesData.COMMON, 843, comp_item_text );
			}
			m_ViewText[(int)eViewText.COMP_WINDOW].Text = reward_header_name;

			// The comp icon is hidden only for a non-positive number. Otherwise just its texture
			// is replaced and its enabled state is left as it was.
			draw_icon_no = GetRewardIconNo( (eItemKind)item_id, item_no );
			if( draw_icon_no <= 0 )
			{
				m_ViewImage[(int)eViewImage.COMP_ITEM_ICON].enabled = false;
			}
			else
			{
				m_ViewImage[(int)eViewImage.COMP_ITEM_ICON].SetTexture( ComDisp2DMain.Instance.TexUVDataItemIcon[draw_icon_no-1], false );
			}

			// A weapon comp reward adds one to OwnerWeaponNum. The retry popup compares this count
			// with OwnerWeaponMax.
			if( m_Disp2DMain.BattleMain.CompRewardData[0] == 1 )
			{
				//-----------------------------------------------------
				//	所有武器の数を増やす
				//-----------------------------------------------------
				m_Disp2DMain.BattleMain.OwnerWeaponNum += 1;
			}
		}

		//----------------------------------------------------
		//	必要スタミナ
		//----------------------------------------------------
		stamina_need = ComBattle.QuestStaminaNeed;

		//-------------------------------------------------
		//	全部非表示
		//-------------------------------------------------
		m_AbLayout[(int)eAbLayout.BUTTON_RETRY].enabled = false;
		// Retry and next both start hidden, and the branches below enable at most the one the
		// battle type allows.
		m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = false;

		//-----------------------------------------------------
		//	チュートリアル2の場合は表示しない
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL2 )
		{
		}
		else if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
		}
		else if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			//-------------------------------------------------
			//	次の対戦がある場合
			//-------------------------------------------------
			if( ComBattle.ArenaNextMatchMax > 0 )
			{
				// In the arena with matches allowed, NEXT is shown. It is greyed out and hidden
				// again when m_ArenaNextButtonFg is false.
				m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = true;
				if( !m_ArenaNextButtonFg )
				{
                    m_BaseUic[(int)eViewButton.NEXT].IsEnable      = false;
                    m_ViewButton[(int)eViewButton.NEXT].TouchAnimeForbid   = true;
                    m_AbLayout[(int)eAbLayout.BUTTON_NEXT].SetChildColor( ComDefineData.m_ButtonGrayOut[2] );
					m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = false;
				}
			}
		}
		else if( ComBattle.SoloClearFg || ( m_ResultWinTeam != 0 ) )
		{
			//-------------------------------------------------
			//	LOWでなければリトライを出す
			//-------------------------------------------------
			if( ComUpdate.Instance.LowTextureFg )				//	LOW用フラグ
			{
			}
			else
			{
				// Remaining battle types show retry when the solo clear flag is set or the battle
				// was not won, except in low-texture mode.
				m_AbLayout[(int)eAbLayout.BUTTON_RETRY].enabled = true;
			}
		}

		//----------------------------------------------------
		//	コープスの場合はチュートリアル中はもう一回は表示しない
		//----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			// In CORPS, retry is hidden until both tutorial ids 11 and 12 pass ChkTutoId.
			if( !ComTutorial.ChkTutoId( 11 ) || !ComTutorial.ChkTutoId( 12 ) )
			{
				m_AbLayout[(int)eAbLayout.BUTTON_RETRY].enabled = false;
			}
		}

		//----------------------------------------------------
		//	アリーナの場合はスタミナ表示の処理はない
		//----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			
		}
		else if( ComBattle.QuestStaminaItemId >= 0 )
		{
			//----------------------------------------------------
			//	スタミナアイテムが存在する場合
			//----------------------------------------------------
			item_no = ComBattle.QuestStaminaItemId;
			draw_icon_no = GetRewardIconNo( eItemKind.ITEM, item_no );
			// GetRewardIconNo returns 1-based numbers, hence the -1 here. The non-positive case
			// that other call sites guard against is not checked here.
			m_ViewImage[(int)eViewImage.RETRY_BTN_ITEM_ICON].SetTexture( ComDisp2DMain.Instance.TexUVDataItemIcon[draw_icon_no-1], false );

			// Retry needs enough quest items: when short it stays hidden, otherwise the text shows
			// the items held and the items needed.
			if( ComBattle.QuestStaminaNeed > ComBattle.GetQuestNeedItemRest() )
			{
				m_AbLayout[(int)eAbLayout.BUTTON_RETRY].enabled = false;
			}
			else 
			{
				m_ViewText[(int)eViewText.RETRY_STAMINA].Text = ComMessage.GetText( ( int )ComMessage.eMessageIndex.REST_AND_NECESSARY_ITEM, ComBattle.GetQuestNeedItemRest(), stamina_need );
			}
		}
		else
		{
			//----------------------------------------------------
			//	スタミナ表示
			//----------------------------------------------------
			m_ViewText[(int)eViewText.RETRY_STAMINA].Text = stamina_need.ToString();
		}

		//-----------------------------------------------------
		//	コープス用結果
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			//----------------------------------------------------
			//	コープス用リザルト
			//----------------------------------------------------
			m_ViewText[(int)eViewText.REWARD_MONEY].enabled = false;		//	お金非表示
			m_AbLayout[(int)eAbLayout.CORPS_DATA].enabled = true;			//	コープス
			// The boss meter takes ratios against max HP: index MAX holds start/max and index
			// START holds now/max. Example: max 1000, start 800, now 300 gives 0.8 and 0.3. The
			// BOSS_HP step animates between the two. Both SetBossHpStart and SetBossHpNow must
			// have run first; a max of 0 makes the float division give infinity or NaN.
			m_BossHpPer[(int)eBossHpItem.MAX] = (float)m_BossHp[(int)eBossHpItem.START] / (float)m_BossHp[(int)eBossHpItem.MAX];
			m_BossHpPer[(int)eBossHpItem.START] = (float)m_BossHp[(int)eBossHpItem.NOW] / (float)m_BossHp[(int)eBossHpItem.MAX];

			//-----------------------------------------------------
			//	ダメージ表示
			//-----------------------------------------------------
			anm_group = 0;
			anm_label = 1;
			// Poses the meter at the start ratio so that BOSS_HP can animate it down from there.
			m_SpAnime2[(int)eSpAnime2.BOSS_METER].PlayPerFrameFromLabel( anm_group, anm_label, m_BossHpPer[(int)eBossHpItem.MAX] );
			m_ViewText[(int)eViewText.TOTAL_DAMAGE].Text = m_Disp2DMain.BattleMain.Calc.totalDamage.ToString();

			//-----------------------------------------------------
			//	ポイント表示
			//-----------------------------------------------------
			if( m_Disp2DMain.BattleMain.EventPoint >= 0 )
			{
				comp_item_text = m_Disp2DMain.BattleMain.EventPoint.ToString();
				m_ViewText[(int)eViewText.CORPS_POINT1].Text = ComMessage.GetText( ( int )ComMessage.eMessageIndex.CAPTION_DAMAGE_TO_BOSS );
				m_ViewText[(int)eViewText.CORPS_POINT2].Text = ComMessage.GetText( ( int )ComMessage.eMessageIndex.DAMAGE_TO_BOSS, comp_item_text );
			}
			else
			{
				// A negative event point hides both point texts.
				m_ViewText[(int)eViewText.CORPS_POINT1].enabled = false;
				m_ViewText[(int)eViewText.CORPS_POINT2].enabled = false;
			}
		}
		else
		{
			//----------------------------------------------------
			//	コープス用リザルト
			//----------------------------------------------------
			m_AbLayout[(int)eAbLayout.CORPS_DATA].enabled = false;
		}

		//----------------------------------------------------
		//	アリーナ対戦
		//----------------------------------------------------
		m_AbLayout[(int)eAbLayout.ARENA_CHAIN].enabled = false;
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			//-------------------------------------------------
			//	関係ないメーター郡を全部消す
			//-------------------------------------------------
			m_AbLayout[(int)eAbLayout.COMP_ITEM_LIST].enabled = false;
			m_AbLayout[(int)eAbLayout.DROP_ITEM_RES].enabled = false;
			m_ViewText[(int)eViewText.REWARD_MONEY].enabled = false;		//	お金非表示

			m_AbLayout[(int)eAbLayout.ARENA_DATA].enabled = true;			//	アリーナデータ
			//-------------------------------------------------
			//	ロゴ表示を結果でかえる
			//-------------------------------------------------
			if( m_ResultWinTeam == 0 )	//	0：勝利
			{
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_WIN].enabled = true;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_LOSE].enabled = false;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_DRAW].enabled = false;
			}
			else if( m_ResultWinTeam == 2 )	//	2：引き分け
			{
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_WIN].enabled = false;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_LOSE].enabled = false;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_DRAW].enabled = true;
			}
			else
			{
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_WIN].enabled = false;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_LOSE].enabled = true;
				m_ViewSwf[(int)eViewSwf.ARENA_LOGO_DRAW].enabled = false;
			}

			//-----------------------------------------------
			//	基本項目
			//-----------------------------------------------
			m_ViewText[(int)eViewText.ARENA_ITEM1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1442 );	//	順位
			m_ViewText[(int)eViewText.ARENA_ITEM2].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1443 );	//	獲得
			m_ViewText[(int)eViewText.ARENA_ITEM3].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1444 );	//	小計

			m_ViewText[(int)eViewText.ARENA_ITEM4].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1445 );	//	合計

			m_ViewText[(int)eViewText.ARENA_ITEM5].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1448 );	//	連勝ボーナス
			m_ViewText[(int)eViewText.ARENA_ITEM6].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1449 );	//	時間ボーナス

			// The seventh arena caption is not filled and stays hidden.
			m_ViewText[(int)eViewText.ARENA_ITEM7].enabled = false;

			// Points the count-up on ARENA_RESULT4 starts from. Each frame in WAIT and later adds
			// ARENA_ADD_POINT until it reaches m_ArenaPointMax, the new rank-point total.
			m_ArenaPoint  = m_Disp2DMain.BattleMain.ArenaResultRankPoint - m_Disp2DMain.BattleMain.ArenaResultPoint;
			m_ArenaPoint -= m_Disp2DMain.BattleMain.ArenaComboPoint - m_Disp2DMain.BattleMain.ArenaTimePoint;
			m_ArenaPointMax = m_Disp2DMain.BattleMain.ArenaResultRankPoint;

			// Keeps the previous rank for the "old to new" text, then stores the new rank in the
			// user parameters. The rank count-down later steps m_ArenaRank2 down by one per frame
			// until it reaches ArenaResultRank.
			m_ArenaRank1  = (int)ComUser.GetParamArena().m_Rank;
			m_ArenaRank2  = m_ArenaRank1;

			// m_ArenaRank1 was read just above, before the user's stored rank is overwritten with
			// the new one.
			ComUser.GetParamArena().m_Rank = m_Disp2DMain.BattleMain.ArenaResultRank;

			m_ArenaChainBonus = m_Disp2DMain.BattleMain.ArenaComboPoint;
			m_ArenaTimeBonus  = m_Disp2DMain.BattleMain.ArenaTimePoint;

			//-----------------------------------------------
			//	ランク変更表示
			//-----------------------------------------------
			if( m_Disp2DMain.BattleMain.ArenaTimeOverFg )
			{
				// Picks the rank text. Time over shows a fixed text. With no old rank, the new
				// rank is shown, or a fallback if there is no new rank either. With no new rank,
				// the fallback is shown. Otherwise the text reads "old to new", which
				// ContDispUpdate then counts down.
				m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1446 );
				m_ViewText[(int)eViewText.ARENA_ITEM1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1492 );
			}
			else if( m_ArenaRank1 <= 0 )
			{
				//-------------------------------------------
				//	以前の順位がない
				//-------------------------------------------
				m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1490, m_Disp2DMain.BattleMain.ArenaResultRank );

				//-------------------------------------------
				//	獲得ランクがなければランク表示
				//-------------------------------------------
				if( m_Disp2DMain.BattleMain.ArenaResultRank <= 0 )
				{
					m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1446, m_ArenaRank2 );
					m_ViewText[(int)eViewText.ARENA_ITEM1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1486 );
				}
			}
			else if( m_Disp2DMain.BattleMain.ArenaResultRank <= 0 )
			{
				//-------------------------------------------
				//	獲得ランクがなければランク表示
				//-------------------------------------------
				m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1446, m_ArenaRank2 );
				m_ViewText[(int)eViewText.ARENA_ITEM1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1486 );
			}
			else
			{
				m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1447, m_ArenaRank1, m_ArenaRank2 );
			}
			// Base points earned, shown without the chain and time bonuses. Example: result 150,
			// chain 30, time 20 shows 100.
			add_num= m_Disp2DMain.BattleMain.ArenaResultPoint - m_Disp2DMain.BattleMain.ArenaComboPoint - m_Disp2DMain.BattleMain.ArenaTimePoint;
			m_ViewText[(int)eViewText.ARENA_RESULT2].Text = add_num.ToString();
			m_ViewText[(int)eViewText.ARENA_RESULT3].Text = m_Disp2DMain.BattleMain.ArenaResultPoint.ToString();
			// Starts at m_ArenaPoint, and ContDispUpdate counts it up to m_ArenaPointMax.
			m_ViewText[(int)eViewText.ARENA_RESULT4].Text = m_ArenaPoint.ToString();
			m_ViewText[(int)eViewText.ARENA_RESULT5].Text = m_ArenaChainBonus.ToString();
			m_ViewText[(int)eViewText.ARENA_RESULT6].Text = m_ArenaTimeBonus.ToString();

			//-----------------------------------------------
			//	連勝メッセージ表示の有無
			//-----------------------------------------------
			if( m_Disp2DMain.BattleMain.ArenaComboNum >= 2 )
			{
				// Chain lengths of 2 to 4, 5 to 9, and 10 or more use three different messages.
				// Below 2 the block stays hidden.
				m_AbLayout[(int)eAbLayout.ARENA_CHAIN].enabled = true;

				if( m_Disp2DMain.BattleMain.ArenaComboNum < 5 )
				{
					m_ViewText[(int)eViewText.ARENA_CHAIN].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1480, m_Disp2DMain.BattleMain.ArenaComboNum.ToString() );
				}
				else if( m_Disp2DMain.BattleMain.ArenaComboNum < 10 )
				{
					m_ViewText[(int)eViewText.ARENA_CHAIN].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1481, m_Disp2DMain.BattleMain.ArenaComboNum.ToString() );
				}
				else
				{
					m_ViewText[(int)eViewText.ARENA_CHAIN].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1482, m_Disp2DMain.BattleMain.ArenaComboNum.ToString() );
				}
			}

			//-----------------------------------------------
			//	フレンド申請できるか
			//-----------------------------------------------
			if( m_Disp2DMain.BattleMain.ArenaEnemyUserId > 0 )
			{
				// The arena friend button needs a positive opponent id, room in the friend list,
				// sends left and no request made yet.
				if(		( ComUser.FriendNum < ComUser.FriendMax )
					&&	( ComUser.FriendSendNum != ComUser.FriendSendMax )
					&&	( (int)ComBattle.FriendStatus == (int)ComBattle.eFriendStatus.UN_REQUEST ) )
				{
					//--------------------------------
					//	フレンド申請ボタンを有効化
					//--------------------------------
					m_AbLayout[(int)eAbLayout.BUTTON_FRIEND].enabled = true;
				}
			}

			//----------------------------
			//	終わり
			//----------------------------
			m_AbLayout[(int)eAbLayout.BUTTON_BACK].enabled = true;
			m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = false;
		}
		else
		{
			//-----------------------------------------------
			//	アリーナ以外
			//-----------------------------------------------
			m_AbLayout[(int)eAbLayout.ARENA_DATA].enabled = false;			//	アリーナデータ
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	報酬のアイコンを取得
	*/
	//------------------------------------------------------------
	private int GetRewardIconNo( eItemKind kind, int item_no )
	{
		// -1 means no icon. Callers test for 0 or below.
		int draw_icon_no = -1;
		int ret_val;
		// Indexed by the weapon's KIND parameter, so KIND must be 0 to 6.
		int[] weapon_icon_no =
		{
			56,
			57,
			59,
			58,
			56,
			60,
			56,
		};

		// The listed kinds get fixed icon numbers. Any other kind reads ICON_NO from the item
		// table by item_no.
		switch( kind )
		{
		case eItemKind.WEAPON:
			ret_val = ParamCommon.GetWeapon(item_no).GetParam(ParamWeapon.KIND);
			draw_icon_no = weapon_icon_no[ret_val];
			break;

		case eItemKind.CHARA:
			draw_icon_no = 61;
			break;

		case eItemKind.MAG_STONE:
			draw_icon_no = 2;
			break;

		case eItemKind.MATERIAL:
			draw_icon_no = 9;
			break;

		case eItemKind.MONEY:
			draw_icon_no = 47;
			break;

		case eItemKind.BLACK:
			draw_icon_no = 162;
			break;

		default:
			draw_icon_no = ParamCommon.GetItemFromItemId(item_no).GetParam(ParamItem.ICON_NO);
			break;
		}

		return draw_icon_no;
	}
	//------------------------------------------------------------
	/*!
	@brief	入力チェック
	*/
	//------------------------------------------------------------
	private void ContInputCheck()
	{
		//----------------------------------------------------
		//	再戦ポップ起動
		//----------------------------------------------------
		if( m_InputType == eInputType.RETRY )
		{
			// RETRY is consumed at once, in any step, and starts the popup flow.
			m_RetryStep = eRetryStep.POPUP1;
			m_InputType = eInputType.NONE;
		}

		//----------------------------------------------------
		//	終了
		//----------------------------------------------------
		if( ( m_InputType == eInputType.EXIT ) && ( m_DispStep == eDispStep.WAIT ) )
		{
			//-------------------------------------------------
			//	戻る
			//-------------------------------------------------
			m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
		}

		//----------------------------------------------------
		//	フレンド申請起動
		//----------------------------------------------------
		if( m_InputType == eInputType.FRIEND )
		{
			//-------------------------------------------------
			//	待機時のみOK
			//-------------------------------------------------
			if( m_DispStep == eDispStep.WAIT )
			{
				//----------------------------------------------
				//	ポップアップ
				//----------------------------------------------
				m_DispStepReq = eDispStep.FRIEND_ARENA;
			}
			// FRIEND is cleared even outside WAIT, so a tap during the presentation is dropped.
			// EXIT above is not cleared here: it keeps its value until SetFinish or InitStart, and
			// once WAIT has moved on to FRIEND its check no longer matches.
			m_InputType = eInputType.NONE;
		}

		//----------------------------------------------------
		//	報酬スクロール
		//----------------------------------------------------
		if( m_DropRewardNum > 3 )
		{
			// Dragging is active only when more than three panels are shown.
			float new_x = 0;
			float new_y = 0;

			//-----------------------------------------------------
			//	初期化
			//-----------------------------------------------------
			new_x = 0f;
			new_y = 0f;

			//-----------------------------------------------------
			//	入力あり
			//-----------------------------------------------------
			if( m_DropRewardScrollFg )
			{
				//-------------------------------------------------
				//	スクロール中
				//-------------------------------------------------
				if( GameInput.GetTouchNow( out new_x, out new_y ) )
				{
					float move_y;

					//---------------------------
					//	移動量を計算
					//---------------------------
					move_y = m_TouchOldY - new_y;
					// Moves by the difference from last frame's Y, so speed follows the finger.
					// Example: Y from 200 to 185 gives a move of 15.
					m_ViewScroll.SetTargetY( move_y, 0.5f, true );
					m_TouchOldY = new_y;
				}
				else
				{
					//---------------------------
					//	終了
					//---------------------------
					m_DropRewardScrollFg = false;
				}
			}
			else
			{
				//---------------------------
				//	スクロールの起動
				//---------------------------
				if( GameInput.GetTouchStart( out new_x, out new_y ) )
				{
					// A drag starts only when the touch begins inside the scroll view, and it ends
					// when the touch is released.
					if( m_ViewScroll.LayoutHitCheck( new_x, new_y ) )
					{
						m_DropRewardScrollFg = true;
						m_TouchOldY = new_y;
					}
				}
			}
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	再戦
	*/
	//------------------------------------------------------------
	private void ContRetryUpdate()
	{
		// Advanced once per frame from ContMain. POPUP1 picks a message and the next step from the
		// player's resources, and POPUP2 confirms a retry. POPUP3 offers the shop, after which the
		// flow comes back to POPUP1. WEAPON_POPUP1 and CORPS_LINK wait for their own popups.
		ComAlart.eButton win_ret;
		string num_text;
		int ret;

		switch( m_RetryStep )
		{
			//----------------------------------------------------
			//	なにもしない
			//----------------------------------------------------
		case eRetryStep.NONE:
			break;

			//----------------------------------------------------
			//　ポップアップ1
			//----------------------------------------------------
		case eRetryStep.POPUP1:
			if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
			{
				// Outside the arena period (set by ContCbButtonRetry) only an OK notice is shown.
				// WEAPON_POPUP1 just waits for OK.
				if( m_ArenaNextBanFg )
				{
					ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END_RETRY_DENY );
					m_RetryStep = eRetryStep.WEAPON_POPUP1;
					break;
				}
				//-----------------------------------------------------
				//	残り対戦数
				//-----------------------------------------------------
				ret = ComBattle.ArenaNextMatchMax -  ComBattle.ArenaNextMatchNum - 1;
				// Matches left after the next one. Example: a maximum of 5 with 2 played gives 5 -
				// 2 - 1 = 2. A value of 10 or more picks a different message.
				num_text = ( ret ).ToString();
				// Arena stamina first; if that is short, arena items plus stamina. Only one point
				// is needed for one match.
				if( ComUser.SortieArenaPointRest >= 1 )			//	回復分だけならいける
				{
					if( ret >= 10 )
					{
						ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END_10, num_text );
					}
					else
					{
						ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END, num_text );
					}
					m_RetryStep = eRetryStep.POPUP2;
				}
				else if( ( ComUser.ChkItemArenaItem() + ComUser.SortieArenaPointRest ) >= 1 )	//	スタミナアイテム込みならいける
				{
					if( ret >= 10 )
					{
						ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END_ITEM_10, num_text );
					}
					else
					{
						ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END_ITEM, num_text );
					}
					m_RetryStep = eRetryStep.POPUP2;
				}
				else
				{
					ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_ENTRY_END_SHOP, num_text );
					m_RetryStep = eRetryStep.POPUP3;
				}
			}
			else
			{
				// When owned weapons already reach the cap, retry is refused and the button is
				// hidden.
				if( m_Disp2DMain.BattleMain.OwnerWeaponNum >= ComUser.OwnerWeaponMax )
				{
					//----------------------------------------------------
					//	武器の空きがありません
					//----------------------------------------------------
					ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.OVER_ABOUT_KANKON );
					m_RetryStep = eRetryStep.WEAPON_POPUP1;
					m_AbLayout[(int)eAbLayout.BUTTON_RETRY].enabled = false;
				} 
				else if(	( ComBattle.QuestStaminaItemId >= 0 )
						&&	( ComBattle.GetQuestNeedItemRest() >= ComBattle.QuestStaminaNeed ) )	//	スタミナアイテム
				{
					// Checks in order: quest items when the quest uses them, then natural stamina,
					// then stamina plus recovery items. If none is enough, the shop is offered.
					ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE_ITEM );
					m_RetryStep = eRetryStep.POPUP2;
				}
				else if( ComUser.SortieQuestPointRest >= ComBattle.QuestStaminaNeed )						//	回復分だけならいける
				{ 
					ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE );
					m_RetryStep = eRetryStep.POPUP2;
				}
				else if( ( ComUser.ChkItemSortieItem() + ComUser.SortieQuestPointRest ) >= ComBattle.QuestStaminaNeed )	//	スタミナ回復アイテムありの場合
				{
					ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE_STAMINA_ITEM );
					m_RetryStep = eRetryStep.POPUP2;
				}
				else
				{
					ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE_STAMINA_SHOP );
					m_RetryStep = eRetryStep.POPUP3;
				}
			}
			break;

			//----------------------------------------------------
			//　ポップアップ2
			//	スタミナを消費して遊ぶパターン
			//----------------------------------------------------
		case eRetryStep.POPUP2:
			//-------------------------------------------------
			//	はい→スタミナ消費
			//	いいえ→戻る
			//-------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.DECIDE:			//	はい
				// DECIDE moves from POPUP2 to RETRY_START. This relies on the two being adjacent
				// in eRetryStep.
				m_RetryStep = m_RetryStep + 1;
				break;

			case ComAlart.eButton.CANCEL:			//	いいえ
				m_RetryStep = eRetryStep.NONE;
				break;
			}
			break;

			//----------------------------------------------------
			//　再戦開始
			//----------------------------------------------------
		case eRetryStep.RETRY_START:
			//-----------------------------------------------------
			//	アウト
			//-----------------------------------------------------
			m_BaseLayoutAnimStepReq = eLayoutBaseAnime.OFF;
			// Slides the base and completion layouts out and sets the retry and end requests on
			// BattleMain, which ends the screen.
			m_CompLayoutAnimStepReq= eLayoutBaseAnime.OFF;

			//-----------------------------------------------------
			//	再戦リクエスト
			//-----------------------------------------------------
			m_Disp2DMain.BattleMain.ResultRetryReq = true;
			m_Disp2DMain.BattleMain.ResultEndReq = true;

			//-----------------------------------------------------
			//	終了
			//-----------------------------------------------------
			m_RetryStep = eRetryStep.NONE;
			break;

			//----------------------------------------------------
			//　ポップアップ3
			//	ショップへ飛ぶか
			//----------------------------------------------------
		case eRetryStep.POPUP3:
			//-------------------------------------------------
			//	はい→ショップへ飛ぶ
			//	いいえ→戻る
			//-------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.DECIDE:			//	はい
				// Yes opens the shop. The flow returns to POPUP1 after the shop closes, so the
				// resources are checked again.
				m_RetryStep = eRetryStep.SHOP_REQ;
				break;

			case ComAlart.eButton.CANCEL:			//	いいえ
				m_RetryStep = eRetryStep.NONE;
				break;
			}
			break;

			//----------------------------------------------------
			//　ショップへ飛ぶパターン
			//----------------------------------------------------
		case eRetryStep.SHOP_REQ:
			//-------------------------------------------------
			//	ショップのセットアップ
			//-------------------------------------------------
			if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
			{
				ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.ARENA );
			}
			else
			{
				ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.ENERGY );
			}
			m_RetryStep = eRetryStep.SHOP_NOW;
			break;

		case eRetryStep.SHOP_NOW:
			//-------------------------------------------------
			//	ショップ終了
			//-------------------------------------------------
			if( ComUpdate.Instance.Shop.ShopType != ComShop.eShopType.NONE )
			{
				// Waits for as long as any shop screen is open.
				break;
			}
			m_RetryStep = eRetryStep.POPUP1;	//	やり直すのでぽっぷあっぷに
			break;

		case eRetryStep.WEAPON_POPUP1:
			//-------------------------------------------------
			//	ボタン待ち
			//-------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.OK:			//	OK
				// Both notices that lead to this step end on OK.
				m_RetryStep = eRetryStep.NONE;
				break;
			}
			break;

		case eRetryStep.CORPS_LINK:
			//----------------------------------------------------
			//	警告後の決定確認
			//----------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.DECIDE:
				// Clears AfterDramaFg so that the call below takes the normal CORPS exit path
				// instead of showing the warning again. It is then set back for the rest of the
				// game.
				ComBattle.AfterDramaFg = false;	//	ドラマフラグを途中で切る
				ContCbButtonCorps();			//	コープス選択へ
				ComBattle.AfterDramaFg = true;	//	戻す
				break;
			case ComAlart.eButton.CANCEL:
				m_RetryStep = eRetryStep.NONE;	
				break;

			}
			break;
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	コンティニューの更新
	*/
	//------------------------------------------------------------
	public bool ContContinueUpdate()
	{
		// Continue popup flow, ticked from outside this class. It returns true when the flow ends
		// (cancel, success or a closed POPUP3), and the step is then back at INIT.
		ComAlart.eButton win_ret;
		string item_name;
		string item_num;
		string item_num_have;
		int mag_stone_id;
		int mag_stone_num = 1;

		switch( m_ContinueStep )
		{
			//----------------------------------------------------
			//　初期化
			//----------------------------------------------------
		case eContinueStep.INIT:
			m_ContinueStep = eContinueStep.POPUP1;
			break;

			//----------------------------------------------------
			//　ポップアップ1
			//----------------------------------------------------
		case eContinueStep.POPUP1:
			mag_stone_id = ParamCommon.GetItemIdFromItemNo( 10001 );		//	マグ石
			// ContinueMagStone supplies the cost text and ContinueCount the count text.
			item_num = ( ComBattle.ContinueMagStone ).ToString();
			// At 99 or more continues a message variant without the count is used.
			if( ComBattle.ContinueCount >= 99 )
			{
				ComAlart.SetItemSMWindowYesNo( mag_stone_id, (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE_END, item_num );		//	続けてプレイしますか
			}
			else
			{
				item_num_have = ( ComBattle.ContinueCount ).ToString();
				ComAlart.SetItemSMWindowYesNo( mag_stone_id, (int)ComMessage.eMessageIndex.ICON_INFORMATION_CONTINUE, item_num, item_num_have );		//	続けてプレイしますか
			}
			ComAlart.SetHeaderText( (int)ComMessage.eMessageIndex.INFORMATION_CONTINUE_HEADER );	//	続けてプレイしますか
			item_name = ParamCommon.GetItemFromItemId(mag_stone_id).GetName();
			ComAlart.SetText( ComAlart.eText.ITEM_NAME, 16, item_name, item_num );
			m_ContinueStep = eContinueStep.POPUP2;
			break;

			//----------------------------------------------------
			//　ポップアップ2
			//----------------------------------------------------
		case eContinueStep.POPUP2:
			// The continue animation is ticked every frame while the popup is open.
			m_Disp2DContinue.ContMain();

			//----------------------------------------------------
			//	ショップ切り替えてるならばポップアップはやり直し
			//----------------------------------------------------
			if( ComUpdate.Instance.Shop.ShopType != ComShop.eShopType.NONE )
			{
				// A shop opened from the popup closes the popup. SHOP3 waits for the shop to close
				// and then shows POPUP1 again.
				ComAlart.SetWindowClose();
				m_ContinueStep = eContinueStep.SHOP3;
				break;
			}

			//-------------------------------------------------
			//	ボタン待ち
			//-------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.DECIDE:
				if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
				{
					mag_stone_num = ParamCommon.CorpsRetryNeedMagStone;			//	必要なマグストン
				}
				else
				{
					mag_stone_num = ParamCommon.SoloQuestRetryNeedMagStone;	
				}

				// The needed amount depends on battle type (CORPS or solo). When short, the player
				// goes to the shop prompt instead of the server.
				if( mag_stone_num > ComUser.MagStoneRest )
				{
					//-------------------------------
					//	マグストン不足
					//-------------------------------
					m_ContinueStep = eContinueStep.SHOP1;
				}
				else
				{
					//-------------------------------
					//	サーバーへ報告
					//-------------------------------
					m_ContinueStep = eContinueStep.ACCESS1;
				}
				// Either answer stops the continue animation once the player has decided.
				m_Disp2DContinue.SetFinish();
				break;

			case ComAlart.eButton.CANCEL:
				//-------------------------------
				//	やめる
				//-------------------------------
				m_Disp2DContinue.SetFinish();
				m_ContinueStep = eContinueStep.INIT;
				return true;
			}
			break;

			//----------------------------------------------------
			//　ショップ確認
			//----------------------------------------------------
		case eContinueStep.SHOP1:
			//-------------------------------------------------
			//	はい→ショップへ飛ぶ
			//	いいえ→戻る
			//-------------------------------------------------
			ComAlart.SetNormalSWindowYesNo( 840 );
			m_ContinueStep = eContinueStep.SHOP2;
			break;

		case eContinueStep.SHOP2:
			//-------------------------------------------------
			//	はい→ショップへ飛ぶ
			//	いいえ→戻る
			//-------------------------------------------------
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.DECIDE:			//	はい
				//-------------------------------------------------
				//	ショップのセットアップ
				//-------------------------------------------------
				ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.MAG_STONE );
				m_ContinueStep = eContinueStep.SHOP3;
				break;

			case ComAlart.eButton.CANCEL:			//	いいえ
				m_ContinueStep = eContinueStep.POPUP1;
				break;
			}
			break;

		case eContinueStep.SHOP3:
			//-------------------------------------------------
			//	ショップ終了
			//-------------------------------------------------
			if( ComUpdate.Instance.Shop.ShopType != ComShop.eShopType.NONE )
			{
				break;
			}
			m_ContinueStep = eContinueStep.POPUP1;	//	やり直すのでぽっぷあっぷに
			break;

			//----------------------------------------------------
			//　アクセス
			//----------------------------------------------------
		case eContinueStep.ACCESS1:
			//-------------------------------------------------
			//	通信開始
			//-------------------------------------------------
			m_NetContinue.Request();

			//-----------------------------------------------------
			//	ハイ次へ
			//-----------------------------------------------------
			m_ContinueStep = m_ContinueStep + 1;	
			// ACCESS1 to ACCESS3 run in enum order, advanced with +1. Failure or error sends the
			// player to the error page and the step stays at ACCESS2.
			break;

		case eContinueStep.ACCESS2:
			//-------------------------------------------------
			//	通信結果
			//-------------------------------------------------
			if( m_NetContinue.ChkSuccess() )
			{
				//-----------------------------------------------------
				//	ハイ次へ
				//-----------------------------------------------------
				m_ContinueStep = m_ContinueStep + 1;
			}
			else if( m_NetContinue.ChkFailed() )
			{
				// Failure and error both open the error page, and the step stays at ACCESS2.
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetContinue.ResultCode, m_NetContinue.ErrorMessage, true );
			}
			else if ( m_NetContinue.ChkError() )
			{
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetContinue.ResultCode, m_NetContinue.ErrorMessage, true );
			}
			break;

			//----------------------------------------------------
			//　アクセス3
			//	通信が終わった時
			//----------------------------------------------------
		case eContinueStep.ACCESS3:
			//-------------------------------------------------
			//	続ける
			//-------------------------------------------------
			m_Disp2DMain.BattleMain.ResultContinueReq = true;
			// Sets both the continue and the end request on BattleMain, as RETRY_START does for a
			// retry.
			m_Disp2DMain.BattleMain.ResultEndReq = true;

			//-----------------------------------------------------
			//	終了
			//-----------------------------------------------------
			m_ContinueStep = eContinueStep.INIT;
			return true;

			//----------------------------------------------------
			//　ポップアップ3
			//----------------------------------------------------
		case eContinueStep.POPUP3:
			win_ret = ComAlart.GetInputButton();
			switch( win_ret )
			{
			case ComAlart.eButton.CLOSE:
				m_ContinueStep = eContinueStep.INIT;
				return true;
			}
			break;
		}

		return false;
	}
	//------------------------------------------------------------
	/*!
	@brief	特殊イベント発生時の表示待ち
	*/
	//------------------------------------------------------------
	bool ContEventWait()
	{
		// On the first frame the event type is read and cleared, so it is shown only once. A value
		// of 0 or below skips the step. Otherwise message EVENT_WIN1 + type is shown and the step
		// waits for OK.
		if( m_CntDispStep == 0 )
		{
			int win_index = m_Disp2DMain.BattleMain.ResultEventType;
			m_Disp2DMain.BattleMain.ResultEventType = 0;

			if( win_index <= 0 )
			{
				return true;
			}

			//----------------------------------------------------
			//	警告を出す
			//----------------------------------------------------
			ComAlart.SetNormalSWindowOk( win_index+(int)ComMessage.eMessageIndex.EVENT_WIN1 );

			return false;
		}

		//-----------------------------------------------------
		//	確認する
		//-----------------------------------------------------
		ComAlart.eButton ab;
		// Later frames poll the popup, and only OK ends the step.
		ab = ComAlart.GetInputButton();
		switch( ab )
		{
		case ComAlart.eButton.OK:
			return true;
		}

		return false;
	}
	//------------------------------------------------------------
	//	初回クリア報酬の表示待ち
	//------------------------------------------------------------
	bool ContFirstRewardWait()
	{
		string	item_name, item_num;
		ComAlart.eButton win_ret;

		// Shows the first-clear reward once and clears the ComBattle fields to -1, so a later
		// result does not show it again. Quests 1001001 and 1001007 also reset the drama manager
		// and set tutorial flags, which the following steps read.
		if( m_CntDispStep == 0 )
		{
			if( ComBattle.FirstRewardKind != -1 )
			{
				// The name and count fill the ITEM_NAME text of the reward window.
				item_name = ImageIdPurser.Instance.GetRewardInfoToName( ComBattle.FirstRewardKind, ComBattle.FirstRewardValue );
				item_num  = ComBattle.FirstRewardCount.ToString();
				
				ComAlart.SetRewardSMWindowOk( ComBattle.FirstRewardKind, ComBattle.FirstRewardValue, (int)ComMessage.eMessageIndex.FIRST_CLEAR_WINDOW_TEXT );		
				ComAlart.SetHeaderText( (int)ComMessage.eMessageIndex.FIRST_CLEAR_WINDOW_HEADER );
				ComAlart.SetText( ComAlart.eText.ITEM_NAME, 725, item_name, item_num );
				ComAlart.SetOpenWindowSe( 35 );											//	開始時SE

				// These quest checks run only when a first-clear reward exists, since they sit
				// inside that branch.
				if( ComBattle.QuestNo == 1001001 )
				{
					//-----------------------------------------------
					//	初めてクリアしたクエスト1-1でチュートリアル起動
					//-----------------------------------------------
					ComUpdate.Instance.ResetDramaManager( true );	//	ドラママネージャリセット
					m_TutoFirstRewardFg = true;		//	チュートリアル演出発生
				}

				if( ComBattle.QuestNo == 1001007 )
				{
					//-----------------------------------------------
					//	初めてクリアしたクエスト1-7でチュートリアル起動
					//-----------------------------------------------
					ComUpdate.Instance.ResetDramaManager( true );	//	ドラママネージャリセット
					m_TutoStaminaHintFg = true;		//	チュートリアル演出発生
				}

				//-----------------------------------------------------
				//	一度表示したらクリア
				//-----------------------------------------------------
				ComBattle.FirstRewardKind = -1;
				ComBattle.FirstRewardValue = -1;
				ComBattle.FirstRewardCount = -1;
			}
			else
			{
				//-------------------------------------------------
				//	演出おしまい
				//-------------------------------------------------
				m_TutoFirstRewardFg = false;
				// Without a reward both tutorial flags are cleared, so the three tutorial steps
				// that follow pass straight through.
				m_TutoStaminaHintFg = false;
				return true;
			}
		}

		//-----------------------------------------------------
		//	確認する
		//-----------------------------------------------------
		win_ret = ComAlart.GetInputButton();
		switch( win_ret )
		{
		case ComAlart.eButton.OK:
			return true;
		}

		return false;
	}
	//------------------------------------------------------------
	//	チュートリアル用の初期化終了検査
	//------------------------------------------------------------
	bool ContTutoDramaInitWait()
	{
		//----------------------------------------------------
		//	クリア報酬がない場合、無条件にフラグオフにしているため実質的に
		//	「クリア報酬があってかつ表示フラグがONのもの」というフラグになっています。
		//----------------------------------------------------
		if( m_TutoFirstRewardFg || m_TutoStaminaHintFg )
		{
			//----------------------------------------------------
			//	ドラマの初期化待ち
			//----------------------------------------------------
			if( ComDrama.IsInitEnd() == false )
			{
				return false;
			}
		}
		
		return true;
	}
	//------------------------------------------------------------
	//	チュートリアル、初回クリア報酬演出
	//------------------------------------------------------------
	bool ContTutoFirstRewardWait()
	{
		if( m_CntDispStep == 0 )
		{
			// Plays only when ContFirstRewardWait flagged quest 1001001. Otherwise the step ends
			// on its first frame.
			if( m_TutoFirstRewardFg )
			{
				//-----------------------------------------------------
				//	演出再生
				//-----------------------------------------------------
				ComDrama.DramaStart( "01_01_140", false, (DramaVariable)null, Render2DManager.eLayer.CEN_TOP );
				return false;
			}
			return true;
		}

		// Waits for the drama to go to sleep on both normal and abnormal ends, then resets it so
		// the next step starts clean.
		if( ComDrama.IsDramaSleep() )
		{
			//-----------------------------------------------------
			//	演出終了(正常でも異常でもここにくる)
			//-----------------------------------------------------
			ComDrama.DramaReset();
			return true;
		}

		return false;
	}
	//------------------------------------------------------------
	//	チュートリアル、スタミナ説明演出
	//------------------------------------------------------------
	bool ContTutoStaminaHintWait()
	{
		if( m_CntDispStep == 0 )
		{
			if( m_TutoStaminaHintFg )
			{
				//-----------------------------------------------------
				//	演出再生
				//-----------------------------------------------------
				ComDrama.DramaStart( "01_01_425", false, (DramaVariable)null, Render2DManager.eLayer.CEN_TOP );
				return false;
			}
			return true;
		}

		// This step ends on IsDramaPlayEnd, whereas the first-reward step ends on IsDramaSleep.
		if( ComDrama.IsDramaPlayEnd() )
		{
			//-----------------------------------------------------
			//	演出終了(正常でも異常でもここにくる)
			//-----------------------------------------------------
			ComDrama.DramaReset();
			return true;
		}

		return false;
	}
	//------------------------------------------------------------
	/*!
	@brief フレンド申請の更新
	*/
	//------------------------------------------------------------
	bool ContFriendReqUpdate()
	{
		// Returns true while the flow needs more frames. On false, FRIEND moves to FINISH and
		// FRIEND_ARENA returns to WAIT. Once the flow reaches NONE, later calls return false at
		// once, since only InitStart and an arena cancel set it back to INIT.
		bool retval = false;
		string item_name = ComBattle.FriendName;

		//-------------------------------------------
		//	アリーナから呼ばれたかどうか
		//-------------------------------------------
		if( m_DispStep == eDispStep.FRIEND_ARENA )
		{
			// The arena opponent's name replaces the helper's name in the result messages.
			item_name = m_Disp2DMain.BattleMain.Calc.btlDataInfo.arenaEnemyName;
		}


		switch( m_FriendStep )
		{
			// No helper, an existing friendship, a pending request either way, or a full friend
			// list ends the flow without a popup. A full send quota shows a notice first.
			case eFriendStep.INIT:
				//-------------------------------------------------
				//	フレンドがいない
				//-------------------------------------------------
				if( ( m_DispStep == eDispStep.FRIEND ) && ( ComBattle.FriendUserId < 0 ) )
				{
					m_FriendStep = eFriendStep.NONE;
				}
				else if( ComBattle.FriendStatus == ComBattle.eFriendStatus.FRIEND )			//	すでにフレンド
				{
					m_FriendStep = eFriendStep.NONE;
				}
				else if(	( ComBattle.FriendStatus == ComBattle.eFriendStatus.SEND )					//	送信中
						||	( ComBattle.FriendStatus == ComBattle.eFriendStatus.RESERVE ) )				//	受信中
				{
					m_FriendStep = eFriendStep.NONE;
				}
				else if( ComUser.FriendNum >= ComUser.FriendMax )						//	フレンド数
				{
					//-------------------------------------------------
					//	リスト上限
					//-------------------------------------------------
					m_FriendStep = eFriendStep.NONE;
				}
				else if( ComUser.FriendSendNum == ComUser.FriendSendMax )				//	送信中(上限)
				{
					m_FriendStep = eFriendStep.ALREADY_WAIT;
					ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.FRIEND_REQUEST_MY_MAX );
					retval = true;
				}
				else
				{
					//------------------------------
					//	申請しますか？
					//------------------------------
					if( m_DispStep == eDispStep.FRIEND )
					{
						ComAlart.SetNormalSWindowYesNo( (int)ComMessage.eMessageIndex.FRIEND_REQUSET_CONFIRM, ComBattle.FriendName );
					}
					else
					{
						ComAlart.SetNormalSWindowYesNo( (int)ComMessage.eMessageIndex.ARENA_CONFIRM_FRIEND, m_Disp2DMain.BattleMain.Calc.btlDataInfo.arenaEnemyName );
					}
					ComAlart.SetButtonSe( ComAlart.eButton.DECIDE, 25 );									//	はいSE
					ComAlart.SetOpenWindowSe( 34 );															//	開始時SE
					m_FriendStep = eFriendStep.WAIT;
					retval = true;
				}
				break;

			case eFriendStep.WAIT:
				retval = true;
				switch( ComAlart.GetInputButton() )
				{
				case ComAlart.eButton.DECIDE:
					if( m_DispStep == eDispStep.FRIEND_ARENA )
					{
						// Targets the arena opponent from FRIEND_ARENA and the helper otherwise.
						m_NetReqFriendRequest.Request( m_Disp2DMain.BattleMain.ArenaEnemyUserId, ComNetReqFriendRequest.ePARAM.REQUEST );
					}
					else
					{
						m_NetReqFriendRequest.Request( ComBattle.FriendUserId, ComNetReqFriendRequest.ePARAM.REQUEST );
					}
					m_FriendStep = eFriendStep.ACCESS;
					break;

				case ComAlart.eButton.CANCEL:
					// Cancelling in the arena goes back to INIT and returns false. A later press
					// of the friend button can then ask again. Cancelling for the helper ends the
					// flow.
					if( m_DispStep == eDispStep.FRIEND_ARENA )
					{
						m_FriendStep = eFriendStep.INIT;
						retval = false;
					}
					else
					{
						m_FriendStep = eFriendStep.NONE;
					}
					break;
				}
				break;

			case eFriendStep.ACCESS:
				// Polled each frame until the request succeeds, fails or reports an error.
				if( m_NetReqFriendRequest.ChkSuccess() )
				{
					//------------------------------
					//	申請完了
					//------------------------------
					ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.SUCCESS_FRIEND_REQUEST, item_name );
					ComAlart.SetButtonSe( ComAlart.eButton.OK, 4 );											//	はいSE
					m_FriendStep = eFriendStep.AFTER;
				}
				else if( m_NetReqFriendRequest.ChkFailed() )
				{
					m_FriendStep = eFriendStep.NONE;
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqFriendRequest.ResultCode, m_NetReqFriendRequest.ErrorMessage, true );
				}
				else if ( m_NetReqFriendRequest.ChkError() )
				{
					//-------------------------------
					//	エラー発生
					//-------------------------------
					if( m_NetReqFriendRequest.ResultCode == ISystemErrorCode.BattleErrorCode.FRIEND_ALREADY_REQUEST )
					{
						ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.ALREADY_REQUEST, item_name );
						m_FriendStep = eFriendStep.AFTER;
					}
					else if( m_NetReqFriendRequest.ResultCode == ISystemErrorCode.BattleErrorCode.FRIEND_MAX )
					{
						ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.SUCCESS_FRIEND_REQUEST, item_name );
						ComAlart.SetButtonSe( ComAlart.eButton.OK, 4 );											//	はいSE
						m_FriendStep = eFriendStep.AFTER;
					}
					else if( m_NetReqFriendRequest.ResultCode == ISystemErrorCode.BattleErrorCode.FRIEND_REQUEST_SENT_MAX )
					{
						ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.FRIEND_REQUEST_TARGET_MAX, item_name );
						m_FriendStep = eFriendStep.AFTER;
					}
					else if( m_NetReqFriendRequest.ResultCode == ISystemErrorCode.BattleErrorCode.FRIEND_REFUSE_REQUEST )
					{
						ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.FRIEND_REQUEST_REFUSE, item_name );
						m_FriendStep = eFriendStep.AFTER;
					}
					else if( m_NetReqFriendRequest.ResultCode == ISystemErrorCode.BattleErrorCode.FRIEND_ALREADY_REGIST )
					{
						// An already registered friend ends the flow without a message.
						m_FriendStep = eFriendStep.NONE;
					}
					else
					{
						m_FriendStep = eFriendStep.NONE;
						SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqFriendRequest.ResultCode, m_NetReqFriendRequest.ErrorMessage, true );
					}
				}
				// Runs on every frame while waiting for the reply, not only when it ends. The
				// button is hidden as soon as a request is sent.
				m_AbLayout[(int)eAbLayout.BUTTON_FRIEND].enabled = false;
				retval = true;
				break;

			case eFriendStep.AFTER:
				// AFTER waits for the result notice to be closed with OK or CLOSE.
				if( ( ComAlart.GetInputButton() == ComAlart.eButton.OK ) || ( ComAlart.GetInputButton() == ComAlart.eButton.CLOSE ) )
				{
					m_FriendStep = eFriendStep.NONE;
				}
				retval = true;
				break;

			case eFriendStep.ALREADY_WAIT:
				//-------------------------------------------------
				//	送信中(上限)後処理
				//-------------------------------------------------
				if( ComAlart.GetInputButton() == ComAlart.eButton.OK )
				{
					// Returns false on OK, which ends the flow.
					m_FriendStep = eFriendStep.NONE;
				}
				else
				{
					retval = true;
				}
				break;

			default:
				break;
		}

		return retval;
	}
	//------------------------------------------------------------
	/*!
	@brief	ボタンの有効無効化
	*/
	//------------------------------------------------------------
	void ContButtonUpdate()
	{
		// Runs every frame. Buttons are locked before WAIT, while a shop is open, while
		// BattleMain.SortiePointStep is above 0, and during the arena friend flow.
		int i;
		bool res_flag;

		if( ComUpdate.Instance.Shop.ShopType != ComShop.eShopType.NONE )
		{
			//-------------------------------------------------
			//	ショップ中は無効化
			//-------------------------------------------------
			res_flag = true;
		}
		else
		{
			res_flag = false;
		}
		
		if( m_Disp2DMain.BattleMain.SortiePointStep > 0 )
		{
			//-----------------------------------------------------
			//	スタミナ処理中は押せない
			//-----------------------------------------------------
			res_flag = true;
		}
		
		//-------------------------------------------------
		//	フレンド申請中は押せない
		//-------------------------------------------------
		if( m_DispStep == eDispStep.FRIEND_ARENA )
		{
			res_flag = true;
		}

		if( (int)m_DispStep < (int)eDispStep.WAIT  || res_flag)
		{
			//-------------------------------------------------
			//	待機までは押せない
			//-------------------------------------------------
			for( i = 0; i < (int)eViewButton.NUM; i++ )
			{
                // A disallowed arena NEXT is greyed out while locked. When unlocked, only its
                // block is shown again and its UIC stays off.
                if( !m_ArenaNextButtonFg && ( i == (int)eViewButton.NEXT ) )
                {
					if( ComBattle.ArenaNextMatchMax > 0 )
					{
	                    //---------------------------------------------------------
	                    //  再戦ボタンを押せなくする
	                    //---------------------------------------------------------
	                    m_BaseUic[i].IsEnable      = false;
	                    m_ViewButton[i].TouchAnimeForbid   = true;
	                    // m_AbLayout is indexed as BUTTON_CORPS + i. This relies on eViewButton
	                    // and eAbLayout sharing the order CORPS, EXIT, RETRY, NEXT.
	                    m_AbLayout[(int)eAbLayout.BUTTON_CORPS + i].SetChildColor( ComDefineData.m_ButtonGrayOut[2] );
					}
                }
                else
                {
					m_BaseUic[i].IsEnable = false;
					m_ViewButton[i].TouchAnimeForbid = true;
                }
			}
		}
		else
		{
			//-------------------------------------------------
			//	押せるようにする
			//-------------------------------------------------
			for( i = 0; i < (int)eViewButton.NUM; i++ )
			{
                if( !m_ArenaNextButtonFg && ( i == (int)eViewButton.NEXT ) )
                {
                    m_AbLayout[(int)eAbLayout.BUTTON_NEXT].enabled = true;
                }
                else
                {
					// Unlocking also restores the normal colour on the matching block.
					m_BaseUic[i].IsEnable = true;
					m_ViewButton[i].TouchAnimeForbid = false;
	                // The unlock loop greys or ungreys m_AbLayout[BUTTON_CORPS + i] for all eight
	                // buttons. For i = 6 and 7 that is STAMINA_REST and STAMINA_ADD.
	                m_AbLayout[(int)eAbLayout.BUTTON_CORPS + i].SetChildColor( ComDefineData.m_ButtonGrayOut[0] );
                }
			}
		}
	}
	//------------------------------------------------------------
	//
	//	経験値加算をする
	//
	//------------------------------------------------------------
	bool SetPlayerExpAdd( float add )
	{
		// Returns true while the player's simulated level still needs frames, which keeps UNIT_EXP
		// running.
		short label_start;
		short label_end;
		int old_num;
		int now_num;
		int num;
		int[,] level_num_image =
		{
			//----------------------------------------------------
			//	前回レベルの数字画像
			//----------------------------------------------------
			{
				1566, 1567, 1568, 1569, 1570, 1571, 1572, 1573, 1574, 1575,
			},

			//----------------------------------------------------
			//	今回レベルの数字画像
			//----------------------------------------------------		
			{
				1579, 1580, 1581, 1582, 1583, 1584, 1585, 1586, 1587, 1588,
			}
		};
		
		//----------------------------------------------------
		//	最初はぜんぶ加算しない
		//----------------------------------------------------
		if( m_CntDispStep < (int)(AppEnv.GetFrameRate() * BASE_LAYOUT_ANIME_SEC) )
		{
			// Returns true during the first frames so that UNIT_EXP does not end early.
			return true;
		}
		
		//----------------------------------------------------
		//	最大レベル
		//----------------------------------------------------
		if( (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] >= ComUser.UserLevelMax )
		{
			// At the maximum level nothing is added.
			return false;
		}

		//----------------------------------------------------
		//	加算し終わっていて演出中でなければ更新の必要なし
		//----------------------------------------------------
		if( m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] >= m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW] )
		{
			if( !m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsDisp )
			{
				return false;
			}
		}

		//----------------------------------------------------
		//	加算
		//----------------------------------------------------
		old_num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM];
		// Example: SIM 12.95 plus 0.05 gives 13.0, above old_num 12, so the level-up effect plays
		// with 13.
		m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] += add;
		if( m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] > m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW] )
		{
			m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] = m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW];
		}

		//----------------------------------------------------
		//	レベルアップ演出発生
		//----------------------------------------------------
		if( (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] > old_num )
		{
			//-------------------------------------------------
			//	出現演出
			//-------------------------------------------------
			num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM];
			label_start = 0;
			label_end = 1;
			m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.PlayOnceByLabel( label_start, label_end );
			m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsDisp = true;
			m_ViewText[(int)eViewText.LEADER_LEVEL].Text = num.ToString();

			label_start = 0;
			label_end = 1;
			m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.PlayOnceByLabel( label_start, label_end );
			m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.IsDisp = true;
			ComSound.PlaySe( ComSound.eSeList.WINDOW_GLAD );

			//-------------------------------------------------
			//	演出用数字(前回)
			//-------------------------------------------------
			if( old_num < 10 )
			{
				// Each row has ten digit images, so levels under 10 fill the single-digit slot and
				// levels 10 to 99 use the other two. Example: 23 puts 3 in BEFOR_10 and 2 in
				// BEFOR_100, and -1 clears the unused slot.
				num = level_num_image[0, old_num];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_1, num );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_10, -1 );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_100, -1 );
			}
			else
			{
				num = level_num_image[0, old_num%10];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_10, num );
				num = level_num_image[0, old_num/10];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_100, num );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.BEFOR_1, -1 );
			}

			//----------------------------------
			//	演出用数字(今回)
			//----------------------------------
			now_num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM];
			if( now_num < 10 )
			{
				num = level_num_image[1, now_num];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_1, num );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_10, -1 );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_100, -1 );
			}
			else
			{
				num = level_num_image[1, now_num%10];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_10, num );
				num = level_num_image[1, now_num/10];
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_100, num );
				m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.ReplaceImage( (int)eGladText.AFTER_1, -1 );
			}
		}
		else if(	( m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsDisp ) 
				&&	( m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.IsEnd() ) )
		{
			// Once the appear animation ends, the level-up effect switches to its loop labels.
			label_start = 2;
			label_end = 3;
			m_ViewSwf[(int)eViewSwf.PLAYER_LEVELUP].SpAnime.PlayLoopByLabel( label_start, label_end );
		}

		//-----------------------------------------------
		//	取得できるだけ取得
		//-----------------------------------------------
		if( m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] >= m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW] )
		{
			//-------------------------------------------------
			//	もう増やさない
			//-------------------------------------------------
			m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] = m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW];
			// Reaching NOW stops the adding and returns false. While the effect is visible, calls
			// after that still get this far, so the loop switch above can happen before false is
			// returned.
			return false;
		}

		return true;
	}
	//------------------------------------------------------------
	/*
	 *	経験値メータアニメーション
	 */
	//------------------------------------------------------------
	void ContPlayerExpAnimeUpdate()
	{
		// The meter shows the fractional part of the simulated level. Example: 12.4 shows 0.4, and
		// the maximum level shows a full meter.
		float per;
		short start = 0;
		short end = 1;

		//-----------------------------------------------
		//	最大レベルなら満タン
		//-----------------------------------------------
		per  = ( m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] - (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] );
		if( (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_SIM] >= ComUser.UserLevelMax )
		{
			per = 1.0f;
		}

		m_ViewSwf[(int)eViewSwf.PLAYER_EXP].SpAnime.PlayPerFrameFromLabel( start, end, per );
	}
	//------------------------------------------------------------
	/*
	 *	スタミナ表示の更新
	 */
	//------------------------------------------------------------
	void ContStaminaUpdate()
	{
		// Refreshed every frame from ContDispUpdate, except in PARAM_TEST battles. The arena reads
		// arena stamina and items; other types read quest stamina and items.
		int num = 0;
		long time_left;
		string	time_disp;

		if( ComBattle.BattleType == ComBattle.eBattleType.PARAM_TEST )
		{
			return;
		}

		//-----------------------------------------------------
		//	アリーナか、出撃か
		//-----------------------------------------------------
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			//----------------------------------------------------
			//	スタミナポイント
			//----------------------------------------------------
			num = ComUser.SortieArenaPointRest;
			// The stamina icon has six images (0–5), so rest values of 5 or more all show the full
			// icon.
			if( num >= 5 )
			{
				num = 5;
			}
			m_ViewImage[(int)eViewImage.STAMINA_ICON].SetTexture( m_TexUVDataStaminaIcon[num], false );

			//----------------------------------------------------
			//	時間
			//----------------------------------------------------
			time_left = ComUser.GetSortieArenaPointAddRestTime();
			// A negative remaining time is shown as "00:00".
			if( time_left < 0 )
			{
				time_disp = "00:00";
			}
			else
			{
				time_disp = UtilClock.ConvDateTimeString5( time_left );
			}
			m_ViewText[(int)eViewText.STAMINA_TIME].Text = time_disp;

			//----------------------------------------------------
			//	アイテム数
			//----------------------------------------------------
			if( ComUser.ChkItemArenaItem() <= 0 )
			{
				// The item counter is hidden when no items are held.
				m_AbLayout[(int)eAbLayout.STAMINA_ITEM].enabled = false;
			}
			else
			{
				m_AbLayout[(int)eAbLayout.STAMINA_ITEM].enabled = true;
				m_ViewText[(int)eViewText.STAMINA_ITEM].Text = ComUser.ChkItemArenaItem().ToString();
			}
		}
		else
		{
			//----------------------------------------------------
			//	スタミナポイント
			//----------------------------------------------------
			num = ComUser.SortieQuestPointRest;
			if( num >= 5 )
			{
				num = 5;
			}
			m_ViewImage[(int)eViewImage.STAMINA_ICON].SetTexture( m_TexUVDataStaminaIcon[num], false );		

			//----------------------------------------------------
			//	時間
			//----------------------------------------------------
			time_left = ComUser.GetSortieQuestPointAddRestTime();
			if( time_left < 0 )
			{
				time_disp = "00:00";
			}
			else
			{
				time_disp = UtilClock.ConvDateTimeString5( time_left );
			}
			m_ViewText[(int)eViewText.STAMINA_TIME].Text = time_disp;

			//----------------------------------------------------
			//	アイテム数
			//----------------------------------------------------
			if( ComUser.ChkItemSortieItem() <= 0 )
			{
				m_AbLayout[(int)eAbLayout.STAMINA_ITEM].enabled = false;
			}
			else
			{
				m_AbLayout[(int)eAbLayout.STAMINA_ITEM].enabled = true;
				m_ViewText[(int)eViewText.STAMINA_ITEM].Text = ComUser.ChkItemSortieItem().ToString();
			}
		}
	}
	//------------------------------------------------------------
	/*
	 *	マグストンの更新
	 */
	//------------------------------------------------------------
	void ContMagStoneUpdate()
	{
		// Writes the currency count into seven digit images, ones digit first. After the first
		// slot, positions beyond the number's length are hidden. Example: 305 shows 5, 0, 3 and
		// hides four slots, and 0 shows a single 0. Only the low seven digits are shown.
		int i;
		int num;
		int remainder;

		//----------------------------------------------------
		//	マグストン数
		//----------------------------------------------------
		num = ComUser.MagStoneRest;
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			//-------------------------------------------------------------
			//	コープスの場合はマグストン表示しない
			//-------------------------------------------------------------
			return;
		}

		for( i = 0; i < 7; i++ )
		{
			if( ( i > 0 ) && ( num == 0 ) )
			{
				m_ViewImage[i+(int)eViewImage.MAG_STONE_NUM1].enabled = false;
			}
			else
			{
				remainder = num%10;
				num = num/10;
				m_ViewImage[i+(int)eViewImage.MAG_STONE_NUM1].SetTexture( ComDisp2DMain.Instance.TexUVDataNumberA[remainder], false );	
				m_ViewImage[i+(int)eViewImage.MAG_STONE_NUM1].enabled = true;
			}
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	残り時間の更新
	*/
	//------------------------------------------------------------
	void ContTimeLeftUpdate()
	{
	}
	//------------------------------------------------------------
	/*
	 *	アリーナ用イベント期間チェック
	 */
	//------------------------------------------------------------
	bool ChkArenaEventDate()
	{
		// Returns false when the difference GetDateTimeDiv gives between ArenaEndDateTime and the
		// server clock is at or below the configured ARENA_END_ERROR_SEC value. The retry callback
		// then bans the next match.
		long time_left;

		//-------------------------------------------------
		//	時間の確認
		//-------------------------------------------------
		time_left = UtilClock.GetDateTimeDiv( ComBattle.ArenaEndDateTime, ComUpdate.Instance.GetServerClockLong(), false );
		if( time_left <= OtherSettingsData.m_SettingParams[(int)OtherSettingsData.eParamSection.ARENA][(int)OtherSettingsData.eArenaParamComponen.ARENA_END_ERROR_SEC] )
		{
			return false;
		}

		return true;
	}
	//------------------------------------------------------------
	/*!
	@brief	取得したトレジャーの演出
	*/
	//------------------------------------------------------------
	bool ContTreasureDisp()
	{
		bool ret = false;
		int num;
		int index;
		int color;

		//-----------------------------------------------------
		//	初期起動
		//-----------------------------------------------------
		if( m_CntDispStep == 0 )
		{
			//-------------------------------------------------
			//	存在した数を調べる
			//-------------------------------------------------
			num = 0;
			// Counts the treasures whose CLEAR entry is not NONE. With none, the step ends on its
			// first frame.
			for( int i = 0; i < m_Disp2DMain.BattleMain.TresureData.Length; i++ )
			{
				if( m_Disp2DMain.BattleMain.TresureData[i][(int)BattleMain.eTresureDataItem.CLEAR] != (int)eTresureRare.NONE )
				{
					num++;
				}
			}

			//-------------------------------------------------
			//	なにもなければ終了
			//-------------------------------------------------
			if( num <= 0 )
			{
				return true;
			}

			//-------------------------------------------------
			//	初期化
			//-------------------------------------------------
			for( int i = 0; i < m_TreasureFg.Length; i++ )
			{
				m_TreasureFg[i] = false;
			}

			//-------------------------------------------------
			//	後ろから詰めて設定
			//-------------------------------------------------
			index = num-1;
			for( int i = 0; i < m_Disp2DMain.BattleMain.TresureData.Length; i++ )
			{
				if( m_Disp2DMain.BattleMain.TresureData[i][(int)BattleMain.eTresureDataItem.CLEAR] != (int)eTresureRare.NONE )
				{
					//-------------------------------------------------
					//	テキストをセット
					//-------------------------------------------------
					m_ViewText[(int)eViewText.TREASURE_EXP+index].Text = m_Disp2DMain.BattleMain.GetTreasureExplane( i );

					//-------------------------------------------------
					//	アイコン設定
					//-------------------------------------------------
					color = m_Disp2DMain.BattleMain.TresureData[i][(int)BattleMain.eTresureDataItem.COLOR];
					// The treasure NO value picks one of the four box textures, so it must be 0–3.
					m_ViewImage[(int)eViewImage.TREASURE_BOX+index].SetTexture( m_TexUVDataTreasureIcon[color], false );

					//-----------------------------------------------
					//	表示フラグ
					//-----------------------------------------------
					m_TreasureFg[index] = true;
					index--;
				}
			}
		}

		//-----------------------------------------------------
		//	表示演出リクエスト
		//-----------------------------------------------------
		if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * TREASURE_DIR_SEC_START) )
		{
			// The requests are set again on every frame, but the change is applied only once,
			// below, when they differ from the current pose.
			m_TreasureLayoutAnimStepReq = eLayoutBaseAnime.ON;
		}

		//-----------------------------------------------------
		//	おわりの演出リクエスト
		//-----------------------------------------------------
		if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * ( TREASURE_DIR_SEC_MAX - TREASURE_LAYOUT_ANIME_SEC ) ) )
		{
			m_TreasureLayoutAnimStepReq = eLayoutBaseAnime.OFF;
		}

		//-------------------------------------------------
		//	レイアウトアニメをセットする
		//-------------------------------------------------
		if( m_TreasureLayoutAnimStep != m_TreasureLayoutAnimStepReq )
		{
			//--------------------------------------------------
			//	アニメを交換
			//--------------------------------------------------
			m_TreasureLayoutAnimStep = m_TreasureLayoutAnimStepReq;

			for( int i = 0; i < TREASURE_MAX; i++ )
			{
				if( m_TreasureFg[i] )
				{
					// A pose change restarts the animation of every filled slot toward the new
					// pose.
					m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].InitAllAnimation();
					m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].StartAllAnimation( TREASURE_LAYOUT_ANIME_SEC );
					m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].SetAllAnimationFromLayout( m_LayoutTreasure[i][(int)m_TreasureLayoutAnimStep] );
				}
			}
		}

		//-------------------------------------------------
		//	更新
		//-------------------------------------------------
		for( int i = 0; i < TREASURE_MAX; i++ )
		{
			if( m_TreasureFg[i] )
			{
				// Only filled slots are animated.
				m_LayoutTreasure[i][(int)eLayoutBaseAnime.MAIN].UpdateAllAnimation( AppEnv.GetFrameSec() );
			}
		}

		//-----------------------------------------------------
		//	時間でスルー
		//-----------------------------------------------------
		if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * TREASURE_DIR_SEC_MAX) )
		{
			ret = true;
		}
		else if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * TREASURE_DIR_SEC_MIN) )
		{
			//-----------------------------------------------------
			//	タッチで終わりの演出までジャンプ
			//-----------------------------------------------------
			if( GameInput.ChkTouchStart() )
			{
				// The jump lands where the slide-out begins and never goes backwards. Example at
				// 30 fps: (4.0 - 0.1) * 30 = 117.
				num = (int)(AppEnv.GetFrameRate() * ( TREASURE_DIR_SEC_MAX - TREASURE_LAYOUT_ANIME_SEC ) );
				if( m_CntDispStep < num )
				{
					m_CntDispStep = num;
				}
			}
		}
		
		return ret;
	}
	//------------------------------------------------------------
	/*!
	@brief	表示の更新
	*/
	//------------------------------------------------------------
	bool ContDispUpdate()
	{
		// Runs once per frame from ContMain after loading and returns false only in WAIT. After
		// the handler for the current step runs, the panels, buttons, meters and counters are
		// refreshed every frame, whatever the step.
		int i;
		int old_num;
		int now_num;
		int touch_time;
		// Returns true while the presentation is running. Only WAIT returns false, and that is
		// when ContMain enables button input.
		bool ret = true;
		short anm_label;
		short loop_anm_end;
		float anm_per;
		float boss_hp_anm_per_bg;

		//-----------------------------------------------------
		//	表示ステップ
		//-----------------------------------------------------
		if( m_DispStep != m_DispStepReq )
		{
			// A step change takes effect one frame after it is requested. The counter restarts at
			// -1 so that the AddCount below makes it 0 on the first frame of the new step. Every
			// Cont*Wait helper relies on this and does its one-time setup only when m_CntDispStep
			// == 0.
			m_DispStep = m_DispStepReq;
			m_CntDispStep = -1;													//	初回に0に切り替わる仕様
		}
		// Steps that advance with (eDispStep)((int)m_DispStep + 1) depend on the numeric order of
		// eDispStep. Inserting or reordering enum members changes the sequence the screen runs
		// through.
		Utility.AddCount( ref m_CntDispStep, 1 );

		switch( m_DispStep )
		{
		case eDispStep.BEFORE:
			// The EXP meter stays hidden until BEFORE's delay has passed.
			m_ViewSwf[(int)eViewSwf.PLAYER_EXP].enabled = false;
			// BEFORE waits BASE_LAYOUT_START_SEC, counted on the main counter, not the step
			// counter. It then shows the raid-boss effect and button if one appeared, slides the
			// base layout in and advances.
			if( m_CntMain >= (int)(AppEnv.GetFrameRate() * BASE_LAYOUT_START_SEC) )
			{
				if( ComBattle.FindRaidFg != ComBattle.eCorpsBattleType.NONE )
				{
					//-------------------------------------------------
					//	道中ボスが出現した
					//-------------------------------------------------
					if( ComBattle.FindRareRaidFg )
					{
						//--------------------------------------------
						//	レア
						//--------------------------------------------
						m_ViewSwf[(int)eViewSwf.RARE_CORPS_EFF].enabled = true;
					}
					else
					{
						//--------------------------------------------
						//	通常
						//--------------------------------------------
						m_ViewSwf[(int)eViewSwf.CORPS_EFF].enabled = true;
					}
					m_AbLayout[(int)eAbLayout.BUTTON_CORPS].enabled = true;
					m_ViewButton[(int)eViewButton.CORPS].enabled = true;
				}

				// SetCorpsDispOff on the parent runs once, on the frame BEFORE advances.
				m_Disp2DMain.SetCorpsDispOff();

				//--------------------------------------------
				//	表示する
				//--------------------------------------------
				m_ViewSwf[(int)eViewSwf.PLAYER_EXP].enabled = true;
				m_BaseLayoutAnimStepReq = eLayoutBaseAnime.ON;
				m_CompLayoutAnimStepReq = eLayoutBaseAnime.OFF;
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
				ComSound.SetWindowOpen();										//	開始時SE
			}
			break;

		case eDispStep.TREASURE:
			if( ContTreasureDisp() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.COMPLETE:
			if( m_CompNewFg )
			{
				if( m_CntDispStep == 0 )
				{
					// The box shows on the step's first frame.
					m_ViewSwf[(int)eViewSwf.TREASURE_BOX].enabled = true;
				}

				//----------------------------------------------------
				//	タッチされたら通知演出を前倒し
				//----------------------------------------------------
				touch_time = (int)(AppEnv.GetFrameRate() * COMPLETE_DIR_SEC_START);
				// A touch requests the next step at once. Before COMPLETE_DIR_SEC_START it also
				// moves the notification to the current frame. Example at 30 fps: a touch on frame
				// 10 fires the notification on frame 10, while a touch on frame 40 fires nothing
				// more, since frame 30 already did.
				if( GameInput.ChkTouchStart() )
				{
					if( m_CntDispStep < touch_time )
					{
						touch_time = m_CntDispStep;
					}
					m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
				}

				//----------------------------------------------------
				//	通知演出
				//----------------------------------------------------
				if( m_CntDispStep == touch_time )
				{
					m_CompLayoutAnimStepReq = eLayoutBaseAnime.ON;
					m_ViewSwf[(int)eViewSwf.COMP_ICON].SpAnime.PlayNormalOnce();
					m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SetDisp( true );
					ComSound.PlaySe( ComSound.eSeList.MAIL_SEND );
				}

				//-----------------------------------------------------
				//	時間でスルー
				//-----------------------------------------------------
				if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * COMPLETE_DIR_SEC_MAX) )
				{
					m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
				}
				else if( m_CntDispStep >= (int)(AppEnv.GetFrameRate() * COMPLETE_DIR_SEC_MIN ) )
				{

					if( GameInput.ChkTouchStart() )
					{
						m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
					}
				}
			}
			else
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.BOSS_HP:
			if( ComBattle.BattleType != ComBattle.eBattleType.CORPS  )
			{
				// Battles other than CORPS skip the meter step on its first frame.
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			else
			{
				// The meter runs from the start ratio down to the current ratio over
				// BOSS_HP_DIR_SEC (30 frames at 30 fps). It then advances.
				anm_per = AppEnv.GetFrameRate() * BOSS_HP_DIR_SEC;

				//-------------------------------------------------
				//	開始時から現在のHPまで減らす
				//-------------------------------------------------
				boss_hp_anm_per_bg = Utility.GetPerConv( (float)m_CntDispStep, 0f, anm_per, m_BossHpPer[(int)eBossHpItem.MAX], m_BossHpPer[(int)eBossHpItem.START], true );
				anm_label = 0;
				loop_anm_end = 1;
				m_SpAnime2[(int)eSpAnime2.BOSS_METER].PlayPerFrameFromLabel( anm_label, loop_anm_end, boss_hp_anm_per_bg );

				//-------------------------------------------------
				//	次へ
				//-------------------------------------------------
				if( m_CntDispStep >= (int)anm_per )
				{
					m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
				}
			}
			break;

		case eDispStep.UNIT_EXP:
			// Unit weapons, unit characters and the player all step by the same speed. The step
			// ends only when none of them has anything left to add.
			bool exp_end_flag = false;

			//----------------------------------------------------
			//	武器
			//----------------------------------------------------
			for( i = 0; i < m_UnitPanel.Length; i++ )
			{
				// |= keeps the step running while any panel or the player is still adding.
				exp_end_flag |= m_UnitPanel[i].SetWeaponExpAdd( UNIT_EXP_UP_SPEED );
			}

			//----------------------------------------------------
			//	キャラ
			//----------------------------------------------------
			for( i = 0; i < m_UnitPanel.Length; i++ )
			{
				exp_end_flag |= m_UnitPanel[i].SetCharaExpAdd( UNIT_EXP_UP_SPEED );
			}

			//----------------------------------------------------
			//	プレイヤー
			//----------------------------------------------------
			exp_end_flag |= SetPlayerExpAdd( UNIT_EXP_UP_SPEED );

			//----------------------------------------------------
			//	終了
			//----------------------------------------------------
			if( !exp_end_flag )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.UNIT_LEVELUP_CHK:
			//----------------------------------------------------
			//	ハイ次へ
			//----------------------------------------------------
			m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			break;

		case eDispStep.UNIT_LEVELUP_WAIT:
			//----------------------------------------------------
			//	ハイ次へ
			//----------------------------------------------------
			m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			break;

		case eDispStep.PLAYER_LEVELUP_WAIT:
			old_num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_OLD];		//	前回のプレイヤーレベル
			now_num = (int)m_PlayerLevelPer[(int)ePlayerExp.PLAYER_EXP_NOW];		//	今回のプレイヤーレベル

			// With no player level-up the step is skipped on its first frame.
			if( m_CntDispStep == 0 )
			{
				m_PlayerLogoSkipFg = false;

				//-------------------------------------------------
				//	レベルアップしていなければスルー
				//-------------------------------------------------
				if( now_num <= old_num )
				{
					m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
				}
			}

			//----------------------------------------------------
			//	レベルアップ演出
			//----------------------------------------------------
			if(	now_num > old_num )
			{
				//-------------------------------------------------
				//	一定時間かタッチで消去演出
				//-------------------------------------------------
				touch_time = (int)(AppEnv.GetFrameRate() * PLAYER_LOGO_WAIT_SEC);
				// At PLAYER_LOGO_WAIT_SEC, or on a touch, the logo plays its exit animation once.
				// The break returns straight away on that frame so that the end check below waits
				// until the next frame.
				if( ( m_CntDispStep == touch_time ) || ( GameInput.ChkTouchStart() ) )
				{
					if( !m_PlayerLogoSkipFg )
					{
						anm_label = 4;
						loop_anm_end = 5;
						m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.PlayOnceByLabel( anm_label, loop_anm_end );

						m_PlayerLogoSkipFg = true;
						break;
					}
				}

				//-------------------------------------------------
				//	演出が終了したら進む
				//-------------------------------------------------
				if( ( m_CntDispStep > touch_time ) || ( m_PlayerLogoSkipFg ) )
				{
					// After a skip or once the wait has passed, the step ends when the logo
					// animation finishes.
					if( m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.IsEnd() )
					{
						m_ViewSwf[(int)eViewSwf.PLAYER_LOGO].SpAnime.IsDisp = false;
						m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
					}
				}
			}
			break;

		case eDispStep.EVENT_WAIT:
			if( ContEventWait() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.FIRST_REWARD_WAIT:
			if( ContFirstRewardWait() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.TUTO_DRAMA_INIT_WAIT:
			if( ContTutoDramaInitWait() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.TUTO_FIRST_REWARD_WAIT:
			if( ContTutoFirstRewardWait() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.TUTO_STAMINA_HINT_WAIT:
			if( ContTutoStaminaHintWait() )
			{
				m_DispStepReq = (eDispStep)( (int)m_DispStep + 1 );
			}
			break;

		case eDispStep.WAIT:
			//-------------------------------------------------
			//	コールバックで移動を待つ
			//-------------------------------------------------
			ret = false;
			break;

		case eDispStep.FRIEND:
			//-------------------------------------------------
			//	アリーナ対戦では表示しない
			//-------------------------------------------------
			if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
			{
				// The arena offers friend requests through FRIEND_ARENA, so the exit-time FRIEND
				// offer goes straight to FINISH.
				m_DispStepReq = eDispStep.FINISH;
			}
			else
			{
				if( !ContFriendReqUpdate() )
				{
					m_DispStepReq = eDispStep.FINISH;
				}
			}
			break;

		case eDispStep.FRIEND_ARENA:
			//-------------------------------------------------
			//	アリーナ対戦後
			//-------------------------------------------------
			if( !ContFriendReqUpdate() )
			{
				// When the arena friend flow ends, the screen returns to WAIT for more input.
				m_DispStepReq = eDispStep.WAIT;
			}
			break;

		case eDispStep.FINISH:
			//-------------------------------------------------
			//	移動を待つ
			//-------------------------------------------------
			m_Disp2DMain.BattleMain.ResultEndReq = true;
			break;
		}
		//-----------------------------------------------------
		//	ユニットパネルの更新
		//-----------------------------------------------------
		for( i = 0; i < m_UnitPanel.Length; i++ )
		{
			m_UnitPanel[i].ContDispUpdate();
		}
		// The button locks follow the current step on every frame.
		ContButtonUpdate();

		//-----------------------------------------------------
		//	各リクエストを反映
		//-----------------------------------------------------
		ContPlayerExpAnimeUpdate();
		ContStaminaUpdate();
		ContMagStoneUpdate();
		ContTimeLeftUpdate();

		//-----------------------------------------------------
		//	報酬リストの表示範囲外のテキストを非表示
		//-----------------------------------------------------
		old_num = (int)m_ViewScroll.ScrollPosY/40;	//	1個40px
		for( i = 0; i < REWARD_MAX; i++ )
		{
			if( ( i >= (old_num+4) ) || ( i < ( old_num-1 ) ) )
			{
				m_ViewText[i + (int)eViewText.REWARD_A_NAME].enabled = false;
				m_ViewText[i + (int)eViewText.REWARD_A_NUM].enabled = false;
			}
			else
			{
				m_ViewText[i + (int)eViewText.REWARD_A_NAME].enabled = true;
				m_ViewText[i + (int)eViewText.REWARD_A_NUM].enabled = true;
			}
		}

		//-----------------------------------------------------
		//	スクロール範囲外のエフェクトを非表示
		//-----------------------------------------------------
		for( i = (int)eViewSwf.REWARD_A_RARE5; i < m_SwfDispFg.Length; i++ )
		{
			// Only effects marked in m_SwfDispFg are touched. They are shown while their parent's
			// LayoutY is between 120 and 330.
			if( m_SwfDispFg[i] )
			{
				if( m_ViewSwf[i].Parent.LayoutY < 120f )
				{
					m_ViewSwf[i].enabled = false;
				}
				else if( m_ViewSwf[i].Parent.LayoutY > 330f )
				{
					m_ViewSwf[i].enabled = false;
				}
				else
				{
					m_ViewSwf[i].enabled = true;
				}
			}
		}

		//-----------------------------------------------------
		//	アリーナのポイント・ランク演出
		//-----------------------------------------------------
		if(	( ComBattle.BattleType == ComBattle.eBattleType.ARENA ) && ( (int)m_DispStep >= (int)eDispStep.WAIT ) )
		{
			//-------------------------------------------------
			//	ポイント
			//-------------------------------------------------
			m_ArenaPoint += ARENA_ADD_POINT;
			// Counts up every frame from WAIT on, including FRIEND and FINISH. Example: 90 toward
			// 125 shows 100, 110, 120, 125.
			if( m_ArenaPoint > m_ArenaPointMax )
			{
				m_ArenaPoint = m_ArenaPointMax;
			}

			m_ViewText[(int)eViewText.ARENA_RESULT4].Text = m_ArenaPoint.ToString();

			//-------------------------------------------------
			//	ランク
			//-------------------------------------------------
			if( m_Disp2DMain.BattleMain.ArenaResultRank > 0 )
			{
				// The rank count-down runs only when both the old and the new rank are positive.
				if( m_ArenaRank1 > 0 )
				{
					m_ArenaRank2 -= ARENA_ADD_RANK;
					if( m_ArenaRank2 <= m_Disp2DMain.BattleMain.ArenaResultRank )
					{
						m_ArenaRank2 = m_Disp2DMain.BattleMain.ArenaResultRank;
					}

					m_ViewText[(int)eViewText.ARENA_RESULT1].Text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1447, m_ArenaRank1, m_ArenaRank2 );
				}
			}
		}

		//-----------------------------------------------------
		//	ベースのレイアウトアニメ
		//-----------------------------------------------------
		if( m_BaseLayoutAnimStep != m_BaseLayoutAnimStepReq )
		{
			// The base and the reward list always animate together toward the same pose.
			m_BaseLayoutAnimStep = m_BaseLayoutAnimStepReq;

			m_LayoutBase[(int)eLayoutBaseAnime.MAIN].InitAllAnimation();
			m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].InitAllAnimation();
			m_LayoutBase[(int)eLayoutBaseAnime.MAIN].StartAllAnimation( BASE_LAYOUT_ANIME_SEC );
			m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].StartAllAnimation( BASE_LAYOUT_ANIME_SEC );
			m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SetAllAnimationFromLayout( m_LayoutBase[(int)m_BaseLayoutAnimStep] );
			m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SetAllAnimationFromLayout( m_LayoutRewardList[(int)m_BaseLayoutAnimStep] );
		}
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].UpdateAllAnimation( AppEnv.GetFrameSec() );
		// The animations advance by the frame time on every frame, not only when a pose changes.
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].UpdateAllAnimation( AppEnv.GetFrameSec() );

		//-----------------------------------------------------
		//	コンプリート演出
		//-----------------------------------------------------
		if( m_CompLayoutAnimStep != m_CompLayoutAnimStepReq )
		{
			m_CompLayoutAnimStep = m_CompLayoutAnimStepReq;

			m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].InitAllAnimation();
			m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].StartAllAnimation( COMP_LAYOUT_ANIME_SEC );
			m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].SetAllAnimationFromLayout( m_LayoutCompWindow[(int)m_CompLayoutAnimStep] );
		}
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].UpdateAllAnimation( AppEnv.GetFrameSec() );

		//-----------------------------------------------------
		//	道中ボスがいない
		//-----------------------------------------------------
		if( ComBattle.FindRaidFg == ComBattle.eCorpsBattleType.NONE )
		{
			//-------------------------------------------------
			//	コープスボス用の情報の消去
			//-------------------------------------------------
			m_ViewSwf[(int)eViewSwf.CORPS_EFF].enabled = false;			//	コープスエフェクト
			m_ViewSwf[(int)eViewSwf.RARE_CORPS_EFF].enabled = false;	//	レアコープスエフェクト
			m_AbLayout[(int)eAbLayout.BUTTON_CORPS].enabled = false;	//	コープスボタン
			m_ViewButton[(int)eViewButton.CORPS].enabled = false;		//	コープス
		}

		return ret;
	}
	//------------------------------------------------------------
	/*!
	@brief	テキストのプレドロー
	*/
	//------------------------------------------------------------
	void OnPreDrawText( TextView a_target_view )
	{
		float new_x;
		float new_y;

		// _02 and _12 are the translation part of the view's matrix, used here as its screen
		// position. A text is kept when that point, or the point offset by 48 in y, lies inside
		// the scroll view; otherwise it is marked off-screen and its text is reset.
		new_x = a_target_view.CurrentMtx._02;
		new_y = a_target_view.CurrentMtx._12;
		if( m_ViewScroll.LayoutHitCheck( new_x, new_y ) )
		{
		}
		else if( m_ViewScroll.LayoutHitCheck( new_x, new_y + 48 ) )
		{
			//-------------------------------------------------
			//	スクロール中にHitが起こり、子供がアニメして死亡する防止策
			//-------------------------------------------------
		}
		else
		{
			a_target_view.SetIsOutScreenFrame();		//	スキップフラグを加算
			a_target_view.ResetText();
		}
	}
	//------------------------------------------------------------
	/*!
	@brief	更新
	*/
	//------------------------------------------------------------
	public void ContMain()
	{
		// Per-frame entry point. The order matters: display update first, then the input and retry
		// checks, then UIC touch handling, then layout update and drawing.
		int new_x;
		int new_y;
		bool update_flg = true;
		
		//-------------------------------------------------
		//	ローディング完了待ち
		//-------------------------------------------------
		if( !m_LoadFg )
		{
			ContLoadData();
			// Holding the main counter at 0 through loading makes the first loaded frame run
			// InitStart.
			m_CntMain = 0;
			return;
		}

		//-------------------------------------------------
		//	ローディング完了後の初回のみ行う処理
		//-------------------------------------------------
		if( m_CntMain == 0 )
		{
			InitStart();
		}
		Utility.AddCount( ref m_CntMain, 1 );		//	インクリメント

		//-----------------------------------------------------
		//	演出中は入力を受け付けない
		//-----------------------------------------------------
		if( ContDispUpdate() )
		{
			// While the presentation runs, UIC input is skipped.
			update_flg = false;
		}

		//-------------------------------------------------
		//	検査
		//-------------------------------------------------
		ContInputCheck();
		// Flags set by the callbacks are acted on here and over the following frames.
		ContRetryUpdate();

		//----------------------------------------
		//	リトライ時はタッチや更新しない
		//----------------------------------------
		if( m_RetryStep != eRetryStep.NONE )
		{
			update_flg = false;
		}

		//-------------------------------------------------
		//	UIC管理のタッチ判定
		//-------------------------------------------------
		if( update_flg )
		{
			// On PC the mouse position is passed in for hover states.
			if( AppEnv.ChkPc() ) 
			{
				new_x = new_y = 0;
				TouchManager.Instance.GetMousePos( out new_x, out new_y );
				m_UicManager.SetCursorOverPos( new_x, new_y );
			}
			m_UicManager.Update( true, true );
		}

		//-------------------------------------------------
		//	更新
		//-------------------------------------------------
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].SetDisp( true );
		// The base and the reward list are shown again on every frame. The draw order below puts
		// the reward list first, then the base, then the completion window.
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].SetDisp( true );
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].UpdateAll();
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].UpdateAll();
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].UpdateAll();

		//-------------------------------------------------
		//	描画
		//-------------------------------------------------
		m_LayoutRewardList[(int)eLayoutBaseAnime.MAIN].Draw();
		m_LayoutBase[(int)eLayoutBaseAnime.MAIN].Draw();
		m_LayoutCompWindow[(int)eLayoutBaseAnime.MAIN].Draw();
	}
	//------------------------------------------------------------
	/*!
	@brief	リザルトに必要なデータを受け取る
	@param	win_team	結果	0：勝利
	@param	sec			秒数
	*/
	//------------------------------------------------------------
	public void SetResultParam( int win_team, int sec )
	{
		// Only win_team is kept. It must be set before the first frame after loading, when
		// SetResultData reads it.
		m_ResultWinTeam = win_team;
	}
	//------------------------------------------------------------
	/*!
	@brief	ボスHPを設定
	@param	max_hp			最大
	@param	start_hp		開始時
	*/
	//------------------------------------------------------------
	public void SetBossHpStart( int max_hp, int start_hp ) 
	{
		// Used only in CORPS battles. Call it, together with SetBossHpNow, before the first frame
		// after loading.
		m_BossHp[(int)eBossHpItem.MAX] = max_hp;
		m_BossHp[(int)eBossHpItem.START] = start_hp;
	}
	//------------------------------------------------------------
	/*!
	@brief	ボスHPを設定
	@param	now_hp			現在
	*/
	//------------------------------------------------------------
	public void SetBossHpNow( int now_hp )
	{
		// Current HP after the battle, which is the end point of the BOSS_HP meter animation.
		m_BossHp[(int)eBossHpItem.NOW] = now_hp;
	}
	//------------------------------------------------------------
	/*!
	@brief	ユニットパネルを設定
	@param	unit_pos		パネル番号
	@param	panel			パネル
	@param	weapon_no		武器番号
	@param	chara_no		キャラ番号
	@param	weapon_id		武器管理番号
	*/
	//------------------------------------------------------------
	public void SetUnitPanelLayoutData( int unit_pos, BattleDisp2DUnitPanel panel, int weapon_no, int chara_no, long weapon_id ) 
	{
		// unit_pos must be 0 to UNIT_MAX - 1.
		m_UnitPanel[unit_pos].SetUnitPanelLayoutData( panel, weapon_no, chara_no, weapon_id );
	}

	//============================================================
	//	列挙
	//============================================================
	private enum eAbLayout : int
	{
		/// <summary>
		/// Row order must match btn_name in InitFlashData. BUTTON_CORPS to BUTTON_BACK must also
		/// keep the same order as eViewButton, because ContButtonUpdate indexes blocks as
		/// BUTTON_CORPS + i.
		/// </summary>
		BUTTON_CORPS = 0,
		BUTTON_EXIT = 1,
		BUTTON_RETRY = 2,
		BUTTON_NEXT = 3,
		BUTTON_FRIEND = 4,
		BUTTON_BACK = 5,
		STAMINA_REST = 6,
		STAMINA_ADD = 7,
		STAMINA_ITEM = 8,
		MAG_STONE = 9,
		COMP_ITEM_LIST = 10,
		DROP_ITEM_RES = 11,
		CORPS_DATA = 12,
		TIME_LEFT = 13,
		ARENA_DATA = 14,
		ARENA_CHAIN = 15,
		PANEL_UNIT_A = 16,
		PANEL_UNIT_B = 17,
		PANEL_UNIT_C = 18,
		PANEL_UNIT_D = 19,
		PANEL_UNIT_E = 20,
		TREASURE = 21,
		/// <summary>
		/// NUM is 25 while the last named member is 21. The four rows from TREASURE onward fill the
		/// gap.
		/// </summary>
		NUM = 25,
	}

	// スプライトアニメのパック画像
	private enum eAnmFileList : int
	{
		/// <summary>
		/// Sprite pack ids, passed to SetAnime and InitSwf together with the matching animation
		/// lists.
		/// </summary>
		ANM_RESULT13 = nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_RSLT_SWF_PACK,
		ANM_RESULT15 = nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_SORTIE_DTL_SWF_PACK,
		ANM_TREASURE00 = nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TREATURE_BOX_PACK,
	}

	private enum eBossHpItem : int
	{
		/// <summary>
		/// Also reused as the indexes into the two-entry m_BossHpPer.
		/// </summary>
		MAX = 0,
		START = 1,
		NOW = 2,
		NUM = 3,
	}

	// 撃破報酬(ComBattle.CompDropItemNo)の項目
	private enum eCompItem : int
	{
		ITEM_KIND = 0,
		ITEM_NO = 1,
		ITEM_FLAG = 2,		// 0:未取得 1:取得済み 2:今回取得
	}

	private enum eContinueStep : int
	{
		/// <summary>
		/// ACCESS1 to ACCESS3 must stay consecutive, because those steps advance with +1.
		/// </summary>
		INIT = 0,
		POPUP1 = 1,
		POPUP2 = 2,
		SHOP1 = 3,
		SHOP2 = 4,
		SHOP3 = 5,
		ACCESS1 = 6,
		ACCESS2 = 7,
		ACCESS3 = 8,
		POPUP3 = 9,
		NUM = 10,
	}

	private enum eDispStep : int
	{
		BEFORE = 0,
		TREASURE = 1,
		COMPLETE = 2,
		BOSS_HP = 3,
		UNIT_EXP = 4,
		UNIT_LEVELUP_CHK = 5,
		UNIT_LEVELUP_WAIT = 6,
		PLAYER_LEVELUP_WAIT = 7,
		EVENT_WAIT = 8,
		FIRST_REWARD_WAIT = 9,
		TUTO_DRAMA_INIT_WAIT = 10,
		TUTO_FIRST_REWARD_WAIT = 11,
		TUTO_STAMINA_HINT_WAIT = 12,
		WAIT = 13,
		FRIEND = 14,
		FRIEND_ARENA = 15,
		FINISH = 16,
		NUM = 17,
	}

	// ドロップ(BattleMain.DropList)の項目(BattleMain.eRewardListItem と同じ並び)
	private enum eDropItemData : int
	{
		/// <summary>
		/// Column order of BattleMain.DropList.
		/// </summary>
		ITEM_KIND = 0,
		ITEM_NO = 1,
		ITEM_NUM = 2,
		NUM = 3,
	}

	private enum eFriendStep : int
	{
		/// <summary>
		/// NONE is the end state; INIT, set by InitStart, is where the flow starts.
		/// </summary>
		NONE = 0,
		INIT = 1,
		WAIT = 2,
		ACCESS = 3,
		AFTER = 4,
		ALREADY_WAIT = 5,
		NUM = 6,
	}

	// プレイヤーレベルロゴの数字画像(1桁目、2桁時の1の位、10の位)
	private enum eGladText : int
	{
		BEFOR_1 = 1576,
		BEFOR_10 = 1577,
		BEFOR_100 = 1578,
		AFTER_1 = 1589,
		AFTER_10 = 1590,
		AFTER_100 = 1591,
	}

	public enum eInputType : int
	{
		/// <summary>
		/// Set by the button callbacks and consumed by ContInputCheck.
		/// </summary>
		NONE = 0,
		EXIT = 1,
		RETRY = 2,
		FRIEND = 3,
		NUM = 4,
	}

	private enum eLayoutBaseAnime : int
	{
		/// <summary>
		/// MAIN is the drawn copy. OFF and ON double as pose targets and as the values of the
		/// layout animation step fields.
		/// </summary>
		MAIN = 0,
		OFF = 1,
		ON = 2,
		NUM = 3,
	}

	// m_PlayerLevelPer の並び
	private enum ePlayerExp : int
	{
		PLAYER_EXP_OLD = 0,		// 前回
		PLAYER_EXP_NOW = 1,		// 今回
		PLAYER_EXP_SIM = 2,		// 演出中
	}

	private enum eRetryStep : int
	{
		/// <summary>
		/// POPUP2 and RETRY_START must stay adjacent, because POPUP2 advances with +1.
		/// </summary>
		NONE = 0,
		POPUP1 = 1,
		POPUP2 = 2,
		RETRY_START = 3,
		POPUP3 = 4,
		SHOP_REQ = 5,
		SHOP_NOW = 6,
		WEAPON_POPUP1 = 7,
		CORPS_LINK = 8,
		NUM = 9,
	}

	// 報酬カラーアイコン(0～2:撃破報酬)
	private enum eReward : int
	{
		/// <summary>
		/// BASIC is 3, the plain plate after the three comp colours.
		/// </summary>
		BASIC = REWARD_COLOR_NUM - 1,
	}

	// 報酬リストの項目
	private enum eRewardItemData : int
	{
		/// <summary>
		/// Column order of the merged reward list built in SetResultData.
		/// </summary>
		ITEM_KIND = 0,
		ITEM_NO = 1,
		ITEM_NUM = 2,
		NUM = 3,
	}

	private enum eSpAnime2 : int
	{
		BOSS_METER = 0,
		NUM = 1,
	}

	private enum eTexList : int
	{
		/// <summary>
		/// Order matches box_open_a and box_open_b in InitFlashData.
		/// </summary>
		BOX_OPEN_A = 0,
		BOX_OPEN_B = 1,
		BOX_OPEN_C = 2,
		BOX_OPEN_D = 3,
		NUM = 4,
	}

	// 宝箱の取得状態
	private enum eTresureRare : int
	{
		/// <summary>
		/// A treasure whose CLEAR value equals NONE was not obtained.
		/// </summary>
		NONE = 0,
	}

	private enum eViewButton : int
	{
		/// <summary>
		/// Order matches effect_button and the m_BaseUic setup in InitFlashData.
		/// </summary>
		CORPS = 0,
		EXIT = 1,
		RETRY = 2,
		NEXT = 3,
		FRIEND = 4,
		BACK = 5,
		ADD_SORTIE = 6,
		ADD_MAG_STONE = 7,
		NUM = 8,
	}

	private enum eViewImage : int
	{
		/// <summary>
		/// REWARD_A_ICON takes ten slots, 13 to 22, which is where the gap before UNIT_PANEL_A_RARE
		/// comes from.
		/// </summary>
		ENEMY_DROP_A = 0,
		ENEMY_DROP_B = 1,
		ENEMY_DROP_C = 2,
		ENEMY_DROP_BOARD_A = 3,
		ENEMY_DROP_BOARD_B = 4,
		ENEMY_DROP_BOARD_C = 5,
		ENEMY_DROP_GET_A = 6,
		ENEMY_DROP_GET_B = 7,
		ENEMY_DROP_GET_C = 8,
		COMP_GET_ICON = 9,
		STAMINA_ICON = 10,
		FRIEND_PANEL = 11,
		RETRY_BTN_ITEM_ICON = 12,
		REWARD_A_ICON = 13,
		UNIT_PANEL_A_RARE = 23,
		UNIT_PANEL_B_RARE = 24,
		UNIT_PANEL_C_RARE = 25,
		UNIT_PANEL_D_RARE = 26,
		UNIT_PANEL_E_RARE = 27,
		COMP_ITEM_ICON = 28,
		MAG_STONE_NUM1 = 29,
		MAG_STONE_NUM2 = 30,
		MAG_STONE_NUM3 = 31,
		MAG_STONE_NUM4 = 32,
		MAG_STONE_NUM5 = 33,
		MAG_STONE_NUM6 = 34,
		MAG_STONE_NUM7 = 35,
		TREASURE_BOX = 36,
		/// <summary>
		/// NUM 40 leaves room for the four treasure boxes starting at 36.
		/// </summary>
		NUM = 40,
	}

	private enum eViewSwf : int
	{
		/// <summary>
		/// Each REWARD_A_RARE block takes REWARD_MAX slots.
		/// </summary>
		CORPS_EFF = 0,
		RARE_CORPS_EFF = 1,
		PLAYER_EXP = 2,
		COMP_ICON = 3,
		PLAYER_LEVELUP = 4,
		TREASURE_BOX = 5,
		PLAYER_LOGO = 6,
		BOSS_HP_METER = 7,
		ARENA_LOGO_WIN = 8,
		ARENA_LOGO_LOSE = 9,
		ARENA_LOGO_DRAW = 10,
		SORTIE_ADD_BTN = 11,
		MAG_STONE_ADD_BTN = 12,
		REWARD_A_RARE5 = 13,
		REWARD_A_RARE4 = 23,
		REWARD_A_RARE3 = 33,
		REWARD_A_RARE2 = 43,
		REWARD_A_RARE1 = 53,
		NUM = 63,
	}

	private enum eViewText : int
	{
		/// <summary>
		/// The order up to ARENA_RESULT6 matches layout_name. REWARD_A_NAME and REWARD_A_NUM take
		/// ten slots each and TREASURE_EXP takes four.
		/// </summary>
		LEADER_NAME = 0,
		LEADER_LEVEL = 1,
		REWARD_MONEY = 2,
		STAMINA_TIME = 3,
		STAMINA_ITEM = 4,
		DROP_ITEM_RES = 5,
		TOTAL_DAMAGE = 6,
		RETRY_STAMINA = 7,
		NEXT_STAMINA = 8,
		TIME_LEFT = 9,
		CORPS_POINT1 = 10,
		CORPS_POINT2 = 11,
		ARENA_CHAIN = 12,
		ARENA_ITEM1 = 13,
		ARENA_ITEM2 = 14,
		ARENA_ITEM3 = 15,
		ARENA_ITEM4 = 16,
		ARENA_ITEM5 = 17,
		ARENA_ITEM6 = 18,
		ARENA_ITEM7 = 19,
		ARENA_RESULT1 = 20,
		ARENA_RESULT2 = 21,
		ARENA_RESULT3 = 22,
		ARENA_RESULT4 = 23,
		ARENA_RESULT5 = 24,
		ARENA_RESULT6 = 25,
		REWARD_A_NAME = 26,
		REWARD_A_NUM = 36,
		COMP_WINDOW = 46,
		TREASURE_EXP = 47,
		NUM = 51,
	}
}
