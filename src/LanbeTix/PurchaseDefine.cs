namespace LanbeTix
{
    // パーチェス 処理状態
    public enum PurchaseState
    {
        /// <summary>
        /// None is 0, so a fresh state before initialisation reads as None.
        /// </summary>
        None,
        Initialized,
        Purchasing,
        Purchased,
        Failed,
        GettingProductList,
        GotProductList,
        Consuming,
        Consumed,
        Canceled,
    }
    
    // パーチェス 要求コマンドの種類
    public enum PurchaseCommand
    {
        /// <summary>
        /// Illegal is -1, so the valid commands take 0 to 2.
        /// </summary>
        Illegal = -1,
        State,                  // 状態送信
        Receipt,                // レシート情報送信
        Product,                // プロダクト情報送信
    }

    // レシート情報 送信結果
    public enum PurchaseReceiptResult
    {
        None,
        Sending,                // 送信中
        Succeeded,              // 送信に成功した
        AlreadyReceived,        // 送信中：サーバーが同一のレシート情報を受け取っていた
        Error,                  // エラー発生
    }
    
	// パーチェス エラーの詳細
    public enum PurchaseErrorCode
    {
        None,
        Uninitialize,           // パーチェス ネイティブプラグインが 未初期化の状態
        Disable,                // デバイス上で アプリ内課金が無効になっている状態
        ServiceStart,           // サービス開始に失敗した
        /// <summary>
        /// Means a receipt send failed, most likely because the server had already received it.
        /// </summary>
        ReceivedReceipt,        // レシート情報の送信処理でエラー（サーバーが以前に受け取った情報だった可能性が高い）
		IllegalProduct,			// 不正なプロダクトＩＤ
        Other,                  // その他
    }
}
