/*
 * Fetches the user's friend list and rebuilds the friend list in the work data from the response.
 * SetArgument stores the result object and work data, and RequestWithArgument sends the request
 * unless an error page is pending. On success each entry in "friendList" becomes a UserListItem
 * carrying its id, name, union id, last access date and a character and weapon parameter set built
 * from the level and experience fields. The logged-in user is left out. An error copies the server
 * code and message into the result, and every completion handler drops the stored parameters.
 */
using LitJson;

public class MailNetGetFriendUserList : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public MailTool.MailWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata)
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workdata;
			this.m_ResultData.Reset();
		}
	}

	private MailNetGetFriendUserList.Param m_Param;

	public MailNetGetFriendUserList()
	{
		this.m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata)
	{
		this.m_Param = new MailNetGetFriendUserList.Param(a_resultdata, a_workdata);
	}

	public void RequestWithArgument()
	{
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			this.Request(new object[0]);
		}
		else
		{
			this.Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args)
	{
		this.SetAction(HttpAdrData.GetCommonUrl() + "Friend/getFriendList");
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// The list is cleared before parsing, so it holds only this response; if "friendList"
			// is absent, it stays empty.
			this.m_Param.m_WorkData.m_UserList_Friend.Clear();
			JsonData friendList = LayoutDataTool.Json_GetItem(a_json, "friendList");
			if (friendList != null)
			{
				for (int i = 0; i < friendList.Count; i++)
				{
					JsonData friendJson = friendList[i];
					MailTool.UserListItem item = new MailTool.UserListItem();
					item.m_UserId = LayoutDataTool.Json_GetLongValue(friendJson, "userId");
					item.m_UserName = LayoutDataTool.Json_GetStringValue(friendJson, "userName");
					// Owner objects start with -1; any missing level field defaults to 1, and
					// missing rank or experience defaults to 0.
					OwnerWeapon ownerWeapon = new OwnerWeapon(-1);
					OwnerChara ownerChara = new OwnerChara(-1);
					ParamWeapon paramWeapon = null;
					ParamChara paramChara = null;
					if (LayoutDataTool.Json_IsExistItem(friendJson, "weaponLevel"))
					{
						ownerWeapon.Level = (int)LayoutDataTool.Json_GetLongValue(friendJson, "weaponLevel");
					}
					else
					{
						ownerWeapon.Level = 1;
					}
					if (LayoutDataTool.Json_IsExistItem(friendJson, "weaponMaxLevel"))
					{
						ownerWeapon.LevelLimit = (int)LayoutDataTool.Json_GetLongValue(friendJson, "weaponMaxLevel");
					}
					else
					{
						ownerWeapon.LevelLimit = 1;
					}
					if (LayoutDataTool.Json_IsExistItem(friendJson, "weaponRank"))
					{
						ownerWeapon.RankPoint = (int)LayoutDataTool.Json_GetLongValue(friendJson, "weaponRank");
					}
					else
					{
						ownerWeapon.RankPoint = 0;
					}
					if (LayoutDataTool.Json_IsExistItem(friendJson, "weaponTotalExp"))
					{
						ownerWeapon.Exp = (int)LayoutDataTool.Json_GetLongValue(friendJson, "weaponTotalExp");
					}
					else
					{
						ownerWeapon.Exp = 0;
					}
					if (LayoutDataTool.Json_IsExistItem(friendJson, "charaLevel"))
					{
						ownerChara.Level = (int)LayoutDataTool.Json_GetLongValue(friendJson, "charaLevel");
					}
					else
					{
						ownerChara.Level = 1;
					}
					if (LayoutDataTool.Json_IsExistItem(friendJson, "characterTotalExp"))
					{
						ownerChara.Exp = (int)LayoutDataTool.Json_GetLongValue(friendJson, "characterTotalExp");
					}
					else
					{
						ownerChara.Exp = 0;
					}
					// Character and weapon numbers are set before GetParamChara and GetParamWeapon
					// are called, since those lookups come after the numbers.
					ownerChara.CharaId = -1L;
					ownerChara.CharaNo = (int)LayoutDataTool.Json_GetLongValue(friendJson, "mCharacterId");
					ownerWeapon.WeaponId = -1L;
					ownerWeapon.WeaponNo = (int)LayoutDataTool.Json_GetLongValue(friendJson, "mWeaponId");
					paramWeapon = ownerWeapon.GetParamWeapon();
					paramChara = ownerChara.GetParamChara();
					item.m_Param_WAC.SetParam(ownerChara, paramChara, ownerWeapon, paramWeapon);
					item.m_UnionId = LayoutDataTool.Json_GetLongValue(friendJson, "unionId");
					// Any negative union id is stored as -1, so -5 becomes -1.
					if (item.m_UnionId < 0L)
					{
						item.m_UnionId = -1L;
					}
					item.m_IsFriend = true;
					item.m_LastUpdateTime = LayoutDataTool.Json_GetDateValue(friendJson, "lastAccessDate");
					// An entry with the logged-in user's own id is skipped, but only when
					// ComUser.UserId is zero or greater.
					if (ComUser.UserId >= 0L && item.m_UserId == ComUser.UserId)
					{
						continue;
					}
					this.m_Param.m_WorkData.m_UserList_Friend.Add(item);
				}
			}
		}
		this.m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		}
		this.m_Param = null;
	}

	protected override void DoDidFailure()
	{
		this.m_Param = null;
	}
}
