using UnityEngine;
/// <summary>
/// 汎用ダイアログの要素とするクラスが実装すべきインターフェイス
/// </summary>
public interface IZalvobexDialogLayoutDataViewRoot : IZalvobexDialogLayoutDataView
{
	/// <summary>
	/// サウンド再生要求
	/// </summary>
	/// <param name="a_sounddata">Sounddata.</param>
	void Req_PlaySound(CallBackSoundData a_sounddata);
	/// <summary>
	/// ダイアログ閉じる要求
	/// </summary>
	void Req_Close();
}
