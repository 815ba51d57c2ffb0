/// <summary>
/// [通信]村マップ移動要求.
/// </summary>
public class VillageNetMovingReq : NetBase
{
	private VillageMain m_Parent;

    /// <summary>
    /// コンストラクタ
    /// </summary>
	public VillageNetMovingReq( VillageMain parent )
	{
		m_Parent = parent;
	}

    /// <summary>
    /// REQUEST
    /// </summary>
	protected override void DoRequest(params object[] args)
	{
		// No parameters are sent. The caller reads the result through ChkSuccess and ChkError.
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestMovingMap" );
	}

    /// <summary>
    /// 通信成功
    /// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
	}

    /// <summary>
    /// 通信異常
    /// </summary>
	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

    /// <summary>
    /// 通信失敗
    /// </summary>
	protected override void DoDidFailure()
	{
	}
}
