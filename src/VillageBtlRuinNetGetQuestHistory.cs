/*
 * Fetches the battle history for one raid. DoRequest drops the previous list and sends the event
 * kind, raid id and user id. DoDidSuccess allocates a fresh array sized to the response, with no
 * cap. After an empty or absent questHstList, HistoryList stays null and HistoryListNum 0.
 */
using LitJson;

public class VillageBtlRuinNetGetQuestHistory : NetBase
{
	private CorpsBattleHistory[] m_HistoryList;
	private int m_HistoryListNum;

// コンストラクタ
	public VillageBtlRuinNetGetQuestHistory(){}
	public CorpsBattleHistory[] HistoryList { get{ return m_HistoryList; } }
	public int HistoryListNum { get{ return m_HistoryListNum; } }

	//--------------------------------------------------------------
	/*
	 * @brief リクエスト生成前に通る
	 */
	protected override void DoRequest(params object[] args)
	{
		// 初期化
		m_HistoryList = null;
		// The reset list is what callers see if the request fails or the response has no entries.
		m_HistoryListNum = 0;
// URL
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindQuestHstList" );

		// 送信パラメータ
		AddParam( "eventKind", (int)args[0] );
		// args are an int and then two longs. Any other boxed type makes these casts throw.
		AddParam( "findRaidId", (long)args[1] );
		AddParam( "findUserId", (long)args[2] );
	}

	//--------------------------------------------------------------
	/*
	 * @brief Http通信成功時に通る
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		JsonData qhist_list_json = NetUtil.GetJsonArray( jdata, "questHstList" );
		if( qhist_list_json!=null && qhist_list_json.Count>0 )
		{
			// Unlike the pooled lists in the other requests, each success builds a new array, so
			// references to an earlier array keep their old contents.
			m_HistoryList = new CorpsBattleHistory[qhist_list_json.Count];
			m_HistoryListNum = qhist_list_json.Count;

			for( int i=0; i<qhist_list_json.Count; i++ )
			{
				m_HistoryList[i] = new CorpsBattleHistory();
				
				HistoryList[i].m_UserId = long.Parse( NetUtil.GetJsonString(qhist_list_json[i], "userId", null) );
				HistoryList[i].m_UserName = NetUtil.GetJsonString( qhist_list_json[i], "userName", null );
				HistoryList[i].m_SallyCount = int.Parse( NetUtil.GetJsonString(qhist_list_json[i], "sallyCount", null) );
				HistoryList[i].m_Damage = int.Parse( NetUtil.GetJsonString(qhist_list_json[i], "damage", null) );
				// Keeps 14 characters starting at index 2 of damageDt, dropping the first two.
				HistoryList[i].m_DamageDate = NetUtil.GetJsonString( qhist_list_json[i], "damageDt", null ).Substring(2,14);
			}
		}
	}
	
	//--------------------------------------------------------------
	/*
	 * @brief Http通信のResult=1の時に呼ばれる
	 */
	protected override void DoDidError(JsonData jdata)
	{
		// エラーが出た時の処理
	}
	
	//--------------------------------------------------------------
	/*
	 * @brief Http通信失敗時に通る
	 */
	protected override void DoDidFailure()
	{
		// 通信失敗時の処理
	}
}
