/// <summary>
/// Requests the arena event list and writes the result into ComUser.GetParamArena(). On success it
/// first resets m_Is_Exist to false and m_UsePoint to 0. For each rank event with an id of 0 or
/// more, it sets m_Is_Exist to true and m_UsePoint to that event's useArenaPoint, or to 0 if the
/// event's end date is at or before the server clock. A later qualifying entry overwrites an
/// earlier one. Any arrival event with an id of 0 or more also sets m_Is_Exist to true but leaves
/// points unchanged. Errors and failures change nothing.
/// </summary>
public class VillageHomeNetGetArenaList : NetBase
{
    public VillageHomeNetGetArenaList()
    {

    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Arena/getArenaEventList");
    }

    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
        ComUser.GetParamArena().m_Is_Exist = false;
        ComUser.GetParamArena().m_UsePoint = 0;
        LitJson.JsonData json_rank = LayoutDataTool.Json_GetItem(jdata, "rankEventList");
        if (json_rank != null)
        {
            for (int i = 0; i < json_rank.Count; i++)
            {
                LitJson.JsonData json_data = json_rank[i];
                if (json_data != null)
                {
                    long rank_event_id = LayoutDataTool.Json_GetLongValue(json_data, "rankEventId");
                    long use_point = LayoutDataTool.Json_GetLongValue(json_data, "useArenaPoint");
                    long end_date = LayoutDataTool.Json_GetDateValue(json_data, "rankEndDt");
                    long server_now_date = ComUpdate.Instance.GetServerClockLong();
                    if (end_date <= server_now_date)
                    {
                        use_point = 0;
                    }

                    if (rank_event_id >= 0)
                    {
                        ComUser.GetParamArena().m_Is_Exist = true;
                        ComUser.GetParamArena().m_UsePoint = use_point;
                    }
                }
            }
        }

        LitJson.JsonData json_arr = LayoutDataTool.Json_GetItem(jdata, "arrivalEventList");
        if (json_arr != null)
        {
            for (int i = 0; i < json_arr.Count; i++)
            {
                LitJson.JsonData json_data = json_arr[i];
                if (json_data != null)
                {
                    long arr_event_id = LayoutDataTool.Json_GetLongValue(json_data, "arrivalEventId");
                    if (arr_event_id >= 0)
                    {
                        ComUser.GetParamArena().m_Is_Exist = true;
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
