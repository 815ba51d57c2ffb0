/// <summary>
/// Requests the gacha list and rebuilds ComUser.GetParamGacha() from it. The collection is cleared
/// first, and then "gachaList" and "itemGachaList" are read in that order, so regular entries come
/// before item gachas. For each entry, an initUseKbn of "1" selects initItemCount and
/// initMagicStoneCount, and any other value selects itemCount1 and magicStoneCount1. Counts and
/// itemId that are zero or negative are stored as -1; for example, a magicStoneCount1 of 0 becomes
/// -1. Null entries and missing lists are skipped. Errors and failures leave the previous list
/// unchanged.
/// </summary>
public class VillageHomeNetGetGachaList : NetBase
{
    public VillageHomeNetGetGachaList()
    {

    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Gacha/getGachaList");
    }

    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
        ComUser.GetParamGacha().Clear();
        for (int lop = 0; lop < 2; lop++)
        {
            //"gachaList"
            LitJson.JsonData json_gacha = null;
            if (lop == 0)
            {
                json_gacha = LayoutDataTool.Json_GetItem(jdata, "gachaList");
            }
            //"itemGachaList"
            else if (lop == 1)
            {
                json_gacha = LayoutDataTool.Json_GetItem(jdata, "itemGachaList");
            }
            if (json_gacha != null)
            {
                for (int i = 0; i < json_gacha.Count; i++)
                {
                    LitJson.JsonData json_data = json_gacha[i];
                    if (json_data != null)
                    {
                        ParamGacha cParamGacha = new ParamGacha();
                        cParamGacha.m_Count_Item = -1;
                        cParamGacha.m_Count_MagicStone = -1;
                        cParamGacha.m_ItemId = -1;
                        if (LayoutDataTool.Json_GetStringValue(json_data, "initUseKbn") == "1")
                        {
                            cParamGacha.m_Count_Item = LayoutDataTool.Json_GetIntValue(json_data, "initItemCount");
                            if (cParamGacha.m_Count_Item <= 0)
                            {
                                cParamGacha.m_Count_Item = -1;
                            }
                            cParamGacha.m_Count_MagicStone = LayoutDataTool.Json_GetIntValue(json_data, "initMagicStoneCount");
                            if (cParamGacha.m_Count_MagicStone <= 0)
                            {
                                cParamGacha.m_Count_MagicStone = -1;
                            }
                        }
                        else
                        {
                            cParamGacha.m_Count_Item = LayoutDataTool.Json_GetIntValue(json_data, "itemCount1");
                            if (cParamGacha.m_Count_Item <= 0)
                            {
                                cParamGacha.m_Count_Item = -1;
                            }
                            cParamGacha.m_Count_MagicStone = LayoutDataTool.Json_GetIntValue(json_data, "magicStoneCount1");
                            if (cParamGacha.m_Count_MagicStone <= 0)
                            {
                                cParamGacha.m_Count_MagicStone = -1;
                            }
                        }
                        cParamGacha.m_ItemId = LayoutDataTool.Json_GetIntValue(json_data, "itemId");
                        if (cParamGacha.m_ItemId <= 0)
                        {
                            cParamGacha.m_ItemId = -1;
                        }
                        ComUser.GetParamGacha().Add(cParamGacha);
                    }
                }
            }
        }
    }

    protected override void DoDidError(LitJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
