/*
 * Sends an item-use request with an item id and a use type, both taken from args as boxed ints.
 * The success handler reads startDt, endDt and effectStatus from the response but stores none of
 * them.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetReqItemUse : NetBase
{
	public ComNetReqItemUse()
	{
	}
	
	protected override void DoRequest(params object[] args)
	{
		Utility.Assert(false);

		SetAction(HttpAdrData.GetCommonUrl() + "userItem/useOfUserItem");
		// args[0] is the item id and args[1] is the use type; both are sent as decimal strings.
		AddParam("itemId", ((int)args[0]).ToString());
		AddParam("useType", ((int)args[1]).ToString());
	}

	/// startDt : string	対象発動日時
	/// endDt : string	対象解除日時
	/// answer : {"effectiveStatus":{"startDt":"2014-05-09 02:31:41", "endDt":"2014-05-19 02:31:41", "effectStatus":[{"effect":{"typeId":"1","type":"powerup","param":"DISTANCE","paramValue":"500", "paramUnit":"percent", "effectValue":"15", "effectUnit":"percent", "targetKind":"char", "targetFilter":"weapon"}} ]} }
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		string dt = NetUtil.GetJsonString(jdata, "startDt");
		dt = NetUtil.GetJsonString(jdata, "endDt");
		dt = NetUtil.GetJsonString(jdata, "effectStatus");
	}

	/// Err
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
