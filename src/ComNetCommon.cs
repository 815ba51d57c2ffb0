/*
 * Copies server JSON data into the shared ComUser state and the village map. GetMaterial and
 * GetItem refresh resource counts and owned items. GetFacilityList clears the first 50
 * construction slots and the work list, then registers every facility with ComUser. It paints
 * placed facilities onto map tiles and collects the ones under construction into a temporary
 * DEVBLD_LIST array. Only after map.SetupGroup does it copy those records into c_data and c_work
 * and run ChkDevStatAll. GetDevelopmentList turns each listed point into developed plain ground
 * and updates the map-check lists.
 */
using System.Collections.Generic;
using LitJson;

//. 共通通信
public static class ComNetCommon {
    //. 素材一覧取得
    public static void GetMaterial(JsonData dt1) {
        // Only keys that pass ChkJsonArray are parsed, so a resource missing from the response
        // keeps its previous ComUser value.
        if (NetUtil.ChkJsonArray(dt1, "funds")) { ComUser.MoneyRest = int.Parse(NetUtil.GetJsonString(dt1, "funds", null)); }
        if (NetUtil.ChkJsonArray(dt1, "material")) { ComUser.MaterialRest = int.Parse(NetUtil.GetJsonString(dt1, "material", null)); }
        if (NetUtil.ChkJsonArray(dt1, "magicStone")) { ComUser.MagStoneRest = int.Parse(NetUtil.GetJsonString(dt1, "magicStone", null)); }
        if (NetUtil.ChkJsonArray(dt1, "blackDragonScale")) { ComUser.BlackStoneRest = int.Parse(NetUtil.GetJsonString(dt1, "blackDragonScale", null)); }
    }

    //. 所持アイテム取得
    public static void GetItem(JsonData dt1) {
        // Owned items are cleared first, so the response replaces the item table rather than
        // merging into it.
        ComUser.SetOwnerItemClear();
        for (int i = 0; i < dt1.Count; i++) {
            int item = int.Parse(NetUtil.GetJsonString(dt1[i], "itemId", null));
            int num = int.Parse(NetUtil.GetJsonString(dt1[i], "count", null));
            ComUser.SetItemData(item, num);
        }
    }

    //. 進行中建築物取得
    public static void GetDevelopBuild(VillageMapConst[] c_data, JsonData dt1) {
    }

    //. 施設一覧取得
    public static void GetFacilityList(VillageMapData map, VillageMapConst[] c_data, List<VillageMapConst> c_work, JsonData dt1) {
        
        // A null or empty list returns at once and leaves ComUser, the map, c_data and c_work as
        // they were.
        if (dt1 != null && dt1.Count > 0)
        {
            ComUser.SetOwnerFacClear();

            JsonData list;
            string time_str;
            int x, y;
            int i, j;
            int minx, miny;

            // The caller must pass a c_data array with at least 50 entries, because these slots
            // are reset by index before any are refilled.
            for (i = 0; i < 50; i++) c_data[i].SetClear();
            c_work.Clear();

            int bld_cnt = 0;
            int kind, stat, level;
            int fg_complete;
            long fac_id, time;
            int placement_fg;
            // There is at most one construction record per facility, so the array is sized to the
            // facility count and filled from index 0 via bld_cnt.
            ComNetCommon.DEVBLD_LIST[] d_list = new ComNetCommon.DEVBLD_LIST[dt1.Count];

            // 施設一覧データ解析
            for (i = 0; i < dt1.Count; i++)
            {
                // 100 is a "no point yet" marker; points (5,7) and (6,7) would leave minx 5 and
                // miny 7, the corner used as the construction anchor.
                minx = miny = 100;
                d_list[i].set = false;
                fac_id = long.Parse(NetUtil.GetJsonString(dt1[i], "userFacilityId", null));
                kind = int.Parse(NetUtil.GetJsonString(dt1[i], "terrainFacilityId", null));
                level = int.Parse(NetUtil.GetJsonString(dt1[i], "terrainFacilityLevel", null));
                placement_fg = int.Parse(NetUtil.GetJsonString(dt1[i], "facilityPlacement", null)); // 1 - placed/ 2 - move to storage
                // The ComUser facility slot i matches entry i of the response.
                ComUser.GetOwnerFac(i).SetData(fac_id, kind, level, placement_fg);
                ComUser.AddFacNum(); // 施設数加算

                if (placement_fg == 1)
                { 
                    list = NetUtil.GetJsonArray(dt1[i], "pointList");
                    if (list != null && list.Count > 0)
                    {
                        for (j = 0; j < list.Count; j++)
                        {
                            x = int.Parse(NetUtil.GetJsonString(list[j], "pointX", null));
                            y = int.Parse(NetUtil.GetJsonString(list[j], "pointY", null));
                            // Skipped points neither mark the map nor lower minx/miny.
                            if (x >= map.MapSizeX || y >= map.MapSizeY) continue;
                            map.SetBuildKind(x, y, (eBuildKind)kind, level, fac_id);
                            VillageMapCheck.Instance.AddUpdateList(x, y);
                            if (minx > x) minx = x;
                            if (miny > y) miny = y;
                        }
                    }
                    // If no point was recorded, the status fields are not read and no construction
                    // record is made.
                    if (minx != 100 && miny != 100)
                    {   // １つでも施設がある場合、建設中かチェック
                        stat = int.Parse(NetUtil.GetJsonString(dt1[i], "status", null));
                        if (stat > 0)
                        {   // 建設中
                            fg_complete = int.Parse(NetUtil.GetJsonString(dt1[i], "noticeStatus", null));
                            if (stat == 3)
                            {   // 施設撤去中は通常の仮想施設を埋め立て平地に戻す
                                ComUser.GetOwnerFac(i).SetData(fac_id, kind, level, 0);
                            }
                            time_str = NetUtil.GetJsonString(dt1[i], "completeDt", null);
                            time = UtilClock.ConvDateTime(time_str, 0);
                            d_list[bld_cnt].x = minx;
                            d_list[bld_cnt].y = miny;
                            d_list[bld_cnt].kind = (eBuildKind)kind;
                            d_list[bld_cnt].stat = stat;
                            d_list[bld_cnt].fac_id = fac_id;
                            // With status 2 the record stores level+1, so level 3 is recorded as
                            // 4; any other status keeps the level.
                            d_list[bld_cnt].level = (stat == 2) ? level + 1 : level;
                            d_list[bld_cnt].time = time;
                            d_list[bld_cnt].comp = (fg_complete == 1);
                            d_list[bld_cnt].set = true;
                            bld_cnt++;
                        }
                    }
                }
                // 城の施設レベルを入れておく
                if (kind == 18) // 城
                {
                    // Kinds 18 and 71 both write SymbolLevel, so when both appear, the later entry
                    // in the response decides the value.
                    ComUser.SymbolLevel = level;
                }
                else if (kind == 71)
                {   // シンボル
                    ComUser.SymbolLevel = level;
                }

                // 建物の属性チェック
                int attr = int.Parse(NetUtil.GetJsonString(dt1[i], "terrainFacilityKind", null));
            }
            // 建設中を施設情報に設定する
            map.SetupGroup();
            // bld_cnt is reused as the write index into c_data, so records marked set are packed
            // from slot 0; c_work receives the same objects in the same order.
            bld_cnt = 0;
            for (i = 0; i < d_list.Length; i++) {
                if (d_list[i].set) {
                    DEVBLD_LIST tmp = d_list[i];
                    c_data[bld_cnt++].SetDevelopBuildStart(tmp.x, tmp.y, tmp.kind, tmp.stat, tmp.fac_id, tmp.level, tmp.time, tmp.comp, null);
                    c_work.Add(c_data[bld_cnt-1]);
                }
            }
 			// d_list.Length equals dt1.Count, which is non-zero here, so ChkDevStatAll runs once
 			// every facility has been placed and attached.
 			if ( d_list.Length > 0 ) {
	        	map.ChkDevStatAll();
            }
        }
    }

    //. 施設一覧取得（開発済）※仮想施設に対しての平地を抑制
    public static void GetDevelopmentList(VillageMapData map, JsonData dt1) {
        if (dt1 != null && dt1.Count > 0)
        {
            int x, y;
            int i;

            for (i = 0; i < dt1.Count; i++)
            {
                x = int.Parse(NetUtil.GetJsonString(dt1[i], "pointX", null));
                y = int.Parse(NetUtil.GetJsonString(dt1[i], "pointY", null));
                // Each listed point becomes PLAIN level 1 with facility id -1, is flagged as
                // developed, is queued for a map update and is removed from the develop-enable
                // list.
                map.SetBuildKind(x, y, eBuildKind.PLAIN, 1, -1);
                map.SetDevelopFg(x, y, true);
                VillageMapCheck.Instance.AddUpdateList(x, y);
                VillageMapCheck.Instance.DelDevEnableList(x, y);
            }
        }
    }

    /// <summary>
    /// One construction record; set stays false (the struct default) for unused entries, so the
    /// copy loop can skip them.
    /// </summary>
    public struct DEVBLD_LIST {
        public int x;
        public int y;
        public eBuildKind kind;
        public int stat;
        public long fac_id;
        public int level;
        public long time;
        public bool comp;
        public bool set;
    }
}
