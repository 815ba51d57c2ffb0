/*
 * Drives an achievement screen made of a scrolling folder list, a scrolling panel list for the
 * opened folder, and a mask layer carrying tabs, help and a back button. ContMain is meant to run
 * every frame: it applies any step requested through m_StepReq, runs that step's handler, then
 * updates the shared Disp2DScreen2 on which every unit is registered. Owners call InitStart first,
 * then start animations with the Set...Anim methods and poll the matching Is...End methods. Button
 * callbacks write the press into SelectButtonId and SelectUnitNo and switch touch off, so the
 * owner reads the press and then calls ResetButtonInfo. SetFinish releases the screen and drops
 * the base units.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using TsKeyPair = System.Collections.Generic.KeyValuePair<System.String, System.Int32>;

using nsComDisp2DScreen;

//! 村の実績表示メインクラス.
public class VillageAchieveDispMain
{
	/// <summary>
	/// Passed as the second argument to ComRestDateTime.GetDateTimeToRestDateTime3 in
	/// UpdatePanelDate; when that call returns null, the panel's date label is hidden.
	/// </summary>
	public const int INVISIBLE_REST_DAY = 90;
    /// <summary>
    /// StepInit always builds this many folder unit slots. Loops stop at the slot count, so folder
    /// data past index 49 is never shown.
    /// </summary>
    public const int UNIT_FOLDER_MAX = 50;
	/// <summary>
	/// StepInit always builds this many panel unit slots. Panel data past index 49 gets no unit,
	/// and UpdatePanelDate skips it as well.
	/// </summary>
	public const int UNIT_PANEL_MAX = 50;


	/// <summary>
	/// Values stored in SelectButtonId by the three button callbacks, with NONE meaning nothing is
	/// pending. SetButtonDisp acts only on BACK, TAB1 to TAB3, HELP, UNIT_FOLDER and
	/// UNIT_FOLDER_CLOSE.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,

		BACK,			// 戻る.
		TAB1,			// タブ1
		TAB2,			// タブ2
		TAB3,			// タブ3
		HELP,			// ヘルプ

		UNIT_FOLDER,	// フォルダボタン
		UNIT_FOLDER_CLOSE,	// クローズボタン

		UNIT_PANEL_CHECK,	// パネルの確認ボタン
		UNIT_PANEL_GET,		// パネルの報酬受取ボタン

		NUM,
	}

	// ユニット配置.
	private const string UNIT_BASE1				= "unit_base1";			// パネルリスト.
	private const string UNIT_BASE2				= "unit_base2";			// リストとタブ.
	private const string UNIT_MASK				= "unit_mask";			// マスク.
	private const string UNIT_BACK				= "unit_back";			// 戻る.

	/// <summary>
	/// StepInit appends ",index" to the folder and panel names for each slot, so folder slot 3 is
	/// created as "unit_folder,3".
	/// </summary>
	private const string UNIT_FOLDER			= "unit_folder";		// フォルダ.
	private const string UNIT_PANEL				= "unit_panel";			// パネル.

	/// <summary>
	/// The ANIM_ steps last several frames. Each uses m_StepSub as phase 0 or 1 and returns to IDLE
	/// by writing m_StepReq.
	/// </summary>
	private enum eSTEP
	{
		NONE = 0,

		INIT,			// 初期化.
		EXIT,			// 終了.

		IDLE,			// アイドル.
		ANIM_SCROLL_IN,	// スクロール中.
		ANIM_SCROLL_OUT,
		ANIM_FOLDER_OPEN,
		ANIM_FOLDER_CLOSE,
		ANIM_PANEL_OPEN,
		ANIM_PANEL_CLOSE,

		NUM,
	};

	/// <summary>
	/// Starting layer for the first base unit. StepInit places each later base one layer above the
	/// previous unit's DrawLayer, and m_DrawLayerMax records the mask's layer, which is the
	/// topmost.
	/// </summary>
	private Render2DManager.eLayer	m_DrawLayer;		// DrawLayer.
	private Render2DManager.eLayer	m_DrawLayerMax;		// DrawLayer.

	private Layout2TouchManager			m_TouchMgr;		// タッチマネージャー.
	private Disp2DScreen2				m_Screen;		// 画面.
	private ComAchieveBaseUnitLayout2	m_UnitBase1;		// ユニット.
	private ComAchieveBase2UnitLayout2	m_UnitBase2;		// ユニット.
	private ComAchieveMaskUnitLayout2	m_UnitMask;			// ユニット.

	private ComAchieveFolderUnitLayout2[]	m_UnitFolderList;	// ユニット.
	private ComAchievePanelUnitLayout2[]	m_UnitPanelList;	// ユニット.

	/// <summary>
	/// Frame count inside the current step. ContMain resets it to -1 and then increments it, so the
	/// first frame of a new step sees 0 and IsFirstStep is true for exactly that one frame.
	/// InitStart and SetFinish set it to 0 directly because they call their step handler without
	/// going through ContMain.
	/// </summary>
	private	int		m_StepCnt = -1;
	private bool	m_Enable;

	private eSTEP	m_Step = eSTEP.NONE;		// シーン内ステート.
	/// <summary>
	/// Public methods only write the request. ContMain copies it into m_Step at the start of the
	/// next frame, so a step never changes partway through a handler.
	/// </summary>
	private eSTEP	m_StepReq = eSTEP.NONE;		// シーン内ステートリクエスト.
	/// <summary>
	/// Phase inside an animation step. It is reset to 0 on the step's first frame and advanced once
	/// the current scroll finishes.
	/// </summary>
	private int		m_StepSub = 0;

	/// <summary>
	/// Written by the button callbacks and cleared to NONE and -1 by ResetButtonInfo.
	/// </summary>
	private eBUTTON	m_SelectButtonId = eBUTTON.NONE;		// 選択されたボタン.
	private int		m_SelectUnitNo = -1;	// 選択されたユニット番号.

	/// <summary>
	/// Folder list scroll position saved by SetFolderOpenAnim. StepAnimFolderClose scrolls back to
	/// it.
	/// </summary>
	private float	m_BackupUnitPosY = 0.0f;
	/// <summary>
	/// OffsetPosY of the folder being opened. StepAnimFolderOpen scrolls the folder list to this
	/// value.
	/// </summary>
	private float	m_TargetUnitPosY = 0.0f;


	/// <summary>
	/// Supplied by SetFolderListInAnim. Entry i fills folder unit i, and the array is kept by
	/// reference, so UpdateFolderCountInfo rereads the same objects.
	/// </summary>
	private VillageAchieveFolderData[]		m_FolderList;
	/// <summary>
	/// Supplied by SetPanelOpenAnim and may be null. Entry i fills panel unit i and its date label.
	/// </summary>
	private VillageAchieveFolderDtlData[]	m_PanelList;
	/// <summary>
	/// Index of the open folder, -1 until SetFolderOpenAnim runs. That folder is skipped by the
	/// fades and gets the close button, and UpdateFolderCountInfo refreshes it.
	/// </summary>
	private int	m_BackupFolderNo = -1;

	//======================================================================
	// メソッド.
	//======================================================================

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public VillageAchieveDispMain( Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer )
	{
		m_TouchMgr = touchMgr;

		// Every unit is registered on this screen. It becomes null after SetFinish or
		// ContChangeScene, which is why the properties and Cont methods check it for null.
		m_Screen = new Disp2DScreen2( m_TouchMgr );

		m_DrawLayer = drawLayer;
	}

	//===========================================================.
	//	主要プロパティ.
	//===========================================================.

	/// <summary>	有効状態取得.	</summary>
	public bool	Enable		{ get { return m_Enable; } }
	/// <summary>	ステート内で最初のフレームならtrue.	</summary>
	private bool IsFirstStep { get { return m_StepCnt == 0; } }

	/// <summary>	ステップメッセージ取得.	</summary>
	public string StepMsg { get { return m_Step.ToString(); } }

	/// <summary>	タッチ可能設定.	</summary>
	public bool	TouchEnable
	{
		// Reports false once the screen is gone, and setting the value then does nothing.
		get { if ( m_Screen != null ) return m_Screen.TouchEnable; return false; }
		set { if ( m_Screen != null ) m_Screen.SetTouchCheck( value ); }
	}

	/// <summary>	ユニットの表示設定.	</summary>
	public bool	DispEnable
	{
		get { if ( m_Screen != null ) return m_Screen.IsDisp(); return false; }
		set { if ( m_Screen != null ) m_Screen.SetDisp( value ); }
	}

	// 選択されたボタン.
	public eBUTTON	SelectButtonId	{ get { return m_SelectButtonId; } set { m_SelectButtonId = value; } }
	// 選択されたユニット番号.
	public int		SelectUnitNo	{ get { return m_SelectUnitNo; } set { m_SelectUnitNo = value; } }
	// DrawLayerプロパティ.
	public Render2DManager.eLayer DrawLayer { get { return m_DrawLayer; } }
	// DrawLayerプロパティ.
	public Render2DManager.eLayer DrawLayerMax { get { return m_DrawLayerMax; } }

	//================================================================
	// staticメソッド
	//================================================================

	/// <summary>
	/// 参照アイテム設定.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Static, so it hands the same reference item to every layout class this screen creates,
		// the back button layout included.
		ComAchieveBaseUnitLayout2.SetDataReferenceItem( data );
		ComAchieveBase2UnitLayout2.SetDataReferenceItem( data );
		ComAchieveMaskUnitLayout2.SetDataReferenceItem( data );
		ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );

		ComAchieveFolderUnitLayout2.SetDataReferenceItem( data );
		ComAchievePanelUnitLayout2.SetDataReferenceItem( data );
	}

	//----------------------------------------------------------------
	/**
	 * @brief	シーン切替時処理.
	 * @param	なし.
	 */
	public void ContChangeScene()
	{
		// Only drops the references; no Release call is made here. Afterwards ContMain, ContDraw
		// and ContOnGUI skip their screen work.
		m_TouchMgr	= null;
		m_Screen	= null;
	}

	//----------------------------------------------------------------
	/**
	 * @brief	メイン処理.
	 * @return	なし.
	 */
	public void ContMain()
	{
		// Applies a pending request. Resetting the counter to -1 lets the increment below give 0
		// on the new step's first frame.
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		++m_StepCnt;

		// NONE and ANIM_PANEL_CLOSE do no step work; only the screen update below runs for them.
		switch ( m_Step )
		{
			case eSTEP.INIT:				StepInit();					break;
			case eSTEP.EXIT:				StepExit();					break;

			case eSTEP.IDLE:				StepIdle();					break;
			case eSTEP.ANIM_SCROLL_IN:		StepAnimScrollIn();			break;
			case eSTEP.ANIM_SCROLL_OUT:		StepAnimScrollOut();		break;
			case eSTEP.ANIM_FOLDER_OPEN:	StepAnimFolderOpen();		break;
			case eSTEP.ANIM_FOLDER_CLOSE:	StepAnimFolderClose();		break;
			case eSTEP.ANIM_PANEL_OPEN:		StepAnimPanelOpen();		break;
			case eSTEP.ANIM_PANEL_CLOSE:	break;
		}

		// スクリーン更新.
		if ( m_Screen != null )
		{
			// The second argument is true while the units are set hidden, the same flag ContDraw
			// passes to Draw.
			m_Screen.Update( AppEnv.GetFrameSec(), (DispEnable == false), false );
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	描画処理.
	 * @return	なし.
	 */
	public void ContDraw()
	{
		// 描画.
		if ( m_Screen != null )
		{
			m_Screen.Draw( (DispEnable == false) );
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	描画処理.
	 * @return	なし.
	 */
	public void ContOnGUI()
	{
		// 描画.
		if ( m_Screen != null )
		{
			m_Screen.OnGUI();
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	初期化開始.
	 * @return	なし.
	 */
	public void InitStart()
	{
		// The guard keeps repeated calls from rebuilding the units. StepInit runs right away in
		// this call, and its IDLE request takes effect on the next ContMain.
		if ( Enable == false )
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;

			StepInit();
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	終了開始.
	 * @return	なし.
	 */
	public void SetFinish()
	{
		// StepExit runs right away. m_StepReq stays at EXIT, so later ContMain frames call
		// StepExit again; with m_Screen already null, that only clears the fields once more.
		if ( Enable == true )
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;

			StepExit();
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	初期化.
	 * @return	なし.
	 */
	private void StepInit()
	{
		// ベース
		m_UnitBase1 = new ComAchieveBaseUnitLayout2( true, m_Screen );
		// Order matters: panels use base1's DrawLayer, base2 goes one layer above base1, and the
		// mask goes one layer above base2.
		m_UnitBase1.CreateUnit( UNIT_BASE1, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton );

		if ( m_UnitBase1.Enable == true )
		{
			// パネル
			m_UnitPanelList = new ComAchievePanelUnitLayout2[UNIT_PANEL_MAX];
			for ( int i = 0; i < UNIT_PANEL_MAX; i++ )
			{
				m_UnitPanelList[ i ] = new ComAchievePanelUnitLayout2( true, m_Screen );
				// The slot index i is passed as the unit number. CallbackPanelButton stores
				// info.No as SelectUnitNo.
				m_UnitPanelList[ i ].CreateUnit( UNIT_PANEL + "," + i, i, m_UnitBase1.DrawLayer, false, m_TouchMgr, CallbackPanelButton );
				// Only slots that were created join the scroll, but the array keeps all 50 slots,
				// and later loops call every one of them.
				if ( m_UnitPanelList[ i ].Enable == true )
				{
					m_UnitBase1.AddPanelScrollUnit( m_UnitPanelList[ i ] );
				}
			}
			// Sorting runs once after all slots are added, and again whenever visibility changes.
			m_UnitBase1.SortPanelScrollUnit();
		}

		// ベース
		m_UnitBase2 = new ComAchieveBase2UnitLayout2( true, m_Screen );
		// base1's DrawLayer is read even when base1 failed to create.
		m_UnitBase2.CreateUnit( UNIT_BASE2, -1, m_UnitBase1.DrawLayer + 1, true, m_TouchMgr, CallbackMenuButton );

		if ( m_UnitBase2.Enable == true )
		{
			// フォルダ
			m_UnitFolderList = new ComAchieveFolderUnitLayout2[UNIT_FOLDER_MAX];
			for ( int i = 0; i < UNIT_FOLDER_MAX; i++ )
			{
				m_UnitFolderList[ i ] = new ComAchieveFolderUnitLayout2( true, m_Screen );
				m_UnitFolderList[ i ].CreateUnit( UNIT_FOLDER + "," + i, i, m_UnitBase2.DrawLayer, false, m_TouchMgr, CallbackFolderButton );
				if ( m_UnitFolderList[ i ].Enable == true )
				{
					m_UnitBase2.AddFolderScrollUnit( m_UnitFolderList[ i ] );
				}
			}
			m_UnitBase2.SortFolderScrollUnit();
		}

		// マスク、戻る.
		m_UnitMask = new ComAchieveMaskUnitLayout2( true, m_Screen );
		// The back button is attached only when the mask unit was created.
		m_UnitMask.CreateUnit( UNIT_MASK, -1, m_UnitBase2.DrawLayer + 1, true, m_TouchMgr, CallbackMenuButton );
		if ( m_UnitMask.Enable == true )
		{
			// 戻るボタン
			ComCommBtnBackUnitLayout2 backUnit = new ComCommBtnBackUnitLayout2( true, m_Screen );
			backUnit.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
			if ( backUnit.Enable == true )
			{
				m_UnitMask.AddBackButtonUnit( backUnit );
			}
		}
		// Taken from the mask, the last and highest unit placed.
		m_DrawLayerMax = m_UnitMask.DrawLayer;

		//============================================================
		m_Enable = true;
		m_StepReq = eSTEP.IDLE;
	}

	//----------------------------------------------------------------
	/**
	 * @brief	終了.
	 * @return	なし.
	 */
	private void StepExit()
	{
		// The folder and panel unit arrays and both data lists are kept; only the screen and the
		// base units are released.
		if ( m_Screen != null )
		{
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitBase1 = null;
		m_UnitBase2 = null;

		m_UnitMask = null;

		m_Enable = false;
	}

	//----------------------------------------------------------------
	/**
	 * @brief	待機.
	 * @return	なし.
	 */
	private void StepIdle()
	{
		// Refreshes the remaining-time labels every idle frame so they follow the server clock.
		UpdatePanelDate();
	}

	//----------------------------------------------------------------
	/**
	 * @brief	アニメ中.
	 * @return	なし.
	 */
	private void StepAnimScrollIn()
	{
		// On the first frame, every folder slot is hidden, and then the slots that have data are
		// shown and filled. Slots past the data length stay hidden, and a null m_FolderList leaves
		// them all hidden.
		if ( this.IsFirstStep )
		{
			// 非表示
			for (int i = 0; i < m_UnitFolderList.Length; i++) {
				m_UnitFolderList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
				// 表示
				if (m_FolderList != null && i < m_FolderList.Length) {
					m_UnitFolderList[i].SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
					m_UnitFolderList[i].SetFolderData(m_FolderList[i].m_Name, m_FolderList[i].m_TotalCount, m_FolderList[i].m_AchieveCount, m_FolderList[i].m_RewardCount);
				}
			}
			m_UnitBase2.SortFolderScrollUnit();

			// オフセット設定
			m_UnitBase2.SetScrollOff(0);

			// Phase 0 waits for the scroll-off started above to finish, then starts the scroll-in.
			m_StepSub = 0;
		}

		// 行入
		if (m_StepSub == 0) {
			// When the scroll-in finishes, phase 1 enables folder scrolling and the folder buttons
			// and then returns to IDLE.
			if ( m_UnitBase2.IsScrollAnimeEnd() ) {
				m_UnitBase2.SetScrollOn( 0f, 5, 1f );
				m_StepSub++;
			}
		}
		// 行待ち
		else if (m_StepSub == 1) {
			if ( m_UnitBase2.IsScrollAnimeEnd() ) {
				m_UnitBase2.SetScrollEnable(true);
				for (int i = 0; i < m_UnitFolderList.Length; i++) {
					m_UnitFolderList[i].SetFolderButtonEnable(true);
				}

				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	終了アニメ中.
	 * @return	なし.
	 */
	private void StepAnimScrollOut()
	{
		// Reverses the folder open in two phases: first the panel list slides off and its panels
		// are hidden, then the folder list slides off.
		if ( this.IsFirstStep )
		{
			// With m_BackupFolderNo still -1, the bounds check in SetButtonDisp makes this call do
			// nothing.
			SetButtonDisp( eBUTTON.UNIT_FOLDER_CLOSE, m_BackupFolderNo, UnitLayout2.eDISP.INVISIBLE );

			// オフセット設定
			m_UnitBase1.SetScrollOff( 0 );

			m_StepSub = 0;
		}

		// 行入.
		if (m_StepSub == 0) {
			if ( m_UnitBase1.IsScrollAnimeEnd() ) {
				// 非表示.
				for (int i = 0; i < m_UnitPanelList.Length; i++) {
					m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
				}
				m_UnitBase1.SortPanelScrollUnit();

				m_UnitBase2.SetScrollOff( 0 );
				m_StepSub++;
			}
		}
		// 行待ち
		else if (m_StepSub == 1) {
			if ( m_UnitBase2.IsScrollAnimeEnd() ) {
				for (int i = 0; i < m_UnitFolderList.Length; i++) {
					// Brings back full opacity on the folders faded by StepAnimFolderOpen, so the
					// next scroll-in starts with them opaque.
					m_UnitFolderList[i].SetFolderColorAlpha(1f);
				}

				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	アニメ中.
	 * @return	なし.
	 */
	private void StepAnimFolderOpen()
	{
		// Folder buttons are turned off so no second folder can be picked, and the folder list
		// scrolls toward m_TargetUnitPosY.
		if ( this.IsFirstStep )
		{
			for (int i = 0; i < m_UnitFolderList.Length; i++) {
				m_UnitFolderList[i].SetFolderButtonEnable(false);
			}

			// オフセット設定
			m_UnitBase2.SetScrollOn( m_TargetUnitPosY, 10, 1f );

			m_StepSub = 0;
		}

		// 行入.
		if (m_StepSub == 0) {
			bool isAlphaEnd = true;
			for (int i = 0; i < m_UnitFolderList.Length; i++) {
				// The opened folder is skipped so it stays opaque. Each other folder reports false
				// until its fade is done, and the step waits for both the fades and the scroll.
				if ( m_BackupFolderNo != i) {
					if ( m_UnitFolderList[i].SubFolderColorAlpha(0.2f) == false ) {
						isAlphaEnd = false;
					}
				}
			}
			if ( isAlphaEnd && m_UnitBase2.IsScrollAnimeEnd() ) {
				// The opened folder gets its close button, and its body button stays visible.
				SetButtonDisp( eBUTTON.UNIT_FOLDER_CLOSE, m_BackupFolderNo, UnitLayout2.eDISP.VISIBLE );

				SetButtonDisp( eBUTTON.UNIT_FOLDER, m_BackupFolderNo, UnitLayout2.eDISP.VISIBLE );

				// Both lists are locked while the folder is open; StepAnimPanelOpen later enables
				// the panel list.
				m_UnitBase1.SetScrollEnable(false);
				m_UnitBase2.SetScrollEnable(false);

				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	終了アニメ中.
	 * @return	なし.
	 */
	private void StepAnimFolderClose()
	{
		// The close button is hidden and the panel list slides off first. After that, the folder
		// list scrolls back to the position saved when the folder was opened.
		if ( this.IsFirstStep )
		{
			SetButtonDisp( eBUTTON.UNIT_FOLDER_CLOSE, m_BackupFolderNo, UnitLayout2.eDISP.INVISIBLE );

			// オフセット設定
			m_UnitBase1.SetScrollOff( 0 );

			m_StepSub = 0;
		}

		// 行入.
		if (m_StepSub == 0) {
			if ( m_UnitBase1.IsScrollAnimeEnd() ) {
				// 非表示
				for (int i = 0; i < m_UnitPanelList.Length; i++) {
					m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
				}
				m_UnitBase1.SortPanelScrollUnit();

				m_UnitBase2.SetScrollOn( m_BackupUnitPosY, 10, 1f );
				m_StepSub++;
			}
		}
		// 行待ち
		else if (m_StepSub == 1) {
			// Fades the other folders back in, mirroring the 0.2 fade-out used on open.
			bool isAlphaEnd = true;
			for (int i = 0; i < m_UnitFolderList.Length; i++) {
				if ( m_BackupFolderNo != i) {
					if ( m_UnitFolderList[i].AddFolderColorAlpha(0.2f) == false ) {
						isAlphaEnd = false;
					}
				}
			}
			if ( isAlphaEnd && m_UnitBase2.IsScrollAnimeEnd() ) {
				for (int i = 0; i < m_UnitFolderList.Length; i++) {
					m_UnitFolderList[i].SetFolderButtonEnable(true);
				}

				// Only the folder list can scroll again, because the panel list is hidden.
				m_UnitBase1.SetScrollEnable(false);
				m_UnitBase2.SetScrollEnable(true);

				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	//----------------------------------------------------------------
	/**
	 * @brief	アニメ中.
	 * @return	なし.
	 */
	private void StepAnimPanelOpen()
	{
		// On the first frame, every panel slot is hidden and then refilled from m_PanelList. The
		// dates are set before the slide-in, so the first visible frame already shows them.
		if ( this.IsFirstStep )
		{
			// 非表示.
			for (int i = 0; i < m_UnitPanelList.Length; i++) {
				m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);

				// 表示.
				if (m_PanelList != null && i < m_PanelList.Length) {
					// The state comes from two flags: not achieved unless m_AchieveFlg is set, and
					// achieved with a nonzero m_RewardFg gives REWARD_RECV. For example,
					// m_AchieveFlg true with m_RewardFg 0 gives ACHIEVE.
					ComAchievePanelUnitLayout2.eSTATE state = ComAchievePanelUnitLayout2.eSTATE.NOT_ACHIEVED;
					if (m_PanelList[i].IsAchievement()) {
						if (m_PanelList[i].IsRewardRecv()) {
							state = ComAchievePanelUnitLayout2.eSTATE.REWARD_RECV;
						} else {
							state = ComAchievePanelUnitLayout2.eSTATE.ACHIEVE;
						}
					}

					int rewardImgNo = -1;
					int rewardCount = 0;
					bool rewardPlus = false;
					// Only the first reward is drawn. A panel with 3 rewards shows reward 0's
					// image and count plus the plus mark. A null list gives image -1, count 0 and
					// no plus mark.
					if (m_PanelList[i].m_RewardList != null) {
						// 1つ目だけ表示.
						rewardImgNo = m_PanelList[i].m_RewardList[0].RewardImageNo;
						rewardCount = m_PanelList[i].m_RewardList[0].RewardCount;
						rewardPlus = (m_PanelList[i].m_RewardList.Length >= 2);	// ２つ以上ならプラスを表示.
					}

					m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
					m_UnitPanelList[i].SetPanelData(
						m_PanelList[i].m_AchieveName,
						m_PanelList[i].m_AchieveDesc,
						m_PanelList[i].GetPrgressMsg(),
						rewardImgNo,
						rewardCount,
						rewardPlus,
						state);
					// Panels whose reward has been received switch to the GLAYOUT display after
					// their data is set.
					if (state == ComAchievePanelUnitLayout2.eSTATE.REWARD_RECV) {
						m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.GLAYOUT);
					}
				}
			}
			m_UnitBase1.SortPanelScrollUnit();

			// オフセット設定
			m_UnitBase1.SetScrollOff(0);

			// Fills the date labels before the slide-in starts, instead of waiting for the next
			// idle frame.
			UpdatePanelDate();

			m_StepSub = 0;
		}

		// 行入.
		if (m_StepSub == 0) {
			// Phase 0 waits for the scroll-off, starts the panel slide-in, and phase 1 waits for
			// that slide-in to finish.
			if ( m_UnitBase1.IsScrollAnimeEnd() ) {
				m_UnitBase1.SetScrollOn( 0f, 10, 1f );
				m_StepSub++;
			}
		}
		// 行待ち
		else if (m_StepSub == 1) {
			if ( m_UnitBase1.IsScrollAnimeEnd() ) {
				// The panel list scrolls while the folder list stays locked.
				m_UnitBase1.SetScrollEnable(true);
				m_UnitBase2.SetScrollEnable(false);

				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	//----------------------------------------------------------------
	// ボタン情報設定.
	//----------------------------------------------------------------
	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		// With both defaults this gives NONE and -1, which is how ResetButtonInfo clears the
		// selection.
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	//----------------------------------------------------------------
	// ボタン情報リセット.
	//----------------------------------------------------------------
	public void ResetButtonInfo()
	{
		SetButtonInfo();
	}

	//----------------------------------------------------------------
	// ボタン表示設定.
	//----------------------------------------------------------------
	public void SetButtonDisp(eBUTTON id, int no, UnitLayout2.eDISP disp)
	{
		// Maps an id to a button name in the unit that holds it. The folder ids need no to be a
		// valid slot index, so -1 or an out-of-range no is ignored, and any unlisted id does
		// nothing.
		switch(id)
		{
		case eBUTTON.BACK:			// 戻るボタン.
			m_UnitBase1.SetButtonDisp("comm_btn_back", disp);
			break;

		case eBUTTON.TAB1:			// TAB1ボタン.
			m_UnitMask.SetButtonDisp("btn_tab1", disp);
			break;
		case eBUTTON.TAB2:			// TAB2ボタン.
			m_UnitMask.SetButtonDisp("btn_tab2", disp);
			break;
		case eBUTTON.TAB3:			// TAB3ボタン.
			m_UnitMask.SetButtonDisp("btn_tab3", disp);
			break;
		case eBUTTON.HELP:			// HELPボタン.
			m_UnitMask.SetButtonDisp("btn_help", disp);
			break;

		case eBUTTON.UNIT_FOLDER:	// フォルダボタン.
			if (no >= 0 && no < m_UnitFolderList.Length) {
				m_UnitFolderList[no].SetButtonDisp("btn_unit_body", disp);
			}
			break;
		case eBUTTON.UNIT_FOLDER_CLOSE:		// クローズボタン.
			if (no >= 0 && no < m_UnitFolderList.Length) {
				m_UnitFolderList[no].SetButtonDisp("btn_unit_close", disp);
			}
			break;

		default:
			break;
		}
	}

	//----------------------------------------------------------------
	// ボタン表示設定.
	//----------------------------------------------------------------
	public void SetButtonDisp(eBUTTON id, UnitLayout2.eDISP disp)
	{
		// Passes -1, so through this overload the folder ids do nothing.
		SetButtonDisp(id, -1, disp);
	}

	//----------------------------------------------------------------
	// メニューボタンコールバック関数.
	//----------------------------------------------------------------
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Any press turns touch off, so no second press is taken before the owner reads
		// SelectButtonId. Only an unrecognized id clears the selection and turns touch back on.
		TouchEnable = false;

		switch(info.ID)
		{
			case "comm_btn_back":
				SetButtonInfo( eBUTTON.BACK );
				break;

			case "btn_help":
				SetButtonInfo( eBUTTON.HELP );
				break;
			case "btn_tab1":
				SetButtonInfo( eBUTTON.TAB1 );
				break;
			case "btn_tab2":
				SetButtonInfo( eBUTTON.TAB2 );
				break;
			case "btn_tab3":
				SetButtonInfo( eBUTTON.TAB3 );
				break;

			default:
				this.ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}

	//----------------------------------------------------------------
	// ユニットボタンコールバック関数.
	//----------------------------------------------------------------
	private void CallbackFolderButton( Layout2TouchInfo info )
	{
		TouchEnable = false;

		switch(info.ID)
		{
		case "btn_unit_body":
			// info.No names the folder slot that was pressed, which the owner can hand to
			// SetFolderOpenAnim.
			SetButtonInfo( eBUTTON.UNIT_FOLDER, info.No );
			break;
		case "btn_unit_close":
			SetButtonInfo( eBUTTON.UNIT_FOLDER_CLOSE, info.No );
			break;

		default:
			this.ResetButtonInfo();
			TouchEnable = true;
			break;
		}
	}

	//----------------------------------------------------------------
	// ユニットボタンコールバック関数.
	//----------------------------------------------------------------
	private void CallbackPanelButton( Layout2TouchInfo info )
	{
		TouchEnable = false;

		switch(info.ID)
		{
		// Confirm and reward-receive presses come from panel slots, and info.No names the slot.
		case "ID_BTN_CONF":
			SetButtonInfo( eBUTTON.UNIT_PANEL_CHECK, info.No );
			break;
		case "ID_BTN_RW":
			SetButtonInfo( eBUTTON.UNIT_PANEL_GET, info.No );
			break;

		default:
			this.ResetButtonInfo();
			TouchEnable = true;
			break;
		}
	}

	/**
	 * フォルダリストを非表示に設定.
	 */
	private void SetFolderListInvisible()
	{
		// Hides every slot, including the ones that were never filled.
		for (int i = 0; i < m_UnitFolderList.Length; i++) {
			// 非表示.
			m_UnitFolderList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
		}
	}

	/**
	 * パネルリストを非表示に設定.
	 */
	private void SetPanelListInvisible()
	{
		// Hides every panel slot, including the ones that were never filled.
		for (int i = 0; i < m_UnitPanelList.Length; i++) {
			// 非表示.
			m_UnitPanelList[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
		}
	}

	/**
	 * 経過時間
	 */
	private void UpdatePanelDate()
	{
		// Needs both the data and the units. The prefix text is fetched once, and each panel that
		// has a unit slot gets its own label.
		if (m_PanelList != null && m_UnitPanelList != null) {
			long current = ComUpdate.Instance.GetServerClockLong();
			//残り
			string strRest = ComMessage.GetText(ComMessage.eMesData.COMMON, 1653);
			string strText = string.Empty;
			for (int i = 0; i < m_PanelList.Length; i++) {
				if ( i < m_UnitPanelList.Length ) {
					long limit = m_PanelList[i].m_EndDt;
					// Formats the panel's end time; a null result hides that panel's label.
					strText = ComRestDateTime.GetDateTimeToRestDateTime3(limit, INVISIBLE_REST_DAY);
					if (strText != null) {
						if (limit > current) {
							strText = strRest + strText;
						} else {
							strText = strRest + strText;
						}
						m_UnitPanelList[i].SetDate(strText, UnitLayout2.eDISP.VISIBLE);
					} else {
						m_UnitPanelList[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					}
				}
			}
		}
	}

	/// <summary>
	/// ルートビューの表示状態を設定.
	/// </summary>
	public void SetRootDisp(UnitLayout2.eDISP disp)
	{
		// Sets only the three base units; folder and panel slots keep their own settings.
		m_UnitBase1.SetRootViewDisp( disp );
		m_UnitBase2.SetRootViewDisp( disp );
		m_UnitMask.SetRootViewDisp( disp );
	}

	/// <summary>
	/// フォルダ一覧スクロールインアニメーション開始.
	/// </summary>
	public void SetFolderListInAnim(VillageAchieveFolderData[] folderList)
	{
		// A null list is ignored and no step is requested. Both scrolls are locked until
		// ANIM_SCROLL_IN enables the folder list at its end.
		if (folderList != null) {
			m_FolderList = folderList;

			m_UnitBase1.SetScrollEnable(false);
			m_UnitBase2.SetScrollEnable(false);

			m_StepReq = eSTEP.ANIM_SCROLL_IN;
		}
	}

	/// <summary>
	/// フォルダ一覧スクロールアウトアニメーション開始.
	/// </summary>
	public void SetFolderListOutAnim()
	{
		m_UnitBase1.SetScrollEnable(false);
		m_UnitBase2.SetScrollEnable(false);

		m_StepReq = eSTEP.ANIM_SCROLL_OUT;
	}

	/// <summary>
	/// アニメ中はfalseを返す.
	/// </summary>
	public bool IsFolderListAnimEnd()
	{
		// Reads the request rather than the active step, so it reports false from the moment a
		// scroll-in or scroll-out is requested.
		if (m_StepReq == eSTEP.ANIM_SCROLL_IN || m_StepReq == eSTEP.ANIM_SCROLL_OUT) {
			return false;
		}

		if (m_UnitBase1.IsScrollAnimeEnd()
		 && m_UnitBase2.IsScrollAnimeEnd()) {
			return true;
		}

		return true;
	}

	/// <summary>
	/// フォルダオープンアニメーション開始.
	/// </summary>
	public void SetFolderOpenAnim(int idx)
	{
		// idx indexes m_UnitFolderList directly, so it must be a valid slot. The draw position is
		// stored negated so that StepAnimFolderClose can pass it straight to SetScrollOn.
		m_BackupFolderNo = idx;
		m_BackupUnitPosY = -m_UnitBase2.GetScrollDrawPosY();
		m_TargetUnitPosY = m_UnitFolderList[idx].UnitLayout.OffsetPosY;

		m_UnitBase1.SetScrollEnable(false);
		m_UnitBase2.SetScrollEnable(false);

		m_StepReq = eSTEP.ANIM_FOLDER_OPEN;
	}

	/// <summary>
	/// フォルダを開いているアニメ中はfalseを返す.
	/// </summary>
	public bool IsFolderOpenAnimEnd()
	{
		// Reads the active step, so between SetFolderOpenAnim and the next ContMain it still
		// returns true.
		if(m_Step == eSTEP.ANIM_FOLDER_OPEN) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// フォルダクローズアニメーション開始.
	/// </summary>
	public void SetFolderCloseAnim()
	{
		m_UnitBase1.SetScrollEnable(false);
		m_UnitBase2.SetScrollEnable(false);

		m_StepReq = eSTEP.ANIM_FOLDER_CLOSE;
	}

	/// <summary>
	/// フォルダを閉じているアニメ中はfalseを返す.
	/// </summary>
	public bool IsFolderCloseAnimEnd()
	{
		// Reads the active step, so it returns true until ContMain has switched to the close step.
		if(m_Step == eSTEP.ANIM_FOLDER_CLOSE) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// パネル一覧スクロールアニメーション開始.
	/// </summary>
	public void SetPanelOpenAnim(VillageAchieveFolderDtlData[] panelList)
	{
		m_PanelList = panelList;

		m_StepReq = eSTEP.ANIM_PANEL_OPEN;
	}

	/// <summary>
	/// パネルを開いているアニメ中はfalseを返す.
	/// </summary>
	public bool IsPanelOpenAnimEnd()
	{
		// Reads the active step, so it returns true until ContMain has applied the panel-open
		// request.
		if(m_Step == eSTEP.ANIM_PANEL_OPEN) {
			return false;
		}

		return true;
	}

	/**
	 * タブ個数表示
	 */
	public void SetTabAchieveCount(int[] countList)
	{
		// Index i is the tab slot. Counts of 0 or less are still passed, but the badge is hidden.
		for (int i = 0; i < countList.Length; i++) {
			if (countList[i] > 0) {
				m_UnitMask.SetAchieveCountDisp(i, countList[i], UnitLayout2.eDISP.VISIBLE);
			} else {
				m_UnitMask.SetAchieveCountDisp(i, countList[i], UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/**
	 * ガイド表示
	 */
	public void SetGuideDisp(UnitLayout2.eDISP disp)
	{
		m_UnitMask.SetGuideDisp(disp);
	}

	/**
	 * フォルダー情報を更新
	 */
	public void UpdateFolderCountInfo()
	{
		// Refreshes only the open folder, rereading the m_FolderList entry at that index so
		// changes made to that data object appear.
		if (m_UnitFolderList != null && m_BackupFolderNo >= 0 && m_BackupFolderNo < m_UnitFolderList.Length) {
			m_UnitFolderList[m_BackupFolderNo].SetFolderData(m_FolderList[m_BackupFolderNo].m_Name, m_FolderList[m_BackupFolderNo].m_TotalCount, m_FolderList[m_BackupFolderNo].m_AchieveCount, m_FolderList[m_BackupFolderNo].m_RewardCount);
		}
	}
}
