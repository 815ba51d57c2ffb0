/*
 * Fetches the guild member list from the server and rebuilds the caller's union user list from it.
 * SetArgument stores the result holder and work data, and RequestWithArgument then sends the
 * request, or takes the error path when an error page request is pending. On success each
 * memberList entry becomes a user item whose character and weapon display parameters are derived
 * from owner objects filled from the reply, and the player's own entry is skipped. Every
 * completion handler clears the stored arguments, so SetArgument has to be called again before
 * each request or the reply fills nothing.
 */
using UnityEngine;

/// <summary>
/// Loads guild members into the user list, building each member's character and weapon parameters
/// and leaving out the player.
/// </summary>
public class MailNetGetUnionUserList : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;

		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata
		            )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			
			// Resetting as soon as arguments are set means a caller polling the result never sees
			// the outcome of an earlier request.
			m_ResultData.Reset();
		}
	}
	/// <summary>
	/// Holds the arguments for one request; it is null before SetArgument and again after any
	/// success, error or failure.
	/// </summary>
	private Param m_Param;

	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetGetUnionUserList()
	{
		m_Param = null;
	}

	//=========================================================================
	//	引数セット
	//=========================================================================
	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}

	//=========================================================================
	//	リクエスト発行
	//=========================================================================
	public void RequestWithArgument()
	{
		// While an error page request is pending, the request goes down the error path instead of
		// reaching the server.
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	//=========================================================================
	//	リクエスト実行前の各種調整設定項目
	//=========================================================================
	protected override void DoRequest(params object[] a_args)
	{
		// ネット接続先URLの設定
		SetAction(HttpAdrData.GetCommonUrl() + "union/getUnionMemberList");
		
		//====================================================
		//	変数
		//====================================================
		if(m_Param == null)
		{
		}
		else
		{
		}
	}
	
	//=========================================================================
	//	リクエスト成功後に呼び出される処理
	//=========================================================================
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		// With no arguments set the reply is ignored, but m_Param is still cleared at the end.
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	成功
			//====================================================
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;			

			//====================================================
			//	ユーザー一覧を初期化
			//====================================================
			m_Param.m_WorkData.m_UserList_Union.Clear();

			//====================================================
			//	一覧から作る
			//====================================================
			LitJson.JsonData list_json = LayoutDataTool.Json_GetItem(a_json, "memberList");
			
			if(list_json != null)
			{
				for(int i_list = 0;i_list < list_json.Count;i_list ++)
				{
					LitJson.JsonData flag_json = list_json[i_list];
					
					MailTool.UserListItem newentry = new MailTool.UserListItem();
					
					newentry.m_UserId = LayoutDataTool.Json_GetLongValue(flag_json, "userId");
					newentry.m_UnionId = LayoutDataTool.Json_GetLongValue(flag_json, "unionId");
					newentry.m_OpenUserId = LayoutDataTool.Json_GetStringValue(flag_json, "openId");
					newentry.m_UserName = LayoutDataTool.Json_GetStringValue(flag_json, "userName");
					// Members are never flagged as friends by this request.
					newentry.m_IsFriend = false;
					// lastAccessDate is read as a date value and stored as the entry's last update
					// time.
					newentry.m_LastUpdateTime = LayoutDataTool.Json_GetDateValue(flag_json, "lastAccessDate");

					OwnerWeapon own_weapon = new OwnerWeapon(-1);
					OwnerChara own_chara = new OwnerChara(-1);
					ParamWeapon param_weapon = null;
					ParamChara param_chara = null;
                    
					#region PARAM
					if (LayoutDataTool.Json_IsExistItem(flag_json, "weaponLevel"))
					{
						// The server sends these numbers as long values and they are narrowed to
						// int for the owner fields.
						own_weapon.Level = (int)LayoutDataTool.Json_GetLongValue(flag_json, "weaponLevel");
					}
					else
					{
						// Missing weapon and character levels default to 1, missing rank and
						// experience to 0.
						own_weapon.Level = 1;
					}

					if (LayoutDataTool.Json_IsExistItem(flag_json, "weaponMaxLevel"))
					{
						own_weapon.LevelLimit = (int)LayoutDataTool.Json_GetLongValue(flag_json, "weaponMaxLevel");
					}
					else
					{
						own_weapon.LevelLimit = 1;
					}

					if (LayoutDataTool.Json_IsExistItem(flag_json, "weaponRank"))
					{
						own_weapon.RankPoint = (int)LayoutDataTool.Json_GetLongValue(flag_json, "weaponRank");
					}
					else
					{
						own_weapon.RankPoint = 0;
					}

					if (LayoutDataTool.Json_IsExistItem(flag_json, "weaponTotalExp"))
					{
						own_weapon.Exp = (int)LayoutDataTool.Json_GetLongValue(flag_json, "weaponTotalExp");
					}
					else
					{
						own_weapon.Exp = 0;
					}

					if (LayoutDataTool.Json_IsExistItem(flag_json, "charaLevel"))
					{
						own_chara.Level = (int)LayoutDataTool.Json_GetLongValue(flag_json, "charaLevel");
					}
					else
					{
						own_chara.Level = 1;
					}

					if (LayoutDataTool.Json_IsExistItem(flag_json, "characterTotalExp"))
					{
						own_chara.Exp = (int)LayoutDataTool.Json_GetLongValue(flag_json, "characterTotalExp");
					}
					else
					{
						own_chara.Exp = 0;
					}

					own_chara.CharaId = -1;
					// Character and weapon ids are -1 while the numbers come from the server, so
					// parameters are looked up by number.
					own_chara.CharaNo = (int)LayoutDataTool.Json_GetLongValue(flag_json, "mCharacterId");

					own_weapon.WeaponId = -1;
					own_weapon.WeaponNo = (int)LayoutDataTool.Json_GetLongValue(flag_json, "mWeaponId");
					#endregion


					// Both owners were created just above, so these checks always pass.
					if (own_weapon != null)
					{
						param_weapon = own_weapon.GetParamWeapon();
					}

					if (own_chara != null)
					{
						param_chara = own_chara.GetParamChara();
					}

					// m_Param_WAC receives both owners and their looked-up parameters before the
					// self check, so this work is also done for the entry that is then skipped.
					newentry.m_Param_WAC.SetParam(own_chara, param_chara, own_weapon, param_weapon);

					// 自分自身は弾く
					if(ComUser.UserId >= 0 && newentry.m_UserId == ComUser.UserId)
					{
						continue;
					}
					
					// Members are added in the order the server sent them; unlike the received
					// mail list, no sort follows.
					m_Param.m_WorkData.m_UserList_Union.Add(newentry);
				}
			}
		}
		// Arguments are dropped after every outcome so a finished request cannot write into the
		// caller's data again.
		m_Param = null;
	}
	
	//=========================================================================
	//	リクエスト異常終了時に呼び出される処理
	//=========================================================================
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	失敗(エラー)
			//====================================================
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			// The error code and message from the base request are copied, while issuccess stays
			// false from the reset.
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}
	//=========================================================================
	//	リクエスト異常終了時に呼び出される処理
	//=========================================================================
	protected override void DoDidFailure()
	{
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	失敗(アボート)
			//====================================================
		}
		// An aborted request records nothing, so the caller sees only the reset result with
		// issuccess false and no error code set by this handler.
		m_Param = null;
	}
}
