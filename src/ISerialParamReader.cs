/// <summary>
/// 列番号で値を読むパラメータ
/// </summary>
public interface ISerialParamReader
{
	int GetParam( int item );
}
