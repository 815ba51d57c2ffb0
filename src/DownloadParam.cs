using UnityEngine;

/// <summary>
/// 受信成功
/// </summary>
/// <param name="www">クラス</param>
/// <param name="encrypt">暗号化するか</param>
public delegate void DidReceiveSuccess(UnityTool.WWWEx www, bool encrypt);

/// <summary>
/// 受信失敗
/// </summary>
/// <param name="www">クラス</param>
/// <param name="encrypt">暗号化するか</param>
/// <param name="timeOut">タイムアウトしたか</param>
public delegate void DidReceiveFailure(UnityTool.WWWEx www, bool encrypt, bool timeOut);

/// <summary>
/// AB受信成功
/// </summary>
/// <param name="result">The result.</param>
/// <param name="buf_no">Buff no.</param>
public delegate void DidDownloadSuccess(AssetBundleResult result, int buf_no);

/// <summary>
/// AB受信失敗
/// </summary>
/// <param name="result">メッセージ</param>
public delegate void DidDownloadFailure(AssetBundleResult result);

/// <summary>
/// プログレバーを回す
/// </summary>
/// <param name="is_cached">キャッシュから読み込んだか</param>
/// <param name="progress">割合いがある場合</param>
/// <param name="uploadProgress">UPの割合いがある場合</param>
public delegate void DidDownloadProgress(bool is_cached, float progress, float uploadProgress);
