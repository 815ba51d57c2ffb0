/*
 * Wraps the village map's facility actions as NetBase requests against "village/..." endpoints.
 * Each DoRequest unboxes its positional args with exact casts, so the boxed types must match. Grid
 * positions are sent as one string made of two zero-padded numbers. On success the handlers pass
 * returned material data to ComNetCommon.GetMaterial and store the remaining work points (and, for
 * direct completion, magic stones) in ComUser. The build request also rebuilds the facility list
 * inside the map data of the VillageMain given to its constructor.
 */
using UnityEngine;

/// <summary>
/// 村 マップ　施設　建設申請.
/// </summary>
public class VillageFacNetReqBuild : NetBase
{
	//--------------------------------------
	// [requestConstruction]
	// 引数 0:地形施設マスターID
	// 引数 1:座標X
	// 引数 2:座標Y
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	/// <summary>
	/// The parent supplies the map data, constant data and construction work data that the success
	/// handler rewrites.
	/// </summary>
	public VillageFacNetReqBuild(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestConstruction");

        //--------------------------
        // 座標.

        string pos = ((int)args[1]).ToString("D2");	// X
        // X comes first, then Y, each padded to two digits, so X=3, Y=12 becomes "0312". Args are:
        // facility master id, X, Y, all boxed ints.
        pos += ((int)args[2]).ToString("D2");		// Y
        AddParam("point", pos);
        
        //--------------------------
        // 施設ID.
    	
		AddParam("terrainFacilityId", ((int)args[0]).ToString());
	}

	/// <summary>
	/// Updates run in a fixed order: materials, then work points, then the facility list. If
	/// int.Parse throws on the work point text, the facility list is not refreshed, but the
	/// materials are already updated.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//---------------------------------------
		// ゲーム用データの更新.
		
		// 素材.
		ComNetCommon.GetMaterial(NetUtil.GetJsonObject(jdata, "material"));
		
		// 作業力の残量.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));
		
		// 施設リスト.
		ComNetCommon.GetFacilityList(m_Parent.MapMain.MapData, m_Parent.MapMain.ConstData, m_Parent.MapMain.MapContConst.ConstWorkData, NetUtil.GetJsonArray(jdata, "facilityList"));
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　建築依頼 キャンセル.
/// </summary>
public class VillageFacNetReqCancel : NetBase
{
	//--------------------------------------
	// [requestCancel]
	// 引数 0:ユーザ施設ID
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	public VillageFacNetReqCancel(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestCancel");
    	
		// args[0] is the user facility id and must be a boxed long. On success only work points
		// and materials are refreshed.
		AddParam("userFacilityId", ((long)args[0]).ToString());
	}

	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//---------------------------------------
		// ゲーム用データの更新.
		
		// 作業力の残量.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));
		
		// 素材.
		ComNetCommon.GetMaterial(NetUtil.GetJsonObject(jdata, "material"));
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　完成通知要求.
/// </summary>
public class VillageFacNetReqComplete : NetBase
{
	//--------------------------------------
	// [requestCompleteNotice]
	// 引数 0:ユーザ施設ID
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	public VillageFacNetReqComplete(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestCompleteNotice");
    	
		AddParam("userFacilityId", ((long)args[0]).ToString());
	}

	/// <summary>
	/// Only the remaining work points are taken from the response.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		// 作業力の残量.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　直接完成.
/// </summary>
public class VillageFacNetReqDirectComp : NetBase
{
	//--------------------------------------
	// [requestDirectComplete]
	// 引数 0:ユーザ施設ID
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	public VillageFacNetReqDirectComp(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestDirectComplete");
    	
		string id = ((long)args[0]).ToString();
		AddParam("userFacilityId", id);
	}

	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//-------------------------------
		// 残量の更新.

		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));
        // Work points are always replaced. The magic stone balance is overwritten only when
        // NetUtil.ChkJsonArray reports a "magicStone" entry; otherwise ComUser.MagStoneRest keeps
        // its previous value.
        if(NetUtil.ChkJsonArray(jdata, "magicStone"))
			ComUser.MagStoneRest = int.Parse(NetUtil.GetJsonString(jdata, "magicStone", null));
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　レベルアップ要求.
/// </summary>
public class VillageFacNetReqLevelUp : NetBase
{
	//--------------------------------------
	// [requestFacilityLevelUp]
	// 引数 0:ユーザ施設ID
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	public VillageFacNetReqLevelUp(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestFacilityLevelUp");
    	
		AddParam("userFacilityId", ((long)args[0]).ToString());
	}

	/// <summary>
	/// Refreshes materials first and then work points; the facility list is not rebuilt here.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//---------------------------------------
		// ゲーム用データの更新.
		
		// 素材.
		ComNetCommon.GetMaterial(NetUtil.GetJsonObject(jdata, "material"));
		
		// 作業力の残量.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));

		int consLv = int.Parse(NetUtil.GetJsonString(jdata, "terrainFacilityLevel", null));
		int status = int.Parse(NetUtil.GetJsonString(jdata, "status", null));
		string status_time = NetUtil.GetJsonString(jdata, "completeDt", null);
		long time_rest = UtilClock.ConvDateTime(status_time);
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}




/// <summary>
/// 村 マップ　施設　移動要求.
/// </summary>
public class VillageFacNetReqMove : NetBase
{
	//--------------------------------------
	// [requestFacilityMove]
	// 引数 0:ユーザ施設ID
	// 引数 1:位置X
	// 引数 2:位置Y
	// 引数 3:施設ID
	// 引数 4:回転　左周り true、右周り　false
	//--------------------------------------
    
	private VillageMain		m_Parent = null;

	public VillageFacNetReqMove(VillageMain parent)
	{
		m_Parent = parent;
	}

	/// <summary>
	/// The args order differs from the order in which parameters are sent. args[0] is the user
	/// facility id (long), args[1] and args[2] are destination X and Y (int), args[3] is the
	/// terrain facility master id (int) and args[4] is the rotation direction (bool).
	/// </summary>
	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestFacilityMove");

		// [01]施設ID.
		AddParam("userFacilityId", ((long)args[0]).ToString());

		// [04]座標.
		string pos = ((int)args[1]).ToString("D2");	// X
        // Uses the same packing as the other positions, so X=5, Y=0 becomes "0500".
        pos += ((int)args[2]).ToString("D2");		// Y
		AddParam("destination", pos);

		// true is sent as the text "1" and false as "0".
		if((bool)args[4])
		{
			AddParam("rotation",((short)1).ToString());
		}
		else
		{
			AddParam("rotation",((short)0).ToString());
		}

		// 地形マスターID
    	AddParam("terrainFacilityId", ((int)args[3]).ToString());
	}

	/// <summary>
	/// The response is not read, so nothing local changes on success.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{

	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　配置確定要求.
/// </summary>
public class VillageFacNetReqPlacement : NetBase
{
	//--------------------------------------
	// [requestFacilityDeployment]
	// 引数 0:位置X
	// 引数 1:位置Y
	// 引数 2:ユーザ施設ID
	//--------------------------------------
	
	private VillageMain		m_Parent = null;

	// 後で反映させるためのデータ.
	private long	m_FacId	 = -1;
	/// <summary>
	/// Copies of the last DoRequest arguments; each stays -1 until a request has been built.
	/// </summary>
	private int		m_PosX	 = -1;
	private int		m_PosY	 = -1;


	public VillageFacNetReqPlacement(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestFacilityDeployment");

        //--------------------------
        // 座標.
        
        string pos = ((int)args[0]).ToString("D2");	// X
        // Unlike the other requests here, placement takes X and Y first and the user facility id
        // (a boxed long) third.
        pos += ((int)args[1]).ToString("D2");		// Y
        AddParam("point", pos);

		//--------------------------
		// [01]施設ID.
        
		string facid = ((long)args[2]).ToString();
		AddParam("userFacilityId", facid);

		// 施設ID保存.
		m_PosX = (int)args[0];
		// These are assigned only after the parameters are added, so a failed cast above leaves
		// the previous values in place.
		m_PosY = (int)args[1];
		m_FacId = (long)args[2];
	}

	/// <summary>
	/// Refreshes materials and work points like the build request does, but does not rebuild the
	/// facility list.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//---------------------------------------
		// ゲーム用データの更新.
		
		// 素材.
		ComNetCommon.GetMaterial(NetUtil.GetJsonObject(jdata, "material"));
		
		// 作業力の残量.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint", null));

		
		// 施設.
		int status = int.Parse(NetUtil.GetJsonString(jdata, "status", null));	// ステータス

		
		string status_time = NetUtil.GetJsonString(jdata, "completeDt", null);
		long time_rest = UtilClock.ConvDateTime(status_time);
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// 村 マップ　施設　格納要求.
/// </summary>
public class VillageFacNetReqStorage : NetBase
{
	//--------------------------------------
	// [requestFacilityConfinement]
	// 引数 0:ユーザ施設ID
	//--------------------------------------
	
	private VillageMain		m_Parent = null;

	public VillageFacNetReqStorage(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
        // Sends only the user facility id as a boxed long and reads nothing from the response.
        SetAction(HttpAdrData.GetCommonUrl() + "village/requestFacilityConfinement");
    	
		AddParam("userFacilityId", ((long)args[0]).ToString());
	}

	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
