/*
 * Builds the cover layer over the ranking screen. It holds five touchable buttons, whose IDs are
 * public so event callbacks can match them. It also holds text fields for the player name, points,
 * rank-up distance, update times and event periods, plus panels and a guide image that are toggled
 * on and off. The constructor supplies the layout path, view table and button list. CreateUnit
 * then tints the two update-time texts. After that, the setters switch between near and top-10
 * headers, choose one of three rank-up states, fill in text, and attach another unit to the
 * back-button anchor. Every setter does nothing while Enable is false.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// ユニット.
/// </summary>
public class CorpsRankingMaskUnitLayout2 : ComBaseUnitLayout2 {
	/// <summary>
	/// btn_reward_list_RANKの定義.
	/// </summary>
	public const string ID_BTN_REWARD_RANK = "btn_reward_list_RANK";

	/// <summary>
	/// btn_reward_list_TOTALの定義.
	/// </summary>
	public const string ID_BTN_REWARD_TOTAL = "btn_reward_list_TOTAL";

	/// <summary>
	/// btn_rank_nearの定義.
	/// </summary>
	public const string ID_BTN_RANK_NEAR = "btn_rank_near";

	/// <summary>
	/// btn_rank_top10の定義.
	/// </summary>
	public const string ID_BTN_RANK_TOP10 = "btn_rank_top10";

	/// <summary>
	/// btn_helpの定義.
	/// </summary>
	public const string ID_BTN_HELP = "btn_help";


	/// <summary>
	/// txt_next_rankupの定義.
	/// </summary>
	private const string ID_TXT_NEXT_RANKUP = "txt_next_rankup";

	/// <summary>
	/// ref_top_rankupの定義.
	/// </summary>
	private const string ID_REF_TOP_RANKUP = "ref_top_rankup";

	/// <summary>
	/// ref_not_rankupの定義.
	/// </summary>
	private const string ID_REF_NOT_RANKUP = "ref_not_rankup";

	/// <summary>
	/// ref_rank_nearの定義.
	/// </summary>
	private const string ID_REF_RANK_NEAR = "ref_rank_near";

	/// <summary>
	/// ref_rank_top10の定義.
	/// </summary>
	private const string ID_REF_RANK_TOP10 = "ref_rank_top10";

	/// <summary>
	/// txt_rank_pointの定義.
	/// </summary>
	private const string ID_TXT_RANK_POINT = "txt_rank_point";

	/// <summary>
	/// txt_total_pointの定義.
	/// </summary>
	private const string ID_TXT_TOTAL_POINT = "txt_total_point";

	/// <summary>
	/// txt_update2の定義.
	/// </summary>
	private const string ID_TXT_UPDATE2 = "txt_update2";
	
	/// <summary>
	/// txt_update1の定義.
	/// </summary>
	private const string ID_TXT_UPDATE1 = "txt_update1";
	
	/// <summary>
	/// txt_player_nameの定義.
	/// </summary>
	private const string ID_TXT_PLAYER_NAME = "txt_player_name";

	/// <summary>
	/// txt_event_titleの定義.
	/// </summary>
	private const string ID_TXT_EVENT_TITLE = "txt_event_title";

	/// <summary>
	/// txt_event_periodの定義.
	/// </summary>
	private const string ID_TXT_EVENT_PERIOD = "txt_event_period";

	/// <summary>
	/// txt_event_total_titleの定義.
	/// </summary>
	private const string ID_TXT_EVENT_TOTAL_TITLE = "txt_event_total_title";

	/// <summary>
	/// txt_event_total_periodの定義.
	/// </summary>
	private const string ID_TXT_EVENT_TOTAL_PERIOD = "txt_event_total_period";

	/// <summary>
	/// ref_norank_guidの定義.
	/// </summary>
	private const string ID_IMG_NORANK_GUID = "ref_norank_guid";

	/// <summary>
	/// atp_backの定義.
	/// </summary>
	private const string ID_ATP_BACK = "atp_back";

	

	/// <summary>
	/// ステータスUV.
	/// </summary>
	private static string[] UV_LIST_ALERT = {
		"parts_corps_guide_rank",
	};

	/// <summary>
	/// BtnID情報リスト.
	/// </summary>
	private static string[] BTN_ID_LIST = {
		ID_BTN_REWARD_RANK,
		ID_BTN_REWARD_TOTAL,
		ID_BTN_RANK_NEAR,
		ID_BTN_RANK_TOP10,
		ID_BTN_HELP
	};

	/// <summary>
	/// ユニットファイル情報.
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/corps2/corps2_rank_cover_layout",
		new TexUVPath[] {
			new TexUVPath( "Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist" )
		}
	);

	/// <summary>
	/// ビュー操作情報.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = {

		// 累計報酬一覧ボタン.
		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_rw_3", "btn" }, ID_BTN_REWARD_TOTAL, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),

		// ランキング報酬一覧ボタン.
		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_rewardlist", "btn" }, ID_BTN_REWARD_RANK, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),


		// 次のランクへのポイント.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_next" }, ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.VISIBLE, "rankup" ),

		// 最高ランクpanel.
		new UnitLayout2RefViewData( new string[]{ "parts_corps_now_1st" }, ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE ),

		// 報酬無しpanel.
		new UnitLayout2RefViewData( new string[]{ "parts_corps_now_empty" }, ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE ),

		// 近くのランク.
		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_rank_near", "btn" }, ID_BTN_RANK_NEAR, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),

		// 上位ランク.
		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_rank_top", "btn" }, ID_BTN_RANK_TOP10, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),


		// 近くのランク.
		new UnitLayout2RefViewData( new string[]{ "hd_corps_rank_near" }, ID_REF_RANK_NEAR, UnitLayout2.eDISP.VISIBLE ),

		// 上位ランク.
		new UnitLayout2RefViewData( new string[]{ "hd_corps_rank_top" }, ID_REF_RANK_TOP10, UnitLayout2.eDISP.VISIBLE ),

		// ポイント文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_count_1" }, ID_TXT_TOTAL_POINT, UnitLayout2.eDISP.VISIBLE, "total" ),

		// 累計ポイント文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_count" }, ID_TXT_RANK_POINT, UnitLayout2.eDISP.VISIBLE, "point" ),

		// 時間文字（後）.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_update2" }, ID_TXT_UPDATE2, UnitLayout2.eDISP.VISIBLE, "date2" ),

		// 時間文字（前）.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_update1" }, ID_TXT_UPDATE1, UnitLayout2.eDISP.VISIBLE, "date1" ),

		// 名前文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_union_name" }, ID_TXT_PLAYER_NAME, UnitLayout2.eDISP.VISIBLE, "name" ),


		// 累計日付文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_raid_total_date" }, ID_TXT_EVENT_TOTAL_PERIOD, UnitLayout2.eDISP.VISIBLE, "name" ),

		// 累計項目文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_raid_total" }, ID_TXT_EVENT_TOTAL_TITLE, UnitLayout2.eDISP.VISIBLE, "name" ),


		// 項目文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_raid_date" }, ID_TXT_EVENT_PERIOD, UnitLayout2.eDISP.VISIBLE, "name" ),

		// イベント名文字.
		new UnitLayout2TextViewData( new string[]{ "tx_corps_raid_hd" }, ID_TXT_EVENT_TITLE, UnitLayout2.eDISP.VISIBLE, "name" ),

		// ヘルプ.
		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_help", "btn" }, ID_BTN_HELP, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),

		// 情報img.
		new UnitLayout2ImageViewData( new string[]{ "parts_corps_guide_rank" }, ID_IMG_NORANK_GUID, UnitLayout2.eDISP.INVISIBLE, UV_LIST_ALERT, 0 ),

		// 戻るボタンバインド用参照.
		new UnitLayout2RefViewData(new string[]{ "common_hd_bt_back" }, ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE),
	};

	/// <summary>
	/// ランキングの種別.
	/// </summary>
	public enum eRankType {
		/// <summary>
		/// SetRankType handles NEAR explicitly and treats every other value, including TOP10 and
		/// NUM, as the top-10 layout.
		/// </summary>
		NEAR,		// 自分の近くのランキング.
		TOP10,		// 上位10位のランキング.

		/// <summary>
		/// NUM is the count of real types (2), not a selectable mode.
		/// </summary>
		NUM,
	};

	/// <summary>
	/// 参照アイテムデータの設定.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ) {

		// Uses the same UNIT_FILE_INFO that the constructor assigns, so the reference item and the
		// created unit share one layout file.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="assetLoadFg">アセット扱いフラグ.</param>
	/// <param name="screen">スクリーン管理クラス.</param>
	public CorpsRankingMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen ) {

		// ファイルパス情報.
		UnitFilePath = UNIT_FILE_INFO;

		// ビュー操作情報.
		UnitViewDataList = VIEW_CTRL_LIST;

		// ボタンID情報.
		ButtonIdList = BTN_ID_LIST;
	}

	/// <summary>
	/// ユニット生成.
	/// </summary>
	/// <param name="unitId">ユニットID.</param>
	/// <param name="layer">レイヤー.</param>
	/// <param name="dispFg">trueの場合表示.</param>
	/// <param name="touchMgr">タッチ管理クラス.</param>
	/// <param name="eventCallback">イベント通知コールバック.</param>
	public override UnitLayout2 CreateUnit(
		string unitId,
		int unitNo,
		Render2DManager.eLayer layer,
		bool dispFg,
		Layout2TouchManager touchMgr,
		Layout2TouchInfo.EventCallback eventCallback = null
	) {

		// The base call comes first; the color calls below then address text controls by the IDs
		// declared in VIEW_CTRL_LIST.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );

		// 更新日時文字の色を設定.
		if ( Enable == true ) {

			// Color takes components from 0 to 1, so the 0–255 values are divided by 255. For
			// example, 98 / 255 ≈ 0.384, 70 / 255 ≈ 0.275 and 42 / 255 ≈ 0.165.
			float r = 98.0f / 255.0f;
			float g = 70.0f / 255.0f;
			float b = 42.0f / 255.0f;

			// Only the two update-time texts get this color; all other texts keep the color from
			// the layout file.
			UnitLayout.SetTextCtrlColor( ID_TXT_UPDATE1, new Color( r, g, b ) );
			UnitLayout.SetTextCtrlColor( ID_TXT_UPDATE2, new Color( r, g, b ) );
		}
		
		return UnitLayout;
	}

	/// <summary>
	/// 戻るボタン窓口にユニット追加.
	/// </summary>
	/// <param name="unit">ユニット.</param>
	public void AddBackButtonUnit( ComBaseUnitLayout2 unit ) {
		
		// Both this unit and the child must be enabled, and a null child is ignored. This way an
		// unloaded layout is never attached.
		if (( Enable == true ) && (unit != null) && ( unit.Enable == true )) {
			// Attaches the child under the view registered as ID_ATP_BACK, which is the
			// common_hd_bt_back reference.
			unit.AddToUnit( this, ID_ATP_BACK );
		}
	}

	/// <summary>
	/// ランキングの種別.
	/// </summary>
	public void SetRankType( eRankType type ) {
		
		// Panels start as set in VIEW_CTRL_LIST: near button hidden, top-10 button shown, both
		// headers shown. Calling this once brings the headers to a consistent state.
		if ( Enable == true ) {
			// In the near view, the near button is hidden and the top-10 button is shown as the
			// way to switch. Only the near header stays visible. The else branch is the exact
			// mirror.
			if ( type == eRankType.NEAR ) {

				SetRefViewDisp( ID_BTN_RANK_NEAR, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_BTN_RANK_TOP10, UnitLayout2.eDISP.VISIBLE);

				SetRefViewDisp( ID_REF_RANK_NEAR, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp( ID_REF_RANK_TOP10, UnitLayout2.eDISP.INVISIBLE);

			} else {

				// Top-10 mode: the near button is offered for switching back, and only the top-10
				// header is shown.
				SetRefViewDisp( ID_BTN_RANK_NEAR, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp( ID_BTN_RANK_TOP10, UnitLayout2.eDISP.INVISIBLE);

				SetRefViewDisp( ID_REF_RANK_NEAR, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_REF_RANK_TOP10, UnitLayout2.eDISP.VISIBLE);
			}
		}
	}

	/// <summary>
	/// イベント案内文字の設定.
	/// </summary>
	public void SetEventDesc( string eventHd, string eventPeriod, string totalHd, string totalPeriod ) {
		
		// Takes the event title and period plus the cumulative title and period. They go to four
		// separate text controls, so empty strings simply clear those fields.
		if ( Enable == true ) {
			// In VIEW_CTRL_LIST, ID_TXT_EVENT_TITLE maps to tx_corps_raid_hd and
			// ID_TXT_EVENT_PERIOD maps to tx_corps_raid_date.
			UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TITLE, eventHd );
			UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_PERIOD, eventPeriod );

			// The cumulative pair maps to tx_corps_raid_total and tx_corps_raid_total_date.
			UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TOTAL_TITLE, totalHd );
			UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TOTAL_PERIOD, totalPeriod );
		}
	}

	/// <summary>
	/// 次のランクまでのポイントの設定.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetRankupNum( int num ) {
		// The sign of num picks exactly one of three displays, and each branch sets all three
		// related views so no earlier state remains.
		if ( Enable == true ) {

			// A negative value shows the no-reward panel and hides both the top-rank panel and the
			// number. For example, -1 gives this state.
			if ( num < 0 ) {

				SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE);

			} else if ( num == 0 ) {
			
				// Zero shows the top-rank panel in place of a number.
				SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE);

			} else {
			
				// Any positive value hides both panels and shows the numeric text.
				SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);

				SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.VISIBLE);
				// Written as a plain integer string; 1500 shows as "1500" with no separator.
				UnitLayout.SetTextCtrlTextData( ID_TXT_NEXT_RANKUP, num.ToString() );
			}
		}
	}

	/// <summary>
	/// 任意のユーザー情報窓口の設定.
	/// </summary>
	/// <param name="name">名前.</param>
	/// <param name="unionPoint">ランキングポイント.</param>
	/// <param name="totalPoint">総合ポイント.</param>
	public void SetUnionData( string name, int unionPoint, int totalPoint ) {
		if ( Enable == true ) {

			// The name is written as given, so passing null or an empty string leaves an empty
			// field.
			UnitLayout.SetTextCtrlTextData( ID_TXT_PLAYER_NAME, name );

			// Zero or negative points show the "---" placeholder, so 0 appears as "---" while 250
			// appears as "250".
			if ( unionPoint > 0 ) {
				UnitLayout.SetTextCtrlTextData( ID_TXT_RANK_POINT, unionPoint.ToString() );
			} else {
				UnitLayout.SetTextCtrlTextData( ID_TXT_RANK_POINT, "---" );
			}

			// Total points follow the same rule independently, so one field can show "---" while
			// the other shows a number.
			if ( totalPoint > 0 ) {
				UnitLayout.SetTextCtrlTextData( ID_TXT_TOTAL_POINT, totalPoint.ToString() );
			} else {
				UnitLayout.SetTextCtrlTextData( ID_TXT_TOTAL_POINT, "---" );
			}
		}
	}

	/// <summary>
	/// ランキング無しの案内を使うか.
	/// </summary>
	public void SetNotRankingEnable( bool enable ) {
		
		if ( Enable == true ) {
			// The guide image starts as INVISIBLE in VIEW_CTRL_LIST, so it appears only after this
			// is called with true.
			if ( enable == true ) {

				// Selects index 0 of UV_LIST_ALERT, its only entry, before making the image
				// visible.
				UnitLayout.SetImageCtrlNo( ID_IMG_NORANK_GUID, 0 );
				SetRefViewDisp( ID_IMG_NORANK_GUID, UnitLayout2.eDISP.VISIBLE);
			
			} else {
			
				// Hiding leaves the selected image index unchanged.
				SetRefViewDisp( ID_IMG_NORANK_GUID, UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// 更新時間文字指定.
	/// </summary>
	/// <param name="beforeTime">更新時間文字（・・・まで）.</param>
	/// <param name="afterTime">更新時間文字（・・・から）.</param>
	public void SetUpdateTime( string beforeTime, string afterTime ) {
		
		if ( Enable == true ) {
			// beforeTime goes to tx_corps_update1 and afterTime goes to tx_corps_update2, both
			// tinted in CreateUnit.
			UnitLayout.SetTextCtrlTextData( ID_TXT_UPDATE1, beforeTime );
			UnitLayout.SetTextCtrlTextData( ID_TXT_UPDATE2, afterTime );
		}
	}
}
