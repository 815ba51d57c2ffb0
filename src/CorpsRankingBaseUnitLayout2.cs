/*
 * Drives a base screen layout with two vertical scroll lists, one for rankings and one for
 * rewards. The constructor assigns the layout file and view table. CreateUnit then resolves both
 * scroll views by ID and keeps them in fields. Each list then has a matching set of methods: add
 * units, sort, lock scrolling, animate in or out, and poll whether the animation has finished.
 * Every one of these methods does nothing, or returns true when polled, if the unit is disabled or
 * the scroll view could not be resolved.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// ユニット.
/// </summary>
public class CorpsRankingBaseUnitLayout2 : ComBaseUnitLayout2 {
	/// <summary>
	/// scr_rankingの定義.
	/// </summary>
	private const string ID_SCR_RANKING = "scr_ranking";

	/// <summary>
	/// scr_rewardの定義.
	/// </summary>
	private const string ID_SCR_REWARD = "scr_reward";

	/// <summary>
	/// ランキング一覧のスクロールビュー.
	/// </summary>
	private ScrollView2 m_RankingScrollView;

	/// <summary>
	/// 報酬一覧のスクロールビュー.
	/// </summary>
	private ScrollView2 m_RewardScrollView;

	/// <summary>
	/// scr_rank1のscrollの設定マージン.
	/// </summary>
	private static RectOffset SCR_RANK1_MARGIN1 = new RectOffset(0, 0, 0, 40);

	/// <summary>
	/// scr_rank1のscrollの表示位置マージン.
	/// </summary>
	private static RectOffset SCR_RANK1_MARGIN2 = new RectOffset(0, 0, 0, 0);

	/// <summary>
	/// scr_rank2のscrollの設定マージン.
	/// </summary>
	private static RectOffset SCR_RANK2_MARGIN1 = new RectOffset(0, 0, 0, 40);

	/// <summary>
	/// scr_rank2のscrollの表示位置マージン.
	/// </summary>
	private static RectOffset SCR_RANK2_MARGIN2 = new RectOffset(0, 0, 0, 0);

	/// <summary>
	/// ユニットファイル情報.
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/corps2/corps2_rank_base_layout",
		new TexUVPath[] {
			new TexUVPath( "Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist" )
		}
	);

	/// <summary>
	/// ビュー操作情報.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = {
		// scr_rankingのスクロールバー.
		new UnitLayout2ScrollViewData( new string[]{ "scr_corps_rank_1" }, ID_SCR_RANKING, UnitLayout2.eDISP.VISIBLE, SCR_RANK1_MARGIN1, SCR_RANK1_MARGIN2 ),
		// scr_rewardのスクロールバー.
		new UnitLayout2ScrollViewData( new string[]{ "scr_corps_rank_2" }, ID_SCR_REWARD, UnitLayout2.eDISP.VISIBLE, SCR_RANK2_MARGIN1, SCR_RANK2_MARGIN2 ),
	};

	/// <summary>
	/// 参照アイテムデータの設定.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ) {

		// Registers the reference item with the same UNIT_FILE_INFO that the constructor assigns,
		// so both paths point at one layout and texture pack.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="assetLoadFg">アセット扱いフラグ.</param>
	/// <param name="screen">スクリーン管理クラス.</param>
	public CorpsRankingBaseUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen ) {

		// ファイルパス情報.
		UnitFilePath = UNIT_FILE_INFO;

		// ビュー操作情報.
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	/// <summary>
	/// ユニット生成.
	/// </summary>
	/// <param name="unitNo">ユニットNo.</param>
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

		// The base call has to come first, because the GetRefView lookups below read views built
		// from VIEW_CTRL_LIST, and the return value is the UnitLayout property populated there.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );
		// scroll情報を取得.
		if ( Enable == true ) {
			// The `as` cast leaves the field null if the referenced view is missing or is not a
			// ScrollView2. Every ranking method then silently skips its work instead of throwing.
			m_RankingScrollView = GetRefView( ID_SCR_RANKING ) as ScrollView2;
			m_RewardScrollView = GetRefView( ID_SCR_REWARD ) as ScrollView2;
		}
		
		// Returns the layout even when Enable is false; in that case both scroll fields stay null.
		return UnitLayout;
	}



	// ランキング一覧のスクロール関連

	/// <summary>
	/// ユニット追加.
	/// </summary>
	/// <param name="unit">ユニット.</param>
	public void AddRankingPanelScrollUnit( ComBaseUnitLayout2 unit ) {

		// The same Enable plus null guard protects every scroll method in this class, so callers
		// need no checks of their own.
		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {

			// Adds the child unit's root view and passes along its current display state, so units
			// hidden before they are added stay hidden inside the list.
			m_RankingScrollView.AddView( unit.UnitLayout.layout.Root, unit.UnitLayout.layout.IsDisplay(), false );
		}
	}

	/// <summary>
	/// ユニットソート.
	/// </summary>
	public void SortRankingPanelScrollUnit() {

		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {
			
			// Only rearranges units already added through AddRankingPanelScrollUnit; units added
			// later are not placed until this is called again.
			m_RankingScrollView.SortViewV( true, true );
		}
	}

	/// <summary>
	/// scrollの操作許可設定.
	/// </summary>
	public void SetRankingScrollEnable( bool enable ) {

		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {
			// Sets whether the user can drag the list; animated moves are requested separately
			// through SetTargetScrollPosY.
			m_RankingScrollView.ScrollEnable = enable;
		}
	}

	/// <summary>
	/// scrollの移動先指定.
	/// </summary>
	/// <param name="posY">最大:0 最小:-m_iScrollDrawAreaH.</param>
	/// <param name="frame">移動にかけるフレーム数.</param>
	/// <param name="mag">20pxを倍率で乗算.</param>
	public void SetRankingScrollOn( float posY = 0, int frame = -1, float mag = 1.0f ) {

		// posY follows the parameter note: 0 is the top and more negative values scroll further.
		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {
			
	// 移動フレーム数が未指定なら自動計算.
	if ( frame == -1 ) {

		// The frame count is the distance between posY and ScrollDrawAreaY in steps of 20 × mag
		// pixels, truncated toward zero. For example, posY -400 with ScrollDrawAreaY 100 and mag 1
		// gives -300 / 20 = -15. A mag of 2 halves that to -7.
		frame = (int)( ( posY + m_RankingScrollView.ScrollDrawAreaY ) / ( 20.0f * mag ) );
		if ( frame < 0 ) {
			// The sum can be negative depending on direction, so the sign is dropped; -15 becomes
			// 15 frames.
			frame *= -1;
		}
	}
	// An explicit frame argument other than -1 skips the calculation above and is passed through
	// unchanged.
	m_RankingScrollView.SetTargetScrollPosY( posY, frame, false, false );
		}
	}

	/// <summary>
	/// scrollの移動先指定.
	/// </summary>
	public void SetRankingScrollOff( int frame = -1 ) {
		
		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {

			if ( frame == -1 ) {
				// The default runs at 50 pixels per frame, so a ScrollDrawAreaH of 600 gives 12
				// frames. Heights under 50 give 0.
				frame = (int)( m_RankingScrollView.ScrollDrawAreaH / 50 );
			}
			// The target is ScrollDrawAreaH itself, the opposite end from the 0 used by
			// SetRankingScrollOn.
			m_RankingScrollView.SetTargetScrollPosY( m_RankingScrollView.ScrollDrawAreaH, frame, false, false );
		}
	}

	/// <summary>
	/// scrollの移動が終わったか.
	/// </summary>
	public bool IsRankingScrollAnimeEnd() {

		if ( ( Enable == true ) && ( m_RankingScrollView != null ) ) {
			// ScrollMoveAnimeFg is true while a move is running, so this returns true once the
			// move stops.
			return ! m_RankingScrollView.ScrollMoveAnimeFg;
		} else {
			// Reporting "finished" when there is no view keeps a caller that polls this method
			// from waiting forever.
			return true;
		}
	}

	


	// 報酬一覧のスクロール関連

	/// <summary>
	/// ユニット追加.
	/// </summary>
	/// <param name="unit">ユニット.</param>
	public void AddRewardPanelScrollUnit( ComBaseUnitLayout2 unit ) {

		// The reward methods mirror the ranking ones exactly but act on m_RewardScrollView, which
		// is resolved from ID_SCR_REWARD.
		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {

			m_RewardScrollView.AddView( unit.UnitLayout.layout.Root, unit.UnitLayout.layout.IsDisplay(), false );
		}
	}

	/// <summary>
	/// ユニットソート.
	/// </summary>
	public void SortRewardPanelScrollUnit() {

		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {
			
			// Like the ranking sort, this affects only units already added through
			// AddRewardPanelScrollUnit.
			m_RewardScrollView.SortViewV( true, true );
		}
	}

	/// <summary>
	/// scrollの操作許可設定.
	/// </summary>
	public void SetRewardScrollEnable( bool enable ) {

		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {
			m_RewardScrollView.ScrollEnable = enable;
		}
	}

	/// <summary>
	/// scrollの移動先指定.
	/// </summary>
	/// <param name="posY">最大:0 最小:-m_iScrollDrawAreaH.</param>
	/// <param name="frame">移動にかけるフレーム数.</param>
	/// <param name="mag">20pxを倍率で乗算.</param>
	public void SetRewardScrollOn( float posY = 0, int frame = -1, float mag = 1.0f ) {

		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {
			
			// 移動フレーム数が未指定なら自動計算.
			if ( frame == -1 ) {

				// Same formula as the ranking list: (posY + ScrollDrawAreaY) / (20 × mag),
				// truncated and then made positive.
				frame = (int)( ( posY + m_RewardScrollView.ScrollDrawAreaY ) / ( 20.0f * mag ) );
				if ( frame < 0 ) {
					frame *= -1;
				}
			}
			m_RewardScrollView.SetTargetScrollPosY( posY, frame, false, false );
		}
	}

	/// <summary>
	/// scrollの移動先指定.
	/// </summary>
	public void SetRewardScrollOff( int frame = -1 ) {
		
		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {

			if ( frame == -1 ) {
				// Same default as the ranking list: the reward height divided by 50. A height of
				// 1000 gives 20 frames.
				frame = (int)( m_RewardScrollView.ScrollDrawAreaH / 50 );
			}
			m_RewardScrollView.SetTargetScrollPosY( m_RewardScrollView.ScrollDrawAreaH, frame, false, false );
		}
	}

	/// <summary>
	/// scrollの移動が終わったか.
	/// </summary>
	public bool IsRewardScrollAnimeEnd() {

		if ( ( Enable == true ) && ( m_RewardScrollView != null ) ) {
			// Returns true while no move animation is flagged, and also, via the else branch, when
			// the view is unavailable.
			return ! m_RewardScrollView.ScrollMoveAnimeFg;
		} else {
			return true;
		}
	}
}
