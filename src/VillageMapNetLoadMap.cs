/*
 * Loads the village map from the server into the parent's development and construction map data.
 * It stores both map numbers on ComUser, then clears each map's build kinds and reloads that map's
 * default layout. Last, it fills facilities and developments from the reply's lists.
 */
using LitJson;

public class VillageMapNetLoadMap : NetBase
{
	private VillageMain m_Parent;

	public VillageMapNetLoadMap(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "village/getVillageMap");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		VillageMapData devMapData = m_Parent.MapMain.MapDataDevelop;
		VillageMapData conMapData = m_Parent.MapMain.MapDataConst;

		ComUser.VillageMapNo = int.Parse(NetUtil.GetJsonString(jdata, "mapNo"));
		ComUser.FacilityMapNo = int.Parse(NetUtil.GetJsonString(jdata, "facilityMapNo"));

		// Clearing runs before the default layouts and the server lists are applied, so nothing
		// from an earlier load survives; a null map is skipped at every step.
		if (devMapData != null)
		{
			devMapData.SetBuildKindClearAll();
		}

		if (conMapData != null)
		{
			conMapData.SetBuildKindClearAll();
		}



		if (devMapData != null)
		{
			devMapData.GetDefMapData(ComUser.VillageMapNo);
		}

		if (conMapData != null)
		{
			conMapData.GetDefFacMapData(ComUser.FacilityMapNo);
		}

		if (conMapData != null)
		{
			ComNetCommon.GetFacilityList(conMapData, m_Parent.MapMain.MapContConst.ConstData, m_Parent.MapMain.MapContConst.ConstWorkData, NetUtil.GetJsonArray(jdata, "facilityList"));
		}

		if (devMapData != null)
		{
			ComNetCommon.GetDevelopmentList(devMapData, NetUtil.GetJsonArray(jdata, "developmentList"));
		}
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
