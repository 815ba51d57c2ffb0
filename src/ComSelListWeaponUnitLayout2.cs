// 共通パーツ武器一覧部品レイアウトシーンクラス
public class ComSelListWeaponUnitLayout2 : ComBaseUnitLayout2
{
    // 各種総数定義
	public enum eBaseType
	{
		/// <summary>
		/// SetBaseType passes the values 0 to 2 as the image control number of img_base, whose view
		/// data lists the bronze, silver and gold panel names in that same order; SOLDIER and NUM
		/// hide the base instead.
		/// </summary>
		BRONZE = 0,
		SILVER,
		GOLD,

		SOLDIER,

		NUM
	}

	/// <summary>
	/// The numeric values run NONE 0, SET_01 to SET_05 1 to 5, SET_SELECT 6, SET_LOCK 7, SET_EQUIP
	/// 8, NUM 9. SetSelectMark's range check depends on this order, and it uses the SET_01 to
	/// SET_05 values directly as image control numbers.
	/// </summary>
	public enum eSelectMarkId
	{
		NONE = 0,

		SET_01,
		SET_02,
		SET_03,
		SET_04,
		SET_05,

		SET_SELECT,
		SET_LOCK,
		SET_EQUIP,

		NUM
	}

	public enum eWepKindId
	{
		/// <summary>
		/// SetWepKind casts these values to int and passes them as the image control number of the
		/// weapon kind icon, whose view data takes its names from
		/// ImageIdPurser.Instance.WepKindSmallIconList.
		/// </summary>
		AXE = 0,
		BOW,
		SHELD,
		SWORD,

		NUM
	}

	public enum eGroupId
	{
		SOLD = 0,
		SKILL,
		WEAPON,

		NUM
	}

    // UIパーツID文字列定義(レイアウトツール上で決定しているのでむやみに変更しないこと)
    public const string ID_IMG_BASE						= "img_base";
    /// <summary>
    /// Each ID string matches the first name of an entry in VIEW_CTRL_LIST, and the setters address
    /// views only through these strings. ID_IMG_GRP_WEP_KIND, for example, is the image entry named
    /// ref_group_wep_kind.
    /// </summary>
    public const string ID_BTN_UNIT_BODY				= "btn_unit_body";
    public const string ID_BTN_UNIT_INFO				= "btn_unit_info";
	public const string ID_ABS_GRP_SOLD					= "abs_group_sold";
	public const string ID_TXT_GRP_SOLD_SCALE			= "txt_group_sold_black";
	public const string ID_TXT_GRP_SOLD_PRICE			= "txt_group_sold_gold";
	public const string ID_ABS_GRP_SKILL				= "abs_grp_skill";
	public const string ID_IMG_GRP_SKILL_ICON			= "img_grp_skill_icon";
	public const string ID_TXT_GRP_SKILL_LV				= "txt_grp_skill_lv";
	public const string ID_TXT_GRP_SKILL_NAME			= "txt_grp_skill_name";
	public const string ID_ABS_GRP_WEP					= "abs_group_wep";
	public const string ID_TXT_GRP_WEP_LV				= "txt_group_wep_lv";
	public const string ID_TXT_GRP_WEP_NAME				= "txt_group_wep_name";
	public const string ID_REF_GRP_WEP_STAR1			= "ref_group_wep_star1";
	public const string ID_REF_GRP_WEP_STAR2			= "ref_group_wep_star2";
	public const string ID_REF_GRP_WEP_STAR3			= "ref_group_wep_star3";
	public const string ID_REF_GRP_WEP_STAR4			= "ref_group_wep_star4";
	public const string ID_REF_GRP_WEP_STAR5			= "ref_group_wep_star5";
	public const string ID_IMG_GRP_WEP_KIND				= "ref_group_wep_kind";
	public const string ID_REF_GRP_WEP_LOCK				= "ref_group_wep_lock";
	public const string ID_REF_GRP_WEP_UNLOCK			= "ref_group_wep_unlock";
	public const string ID_ATP_FACE_UNIT				= "atp_unit_face";
	public const string ID_REF_LOCK						= "ref_lock";
	public const string ID_REF_EQUIP					= "ref_equip";
	public const string ID_IMG_SELECT					= "img_select";
    
    // テクスチャが持つUV情報ファイルパス定義
    private static string[] UV_LIST_SEL_MARK =
	{
		"parts_sel_list_cur_set_1",
		"parts_sel_list_cur_set_1",
		"parts_sel_list_cur_set_2",
		"parts_sel_list_cur_set_3",
		"parts_sel_list_cur_set_4",
		"parts_sel_list_cur_set_5",
		"parts_sel_list_cur_set_6",
		"parts_sel_list_cur_set_7",
		"parts_sel_list_cur_set_8",
		"parts_sel_list_cur_set_9",
		"parts_sel_list_cur_set_10",
	};

	/// <summary>
	/// These three panel names are listed in eBaseType order, BRONZE 0 to GOLD 2. The img_base view
	/// data takes this list with 0 as its starting number.
	/// </summary>
	private static string[] UV_LIST_PANEL_BASE =
	{
		"parts_sel_list_fr_bro",
		"parts_sel_list_fr_sil",
		"parts_sel_list_fr_gol"
	};
    
    // ユニットレイアウトファイルパス情報定義
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO =
    new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/sel_list/sel_list_sub_wep_up_4_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath(
                "Layout/tex/sel_list_pack",
                "Layout/tex/sel_list_pack_uvlist"
            ),
            new nsComDisp2DScreen.TexUVPath(
                "Layout/tex/common_unit_pack",
                "Layout/tex/common_unit_pack_uvlist"
            )
        }
    );
    
    // ユニットレイアウトビューコントロール情報定義
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
    {
		// 背景
        new nsComDisp2DScreen.UnitLayout2ImageViewData(
            "img_base",
            new string[]{ "sel_list_sub_wep_sold", "parts_sel_list_fr" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_PANEL_BASE,
			0
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "abs_group_sold",
            new string[]{ "sel_list_set_sold" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_group_sold_black",
            new string[]{ "sel_list_set_sold", "tx_black" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "黒竜鱗",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_group_sold_gold",
            new string[]{ "sel_list_set_sold", "tx_gold" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "売価",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "abs_grp_skill",
            new string[]{ "sel_list_set_skill" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
		// スキルアイコン
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
            "img_grp_skill_icon",
            new string[]{ "sel_list_set_skill", "icon_common_unit_skill" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_grp_skill_lv",
            new string[]{ "sel_list_set_skill", "tx_skill_lv" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "0",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_grp_skill_name",
            new string[]{ "sel_list_set_skill", "tx_skill_name" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "スキル",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "abs_group_wep",
            new string[]{ "sel_list_set_aegis_00" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_group_wep_lv",
            new string[]{ "sel_list_set_aegis_00", "tx_aegis_lv" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "0",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            "txt_group_wep_name",
            new string[]{ "sel_list_set_aegis_00", "tx_aegis_name" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "名前",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_star1",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_star_1" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_star2",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_star_2" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_star3",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_star_3" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_star4",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_star_4" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_star5",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_star_5" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2ImageViewData(
            "ref_group_wep_kind",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_kind_s" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ImageIdPurser.Instance.WepKindSmallIconList,
			0
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_lock",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_lock" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_group_wep_unlock",
            new string[]{ "sel_list_set_aegis_00", "icon_common_unit_unlock" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "atp_unit_face",
            new string[]{ "sel_list_slot_unit" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_lock",
            new string[]{ "parts_sel_list_cur_lock" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            "ref_equip",
            new string[]{ "parts_sel_list_cur_equip" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2ImageViewData(
            "img_select",
            new string[]{ "parts_sel_list_cur_select" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_SEL_MARK,
			0
        ),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(
            "btn_unit_body",
            new string[]{ "btn_sel_list_s", "btn" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ViewBase2.eTouchState.TOUCH_UP,
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE.UNIT1,
			false
        ),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(
            "btn_unit_info",
            new string[]{ "btn_sel_list_info", "btn" },
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ViewBase2.eTouchState.TOUCH_UP,
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
			false
        ),
        new nsComDisp2DScreen.UnitLayout2ViewData(
            new string[]{ "sel_list_set_skill_all" },
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        )
    };

	// 配置参照アイテムへのデータ設定　※static関数なので注意
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// This method is static, so it can be called without an instance. It hands the base class
		// the same UNIT_FILE_INFO that the constructor assigns.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	// 共通パーツ武器一覧部品レイアウトのインスタンス生成
	public ComSelListWeaponUnitLayout2( bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen ) : base( assetLoadFg, screen )
	{
        // Every instance gets the same static path object and view data array by reference. Any
        // change made to their contents through one instance is therefore seen by all of them.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
	}

	// レイアウトの台座選択処理
	public void SetBaseType( eBaseType type, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		// Like every setter in this class, this does nothing while Enable is false. Calls made in
		// that state are dropped, not deferred.
		if( Enable == false )
		{
			return;
		}

		switch( type )
		{
			// 銅の場合
			case eBaseType.BRONZE:
			// 銀の場合
			case eBaseType.SILVER:
			// 金の場合
			case eBaseType.GOLD:
				// The enum value becomes the image control number: GOLD gives 2, the third panel
				// name. disp is then applied as given, so a caller can choose a tier and still
				// keep the base hidden.
				UnitLayout.SetImageCtrlNo( ID_IMG_BASE, (int)type );
				SetRefViewDisp( ID_IMG_BASE, disp );
				break;
			// 以下、該当なしの場合
			default:
				// SOLDIER, NUM or any cast value outside 0 to 2 hides the base, whatever disp
				// says.
				SetRefViewDisp( ID_IMG_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				break;
		}
	}

	// 選択マーク設定処理
	public void SetSelectMark( eSelectMarkId id )
	{
		if( Enable == false )
		{
			return;
		}

		// All three marks are hidden first, so at most one is visible after the call, whatever was
		// shown before.
		SetRefViewDisp( ID_REF_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_EQUIP, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_IMG_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

		// This accepts SET_01 through SET_EQUIP, 1 to 8. NONE, NUM and any other cast value leave
		// every mark hidden.
		if( id >= eSelectMarkId.SET_01 && id < eSelectMarkId.NUM )
		{
			if( id == eSelectMarkId.SET_LOCK )
			{
				SetRefViewDisp( ID_REF_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else if( id == eSelectMarkId.SET_EQUIP )
			{
				SetRefViewDisp( ID_REF_EQUIP, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else if( id == eSelectMarkId.SET_SELECT )
			{
				// SET_SELECT uses control number 1, not its own value 6, so it selects the same
				// control number as SET_01.
				UnitLayout.SetImageCtrlNo( ID_IMG_SELECT, 1 );
				SetRefViewDisp( ID_IMG_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				// Only SET_01 to SET_05 reach this branch, so the number is 1 to 5; SET_03, for
				// example, selects control number 3.
				UnitLayout.SetImageCtrlNo( ID_IMG_SELECT, (int)id );
				SetRefViewDisp( ID_IMG_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
		}
		else
		{
			SetRefViewDisp( ID_IMG_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
	}

	// 名前、強化設定
	public void SetWeaponData( string name, int level )
	{
		// Only the name and level texts change here. Stars, base panel and kind icon are set by
		// their own setters.
		if( Enable == false )
		{
			return;
		}

		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_WEP_NAME, name );
		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_WEP_LV, level.ToString() );
	}

	// スキル名、強化設定
	public void SetSkillData( string name, int level, int kind )
	{
		if( Enable == false )
		{
			return;
		}

		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SKILL_NAME, name );
		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SKILL_LV, level.ToString() );

		// kind is passed unchecked as the skill icon's image control number. That icon's view data
		// takes its names from ImageIdPurser.Instance.SkillIconList.
		UnitLayout.SetImageCtrlNo( ID_IMG_GRP_SKILL_ICON, kind );
	}

	// 売却情報の表示情報の設定を行う
	public void SetSoldData( int price, int scale )
	{
		if( Enable == false )
		{
			return;
		}

		// price fills the sell price text and scale fills the txt_group_sold_black text; both are
		// written as plain integer strings.
		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SOLD_PRICE, price.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SOLD_SCALE, scale.ToString() );
	}

	/// <summary>
	/// num is a zero-based rarity: 0 shows one star, 4 shows five, and any negative value shows
	/// none. The base panel tier is taken from the same value.
	/// </summary>
	public void SetWepRarity( int num )
	{
		if( Enable == false )
		{
			return;
		}

		// 星切り替え
		SetRefViewDisp( ID_REF_GRP_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_GRP_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_GRP_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_GRP_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_GRP_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

		// All stars were hidden just above and are now shown cumulatively. For example, num 2
		// passes the first three checks and shows stars 1 to 3, and values above 4 still show only
		// five.
		if( num >= 0 )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		if( num >= 1 )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		if( num >= 2 )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		if( num >= 3 )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		if( num >= 4 )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		// 台座の切り替え
		if( num >= 2 )
		{
			// Base tier: num 2 or more gives gold, 1 gives silver, and 0 or any negative value
			// gives bronze, so num 3 shows four stars on a gold base. SetBaseType's own Enable
			// check always passes here, because this method already returned when Enable was
			// false.
			SetBaseType( eBaseType.GOLD, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
		else if( num >= 1 )
		{
			SetBaseType( eBaseType.SILVER, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
		else
		{
			SetBaseType( eBaseType.BRONZE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
	}

	public void SetWepKind( eWepKindId id, nsComDisp2DScreen.UnitLayout2.eDISP disp = nsComDisp2DScreen.UnitLayout2.eDISP.NONE )
	{
		if( Enable == false )
		{
			return;
		}

		// id is cast straight to the control number, AXE 0 to SWORD 3. disp defaults to eDISP.NONE
		// and is passed to SetRefViewDisp unchanged.
		UnitLayout.SetImageCtrlNo( ID_IMG_GRP_WEP_KIND, (int)id );
		SetRefViewDisp( ID_IMG_GRP_WEP_KIND, disp );
	}

	public void SetLock( bool enable )
	{
		if( Enable == false )
		{
			return;
		}

		// Each call that passes the Enable check sets the lock and unlock icons to opposite
		// states, so exactly one of them is visible afterwards.
		if( enable )
		{
			SetRefViewDisp( ID_REF_GRP_WEP_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_GRP_WEP_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
		else
		{
			SetRefViewDisp( ID_REF_GRP_WEP_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_GRP_WEP_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
	}
}
