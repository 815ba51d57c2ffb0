/*
 * Fetches the tutorials the server has recorded and passes each id in "tutorialList" to
 * ComTutorial.SetTutoClearFg2, with 0 as the second argument. The request carries no parameters of
 * its own.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// チュートリアル達成済み取得
/// </summary>
public class ComNetGetTutorialList : NetBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ComNetGetTutorialList()
        : base()
    {
    }

    /// <summary>
    /// データ取得
    /// </summary>
    /// <param name="args">不要</param>
    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "user/getTutorialList");
    }

    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        RequestJson.JsonData json_list;

        json_list = NetUtil.GetJsonArray(jdata, "tutorialList");
        if (json_list != null) {
            for (int cnt = 0; cnt < json_list.Count; cnt++) {
                // A missing or non-numeric tutorialId throws, and later entries are not processed.
                int tuto_id = int.Parse(NetUtil.GetJsonString(json_list[cnt], "tutorialId", null));
                // Negative ids are skipped, and a response without the list changes nothing.
                if (tuto_id >= 0) {
                    ComTutorial.SetTutoClearFg2(tuto_id, 0);
                }
            }
        }
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
