/*
 * Reports one completed tutorial to the server.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// チュートリアル達成済み送信
/// </summary>
public class ComNetSetTutorialList : NetBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ComNetSetTutorialList()
        : base()
    {
    }

    /// <summary>
    /// 汎用
    /// </summary>
    /// <param name="args">パラム</param>
    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "user/editTutorialData");
        // args[0] is a boxed int index into TutoData.m_TutoIdTbl. The id stored at that index is
        // sent, not the index itself, and an index outside the table throws.
        int tuto_id = TutoData.m_TutoIdTbl[(int)args[0]];
        AddParam("tutorialId", tuto_id.ToString());
    }

    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
