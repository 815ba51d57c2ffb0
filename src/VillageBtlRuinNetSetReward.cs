/*
 * Sends a reward-receipt request for one raid detail with the event kind, detail id, reward kind
 * and receipt position. The success, error and failure callbacks are empty, so nothing from the
 * response is stored here.
 */
using LitJson;

public class VillageBtlRuinNetSetReward : NetBase
{
// コンストラクタ
	public VillageBtlRuinNetSetReward(){}

	//--------------------------------------------------------------
	/*
	 * @brief リクエスト生成前に通る
	 */
	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/rcvFindReward" );
		AddParam( "eventKind", (int)args[0] );
		AddParam( "findRaidDtlId", (long)args[1] );
		// args must be int, long, int, int in that order. A differently boxed value makes its cast
		// throw.
		AddParam( "rcvRewardKind", (int)args[2] );
		AddParam( "rcvPosKind", (int)args[3] );
	}

	//--------------------------------------------------------------
	/*
	 * @brief Http通信成功時に通る
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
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
