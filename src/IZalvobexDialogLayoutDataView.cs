/// <summary>
/// 汎用ダイアログのビューが呼び出し元に求めるインターフェイス
/// </summary>
public interface IZalvobexDialogLayoutDataView
{
}
