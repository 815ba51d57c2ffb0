/*
 * Drives an arena ranking cover screen built from one layout file and texture pack. The
 * constructor hands the static layout path and view table to the base class. The instance setters
 * then change the texts, images and visibility of the controls that the table binds to the ID_
 * keys. They switch between a nearby-rank list and a top-ten list with matching tab buttons, show
 * the rank-up distance or one of two status panels, fill the player and event texts, and tint the
 * two update-time texts. Every instance setter returns without changes while Enable is false, so
 * such calls have no later effect.
 */
using UnityEngine;
using	nsComDisp2DScreen;

public class ComArenaRankMaskUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Selects which ranking list SetRankType shows; NUM is only a count marker and, like any value
	/// other than NEAR, falls to the top-ten branch.
	/// </summary>
	public enum eRankType
	{
		NEAR,
		TOP10,

		NUM
	}

	/// <summary>
	/// Keys that tie the entries of VIEW_CTRL_LIST to the setters below; each value must match the
	/// id given in its table entry, since every lookup goes by this string.
	/// </summary>
	public const string ID_BTN_REWARD_LIST_1		= "btn_reward_list_1";
	public const string ID_BTN_REWARD_LIST_2		= "btn_reward_list_2";
	public const string ID_TXT_NEXT_RANKUP			= "txt_next_rankup";
	public const string ID_REF_TOP_RANKUP			= "ref_top_rankup";
	public const string ID_REF_NOT_RANKUP			= "ref_not_rankup";
	public const string ID_BTN_RANK_NEAR			= "btn_rank_near";
	public const string ID_BTN_RANK_TOP10			= "btn_rank_top10";
	public const string ID_REF_RANK_NEAR			= "ref_rank_near";
	public const string ID_REF_RANK_TOP10			= "ref_rank_top10";
	public const string ID_TXT_RANK_POINT			= "txt_rank_point";
	public const string ID_TXT_TOTAL_POINT			= "txt_total_point";
	public const string ID_TXT_UPDATE2				= "txt_update2";
	public const string ID_TXT_UPDATE1				= "txt_update1";
	public const string ID_TXT_PLAYER_NAME			= "txt_player_name";
	public const string ID_TXT_EVENT_TITLE			= "txt_event_title";
	public const string ID_TXT_EVENT_PERIOD			= "txt_event_period";
	public const string ID_TXT_EVENT_TOTAL_TITLE	= "txt_event_total_title";
	public const string ID_TXT_EVENT_TOTAL_PERIOD	= "txt_event_total_period";
	public const string ID_IMG_NORANK_GUID			= "ref_norank_guid";
	public const string ID_ATP_BACK					= "atp_back";

	/// <summary>
	/// Single-entry sprite list for the no-rank guide image, so the only valid image index is 0,
	/// the one SetNotRankingEnable selects.
	/// </summary>
	private static string[] UV_LIST_ALERT = new string[]
	{
		"parts_corps_guide_rank3",
	};

	/// <summary>
	/// Layout asset and texture pack shared by every instance; SetDataReferenceItem passes this
	/// same object on to the base class.
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/corps2/corps2_rank_cover_arena_layout",
		new TexUVPath[]
		{
		new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
		}
	);

	/// <summary>
	/// Binds layout nodes (dest path) to ID keys with their starting visibility: at first the
	/// near-rank button is hidden, while the top-ten button and both rank references show; the two
	/// rank-up panels and the no-rank guide stay hidden until the setters change them.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	new UnitLayout2ViewData[]
	{
		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_rw_2","btn"},	// dest
			ID_BTN_REWARD_LIST_2,			// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_rw_1","btn"},	// dest
			ID_BTN_REWARD_LIST_1,			// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_next"},	// dest
			ID_TXT_NEXT_RANKUP,				// id
			UnitLayout2.eDISP.VISIBLE,
			"rankup"						// text
			),

		new UnitLayout2RefViewData(
			new string[]{"parts_corps_now_1st"},
			ID_REF_TOP_RANKUP,				// id
			UnitLayout2.eDISP.INVISIBLE
			),

		new UnitLayout2RefViewData(
			new string[]{"parts_corps_now_empty"},
			ID_REF_NOT_RANKUP,				// id
			UnitLayout2.eDISP.INVISIBLE
			),

		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_rank_near2","btn"},	// dest
			ID_BTN_RANK_NEAR,			// id
			UnitLayout2.eDISP.INVISIBLE
			),

		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_rank_top","btn"},	// dest
			ID_BTN_RANK_TOP10,			// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2RefViewData(
			new string[]{"hd_corps_rank_near"},
			ID_REF_RANK_NEAR,				// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2RefViewData(
			new string[]{"hd_corps_rank_top"},
			ID_REF_RANK_TOP10,				// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_count_2"},	// dest
			ID_TXT_TOTAL_POINT,				// id
			UnitLayout2.eDISP.VISIBLE,
			"total"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_count_1"},	// dest
			ID_TXT_RANK_POINT,				// id
			UnitLayout2.eDISP.VISIBLE,
			"point"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_update2"},	// dest
			ID_TXT_UPDATE2,				// id
			UnitLayout2.eDISP.VISIBLE,
			"date2"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_update1"},	// dest
			ID_TXT_UPDATE1,				// id
			UnitLayout2.eDISP.VISIBLE,
			"date1"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_union_name"},	// dest
			ID_TXT_PLAYER_NAME,				// id
			UnitLayout2.eDISP.VISIBLE,
			"name"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_arena_total_date"},	// dest
			ID_TXT_EVENT_TOTAL_PERIOD,		// id
			UnitLayout2.eDISP.VISIBLE,
			"name"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_arena_total"},	// dest
			ID_TXT_EVENT_TOTAL_TITLE,		// id
			UnitLayout2.eDISP.VISIBLE,
			"name"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_arena_date"},	// dest
			ID_TXT_EVENT_PERIOD,			// id
			UnitLayout2.eDISP.VISIBLE,
			"name"						// text
			),

		new UnitLayout2TextViewData(
			new string[]{"tx_corps_arena_hd"},	// dest
			ID_TXT_EVENT_TITLE,			// id
			UnitLayout2.eDISP.VISIBLE,
			"name"						// text
			),
		
		new UnitLayout2ImageViewData(
			new string[]{"parts_corps_guide_rank"},	// dest
			ID_IMG_NORANK_GUID,				// id
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_ALERT,
			0
			),

		new UnitLayout2RefViewData(
			new string[]{"common_hd_bt_back"},	// dest
			ID_ATP_BACK,				// id
			UnitLayout2.eDISP.VISIBLE
			),
	};

	public ComArenaRankMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
	{
		// Both assignments point at static arrays, so all instances share one view table and
		// altering an entry affects every instance.
		UnitFilePath = UNIT_FILE_INFO;

		UnitViewDataList = VIEW_CTRL_LIST;
	}

	/// <summary>
	/// Forwards reference item data to the base class together with this layout's file info.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}
	
	public void SetRankType( eRankType type )
	{
		if( Enable == false )
		{
			return;
		}

		// NEAR hides its own tab button and shows the other, so the visible button switches to the
		// list not on screen; any other value, TOP10 included, takes the mirrored default.
		switch( type )
		{
		case eRankType.NEAR:
			SetRefViewDisp( ID_BTN_RANK_NEAR,		UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_BTN_RANK_TOP10,		UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_RANK_NEAR,		UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_RANK_TOP10,		UnitLayout2.eDISP.INVISIBLE );
			break;

		default:
			SetRefViewDisp( ID_BTN_RANK_NEAR,		UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_BTN_RANK_TOP10,		UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_RANK_NEAR,		UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_RANK_TOP10,		UnitLayout2.eDISP.VISIBLE );
			break;
		}
	}

	public void SetEventDesc( string eventHd, string eventPeriod, string totalHd, string totalPeriod )
	{
		if( Enable == false )
		{
			return;
		}

		// The four strings are written as given, with no formatting or empty check.
		UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TITLE, eventHd );
		UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_PERIOD, eventPeriod );
		UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TOTAL_TITLE, totalHd );
		UnitLayout.SetTextCtrlTextData( ID_TXT_EVENT_TOTAL_PERIOD, totalPeriod );
	}

	public void SetRankupNum( int num )
	{
		if( Enable == false )
		{
			return;
		}

		// Three cases by sign: a negative num shows the not-ranked panel, zero shows the top-rank
		// panel, and a positive num shows the count text instead, e.g. 5 hides both panels and
		// writes "5".
		if( num < 0 )
		{
			SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE );
		} else
		if( num == 0 )
		{
		    SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE );
		} else
		{
		    SetRefViewDisp( ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.VISIBLE );

			// Only this positive branch updates the text, so the other branches leave the last
			// number in place while it is hidden.
			UnitLayout.SetTextCtrlTextData( ID_TXT_NEXT_RANKUP, num.ToString() );
		}
	}

	public void SetPlayerData( string name, int rankPoint, int totalPoint )
	{
		if( Enable == false )
		{
			return;
		}

		UnitLayout.SetTextCtrlTextData( ID_TXT_PLAYER_NAME, name );
		// A point value of zero or below shows "---" instead of the number, while 1500 is written
		// as "1500"; the total below follows the same rule.
		if( rankPoint > 0 )
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_RANK_POINT, rankPoint.ToString() );
		} else
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_RANK_POINT, "---" );
		}

		if( totalPoint > 0 )
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_TOTAL_POINT, totalPoint.ToString() );
		} else
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_TOTAL_POINT, "---" );
		}
	}

	public void SetNotRankingEnable( bool enable )
	{
		if( Enable == false )
		{
			return;
		}

		if( enable == true )
		{
			// Index 0 selects the only sprite in UV_LIST_ALERT before the image is shown; hiding
			// leaves the index untouched.
			UnitLayout.SetImageCtrlNo( ID_IMG_NORANK_GUID, 0 );
			SetRefViewDisp( ID_IMG_NORANK_GUID, UnitLayout2.eDISP.VISIBLE );
		} else
		{
			SetRefViewDisp( ID_IMG_NORANK_GUID, UnitLayout2.eDISP.INVISIBLE );
		}
	}

	public void SetUpdateTime( string beforeTime, string afterTime )
	{
		if( Enable == false )
		{
			return;
		}

		// Each 0x00–0xff channel byte is divided by 255 into the 0–1 range Unity's Color takes,
		// e.g. 0x62 is 98, giving about 0.384; alpha defaults to 1.
		float r = (float)0x62 / (float)0xff;
		float g = (float)0x46 / (float)0xff;
		float b = (float)0x2a / (float)0xff;
		// Both update texts get the same tint, and each tint is set before its string.
		UnitLayout.SetTextCtrlColor( ID_TXT_UPDATE1, new Color( r, g, b ) );
		UnitLayout.SetTextCtrlTextData( ID_TXT_UPDATE1, beforeTime );

		UnitLayout.SetTextCtrlColor( ID_TXT_UPDATE2, new Color( r, g, b ) );
		UnitLayout.SetTextCtrlTextData( ID_TXT_UPDATE2, afterTime );
	}
}
