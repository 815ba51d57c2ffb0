/*
 * Fetches the banner list and feeds it into a VillageHomeBannerDataManager. On success each array
 * entry becomes a new VillageHomeBannerData. Numeric fields arrive as strings and are parsed, and
 * dates go through UtilClock.ConvDateTime. All entries are queued with AddRequest, and then Merge
 * updates the manager's displayed set. If bannerList is absent, nothing changes; the error and
 * failure handlers do nothing. SetBannerManager can redirect later responses to another manager.
 */
using System.Collections.Generic;

//===============================
// バナー情報要求クラス
//===============================
public class VillageHomeNetGetBannerList : NetBase
{
    /// <summary>
    /// Must refer to a manager before a success response arrives, since DoDidSuccess calls it.
    /// </summary>
    private VillageHomeBannerDataManager m_BannerMgr;           // バナー情報マネージャクラスクラスへの参照

	//===============================
	// コンストラクタ
	//===============================
	public VillageHomeNetGetBannerList(VillageHomeBannerDataManager banner_mgr)
	{
        m_BannerMgr = banner_mgr;
	}

    //===============================
    // バナーマネージャクラスを差し替える
    //===============================
    public void SetBannerManager(VillageHomeBannerDataManager banner_mgr)
    {
        m_BannerMgr = banner_mgr;
    }

	//=============================================================
	//リクエスト作成
	//=============================================================
	protected override void DoRequest(params object[] args)
	{
        //url指定
		SetAction(HttpAdrData.GetCommonUrl() + "home/getBannerList");		
	}
	
	//=============================================================
	//成功
	//============================================================= 
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
        LitJson.JsonData json = NetUtil.GetJsonArray(jdata, "bannerList");
        if (json != null)
        {
            int num = json.Count;
            List<VillageHomeBannerData> buff = new List<VillageHomeBannerData>();
            for (int i = 0; i < num; i++)
            {
                VillageHomeBannerData data = new VillageHomeBannerData();
                string date;

                // int.Parse throws on text that is not an integer, which abandons the whole
                // response before any banner reaches the manager.
                int id = int.Parse(NetUtil.GetJsonString(json[i], "bannerId"));
                int imgid = int.Parse(NetUtil.GetJsonString(json[i], "imageId"));
                string ol = NetUtil.GetJsonString(json[i], "outline");
                string ct = NetUtil.GetJsonString(json[i], "content");
                date = NetUtil.GetJsonString(json[i], "startDt");
                long srt = UtilClock.ConvDateTime(date);
                date = NetUtil.GetJsonString(json[i], "endDt");
                long end = UtilClock.ConvDateTime(date);
                int act = int.Parse(NetUtil.GetJsonString(json[i], "tranType"));
                string lnk = NetUtil.GetJsonString(json[i], "link");

                data.SetParam(id, imgid, lnk, ol, ct, srt, end, act);
                // Banners are buffered in response order.
                AddListBannerData(ref buff, data, (int)VillageHomeBannerData.eAction.NUM);
            }
            // Because each banner goes through AddRequest, duplicate IDs within one response keep
            // the first entry.
            AddBannerManager(buff);
            // Merge runs with removal on, so banners missing from this response disappear; an
            // empty bannerList array clears every displayed banner.
            m_BannerMgr.Merge();
        }
	}

    //=================================================================
    //リストに情報を差し込む
    //=================================================================
    private void AddListBannerData(ref List<VillageHomeBannerData> list, VillageHomeBannerData data, int max)
    {
        list.Add(data);
    }

    //=================================================================
    //リストの情報をマネージャクラスに登録する
    //=================================================================
    private void AddBannerManager(List<VillageHomeBannerData> list)
    {
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                m_BannerMgr.AddRequest(list[i]);
            }
        }
    }

    //===============================
    // リクエスト時の時刻比較クラス
    //===============================
    private class VillageBannerComparer : IComparer<VillageHomeBannerData>
    {
        /// <summary>
        /// Orders by StartDate, then by ID, and places nulls last.
        /// </summary>
        public int Compare(VillageHomeBannerData a, VillageHomeBannerData b)
        {
            if (a == null && b == null)
            {
                return 0;
            }
            if (a == null)
            {
                return 1;
            }
            if (b == null)
            {
                return -1;
            }
            if (a.StartDate - b.StartDate != 0)
            {
                // For example, start dates of 100 and 40 give 60, which places a after b.
                return (int)(a.StartDate - b.StartDate);
            }
            // Equal start dates fall back to ID order, e.g. IDs 5 and 3 give 2, which places 5
            // after 3.
            return a.ID - b.ID;
        }
    }

	//=============================================================
	//エラー
	//============================================================= 	
	protected override void DoDidError(LitJson.JsonData jdata)
	{
		
	}
	
	//=============================================================
	//失敗
	//============================================================= 
	protected override void DoDidFailure()
	{

	}
}
