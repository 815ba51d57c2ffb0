/*
 * Drives one row of a list panel that shows a boss quest: its boss name and image, a finder name,
 * a time with a limit image, a cost, an HP gauge, icon plates, markers and three buttons. The
 * constructor gives the base a shared layout file descriptor and a shared view table that binds
 * layout node paths to the string IDs declared here, with each node's starting visibility. Three
 * static callbacks build the sprite animations for the table's swf entries. The public instance
 * setters look up views by those IDs and do nothing while Enable is false.
 */
using nsComDisp2DScreen;

public class ComCorpsMainPanelUnitLayout2 : ComBaseUnitLayout2
{
	// public
	public const string	ID_TXT_TIME			= "txt_time";
	/// <summary>
	/// SetTime picks this image's frame from UV_LIST_LIMIT by casting an eTimeType to its index.
	/// </summary>
	public const string	ID_IMG_LIMIT		= "img_limit";
	public const string	ID_TXT_FINDER		= "txt_finder";
	public const string	ID_GRP_COST			= "grp_cost";
	public const string	ID_TXT_COST			= "txt_cost";
	public const string	ID_SWF_GAUGE		= "swf_gauge";
	public const string	ID_IMG_ENEMY_ICON	= "img_enemy_icon";
	public const string	ID_REF_UNION_ICON	= "ref_union_icon";
	public const string	ID_REF_FRIEND_ICON	= "ref_friend_icon";		// icon_plate_friend
	public const string	ID_REF_FRIEND_UNION_ICON	= "ref_friend_union_icon";	// icon_plate_friend_union
	public const string	ID_SWF_COMBO		= "swf_combo";
	public const string	ID_REF_DEFEAT_MARK	= "ref_defeat_mark";
	public const string	ID_TXT_BOSS_NAME	= "txt_boss_name";
	public const string	ID_SWF_RARE_PANEL	= "swf_rare_panel";
	public const string	ID_IMG_DIFFICULT	= "img_difficult";


	// unit自体のボタン
	public const string	ID_BTN_UNIT_BODY	= "btn_unit_body";
	public const string	ID_BTN_BATTLE_LOG	= "btn_battle_log";
	public const string	ID_BTN_REWARD		= "btn_reward";

	public const string	ID_REF_BOMDORA_ALERT	= "ref_bomdora_alert";

	// enum
	public enum eQuestType
	{
		/// <summary>
		/// SetTitle maps these values to the three icon plates; NUM and any other value fall to its
		/// default branch, which hides all three.
		/// </summary>
		FRIEND = 0,
		UNION,
		FRIEND_UNION,
		NUM,
	}
	/// <summary>
	/// SetTime casts a value to an index into the four-entry UV_LIST_LIMIT, so only SUBDUE through
	/// REWARD (0 to 3) name a frame there.
	/// </summary>
	public enum eTimeType
	{
		SUBDUE = 0,
		ESCAPE,
		REST,
		REWARD,
		NUM,
	}

	//----------------------------------------------------
	// const
	//----------------------------------------------------
	public ComCorpsMainPanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen )
	{
		// Every instance points at the same static descriptor and view table, so they are shared
		// and not rebuilt per row.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	//----------------------------------------------------
	// static
	//----------------------------------------------------
	static private string[] UV_LIST_COMBO = new string[]
	{
		"parts_corps_combo_0",
		"parts_corps_combo_1",
		"parts_corps_combo_2",
		"parts_corps_combo_3",
		"parts_corps_combo_4",
		"parts_corps_combo_5",
		"parts_corps_combo_6",
		"parts_corps_combo_7",
		"parts_corps_combo_8",
		"parts_corps_combo_9"
	};

	/// <summary>
	/// Frames for ID_IMG_LIMIT. The view entry starts at index 0, and SetTime replaces that index.
	/// </summary>
	static private string[] UV_LIST_LIMIT = new string[]		// hd_corps_limit
	{
		"hd_corps_limit_00",
		"hd_corps_limit_01",
		"hd_corps_limit_02",
		"hd_corps_limit_03"
	};

	//----------------------------------------------------
	// database
	//----------------------------------------------------
	static private readonly UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
		(
			"Layout/layout/corps2/corps2_list_layout",
			new TexUVPath[]
			{
				new TexUVPath( "Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist" ),
				new TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
				new TexUVPath( "Layout/tex/ico_boss_01_pack", "Layout/tex/ico_boss_01_pack_uvlist" ),
			}
		);

	/// <summary>
	/// C# runs static field initializers in text order, so UV_LIST_LIMIT must stay above this table
	/// or it would still be null when read here. The two-name paths reach a node nested under
	/// another, so the cost text lives under the same node as ID_GRP_COST. BossImgList is read
	/// once, when the class is first initialized.
	/// </summary>
	static private readonly UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2TextViewData( new string[]{ "tx_corps_time" }, ID_TXT_TIME, 
		                            UnitLayout2.eDISP.VISIBLE, "time" ),

		new UnitLayout2ImageViewData( new string[]{"hd_corps_limit"}, ID_IMG_LIMIT, UnitLayout2.eDISP.VISIBLE,
		                             UV_LIST_LIMIT, 0 ),

		new UnitLayout2TextViewData( new string[]{ "tx_corps_finder" }, ID_TXT_FINDER, 
		                            UnitLayout2.eDISP.VISIBLE, "user" ),

		new UnitLayout2RefViewData( new string[]{ "corps_no_bom" }, ID_REF_BOMDORA_ALERT,
			UnitLayout2.eDISP.INVISIBLE ),

		new UnitLayout2RefViewData( new string[]{ "parts_corps_cost" }, ID_GRP_COST, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2TextViewData( new string[]{ "parts_corps_cost", "tx_corps_stamina" }, ID_TXT_COST, 
		                            UnitLayout2.eDISP.VISIBLE, "stamina" ),
		new UnitLayout2SwfViewData( new string[]{ "corps2_gauge" }, ID_SWF_GAUGE, UnitLayout2.eDISP.VISIBLE,
		                           InitHpGaugeSwf ),

		new UnitLayout2ImageViewData( new string[]{ "dummy_cps_enemy" }, ID_IMG_ENEMY_ICON, UnitLayout2.eDISP.VISIBLE,
		                             ImageIdPurser.Instance.BossImgList, 0 ),

		new UnitLayout2RefViewData( new string[]{ "icon_plate_union" }, ID_REF_UNION_ICON, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2RefViewData( new string[]{ "icon_plate_friend" }, ID_REF_FRIEND_ICON, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2RefViewData( new string[]{ "icon_plate_friend_union" }, ID_REF_FRIEND_UNION_ICON, UnitLayout2.eDISP.INVISIBLE ),

		new UnitLayout2SwfViewData( new string[]{ "corps2_combo_2" }, ID_SWF_COMBO, UnitLayout2.eDISP.INVISIBLE,
		                           InitComboSwf ),
		new UnitLayout2RefViewData( new string[]{ "parts_cps_defeat" }, ID_REF_DEFEAT_MARK, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( new string[]{ "tx_corps_boss_name" }, ID_TXT_BOSS_NAME, 
		                            UnitLayout2.eDISP.VISIBLE, "boss" ),
		new UnitLayout2SwfViewData( new string[]{ "corps2_rare_raid" }, ID_SWF_RARE_PANEL, UnitLayout2.eDISP.INVISIBLE,
		                           InitRarePanelSwf ),


		//----------------------------------
		// ボタン
		//----------------------------------
		new UnitLayout2ButtonViewData( new string[]{ "btn_corsp_fr", "btn" }, ID_BTN_UNIT_BODY, 
		                              UnitLayout2.eDISP.VISIBLE,
		                              ViewBase2.eTouchState.TOUCH_UP,
		                              UnitLayout2Define.ePresetSE.NORMAL, false, true ),

		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_log", "btn" }, ID_BTN_BATTLE_LOG, 
		                              UnitLayout2.eDISP.INVISIBLE,
		                              ViewBase2.eTouchState.TOUCH_UP,
		                              UnitLayout2Define.ePresetSE.NORMAL, false, true ),

		new UnitLayout2ButtonViewData( new string[]{ "btn_corps_reward", "btn" }, ID_BTN_REWARD, 
		                              UnitLayout2.eDISP.INVISIBLE,
		                              ViewBase2.eTouchState.TOUCH_UP,
		                              UnitLayout2Define.ePresetSE.NORMAL, false, true ),
	};

	/// <summary>
	/// The gauge animation is stopped at once so it never runs on its own; SetBoss places it by the
	/// remaining HP fraction.
	/// </summary>
	static private void InitHpGaugeSwf( SwfView2 view )
	{
		SpriteAnime swf = new SpriteAnime();
		swf.SetAnime( 3, nsCORPS2.corps2_anm_data.AnmList, 13 );
		swf.UseAnimeMatrix = true;
		swf.Stop();
		view.Sprite = swf;
	}
	/// <summary>
	/// Same setup with a different animation index, left running; the table starts this view
	/// hidden.
	/// </summary>
	static private void InitComboSwf( SwfView2 view )
	{
		SpriteAnime swf = new SpriteAnime();
		swf.SetAnime( 2, nsCORPS2.corps2_anm_data.AnmList, 13 );
		swf.UseAnimeMatrix = true;
		view.Sprite = swf;
	}
	/// <summary>
	/// Left running like the combo; it stays unseen until SetRarePanelEffectDisp shows it, since
	/// the table starts it hidden.
	/// </summary>
	static private void InitRarePanelSwf( SwfView2 view )
	{
		SpriteAnime swf = new SpriteAnime();
		swf.SetAnime( 6, nsCORPS2.corps2_anm_data.AnmList, 13 );
		swf.UseAnimeMatrix = true;
		view.Sprite = swf;
	}


	/// <summary>
	/// Passes the same UNIT_FILE_INFO that instances load, so the reference data refers to the same
	/// layout and texture packs.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	//----------------------------------------------------
	// public
	//----------------------------------------------------
	public void SetTitle( eQuestType type, string name )
	{
		// While disabled, nothing changes, not even the boss name.
		if ( Enable )
		{
			//--------------------------
			// ボス名
			//--------------------------
			UnitLayout.SetTextCtrlTextData( ID_TXT_BOSS_NAME, name );


			// 出現アイコン
			switch( type )
			{
			// Each branch shows at most one plate and hides the other two, so a reused row never
			// keeps the plate from its last quest. Every branch hides the combo, so call
			// SetComboDisp after SetTitle to show it.
			case eQuestType.FRIEND:
				SetRefViewDisp( ID_REF_FRIEND_ICON, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_FRIEND_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );

				// コンボ数字は表示しなくする(表示するを後に増やすかもしれないから)
				SetRefViewDisp( ID_SWF_COMBO, UnitLayout2.eDISP.INVISIBLE );
				break;

			case eQuestType.UNION:
				SetRefViewDisp( ID_REF_FRIEND_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_UNION_ICON, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_FRIEND_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );

				// コンボ数字は表示しなくする(表示するを後に増やすかもしれないから)
				SetRefViewDisp( ID_SWF_COMBO, UnitLayout2.eDISP.INVISIBLE );
				break;

			case eQuestType.FRIEND_UNION:
				SetRefViewDisp( ID_REF_FRIEND_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_FRIEND_UNION_ICON, UnitLayout2.eDISP.VISIBLE );

				// コンボ数字は表示しなくする(表示するを後に増やすかもしれないから)
				SetRefViewDisp( ID_SWF_COMBO, UnitLayout2.eDISP.INVISIBLE );
				break;

			// Reached by NUM or by any out-of-range cast.
			default:
				SetRefViewDisp( ID_REF_FRIEND_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_FRIEND_UNION_ICON, UnitLayout2.eDISP.INVISIBLE );

				SetRefViewDisp( ID_SWF_COMBO, UnitLayout2.eDISP.INVISIBLE );
				break;
			}
		}
	}

	public void SetCost( int num, bool enable = true )
	{
		if ( Enable )
		{
			// When hidden, the old number is left in the text; the next visible call writes a new
			// one, e.g. SetCost(12) shows "12".
			if ( enable )
			{
				SetRefViewDisp( ID_GRP_COST, UnitLayout2.eDISP.VISIBLE );
				UnitLayout.SetTextCtrlTextData( ID_TXT_COST, num.ToString() );
			}
			else
			{
				SetRefViewDisp( ID_GRP_COST, UnitLayout2.eDISP.INVISIBLE );
			}

		}
	}

	public void SetFindUser( string name )
	{
		if ( Enable )
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_FINDER, name );
		}
	}

	public void SetTime( eTimeType type, string time, bool shadowFg = true )
	{
		if ( Enable )
		{
			// Shadow is set per call, so pass false each time a row must not have one.
			UnitLayout.SetTextCtrlShadowDisp( ID_TXT_TIME, shadowFg );

			UnitLayout.SetTextCtrlTextData( ID_TXT_TIME, time );

			// For example, ESCAPE gives 1 and selects the second entry of UV_LIST_LIMIT.
			UnitLayout.SetImageCtrlNo( ID_IMG_LIMIT, (int)type );
		}
	}

	public void SetBoss( int hp, int damage, int imgNo )
	{
		if ( Enable )
		{
			//--------------------------------
			// hpゲージ
			//--------------------------------
			SwfView2 view = UnitLayout.GetRefView( ID_SWF_GAUGE ) as SwfView2;
			// When the gauge view or its sprite is missing, only the gauge is skipped; the boss
			// image below is still set.
			if ( view != null && view.Sprite != null )
			{
				float per = 0.0f;
				// Equal values leave per at 0. That shows an empty gauge and also keeps hp ==
				// damage == 0 from dividing by zero.
				if ( hp != damage )
				{
					per = (float)( hp - damage ) / (float)hp;
					// For example, hp 1000 and damage 990 give 0.01, which is raised to 0.02 so a
					// boss still alive keeps a visible sliver; damage 1000 stays at exactly 0.
					if ( per < 0.02f && per != 0.0f )
					{
						// hp少ないなら2%は残す
						per = 0.02f;
					}
				}

				// The remaining fraction positions the stopped gauge animation that InitHpGaugeSwf
				// built.
				view.Sprite.PlayPerFrameFromLabel( 0, 1, per );
			}

			//--------------------------------
			// 画像
			//--------------------------------
			UnitLayout.SetImageCtrlNo( ID_IMG_ENEMY_ICON, imgNo );
		}
	}

	/// <summary>
	/// The body button starts visible; this and the setters below only switch visibility and keep
	/// the Enable guard.
	/// </summary>
	public void SetBtnBody( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_BTN_UNIT_BODY, disp );
		}
	}
	/// <summary>
	/// The battle log and reward buttons start hidden and appear only after these calls.
	/// </summary>
	public void SetBtnBattleLog( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_BTN_BATTLE_LOG, disp );
		}
	}
	public void SetBtnReward( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_BTN_REWARD, disp );
		}
	}
	/// <summary>
	/// The defeat mark starts hidden.
	/// </summary>
	public void SetQuestClearDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_REF_DEFEAT_MARK, disp );
		}
	}

	/// <summary>
	/// The alert node starts hidden.
	/// </summary>
	public void SetQuestBomdoraAlertDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_REF_BOMDORA_ALERT, disp );
		}
	}

	public void SetRarePanelEffectDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_SWF_RARE_PANEL, disp );
		}
	}

	/// <summary>
	/// This is the only setter here that can show the combo, and SetTitle hides it again, so the
	/// order of calls matters.
	/// </summary>
	public void SetComboDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			SetRefViewDisp( ID_SWF_COMBO, disp );
		}
	}
}
