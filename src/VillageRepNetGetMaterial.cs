/*
 * Builds the village material acquisition request; its two integer arguments are packed into one
 * "point" parameter.
 */
using LitJson;
/**
 * 重鍛冶　抽出/加工
 */
public class VillageRepNetGetMaterial : NetBase {

	VillageMain                 m_Parent;
	VillageRepDevMain m_RepDevMain;

	public VillageRepNetGetMaterial( VillageMain parent , VillageRepDevMain div_main ){
		m_Parent     = parent;
		m_RepDevMain = div_main;
	}

    protected override void DoRequest(params object[] args)
	{

		// アクションを設定
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestGetAcquireMaterial" );

		// Each argument is zero-padded to two digits and the two are joined, so arguments 3 and 12
		// give "0312".
		string vw = ((int)args[0]).ToString("D2");
		vw += ((int)args[1]).ToString("D2");
		AddParam("point", vw);

	}

    protected override void DoDidSuccess(JsonData jdata)
	{
	}

    protected override void DoDidError(JsonData jdata)
	{
	}

    protected override void DoDidFailure()
	{
	}

}
