/*
 * Drives one slot panel in a selection list. The slot shows a framed unit face: a tier-coloured
 * base, an aegis or soldier portrait, a weapon kind icon, cost or level digits and a "+N" weapon
 * rank. Static tables bind each element id to its layout node names, its starting visibility and
 * the image list it picks from. The constructor hands those tables, with the layout file and its
 * texture packs, to ComBaseUnitLayout2. Each setter works only while Enable is true: it picks an
 * image index or text, then sets visibility through SetRefViewDisp. Cost and level share the slot,
 * so showing one hides the other.
 */
using nsComDisp2DScreen;

/// <summary>
/// 2Dライブラリのレイアウトビューの制御クラス.
/// </summary>
public class ComSelListImageFacePanelUnitLayout2 : ComBaseUnitLayout2 {
	/// <summary>
	/// ベースタイプ.
	/// </summary>
	public enum eBaseType {
		/// <summary>
		/// Order matters here, because SetBaseType casts the value straight to the image index for
		/// img_base. SOLDIER..DIA (0..5) must line up one to one with the entries of UV_LIST_BASE.
		/// </summary>
		SOLDIER,			/// <summary>兵種.</summary>
		BRONZE,				/// <summary>銅.</summary>
		SILVER,				/// <summary>銀.</summary>
		GOLD,				/// <summary>金.</summary>
		PLATINUM,			/// <summary>白金.</summary>
		DIA,				/// <summary>ダイヤ.</summary>
		/// <summary>
		/// NUM is a count, not a tier. Passing it to SetBaseType falls through to the default
		/// branch and hides the base.
		/// </summary>
		NUM
	}
	
	/// <summary>
	/// ボタン名リスト.
	/// </summary>
	private static string[] NUMBER_LIST_COST = new string[]{
		"img_cost_num4",	/// <summary>１の桁.</summary>
		"img_cost_num3",	/// <summary>１０の桁.</summary>
		"img_cost_num2",	/// <summary>１００の桁.</summary>
		"img_cost_num1"	/// <summary>１０００の桁.</summary>
    };
	
	/// <summary>
	/// ボタン名リスト.
	/// </summary>
	private static string[] NUMBER_LIST_LV = new string[]{
		"img_lv_num3",	/// <summary>１の桁.</summary>
		"img_lv_num2",	/// <summary>１０の桁.</summary>
		"img_lv_num1"	/// <summary>１００の桁.</summary>
    };
	/// <summary>
	/// 画像名リスト.
	/// </summary>
	private static string[] UV_LIST_BASE = new string[]{
		"parts_sel_list_slot_sol",		/// <summary>兵種.</summary>
		"parts_sel_list_slot_bro",		/// <summary>銅.</summary>
		"parts_sel_list_slot_sil",		/// <summary>銀.</summary>
		"parts_sel_list_slot_gol",		/// <summary>金.</summary>
		"parts_sel_list_slot_pla",		/// <summary>白金.</summary>
		"parts_sel_list_slot_dia"		/// <summary>ダイヤ.</summary>
    };
	
	/// <summary>ベース.</summary>
	public const string ID_IMG_BASE = "img_base";
	/// <summary>イージス.</summary>
	public const string ID_IMG_AEGIS = "img_aegis";
	/// <summary>兵.</summary>
	public const string ID_IMG_SOLDIER2 = "img_soldier2";
	/// <summary>兵.</summary>
	public const string ID_IMG_SOLDIER = "img_soldier";
	/// <summary>武器種.</summary>
	public const string ID_IMG_KIND = "img_kind";
	/// <summary>コスト数字１左.</summary>
	public const string ID_IMG_COST_NUM1 = "img_cost_num1";
	/// <summary>コスト数字２.</summary>
	public const string ID_IMG_COST_NUM2 = "img_cost_num2";
	/// <summary>コスト数字３.</summary>
	public const string ID_IMG_COST_NUM3 = "img_cost_num3";
	/// <summary>コスト数字４右.</summary>
	public const string ID_IMG_COST_NUM4 = "img_cost_num4";
	/// <summary>コスト記号.</summary>
	public const string ID_IMG_COST_ICON = "img_cost_icon";
	/// <summary>レベル数字１左.</summary>
	public const string ID_IMG_LV_NUM1 = "img_lv_num1";
	/// <summary>レベル数字２.</summary>
	public const string ID_IMG_LV_NUM2 = "img_lv_num2";
	/// <summary>レベル数字３右.</summary>
	public const string ID_IMG_LV_NUM3 = "img_lv_num3";
	/// <summary>武器レベルMax.</summary>
	public const string ID_REF_LV = "ref_lv";
	/// <summary>武器ランク.</summary>
	public const string ID_GRP_WEP_RANK = "grp_rank";
	/// <summary>武器ランク.</summary>
	public const string ID_TXT_WEP_RANK = "txt_rank";

	/// <summary>
	/// UV描画制御の配列.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]{
		new UnitLayout2ImageViewData( ID_IMG_BASE, 
						new string[]{
							"parts_sel_list_slot" },
						UnitLayout2.eDISP.VISIBLE, 
						UV_LIST_BASE, 
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_AEGIS, 
						new string[]{
							"dummy_sel_list_aegis", 
							"dummy_aegis" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.SprImgList4Icon,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_SOLDIER, 
						new string[]{
							"dummy_sel_list_sol",
							"dummy_sol" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.SoldierImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_SOLDIER2, 
						new string[]{
							"dummy_sel_list_sol",
							"dummy_sol" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.SoldierImgTvnList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_KIND, 
						new string[]{
							"icon_common_unit_kind" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.WepKindLargeIconList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_COST_NUM1, 
						new string[]{
							"common_unit_fig_1" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_COST_NUM2, 
						new string[]{
							"common_unit_fig_2" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_COST_NUM3, 
						new string[]{
							"common_unit_fig_3" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_COST_NUM4, 
						new string[]{
							"common_unit_fig_4" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_COST_ICON, 
						new string[]{
							"icon_common_unit_cost"	},
						UnitLayout2.eDISP.INVISIBLE, 
						new string[]{ "icon_common_unit_cost" },
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_LV_NUM1, 
						new string[]{
							"common_unit_fig_lv_1" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_LV_NUM2, 
						new string[]{
							"common_unit_fig_lv_2" },
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2ImageViewData( ID_IMG_LV_NUM3, 
						new string[]{
							"common_unit_fig_lv_3"	},
						UnitLayout2.eDISP.INVISIBLE, 
						ImageIdPurser.Instance.ComNumberImgList,
            			0 ),

		new UnitLayout2RefViewData( ID_REF_LV, 
						new string[]{
							"hd_sel_list_wp_lv" },
						UnitLayout2.eDISP.INVISIBLE ),

		new UnitLayout2RefViewData( ID_GRP_WEP_RANK, 
						new string[]{
							"set_sel_list_wp_rank" },
						UnitLayout2.eDISP.INVISIBLE ),

		new UnitLayout2TextViewData( ID_TXT_WEP_RANK, 
						new string[]{
							"set_sel_list_wp_rank",
							"tx_sel_list_wp_rank" },
						UnitLayout2.eDISP.VISIBLE, null, false )
	};
	
	/// <summary>
	/// ユニットのファイル
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO 
		= new UnitLayoutPath(
			"Layout/layout/sel_list/sel_list_slot_unit_layout",
			new TexUVPath[]{
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/sel_unit_slot_pack",
					"Layout/tex/sel_unit_slot_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/common_unit_pack",
					"Layout/tex/common_unit_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/ico_aigis_a01_pack",
					"Layout/tex/ico_aigis_a01_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/ico_aigis_a02_pack",
					"Layout/tex/ico_aigis_a02_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/ico_chr_a01_pack",
					"Layout/tex/ico_chr_a01_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/ico_chr_a02_pack",
					"Layout/tex/ico_chr_a02_pack_uvlist" ),
			} );
	/// <param name="data">データ.</param>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Registers this panel's layout file and its six texture packs on the shared reference
		// item. This is static, so it covers every instance rather than one panel.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO ); 
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="assetLoadFg">非同期アセットバンドルのローディング判定フラグ</param>
	/// <param name="screen">スクリーン.</param>
	public ComSelListImageFacePanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen )
	{
		// These assignments run after the base constructor. The same static tables are shared by
		// all instances, so changing an entry affects every panel of this type.
		UnitFilePath = UNIT_FILE_INFO;
		// The element ids used by the setters below must exist in this list, or the lookups by id
		// have nothing to act on.
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	
	/// <summary>
	/// ベース状態を変更.
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetBaseType( eBaseType type, UnitLayout2.eDISP disp )
	{
		// When Enable is false the call is dropped, not stored. Calling again after enabling is
		// the only way to apply it.
		if( Enable ){
			// The six tier values share one branch. Anything else, such as NUM or an out-of-range
			// cast from SetRality, hides the base instead of indexing past UV_LIST_BASE.
			switch( type )
				{
				case eBaseType.SOLDIER:
				case eBaseType.BRONZE:
				case eBaseType.SILVER:
				case eBaseType.GOLD:
				case eBaseType.PLATINUM:
				case eBaseType.DIA:
					// For example, GOLD is 3, which selects the fourth UV entry,
					// parts_sel_list_slot_gol.
					UnitLayout.SetImageCtrlNo( ID_IMG_BASE, (int)type );
					base.SetRefViewDisp( ID_IMG_BASE, disp );
					break;
				default:
					// The disp argument is ignored on this path, so an invalid type always hides
					// the base.
					base.SetRefViewDisp( ID_IMG_BASE, UnitLayout2.eDISP.INVISIBLE );
					break;
				}
		}
	}
	
	
	/// <summary>
	/// レアデータから変更.
	/// </summary>
	/// <param name="rare">Rare.</param>
	public void SetRality( int rare, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// Maps a rarity to a base index. A result of -1 means no mapping, and the current base
			// is then left untouched rather than hidden.
			int base_type = ImageIdPurser.Instance.GetRareToIdx( rare, 1 );
			if( base_type != -1 ){
				// The index is cast without a range check. A value above 5 reaches the default
				// branch of SetBaseType and hides the base.
				SetBaseType( (eBaseType)base_type, disp );
			}
		}
	}
	
	/// <summary>
	/// コスト
	/// </summary>
	/// <param name="cost">Cost.</param>
	public void SetCost( int cost, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// Writes the cost into the four cost digit images, which NUMBER_LIST_COST lists
			// starting from the ones digit.
			SetNum( cost, NUMBER_LIST_COST, false, disp );
			
			base.SetRefViewDisp( ID_IMG_COST_ICON, disp );
			// Cost and level occupy the same area. The level header and all three level digits are
			// hidden, so whichever of SetCost or SetLevel ran last decides what shows.
			base.SetRefViewDisp( ID_REF_LV, UnitLayout2.eDISP.INVISIBLE );
			SetNum( 0, NUMBER_LIST_LV, true, UnitLayout2.eDISP.INVISIBLE );
		}
	}
	
	/// <summary>
	/// 武器種アイコンを変更.
	/// </summary>
	/// <param name="kind">Kind.</param>
	public void SetWeaponKindIcon( int kind, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			UnitLayout.SetImageCtrlNo( ID_IMG_KIND, kind );
			base.SetRefViewDisp( ID_IMG_KIND, disp );
		}
	}
	
	/// <summary>
	/// 武器階級
	/// </summary>
	/// <param name="rank">Rank.</param>
	public void SetRank( int rank, UnitLayout2.eDISP disp )
	{
		// Rank 0 or below counts as no rank.
		if( Enable ){
			if( rank>0 ){
				// For example, rank 3 is shown as "+3". The text lives inside the grp_rank group,
				// so the group's visibility below decides whether it appears.
				UnitLayout.SetTextCtrlTextData( ID_TXT_WEP_RANK, "+"+rank );
				base.SetRefViewDisp( ID_GRP_WEP_RANK, disp );
			}else{
				// Only the group is hidden; the old text stays and reappears the next time a
				// positive rank is set.
				base.SetRefViewDisp( ID_GRP_WEP_RANK, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}
	
	/// <summary>
	/// 武器レベル
	/// </summary>
	/// <param name="lv">Lv.</param>
	public void SetLevel( int lv, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// Writes the level into the three level digit images, listed starting from the ones
			// digit.
			SetNum( lv, NUMBER_LIST_LV, false, disp );
			
			base.SetRefViewDisp( ID_REF_LV, disp );
			// This is the mirror of SetCost: the cost icon and the four cost digits are hidden so
			// the level can use the shared area.
			base.SetRefViewDisp( ID_IMG_COST_ICON, UnitLayout2.eDISP.INVISIBLE );
			SetNum( 0, NUMBER_LIST_COST, true, UnitLayout2.eDISP.INVISIBLE );
		}
	}
	
	/// <summary>
	/// イージス顔番号を指定.
	/// </summary>
	/// <param name="no">No.</param>
	public void SetAegisNo( int no, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// The number is an index into the aegis icon list of ImageIdPurser. It is not
			// range-checked here.
			UnitLayout.SetImageCtrlNo( ID_IMG_AEGIS, no );
			base.SetRefViewDisp( ID_IMG_AEGIS, disp );
		}
	}
	
	/// <summary>
	/// 兵顔番号を指定.
	/// </summary>
	/// <param name="no">No.</param>
	public void SetSoldierNo( int no, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// This sets only img_soldier. The aegis image and img_soldier2 keep their current
			// state.
			UnitLayout.SetImageCtrlNo( ID_IMG_SOLDIER, no );
			base.SetRefViewDisp( ID_IMG_SOLDIER, disp );
		}
	}
	
	/// <summary>
	/// 兵顔番号を指定.
	/// </summary>
	/// <param name="tid">Tid.</param>
	public void SetSoldierNo( string tid, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// A -1 result means the TID has no soldier image, and the call then changes nothing.
			int no = ImageIdPurser.Instance.GetCharaTIDtoSoldierImgNo( tid );
			if( no != -1 ){
				SetSoldierNo( no, disp );
			}
		}
	}
	
	/// <summary>
	/// 兵顔番号を指定.
	/// </summary>
	/// <param name="no">No.</param>
	public void SetPersonalSoldierNo( int no, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// This sets img_soldier2, which picks from a different image list than img_soldier.
			UnitLayout.SetImageCtrlNo( ID_IMG_SOLDIER2, no );
			base.SetRefViewDisp( ID_IMG_SOLDIER2, disp );
			// The personal portrait takes the aegis slot, so the aegis is hidden whatever disp was
			// passed.
			base.SetRefViewDisp( ID_IMG_AEGIS, UnitLayout2.eDISP.INVISIBLE );
		}
	}
	
	/// <summary>
	/// 兵顔番号を指定.
	/// </summary>
	/// <param name="tid">Tid.</param>
	public void SetPersonalSoldierNo( string tid, UnitLayout2.eDISP disp )
	{
		if( Enable ){
			// This uses the same TID lookup as SetSoldierNo(string). Its index is applied to the
			// img_soldier2 list, and a -1 result leaves everything unchanged.
			int no = ImageIdPurser.Instance.GetCharaTIDtoSoldierImgNo( tid );
			if( no != -1 ){
				SetPersonalSoldierNo( no, disp );
			}
		}
	}
}
