    /// <summary>
    /// タッチ開始ハンドラ
    /// </summary>
    public delegate void onTouchBegin(ViewBase v, MyTouchInfo touchInfo);

    /// <summary>
    /// タッチ終了ハンドラ
    /// </summary>
    public delegate void onTouchEnd(ViewBase v, MyTouchInfo touchInfo);

    /// <summary>
    /// タッチ移動ハンドラ
    /// </summary>
    public delegate void onTouchMove(ViewBase v, MyTouchInfo touchInfo);
