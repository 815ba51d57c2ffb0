//***********************************************************
//
//期間限定イベント表示クラス
//
//***********************************************************
public class VillagePeriodEventDisp
{			
	//********************************
	//参照ID
	//********************************
  public const string UNIT_BASE = "unit_base";			//!<背景ユニット
  /// <summary>
  /// The back-button unit is created in StepInit on the base unit's draw layer. SetButtonDisp and
  /// the touch callback find it through its button id "comm_btn_back".
  /// </summary>
  public const string UNIT_BACK = "unit_back";			//!<ボタンのバック的なユニット

	//********************************
	//バナークリック時の処理
	//********************************
	public enum eBUTTON
	{
		/// <summary>
		/// Value left after ResetButtonInfo, and the value used when nothing has been chosen.
		/// </summary>
		NONE = 0,			//何も無し

		BACK,					//戻る
		/// <summary>
		/// Each BUTTON_n groups every layout button named btn_button_0m_0n with m from n to 6. So
		/// BUTTON_01 covers six buttons and BUTTON_06 covers one.
		/// </summary>
		BUTTON_01,			//メニューボタン1
		BUTTON_02,			//メニューボタン2
		BUTTON_03,			//メニューボタン3
		BUTTON_04,			//メニューボタン4
		BUTTON_05,			//メニューボタン5
		BUTTON_06,			//メニューボタン6

		NUM,
	};
	
	//********************************
	//ステップ
	//********************************
	private enum eSTEP
	{
		/// <summary>
		/// NONE is also the state after StepExit, when ContMain runs no step.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// INIT builds the units, then requests IDLE.
		/// </summary>
		INIT,
		/// <summary>
		/// EXIT releases the screen and disables the object.
		/// </summary>
		EXIT,
		IDLE,

		NUM
	}
	
	private Render2DManager.eLayer		m_Layer;						//表示レイヤ
	/// <summary>
	/// Set in StepInit to one above m_Layer.
	/// </summary>
	private Render2DManager.eLayer		m_LayerMax;					//表示レイヤ最大値

	private Layout2TouchManager				m_TouchMgr;					//タッチ情報
	private nsComDisp2DScreen.Disp2DScreen2	m_Screen;						//画面データ

	/// <summary>
	/// Reference item named after this object. StepInit starts referencing it and StepExit ends the
	/// reference.
	/// </summary>
	private ComReferenceItemUnitLayout2		m_RefAssetData;			//参照アイテムクラス
	private ComPeriodEventUnitLayout2			m_UnitBase;					//ベースユニット
	/// <summary>
	/// True from the end of StepInit until StepExit. It makes InitStart and SetFinish do nothing
	/// when called twice.
	/// </summary>
	private bool													m_Enable;						//準備完了したかどうか？
	
	private eSTEP													m_Step;							//実行ステップ
	/// <summary>
	/// ContMain switches to this step at the start of its next call, not immediately.
	/// </summary>
	private eSTEP													m_StepReq;					//次に行くステップ
	/// <summary>
	/// Reset to -1 on a step change and then incremented in the same ContMain call, so the first
	/// frame of a step sees 0.
	/// </summary>
	private int														m_StepCnt = -1;			//ステップカウンタ

	private eBUTTON												m_SelectButtonId;		//メニューに表示されている各ボタンID
	/// <summary>
	/// Kept at -1 by default. SetButtonInfo overwrites it only with values of -1 or more.
	/// </summary>
	private int														m_SelectUnitNo = -1;	//選択ユニット番号

	private bool		IsFirstStep{ get{ return m_StepCnt == 0; }}			//最初のステップ

	public bool			Enable			{ get{ return m_Enable; } }			//準備完了したかどうか？
	/// <summary>
	/// With no screen, reads give false and writes are ignored.
	/// </summary>
	public bool			TouchEnable
	{
		get
		{
			if( m_Screen == null )	return false;
			return m_Screen.TouchEnable;
		}
		set{ if( m_Screen != null ) m_Screen.SetTouchCheck( value );}
	}

	/// <summary>
	/// Same null handling as TouchEnable: false without a screen, and writes are dropped.
	/// </summary>
	public bool DispEnable
	{
		get
		{
			if (m_Screen == null) { return false; }
			return m_Screen.IsDisp();
		}
		set
		{
			if (m_Screen == null) { return; }
			m_Screen.SetDisp(value);
		}
	}

	/// <summary>
	/// Written by the touch callback and cleared by ResetButtonInfo. Callers read it to learn which
	/// button group was pressed.
	/// </summary>
	public eBUTTON		SelectButtonId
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

	public int		SelectUnitNo
	{
		get{ return m_SelectUnitNo; }
		set{ m_SelectUnitNo = value; }
	}

	public Render2DManager.eLayer		DrawLayer			{ get{ return m_Layer; } }
	public Render2DManager.eLayer		DrawLayerMax	{ get{ return m_LayerMax; } }

	//========================================================
	//初期化
	//========================================================
	public VillagePeriodEventDisp( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr	= touchMgr;
		m_Layer			= layer;

		// The screen shares the touch manager that StepInit also passes to each unit.
		m_Screen		= new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
		// Object.ToString gives the type name unless overridden, so the reference item is named
		// after this class.
		m_RefAssetData	= new ComReferenceItemUnitLayout2( this.ToString() );
		// Hands the reference item to ComPeriodEventUnitLayout2 before AddRefItem.
		SetDataReferenceItem( m_RefAssetData );
		m_RefAssetData.AddRefItem();
	}

	/// <summary>
	/// Static pass-through, so the unit layout class uses the same reference item.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComPeriodEventUnitLayout2.SetDataReferenceItem( data );
	}

	//========================================================
	//プログラムからシーンが変更されるときに呼ばれる処理
	//========================================================
	public void ContChangeScene()
	{
		// Only drops references and does not release the screen. After this, ContMain, ContDraw
		// and ContOnGUI skip their screen work through their null checks.
		m_RefAssetData	= null;
		m_UnitBase			= null;

		m_Screen				= null;
		m_TouchMgr			= null;
	}

	//========================================================
	//メイン
	//========================================================
	public void ContMain()
	{
		//ステップの進行
		if( m_Step != m_StepReq )
		{	m_Step = m_StepReq;
			// A new step restarts its counter so that IsFirstStep holds on its first frame.
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		//処理ステップ
		switch( m_Step )
		{
		// IDLE does nothing. NONE matches no case.
		case eSTEP.INIT:	StepInit();	break;	//準備中
		case eSTEP.EXIT:	StepExit();	break;	//終了開始
		case eSTEP.IDLE:	StepIdle();	break;
		}

		// The screen updates after the step logic, using this frame's elapsed seconds.
		if( m_Screen != null )	m_Screen.Update( AppEnv.GetFrameSec() );
	}

	//========================================================
	//描画
	//========================================================
	public void ContDraw()
	{
		//画面処理
		if( m_Screen != null )	m_Screen.Draw();
	}

	//========================================================
	//GUI処理
	//========================================================
	public void ContOnGUI()
	{
		//画面処理
		if( m_Screen != null )	m_Screen.OnGUI();
	}
	
	//========================================================
	//表示開始
	//========================================================
	public void InitStart()
	{
		// Runs StepInit at once instead of waiting for ContMain. StepInit then requests IDLE,
		// which ContMain adopts on its next call.
		if( !Enable )
		{
			m_Step				= eSTEP.INIT;
			m_StepReq			= eSTEP.INIT;
			m_StepCnt			= 0;
			StepInit();
		}
	}

	//========================================================
	//表示終了
	//========================================================
	public void SetFinish()
	{
		// Tears down at once. Afterwards the step is NONE, so ContMain only skips the released
		// screen.
		if( Enable )
		{
			m_Step				= eSTEP.EXIT;
			m_StepReq			= eSTEP.EXIT;
			m_StepCnt			= 0;
			StepExit();
		}
	}

	//========================================================
	//準備
	//========================================================
	private void StepInit()
	{
		// Starts referencing the asset item before any unit is created. StepExit ends the same
		// reference.
		DataReferenceCounter.StartReference( m_RefAssetData.DataReferenceItem );

		// Touch stays off after setup; StepInit does not turn it back on.
		m_Screen.SetTouchCheck( false );

		// Button touches on the base unit are routed to CallbackMenuButton.
		m_UnitBase = new ComPeriodEventUnitLayout2( true, m_Screen );
		m_UnitBase.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton );
		// The back unit is built only when the base unit was created, and is attached only if it
		// was created too.
		if( m_UnitBase.Enable )
		{
			ComCommBtnBackUnitLayout2 backUnit = new ComCommBtnBackUnitLayout2( false, m_Screen );
			backUnit.CreateUnit( UNIT_BACK, -1, m_UnitBase.DrawLayer, false, m_TouchMgr, CallbackMenuButton );
			if( backUnit.Enable )	m_UnitBase.SetBackUnit( backUnit );

			// The back button starts hidden.
			SetButtonDisp( eBUTTON.BACK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
		
		// These run even when the base unit failed, so Enable can be true without a usable
		// m_UnitBase.
		m_LayerMax = m_Layer + 1;
		m_Enable = true;

		// Picked up by the next ContMain, which moves to IDLE.
		m_StepReq = eSTEP.IDLE;
	}

	//========================================================
	//終了開始
	//========================================================
	private void StepExit()
	{
		//解放
		if( m_Screen != null )	{ m_Screen.Release(); m_Screen = null; }

		//もうこのクラスは使わないので総て無効化
		m_Step			= eSTEP.NONE;
		// Both step and request go to NONE, so ContMain stops switching steps. The screen is
		// already released and nulled, so the Cont methods skip it.
		m_StepReq		= eSTEP.NONE;
		m_StepCnt		= -1;
		m_Enable		= false;
		// Ends the reference after the screen is released, matching the StartReference in
		// StepInit.
		DataReferenceCounter.EndReference( m_RefAssetData.DataReferenceItem );
	}
	
	//========================================================
	//idle
	//========================================================
	private void StepIdle()
	{
	}
	
	//========================================================
	//ボタン情報設定
	//========================================================
	private void SetButtonInfo( eBUTTON id=eBUTTON.NONE, int unitNo=-2 )
	{
		// The button id is always replaced.
		m_SelectButtonId	= id;						//対象のメインボタン
		// -2 is the default and means keep the current unit number. For example,
		// SetButtonInfo(BACK, -2) leaves m_SelectUnitNo at -1.
		if( unitNo >= -1 )		m_SelectUnitNo = unitNo;		//ユニット番号
	}
	
	//========================================================
	//情報初期化
	//========================================================
	public void ResetButtonInfo()
	{
		//初期化
		SetButtonInfo( eBUTTON.NONE, -2 );
	}
	
	//============================================================
	//ボタン活性化切り替え
	//============================================================
	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		// BUTTON_n toggles btn_button_0n_0n through btn_button_06_0n. For example, BUTTON_04
		// toggles 04_04, 05_04 and 06_04. NONE and NUM change nothing.
		switch( id )
		{
		case eBUTTON.BACK:
			// The back button is in the back unit, not the base unit.
			m_Screen.GetUnit( UNIT_BACK, true ).SetButtonEventDisp( "comm_btn_back", disp );
			break;
		case eBUTTON.BUTTON_01:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_01_01", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_02_01", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_03_01", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_04_01", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_05_01", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_01", disp );
			break;
		case eBUTTON.BUTTON_02:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_02_02", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_03_02", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_04_02", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_05_02", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_02", disp );
			break;
		case eBUTTON.BUTTON_03:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_03_03", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_04_03", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_05_03", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_03", disp );
			break;
		case eBUTTON.BUTTON_04:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_04_04", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_05_04", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_04", disp );
			break;
		case eBUTTON.BUTTON_05:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_05_05", disp );
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_05", disp );
			break;
		case eBUTTON.BUTTON_06:
			m_Screen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp( "btn_button_06_06", disp );
			break;
		}
	}

	//============================================================
	//ボタンイベント
	//============================================================
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Any touch, even one with an unmatched id, switches touch off. Nothing in this class
		// switches it back on.
		TouchEnable = false;
		switch( info.ID )
		{
		case "comm_btn_back":
			// -2 leaves the stored unit number unchanged.
			SetButtonInfo( eBUTTON.BACK, -2 );
			break;

		// Mirrors the grouping in SetButtonDisp: the last two digits of the id pick the group.
		case "btn_button_01_01":
		case "btn_button_02_01":
		case "btn_button_03_01":
		case "btn_button_04_01":
		case "btn_button_05_01":
		case "btn_button_06_01":
			SetButtonInfo( eBUTTON.BUTTON_01, -2 );
			break;

		case "btn_button_02_02":
		case "btn_button_03_02":
		case "btn_button_04_02":
		case "btn_button_05_02":
		case "btn_button_06_02":
			SetButtonInfo( eBUTTON.BUTTON_02, -2 );
			break;

		case "btn_button_03_03":
		case "btn_button_04_03":
		case "btn_button_05_03":
		case "btn_button_06_03":
			SetButtonInfo( eBUTTON.BUTTON_03, -2 );
			break;
			
		case "btn_button_04_04":
		case "btn_button_05_04":
		case "btn_button_06_04":
			SetButtonInfo( eBUTTON.BUTTON_04, -2 );
			break;

		case "btn_button_05_05":
		case "btn_button_06_05":
			SetButtonInfo( eBUTTON.BUTTON_05, -2 );
			break;

		case "btn_button_06_06":
			SetButtonInfo( eBUTTON.BUTTON_06, -2 );
			break;
		}
	}

	//============================================================
	//対応するボタンの画像取得
	//============================================================
	private ComPeriodEventUnitLayout2.eButtonTextId GetButtonImageId( ePeriodEventType type )
	{
		// HOME is also the result for any type not listed, including server integers that match no
		// enum member.
		ComPeriodEventUnitLayout2.eButtonTextId	data = ComPeriodEventUnitLayout2.eButtonTextId.HOME;
		switch( type )
		{
		case ePeriodEventType.QUEST_STORY:	//!< メインストーリー一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.QUEST_STORY;	break;
		case ePeriodEventType.QUEST_CHARA:	//!< キャラクエスト一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.QUEST_CHARA;	break;
		case ePeriodEventType.QUEST_EVENT:	//!< イベントクエスト一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.QUEST_EVENT;	break;
		case ePeriodEventType.QUEST_CORPS:	//!< コープスクエスト一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.QUEST_CORPS;	break;
		// VILLAGE maps to HOME explicitly, the same as the default.
		case ePeriodEventType.VILLAGE:			//!< お屋敷TOP
			data = ComPeriodEventUnitLayout2.eButtonTextId.HOME;				break;
		case ePeriodEventType.ENHANCE:			//!< 強化TOP
			data = ComPeriodEventUnitLayout2.eButtonTextId.ENHANCE;			break;
		case ePeriodEventType.DEVELOP:			//!< 開発TOP
			data = ComPeriodEventUnitLayout2.eButtonTextId.DEVELOP;			break;
		case ePeriodEventType.SHOP:				//!< ショップ一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.SHOP;				break;
		case ePeriodEventType.GACHA:			//!< ガチャ一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.GACHA;				break;
		case ePeriodEventType.LIST_CHARA:		//!< キャラ一覧
			data = ComPeriodEventUnitLayout2.eButtonTextId.CHARA_LIST;	break;
		case ePeriodEventType.TITLE:			//!< ソロモン画面
			data = ComPeriodEventUnitLayout2.eButtonTextId.TITLE;				break;
		case ePeriodEventType.EXPEDITION:		//!< 遠征トップ
			data = ComPeriodEventUnitLayout2.eButtonTextId.EXPEDITION;		break;
		case ePeriodEventType.ARENA:			//!< 闘技場トップ
			data = ComPeriodEventUnitLayout2.eButtonTextId.ARENA;					break;
		case ePeriodEventType.CORPS:			//!< コープストップ
			data = ComPeriodEventUnitLayout2.eButtonTextId.CORPS;					break;
		case ePeriodEventType.BAR:				//!< 酒場
			data = ComPeriodEventUnitLayout2.eButtonTextId.BAR;						break;
		case ePeriodEventType.INN:				//!< 宿屋
			data = ComPeriodEventUnitLayout2.eButtonTextId.INN;						break;
		case ePeriodEventType.TRADE:			//!< トレード
			data = ComPeriodEventUnitLayout2.eButtonTextId.TRADE;					break;
		case ePeriodEventType.ACHIEVE:		//!< 探求
			data = ComPeriodEventUnitLayout2.eButtonTextId.ACHIEVE;				break;
		}
		return data;
	}

	//============================================================
	//ボタン画像の設定
	//============================================================
	public void SetMenu( int[] eventTypeList, bool dramaFg )
	{
		//ボタンの数
		int												count = 0;				
		//ボタンの種類
		ComPeriodEventUnitLayout2.eButtonTextId[]	buttonText	= null;		
		//ボタン表示
		nsComDisp2DScreen.UnitLayout2.eDISP[]	dispPattern	= null;		

		// With drama, a STORY button is put first. For example, the list {3, 7} gives count 3:
		// slot 0 is STORY, and slots 1 and 2 are mapped from 3 and 7.
		if( dramaFg )
		{
			if( eventTypeList != null )
			{
				count = eventTypeList.Length + 1;
				buttonText = new ComPeriodEventUnitLayout2.eButtonTextId[count];
				dispPattern = new nsComDisp2DScreen.UnitLayout2.eDISP[count];
				buttonText[0] = ComPeriodEventUnitLayout2.eButtonTextId.STORY;
				dispPattern[0] = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				for( int i = 1; i < count; i++ )
				{
					buttonText[i] = GetButtonImageId((ePeriodEventType)eventTypeList[i - 1]);
					dispPattern[i] = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
			}
			else
			{
				// Drama with no event list shows only the STORY button.
				count = 1;
				buttonText = new ComPeriodEventUnitLayout2.eButtonTextId[count];
				dispPattern = new nsComDisp2DScreen.UnitLayout2.eDISP[count];
				buttonText[0] = ComPeriodEventUnitLayout2.eButtonTextId.STORY;
				dispPattern[0] = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
			}
		}
		else
		{
			// Without drama and with a null list, both arrays stay null and are passed on that
			// way.
			if( eventTypeList != null )
			{
				count = eventTypeList.Length;
				buttonText = new ComPeriodEventUnitLayout2.eButtonTextId[count];
				dispPattern = new nsComDisp2DScreen.UnitLayout2.eDISP[count];
				for( int i = 0; i < count; i++ )
				{
					buttonText[i] = GetButtonImageId((ePeriodEventType)eventTypeList[i]);
					dispPattern[i] = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				}
			}
		}
		// The two arrays are index-aligned, with one display state per button image.
		m_UnitBase.SetButtonGroupDisp( buttonText, dispPattern );
		// Each menu rebuild clears the description and hides the item data, so SetItemData has to
		// be called after SetMenu.
		m_UnitBase.SetItemData( string.Empty, 0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
	}

	//============================================================
	//バナー画像の設定
	//============================================================
	public void SetImageBg(UvData_And_Texture tex)
	{
		// Passes straight to the base unit, which must exist, so StepInit has to run first.
		m_UnitBase.SetImageBg(tex);
	}

	//============================================================
	//キャンペーンの説明テキスト設定
	//============================================================
	public void SetItemData(string desc,int imageId,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// Passes straight to the base unit, like SetImageBg.
		m_UnitBase.SetItemData(desc,imageId,disp);
	}

}

//***********************************************************
//
//期間限定イベントデータ取得
//
//***********************************************************
public class VillagePeriodEventNetGetData : NetBase
{
	/// <summary>
	/// Tells the caller after a fetch whether the banner image id changed.
	/// </summary>
	private bool m_NewUpdateFg;		//!< データ更新したかどうか

	public VillagePeriodEventNetGetData()
	{
		m_NewUpdateFg = false;
	}

	public bool NewUpdateFg
	{
		get{ return m_NewUpdateFg; }
	}

	protected override void DoRequest( params object[] args )
	{
		// Cleared on every request, so the flag reflects only the latest response.
		m_NewUpdateFg = false;
		
		//通信処理
		SetAction(HttpAdrData.GetCommonUrl() + "home/getEventList");
	}
	
	/// <summary>
	/// Writes the parsed event into static ComUser fields, which other code reads.
	/// </summary>
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		LitJson.JsonData	jdataEvent;
		LitJson.JsonData	jdataTranList;
		string					buf_s;
		int						buf_i;

		// The previous banner id is saved so it can be compared once parsing is done.
		int imageId = ComUser.PeriodEventImageId;

		//========================================================
		//データ取得
		//========================================================
		//イベントデータ
		jdataEvent = NetUtil.GetJsonObject( jdata, "eventList" );

		// When eventList is present, the fields are reset first and then filled from the keys that
		// are found. A key that is missing keeps its reset value. PeriodEventBgmId is not reset,
		// so it keeps its old value when bgmId is missing.
		if( jdataEvent != null )
		{
			//期間初期化
			ComUser.PeriodEventStartTime	= 0;
			ComUser.PeriodEventEndTime		= 0;

			//リスト初期化
			ComUser.PeriodEventTypeList = null;
			ComUser.PeriodEventDtlList = null;

			//表示モード初期化
			ComUser.PeriodEventDispType = 0;
			ComUser.PeriodEventDispDtl		= -1;

			//初期化
			ComUser.PeriodEventImageId		= -1;

			//初期化
			ComUser.PeriodEventDramaId	= null;

			//期間割り当て
			if( NetUtil.GetJsonParamString( jdataEvent, "startDate", out buf_s, string.Empty ) )	ComUser.PeriodEventStartTime = UtilClock.ConvDateTime( buf_s );
			// Each date replaces the reset 0 only when its key is read, after conversion by
			// UtilClock.ConvDateTime.
			if( NetUtil.GetJsonParamString( jdataEvent, "endDate", out buf_s, string.Empty ) )		ComUser.PeriodEventEndTime = UtilClock.ConvDateTime( buf_s );

			//遷移先
			if( NetUtil.GetJsonParamJsonDataArray( jdataEvent, "tranList", out jdataTranList, null ) )
			{
				// An empty or missing tranList leaves both lists null.
				int count = jdataTranList.Count;
				if (count > 0)
				{
					// The two arrays are index-aligned per transition. Slots whose keys are
					// missing keep the int default of 0.
					ComUser.PeriodEventTypeList = new int[count];
					ComUser.PeriodEventDtlList = new int[count];
					for (int i = 0; i < count; ++i)
					{
						if (NetUtil.GetJsonParamInt(jdataTranList[i], "tranType", out buf_i, -1)) ComUser.PeriodEventTypeList[i] = buf_i;
						if (NetUtil.GetJsonParamInt(jdataTranList[i], "tranDtl", out buf_i, -1))
						{
							// Values of zero or below become -1. For example, 0 gives -1 and 5
							// stays 5.
							if (buf_i <= 0)
							{
								ComUser.PeriodEventDtlList[i] = -1;
							}
							else
							{
								ComUser.PeriodEventDtlList[i] = buf_i;
							}
						}
					}
				}
			}

			//表示設定
			if( NetUtil.GetJsonParamInt( jdataEvent, "dispType", out buf_i, -1 ) )	ComUser.PeriodEventDispType = buf_i;
			// Each value overwrites the reset default (0 or -1) only when its key is read.
			if( NetUtil.GetJsonParamInt( jdataEvent, "dispDtl", out buf_i, -1 ) )							ComUser.PeriodEventDispDtl = buf_i;

			//バナー
			if( NetUtil.GetJsonParamInt( jdataEvent, "imageId", out buf_i, -1 ) )										ComUser.PeriodEventImageId = buf_i;

			// ドラマID
			if( NetUtil.GetJsonParamString( jdataEvent, "dramaId", out buf_s, string.Empty ) ) ComUser.PeriodEventDramaId = buf_s;

			//BGM
			if (NetUtil.GetJsonParamInt(jdataEvent, "bgmId", out buf_i, -1)) ComUser.PeriodEventBgmId = buf_i;
		}

		// The flag is set when the id changes. For example, 12 before and 15 now gives true. If
		// eventList is present but imageId is missing, the id becomes -1, which also counts as a
		// change. If eventList is missing, the id is untouched and the flag stays false.
		if( imageId != ComUser.PeriodEventImageId )	m_NewUpdateFg = true;
	}
	
	/// <summary>
	/// Leaves ComUser untouched and the flag false from DoRequest.
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}
	
	/// <summary>
	/// Same as DoDidError: no state changes on failure.
	/// </summary>
	protected override void DoDidFailure()
	{
	}
}
