//============================================================
//  ガチャスタンプ報酬詳細リスト
//============================================================
public class GachaNetGetGachaStampRewardDetailList : NetBase
{
	// パラメータ
	class Param
	{
		public CallBackResultData			m_ResultData = null;
		public GachaTool.GachaWorkData		m_WorkData = null;
		/// <summary>
		/// The stamp id and the required point are not sent. They are only copied into every parsed
		/// detail item, so each item records which stamp and point it was fetched for.
		/// </summary>
		public long							m_GachaStampId						= -1L;
		public long							m_NeedPoint							= -1L;
		/// <summary>
		/// The only value sent with the request, as gachaStampRewardDtlId.
		/// </summary>
		public long							m_GachaStampRewardDetailListId		= -1L;
		
		public Param(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, long a_gachastampid, long a_needpoint, long a_gachastamprewarddetaillistid)
		{
			m_ResultData					= a_resultdata;
			m_WorkData						= a_workdata;
			m_GachaStampId					= a_gachastampid;
			m_NeedPoint						= a_needpoint;
			m_GachaStampRewardDetailListId	= a_gachastamprewarddetaillistid;
			// Each SetArgument call resets the result; a null a_resultdata throws here.
			m_ResultData.Reset();
		}
	};
	
	/// <summary>
	/// Nulled by every callback, so each request needs its own SetArgument.
	/// </summary>
	private Param m_Param = null;
	
	//------------------------------------------------------------
	//  コンストラクタ
	//------------------------------------------------------------
	public GachaNetGetGachaStampRewardDetailList()
	{
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  パラメータ設定
	//------------------------------------------------------------
	public void SetArgument(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, long a_gachastampid, long a_needpoint, long a_gachastamprewarddetaillistid)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_gachastampid, a_needpoint, a_gachastamprewarddetaillistid);
	}
	
	//------------------------------------------------------------
	//  リクエスト
	//------------------------------------------------------------
	public void RequestWithArgument()
	{
		// Falls back to Request_Error when an error-page jump is already pending.
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	//------------------------------------------------------------
	//  リクエスト時の引数をStringで返す
	//------------------------------------------------------------
	protected override void DoRequest(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Gacha/getGachaStampRewardDtlList");
		
		// Without arguments, the request goes out with no gachaStampRewardDtlId.
		if(m_Param != null)
		{
			// パラメータを送るならここで
			AddParam("gachaStampRewardDtlId", m_Param.m_GachaStampRewardDetailListId.ToString());
		}
		else
		{
			// なし
		}
	}
	
	//------------------------------------------------------------
	//  成功したときの追加処理
	//------------------------------------------------------------
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// The detail list is emptied before parsing, so it holds only this response's entries;
			// a missing list leaves it empty.
			m_Param.m_ResultData.issuccess				= true;
			m_Param.m_ResultData.message				= CallBackResultData.eMessage.None;
			
			// 一旦クリアしておく
			m_Param.m_WorkData.m_GachaStampRewardDetailList.Clear();

			LitJson.JsonData _w_json_list = LayoutDataTool.Json_GetItem(a_json, "gachaStampRewardDtlList");
			if(_w_json_list != null)
			{
				for (int i = 0; i < _w_json_list.Count; i++)
				{
					LitJson.JsonData _w_json = _w_json_list[i];
					if(_w_json != null)
					{
						GachaTool.GachaStampRewardDetailItem _w_work = new GachaTool.GachaStampRewardDetailItem();
						if(_w_work != null)
						{
							_w_work.m_GachaStampId						= m_Param.m_GachaStampId;
							_w_work.m_NeedPoint							= m_Param.m_NeedPoint;
							_w_work.m_GachaStampRewardDetailListId		= m_Param.m_GachaStampRewardDetailListId;
							_w_work.m_GachaStampRewardId				= LayoutDataTool.Json_GetLongValue(_w_json, "baseRewardId");
							_w_work.m_RewardState_RewardBase			= new LayoutParam_Reward();
							_w_work.m_RewardState_RewardBase.Json_SetParam_Base(_w_json, "rewardKind", "rewardValue", "rewardCount");
							// Both base and weapon fields are parsed for every entry, whatever its
							// kind.
							_w_work.m_RewardState_RewardBase.Json_SetParam_Weapon(_w_json, "initLevel", "levelMax", "initRank", "skillLevel1", "skillLevel2", "skillLevel3");
							// ITEM, WEAPON and CHARA map to their own types, while MAG_STONE,
							// MATERIAL, MONEY and BLACK all become SpecialItem. Any other kind
							// leaves m_Type as the new item had it.
							switch(_w_work.m_RewardState_RewardBase.Get_Kind())
							{
							case eItemKind.ITEM:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.Item;
								break;
							case eItemKind.WEAPON:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.Weapon;
								break;
							case eItemKind.CHARA:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.Chara;
								break;
							case eItemKind.MAG_STONE:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.SpecialItem;
								break;
							case eItemKind.MATERIAL:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.SpecialItem;
								break;
							case eItemKind.MONEY:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.SpecialItem;
								break;
							case eItemKind.BLACK:
								_w_work.m_Type = GachaTool.GachaStampRewardDetailItem.Type.SpecialItem;
								break;
							}
						}
						if(_w_work != null)
						{
							m_Param.m_WorkData.m_GachaStampRewardDetailList.Add(_w_work);
						}
					}
				}
			}
		}
		else
		{
			// なし
		}
		// Cleared on every path, so a later callback changes nothing until SetArgument runs again.
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  エラー時の追加処理
	//------------------------------------------------------------
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// Only the code and message are recorded before the detail list is cleared.
			m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
			
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampRewardDetailList.Clear();
		}
		else
		{
			// なし
		}
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  Fail時の追加処理
	//------------------------------------------------------------
	protected override void DoDidFailure()
	{
		// A transport failure clears the detail list and leaves the result object untouched.
		if(m_Param != null)
		{
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampRewardDetailList.Clear();
		}
		else
		{
			// なし
		}
		m_Param = null;
	}
	
};
