/*
 * Reads "questChangeStatus" from the server and turns it into the flag
 * ComUser.QuestData.NewUpdateFg.
 */
using LitJson;

public class ComNetQuestGetChangeStatus : NetBase
{
    public ComNetQuestGetChangeStatus()
        : base()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Quest/getQuestChangeStatus");
    }

    protected override void DoDidSuccess(JsonData jdata)
    {
        int chk;
        chk = int.Parse(NetUtil.GetJsonString(jdata, "questChangeStatus", null));
        // Only 0 clears the flag; any other number, negative ones included, sets it, e.g. 3 gives
        // true.
        if (chk == 0) {
            ComUser.QuestData.NewUpdateFg = false;
        }
        else {
            ComUser.QuestData.NewUpdateFg = true;
        }
    }

    protected override void DoDidError(JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
