
/// <summary>
/// 汎用2D表示  デフォルトコールバック類
/// </summary>
public partial class ComDisp2DDefaultCallBack
{
    /// <summary>
    /// ガチャ表示_抽選結果のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_GachaDisp_Result(CallBackResultData a_resultdata)
    {
        // A registered handler's boolean becomes this method's result. With no handler, the method
        // falls through to return true, so the caller sees success although nothing was shown and
        // a_resultdata was left untouched.
        if (m_CallBack_Req_GachaDisp_Result != null)
        {
            // The handler receives the caller's own a_resultdata object, so anything it writes
            // there is what the caller reads back after this returns.
            return m_CallBack_Req_GachaDisp_Result(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }


    /// <summary>
    /// スタンプ抽選結果表示のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_nomalmode">true=通常モードで表示 false=演出モードで表示</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_GachaDisp_Stamp(CallBackResultData a_resultdata, bool a_nomalmode, float a_scrollbarvalue)
    {
        // SetCallBack_GachaDisp_Stamp and UnSetCallBack_GachaDisp_Stamp set and clear this handler
        // together with its busy check. This null test stops a call made after unsetting from
        // throwing.
        if (m_CallBack_Req_GachaDisp_Stamp != null)
        {
            // All three arguments pass through unchanged, and a_scrollbarvalue is neither clamped
            // nor checked here, so any range rule for it belongs to the handler. For example, 1.5f
            // reaches the handler as 1.5f.
            return m_CallBack_Req_GachaDisp_Stamp(a_resultdata, a_nomalmode, a_scrollbarvalue);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// メール表示_メール送信のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MailDisp_SendMail(CallBackResultData a_resultdata, string[] a_body, long a_userid, string a_openuserid, string a_username)
    {
        // With no send handler registered, no mail goes anywhere, yet the method still returns
        // true. A caller that reports success from this value would report it for a mail that was
        // never handed to any handler.
        if (m_CallBack_Req_MailDisp_SendMail != null)
        {
            // a_body is an array, so the handler gets a reference to the caller's array and can
            // see or change its contents. A null or empty body, and any user id including 0, is
            // passed on without a check here.
            return m_CallBack_Req_MailDisp_SendMail(a_resultdata, a_body, a_userid, a_openuserid, a_username);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// メール表示_メール一覧＆本文のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_recvlistmode">true = 受信トレイ　false = 送信トレイ</param>
    /// <param name="a_data_listindex">トレイ内のデータ順番（０から）</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MailDisp_MailView(CallBackResultData a_resultdata, bool a_recvlistmode, int a_data_listindex)
    {
        // SetCallBack_MailDisp_MailView installs this handler. When it is null, the default path
        // returns true without touching either the tray choice or the index.
        if (m_CallBack_Req_MailDisp_MailView != null)
        {
            // a_data_listindex is forwarded without a bounds check. An index of 3 into a two-item
            // tray reaches the handler as 3, and a_recvlistmode decides which tray that index
            // refers to: true for received, false for sent.
            return m_CallBack_Req_MailDisp_MailView(a_resultdata, a_recvlistmode, a_data_listindex);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// メール表示_メールトップのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MailDisp_Top(CallBackResultData a_resultdata)
    {
        // This follows the same rule as the other requests: the handler's return value wins, and
        // the path with no handler reports true.
        if (m_CallBack_Req_MailDisp_Top != null)
        {
            // a_resultdata is the only argument here, so anything the top screen hands back has to
            // be written into that object by the handler.
            return m_CallBack_Req_MailDisp_Top(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// メール表示_ユーザー選択のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MailDisp_UserSelect(CallBackResultData a_resultdata)
    {
        // SetCallBack_MailDisp_UserSelect pairs this handler with IsBusy_MailDisp_UserSelect's
        // check. UnSetCallBack_MailDisp_UserSelect nulls both, after which this returns true.
        if (m_CallBack_Req_MailDisp_UserSelect != null)
        {
            // The handler's result is returned as is, so a false from it is the only way this
            // request reports failure.
            return m_CallBack_Req_MailDisp_UserSelect(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }


    /// <summary>
    /// メール表示_リザルトダイアログ表示のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_rewarditem_list">報酬アイテムリスト</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MailDisp_ResultDialog(CallBackResultData a_resultdata, LayoutParam_Reward[] a_rewarditem_list)
    {
        // a_rewarditem_list goes through by reference. A null or zero-length reward list is not
        // filtered here, so the handler must cope with both.
        if (m_CallBack_Req_MailDisp_ResultDialog != null)
        {
            // The reward array and the result container reach the handler in the order the caller
            // gave them. No copy of the array is made first.
            return m_CallBack_Req_MailDisp_ResultDialog(a_resultdata, a_rewarditem_list);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン作成表示_ビューモードのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MakeUnionDisp_View(CallBackResultData a_resultdata)
    {
        // SetCallBack_MakeUnionDisp_View supplies this handler. Until it is called, or after
        // UnSetCallBack_MakeUnionDisp_View, the request succeeds without any effect.
        if (m_CallBack_Req_MakeUnionDisp_View != null)
        {
            return m_CallBack_Req_MakeUnionDisp_View(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン作成表示_作成ウィンドウのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MakeUnionDisp_MakeWindow(CallBackResultData a_resultdata)
    {
        // The window handler comes from SetCallBack_MakeUnionDisp_MakeWindow. A null field means
        // the default true result.
        if (m_CallBack_Req_MakeUnionDisp_MakeWindow != null)
        {
            return m_CallBack_Req_MakeUnionDisp_MakeWindow(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン作成表示_検索ボタンのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MakeUnionDisp_SearchUnion(CallBackResultData a_resultdata)
    {
        // The search request on the creation screen keeps a separate field from
        // Req_UnionDisp_SearchUnion. Registering one does not make the other work.
        if (m_CallBack_Req_MakeUnionDisp_SearchUnion != null)
        {
            // Only a_resultdata is forwarded, so any search conditions reach the handler through
            // that object or through state the handler holds itself.
            return m_CallBack_Req_MakeUnionDisp_SearchUnion(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン作成表示_参加申請のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_MakeUnionDisp_JoinRequestUnion(CallBackResultData a_resultdata)
    {
        // With no join-request handler, this still returns true, so no request is forwarded even
        // though the return value shows success.
        if (m_CallBack_Req_MakeUnionDisp_JoinRequestUnion != null)
        {
            // The handler's own success flag is returned unchanged.
            return m_CallBack_Req_MakeUnionDisp_JoinRequestUnion(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }


    /// <summary>
    /// ユニオン参加者表示_表示用のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_my_unionid">自分のいるユニオンのID</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_Info(CallBackResultData a_resultdata, long a_my_unionid)
    {
        // The result is true whatever a_my_unionid holds, 0 included, whenever no handler is
        // registered.
        if (m_CallBack_Req_UnionDisp_Info != null)
        {
            return m_CallBack_Req_UnionDisp_Info(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン参加者表示_参加申請メニューのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_JoinRequestListMenu(CallBackResultData a_resultdata)
    {
        // SetCallBack_UnionDisp_JoinRequestListMenu registers this handler. Clearing it turns the
        // request into a call that always returns true.
        if (m_CallBack_Req_UnionDisp_JoinRequestListMenu != null)
        {
            // a_resultdata is the only channel through which the handler can return details beyond
            // its boolean.
            return m_CallBack_Req_UnionDisp_JoinRequestListMenu(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン参加者表示_脱退希望者メニューのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_ApplyWaitListMenu(CallBackResultData a_resultdata)
    {
        // The field checked here is set by SetCallBack_UnionDisp_ApplyWaitListMenu and cleared by
        // the matching UnSet method. Both change it together with the busy check.
        if (m_CallBack_Req_UnionDisp_ApplyWaitListMenu != null)
        {
            // The handler's verdict is passed straight back with no extra handling.
            return m_CallBack_Req_UnionDisp_ApplyWaitListMenu(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン参加者表示_操作のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_data_listindex">展開した人のインデックス番号</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_Pop(CallBackResultData a_resultdata, int a_data_listindex)
    {
        // Without a handler, the index is ignored and the request reports true.
        if (m_CallBack_Req_UnionDisp_Pop != null)
        {
            // a_data_listindex is forwarded as is. A negative value such as -1 is not rejected
            // here, so checking that the index points at a listed person is left to the handler.
            return m_CallBack_Req_UnionDisp_Pop(a_resultdata, a_data_listindex);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン表示_作成完了のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_Make(CallBackResultData a_resultdata)
    {
        // SetCallBack_UnionDisp_Make installs the handler for the creation-complete request. Until
        // then, this request reports success.
        if (m_CallBack_Req_UnionDisp_Make != null)
        {
            // The handler decides success or failure, and this method returns that value
            // unchanged.
            return m_CallBack_Req_UnionDisp_Make(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン表示_オプションのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_Option(CallBackResultData a_resultdata)
    {
        // Like every request in this class, a missing handler is treated as success, not failure.
        if (m_CallBack_Req_UnionDisp_Option != null)
        {
            // The handler receives a_resultdata only.
            return m_CallBack_Req_UnionDisp_Option(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン表示_検索のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_SearchUnion(CallBackResultData a_resultdata)
    {
        // This search field is independent of the one read by Req_MakeUnionDisp_SearchUnion. Each
        // is set through its own SetCallBack method.
        if (m_CallBack_Req_UnionDisp_SearchUnion != null)
        {
            // The handler's boolean becomes the result.
            return m_CallBack_Req_UnionDisp_SearchUnion(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン表示_フリーのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_Free(CallBackResultData a_resultdata)
    {
        // SetCallBack_UnionDisp_Free and UnSetCallBack_UnionDisp_Free manage the field tested
        // here.
        if (m_CallBack_Req_UnionDisp_Free != null)
        {
            // Only the result container is forwarded.
            return m_CallBack_Req_UnionDisp_Free(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// ユニオン表示_ソート設定ウィンドウのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_UnionDisp_SortWindow(CallBackResultData a_resultdata, int[] a_sortitemtype, string[] a_sortitemname_textformat)
    {
        // When no handler is registered, the sort item arrays are dropped and the request reports
        // true.
        if (m_CallBack_Req_UnionDisp_SortWindow != null)
        {
            // Both arrays are passed by reference and their lengths are not compared here. Whether
            // a_sortitemtype and a_sortitemname_textformat must line up, for example three types
            // with three formats, is up to the handler.
            return m_CallBack_Req_UnionDisp_SortWindow(a_resultdata, a_sortitemtype, a_sortitemname_textformat);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// 掲示板表示_スレ一覧のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_BbsDisp_ThreadListMenu(CallBackResultData a_resultdata)
    {
        // SetCallBack_BbsDisp_ThreadListMenu supplies this handler. A null field gives the default
        // true result.
        if (m_CallBack_Req_BbsDisp_ThreadListMenu != null)
        {
            // The thread list handler's boolean is returned unchanged.
            return m_CallBack_Req_BbsDisp_ThreadListMenu(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// 掲示板表示_書き込みリスト画面のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <param name="a_data_listindex">書き込みリストの順番（０から）</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_BbsDisp_WriteCommentListMenu(CallBackResultData a_resultdata, int a_data_listindex)
    {
        // With no handler, the comment-list index is ignored and the request reports true.
        if (m_CallBack_Req_BbsDisp_WriteCommentListMenu != null)
        {
            // a_data_listindex is counted from 0 and forwarded without a bounds check, so an index
            // past the end of the list reaches the handler unchanged.
            return m_CallBack_Req_BbsDisp_WriteCommentListMenu(a_resultdata, a_data_listindex);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// 団結表示_人物詳細 新規ビューのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_OrganizeDisp_NewViewListMenu(CallBackResultData a_resultdata)
    {
        // SetCallBack_OrganizeDisp_NewViewListMenu registers the handler tested here.
        if (m_CallBack_Req_OrganizeDisp_NewViewListMenu != null)
        {
            // Only a_resultdata travels to the handler.
            return m_CallBack_Req_OrganizeDisp_NewViewListMenu(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// 団結表示_支援のレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_OrganizeDisp_Support(CallBackResultData a_resultdata)
    {
        // The support request falls back to true when no handler is set.
        if (m_CallBack_Req_OrganizeDisp_Support != null)
        {
            // The support handler's own result is what the caller sees.
            return m_CallBack_Req_OrganizeDisp_Support(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /// <summary>
    /// 選択リスト表示定義_セレクトリストメニューのレクエスト
    /// </summary>
    /// <param name="a_resultdata">戻り値受信用のデータ</param>
    /// <returns>true=成功 false=失敗</returns>
    public bool Req_SelListDisp_SelectListMenu(CallBackResultData a_resultdata)
    {
        // SetCallBack_SelListDisp_SelectListMenu installs this handler, and
        // UnSetCallBack_SelListDisp_SelectListMenu removes it along with its busy check.
        if (m_CallBack_Req_SelListDisp_SelectListMenu != null)
        {
            // The select-list handler's boolean is returned unchanged.
            return m_CallBack_Req_SelListDisp_SelectListMenu(a_resultdata);
        }

        // とりあえずtrue
        return true;
    }

    /////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_GachaDisp_Result()
    {
        // Both halves are cleared together so that neither a stale request handler nor a stale
        // busy check stays reachable. Afterwards Req_GachaDisp_Result returns true and
        // IsBusy_GahcaDisp_Result returns false.
        m_CallBack_Req_GachaDisp_Result = null;
        m_CallBack_IsBusy_GachaDisp_Result = null;
    }
    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_GahcaDisp_Result(bool a_complete_stop)
    {
        // Busy checks default the opposite way to requests: with no handler the answer is false,
        // meaning not busy, so a caller that polls this before requesting is never blocked.
        if (m_CallBack_IsBusy_GachaDisp_Result != null)
        {
            // a_complete_stop reaches the handler unchanged. Whether true actually ends a running
            // effect is decided only by that handler.
            return m_CallBack_IsBusy_GachaDisp_Result(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Assigning with = replaces any handler set earlier instead of adding to it, so only the
    /// latest registration is ever called. Passing null for either argument leaves that half unset,
    /// which gives its default result.
    /// </summary>
    public void SetCallBack_GachaDisp_Stamp(CallBackType_Req_GachaDisp_Stamp a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        // The request handler and busy handler are stored in separate fields. Req_GachaDisp_Stamp
        // and IsBusy_GahcaDisp_Stamp each test only their own field.
        m_CallBack_Req_GachaDisp_Stamp = a_callback_request;
        m_CallBack_IsBusy_GachaDisp_Stamp = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_GachaDisp_Stamp()
    {
        // After this, Req_GachaDisp_Stamp returns true and IsBusy_GahcaDisp_Stamp returns false
        // until a new registration.
        m_CallBack_Req_GachaDisp_Stamp = null;
        m_CallBack_IsBusy_GachaDisp_Stamp = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_GahcaDisp_Stamp(bool a_complete_stop)
    {
        // With no busy handler, this reports false, so a stamp request is treated as allowed.
        if (m_CallBack_IsBusy_GachaDisp_Stamp != null)
        {
            // The handler's answer, true for busy and false for allowed, is returned as is.
            return m_CallBack_IsBusy_GachaDisp_Stamp(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }


    /// <summary>
    /// Calling this again overwrites both stored handlers at once. Registering a new request
    /// handler with a null busy handler therefore also drops any earlier busy check.
    /// </summary>
    public void SetCallBack_MailDisp_SendMail(CallBackType_Req_MailDisp_SendMail a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        // Req_MailDisp_SendMail reads this field on every call, so a replacement takes effect on
        // the next request.
        m_CallBack_Req_MailDisp_SendMail = a_callback_request;
        m_CallBack_IsBusy_MailDisp_SendMail = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MailDisp_SendMail()
    {
        // Once cleared, send-mail requests report success without a handler and the busy check
        // reports not busy.
        m_CallBack_Req_MailDisp_SendMail = null;
        m_CallBack_IsBusy_MailDisp_SendMail = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MailDisp_SendMail(bool a_complete_stop)
    {
        // With no busy handler, a send is always treated as permitted.
        if (m_CallBack_IsBusy_MailDisp_SendMail != null)
        {
            return m_CallBack_IsBusy_MailDisp_SendMail(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// The same replace-both rule applies: the latest call to this method decides both the view
    /// handler and its busy check.
    /// </summary>
    public void SetCallBack_MailDisp_MailView(CallBackType_Req_MailDisp_MailView a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MailDisp_MailView = a_callback_request;
        m_CallBack_IsBusy_MailDisp_MailView = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MailDisp_MailView()
    {
        // Both mail view fields are nulled in one step so the request and busy paths fall back to
        // their defaults together.
        m_CallBack_Req_MailDisp_MailView = null;
        m_CallBack_IsBusy_MailDisp_MailView = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MailDisp_MailView(bool a_complete_stop)
    {
        // With no handler, the mail view is reported as not busy.
        if (m_CallBack_IsBusy_MailDisp_MailView != null)
        {
            return m_CallBack_IsBusy_MailDisp_MailView(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// The mail top request and its busy check are installed together.
    /// </summary>
    public void SetCallBack_MailDisp_Top(CallBackType_Req_MailDisp_Top a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MailDisp_Top = a_callback_request;
        m_CallBack_IsBusy_MailDisp_Top = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MailDisp_Top()
    {
        // Clears the top-screen pair. A later Req_MailDisp_Top returns true without doing
        // anything.
        m_CallBack_Req_MailDisp_Top = null;
        m_CallBack_IsBusy_MailDisp_Top = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MailDisp_Top(bool a_complete_stop)
    {
        // A missing handler gives false here, meaning not busy.
        if (m_CallBack_IsBusy_MailDisp_Top != null)
        {
            return m_CallBack_IsBusy_MailDisp_Top(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Replaces any earlier user-select pair with this one.
    /// </summary>
    public void SetCallBack_MailDisp_UserSelect(CallBackType_Req_MailDisp_UserSelect a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MailDisp_UserSelect = a_callback_request;
        m_CallBack_IsBusy_MailDisp_UserSelect = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MailDisp_UserSelect()
    {
        m_CallBack_Req_MailDisp_UserSelect = null;
        m_CallBack_IsBusy_MailDisp_UserSelect = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MailDisp_UserSelect(bool a_complete_stop)
    {
        // With no handler, user selection is always reported as free.
        if (m_CallBack_IsBusy_MailDisp_UserSelect != null)
        {
            return m_CallBack_IsBusy_MailDisp_UserSelect(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// The result-dialog pair is stored for Req_MailDisp_ResultDialog and
    /// IsBusy_MailDisp_ResultDialog.
    /// </summary>
    public void SetCallBack_MailDisp_ResultDialog(CallBackType_Req_MailDisp_ResultDialog a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MailDisp_ResultDialog = a_callback_request;
        m_CallBack_IsBusy_MailDisp_ResultDialog = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MailDisp_ResultDialog()
    {
        // After clearing, reward dialogs are no longer shown and the request returns true
        // regardless of the reward list.
        m_CallBack_Req_MailDisp_ResultDialog = null;
        m_CallBack_IsBusy_MailDisp_ResultDialog = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MailDisp_ResultDialog(bool a_complete_stop)
    {
        // A null busy handler means the dialog is reported as not busy.
        if (m_CallBack_IsBusy_MailDisp_ResultDialog != null)
        {
            return m_CallBack_IsBusy_MailDisp_ResultDialog(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }


    /// <summary>
    /// Installs the creation-screen view pair, replacing any earlier one.
    /// </summary>
    public void SetCallBack_MakeUnionDisp_View(CallBackType_Req_MakeUnionDisp_View a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MakeUnionDisp_View = a_callback_request;
        m_CallBack_IsBusy_MakeUnionDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MakeUnionDisp_View()
    {
        m_CallBack_Req_MakeUnionDisp_View = null;
        m_CallBack_IsBusy_MakeUnionDisp_View = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MakeUnionDisp_View(bool a_complete_stop)
    {
        // With nothing registered, this reports false so the view request is not held back.
        if (m_CallBack_IsBusy_MakeUnionDisp_View != null)
        {
            return m_CallBack_IsBusy_MakeUnionDisp_View(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// The make-window request and busy check are set as one pair.
    /// </summary>
    public void SetCallBack_MakeUnionDisp_MakeWindow(CallBackType_Req_MakeUnionDisp_MakeWindow a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MakeUnionDisp_MakeWindow = a_callback_request;
        m_CallBack_IsBusy_MakeUnionDisp_MakeWindow = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MakeUnionDisp_MakeWindow()
    {
        m_CallBack_Req_MakeUnionDisp_MakeWindow = null;
        m_CallBack_IsBusy_MakeUnionDisp_MakeWindow = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MakeUnionDisp_MakeWindow(bool a_complete_stop)
    {
        // A missing handler counts as not busy.
        if (m_CallBack_IsBusy_MakeUnionDisp_MakeWindow != null)
        {
            return m_CallBack_IsBusy_MakeUnionDisp_MakeWindow(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// This pair serves the creation screen's search only, separate from
    /// SetCallBack_UnionDisp_SearchUnion.
    /// </summary>
    public void SetCallBack_MakeUnionDisp_SearchUnion(CallBackType_Req_MakeUnionDisp_SearchUnion a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MakeUnionDisp_SearchUnion = a_callback_request;
        m_CallBack_IsBusy_MakeUnionDisp_SearchUnion = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MakeUnionDisp_SearchUnion()
    {
        m_CallBack_Req_MakeUnionDisp_SearchUnion = null;
        m_CallBack_IsBusy_MakeUnionDisp_SearchUnion = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MakeUnionDisp_SearchUnion(bool a_complete_stop)
    {
        // The default false lets a search request go ahead when no check is registered.
        if (m_CallBack_IsBusy_MakeUnionDisp_SearchUnion != null)
        {
            return m_CallBack_IsBusy_MakeUnionDisp_SearchUnion(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Registers the join-request pair, overwriting whatever was set before.
    /// </summary>
    public void SetCallBack_MakeUnionDisp_JoinRequestUnion(CallBackType_Req_MakeUnionDisp_JoinRequestUnion a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_MakeUnionDisp_JoinRequestUnion = a_callback_request;
        m_CallBack_IsBusy_MakeUnionDisp_JoinRequestUnion = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_MakeUnionDisp_JoinRequestUnion()
    {
        m_CallBack_Req_MakeUnionDisp_JoinRequestUnion = null;
        m_CallBack_IsBusy_MakeUnionDisp_JoinRequestUnion = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_MakeUnionDisp_JoinRequestUnion(bool a_complete_stop)
    {
        // With no handler, a join request is always treated as permitted.
        if (m_CallBack_IsBusy_MakeUnionDisp_JoinRequestUnion != null)
        {
            return m_CallBack_IsBusy_MakeUnionDisp_JoinRequestUnion(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }


    /// <summary>
    /// IsBusy_UnionDisp_Info and Req_UnionDisp_Info each read one of the two fields set here.
    /// </summary>
    public void SetCallBack_UnionDisp_Info(CallBackType_Req_UnionDisp_Info a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_Info = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_Info = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_Info()
    {
        m_CallBack_Req_UnionDisp_Info = null;
        m_CallBack_IsBusy_UnionDisp_Info = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_Info(bool a_complete_stop)
    {
        // A missing busy handler reports false.
        if (m_CallBack_IsBusy_UnionDisp_Info != null)
        {
            return m_CallBack_IsBusy_UnionDisp_Info(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the join-request list menu pair.
    /// </summary>
    public void SetCallBack_UnionDisp_JoinRequestListMenu(CallBackType_Req_UnionDisp_JoinRequestListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_JoinRequestListMenu = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_JoinRequestListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_JoinRequestListMenu()
    {
        m_CallBack_Req_UnionDisp_JoinRequestListMenu = null;
        m_CallBack_IsBusy_UnionDisp_JoinRequestListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_JoinRequestListMenu(bool a_complete_stop)
    {
        // The default false means the list menu never blocks a caller when no handler is set.
        if (m_CallBack_IsBusy_UnionDisp_JoinRequestListMenu != null)
        {
            return m_CallBack_IsBusy_UnionDisp_JoinRequestListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the pair for the apply-wait list menu.
    /// </summary>
    public void SetCallBack_UnionDisp_ApplyWaitListMenu(CallBackType_Req_UnionDisp_ApplyWaitListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_ApplyWaitListMenu = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_ApplyWaitListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_ApplyWaitListMenu()
    {
        m_CallBack_Req_UnionDisp_ApplyWaitListMenu = null;
        m_CallBack_IsBusy_UnionDisp_ApplyWaitListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_ApplyWaitListMenu(bool a_complete_stop)
    {
        // Falls back to not busy when unregistered.
        if (m_CallBack_IsBusy_UnionDisp_ApplyWaitListMenu != null)
        {
            return m_CallBack_IsBusy_UnionDisp_ApplyWaitListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// The pop request and its busy check are replaced together.
    /// </summary>
    public void SetCallBack_UnionDisp_Pop(CallBackType_Req_UnionDisp_Pop a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_Pop = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_Pop = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_Pop()
    {
        m_CallBack_Req_UnionDisp_Pop = null;
        m_CallBack_IsBusy_UnionDisp_Pop = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_Pop(bool a_complete_stop)
    {
        // With no handler, the pop menu is reported as free for a new request.
        if (m_CallBack_IsBusy_UnionDisp_Pop != null)
        {
            return m_CallBack_IsBusy_UnionDisp_Pop(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Installs the pair for the creation-complete request.
    /// </summary>
    public void SetCallBack_UnionDisp_Make(CallBackType_Req_UnionDisp_Make a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_Make = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_Make = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_Make()
    {
        m_CallBack_Req_UnionDisp_Make = null;
        m_CallBack_IsBusy_UnionDisp_Make = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_Make(bool a_complete_stop)
    {
        // A null handler yields false, meaning allowed.
        if (m_CallBack_IsBusy_UnionDisp_Make != null)
        {
            return m_CallBack_IsBusy_UnionDisp_Make(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Replaces the option pair.
    /// </summary>
    public void SetCallBack_UnionDisp_Option(CallBackType_Req_UnionDisp_Option a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_Option = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_Option = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_Option()
    {
        m_CallBack_Req_UnionDisp_Option = null;
        m_CallBack_IsBusy_UnionDisp_Option = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_Option(bool a_complete_stop)
    {
        // With no handler, options are reported as not busy.
        if (m_CallBack_IsBusy_UnionDisp_Option != null)
        {
            return m_CallBack_IsBusy_UnionDisp_Option(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// This search pair is separate from the creation-screen search pair.
    /// </summary>
    public void SetCallBack_UnionDisp_SearchUnion(CallBackType_Req_UnionDisp_SearchUnion a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_SearchUnion = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_SearchUnion = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_SearchUnion()
    {
        m_CallBack_Req_UnionDisp_SearchUnion = null;
        m_CallBack_IsBusy_UnionDisp_SearchUnion = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_SearchUnion(bool a_complete_stop)
    {
        // Defaults to not busy when no handler is set.
        if (m_CallBack_IsBusy_UnionDisp_SearchUnion != null)
        {
            return m_CallBack_IsBusy_UnionDisp_SearchUnion(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the free request pair.
    /// </summary>
    public void SetCallBack_UnionDisp_Free(CallBackType_Req_UnionDisp_Free a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_Free = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_Free = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_Free()
    {
        m_CallBack_Req_UnionDisp_Free = null;
        m_CallBack_IsBusy_UnionDisp_Free = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_Free(bool a_complete_stop)
    {
        // A missing handler means the free request is reported as permitted.
        if (m_CallBack_IsBusy_UnionDisp_Free != null)
        {
            return m_CallBack_IsBusy_UnionDisp_Free(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Req_UnionDisp_SortWindow passes its two sort arrays to the request handler stored here.
    /// </summary>
    public void SetCallBack_UnionDisp_SortWindow(CallBackType_Req_UnionDisp_SortWindow a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_UnionDisp_SortWindow = a_callback_request;
        m_CallBack_IsBusy_UnionDisp_SortWindow = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_UnionDisp_SortWindow()
    {
        m_CallBack_Req_UnionDisp_SortWindow = null;
        m_CallBack_IsBusy_UnionDisp_SortWindow = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_UnionDisp_SortWindow(bool a_complete_stop)
    {
        // With no handler, the sort window is reported as not busy.
        if (m_CallBack_IsBusy_UnionDisp_SortWindow != null)
        {
            return m_CallBack_IsBusy_UnionDisp_SortWindow(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Registers the thread list pair.
    /// </summary>
    public void SetCallBack_BbsDisp_ThreadListMenu(CallBackType_Req_BbsDisp_ThreadListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_BbsDisp_ThreadListMenu = a_callback_request;
        m_CallBack_IsBusy_BbsDisp_ThreadListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_BbsDisp_ThreadListMenu()
    {
        m_CallBack_Req_BbsDisp_ThreadListMenu = null;
        m_CallBack_IsBusy_BbsDisp_ThreadListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_BbsDisp_ThreadListMenu(bool a_complete_stop)
    {
        // Falls back to false, meaning allowed.
        if (m_CallBack_IsBusy_BbsDisp_ThreadListMenu != null)
        {
            return m_CallBack_IsBusy_BbsDisp_ThreadListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Registers the comment list pair read by Req_BbsDisp_WriteCommentListMenu.
    /// </summary>
    public void SetCallBack_BbsDisp_WriteCommentListMenu(CallBackType_Req_BbsDisp_WriteCommentListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_BbsDisp_WriteCommentListMenu = a_callback_request;
        m_CallBack_IsBusy_BbsDisp_WriteCommentListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_BbsDisp_WriteCommentListMenu()
    {
        m_CallBack_Req_BbsDisp_WriteCommentListMenu = null;
        m_CallBack_IsBusy_BbsDisp_WriteCommentListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_BbsDisp_WriteCommentListMenu(bool a_complete_stop)
    {
        // A null handler makes the comment list report not busy.
        if (m_CallBack_IsBusy_BbsDisp_WriteCommentListMenu != null)
        {
            return m_CallBack_IsBusy_BbsDisp_WriteCommentListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the new-view list pair.
    /// </summary>
    public void SetCallBack_OrganizeDisp_NewViewListMenu(CallBackType_Req_OrganizeDisp_NewViewListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_OrganizeDisp_NewViewListMenu = a_callback_request;
        m_CallBack_IsBusy_OrganizeDisp_NewViewListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_OrganizeDisp_NewViewListMenu()
    {
        m_CallBack_Req_OrganizeDisp_NewViewListMenu = null;
        m_CallBack_IsBusy_OrganizeDisp_NewViewListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_OrganizeDisp_NewViewListMenu(bool a_complete_stop)
    {
        // Defaults to not busy without a handler.
        if (m_CallBack_IsBusy_OrganizeDisp_NewViewListMenu != null)
        {
            return m_CallBack_IsBusy_OrganizeDisp_NewViewListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the support pair.
    /// </summary>
    public void SetCallBack_OrganizeDisp_Support(CallBackType_Req_OrganizeDisp_Support a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_OrganizeDisp_Support = a_callback_request;
        m_CallBack_IsBusy_OrganizeDisp_Support = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_OrganizeDisp_Support()
    {
        m_CallBack_Req_OrganizeDisp_Support = null;
        m_CallBack_IsBusy_OrganizeDisp_Support = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_OrganizeDisp_Support(bool a_complete_stop)
    {
        // With no handler, support requests are treated as permitted.
        if (m_CallBack_IsBusy_OrganizeDisp_Support != null)
        {
            return m_CallBack_IsBusy_OrganizeDisp_Support(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores the select-list menu pair.
    /// </summary>
    public void SetCallBack_SelListDisp_SelectListMenu(CallBackType_Req_SelListDisp_SelectListMenu a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_SelListDisp_SelectListMenu = a_callback_request;
        m_CallBack_IsBusy_SelListDisp_SelectListMenu = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_SelListDisp_SelectListMenu()
    {
        m_CallBack_Req_SelListDisp_SelectListMenu = null;
        m_CallBack_IsBusy_SelListDisp_SelectListMenu = null;
    }

    /// <summary>
    /// 繰り返しのレクエスト
    /// </summary>
    /// <param name="a_complete_stop">true = 今再生している演出を終了させて停止する false = 通常停止</param>
    /// <returns>true=忙しい  false=許可</returns>
    public bool IsBusy_SelListDisp_SelectListMenu(bool a_complete_stop)
    {
        // A missing handler gives false, meaning not busy.
        if (m_CallBack_IsBusy_SelListDisp_SelectListMenu != null)
        {
            return m_CallBack_IsBusy_SelListDisp_SelectListMenu(a_complete_stop);
        }

        //  ほんとはよくないけどとりあえずレクエスト側で受付可にしておく
        return false;
    }

    /// <summary>
    /// Stores a separate pair for the select-list sort window, replacing any earlier one in the
    /// same way as the other SetCallBack methods.
    /// </summary>
    public void SetCallBack_SelListDisp_SortWindow(CallBackType_Req_SelListDisp_SortWindow a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy)
    {
        m_CallBack_Req_SelListDisp_SortWindow = a_callback_request;
        m_CallBack_IsBusy_SelListDisp_SortWindow = a_callback_isbusy;
    }
    /// <summary>
    /// コールバック解除処理
    /// </summary>
    public void UnSetCallBack_SelListDisp_SortWindow()
    {
        // Clears both select-list sort window fields together.
        m_CallBack_Req_SelListDisp_SortWindow = null;
        m_CallBack_IsBusy_SelListDisp_SortWindow = null;
    }

}
