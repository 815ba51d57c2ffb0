/*
 * Keeps a process-wide list of DataReferenceItem objects that claim loaded packs, and frees the
 * packs in a fixed name table that no listed item claims. Users call StartReference before relying
 * on a pack and EndReference when they are done, while ResetList empties the list in one step.
 * UnloadUnReferenceData first clears static texture packages and turns the chosen mode into three
 * permission flags. It then builds the table from those flags, asks Check about each row, and
 * releases each free row in the way its storage type needs. It optionally clears the bundle cache
 * and asks Unity to drop unused assets last. GetFullPath turns the short names in that table into
 * resource paths for the release calls.
 */
using System;
using UnityEngine;

/// <summary>
/// This is a static registry of DataReferenceItems that are currently using shared packs.
/// UnloadUnReferenceData consults it so that nothing still in use is freed. All state is
/// process-wide and is not guarded for use from multiple threads.
/// </summary>
public class DataReferenceCounter
{
    /// <summary>
    /// This holds each registered item once, compared by reference. Order is insertion order and
    /// only matters for which item answers Check first.
    /// </summary>
    private static System.Collections.Generic.List<DataReferenceItem> s_uselist = new System.Collections.Generic.List<DataReferenceItem>();

    /// <summary>
    /// This registers an item as a user. Registering the same instance twice is a no-op. Two
    /// distinct instances that are equal by value are both kept. The lookup is a linear scan, so
    /// registration cost grows with the list.
    /// </summary>
    public static void StartReference(DataReferenceItem a_item)
    {
        for (int i = 0; i < s_uselist.Count; i++)
        {
            if (object.ReferenceEquals(s_uselist[i], a_item) == true)
            {
                return;
            }
        }

        // Nothing here rejects null, so a null argument is stored like any other entry and is
        // reached later by Check and ResetList.
        s_uselist.Add(a_item);
    }

    /// <summary>
    /// This removes the first entry that is the same instance. If the item was never registered it
    /// does nothing. Because StartReference prevents duplicates, one call is enough to fully
    /// release an item.
    /// </summary>
    public static void EndReference(DataReferenceItem a_item)
    {
        for (int i = 0; i < s_uselist.Count; i++)
        {
            if (object.ReferenceEquals(s_uselist[i], a_item) == true)
            {
                // The method returns right after RemoveAt, so the loop never reads an index
                // shifted by the removal, and the remaining items keep their relative order.
                s_uselist.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// This returns true if any registered item still uses the given name and type. An empty
    /// registry always answers false, which lets every flagged pack be freed.
    /// </summary>
    public static bool Check(string a_name, DataReferenceItem.Type a_type)
    {
        for (int i = 0; i < s_uselist.Count; i++)
        {
            // Each item decides for itself whether it matches the name and the storage type passed
            // in. The first match ends the scan, so later items are not asked.
            if (s_uselist[i].Check(a_name, a_type) == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This resets every registered item directly and then empties the registry. It does not go
    /// through EndReference, so a later UnloadUnReferenceData sees no users at all.
    /// </summary>
    public static void ResetList()
    {
        for (int i = 0; i < s_uselist.Count; i++)
        {
            // Every item is reset while the list still holds it, and the list is emptied only
            // after the loop; clearing first would leave nothing to reset.
            s_uselist[i].ResetDirect();
        }

        s_uselist.Clear();
    }

    /// <summary>
    /// These are the unload modes. Each one picks which groups of packs UnloadUnReferenceData may
    /// free.
    /// </summary>
    public enum UnReferenceType
    {        
        /// <summary>
        /// These values take effect only through the switch in UnloadUnReferenceData, so a value
        /// added here needs its own case there before it changes any flag.
        /// </summary>
        VillageDefault,      //村        (通常の読み込み。使われていないデータは取り除く)
        VillageMemorySafeMode, //村（メモリ節約モード）
        Ingame,    //IN GAME
        ErrorPage, //規約　エラーページ
    }

    /// <summary>
    /// This is one row of the unload table: a pack name, how it is stored, and whether this call
    /// may free it.
    /// </summary>
    private struct UnloadItem
    {
        /// <summary>
        /// The name is matched against registered items in Check. It is also the key for
        /// RemoveTexture, RemoveUvListFile and GetFullPath, so one spelling has to serve all of
        /// them.
        /// </summary>
        public string name;
        /// <summary>
        /// The type picks the release branch in UnloadUnReferenceData and is passed to each item's
        /// Check together with the name.
        /// </summary>
        public DataReferenceItem.Type type;
        /// <summary>
        /// This is only a permission. The pack is still kept when Check finds a user.
        /// </summary>
        public bool flag;

        /// <summary>
        /// All three fields are set at once, so a row is fully defined the moment it is placed in
        /// the table.
        /// </summary>
        public UnloadItem(string a_name, DataReferenceItem.Type a_type, bool a_flag)
        {
            name = a_name;
            type = a_type;
            flag = a_flag;
        }
    }
    //***************************************************************************************
    public static void UnloadUnReferenceData(UnReferenceType a_unreference_type, bool a_clear_assetbundle_cache = false)
    {     
                
        // Static texture packages are cleared before anything else, on every call and in every
        // mode, ahead of the per-pack checks below.
        StaticTexturePackage.ClearAll();

        // This stays true in every mode, so every entry built with it is a candidate on every
        // call. Only the reference check can keep those entries loaded.
        bool can_unload_packutil = true;
        // This gates most _pack_uvlist entries and the ville and hub texture packs. It is true
        // only for ErrorPage and Ingame.
        bool is_unload_uvlist = false;
        // This gates only the ico_aigis and ico_chr texture packs. It is false only for
        // VillageDefault, so those icons stay loaded in the normal village load.
        bool can_unload = false;

        // There is no default branch, so an undefined enum value keeps the initial flags: uvlists
        // kept and icon packs kept.
        switch (a_unreference_type)
        {
            // ErrorPage and Ingame set the same flags, so both free every flagged group, including
            // the village and hub packs and the character icon textures.
            case UnReferenceType.ErrorPage:
                {
                    is_unload_uvlist = true;
                    can_unload = true;
                }
                break;

            case UnReferenceType.Ingame:
                {
                    is_unload_uvlist = true;
                    can_unload = true;
                }            
                break;
            // The village in memory-saving mode keeps uvlists and the village or hub packs, but it
            // may drop the character icon packs.
            case UnReferenceType.VillageMemorySafeMode:
                is_unload_uvlist = false;
                can_unload = true;
                break;

            // The normal village load is the most conservative mode. It frees only the entries
            // flagged with can_unload_packutil.
            case UnReferenceType.VillageDefault:
                {
                    is_unload_uvlist = false;
                    can_unload = false;
                }            
                break;            
        }

        // This table is rebuilt on each call, so the flags captured from the switch apply to this
        // call only. Each name must resolve through GetFullPath. Names ending in _pack or
        // _pack_uvlist fall through to Layout/tex, and swf packs need their own case.
        UnloadItem[] unload_item_array = new UnloadItem[]
        {        
		new UnloadItem("bom_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("bom_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("gacha2_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("gacha2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("travel_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("travel_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("bonus_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("bonus_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("code_input_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("code_input_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("info_unit_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("info_unit_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("info_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("info_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("inn_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("inn_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("list_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("list_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("list_sub_bar_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("list_sub_bar_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("mail_1_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("mail_1_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("mail_2_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("mail_2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("orga_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("orga_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("travel_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("travel_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("sel_unit_slot_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("sel_unit_slot_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("sel_unit_base_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("sel_unit_base_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("shop_item_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("shop_item_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("sort_tex_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("sort_tex_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("src_fr_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("src_fr_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("sel_list_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("sel_list_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("tavern2_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("tavern2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("quest1_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("quest1_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("quest2_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("quest2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("sortie_dtl_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("sortie_dtl_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("ico_boss_01_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("ico_boss_01_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("union_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("union_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("wep_up_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("wep_up_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("win_info_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("win_info_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("win_info_banner_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("win_info_banner_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("win_mura02_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("win_mura02_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("kaiwa_p1_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
		new UnloadItem("kaiwa_p1_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("kaiwa_p1_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("corps2_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("corps2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("event_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("event_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ach_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("ach_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_aigis_a03_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_aigis_a03_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_aigis_a04_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_aigis_a04_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_chr_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload),        
        new UnloadItem("ico_chr_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("common_item_ico_1_pack",DataReferenceItem.Type.Common_Texture,can_unload_packutil),
		new UnloadItem("common_item_ico_1_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("common_item_ico_2_pack",DataReferenceItem.Type.Common_Texture,can_unload_packutil),
		new UnloadItem("common_item_ico_2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("common_emb_ico_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("common_emb_ico_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("common_const_ico_pack",DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),
		new UnloadItem("common_const_ico_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("ville_pack",DataReferenceItem.Type.AssetBundle_Texture,is_unload_uvlist),
		new UnloadItem("ville_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("hub_pack",DataReferenceItem.Type.AssetBundle_Texture,is_unload_uvlist),
		new UnloadItem("hub_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("hub_2_pack",DataReferenceItem.Type.AssetBundle_Texture,is_unload_uvlist),
		new UnloadItem("hub_2_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
		new UnloadItem("ville_banner_pack",DataReferenceItem.Type.AssetBundle_Texture,is_unload_uvlist),
		new UnloadItem("ville_banner_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile,is_unload_uvlist),
        new UnloadItem("union_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
        new UnloadItem("orga_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
        new UnloadItem("gacha_logo_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
        new UnloadItem("win_info_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
        new UnloadItem("mukuro_move_pack", DataReferenceItem.Type.AssetBundle_FlashTexture, can_unload_packutil),   
        new UnloadItem("mukuro_swf_pack", DataReferenceItem.Type.AssetBundle_FlashTexture, can_unload_packutil),       
        new UnloadItem("bonus_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
		new UnloadItem("lunch_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
		new UnloadItem("ville_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
		new UnloadItem("info_unit_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),
        new UnloadItem("wep_up_swf_pack",DataReferenceItem.Type.AssetBundle_FlashTexture,can_unload_packutil),        
		new UnloadItem("kaiwa_bg01a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg01a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg02a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg02a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg03a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg03a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg04a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg04a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg05a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg05a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg05b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg05b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg05c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg05c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg05d_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg05d_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg06a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg06a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg06b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg06b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg06c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg06c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg06d_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg06d_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg07a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg07a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg08a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg08a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg09a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg09a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg10a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg10a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg10b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg10b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg11a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg11a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg12a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg12a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg12b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg12b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg13a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg13a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg13b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg13b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg13c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg13c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg14a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg14a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg15a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg15a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg15b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg15b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg15c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg15c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg16a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg16a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg17a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg17a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg18a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg18a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg19a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg19a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg20a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg20a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg20b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg20b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg20c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg20c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg20d_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg20d_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg21a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg21a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg21b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg21b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg21c_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg21c_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg21d_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg21d_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg22a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg22a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg23a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg23a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg23b_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg23b_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg24a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg24a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
		new UnloadItem("kaiwa_bg25a_pack", DataReferenceItem.Type.AssetBundle_Texture,can_unload_packutil),        
        new UnloadItem("kaiwa_bg25a_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile,can_unload_packutil),
        };

        // The table is walked in order, so each texture pack is handled before its uvlist entry
        // that follows it.
        for (int i = 0; i < unload_item_array.Length; i++)
        {
            // An entry is freed only when two things hold: its mode flag allows it, and no
            // registered DataReferenceItem still claims that name and type. With an empty
            // reference list, every flagged entry is freed.
            if ((unload_item_array[i].flag == true) &&
               (Check(unload_item_array[i].name, unload_item_array[i].type) == false))
            {
                // Every type except Common_Texture also unloads the asset found at the pack's full path
                // after its type-specific release.
                bool unload_file_path = true;

                // Common_Texture entries only drop their cached texture and skip the path unload.
                if (unload_item_array[i].type == DataReferenceItem.Type.Common_Texture)
                {
                    // Only the texture row is handled this way; the matching common_item_ico
                    // uvlist rows are typed AssetBundle_UvListFile and still go through the path
                    // unload.
                    DataReferenceResource.RemoveTexture(unload_item_array[i].name);
                    unload_file_path = false;
                }
                else if (unload_item_array[i].type == DataReferenceItem.Type.AssetBundle_Texture)
                {                    
                    // The texture chain is looked up before RemoveTexture drops its entry, so the
                    // underlying Texture2D can still be reached and passed to UnloadAsset
                    // afterwards. Swapping these two calls would leave nothing to fetch. The three
                    // boolean arguments are passed exactly as the lookup expects them here and
                    // should be kept in step with that call.
                    TextureChain texchain_null = DataReferenceResource.GetTexture(unload_item_array[i].name, false,false,true);
                                        
                    int check_remain_cout = DataReferenceResource.RemoveTexture(unload_item_array[i].name);

                    // The Texture2D object is unloaded on its own, and then the pack's path is
                    // unloaded again at the end of the loop body, because unload_file_path stays
                    // true for this type.
                    ResourceManager.Instance.UnloadAsset(TextureChain.GetTexture_2D(texchain_null));                    
                }
                else if (unload_item_array[i].type == DataReferenceItem.Type.AssetBundle_FlashTexture)
                {                    
                    // Flash textures are released from the flash manager by full path, such as
                    // "2D/Image/union_swf_pack", and not by the short name.
                    int check_remain_cout = DataReferenceResource.RemoveTexture(unload_item_array[i].name);
                    // The same 2D/Image path then also reaches ResourceManager.UnloadAsset below,
                    // so a flash pack is released through both managers.
                    FlashResourceManager.Instance.UnloadTexture(GetFullPath(unload_item_array[i].name));
                }
                else if (unload_item_array[i].type == DataReferenceItem.Type.AssetBundle_UvListFile)
                {                    
                    // Only the cached coordinate list is removed here. The asset at its path,
                    // "Layout/tex/<name>", is unloaded below.
                    int check_remain_cout =  DataReferenceResource.RemoveUvListFile(unload_item_array[i].name);
                }
                else if (unload_item_array[i].type == DataReferenceItem.Type.Resource_ViewTemplateItem)
                {
                    // The view template item is fetched once before removal, in the same way the
                    // texture chain is fetched first above.
                    DataReferenceResource.GetViewTemplateItem(unload_item_array[i].name, false,false);
                    // The path unload below also runs for this type, using whatever GetFullPath
                    // returns for the name.
                    int check_remain_cout = DataReferenceResource.RemoveViewTemplateItem(unload_item_array[i].name);
                }

                // If GetFullPath finds no mapping it returns an empty string, and that empty
                // string is what gets passed to UnloadAsset.
                if (unload_file_path == true)
                {
                    // Example: "bom_pack" and "bom_pack_uvlist" become "Layout/tex/bom_pack" and
                    // "Layout/tex/bom_pack_uvlist", while "orga_swf_pack" becomes
                    // "2D/Image/orga_swf_pack".
                    ResourceManager.Instance.UnloadAsset(GetFullPath(unload_item_array[i].name));
                }
            }
        }

        // Cache clearing runs after every pack has been released, so that nothing still being
        // unloaded is clearing its own backing data. This only happens when the caller asks for
        // it.
        if (a_clear_assetbundle_cache == true)
        {            
            AssetBundleData.SetDeleteAll(false);
        }
        
        // This runs last so that the assets released above are also dropped by Unity. It returns
        // an AsyncOperation, which is not waited on here.
        Resources.UnloadUnusedAssets();
    }
    //***************************************************************************************
    public static string GetFullPath(string a_filename)
    {
        // An explicit case wins over the suffix rules in the default branch. That is why swf packs
        // resolve to 2D/Image even though their names also end in _pack.
        switch (a_filename)
        {
                // パック※※※※※        
            case "union_swf_pack":
                // Every swf case maps the short name into 2D/Image. Without these cases, the _pack
                // suffix rule below would send the name to Layout/tex, and
                // FlashResourceManager.UnloadTexture would receive that path instead.
                return "2D/Image/union_swf_pack";
            case "orga_swf_pack":
                return "2D/Image/orga_swf_pack";
            case "gacha_logo_swf_pack":
                return "2D/Image/gacha_logo_swf_pack";
            case "win_info_swf_pack":
                return "2D/Image/win_info_swf_pack";
            case "mukuro_move_pack":
                // mukuro_move_pack has no swf in its name but is a flash texture in the unload
                // table, so it needs this case just as the swf packs do; otherwise it would
                // resolve to Layout/tex/mukuro_move_pack.
                return "2D/Image/mukuro_move_pack";
            case "mukuro_swf_pack":
                return "2D/Image/mukuro_swf_pack";
            case "bonus_swf_pack":
                return "2D/Image/bonus_swf_pack";
            case "lunch_swf_pack":
                return "2D/Image/lunch_swf_pack";
            case "ville_swf_pack":
                return "2D/Image/ville_swf_pack";
            case "info_unit_swf_pack":
                return "2D/Image/info_unit_swf_pack";
            case "wep_up_swf_pack":
                return "2D/Image/wep_up_swf_pack";
            case "kaiwa_p1_swf_pack":
                // The swf pack resolves to 2D/Image here, while kaiwa_p1_pack and
                // kaiwa_p1_pack_uvlist, which appear beside it in the unload table, resolve to
                // Layout/tex through the suffix rules.
                return "2D/Image/kaiwa_p1_swf_pack";

                //******************************************************************************
                // レイアウト

                // SHOP
            case "shop_item_layout":
                // Layout names end in _layout, which no suffix rule covers, so each one resolves
                // only through an explicit case, and the folder under Layout/layout is written out
                // by hand for each name.
                return "Layout/layout/shop/shop_item_layout";
            case "shop_mask_layout":
                return "Layout/layout/shop/shop_mask_layout";
            case "shop_item_sub_layout":
                return "Layout/layout/shop/shop_item_sub_layout";
            // ARENA
            case "arena_layout":
                // arena_layout is the only name mapped into the arena folder.
                return "Layout/layout/arena/arena_layout";

            case "trade_bg_layout":
                // The trade background, mask and sub panel layouts resolve into
                // Layout/layout/trade, together with the alert layouts that follow.
                return "Layout/layout/trade/trade_bg_layout";
            case "trade_mask_layout":
                return "Layout/layout/trade/trade_mask_layout";
            case "trade_sub_panel_layout":
                return "Layout/layout/trade/trade_sub_panel_layout";
                //alert
            case "trade_alart_on_layout":
                // Names are matched exactly, so callers must use the spelling alart exactly as
                // written in these cases.
                return "Layout/layout/trade/trade_alart_on_layout";
            case "trade_alart_off_layout":
                return "Layout/layout/trade/trade_alart_off_layout";
            case "trade_alart_win_layout":
                return "Layout/layout/trade/trade_alart_win_layout";

            //遠征
            case "travel_layout":
                // Every travel name, including the result popup names below, resolves into
                // Layout/layout/travel.
                return "Layout/layout/travel/travel_layout";
            case "travel_cover_layout":
                return "Layout/layout/travel/travel_cover_layout";
            case "travel_list_layout":
                return "Layout/layout/travel/travel_list_layout";
            // 結果ポップアップ
            case "travel_win_layout":
                return "Layout/layout/travel/travel_win_layout";
            case "travel_win_log_layout":
                return "Layout/layout/travel/travel_win_log_layout";
            case "travel_win_log_cover_layout":
                return "Layout/layout/travel/travel_win_log_cover_layout";
            case "travel_win_log_list_layout":
                return "Layout/layout/travel/travel_win_log_list_layout";
            case "travel_ef_layout":
                return "Layout/layout/travel/travel_ef_layout";

            case  "gacha2_on_layout":
                 // All gacha2 names map into the gacha2 folder, with one case for each tab button
                 // from tab1 to tab6, so a further tab name would need a case of its own.
                 return "Layout/layout/gacha2/gacha2_on_layout";
            case  "gacha2_off_layout":
                 return "Layout/layout/gacha2/gacha2_off_layout";
            case  "gacha2_btn_on_layout":
                 return "Layout/layout/gacha2/gacha2_btn_on_layout";
            case  "gacha2_btn_off_layout":
                 return "Layout/layout/gacha2/gacha2_btn_off_layout";
            case  "gacha2_bg_on_layout":
                 return "Layout/layout/gacha2/gacha2_bg_on_layout";
            case  "gacha2_bg_off_layout":
                 return "Layout/layout/gacha2/gacha2_bg_off_layout";
            case  "gacha2_att_on_layout":
                 return "Layout/layout/gacha2/gacha2_att_on_layout";
            case  "gacha2_att_off_layout":
                 return "Layout/layout/gacha2/gacha2_att_off_layout";
            case  "gacha2_sub_illust_layout":
                 return "Layout/layout/gacha2/gacha2_sub_illust_layout";
            case  "gacha2_btn_tab1_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab1_layout";
            case  "gacha2_btn_tab2_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab2_layout";
            case  "gacha2_btn_tab3_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab3_layout";
            case  "gacha2_btn_tab4_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab4_layout";
            case  "gacha2_btn_tab5_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab5_layout";
            case  "gacha2_btn_tab6_layout":
                 return "Layout/layout/gacha2/gacha2_btn_tab6_layout";
            case  "gacha2_single_rslt_on_layout":
                 return "Layout/layout/gacha2/gacha2_single_rslt_on_layout";
            case  "gacha2_single_rslt_off_layout":
                 return "Layout/layout/gacha2/gacha2_single_rslt_off_layout";
            case  "gacha2_stamp_base_on_layout":
                 return "Layout/layout/gacha2/gacha2_stamp_base_on_layout";
            case  "gacha2_stamp_base_off_layout":
                 return "Layout/layout/gacha2/gacha2_stamp_base_off_layout";
            case  "gacha2_stamp_cover_on_layout":
                 return "Layout/layout/gacha2/gacha2_stamp_cover_on_layout";
            case  "gacha2_stamp_cover_off_layout":
                 return "Layout/layout/gacha2/gacha2_stamp_cover_off_layout";
            case  "gacha2_stamp_list_layout":
                 return "Layout/layout/gacha2/gacha2_stamp_list_layout";
            case  "board_sub_top_layout":
                 // The board names do not start with union2, yet they resolve into the union2
                 // folder, so the folder cannot be derived from the name prefix.
                 return "Layout/layout/union2/board_sub_top_layout";
            case  "board_mask_list_layout":
                 return "Layout/layout/union2/board_mask_list_layout";
            case  "board_mask_dtl_layout":
                 return "Layout/layout/union2/board_mask_dtl_layout";
            case  "board_sub_res_top_layout":
                 return "Layout/layout/union2/board_sub_res_top_layout";
            case  "board_sub_res_mid_layout":
                 return "Layout/layout/union2/board_sub_res_mid_layout";
            case  "board_sub_res_btm_layout":
                 return "Layout/layout/union2/board_sub_res_btm_layout";
            case  "union2_board_layout":
                 return "Layout/layout/union2/union2_board_layout";
            case  "union2_board2_layout":
                 return "Layout/layout/union2/union2_board2_layout";
            case  "union2_pop_on_layout":
                 return "Layout/layout/union2/union2_pop_on_layout";
            case  "union2_pop_off_layout":
                 return "Layout/layout/union2/union2_pop_off_layout";
            case  "union2_mk_emblem_layout":
                 return "Layout/layout/union2/union2_mk_emblem_layout";
            case  "union2_user_dtl_layout":
                 return "Layout/layout/union2/union2_user_dtl_layout";
            case  "union2_pop_sub_layout":
                 return "Layout/layout/union2/union2_pop_sub_layout";
            case  "union2_mk_base_b_layout":
                 return "Layout/layout/union2/union2_mk_base_b_layout";
            case  "union2_member_in_layout":
                 return "Layout/layout/union2/union2_member_in_layout";
            case  "union2_member_out_layout":
                 return "Layout/layout/union2/union2_member_out_layout";
            case  "union2_menu_layout":
                 return "Layout/layout/union2/union2_menu_layout";
            case  "union2_mk_base_layout":
                 return "Layout/layout/union2/union2_mk_base_layout";
            case  "shop_zalvobex_win_layout":
                 // The shop_zalvobex names join the shop folder, the same folder as the shop_item
                 // layouts near the top of the switch.
                 return "Layout/layout/shop/shop_zalvobex_win_layout";
            case  "shop_zalvobex_on_layout":
                 return "Layout/layout/shop/shop_zalvobex_on_layout";
            case  "shop_zalvobex_off_layout":
                 return "Layout/layout/shop/shop_zalvobex_off_layout";
            case  "win_alart_bom_layout":
                 // Every win_alart name resolves into the win_alart folder, from the bom and st
                 // popups to the item-get and long text lists.
                 return "Layout/layout/win_alart/win_alart_bom_layout";
            case  "win_alart_bom2_layout":
                 return "Layout/layout/win_alart/win_alart_bom2_layout";
            case  "win_alart_st_on_layout":
                 return "Layout/layout/win_alart/win_alart_st_on_layout";
            case  "win_alart_st_off_layout":
                 return "Layout/layout/win_alart/win_alart_st_off_layout";
            case  "win_alart_item_get_base_layout":
                 return "Layout/layout/win_alart/win_alart_item_get_base_layout";
            case  "win_alart_item_get_cover_layout":
                 return "Layout/layout/win_alart/win_alart_item_get_cover_layout";
            case  "win_alart_item_get_list_layout":
                 return "Layout/layout/win_alart/win_alart_item_get_list_layout";
            case  "win_alart_item_get_list2_layout":
                 return "Layout/layout/win_alart/win_alart_item_get_list2_layout";
            case  "win_alart_long_tx_base_layout":
                 return "Layout/layout/win_alart/win_alart_long_tx_base_layout";
            case  "win_alart_long_tx_cover_layout":
                 return "Layout/layout/win_alart/win_alart_long_tx_cover_layout";
            case  "win_alart_long_tx_list_layout":
                 return "Layout/layout/win_alart/win_alart_long_tx_list_layout";
            case  "win_alart_common_m2_layout":
                 return "Layout/layout/win_alart/win_alart_common_m2_layout";
            case  "info_player_layout":
                 // info_player and the info_anm pair go to the info folder, and info_unit_layout
                 // further down goes there too.
                 return "Layout/layout/info/info_player_layout";
            case  "info_anm_on_layout":
                 return "Layout/layout/info/info_anm_on_layout";
            case  "info_anm_off_layout":
                 return "Layout/layout/info/info_anm_off_layout";
            case  "common_hd_res_ryu_layout":
                 // The common_hd names are split across two places in this switch, here and at the
                 // back and close buttons below, and both groups use the common_hd folder.
                 return "Layout/layout/common_hd/common_hd_res_ryu_layout";
            case  "common_hd_res_gold_layout":
                 return "Layout/layout/common_hd/common_hd_res_gold_layout";
            case  "common_hd_res_mtrl_layout":
                 return "Layout/layout/common_hd/common_hd_res_mtrl_layout";
            case  "common_hd_res_layout":
                 return "Layout/layout/common_hd/common_hd_res_layout";
            case  "common_hd_total_m_layout":
                 return "Layout/layout/common_hd/common_hd_total_m_layout";
            case  "common_hd_total_s_layout":
                 return "Layout/layout/common_hd/common_hd_total_s_layout";
            case  "common_hd_total_top_layout":
                 return "Layout/layout/common_hd/common_hd_total_top_layout";
            case  "common_hd_capa_layout":
                 return "Layout/layout/common_hd/common_hd_capa_layout";
            case  "src_fr_layout":
                 // src_fr_layout has a case of its own, while src_fr_pack and its uvlist resolve
                 // through the suffix rules to Layout/tex.
                 return "Layout/layout/src_fr/src_fr_layout";
            case  "gesho_sub_layout":
                 // The gesho sub, on and off layouts all resolve into the gesho folder.
                 return "Layout/layout/gesho/gesho_sub_layout";
            case  "gesho_on_layout":
                 return "Layout/layout/gesho/gesho_on_layout";
            case  "gesho_off_layout":
                 return "Layout/layout/gesho/gesho_off_layout";
            case  "common_hd_bt_back_layout":
                 return "Layout/layout/common_hd/common_hd_bt_back_layout";
            case  "common_hd_bt_close_layout":
                 return "Layout/layout/common_hd/common_hd_bt_close_layout";
            case  "common_hd_bt_close_s_layout":
                 return "Layout/layout/common_hd/common_hd_bt_close_s_layout";
            case  "bom_base_layout":
                 // The bom layouts map into the bom folder, while the bom textures in the unload
                 // table resolve to Layout/tex instead.
                 return "Layout/layout/bom/bom_base_layout";
            case  "bom_cover_layout":
                 return "Layout/layout/bom/bom_cover_layout";
            case  "bom_cover_on_layout":
                 return "Layout/layout/bom/bom_cover_on_layout";
            case  "bom_cover_off_layout":
                 return "Layout/layout/bom/bom_cover_off_layout";
            case  "bom_list_panel_layout":
                 return "Layout/layout/bom/bom_list_panel_layout";
            case  "bom_on_layout":
                 return "Layout/layout/bom/bom_on_layout";
            case  "bom_off_layout":
                 return "Layout/layout/bom/bom_off_layout";
            case  "shop_win_agre_base_layout":
                 // The shop_win layouts resolve into the same shop folder as the other shop names.
                 return "Layout/layout/shop/shop_win_agre_base_layout";
            case  "shop_win_agre_top_layout":
                 return "Layout/layout/shop/shop_win_agre_top_layout";
            case  "shop_win_sub_txbar_layout":
                 return "Layout/layout/shop/shop_win_sub_txbar_layout";
            case  "orga_layout":
                 // The orga frame, blank, select and support layouts all resolve into the orga
                 // folder.
                 return "Layout/layout/orga/orga_layout";
            case  "orga_fr_layout":
                 return "Layout/layout/orga/orga_fr_layout";
            case  "orga_fr_blank_layout":
                 return "Layout/layout/orga/orga_fr_blank_layout";
            case  "orga_fr_select_layout":
                 return "Layout/layout/orga/orga_fr_select_layout";
            case  "orga_sup_base_layout":
                 return "Layout/layout/orga/orga_sup_base_layout";
            case  "parts_sup_win_layout":
                 // parts_sup_win_layout carries no orga prefix but still resolves into the orga
                 // folder.
                 return "Layout/layout/orga/parts_sup_win_layout";
            case  "sel_unit_base_layout":
                 // sel_unit_base_layout and the names after it resolve into the sel_unit folder.
                 return "Layout/layout/sel_unit/sel_unit_base_layout";
            case  "list_sub_srch_uni_layout":
                 // list_sub_srch_uni_layout, list_mask_layout and list_sub_srch_pl_layout resolve
                 // into sel_unit, not into the list folder used by the list_* names further down.
                 return "Layout/layout/sel_unit/list_sub_srch_uni_layout";
            case  "list_mask_layout":
                 return "Layout/layout/sel_unit/list_mask_layout";
            case  "list_sub_srch_pl_layout":
                 return "Layout/layout/sel_unit/list_sub_srch_pl_layout";
            case  "sel_unit_base_mask_layout":
                 return "Layout/layout/sel_unit/sel_unit_base_mask_layout";
            case  "sel_unit_sub_chr_layout":
                 return "Layout/layout/sel_unit/sel_unit_sub_chr_layout";
            case  "sel_list_layout":
                 // Every sel_list name resolves into the sel_list folder, from the cover and slot
                 // layouts to the many sub layouts.
                 return "Layout/layout/sel_list/sel_list_layout";
            case  "sel_list_cover_layout":
                 return "Layout/layout/sel_list/sel_list_cover_layout";
            case  "sel_list_cover_all_layout":
                 return "Layout/layout/sel_list/sel_list_cover_all_layout";
            case  "sel_list_cover_friend_layout":
                 return "Layout/layout/sel_list/sel_list_cover_friend_layout";
            case  "sel_list_slot_item_layout":
                 return "Layout/layout/sel_list/sel_list_slot_item_layout";
            case  "sel_list_slot_unit_layout":
                 return "Layout/layout/sel_list/sel_list_slot_unit_layout";
            case  "sel_list_sub_layout":
                 return "Layout/layout/sel_list/sel_list_sub_layout";
            case  "sel_list_sub_all_layout":
                 return "Layout/layout/sel_list/sel_list_sub_all_layout";
            case  "sel_list_sub_orga_layout":
                 return "Layout/layout/sel_list/sel_list_sub_orga_layout";
            case  "sel_list_sub_item_layout":
                 return "Layout/layout/sel_list/sel_list_sub_item_layout";
            case  "sel_list_sub_rw_layout":
                 return "Layout/layout/sel_list/sel_list_sub_rw_layout";
            case  "sel_list_sub_sol_layout":
                 return "Layout/layout/sel_list/sel_list_sub_sol_layout";
            case  "sel_list_sub_sol_recruit_layout":
                 return "Layout/layout/sel_list/sel_list_sub_sol_recruit_layout";
            case  "sel_list_sub_friend_layout":
                 return "Layout/layout/sel_list/sel_list_sub_friend_layout";
            case  "sel_list_sub_arena_layout":
                 return "Layout/layout/sel_list/sel_list_sub_arena_layout";
            case  "sel_list_sub_wep_up_1_layout":
                 // The numbered wep_up sub layouts from 1 to 4 and the unnumbered one are separate
                 // cases, all in the sel_list folder.
                 return "Layout/layout/sel_list/sel_list_sub_wep_up_1_layout";
            case  "sel_list_sub_wep_up_2_layout":
                 return "Layout/layout/sel_list/sel_list_sub_wep_up_2_layout";
            case  "sel_list_sub_wep_up_3_layout":
                 return "Layout/layout/sel_list/sel_list_sub_wep_up_3_layout";
            case  "sel_list_sub_wep_up_4_layout":
                 return "Layout/layout/sel_list/sel_list_sub_wep_up_4_layout";
            case  "sel_list_sub_wep_up_layout":
                 return "Layout/layout/sel_list/sel_list_sub_wep_up_layout";
            case  "sel_list_sub_const_layout":
                 return "Layout/layout/sel_list/sel_list_sub_const_layout";
            case  "sel_list_slot_const_layout":
                 return "Layout/layout/sel_list/sel_list_slot_const_layout";
            case  "sel_list_slot_unit_min_layout":
                 return "Layout/layout/sel_list/sel_list_slot_unit_min_layout";
            case  "list_pl_srch_sub_layout":
                 // These list_* names resolve into the list folder, unlike the three list names
                 // mapped to sel_unit above.
                 return "Layout/layout/list/list_pl_srch_sub_layout";
            case  "list_top_pl_srch_layout":
                 return "Layout/layout/list/list_top_pl_srch_layout";
            case  "list_item_layout":
                 return "Layout/layout/list/list_item_layout";
            case  "list_top_uni_srch_layout":
                 return "Layout/layout/list/list_top_uni_srch_layout";
            case  "list_uni_srch_sub_layout":
                 return "Layout/layout/list/list_uni_srch_sub_layout";
            case  "list_top_item_layout":
                 return "Layout/layout/list/list_top_item_layout";
            case  "mail_win_top_layout":
                 // The mail window, list, body and cover layouts all resolve into the mail folder.
                 return "Layout/layout/mail/mail_win_top_layout";
            case  "mail_win_base_layout":
                return "Layout/layout/mail/mail_win_base_layout";
            case  "mail_list_top_layout":
                 return "Layout/layout/mail/mail_list_top_layout";
            case  "mail_list_sub_layout":
                 return "Layout/layout/mail/mail_list_sub_layout";
            case  "mail_list_layout":
                 return "Layout/layout/mail/mail_list_layout";
            case  "mail_body_layout":
                 return "Layout/layout/mail/mail_body_layout";
            case  "mail_sub_oneline_layout":
                return "Layout/layout/mail/mail_sub_oneline_layout";
            case  "mail_win_open_layout":
                 return "Layout/layout/mail/mail_win_open_layout";
            case  "mail_win_close_layout":
                 return "Layout/layout/mail/mail_win_close_layout";
            case  "mail_cover_open_layout":
                 return "Layout/layout/mail/mail_cover_open_layout";
            case  "mail_cover_close_layout":
                 return "Layout/layout/mail/mail_cover_close_layout";
            case  "sort_layout":
                 // sort_layout and sort_corps_layout resolve into the sort folder.
                 return "Layout/layout/sort/sort_layout";
            case  "sort_corps_layout":
                 return "Layout/layout/sort/sort_corps_layout";
            case  "quest_main_layout":
                 // The quest names and the shorter qst names both resolve into the quest folder.
                 return "Layout/layout/quest/quest_main_layout";
            case  "qst_main_panel_area_layout":
                 return "Layout/layout/quest/qst_main_panel_area_layout";
            case  "qst_mask_layout":
                 return "Layout/layout/quest/qst_mask_layout";
            case  "qst_sub_entry_bar_layout":
                 return "Layout/layout/quest/qst_sub_entry_bar_layout";
            case  "qst_sub_sub_bar_layout":
                 return "Layout/layout/quest/qst_sub_sub_bar_layout";
            case  "quest_sub_dtl_bom_layout":
                 // quest_sub_dtl_bom_layout starts with quest but resolves into sortie_dtl,
                 // together with the sortie names that follow.
                 return "Layout/layout/sortie_dtl/quest_sub_dtl_bom_layout";
            case  "sortie_dtl_mask_off_layout":
                 return "Layout/layout/sortie_dtl/sortie_dtl_mask_off_layout";
            case  "sortie_dtl_base_off_layout":
                 return "Layout/layout/sortie_dtl/sortie_dtl_base_off_layout";
            case  "sortie_sub_win_slot_layout":
                 return "Layout/layout/sortie_dtl/sortie_sub_win_slot_layout";
            case  "sortie_dtl_des_off_layout":
                 return "Layout/layout/sortie_dtl/sortie_dtl_des_off_layout";
            case  "info_unit_layout":
                 // info_unit_layout resolves into the info folder, while win_info_list_layout just
                 // below has a win_info folder of its own.
                 return "Layout/layout/info/info_unit_layout";
            case  "win_info_list_layout":
                 // win_info_list_layout is the only name mapped into the win_info folder.
                 return "Layout/layout/win_info/win_info_list_layout";

            case "kaiwa_p1_black_on_layout":
                 // The kaiwa_p1 names resolve into the kaiwa_p1 folder.
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_black_on_layout";
            case "kaiwa_p1_mes_bg_close_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_mes_bg_close_layout";
            case "kaiwa_p1_story_bg_close_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_story_bg_close_layout";
            case "kaiwa_p1_skip_btn_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_skip_btn_layout";
            case "kaiwa_p1_log_win_off_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_layout";
            case "kaiwa_p1_log_win_off_cover_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_cover_layout";
            case "kaiwa_p1_log_sub_layout":
                 return "Layout/layout/kaiwa_p1/kaiwa_p1_log_sub_layout";
            case "mes_wide_layout":
                 // mes_wide_layout and tutrial_win_close_layout carry no kaiwa prefix but still
                 // resolve into the kaiwa_p1 folder.
                 return "Layout/layout/kaiwa_p1/mes_wide_layout";
            case "tutrial_win_close_layout":
                 return "Layout/layout/kaiwa_p1/tutrial_win_close_layout";

            case "kaiwa_scene1_layout":
                 // The kaiwa scene layouts use the kaiwa folder, which is separate from kaiwa_p1.
                 return "Layout/layout/kaiwa/kaiwa_scene1_layout";
            case "kaiwa_scene1_no_bg_layout":
                 return "Layout/layout/kaiwa/kaiwa_scene1_no_bg_layout";
            case "wep_up_main_layout":
                 // The wep_up main, top and cover layouts resolve into the wep_up folder.
                 return "Layout/layout/wep_up/wep_up_main_layout";
            case "wep_up_top_layout":
                 return "Layout/layout/wep_up/wep_up_top_layout";
            case "wep_up_cover_layout":
                 return "Layout/layout/wep_up/wep_up_cover_layout";
            case "engage_target_r_layout":
                 // The engage_target pair carries no wep_up prefix but still resolves into the
                 // wep_up folder.
                 return "Layout/layout/wep_up/engage_target_r_layout";
            case "engage_target_l_layout":
                 return "Layout/layout/wep_up/engage_target_l_layout";
            case "tavern2_on_layout":
                 // The tavern2 names resolve into the tavern2 folder.
                 return "Layout/layout/tavern2/tavern2_on_layout";
            case "tavern2_sub_mask_layout":
                 return "Layout/layout/tavern2/tavern2_sub_mask_layout";
            case "corps2_layout":
                 // The corps2 names, from the rank and reward lists to the log and treasure
                 // layouts, resolve into the corps2 folder.
                 return "Layout/layout/corps2/corps2_layout";

            case "corps2_cover_layout":
                 return "Layout/layout/corps2/corps2_cover_layout";
            case "corps2_list_layout":
                 return "Layout/layout/corps2/corps2_list_layout";
            case "corps2_rank_base_layout":
                 return "Layout/layout/corps2/corps2_rank_base_layout";
            case "corps2_rank_cover_layout":
                 return "Layout/layout/corps2/corps2_rank_cover_layout";
            case "corps2_rank_list_layout":
                 return "Layout/layout/corps2/corps2_rank_list_layout";
            case "corps2_reward_list_layout":
                return "Layout/layout/corps2/corps2_reward_list_layout";
            case "corps2_reward_base_layout":
                return "Layout/layout/corps2/corps2_reward_base_layout";
            case "corps2_reward_cover_layout":
                return "Layout/layout/corps2/corps2_reward_cover_layout";
            case "corps2_reward_list_set_layout":
                return "Layout/layout/corps2/corps2_reward_list_set_layout";
            case "corps2_reward_list_bar_layout":
                 return "Layout/layout/corps2/corps2_reward_list_bar_layout";
            case "corps2_log_base_layout":
                 return "Layout/layout/corps2/corps2_log_base_layout";
            case "corps2_log_cover_layout":
                 return "Layout/layout/corps2/corps2_log_cover_layout";
            case "corps2_log_list_layout":
                 return "Layout/layout/corps2/corps2_log_list_layout";
            case "corps2_treasure_layout":
                 return "Layout/layout/corps2/corps2_treasure_layout";
            case "event_layout":
                // event_layout is the only name mapped into the event folder.
                return "Layout/layout/event/event_layout";
            case "sortie_dtl_arena_on_layout":
                // The arena versions of the sortie detail layouts share the sortie_dtl folder with
                // the other sortie names.
                return "Layout/layout/sortie_dtl/sortie_dtl_arena_on_layout";
            case "sortie_dtl_arena_off_layout":
                return "Layout/layout/sortie_dtl/sortie_dtl_arena_off_layout";

            case "corps2_rank_cover_arena_layout":
                // The arena rank and reward covers stay in the corps2 folder, next to their
                // non-arena counterparts.
                return "Layout/layout/corps2/corps2_rank_cover_arena_layout";
            case "corps2_reward_cover_arena_layout":
                return "Layout/layout/corps2/corps2_reward_cover_arena_layout";
            case "corps2_reward_list_hd_layout":
                 return "Layout/layout/corps2/corps2_reward_list_hd_layout";
            case "ach_cover_layout":
                 // The ach names resolve into the ach folder.
                 return "Layout/layout/ach/ach_cover_layout";
            case "ach_layout":
                 return "Layout/layout/ach/ach_layout";
            case "ach_base2_layout":
                 return "Layout/layout/ach/ach_base2_layout";
            case "ach_list_layout":
                 return "Layout/layout/ach/ach_list_layout";
            case "ach_list_sub_layout":
                 return "Layout/layout/ach/ach_list_sub_layout";
            case "ville_develop_in_layout":
                 // The ville develop and item-get layouts resolve into the ville folder.
                 return "Layout/layout/ville/ville_develop_in_layout";
            case "ville_develop_out_layout":
                 return "Layout/layout/ville/ville_develop_out_layout";
            case "ville_item_get_layout":
                 return "Layout/layout/ville/ville_item_get_layout";
            case "ville_item_get_list_layout":
                 return "Layout/layout/ville/ville_item_get_list_layout";

                //******************************************************************************


            default:
                // The regex match is case-sensitive and anchored at the end. Passing null here
                // makes Regex.IsMatch throw ArgumentNullException, because a null switch value
                // lands in this default branch.
                if (System.Text.RegularExpressions.Regex.IsMatch(a_filename, ".*_pack_uvlist$") == true)
                {
                    // A *_pack_uvlist name never ends in _pack, so it could not pass the second
                    // test. Both branches give the same Layout/tex prefix, for example
                    // "inn_pack_uvlist" becomes "Layout/tex/inn_pack_uvlist".
                    return "Layout/tex/" + a_filename;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(a_filename, ".*_pack$") == true)
                {
                    // Example: "common_item_ico_1_pack" becomes
                    // "Layout/tex/common_item_ico_1_pack", although the unload table never uses
                    // that path, because its row is typed Common_Texture.
                    return "Layout/tex/" + a_filename;
                }
                // A name matching neither suffix, for example "foo_layout" when it is not listed
                // above, falls out of the switch and gets the empty string.
                break;
        }

        // Callers receive an empty string, not null, for unknown names.
        return string.Empty;
    }
}
