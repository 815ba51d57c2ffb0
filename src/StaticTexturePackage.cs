/*
 * Builds and caches tables that tie image names to the atlas packs and UV-list assets that hold
 * them. GetLayoutUvTextureData switches on a group key. On the first request for a key it fills a
 * name array, wraps it with its pack and UV-list names in a LayoutUvTextureData, and stores that
 * in the matching static field; later calls return the same object. GetLayoutTextureData does the
 * same for its one key, pairing names with TextureChain objects fetched from FlashResourceManager.
 * ClearAll nulls every cache field so the next request rebuilds from current data, and unknown
 * keys get null.
 */
using UnityEngine;

/// <summary>
/// The class is static, so each cache field below is one slot shared by every caller in the
/// process.
/// </summary>
public static class StaticTexturePackage
{
	/// <summary>
	/// Resets all 46 cache fields declared at the end of the class to null, including the
	/// raw-texture one. Objects already handed out stay with whoever holds them; only the next Get
	/// call for a key builds a fresh one. For that reason the weapon and character tables reflect
	/// changes in ParamCommon data only after this has run.
	/// </summary>
	public static void ClearAll()
	{
		s_icon_common_hd_res_xxx = null;
		s_parts_sel_list_fr_xxx = null;
		s_parts_sel_list_slot_xxx = null;
		s_parts_orga_ch_back_xxx = null;
		s_com_nume_x = null;
		s_common_unit_fig_x = null;
		s_com_numb_x = null;
		s_com_numd_x = null;
		s_list_ico_aigisxxx = null;
		s_org_ico_aigisxxx = null;
		s_list_ico_chrxxxxxx = null;
		s_org_ico_chrxxxxxx = null;
		s_ico_chrxxxxxx = null;
		s_com_item_ico_xxx = null;
		s_ico_mail_xxx = null;
		s_icon_common_unit_kind_xxx = null;
		s_icon_orga_unit_kind_xxx = null;
		s_icon_common_unit_kind_s_xxx = null;
		s_parts_sel_list_cur_set_x = null;
		s_parts_sel_list_cur_set_self_x = null;
		s_cap_sel_list_xxxxx = null;
		s_title_tx_uni_xxx = null;
		s_uni_mark_xxx = null;
		s_torch_ico_x = null;
		s_torch_ico_x_on = null;
		s_com_emb_0_xx = null;
		s_com_emb_1_xx = null;
		s_parts_sel_unit_union_x = null;
		s_gacha_rarex = null;
		s_parts_gh_fr_wp_xxx = null;
		s_gc_page_ic_xx = null;
		s_parts_gh_fr_wp2_xxx = null;
		s_parts_ml_xxx = null;
		s_icon_common_unit_skill_xxx = null;
		s_parts_gacha_kind_xx = null;
		s_parts_gacha_xx_xx = null;
		s_parts_gh_stamp_seat_x = null;
		s_parts_gh_stamp_hd_x = null;
		s_ef_gh_stamp_base_x_x = null;
		s_parts_gh_stamp_fig_x = null;
		s_parts_gh_stamp_step_x = null;
		s_icon_common_unit_rank_xxx = null;
		s_parts_arena_combo_back_x = null;
		s_parts_trade_panel_xxx = null;
		s_icon_wep_support_st_xxx = null;
		s_image_id_bom_ico_xxx_pack = null;
	}
	
	/// <summary>
	/// Returns the cached table for a group key and builds it on first use. The key must match a
	/// case label exactly, since the string switch is an ordinal, case-sensitive comparison. Every
	/// case has the same shape: a name array whose positions matter, then one or more pack names,
	/// then UV-list names in the same order (here always matching pairs such as common_hd_pack with
	/// common_hd_pack_uvlist).
	/// </summary>
	public static LayoutUvTextureData GetLayoutUvTextureData(string a_name)
	{
		switch(a_name) {
		case "icon_common_hd_res_xxx":
			// This null check makes the cache lazy: the arrays below are allocated only on the
			// first request, and the same instance is returned afterwards until ClearAll.
			if( s_icon_common_hd_res_xxx == null ){
				string[] name_list = new string[]
				{
					 "icon_common_hd_res_mtrl"
					,"icon_common_hd_res_gold"
					,"icon_common_hd_res_ryu"
					,"icon_common_hd_res_black"
				};
				// The pack and UV-list names go in as parallel one-element arrays; groups spread
				// over two packs pass two of each in the same order.
				s_icon_common_hd_res_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_hd_pack"
					}
					,new string[] {
						 "common_hd_pack_uvlist"
					}
				);
			}
			return s_icon_common_hd_res_xxx;
		case "parts_sel_list_fr_xxx":
			if( s_parts_sel_list_fr_xxx == null ){
				// Eleven slots by position: indices 2, 3 and 4 repeat the same name, 7 to 9 are
				// empty, and the last name sits at index 10. An index of 10 therefore still gets a
				// real name, while 7 to 9 get an empty string.
				string[] name_list = new string[]
				{
					 "parts_sel_list_fr_bro"
					,"parts_sel_list_fr_sil"
					,"parts_sel_list_fr_gol"
					,"parts_sel_list_fr_gol"
					,"parts_sel_list_fr_gol"
					,"parts_sel_list_fr_pla"
					,"parts_sel_list_fr_dia"
					,string.Empty
					,string.Empty
					,string.Empty
					,"parts_sel_list_fr_sol"
				};
				s_parts_sel_list_fr_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_list_pack"
					}
					,new string[] {
						 "sel_list_pack_uvlist"
					}
				);
			}
			return s_parts_sel_list_fr_xxx;
		case "parts_sel_list_slot_xxx":
			if( s_parts_sel_list_slot_xxx == null ){
				// The padding and repeats match the frame list above index for index, with names
				// from the slot pack instead.
				string[] name_list = new string[]
				{
					 "parts_sel_list_slot_bro"
					,"parts_sel_list_slot_sil"
					,"parts_sel_list_slot_gol"
					,"parts_sel_list_slot_gol"
					,"parts_sel_list_slot_gol"
					,"parts_sel_list_slot_pla"
					,"parts_sel_list_slot_dia"
					,string.Empty
					,string.Empty
					,string.Empty
					,"parts_sel_list_slot_sol"
				};
				s_parts_sel_list_slot_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_unit_slot_pack"
					}
					,new string[] {
						 "sel_unit_slot_pack_uvlist"
					}
				);
			}
			return s_parts_sel_list_slot_xxx;
		case "parts_orga_ch_back_xxx":
			if( s_parts_orga_ch_back_xxx == null ){
				// Same eleven-slot layout, drawn from orga_pack, which icon_orga_unit_kind_xxx
				// also uses.
				string[] name_list = new string[]
				{
					 "parts_orga_ch_back_blo"
					,"parts_orga_ch_back_sil"
					,"parts_orga_ch_back_gol"
					,"parts_orga_ch_back_gol"
					,"parts_orga_ch_back_gol"
					,"parts_orga_ch_back_pla"
					,"parts_orga_ch_back_dia"
					,string.Empty
					,string.Empty
					,string.Empty
					,"parts_orga_ch_back_sol"
				};
				s_parts_orga_ch_back_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "orga_pack"
					}
					,new string[] {
						 "orga_pack_uvlist"
					}
				);
			}
			return s_parts_orga_ch_back_xxx;
		case "com_nume_x":
			if( s_com_nume_x == null ){
				// Index n holds the name ending in digit n, for 0 to 9, so a decimal digit can be
				// used directly as the index; for example, 7 selects com_nume_7.
				string[] name_list = new string[]
				{
					 "com_nume_0"
					,"com_nume_1"
					,"com_nume_2"
					,"com_nume_3"
					,"com_nume_4"
					,"com_nume_5"
					,"com_nume_6"
					,"com_nume_7"
					,"com_nume_8"
					,"com_nume_9"
				};
				s_com_nume_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_num_pack"
					}
					,new string[] {
						 "common_num_pack_uvlist"
					}
				);
			}
			return s_com_nume_x;
		case "common_unit_fig_x":
			if( s_common_unit_fig_x == null ){
				// Same digit-as-index layout, but from common_unit_pack rather than
				// common_num_pack.
				string[] name_list = new string[]
				{
					 "common_unit_fig_0"
					,"common_unit_fig_1"
					,"common_unit_fig_2"
					,"common_unit_fig_3"
					,"common_unit_fig_4"
					,"common_unit_fig_5"
					,"common_unit_fig_6"
					,"common_unit_fig_7"
					,"common_unit_fig_8"
					,"common_unit_fig_9"
				};
				s_common_unit_fig_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_common_unit_fig_x;
		case "com_numb_x":
			if( s_com_numb_x == null ){
				// com_nume_x, com_numb_x and com_numd_x all name common_num_pack, yet each builds
				// and caches its own table.
				string[] name_list = new string[]
				{
					 "com_numb_0"
					,"com_numb_1"
					,"com_numb_2"
					,"com_numb_3"
					,"com_numb_4"
					,"com_numb_5"
					,"com_numb_6"
					,"com_numb_7"
					,"com_numb_8"
					,"com_numb_9"
				};
				s_com_numb_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_num_pack"
					}
					,new string[] {
						 "common_num_pack_uvlist"
					}
				);
			}
			return s_com_numb_x;
		case "com_numd_x":
			if( s_com_numd_x == null ){
				string[] name_list = new string[]
				{
					 "com_numd_0"
					,"com_numd_1"
					,"com_numd_2"
					,"com_numd_3"
					,"com_numd_4"
					,"com_numd_5"
					,"com_numd_6"
					,"com_numd_7"
					,"com_numd_8"
					,"com_numd_9"
				};
				s_com_numd_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_num_pack"
					}
					,new string[] {
						 "common_num_pack_uvlist"
					}
				);
			}
			return s_com_numd_x;
		case "list_ico_aigisxxx":
			if( s_list_ico_aigisxxx == null ){
				// The array has a fixed 1000 slots indexed by data number. Slot i describes
				// whatever ParamCommon.GetWeapon(i) returns, so a record at data number 1000 or
				// above has no slot.
				const string format = "list_ico_aigis";
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					// -1 stands for "no image". It stays -1 when the record is missing, so a
					// missing record and a negative parameter both end up as an empty name.
					long uniqID = -1;
					long dataNo = i;
					// The cast to int loses nothing, because dataNo never exceeds 999.
					ParamWeapon param = ParamCommon.GetWeapon((int)dataNo);
					if( param != null ){
						uniqID = param.GetParam(5);
					}
					
					if( uniqID >= 0 ){
						// ToString("d3") zero-pads to at least three digits: 7 becomes
						// list_ico_aigis007, 42 becomes list_ico_aigis042, and 1234 stays
						// list_ico_aigis1234 without truncation.
						name_list[dataNo] = format + uniqID.ToString("d3");
					}else{
						name_list[dataNo] = string.Empty;
					}
				}
				// Two packs and their UV lists are passed in matching order; this method does not
				// say which pack holds a given name.
				s_list_ico_aigisxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "ico_aigis_a01_pack"
						,"ico_aigis_a02_pack"
					}
					,new string[] {
						 "ico_aigis_a01_pack_uvlist"
						,"ico_aigis_a02_pack_uvlist"
					}
				);
			}
			return s_list_ico_aigisxxx;
		case "org_ico_aigisxxx":
			if( s_org_ico_aigisxxx == null ){
				// Same loop as the list variant but with the org_ico_aigis prefix, so both tables
				// have the same empty slots. Building it runs a second full 1000-record scan the
				// first time this key is requested.
				const string format = "org_ico_aigis";
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					long uniqID = -1;
					long dataNo = i;
					ParamWeapon param = ParamCommon.GetWeapon((int)dataNo);
					if( param != null ){
						uniqID = param.GetParam(5);
					}
					
					if( uniqID >= 0 ){
						name_list[dataNo] = format + uniqID.ToString("d3");
					}else{
						name_list[dataNo] = string.Empty;
					}
				}
				s_org_ico_aigisxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "ico_aigis_a01_pack"
						,"ico_aigis_a02_pack"
					}
					,new string[] {
						 "ico_aigis_a01_pack_uvlist"
						,"ico_aigis_a02_pack_uvlist"
					}
				);
			}
			return s_org_ico_aigisxxx;

		case "list_ico_chrxxxxxx":
			if( s_list_ico_chrxxxxxx == null ){
				const string format = "list_ico_chr";
				// Slot i gets the prefix plus the texture id of the character at data number i,
				// and a missing record leaves the slot empty. Unlike the weapon tables, there is
				// no sign check and no d3 padding: the id is appended in whatever text form
				// GetCharaTextureId's result converts to.
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					long dataNo = i;
					ParamChara param = ParamCommon.GetCharaFromDataNo((int)dataNo);
					if( param != null ){
						name_list[dataNo] = format + param.GetCharaTextureId();
					}else{
						name_list[dataNo] = string.Empty;
					}
				}
				s_list_ico_chrxxxxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "ico_chr_a01_pack"
						,"ico_chr_a02_pack"
					}
					,new string[] {
						 "ico_chr_a01_pack_uvlist"
						,"ico_chr_a02_pack_uvlist"
					}
				);
			}
			return s_list_ico_chrxxxxxx;
		case "org_ico_chrxxxxxx":
			if( s_org_ico_chrxxxxxx == null ){
				// Same character scan with the org_ico_chr prefix. The three character tables
				// share the ico_chr_a01 and ico_chr_a02 packs, but each runs its own scan.
				const string format = "org_ico_chr";
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					long dataNo = i;
					ParamChara param = ParamCommon.GetCharaFromDataNo((int)dataNo);
					if( param != null ){
						name_list[dataNo] = format + param.GetCharaTextureId();
					}else{
						name_list[dataNo] = string.Empty;
					}
				}
				s_org_ico_chrxxxxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "ico_chr_a01_pack"
						,"ico_chr_a02_pack"
					}
					,new string[] {
						 "ico_chr_a01_pack_uvlist"
						,"ico_chr_a02_pack_uvlist"
					}
				);
			}
			return s_org_ico_chrxxxxxx;
		case "ico_chrxxxxxx":
			if( s_ico_chrxxxxxx == null ){
				// Third copy of the character scan, using the bare ico_chr prefix.
				const string format = "ico_chr";
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					long dataNo = i;
					ParamChara param = ParamCommon.GetCharaFromDataNo((int)dataNo);
					if( param != null ){
						name_list[dataNo] = format + param.GetCharaTextureId();
					}else{
						name_list[dataNo] = string.Empty;
					}
				}
				s_ico_chrxxxxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "ico_chr_a01_pack"
						,"ico_chr_a02_pack"
					}
					,new string[] {
						 "ico_chr_a01_pack_uvlist"
						,"ico_chr_a02_pack_uvlist"
					}
				);
			}
			return s_ico_chrxxxxxx;
		case "com_item_ico_xxx":
			if( s_com_item_ico_xxx == null ){
				// Names are generated with no data lookup, so all 1000 slots are filled: slot 0 is
				// com_item_ico_000, slot 58 is com_item_ico_058 and slot 999 is com_item_ico_999,
				// whether or not the item packs contain such an entry.
				const string format = "com_item_ico_";
				string[] name_list = new string[ 1000 ];
				for( int i=0; i<name_list.Length; ++i ){
					name_list[i] = format + i.ToString("d3");
				}
				s_com_item_ico_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_item_ico_1_pack"
						,"common_item_ico_2_pack"
					}
					,new string[] {
						 "common_item_ico_1_pack_uvlist"
						,"common_item_ico_2_pack_uvlist"
					}
				);
			}
			return s_com_item_ico_xxx;
		case "ico_mail_xxx":
			if( s_ico_mail_xxx == null ){
				// Four fixed names whose order sets each one's index; ico_mail_open is at 1 and
				// ico_open at 3.
				string[] name_list = new string[]
				{
					 "ico_mail_unopen"
					,"ico_mail_open"
					,"ico_unopen"
					,"ico_open"
				};
				s_ico_mail_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "mail_2_pack"
					}
					,new string[] {
						 "mail_2_pack_uvlist"
					}
				);
			}
			return s_ico_mail_xxx;
		case "icon_common_unit_kind_xxx":
			if( s_icon_common_unit_kind_xxx == null ){
				// Eleven slots: indices 4 and 6 share icon_common_unit_kind_xxx, 7 to 9 are empty,
				// and icon_common_unit_kind_item sits at index 10, matching the padding of the
				// frame lists.
				string[] name_list = new string[]
				{
					 "icon_common_unit_kind_axe"
					,"icon_common_unit_kind_sword"
					,"icon_common_unit_kind_sheld"
					,"icon_common_unit_kind_bow"
					,"icon_common_unit_kind_xxx"
					,"icon_common_unit_kind_sword2"
					,"icon_common_unit_kind_xxx"
					,string.Empty
					,string.Empty
					,string.Empty
					,"icon_common_unit_kind_item"
				};
				s_icon_common_unit_kind_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_icon_common_unit_kind_xxx;
		case "icon_orga_unit_kind_xxx":
			if( s_icon_orga_unit_kind_xxx == null ){
				// Only seven slots, without the padding and index-10 entry of the common variant,
				// so an index of 7 or more is past the end of this array.
				string[] name_list = new string[]
				{
					 "icon_orga_unit_kind_axe"
					,"icon_orga_unit_kind_sword"
					,"icon_orga_unit_kind_sheld"
					,"icon_orga_unit_kind_bow"
					,"icon_orga_unit_kind_xxx"
					,"icon_orga_unit_kind_sword2"
					,"icon_orga_unit_kind_xxx"
				};
				s_icon_orga_unit_kind_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "orga_pack"
					}
					,new string[] {
						 "orga_pack_uvlist"
					}
				);
			}
			return s_icon_orga_unit_kind_xxx;
		case "icon_common_unit_kind_s_xxx":
			if( s_icon_common_unit_kind_s_xxx == null ){
				// Same eleven-slot shape as icon_common_unit_kind_xxx. Index 10 here is
				// icon_common_unit_sol, which lacks the _s_ part shared by the other entries.
				string[] name_list = new string[]
				{
					 "icon_common_unit_kind_s_axe"
					,"icon_common_unit_kind_s_sword"
					,"icon_common_unit_kind_s_sheld"
					,"icon_common_unit_kind_s_bow"
					,"icon_common_unit_kind_s_xxx"
					,"icon_common_unit_kind_s_sword2"
					,"icon_common_unit_kind_s_xxx"
					,string.Empty
					,string.Empty
					,string.Empty
					,"icon_common_unit_sol"
				};
				s_icon_common_unit_kind_s_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_icon_common_unit_kind_s_xxx;
		case "parts_sel_list_cur_set_x":
			if( s_parts_sel_list_cur_set_x == null ){
				// Each name sits at its suffix minus one, so parts_sel_list_cur_set_3 is at index
				// 2.
				string[] name_list = new string[]
				{
					 "parts_sel_list_cur_set_1"
					,"parts_sel_list_cur_set_2"
					,"parts_sel_list_cur_set_3"
					,"parts_sel_list_cur_set_4"
					,"parts_sel_list_cur_set_5"
				};
				s_parts_sel_list_cur_set_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_list_pack"
					}
					,new string[] {
						 "sel_list_pack_uvlist"
					}
				);
			}
			return s_parts_sel_list_cur_set_x;
		case "parts_sel_list_cur_set_self_x":
			if( s_parts_sel_list_cur_set_self_x == null ){
				// Fourteen slots: the numbered names at 0 to 4 (suffix minus one), empties at 5 to
				// 9, then four unnumbered names at 10 to 13. For example, parts_sel_list_cur_edit
				// is at index 11.
				string[] name_list = new string[]
				{
					 "parts_sel_list_cur_set_self_1"
					,"parts_sel_list_cur_set_self_2"
					,"parts_sel_list_cur_set_self_3"
					,"parts_sel_list_cur_set_self_4"
					,"parts_sel_list_cur_set_self_5"
					,string.Empty
					,string.Empty
					,string.Empty
					,string.Empty
					,string.Empty
					,"parts_sel_list_cur_set_self"
					,"parts_sel_list_cur_edit"
					,"parts_sel_list_cur_travel"
					,"parts_sel_list_cur_edit_sub"
				};
				s_parts_sel_list_cur_set_self_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_list_pack"
					}
					,new string[] {
						 "sel_list_pack_uvlist"
					}
				);
			}
			return s_parts_sel_list_cur_set_self_x;
		case "cap_sel_list_xxxxx":
			if( s_cap_sel_list_xxxxx == null ){
				// Nineteen names from sel_list_pack mapped only by order, so inserting one earlier
				// would shift cap_sel_list_trade_item from index 18.
				string[] name_list = new string[]
				{
					 "cap_sel_list_const_list"
					,"cap_sel_list_const_sel"
					,"cap_sel_list_fr_list"
					,"cap_sel_list_helper_sel"
					,"cap_sel_list_item_list"
					,"cap_sel_list_mtrl_sel"
					,"cap_sel_list_sol_list"
					,"cap_sel_list_sol_sel"
					,"cap_sel_list_unit_list"
					,"cap_sel_list_unit_sel"
					,"cap_sel_list_wp_add_sel"
					,"cap_sel_list_wp_evo_sel"
					,"cap_sel_list_wp_list"
					,"cap_sel_list_wp_sel"
					,"cap_sel_list_wp_sold_sel"
					,"cap_sel_list_gacha_res"
					,"cap_sel_list_stamp_ck"
					,"cap_sel_list_stamp_sel"
					,"cap_sel_list_trade_item"
				};
				s_cap_sel_list_xxxxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_list_pack"
					}
					,new string[] {
						 "sel_list_pack_uvlist"
					}
				);
			}
			return s_cap_sel_list_xxxxx;
		case "title_tx_uni_xxx":
			if( s_title_tx_uni_xxx == null ){
				// Three names at indices 0 to 2 in sel_unit_base_pack, which
				// parts_sel_unit_union_x also uses.
				string[] name_list = new string[]
				{
					 "title_tx_uni_srch"
					,"title_tx_uni_rec"
					,"title_tx_uni_app"
				};
				s_title_tx_uni_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_unit_base_pack"
					}
					,new string[] {
						 "sel_unit_base_pack_uvlist"
					}
				);
			}
			return s_title_tx_uni_xxx;
		case "uni_mark_xxx":
			if( s_uni_mark_xxx == null ){
				// Two names from union_pack, shared with both torch tables below.
				string[] name_list = new string[]
				{
					 "uni_mark_leader"
					,"uni_mark_officer"
				};
				s_uni_mark_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "union_pack"
					}
					,new string[] {
						 "union_pack_uvlist"
					}
				);
			}
			return s_uni_mark_xxx;
		case "torch_ico_x":
			if( s_torch_ico_x == null ){
				// torch_ico_n is at index n for 0 to 3; the _on case below uses the same four
				// positions with an _on suffix, so one index selects the matching name in either
				// table.
				string[] name_list = new string[]
				{
					 "torch_ico_0"
					,"torch_ico_1"
					,"torch_ico_2"
					,"torch_ico_3"
				};
				s_torch_ico_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "union_pack"
					}
					,new string[] {
						 "union_pack_uvlist"
					}
				);
			}
			return s_torch_ico_x;
		case "torch_ico_x_on":
			if( s_torch_ico_x_on == null ){
				string[] name_list = new string[]
				{
					 "torch_ico_0_on"
					,"torch_ico_1_on"
					,"torch_ico_2_on"
					,"torch_ico_3_on"
				};
				s_torch_ico_x_on = new LayoutUvTextureData( name_list
					,new string[] {
						 "union_pack"
					}
					,new string[] {
						 "union_pack_uvlist"
					}
				);
			}
			return s_torch_ico_x_on;
		case "com_emb_0_xx":
			if( s_com_emb_0_xx == null ){
				// Laid out in rows of 20, each with six names followed by fourteen nulls, so
				// com_emb_0_NN sits at 20 * (NN / 6) + NN % 6; com_emb_0_23 is at 20 * 3 + 5 = 65.
				// The last row holds seven names, putting com_emb_0_66 at 206 and giving 221
				// slots. The gaps here are null, not string.Empty as in the other groups.
				string[] name_list = new string[]
				{
					 "com_emb_0_00"
					,"com_emb_0_01"
					,"com_emb_0_02"
					,"com_emb_0_03"
					,"com_emb_0_04"
					,"com_emb_0_05"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_06"
					,"com_emb_0_07"
					,"com_emb_0_08"
					,"com_emb_0_09"
					,"com_emb_0_10"
					,"com_emb_0_11"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_12"
					,"com_emb_0_13"
					,"com_emb_0_14"
					,"com_emb_0_15"
					,"com_emb_0_16"
					,"com_emb_0_17"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_18"
					,"com_emb_0_19"
					,"com_emb_0_20"
					,"com_emb_0_21"
					,"com_emb_0_22"
					,"com_emb_0_23"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_24"
					,"com_emb_0_25"
					,"com_emb_0_26"
					,"com_emb_0_27"
					,"com_emb_0_28"
					,"com_emb_0_29"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_30"
					,"com_emb_0_31"
					,"com_emb_0_32"
					,"com_emb_0_33"
					,"com_emb_0_34"
					,"com_emb_0_35"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_36"
					,"com_emb_0_37"
					,"com_emb_0_38"
					,"com_emb_0_39"
					,"com_emb_0_40"
					,"com_emb_0_41"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_42"
					,"com_emb_0_43"
					,"com_emb_0_44"
					,"com_emb_0_45"
					,"com_emb_0_46"
					,"com_emb_0_47"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_48"
					,"com_emb_0_49"
					,"com_emb_0_50"
					,"com_emb_0_51"
					,"com_emb_0_52"
					,"com_emb_0_53"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_54"
					,"com_emb_0_55"
					,"com_emb_0_56"
					,"com_emb_0_57"
					,"com_emb_0_58"
					,"com_emb_0_59"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_0_60"
					,"com_emb_0_61"
					,"com_emb_0_62"
					,"com_emb_0_63"
					,"com_emb_0_64"
					,"com_emb_0_65"
					,"com_emb_0_66"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
				};
				s_com_emb_0_xx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_emb_ico_pack"
					}
					,new string[] {
						 "common_emb_ico_pack_uvlist"
					}
				);
			}
			return s_com_emb_0_xx;
		case "com_emb_1_xx":
			if( s_com_emb_1_xx == null ){
				// Same rows of 20, but the last row holds six names, ending with com_emb_1_65 at
				// 205 within 220 slots. Both embedded tables read from common_emb_ico_pack and are
				// cached separately.
				string[] name_list = new string[]
				{
					 "com_emb_1_00"
					,"com_emb_1_01"
					,"com_emb_1_02"
					,"com_emb_1_03"
					,"com_emb_1_04"
					,"com_emb_1_05"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_06"
					,"com_emb_1_07"
					,"com_emb_1_08"
					,"com_emb_1_09"
					,"com_emb_1_10"
					,"com_emb_1_11"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_12"
					,"com_emb_1_13"
					,"com_emb_1_14"
					,"com_emb_1_15"
					,"com_emb_1_16"
					,"com_emb_1_17"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_18"
					,"com_emb_1_19"
					,"com_emb_1_20"
					,"com_emb_1_21"
					,"com_emb_1_22"
					,"com_emb_1_23"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_24"
					,"com_emb_1_25"
					,"com_emb_1_26"
					,"com_emb_1_27"
					,"com_emb_1_28"
					,"com_emb_1_29"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_30"
					,"com_emb_1_31"
					,"com_emb_1_32"
					,"com_emb_1_33"
					,"com_emb_1_34"
					,"com_emb_1_35"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_36"
					,"com_emb_1_37"
					,"com_emb_1_38"
					,"com_emb_1_39"
					,"com_emb_1_40"
					,"com_emb_1_41"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_42"
					,"com_emb_1_43"
					,"com_emb_1_44"
					,"com_emb_1_45"
					,"com_emb_1_46"
					,"com_emb_1_47"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_48"
					,"com_emb_1_49"
					,"com_emb_1_50"
					,"com_emb_1_51"
					,"com_emb_1_52"
					,"com_emb_1_53"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_54"
					,"com_emb_1_55"
					,"com_emb_1_56"
					,"com_emb_1_57"
					,"com_emb_1_58"
					,"com_emb_1_59"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,"com_emb_1_60"
					,"com_emb_1_61"
					,"com_emb_1_62"
					,"com_emb_1_63"
					,"com_emb_1_64"
					,"com_emb_1_65"
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
					,null
				};
				s_com_emb_1_xx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_emb_ico_pack"
					}
					,new string[] {
						 "common_emb_ico_pack_uvlist"
					}
				);
			}
			return s_com_emb_1_xx;
		case "parts_sel_unit_union_x":
			if( s_parts_sel_unit_union_x == null ){
				// Two names, index 0 and 1, from sel_unit_base_pack.
				string[] name_list = new string[]
				{
					 "parts_sel_unit_union_0"
					,"parts_sel_unit_union_1"
				};
				s_parts_sel_unit_union_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "sel_unit_base_pack"
					}
					,new string[] {
						 "sel_unit_base_pack_uvlist"
					}
				);
			}
			return s_parts_sel_unit_union_x;
		case "gacha_rarex":
			if( s_gacha_rarex == null ){
				// Seven names; gacha_rareN is at index N - 1, so gacha_rare7 is at 6.
				string[] name_list = new string[]
				{
					 "gacha_rare1"
					,"gacha_rare2"
					,"gacha_rare3"
					,"gacha_rare4"
					,"gacha_rare5"
					,"gacha_rare6"
					,"gacha_rare7"
				};
				s_gacha_rarex = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_gacha_rarex;
		case "parts_gh_fr_wp_xxx":
			if( s_parts_gh_fr_wp_xxx == null ){
				// Eleven-slot frame layout again, from gacha2_pack, ending with
				// parts_gh_fr_wp_item at index 10.
				string[] name_list = new string[]
				{
					 "parts_gh_fr_wp_bro"
					,"parts_gh_fr_wp_sil"
					,"parts_gh_fr_wp_gol"
					,"parts_gh_fr_wp_gol"
					,"parts_gh_fr_wp_gol"
					,"parts_gh_fr_wp_pla"
					,"parts_gh_fr_wp_dia"
					,string.Empty
					,string.Empty
					,string.Empty
					,"parts_gh_fr_wp_item"
				};
				s_parts_gh_fr_wp_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_fr_wp_xxx;
		case "gc_page_ic_xx":
			if( s_gc_page_ic_xx == null ){
				// Reversed order: index 0 is gc_page_ic_01 and index 1 is gc_page_ic_00.
				string[] name_list = new string[]
				{
					 "gc_page_ic_01"
					,"gc_page_ic_00"
				};
				s_gc_page_ic_xx = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_gc_page_ic_xx;
		case "parts_gh_fr_wp2_xxx":
			if( s_parts_gh_fr_wp2_xxx == null ){
				// Seven slots only, like the orga unit-kind list, so this table has no index-10
				// entry.
				string[] name_list = new string[]
				{
					 "parts_gh_fr_wp2_bro"
					,"parts_gh_fr_wp2_sil"
					,"parts_gh_fr_wp2_gol"
					,"parts_gh_fr_wp2_gol"
					,"parts_gh_fr_wp2_gol"
					,"parts_gh_fr_wp2_pla"
					,"parts_gh_fr_wp2_dia"
				};
				s_parts_gh_fr_wp2_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_fr_wp2_xxx;
		case "parts_ml_xxx":
			if( s_parts_ml_xxx == null ){
				// Two names from mail_2_pack, which ico_mail_xxx also uses.
				string[] name_list = new string[]
				{
					 "parts_ml_title"
					,"parts_ml_to"
				};
				s_parts_ml_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "mail_2_pack"
					}
					,new string[] {
						 "mail_2_pack_uvlist"
					}
				);
			}
			return s_parts_ml_xxx;
		case "icon_common_unit_skill_xxx":
			if( s_icon_common_unit_skill_xxx == null ){
				// Forty slots in two halves of twenty. Indices 0 and 20 are empty, and index i +
				// 20 mostly holds the index-i name without the _p suffix (1 atk_p and 21 atk; 18
				// anti_p and 38 anti). Both 13 and 33 use skill_tr, both 14 and 34 use
				// skill_tre_p, 15 to 17 and 35 to 37 are empty, and 4 to 10 and 24 to 30 repeat
				// the up names.
				string[] name_list = new string[]
				{
					 string.Empty
					,"icon_common_unit_skill_atk_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_rec_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_up_p"
					,"icon_common_unit_skill_dw_p"
					,"icon_common_unit_skill_st_p"
					,"icon_common_unit_skill_tr"
					,"icon_common_unit_skill_tre_p"
					,string.Empty
					,string.Empty
					,string.Empty
					,"icon_common_unit_skill_anti_p"
					,"icon_common_unit_skill_buff_p"
					,string.Empty
					,"icon_common_unit_skill_atk"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_rec"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_up"
					,"icon_common_unit_skill_dw"
					,"icon_common_unit_skill_st"
					,"icon_common_unit_skill_tr"
					,"icon_common_unit_skill_tre_p"
					,string.Empty
					,string.Empty
					,string.Empty
					,"icon_common_unit_skill_anti"
					,"icon_common_unit_skill_buff"
				};
				s_icon_common_unit_skill_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_icon_common_unit_skill_xxx;
		case "parts_gacha_kind_xx":
			if( s_parts_gacha_kind_xx == null ){
				// Twenty names; parts_gacha_kind_NN is at index NN.
				string[] name_list = new string[]
				{
					 "parts_gacha_kind_00"
					,"parts_gacha_kind_01"
					,"parts_gacha_kind_02"
					,"parts_gacha_kind_03"
					,"parts_gacha_kind_04"
					,"parts_gacha_kind_05"
					,"parts_gacha_kind_06"
					,"parts_gacha_kind_07"
					,"parts_gacha_kind_08"
					,"parts_gacha_kind_09"
					,"parts_gacha_kind_10"
					,"parts_gacha_kind_11"
					,"parts_gacha_kind_12"
					,"parts_gacha_kind_13"
					,"parts_gacha_kind_14"
					,"parts_gacha_kind_15"
					,"parts_gacha_kind_16"
					,"parts_gacha_kind_17"
					,"parts_gacha_kind_18"
					,"parts_gacha_kind_19"
				};
				s_parts_gacha_kind_xx = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gacha_kind_xx;
		case "parts_gacha_xx_xx":
			if( s_parts_gacha_xx_xx == null ){
				// Eighty names in four groups of twenty: parts_gacha_GG_NN sits at (GG - 1) * 20 +
				// NN, so parts_gacha_03_05 is at 2 * 20 + 5 = 45.
				string[] name_list = new string[]
				{
					 "parts_gacha_01_00"
					,"parts_gacha_01_01"
					,"parts_gacha_01_02"
					,"parts_gacha_01_03"
					,"parts_gacha_01_04"
					,"parts_gacha_01_05"
					,"parts_gacha_01_06"
					,"parts_gacha_01_07"
					,"parts_gacha_01_08"
					,"parts_gacha_01_09"
					,"parts_gacha_01_10"
					,"parts_gacha_01_11"
					,"parts_gacha_01_12"
					,"parts_gacha_01_13"
					,"parts_gacha_01_14"
					,"parts_gacha_01_15"
					,"parts_gacha_01_16"
					,"parts_gacha_01_17"
					,"parts_gacha_01_18"
					,"parts_gacha_01_19"
					,"parts_gacha_02_00"
					,"parts_gacha_02_01"
					,"parts_gacha_02_02"
					,"parts_gacha_02_03"
					,"parts_gacha_02_04"
					,"parts_gacha_02_05"
					,"parts_gacha_02_06"
					,"parts_gacha_02_07"
					,"parts_gacha_02_08"
					,"parts_gacha_02_09"
					,"parts_gacha_02_10"
					,"parts_gacha_02_11"
					,"parts_gacha_02_12"
					,"parts_gacha_02_13"
					,"parts_gacha_02_14"
					,"parts_gacha_02_15"
					,"parts_gacha_02_16"
					,"parts_gacha_02_17"
					,"parts_gacha_02_18"
					,"parts_gacha_02_19"
					,"parts_gacha_03_00"
					,"parts_gacha_03_01"
					,"parts_gacha_03_02"
					,"parts_gacha_03_03"
					,"parts_gacha_03_04"
					,"parts_gacha_03_05"
					,"parts_gacha_03_06"
					,"parts_gacha_03_07"
					,"parts_gacha_03_08"
					,"parts_gacha_03_09"
					,"parts_gacha_03_10"
					,"parts_gacha_03_11"
					,"parts_gacha_03_12"
					,"parts_gacha_03_13"
					,"parts_gacha_03_14"
					,"parts_gacha_03_15"
					,"parts_gacha_03_16"
					,"parts_gacha_03_17"
					,"parts_gacha_03_18"
					,"parts_gacha_03_19"
					,"parts_gacha_04_00"
					,"parts_gacha_04_01"
					,"parts_gacha_04_02"
					,"parts_gacha_04_03"
					,"parts_gacha_04_04"
					,"parts_gacha_04_05"
					,"parts_gacha_04_06"
					,"parts_gacha_04_07"
					,"parts_gacha_04_08"
					,"parts_gacha_04_09"
					,"parts_gacha_04_10"
					,"parts_gacha_04_11"
					,"parts_gacha_04_12"
					,"parts_gacha_04_13"
					,"parts_gacha_04_14"
					,"parts_gacha_04_15"
					,"parts_gacha_04_16"
					,"parts_gacha_04_17"
					,"parts_gacha_04_18"
					,"parts_gacha_04_19"
				};
				s_parts_gacha_xx_xx = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gacha_xx_xx;
		case "parts_gh_stamp_seat_x":
			if( s_parts_gh_stamp_seat_x == null ){
				string[] name_list = new string[]
				{
					 "parts_gh_stamp_seat_1"
					,"parts_gh_stamp_seat_2"
				};
				s_parts_gh_stamp_seat_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_stamp_seat_x;
		case "parts_gh_stamp_hd_x":
			if( s_parts_gh_stamp_hd_x == null ){
				// Two names at indices 0 and 1, in the same order as the seat table above.
				string[] name_list = new string[]
				{
					 "parts_gh_stamp_hd_1"
					,"parts_gh_stamp_hd_2"
				};
				s_parts_gh_stamp_hd_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_stamp_hd_x;
		case "ef_gh_stamp_base_x_x":
			if( s_ef_gh_stamp_base_x_x == null ){
				// Four names; ef_gh_stamp_base_A_B is at (A - 1) * 2 + (B - 1), so 2_1 is at index
				// 2.
				string[] name_list = new string[]
				{
					 "ef_gh_stamp_base_1_1"
					,"ef_gh_stamp_base_1_2"
					,"ef_gh_stamp_base_2_1"
					,"ef_gh_stamp_base_2_2"
				};
				s_ef_gh_stamp_base_x_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_ef_gh_stamp_base_x_x;
		case "parts_gh_stamp_fig_x":
			if( s_parts_gh_stamp_fig_x == null ){
				// Index 0 holds parts_gh_stamp_fig_10 while 1 to 9 hold fig_1 to fig_9. Index n %
				// 10 therefore picks the name for n from 1 to 10, since 10 % 10 = 0.
				string[] name_list = new string[]
				{
					 "parts_gh_stamp_fig_10"
					,"parts_gh_stamp_fig_1"
					,"parts_gh_stamp_fig_2"
					,"parts_gh_stamp_fig_3"
					,"parts_gh_stamp_fig_4"
					,"parts_gh_stamp_fig_5"
					,"parts_gh_stamp_fig_6"
					,"parts_gh_stamp_fig_7"
					,"parts_gh_stamp_fig_8"
					,"parts_gh_stamp_fig_9"
				};
				s_parts_gh_stamp_fig_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_stamp_fig_x;
		case "parts_gh_stamp_step_x":
			if( s_parts_gh_stamp_step_x == null ){
				// Unlike the fig list, index n is simply step_n for 0 to 9.
				string[] name_list = new string[]
				{
					 "parts_gh_stamp_step_0"
					,"parts_gh_stamp_step_1"
					,"parts_gh_stamp_step_2"
					,"parts_gh_stamp_step_3"
					,"parts_gh_stamp_step_4"
					,"parts_gh_stamp_step_5"
					,"parts_gh_stamp_step_6"
					,"parts_gh_stamp_step_7"
					,"parts_gh_stamp_step_8"
					,"parts_gh_stamp_step_9"
				};
				s_parts_gh_stamp_step_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "gacha2_pack"
					}
					,new string[] {
						 "gacha2_pack_uvlist"
					}
				);
			}
			return s_parts_gh_stamp_step_x;
		case "icon_common_unit_rank_xxx":
			if( s_icon_common_unit_rank_xxx == null ){
				// Index 0 is empty, so names start at index 1 with icon_common_unit_rank_bro and
				// end at index 4 with icon_common_unit_rank_pla.
				string[] name_list = new string[]
				{
					 string.Empty
					,"icon_common_unit_rank_bro"
					,"icon_common_unit_rank_sil"
					,"icon_common_unit_rank_gol"
					,"icon_common_unit_rank_pla"
				};
				s_icon_common_unit_rank_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_icon_common_unit_rank_xxx;
		case "parts_arena_combo_back_x":
			if( s_parts_arena_combo_back_x == null ){
				// Two names from arena_pack, the only group built from that pack.
				string[] name_list = new string[]
				{
					 "parts_arena_combo_back_1"
					,"parts_arena_combo_back_2"
				};
				s_parts_arena_combo_back_x = new LayoutUvTextureData( name_list
					,new string[] {
						 "arena_pack"
					}
					,new string[] {
						 "arena_pack_uvlist"
					}
				);
			}
			return s_parts_arena_combo_back_x;
		case "parts_trade_panel_xxx":
			if( s_parts_trade_panel_xxx == null ){
				// Two names from trade_pack, the only group built from that pack.
				string[] name_list = new string[]
				{
					 "parts_trade_panel_win"
					,"parts_trade_panel_win2"
				};
				s_parts_trade_panel_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "trade_pack"
					}
					,new string[] {
						 "trade_pack_uvlist"
					}
				);
			}
			return s_parts_trade_panel_xxx;
		case "icon_wep_support_st_xxx":
			if( s_icon_wep_support_st_xxx == null ){
				// Eight names from common_unit_pack: indices 0 to 3 use the icon_common_unit_st_
				// prefix and 4 to 7 use icon_wep_support_st_atk_.
				string[] name_list = new string[]
				{
					 "icon_common_unit_st_vit"
					,"icon_common_unit_st_atk"
					,"icon_common_unit_st_def"
					,"icon_common_unit_st_rec"
					,"icon_wep_support_st_atk_hmn"
					,"icon_wep_support_st_atk_drg"
					,"icon_wep_support_st_atk_bst"
					,"icon_wep_support_st_atk_ins"
				};
				s_icon_wep_support_st_xxx = new LayoutUvTextureData( name_list
					,new string[] {
						 "common_unit_pack"
					}
					,new string[] {
						 "common_unit_pack_uvlist"
					}
				);
			}
			return s_icon_wep_support_st_xxx;
		}
		// Reached for any key without a case, including null, since a null string matches no case
		// label; nothing is cached for such keys.
		return null;
	}

	/// <summary>
	/// Raw-texture counterpart with a single key. Instead of pack and UV-list names it passes
	/// actual TextureChain objects, so the textures are fetched at the moment the table is first
	/// built.
	/// </summary>
	public static LayoutRawTextureData GetLayoutTextureData(string a_name)
	{
		switch(a_name) {
		case "image_id_bom_ico_xxx_pack":
			if( s_image_id_bom_ico_xxx_pack == null ){
				// Five names listed in the same order as the five textures below, so the arrays
				// line up by position.
				string[] name_list = new string[]
				{
					 "051"
					,"052"
					,"053"
					,"054"
					,"055"
				};
				// Textures are read from FlashResourceManager.Instance at build time and held in
				// the cached object until ClearAll. A later change in the manager is therefore not
				// seen before the next clear.
				TextureChain[] tex_list = new TextureChain[]
				{
					 FlashResourceManager.Instance.GetPackTexture(3)
					,FlashResourceManager.Instance.GetPackTexture(4)
					,FlashResourceManager.Instance.GetPackTexture(5)
					,FlashResourceManager.Instance.GetPackTexture(6)
					,FlashResourceManager.Instance.GetPackTexture(7)
				};
				s_image_id_bom_ico_xxx_pack = new LayoutRawTextureData( name_list
					,tex_list
				);
			}
			return s_image_id_bom_ico_xxx_pack;
		}
		// Any other key, or null, returns null and caches nothing.
		return null;
	}



/// <summary>
/// One cache slot per key, each starting null; the case with the matching key fills it on first
/// use, and ClearAll sets it back. A new key needs a field here, a case in a Get method and a line
/// in ClearAll, or its table would survive a clear.
/// </summary>
private static	LayoutUvTextureData	s_icon_common_hd_res_xxx	= null; 
private static	LayoutUvTextureData	s_parts_sel_list_fr_xxx	= null; 
private static	LayoutUvTextureData	s_parts_sel_list_slot_xxx	= null; 
private static	LayoutUvTextureData	s_parts_orga_ch_back_xxx	= null; 
private static	LayoutUvTextureData	s_com_nume_x	= null; 
private static	LayoutUvTextureData	s_common_unit_fig_x	= null; 
private static	LayoutUvTextureData	s_com_numb_x	= null; 
private static	LayoutUvTextureData	s_com_numd_x	= null; 
/// <summary>
/// Filled from ParamCommon weapon data, so its contents reflect that data at the time of the first
/// build.
/// </summary>
private static	LayoutUvTextureData	s_list_ico_aigisxxx	= null; 
private static	LayoutUvTextureData	s_org_ico_aigisxxx	= null; 
/// <summary>
/// This and the next two slots are filled from ParamCommon character data at the time of their
/// first build.
/// </summary>
private static	LayoutUvTextureData	s_list_ico_chrxxxxxx	= null; 
private static	LayoutUvTextureData	s_org_ico_chrxxxxxx	= null; 
private static	LayoutUvTextureData	s_ico_chrxxxxxx	= null; 
private static	LayoutUvTextureData	s_com_item_ico_xxx	= null; 
private static	LayoutUvTextureData	s_ico_mail_xxx	= null; 
private static	LayoutUvTextureData	s_icon_common_unit_kind_xxx	= null; 
private static	LayoutUvTextureData	s_icon_orga_unit_kind_xxx	= null; 
private static	LayoutUvTextureData	s_icon_common_unit_kind_s_xxx	= null; 
private static	LayoutUvTextureData	s_parts_sel_list_cur_set_x	= null; 
private static	LayoutUvTextureData	s_parts_sel_list_cur_set_self_x	= null; 
private static	LayoutUvTextureData	s_cap_sel_list_xxxxx	= null; 
private static	LayoutUvTextureData	s_title_tx_uni_xxx	= null; 
private static	LayoutUvTextureData	s_uni_mark_xxx	= null; 
private static	LayoutUvTextureData	s_torch_ico_x	= null; 
private static	LayoutUvTextureData	s_torch_ico_x_on	= null; 
/// <summary>
/// The two embedded-icon tables, padded with null in rows of 20.
/// </summary>
private static	LayoutUvTextureData	s_com_emb_0_xx	= null; 
private static	LayoutUvTextureData	s_com_emb_1_xx	= null; 
private static	LayoutUvTextureData	s_parts_sel_unit_union_x	= null; 
private static	LayoutUvTextureData	s_gacha_rarex	= null; 
private static	LayoutUvTextureData	s_parts_gh_fr_wp_xxx	= null; 
private static	LayoutUvTextureData	s_gc_page_ic_xx	= null; 
private static	LayoutUvTextureData	s_parts_gh_fr_wp2_xxx	= null; 
private static	LayoutUvTextureData	s_parts_ml_xxx	= null; 
private static	LayoutUvTextureData	s_icon_common_unit_skill_xxx	= null; 
private static	LayoutUvTextureData	s_parts_gacha_kind_xx	= null; 
private static	LayoutUvTextureData	s_parts_gacha_xx_xx	= null; 
private static	LayoutUvTextureData	s_parts_gh_stamp_seat_x	= null; 
private static	LayoutUvTextureData	s_parts_gh_stamp_hd_x	= null; 
private static	LayoutUvTextureData	s_ef_gh_stamp_base_x_x	= null; 
private static	LayoutUvTextureData	s_parts_gh_stamp_fig_x	= null; 
private static	LayoutUvTextureData	s_parts_gh_stamp_step_x	= null; 
private static	LayoutUvTextureData	s_icon_common_unit_rank_xxx	= null; 
private static	LayoutUvTextureData	s_parts_arena_combo_back_x	= null; 
private static	LayoutUvTextureData	s_parts_trade_panel_xxx	= null; 
private static	LayoutUvTextureData	s_icon_wep_support_st_xxx	= null; 
/// <summary>
/// The only cache of the raw-texture type, holding TextureChain references taken from
/// FlashResourceManager.
/// </summary>
private static	LayoutRawTextureData	s_image_id_bom_ico_xxx_pack	= null; 

}
