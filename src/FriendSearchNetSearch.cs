/*
 * Sends a friend search for one public user id and copies the server's reply into work data the
 * caller supplies. Callers call SetArgument first and then RequestWithArgument. DoRequest builds
 * the request, and DoDidSuccess, DoDidError or DoDidFailure handles the outcome. The Param holder
 * is the only state shared between these steps, and each outcome handler sets it to null, so every
 * new search needs a fresh SetArgument. On success the reply fills profile, union and friend
 * flags, and builds owned weapon and character objects, with defaults for fields the reply leaves
 * out.
 */
using LitJson;

public class FriendSearchNetSearch : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public FriendSearchTool.FriendSearchWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			// The result data is reset as soon as an argument is set, so values from an earlier
			// search are cleared before the new request starts.
			m_ResultData.Reset();
		}
	}

	/// <summary>
	/// Stays null until SetArgument is called, and is set back to null after every success, error
	/// or failure.
	/// </summary>
	private Param m_Param;

	public FriendSearchNetSearch()
	{
		m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}

	public void RequestWithArgument()
	{
		// When ErrorPage_IsRequest reports true, Request_Error runs instead of Request.
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args)
	{
		// URL叩く前の処理
		SetAction(HttpAdrData.GetCommonUrl() + "user/searchFriend");

		// Without an argument the URL is still set, but no openId parameter is added.
		if (m_Param != null)
		{
			// jsonデータ中の情報

			// 公開ユーザーId
			AddParam("openId", m_Param.m_WorkData.m_OpenUserId);
		}
		else
		{
			// 失敗
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;



			// 成功時
			{
				// ユーザーId
				m_Param.m_WorkData.m_UserId = LayoutDataTool.Json_GetLongValue(a_json, "userId");

				// ユーザー名
				m_Param.m_WorkData.m_UserName = LayoutDataTool.Json_GetStringValue(a_json, "name");

				// ユーザーレベル
				m_Param.m_WorkData.m_UserLevel = LayoutDataTool.Json_GetLongValue(a_json, "level");

				// 最終ログイン時間
				m_Param.m_WorkData.m_LastUpdateTime  = LayoutDataTool.Json_GetDateValue(a_json, "lastAccessDate");

				// ユニオン情報
				bool wk_is_union = false;
				bool wk_is_mine  = false;
				// The switch has no default, so any unionType outside the three listed cases
				// leaves both flags false. For example, ALL gives union true and mine true, while
				// MINE_ONLY gives union true and mine false.
				switch ((LayoutDataTool.eUnionTypeFlag)LayoutDataTool.Json_GetIntValue(a_json, "unionType"))
				{
				case LayoutDataTool.eUnionTypeFlag.COMMON_ONLY:
					wk_is_union	= false;
					wk_is_mine	= false;
					break;

				case LayoutDataTool.eUnionTypeFlag.ALL:
					wk_is_union	= true;
					wk_is_mine	= true;
					break;

				case LayoutDataTool.eUnionTypeFlag.MINE_ONLY:
					wk_is_union	= true;
					wk_is_mine	= false;
					break;
				}
				m_Param.m_WorkData.m_IsUnion		= wk_is_union;
				m_Param.m_WorkData.m_IsMyUnionMember= wk_is_mine;

				// フレンド状況
				bool wk_is_friend		= false;
				bool wk_is_friend_req	= false;
				// Any unknown friendType falls through to NONE, which clears both the friend flag
				// and the request flag.
				switch ((LayoutDataTool.eFriendTypeFlag)LayoutDataTool.Json_GetIntValue(a_json, "friendType"))
				{
				default:
				case LayoutDataTool.eFriendTypeFlag.NONE:
					wk_is_friend		= false;
					wk_is_friend_req	= false;
					break;

				case LayoutDataTool.eFriendTypeFlag.REQUEST:
					wk_is_friend		= false;
					wk_is_friend_req	= true;
					break;

				case LayoutDataTool.eFriendTypeFlag.FRIEND:
					wk_is_friend		= true;
					wk_is_friend_req	= false;
					break;
				}
				m_Param.m_WorkData.m_IsFriend		= wk_is_friend;
				m_Param.m_WorkData.m_IsFriendRequest= wk_is_friend_req;



				//--------------------
				// パラメーター初期化用に必要な値をココでセットしておくべし
				// 武器を所持しているかどうか

				// あってないようで、実は正常なデータ
				// ハート武器である？
				// ハートキャラである？
				// キャラの性別は？
				// 正直まったく、集会士では使っていないデータたちです。
				// なので、あんまり気にしない。
				// ハートキャラと合体武器を出すときだけ、特別な処理になる。
				OwnerWeapon	wk_ownweapon	= new OwnerWeapon(-1);
				OwnerChara	wk_ownchara		= new OwnerChara(-1);
				ParamWeapon wk_paramweapon	= null;
				ParamChara	wk_paramchara	= null;

				// 武器レベル
				if (LayoutDataTool.Json_IsExistItem(a_json, "weaponLevel"))
				{
					// Each JSON long is cast to int. When a key is missing, the fallbacks are
					// level 1, level limit 1, rank point 0 and exp 0.
					wk_ownweapon.Level = (int)LayoutDataTool.Json_GetLongValue(a_json, "weaponLevel");
				}
				else
				{
					// 武器を見ないでください
					wk_ownweapon.Level = 1;
				}

				// 武器の最大レベル
				if (LayoutDataTool.Json_IsExistItem(a_json, "weaponMaxLevel"))
				{
					wk_ownweapon.LevelLimit = (int)LayoutDataTool.Json_GetLongValue(a_json, "weaponMaxLevel");
				}
				else
				{
					// 武器を見ないでください
					wk_ownweapon.LevelLimit = 1;
				}

				// 開眼ポイント
				if (LayoutDataTool.Json_IsExistItem(a_json, "weaponRank"))
				{
					wk_ownweapon.RankPoint = (int)LayoutDataTool.Json_GetLongValue(a_json, "weaponRank");
				}
				else
				{
					// 武器を見ないでください
					wk_ownweapon.RankPoint = 0;
				}

				// 経験値
				if (LayoutDataTool.Json_IsExistItem(a_json, "weaponTotalExp"))
				{
					wk_ownweapon.Exp = (int)LayoutDataTool.Json_GetLongValue(a_json, "weaponTotalExp");
				}
				else
				{
					// 武器を見ないでください
					wk_ownweapon.Exp = 0;
				}

				// キャラのレベル
				if (LayoutDataTool.Json_IsExistItem(a_json, "charaLevel"))
				{
					wk_ownchara.Level = (int)LayoutDataTool.Json_GetLongValue(a_json, "charaLevel");
				}
				else
				{
					// A missing charaLevel defaults to 1, and a missing characterTotalExp defaults
					// to 0.
					wk_ownchara.Level = 1;
				}

				// キャラの経験値
				if (LayoutDataTool.Json_IsExistItem(a_json, "characterTotalExp"))
				{
					wk_ownchara.Exp = (int)LayoutDataTool.Json_GetLongValue(a_json, "characterTotalExp");
				}
				else
				{
					wk_ownchara.Exp = 0;
				}

				// キャラのID
				wk_ownchara.CharaId = -1L;
				// Unlike the fields above, mCharacterId and mWeaponId are read without an
				// existence check. CharaId and WeaponId are fixed at -1L.
				wk_ownchara.CharaNo = (int)LayoutDataTool.Json_GetLongValue(a_json, "mCharacterId");

				// 武器のID
				wk_ownweapon.WeaponId = -1L;
				wk_ownweapon.WeaponNo = (int)LayoutDataTool.Json_GetLongValue(a_json, "mWeaponId");

				// パラメーター取得
				if (wk_ownweapon != null)
				{
					// Both owner objects are created above and never set to null, so these checks
					// always pass.
					wk_paramweapon = wk_ownweapon.GetParamWeapon();
				}
				if (wk_ownchara != null)
				{
					wk_paramchara = wk_ownchara.GetParamChara();
				}
				//--------------------


				// ワークに情報を記録しておく　フレンドサーチで使うかも
				m_Param.m_WorkData.SetParam(wk_ownchara, wk_paramchara ,wk_ownweapon, wk_paramweapon);
			}
		}
		else
		{
		}

		// Cleared on every path, even when m_Param was already null.
		m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if (m_Param != null)
		{
			// Only the server result code and error message are copied; issuccess and message are
			// left unchanged here.
			m_Param.m_ResultData.result_netresultcode		= ResultCode;
			m_Param.m_ResultData.result_netresultmessage	= ErrorMessage;
		}
		else
		{
		}

		m_Param = null;
	}

	protected override void DoDidFailure()
	{
		if (m_Param != null)
		{
		}
		else
		{
		}

		// A failure writes nothing into the result data and only drops the argument.
		m_Param = null;
	}
}
