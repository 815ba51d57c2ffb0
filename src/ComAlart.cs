/// <summary>
/// 汎用アラートの窓口.
/// 表示とボタン入力は ComDisp2DAlart が行い、ここはウィンドウの種類(レイアウトとボタン配置)を選んで渡す.
/// </summary>
public static class ComAlart
{
	// ボタン(値は ComDisp2DAlart.eAbLayout と同じ).
	public enum eButton
	{
		/// <summary>
		/// GetInputButton and the button setters cast straight between this enum and eAbLayout, so
		/// the two must keep matching values.
		/// </summary>
		NONE		= (int)ComDisp2DAlart.eAbLayout.NONE,
		DECIDE		= (int)ComDisp2DAlart.eAbLayout.BUTTON_DECIDE,		// はい.
		CANCEL		= (int)ComDisp2DAlart.eAbLayout.BUTTON_CANCEL,		// いいえ.
		OK			= (int)ComDisp2DAlart.eAbLayout.BUTTON_OK,			// OK.
		CLOSE		= (int)ComDisp2DAlart.eAbLayout.BUTTON_EXIT,			// 右上の閉じる.
		SELECT3_1	= (int)ComDisp2DAlart.eAbLayout.BUTTON_SELECT3_1,	// 選択肢3つの1個目.
		SELECT3_2	= (int)ComDisp2DAlart.eAbLayout.BUTTON_SELECT3_2,
		SELECT3_3	= (int)ComDisp2DAlart.eAbLayout.BUTTON_SELECT3_3,
	};

	/// <summary>
	/// In a yes/no window, the yes answer is the decide button.
	/// </summary>
	public const eButton ANSWER_YES = eButton.DECIDE;

	// テキスト表示(値は ComDisp2DAlart.eViewText と同じ).
	public enum eText
	{
		/// <summary>
		/// SetText casts these directly to eViewText, so the values must stay in step.
		/// </summary>
		INPUT_GUIDE		= (int)ComDisp2DAlart.eViewText.INPUT_GUIDE,
		ITEM_NAME		= (int)ComDisp2DAlart.eViewText.ITEM_NAME,
		SEL_M_BOTTOM	= (int)ComDisp2DAlart.eViewText.SEL_M_BOTTOM,
		SELECT3_1		= (int)ComDisp2DAlart.eViewText.SELECT3_1,
		SELECT3_2		= (int)ComDisp2DAlart.eViewText.SELECT3_2,
		SELECT3_3		= (int)ComDisp2DAlart.eViewText.SELECT3_3,
	};

	// ボタンの文字テクスチャ(値は ComDisp2DAlart.eButtonTexNo と同じ).
	public enum eButtonTexNo
	{
		/// <summary>
		/// SetButtonTexture casts these directly to ComDisp2DAlart.eButtonTexNo.
		/// </summary>
		BUY_RYU		= (int)ComDisp2DAlart.eButtonTexNo.BUY_RYU,
		QUEST		= (int)ComDisp2DAlart.eButtonTexNo.QUEST,
		DEVELOP		= (int)ComDisp2DAlart.eButtonTexNo.DEVELOP,
		RESTART		= (int)ComDisp2DAlart.eButtonTexNo.RESTART,
		RETIRE		= (int)ComDisp2DAlart.eButtonTexNo.RETIRE,
		KAKU		= (int)ComDisp2DAlart.eButtonTexNo.KAKU,
		WEPUP		= (int)ComDisp2DAlart.eButtonTexNo.WEPUP,
		RE_SELECT	= (int)ComDisp2DAlart.eButtonTexNo.RE_SELECT,
		TITLE		= (int)ComDisp2DAlart.eButtonTexNo.TITLE,
		WEB_PAGE	= (int)ComDisp2DAlart.eButtonTexNo.WEB_PAGE,
	};

	// ボタンの板テクスチャ(値は ComDisp2DAlart.eButtonTexBase と同じ).
	public enum eButtonBoardTexNo
	{
		/// <summary>
		/// SetButtonBoardTexture casts these to eButtonTexBase.
		/// </summary>
		NORMAL_BLUE	= (int)ComDisp2DAlart.eButtonTexBase.NORMAL_BLUE,
		WIDE_RED	= (int)ComDisp2DAlart.eButtonTexBase.WIDE_RED,
	};

	// 効果音(ComSound.eSeList の番号).
	public enum eSe
	{
		/// <summary>
		/// Passed on as plain int sound numbers by the eSe overloads of SetOpenWindowSe and
		/// SetButtonSe.
		/// </summary>
		D_SLOT_CHANGE_YES	= (int)ComSound.eSeList.IMPORTANT1,		// 決定.
		W_SLOT_CHANGE		= (int)ComSound.eSeList.WINDOW_CONFIRM,	// 確認ウィンドウ.
		I_SALE				= (int)ComSound.eSeList.WINDOW_GLAD,		// 売却完了.
	};

	// 武器売却のメッセージ番号.
	public static class eType
	{
		/// <summary>
		/// Message numbers passed as text_no to the window setters.
		/// </summary>
		public const int WARRING_ENH_SOLD			= MessageLabelCommon.common_EnhSold001;
		public const int WARRING_ENH_SOLD_ALERT		= MessageLabelCommon.common_EnhSold002;
		public const int WARRING_INFO_OVER_ENH_SOLD	= MessageLabelCommon.common_EnhSold003;
		public const int OK_ENH_SOLD				= MessageLabelCommon.common_EnhSold004;
		public const int WARRING_NOT_PERMITTED		= MessageLabelCommon.common_Free;	// 文章は引数で渡す.
	}

	// 開発のメッセージ番号(VillageRepDevMain と同じもの).
	public static class eId
	{
		public const int LACK_RYU				= MessageLabelCommon.common_VilPopup049;
		public const int RECEIVE				= MessageLabelCommon.common_VilPopup063;
		public const int POP_GET_ANCHOR_MSG		= MessageLabelCommon.common_VilPopup064;
		public const int POP_GET_ANCHOR_NAME	= MessageLabelCommon.common_SoloQt007;
	}

	// データ連動のエラーメッセージ番号.
	public enum eAlartType
	{
		/// <summary>
		/// Integer message numbers; the eAlartType overload of SetNormalSWindowOk shows one in a
		/// small OK window with no format arguments.
		/// </summary>
		ERR_PASSWOED_NO_INPUT		= MessageLabelCommon.common_Linkage017,
		ERR_CUSTOMER_CODE_NO_INPUT	= MessageLabelCommon.common_Linkage018,
		ERR_CUSTOMER_CODE_INPUT_00	= MessageLabelCommon.common_Linkage019,
		ERR_CUSTOMER_CODE_INPUT_01	= MessageLabelCommon.common_Linkage020,
		ERR_CUSTOMER_CODE_INPUT_02	= MessageLabelCommon.common_Linkage021,
		ERR_LINK_SEARCH_01			= MessageLabelCommon.common_Linkage022,
		ERR_LINK_SEARCH_04			= MessageLabelCommon.common_Linkage023,
		ERR_LINK_SEARCH_05			= MessageLabelCommon.common_Linkage024,
	};

	//--------------------------------.
	// 状態.
	//--------------------------------.

	/// <summary>
	/// ウィンドウが開いているか(開く要求中、閉じるアニメ中も含む).
	/// </summary>
	public static bool ChkWindowDisp()
	{
		// True from the open request until the window has finished closing, so callers can wait on
		// it before opening another.
		return ComDisp2DAlart.DispFg || ComDisp2DAlart.DispReq;
	}

	/// <summary>
	/// もう一つのアラート(報酬・ログ窓)が開いているか.
	/// </summary>
	public static bool ChkWindowDispSub()
	{
		// Checks ComAlartWindow, a separate window from the one the other checks here track.
		return ComAlartWindow.ChkWindowDisp();
	}

	/// <summary>
	/// 押されたボタン. 閉じ終わるまでは NONE、閉じた後に一度だけ返す.
	/// </summary>
	public static eButton GetInputButton()
	{
		// The cast back to eButton relies on the two enums having identical values.
		return (eButton)ComDisp2DAlart.GetInputButton();
	}

	public static void SetDispInterruptWait(bool flag)
	{
		ComDisp2DAlart.DispInterruptWait = flag;
	}

	/// <summary>
	/// ボタンを押さずに閉じる.
	/// </summary>
	public static void SetWindowClose()
	{
		// Only the request flag is cleared; ChkWindowDisp stays true while DispFg is still set.
		ComDisp2DAlart.DispReq = false;
	}

	//--------------------------------.
	// 通常ウィンドウ.
	//--------------------------------.

	public static void SetNormalMWindowOk(int text_no, params object[] args)
	{
		// The layout sets the window size (M, SM, S, SS) and the button type sets the buttons;
		// text_no is the message number and args its format arguments.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_M, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
	}

	public static void SetNormalMWindowYesNo(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_M, ComDisp2DAlart.eButtonType.SELECT, text_no, args);
	}

	public static void SetNormalSMWindowOk(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
	}

	public static void SetNormalSMWindowYesNo(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.SELECT, text_no, args);
	}

	public static void SetNormalSMWindowYesNoClose(int text_no, params object[] args)
	{
		// Yes and no buttons plus the top-right close button.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.EXIT_SELECT, text_no, args);
	}

	public static void SetNormalSMWindowClose(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.EXIT_ONLY, text_no, args);
	}

	/// <summary>
	/// ボタン無し(SetWindowClose で閉じる).
	/// </summary>
	public static void SetNormalSMWindowNone(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.NONE, text_no, args);
	}

	public static void SetNormalSWindowOk(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_S, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
	}

	public static void SetNormalSWindowOk(eAlartType type)
	{
		// Shows the message with no format arguments.
		SetNormalSWindowOk((int)type);
	}

	public static void SetNormalSWindowYesNo(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_S, ComDisp2DAlart.eButtonType.SELECT, text_no, args);
	}

	public static void SetNormalSWindowClose(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_S, ComDisp2DAlart.eButtonType.EXIT_ONLY, text_no, args);
	}

	public static void SetNormalSSWindowOk(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SS, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
	}

	public static void SetNormalSSWindowYesNo(int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SS, ComDisp2DAlart.eButtonType.SELECT, text_no, args);
	}

	/// <summary>
	/// 選択肢3つ(文章は SetText の SELECT3_x で入れる).
	/// </summary>
	public static void SetNormalSelect3Window()
	{
		// No message number is given (-1 with an empty string), the same as in the input and item
		// info windows.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.SELECT, ComDisp2DAlart.eButtonType.SELECT3, -1, string.Empty);
	}

	public static void SetNormalSelect3WindowClose()
	{
		// Same as SetNormalSelect3Window but with the close button added.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.SELECT, ComDisp2DAlart.eButtonType.SELECT3_EXIT, -1, string.Empty);
	}

	//--------------------------------.
	// 入力ウィンドウ(OK と閉じる).
	//--------------------------------.

	public static void SetInputTextWindow(bool range_fix)
	{
		// Each size pairs its layout with the matching input button type.
		SetInputTextWindow(ComDisp2DAlart.eLayoutType.NORMAL_M, ComDisp2DAlart.eButtonType.INPUT_TEXT_M, range_fix);
	}

	public static void SetInputTextSMWindow(bool range_fix)
	{
		SetInputTextWindow(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.INPUT_TEXT_SM, range_fix);
	}

	public static void SetInputTextSWindow(bool range_fix)
	{
		SetInputTextWindow(ComDisp2DAlart.eLayoutType.NORMAL_S, ComDisp2DAlart.eButtonType.INPUT_TEXT_S, range_fix);
	}

	public static void SetInputTextWWindow(bool range_fix)
	{
		SetInputTextWindow(ComDisp2DAlart.eLayoutType.NORMAL_W, ComDisp2DAlart.eButtonType.INPUT_TEXT_W, range_fix);
	}

	/// <summary>
	/// range_fix: 入力欄に収まる文字数に制限する.
	/// </summary>
	private static void SetInputTextWindow(ComDisp2DAlart.eLayoutType layout, ComDisp2DAlart.eButtonType button, bool range_fix)
	{
		ComDisp2DAlart.InitStart(layout, button, -1, string.Empty);
		// SetTextRangeFix is called only after InitStart has opened the window.
		if(range_fix)
		{
			ComDisp2DAlart.SetTextRangeFix();
		}
	}

	/// <summary>
	/// 入力欄の文字を入れる. range_update で表示できる範囲(GetEditTextRange)もすぐ更新する.
	/// </summary>
	public static void SetInputText(string text, bool range_update)
	{
		ComDisp2DAlart.SetInputTextString(text);
		if(range_update)
		{
			ComDisp2DAlart.UpdateEditTextRange();
		}
	}

	public static string GetInputText()
	{
		return ComDisp2DAlart.GetInputTextString();
	}

	public static string GetEditTextRange()
	{
		return ComDisp2DAlart.GetEditTextRange();
	}

	//--------------------------------.
	// アイテム・報酬ウィンドウ.
	//--------------------------------.

	/// <summary>
	/// アイテムのアイコン付き. icon_no が負ならアイテムのアイコン.
	/// </summary>
	public static void SetItemIconSMWindowOk(int item_no, int icon_no, bool use_bomdraswf, int text_no, params object[] args)
	{
		// SetItemNo must follow InitStart so the icon goes into the window that was just opened.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
		ComDisp2DAlart.SetItemNo(item_no, icon_no, use_bomdraswf);
	}

	public static void SetItemIconSMWindowYesNo(int item_no, int icon_no, bool use_bomdraswf, int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.SELECT, text_no, args);
		ComDisp2DAlart.SetItemNo(item_no, icon_no, use_bomdraswf);
	}

	public static void SetItemSMWindowYesNo(int item_no, int text_no, params object[] args)
	{
		// Uses the item's own icon with use_bomdraswf off.
		SetItemIconSMWindowYesNo(item_no, -1, false, text_no, args);
	}

	/// <summary>
	/// 獲得物(種類と番号)のアイコン付き.
	/// </summary>
	public static void SetRewardSMWindowOk(int kind, int id, int text_no, params object[] args)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.NORMAL_SM, ComDisp2DAlart.eButtonType.OK_ONLY, text_no, args);
		ComDisp2DAlart.SetReward(kind, id);
	}

	/// <summary>
	/// アイテム情報(名前・説明・所持数)、閉じるボタン.
	/// </summary>
	public static void SetItemInfoWindow(int item_no, int count)
	{
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.ITEM_INFO, ComDisp2DAlart.eButtonType.EXIT_ONLY, -1, string.Empty);
		// The info window always uses the item's own icon with use_bomdraswf on, then sets the
		// count shown.
		ComDisp2DAlart.SetItemNo(item_no, -1, true);
		ComDisp2DAlart.SetItemCount(count);
	}

	/// <summary>
	/// 魔石の内訳(無料・iOS・Android・その他).
	/// </summary>
	public static void SetMagStoneInfoWindow(int count_free, int count_ios, int count_android, int count_other)
	{
		// The four counts fill the fixed message's format arguments in parameter order.
		SetNormalSWindowOk(MessageLabelCommon.common_AlertMagStone001, count_free, count_ios, count_android, count_other);
	}

	/// <summary>
	/// 払い戻し(移動する=DECIDE、キャンセル=CANCEL).
	/// </summary>
	public static void SetRefundWindow(string text)
	{
		// text is passed directly as the message, with no message number.
		ComDisp2DAlart.InitStart(ComDisp2DAlart.eLayoutType.REFUND, ComDisp2DAlart.eButtonType.REFUND, -1, text);
	}

	//--------------------------------.
	// 開いたウィンドウの設定.
	//--------------------------------.

	public static void SetHeaderText(int text_no, params object[] args)
	{
		// Sets the HEADER slot, which eText does not expose.
		ComDisp2DAlart.SetText(ComDisp2DAlart.eViewText.HEADER, text_no, args);
	}

	public static void SetText(eText text, int text_no, params object[] args)
	{
		ComDisp2DAlart.SetText((ComDisp2DAlart.eViewText)text, text_no, args);
	}

	public static void SetOpenWindowSe(int se_type)
	{
		// se_type is a ComSound.eSeList number; the two overloads below only convert to int.
		ComDisp2DAlart.SetOpenWindowSeReq(se_type);
	}

	public static void SetOpenWindowSe(ComSound.eSeList se)
	{
		SetOpenWindowSe((int)se);
	}

	public static void SetOpenWindowSe(eSe se)
	{
		SetOpenWindowSe((int)se);
	}

	public static void SetButtonSe(eButton button, int se_type)
	{
		// Sets the sound of one button; the cast relies on eButton matching eAbLayout.
		ComDisp2DAlart.SetSeReq((ComDisp2DAlart.eAbLayout)button, se_type);
	}

	public static void SetButtonSe(eButton button, eSe se)
	{
		SetButtonSe(button, (int)se);
	}

	public static void SetButtonTexture(eButton button, eButtonTexNo tex_no)
	{
		ComDisp2DAlart.SetButtonTexture((ComDisp2DAlart.eAbLayout)button, (ComDisp2DAlart.eButtonTexNo)tex_no);
	}

	/// <summary>
	/// ボタンの板. eViewImage の BUT_BASE1 から先はボタン(DECIDE..SELECT3_3)と同じ並び.
	/// </summary>
	public static void SetButtonBoardTexture(eButton button, eButtonBoardTexNo tex_no)
	{
		// The button's integer value is added to BUT_BASE1, so the eViewImage order has to follow
		// eAbLayout's values.
		ComDisp2DAlart.SetButtonBaseTexture(ComDisp2DAlart.eViewImage.BUT_BASE1 + (int)button, (ComDisp2DAlart.eButtonTexBase)tex_no);
	}

	public static void SetButtonGrayOut(eButton button, bool flag)
	{
		// Sets the gray-out flag for the given button.
		ComDisp2DAlart.SetButtonGrayOut((ComDisp2DAlart.eAbLayout)button, flag);
	}

	/// <summary>
	/// このボタンを押しても閉じない(結果は GetInputButton で受け取る).
	/// </summary>
	public static void SetButtonClearOffReq(eButton button)
	{
		// Useful for buttons that need to respond while the window stays open.
		ComDisp2DAlart.SetButtonClearOffReq((ComDisp2DAlart.eAbLayout)button);
	}
}
