/*
 * Asks the server to evolve one weapon and keeps the owner id and funds it returns. DoRequest
 * resets both results before sending, so after an error or failure, whose handlers leave them
 * alone, WepOwnerId stays -1 and Funds stays 0.
 */
using System.Xml.Serialization;
using System.Linq.Expressions;

///------------------------------------------------------------
/// <summary>
/// 鍛冶屋⇒強化⇒装備強化⇒鍛造・進化
///  ---module cmm_weapon_006---
///  //武器強化
///  ---------------------------
/// </summary>
///------------------------------------------------------------
public class VillageEnhanceNetEvo : NetBase
{
	public VillageEnhanceNetEvo()
	{
	}
	protected override void DoRequest(params object[] args)
	{
		// args[0] must be a boxed long; unboxing a boxed int here throws InvalidCastException.
		long wepUpId = (long)args[0];

		SetAction(HttpAdrData.GetCommonUrl() + "weapon/weaponEvolution");
		AddParam("baseWeaponId", wepUpId);
		AddParam("evolutionPoint", "1");

		m_WepOwnerId = -1;
		m_Funds = 0;
	}
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		// long.Parse and int.Parse throw FormatException if the returned text is not a number.
		m_WepOwnerId = long.Parse(NetUtil.GetJsonString(jdata, "id"));
		m_Funds = int.Parse(NetUtil.GetJsonString(jdata, "funds"));
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}


	private int m_Funds;
	private long m_WepOwnerId = -1;
	public long WepOwnerId
	{
		get { return m_WepOwnerId; }
		set { m_WepOwnerId = value; }
	}
	public int Funds
	{
		get { return m_Funds; }
	}
}
