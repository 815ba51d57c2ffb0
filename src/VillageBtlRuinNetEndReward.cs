/*
 * Ends reward receipt for one raid detail. DoRequest sets the URL and two parameters. The success,
 * error and failure callbacks are empty, so callers see the result only through NetBase.
 */
using LitJson;

public class VillageBtlRuinNetEndReward : NetBase
{
// コンストラクタ
	public VillageBtlRuinNetEndReward(){}

	//--------------------------------------------------------------
	/*
	 * @brief リクエスト生成前に通る
	 */
	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/endRcvFindReward" );
		// args must hold an int and then a long. Unboxing a boxed int as long, for example, throws
		// InvalidCastException.
		AddParam( "eventKind", (int)args[0] );
		AddParam( "findRaidDtlId", (long)args[1] );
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
