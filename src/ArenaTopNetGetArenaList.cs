
/// <summary>
/// Fetches the arena's rank-event and arrival-event lists from the server, copies them into
/// caller-supplied work data and reports the outcome through a CallBackResultData. The caller binds
/// the result and work objects with SetArgument and then calls RequestWithArgument. DoRequest sets
/// the endpoint, and the success, error or failure handler processes the reply. Every handler drops
/// the bound Param at its end. SetArgument must therefore be called again before the next request;
/// otherwise the handlers leave the result and work data untouched. A successful reply also writes
/// static fields on ComBattle: the maximum match count and an event end time.
/// </summary>
public class ArenaTopNetGetArenaList : NetBase
{
	//リクエスト時の引数.
	private class Param
	{
		public CallBackResultData	m_ResultData;
		public ArenaTopTool.ArenaTopWorkData	m_WorkData;
		
		/// <summary>
		/// Building a Param resets the result data, so anything an earlier request left on it is
		/// cleared when SetArgument is called, not when the reply arrives.
		/// </summary>
		public Param( CallBackResultData a_resultdata, ArenaTopTool.ArenaTopWorkData a_workata )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workata;
			// リザルトデータの内容を削除.
			m_ResultData.Reset();
		}
	}
	
	//変数郡.
	private Param	m_Param = null;
	
	//=========================================================================
	public ArenaTopNetGetArenaList()
		: base()
	{
	}
	//=========================================================================
	public void SetArgument( CallBackResultData a_resultdata, ArenaTopTool.ArenaTopWorkData a_workdata )
	{
		m_Param	= new Param( a_resultdata, a_workdata );
	}
	//=========================================================================
	public void RequestWithArgument()
	{
		// When an error-page jump is already pending, Request_Error is used instead of Request, so
		// no normal request goes out in that state.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false )
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	//=========================================================================
	protected override void DoRequest( params object[] a_args )
	{
		// The endpoint is the common base URL plus a fixed path; no request parameters are added
		// in this method.
		SetAction( HttpAdrData.GetCommonUrl()+"Arena/getArenaEventList" );

		//送信データの作成.
		if( m_Param != null )
		{	
		}
	}
	//=========================================================================
	//レスポンス時処理.
	protected override void DoDidSuccess( LitJson.JsonData a_json )
	{
		// Without a bound Param (SetArgument not called since the last reply), the response is
		// ignored apart from clearing m_Param.
		if( m_Param != null )
		{
			CallBackResultData resultdata = m_Param.m_ResultData;
			ArenaTopTool.ArenaTopWorkData workdata = m_Param.m_WorkData;
			
			resultdata.issuccess = true;
			resultdata.message = CallBackResultData.eMessage.None;
			
			// Both lists are emptied and update_time is set to -1 before parsing. A missing
			// updateDt therefore leaves -1, and a missing or null list key leaves that list empty
			// instead of holding old entries.
			workdata.arena_list.Clear();
			workdata.arrival_list.Clear();
			workdata.update_time = -1;

			//返ってきたデータ類の格納.
			//更新日時.
			if( LayoutDataTool.Json_IsExistItem( a_json, "updateDt" ) == true )
			{
				workdata.update_time = LayoutDataTool.Json_GetDateValue( a_json, "updateDt" );
			}

			// The combo fields are written only when combo is present; otherwise combo_count,
			// combo_endtime and combo_rate keep their earlier values. Inside this block a missing
			// comboEndDt keeps the old end time, whereas a missing comboRate becomes 0.
			if( LayoutDataTool.Json_IsExistItem( a_json, "combo" ) == true )
			{
				workdata.combo_count = LayoutDataTool.Json_GetLongValue( a_json, "combo" );
				if( LayoutDataTool.Json_IsExistItem( a_json, "comboEndDt" ) == true )
				{
					workdata.combo_endtime = LayoutDataTool.Json_GetDateValue( a_json, "comboEndDt" );
				}
				if( LayoutDataTool.Json_IsExistItem( a_json, "comboRate" ) == true )
				{
					workdata.combo_rate = LayoutDataTool.Json_GetLongValue( a_json, "comboRate" );
				}
				else
				{
					workdata.combo_rate = 0;
				}
			}
			
			//探索出来る最大回数.
			ComBattle.ArenaNextMatchMax = LayoutDataTool.Json_GetIntValue( a_json, "maxBattleCount" );

			//ランクイベントのリスト.
			LitJson.JsonData item_list = LayoutDataTool.Json_GetItem( a_json, "rankEventList" );

			if( item_list != null )
			{
				for( int i = 0; i < item_list.Count; ++i )
				{
					LitJson.JsonData data = item_list[i];
					ArenaTopTool.ArenaListItem item = new ArenaTopTool.ArenaListItem();
					
					item.rankevent_id = LayoutDataTool.Json_GetLongValue( data, "rankEventId" );
					// Visibility defaults to shown. An absent rankEventViewFlg gives true and 1
					// gives true; any other value, such as 0 or 2, gives false.
					if( LayoutDataTool.Json_IsExistItem( data, "rankEventViewFlg" ) == true )
					{
						if( LayoutDataTool.Json_GetIntValue( data, "rankEventViewFlg" ) == 1 )
						{
							item.visible_flag	= true;
						}
						else
						{
							item.visible_flag	= false;
						}
					}
					else
					{
						item.visible_flag	= true;
					}
					
					item.title			= LayoutDataTool.Json_GetStringValue( data, "rankEventName" );
					item.info			= LayoutDataTool.Json_GetStringValue( data, "rankEventContent" );
					
					//イベントの説明のリストのタイプと値.
					item.regulation_list = new long[6];
					// The six slots hold three interleaved type/value pairs: even index 2k is
					// regulationType(k+1) and odd index 2k+1 is its value, so slots 4 and 5 form
					// the third pair.
					item.regulation_list[0] = LayoutDataTool.Json_GetLongValue( data, "regulationType1" );
					item.regulation_list[1] = LayoutDataTool.Json_GetLongValue( data, "regulationValue1" );
					item.regulation_list[2] = LayoutDataTool.Json_GetLongValue( data, "regulationType2" );
					item.regulation_list[3] = LayoutDataTool.Json_GetLongValue( data, "regulationValue2" );
					item.regulation_list[4] = LayoutDataTool.Json_GetLongValue( data, "regulationType3" );
					item.regulation_list[5] = LayoutDataTool.Json_GetLongValue( data, "regulationValue3" );
					
					//使用基礎力.
					if( LayoutDataTool.Json_IsExistItem( data, "useArenaPoint" ) == true )
					{
						item.usepoint = LayoutDataTool.Json_GetLongValue( data, "useArenaPoint" );
					}
					else
					{
						//このデータが見つからない場合は毎回1基礎力消費である.
						item.usepoint = 1;
					}
					
					//イベント期間.
					item.start_time		= LayoutDataTool.Json_GetDateValue( data, "startDt" );
					item.end_time		= LayoutDataTool.Json_GetDateValue( data, "endDt" );
					// This static is overwritten for every rank event, so after the loop it holds
					// the last event's end time; with three events it holds the third one's endDt.
					ComBattle.ArenaEndDateTime = item.end_time;
					
					//ランクイベント出現期間.
					item.deadline_time	= LayoutDataTool.Json_GetDateValue( data, "rankEndDt" );

					//バナー画像.
					item.banner_id		= LayoutDataTool.Json_GetLongValue( data, "bannerNo" );
					item.banner_url		= LayoutDataTool.Json_GetStringValue( data, "bannerUrl" );
					// An absent tranType becomes 0, while most neighbouring fields are read
					// without any existence check.
					if( LayoutDataTool.Json_IsExistItem( data, "tranType" ) == true )
					{
						item.banner_trantype = LayoutDataTool.Json_GetLongValue( data, "tranType" );
					}
					else
					{
						item.banner_trantype = 0;
					}

					//bgm音楽.
					item.bgmid			= LayoutDataTool.Json_GetLongValue( data, "bgmId" );

					//プレイヤー自信のランキング.
					item.rank		= LayoutDataTool.Json_GetLongValue( data, "rank" );
					
					//ランキングカテゴリ.
					item.category	= LayoutDataTool.Json_GetLongValue( data, "category" );
					
					//プレイヤー総数.
					item.rankmax	= LayoutDataTool.Json_GetLongValue( data, "participant" );
					
					//プレイヤー自信のポイント.
					item.rankpoint	= LayoutDataTool.Json_GetLongValue( data, "rankPoint" );
					
					//前回編成隊表示排出ページ位置(頁数でなく、キーがページが始まるミッションナンバー).
					item.last_organize_pageindex	= LayoutDataTool.Json_GetLongValue( data, "corpsNo" );

					//リストに登録.
					workdata.arena_list.Add( item );
				}
			}

			LitJson.JsonData arrival_item_list	= LayoutDataTool.Json_GetItem( a_json, "arrivalEventList" );

			if( arrival_item_list != null )
			{
				for( int i = 0; i < arrival_item_list.Count; ++i )
				{
					LitJson.JsonData data = arrival_item_list[i];
					ArenaTopTool.ArrivalListItem item = new ArenaTopTool.ArrivalListItem();
					
					item.arrivalevent_id = LayoutDataTool.Json_GetLongValue( data, "arrivalEventId" );
					// Arrival events use the same visibility rule as rank events: absent or 1
					// means visible, and anything else means hidden.
					if( LayoutDataTool.Json_IsExistItem( data, "arrivalEventViewFlg" ) == true )
					{
						if( LayoutDataTool.Json_GetIntValue( data, "arrivalEventViewFlg" ) == 1 )
						{
							item.visible_flag	= true;
						}
						else
						{
							item.visible_flag	= false;
						}
					}
					else
					{
						item.visible_flag	= true;
					}
					item.title				= LayoutDataTool.Json_GetStringValue( data, "arrivalEventName" );
					item.info				= LayoutDataTool.Json_GetStringValue( data, "arrivalEventContent" );
					item.start_time			= LayoutDataTool.Json_GetDateValue( data, "startDt" );
					item.end_time			= LayoutDataTool.Json_GetDateValue( data, "endDt" );
					item.deadline_time		= LayoutDataTool.Json_GetDateValue( data, "arrivalEndDt" );
					item.totalpoint			= LayoutDataTool.Json_GetLongValue( data, "totalPoint" );

					//リストに登録.
					workdata.arrival_list.Add( item );
				}
			}
		}
		else
		{
		}
		
		m_Param = null;
	}
	//=========================================================================
	//レスポンスエラー時処理.
	protected override void DoDidError( LitJson.JsonData a_json )
	{
		// Only the network result code and message are copied onto the result data. The work data
		// is not touched, so its lists keep whatever the last successful reply stored.
		if( m_Param != null )
		{
			CallBackResultData resultdata = m_Param.m_ResultData;

			//ネットリザルトステートを覚えとく.
			resultdata.result_netresultcode		= ResultCode;
			resultdata.result_netresultmessage	= ErrorMessage;
		}
		else
		{
		}
		
		m_Param = null;
	}
	//=========================================================================
	//通信失敗時の処理.
	protected override void DoDidFailure()
	{
		// A communication failure writes nothing to the result or work data; only the Param
		// binding is dropped.
		if( m_Param != null )
		{
		}
		else
		{
		}
		
		m_Param = null;
	}
}
