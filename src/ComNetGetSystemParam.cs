/*
 * Fetches server-tuned constants and writes them into static ParamCommon fields when the reply
 * succeeds. Five weapon and quest values are parsed directly. Four union board limits are read
 * only when their key is present, otherwise they take a fixed default, and each is then raised to
 * at least 1. Error and failure replies leave every ParamCommon value unchanged.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

/// <summary>
/// Copies server-tuned game constants into ParamCommon statics.
/// </summary>
public class ComNetGetSystemParam : NetBase
{
	public ComNetGetSystemParam()
	{
	}

	/// weaponLevelUpCorrection : float	武器レベル
	/// answer : {"systemParam":{"weaponLevelUpCorrection":"3"} }
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "system/getSystemParam");
	}

	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		// These five keys have no fallback, so a missing or non-numeric value throws before the
		// board limits below are set.
		ParamCommon.WeaponLevelUpAdjust	= float.Parse(NetUtil.GetJsonString(jdata, "weaponLevelUpCorrection"), System.Globalization.CultureInfo.InvariantCulture);
		// Only the float above is parsed with InvariantCulture; these integers use the current
		// culture.
		ParamCommon.SoloQuestRetryNeedMagStone = int.Parse(NetUtil.GetJsonString(jdata, "retryNeedMagicStone"));
		ParamCommon.WeaponMaxUpNeedMagStone = int.Parse(NetUtil.GetJsonString(jdata, "weaponNeedMagicStone"));
		ParamCommon.WeaponAddLimit = int.Parse(NetUtil.GetJsonString(jdata, "weaponCountMax"));
		ParamCommon.BombCreateMaxUpNeedMagStone = int.Parse(NetUtil.GetJsonString(jdata, "bombNeedMagicStone"));

		//掲示板関係
		if (NetUtil.ChkJsonArray(jdata, "maxUnionBoardThreadCount")){
			// A present but non-numeric value still throws; only a missing key falls back to the
			// default.
			ParamCommon.MaxUnionBoardThreadCount = int.Parse(NetUtil.GetJsonString(jdata, "maxUnionBoardThreadCount"));
		} else {
			ParamCommon.MaxUnionBoardThreadCount = 10;
		}
		// The clamp also catches server values of zero or below, so for example 0 or -5 becomes 1.
		if( ParamCommon.MaxUnionBoardThreadCount <= 0 ){
			ParamCommon.MaxUnionBoardThreadCount = 1;
		}
		if (NetUtil.ChkJsonArray(jdata, "maxUnionBoardCommentCount")){
			ParamCommon.MaxUnionBoardCommentCount = int.Parse(NetUtil.GetJsonString(jdata, "maxUnionBoardCommentCount"));
		} else {
			ParamCommon.MaxUnionBoardCommentCount = 30;
		}
		if( ParamCommon.MaxUnionBoardCommentCount <= 0 ){
			ParamCommon.MaxUnionBoardCommentCount = 1;
		}
		if (NetUtil.ChkJsonArray(jdata, "maxUnionBoardThreadChara")){
			ParamCommon.MaxUnionBoardThreadChara = int.Parse(NetUtil.GetJsonString(jdata, "maxUnionBoardThreadChara"));
		} else {
			ParamCommon.MaxUnionBoardThreadChara = 19;
		}
		if( ParamCommon.MaxUnionBoardThreadChara <= 0 ){
			ParamCommon.MaxUnionBoardThreadChara = 1;
		}
		if (NetUtil.ChkJsonArray(jdata, "maxUnionBoardCommentChara")){
			ParamCommon.MaxUnionBoardCommentChara =  int.Parse(NetUtil.GetJsonString(jdata, "maxUnionBoardCommentChara"));
		} else {
			ParamCommon.MaxUnionBoardCommentChara = 100;
		}
		if( ParamCommon.MaxUnionBoardCommentChara <= 0 ){
			ParamCommon.MaxUnionBoardCommentChara = 1;
		}
	}

	/// Err
	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}


	/// <summary>
	/// On a failed request the constants keep whatever values they held before.
	/// </summary>
	protected override void DoDidFailure()
	{
	}
}
