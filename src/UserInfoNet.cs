/*
 * Four NetBase requests for the user-info screen: releasing a friend, sending or answering a
 * friend request, fetching a user's profile and saving the user's own profile comment. All four
 * share one pattern. SetArgument stores the caller's result and work data, and RequestWithArgument
 * sends the request or, while an error-page jump is pending, calls Request_Error instead.
 * DoRequest builds the action URL and parameters from the work data, and the completion hooks
 * write into the result and then drop the stored parameters. Success sets issuccess, server errors
 * copy the code and message, and failures write nothing; the profile fetch also fills the work
 * data from the JSON reply.
 */
using UnityEngine;
using LitJson;

public class UserInfoNetFriendRelease : NetBase
{
    class Param
    {
		public CallBackResultData m_ResultData = null;	//Callback用のデータ
		public UserInfoTool.UserInfoWorkData m_WorkData = null;	//外部と受け渡すワークデータ

		/// <summary>
		/// Creating the parameters resets the caller's result, so each request starts from a
		/// cleared result; a null result cannot be stored.
		/// </summary>
		public Param (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata) {
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_ResultData.Reset();
		}
    }
    



	//ここから　継承後の処理追加部分-------------------------------------------------------------------------------------


	Param m_Param;	//内部退避パラメータ


    /**
    * コンストラクタ
    */
    public UserInfoNetFriendRelease ()
    {
    	m_Param = null;
    }




	/// <summary>
	/// Must be called before RequestWithArgument; otherwise DoRequest adds no user id and the
	/// completion hooks find nothing to fill.
	/// </summary>
	public void SetArgument (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata)
	{
		m_Param = new Param (a_resultdata,a_workdata);
	}



	/**
	* 送信
	*/
    public void RequestWithArgument()
    {
	    if( ! ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
		    Request();
	    } else {
		    Request_Error();
	    }
    }



 



	protected override	void	DoRequest		(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Friend/releaseFriend");



		if (m_Param != null)
		{
				// Uses AddParamAllay, whereas the other requests here use AddParam.
				AddParamAllay("releaseUserId",m_Param.m_WorkData.m_UserId);
		}
		else
		{
		}

	}

	protected override	void	DoDidSuccess		(JsonData	a_json)
	{
		if (m_Param != null)
		{
				m_Param.m_ResultData.issuccess = true;
				m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

		}
		else
		{
		}

		// Clearing makes the stored arguments single-use: any later completion finds m_Param null
		// and writes nothing.
		m_Param = null;
	}

	protected override	void	DoDidError			(JsonData	a_json)
	{
		if (m_Param != null)
		{
			// Only the server's code and message are copied; issuccess is not set here.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
		}

		m_Param = null;
	}

	/// <summary>
	/// A failure writes nothing into the result, so the caller sees only the state Reset left.
	/// </summary>
	protected override	void	DoDidFailure		()
	{
		if (m_Param != null)
		{
		}
		else
		{
		}

		m_Param = null;
	}
}

public class UserInfoNetFriendRequest : NetBase
{
    class Param
    {
		public CallBackResultData m_ResultData = null;	//Callback用のデータ
		public UserInfoTool.UserInfoWorkData m_WorkData = null;	//外部と受け渡すワークデータ
		public bool m_RequestMode = true;	//true:フレンド申請 false:承認拒否
		
		public Param (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata,bool a_requestmode) {
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_RequestMode = a_requestmode;
			m_ResultData.Reset();
		}
    }
    



	//ここから　継承後の処理追加部分-------------------------------------------------------------------------------------


	Param m_Param;	//内部退避パラメータ


    /**
    * コンストラクタ
    */
    public UserInfoNetFriendRequest ()
    {
    	m_Param = null;
    }




	public void SetArgument (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata,bool a_requestmode)
	{
		m_Param = new Param (a_resultdata,a_workdata,a_requestmode);
	}



	/**
	* 送信
	*/
    public void RequestWithArgument()
    {
	    if( ! ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
		    Request();
	    } else {
		    Request_Error();
	    }
    }



 



	protected override	void	DoRequest		(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Friend/friendRequest");



		if (m_Param != null)
		{
				AddParam("requestUserId",m_Param.m_WorkData.m_UserId);

				// The request mode picks the status value: true sends "1", false sends "2".
				if( m_Param.m_RequestMode ) {
			AddParam("status","1");
		} else {
			AddParam("status","2");
		}

		}
		else
		{
		}

	}

	protected override	void	DoDidSuccess		(JsonData	a_json)
	{
		if (m_Param != null)
		{
				m_Param.m_ResultData.issuccess = true;
				m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

		}
		else
		{
		}

		m_Param = null;
	}

	protected override	void	DoDidError			(JsonData	a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
		}

		m_Param = null;
	}

	protected override	void	DoDidFailure		()
	{
		if (m_Param != null)
		{
		}
		else
		{
		}

		m_Param = null;
	}
}

public class UserInfoNetGetUserData : NetBase
{
    class Param
    {
		public CallBackResultData m_ResultData = null;	//Callback用のデータ
		public UserInfoTool.UserInfoWorkData m_WorkData = null;	//外部と受け渡すワークデータ
		
		public Param (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata) {
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_ResultData.Reset();
		}
    }


	//ここから　継承後の処理追加部分-------------------------------------------------------------------------------------


	Param m_Param;	//内部退避パラメータ


    /**
    * コンストラクタ
    */
    public UserInfoNetGetUserData ()
    {
    	m_Param = null;
    }




	public void SetArgument (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata)
	{
		m_Param = new Param (a_resultdata,a_workdata);
	}



	/**
	* 送信
	*/
    public void RequestWithArgument()
    {
	    if( ! ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
		    Request();
	    } else {
		    Request_Error();
	    }
    }



 



	protected override	void	DoRequest		(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "user/getUserData");



		if (m_Param != null)
		{
				AddParam("targetUserId",m_Param.m_WorkData.m_UserId);
		}
		else
		{
		}

	}

	protected override	void	DoDidSuccess		(JsonData	a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;


			// The target user's id is not read from the reply; the id sent in the request is kept.
			m_Param.m_WorkData.m_UserName = LayoutDataTool.Json_GetStringValue(a_json,"userName");
			m_Param.m_WorkData.m_OpenUserId = LayoutDataTool.Json_GetStringValue(a_json,"openId");
			m_Param.m_WorkData.m_UserComment = LayoutDataTool.Json_GetStringValue(a_json,"profile");


			// Fetching one's own profile also refreshes the comment cached on ComUser.
			if( m_Param.m_WorkData.m_UserId == ComUser.UserId ) {
				ComUser.UserComment = m_Param.m_WorkData.m_UserComment;
			}


			// A missing "supportForce" shows as 0.
			if( LayoutDataTool.Json_IsExistItem(a_json,"supportForce") ) {
				m_Param.m_WorkData.m_SupportPowerValue = LayoutDataTool.Json_GetLongValue(a_json,"supportForce");
			} else {
				m_Param.m_WorkData.m_SupportPowerValue = 0;
			}


			// Viewing oneself always clears both friend flags. Otherwise friendType 0 means
			// neither flag, 1 a pending request and 2 friend; other values leave both flags as
			// they were in the work data.
			if( ComUser.UserId == m_Param.m_WorkData.m_UserId ) {
				m_Param.m_WorkData.m_IsFriend = false;
				m_Param.m_WorkData.m_IsFriendRequest = false;
			} else if( LayoutDataTool.Json_IsExistItem(a_json,"friendType") ) {
					int w_friend_type = LayoutDataTool.Json_GetIntValue(a_json,"friendType");
					switch (w_friend_type) {
					case 0:
				m_Param.m_WorkData.m_IsFriend = false;
				m_Param.m_WorkData.m_IsFriendRequest = false;
						break;
					case 1:
				m_Param.m_WorkData.m_IsFriend = false;
				m_Param.m_WorkData.m_IsFriendRequest = true;
						break;
					case 2:
				m_Param.m_WorkData.m_IsFriend = true;
				m_Param.m_WorkData.m_IsFriendRequest = false;
						break;
					}

			} else {
				m_Param.m_WorkData.m_IsFriend = false;
				m_Param.m_WorkData.m_IsFriendRequest = false;
			}


			JsonData	w_json_unionData = LayoutDataTool.Json_GetItem(a_json,"unionData");
			if( w_json_unionData != null ) {			
				m_Param.m_WorkData.m_IsUnion = true;
				m_Param.m_WorkData.m_UnionId = LayoutDataTool.Json_GetLongValue(w_json_unionData,"unionId");
				m_Param.m_WorkData.m_UnionName = LayoutDataTool.Json_GetStringValue(w_json_unionData,"unionName");
				m_Param.m_WorkData.m_UnionEmblemId = LayoutDataTool.Json_GetLongValue(w_json_unionData,"emblem");
				// Same-union membership needs a matching union id, a non-negative MyUnionId and a
				// different user. Example: MyUnionId 7, unionId 7 on another user's profile gives
				// true; on one's own profile it gives false.
				if( m_Param.m_WorkData.m_UnionId == ComUser.MyUnionId && 0 <= ComUser.MyUnionId ) {
					if( ComUser.UserId == m_Param.m_WorkData.m_UserId ) {
				m_Param.m_WorkData.m_IsMyUnionMember = false;
					} else {
				m_Param.m_WorkData.m_IsMyUnionMember = true;
					}
				} else {
				m_Param.m_WorkData.m_IsMyUnionMember = false;
				}
			} else {
				m_Param.m_WorkData.m_IsUnion = false;
				// Without "unionData" the union id becomes -1 and the name becomes empty.
				m_Param.m_WorkData.m_UnionId = -1;
				m_Param.m_WorkData.m_UnionName = string.Empty;
				m_Param.m_WorkData.m_IsMyUnionMember = false;
			}


			m_Param.m_WorkData.m_UserTotalExp = LayoutDataTool.Json_GetLongValue(a_json,"playerExpPoint");
			// The level value is truncated for m_UserLevel, and the remainder becomes the gauge
			// ratio; for example, 12.4 gives level 12 and 0.4. Total experience is cast to int
			// first.
			m_Param.m_WorkData.m_UserLevel = (long)ComUser.GetExpLevelPer((int)m_Param.m_WorkData.m_UserTotalExp);
			m_Param.m_WorkData.m_UserExpPer = ComUser.GetExpLevelPer((int)m_Param.m_WorkData.m_UserTotalExp) - m_Param.m_WorkData.m_UserLevel;
			m_Param.m_WorkData.m_LastUpdateTime = LayoutDataTool.Json_GetDateValue(a_json,"lastAccessDate");

			// Zeroed first, so a reply without "material" shows zero for all three.
			m_Param.m_WorkData.m_MagicStoneCount = 0;
			m_Param.m_WorkData.m_GoldCount = 0;
			m_Param.m_WorkData.m_MaterialCount = 0;
			if( LayoutDataTool.Json_IsExistItem(a_json,"material") ) {
				JsonData json_material = LayoutDataTool.Json_GetItem(a_json,"material");
				m_Param.m_WorkData.m_MagicStoneCount = LayoutDataTool.Json_GetLongValue(json_material,"magicStone");
				m_Param.m_WorkData.m_GoldCount = LayoutDataTool.Json_GetLongValue(json_material,"funds");
				m_Param.m_WorkData.m_MaterialCount = LayoutDataTool.Json_GetLongValue(json_material,"material");
			}



			// Every slot is cleared, so positions that are absent from activeUnitList stay null.
			for (int i = 0;i < m_Param.m_WorkData.m_Param_WAC.Length;i ++) {
				m_Param.m_WorkData.m_Param_WAC[i] = null;
			}

			if( LayoutDataTool.Json_IsExistItem(a_json,"activeUnitList") ) {

				JsonData	w_json_corpsList = LayoutDataTool.Json_GetItem(a_json,"activeUnitList");


				for (int i = 0;i < w_json_corpsList.Count;i ++) {
					JsonData	w_jd = w_json_corpsList[i];
					// Used as the slot index, so it must lie inside m_Param_WAC, which the work
					// data creates with five slots.
					long w_corps_pos = LayoutDataTool.Json_GetLongValue(w_jd,"corpsPosition");

					OwnerWeapon		w_ow = new OwnerWeapon(-1);
					OwnerChara		w_oc = new OwnerChara(-1);
					ParamWeapon		w_pw = null;
					ParamChara		w_pc = null;

					// Absent fields fall back to weapon level 1, max level 1, rank 0, experience
					// 0, character level 1 and character experience 0.
					if( LayoutDataTool.Json_IsExistItem(w_jd,"weaponLevel") ) {
						w_ow.Level = (int)LayoutDataTool.Json_GetLongValue(w_jd,"weaponLevel");
					} else {
						w_ow.Level = 1;
					}
					if( LayoutDataTool.Json_IsExistItem(w_jd,"weaponMaxLevel") ) {
						w_ow.LevelLimit = (int)LayoutDataTool.Json_GetLongValue(w_jd,"weaponMaxLevel");
					} else {
						w_ow.LevelLimit = 1;
					}
					if( LayoutDataTool.Json_IsExistItem(w_jd,"weaponRank") ) {
						w_ow.RankPoint = (int)LayoutDataTool.Json_GetLongValue(w_jd,"weaponRank");
					} else {
						w_ow.RankPoint = 0;
					}
					if( LayoutDataTool.Json_IsExistItem(w_jd,"weaponTotalExp") ) {
						w_ow.Exp = (int)LayoutDataTool.Json_GetLongValue(w_jd,"weaponTotalExp");
					} else {
						w_ow.Exp = 0;
					}
					if( LayoutDataTool.Json_IsExistItem(w_jd,"charaLevel") ) {
						w_oc.Level = (int)LayoutDataTool.Json_GetLongValue(w_jd,"charaLevel");
					} else {
						w_oc.Level = 1;
					}
					if( LayoutDataTool.Json_IsExistItem(w_jd,"characterTotalExp") ) {
						w_oc.Exp = (int)LayoutDataTool.Json_GetLongValue(w_jd,"characterTotalExp");
					} else {
						w_oc.Exp = 0;
					}

					// Only master ids come from the reply, so instance ids are set to -1.
					w_oc.CharaId = -1;	///サーバーにキャラ固有IDがない模様
					w_oc.CharaNo = (int)LayoutDataTool.Json_GetLongValue(w_jd,"mCharacterId");
					w_ow.WeaponId = -1;	///サーバーに武器固有IDがない模様
					w_ow.WeaponNo = (int)LayoutDataTool.Json_GetLongValue(w_jd,"mWeaponId");

					if( w_ow != null ) {
						w_pw = w_ow.GetParamWeapon();
					}

					if( w_oc != null ) {
						w_pc = w_oc.GetParamChara();
					}

					// Weapon stats are computed from level and rank through ParamWeapon; without a
					// ParamWeapon they keep OwnerWeapon's initial values.
					if( w_pw != null ) {
						w_ow.Life = w_pw.GetHitPoint(w_ow.Level,w_ow.RankPoint);
					}
					if( w_pw != null ) {
						w_ow.Atk = w_pw.GetAtk(w_ow.Level,w_ow.RankPoint);
					}
					if( w_pw != null ) {
						w_ow.Def = w_pw.GetDef(w_ow.Level,w_ow.RankPoint);
					}
					if( w_pw != null ) {
						w_ow.MagAtk = w_pw.GetMagAtk(w_ow.Level,w_ow.RankPoint);
					}
					if( w_pw != null ) {
						w_ow.MagDef = w_pw.GetMagDef(w_ow.Level,w_ow.RankPoint);
					}

					// Each passive skill is stored as a pair: the _1 field holds the id and _2
					// holds the level.
					w_ow.PassSkill1_1 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill1Id");
					w_ow.PassSkill1_2 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill1Level");
					w_ow.PassSkill2_1 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill2Id");
					w_ow.PassSkill2_2 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill2Level");
					w_ow.PassSkill3_1 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill3Id");
					w_ow.PassSkill3_2 = (int)LayoutDataTool.Json_GetLongValue(w_jd,"pSkill3Level");


				m_Param.m_WorkData.m_Param_WAC[w_corps_pos] = new LayoutParam_WeaponAndChara();
			m_Param.m_WorkData.m_Param_WAC[w_corps_pos].SetParam(w_oc,w_pc,w_ow,w_pw);




				}
			}


		}
		else
		{
		}


		m_Param = null;
	}

	protected override	void	DoDidError			(JsonData	a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
		}

		m_Param = null;
	}

	protected override	void	DoDidFailure		()
	{
		if (m_Param != null)
		{
		}
		else
		{
		}

		m_Param = null;
	}
}

public class UserInfoNetSetUserComment : NetBase
{
    class Param
    {
		public CallBackResultData m_ResultData = null;	//Callback用のデータ
		public UserInfoTool.UserInfoWorkData m_WorkData = null;	//外部と受け渡すワークデータ
		
		public Param (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata) {
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_ResultData.Reset();
		}
    }
    



	//ここから　継承後の処理追加部分-------------------------------------------------------------------------------------


	Param m_Param;	//内部退避パラメータ


    /**
    * コンストラクタ
    */
    public UserInfoNetSetUserComment ()
    {
    	m_Param = null;
    }




	public void SetArgument (CallBackResultData a_resultdata,UserInfoTool.UserInfoWorkData a_workdata)
	{
		m_Param = new Param (a_resultdata,a_workdata);
	}



	/**
	* 送信
	*/
    public void RequestWithArgument()
    {
	    if( ! ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
		    Request();
	    } else {
		    Request_Error();
	    }
    }



 



	protected override	void	DoRequest		(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "user/editUserProfile");



		if (m_Param != null)
		{
				// Sends the comment held in the work data; the success hook does not update
				// ComUser's cached comment.
				AddParam("profile",m_Param.m_WorkData.m_UserComment);
		}
		else
		{
		}

	}

	protected override	void	DoDidSuccess		(JsonData	a_json)
	{
		if (m_Param != null)
		{
			// Only the result is marked successful; the work data is left as sent.
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		else
		{
		}

		m_Param = null;
	}

	protected override	void	DoDidError			(JsonData	a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
		}

		m_Param = null;
	}

	protected override	void	DoDidFailure		()
	{
		if (m_Param != null)
		{
		}
		else
		{
		}

		m_Param = null;
	}
}
