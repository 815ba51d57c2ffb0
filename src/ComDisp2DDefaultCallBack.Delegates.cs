/*
 * Declares the delegate signatures and private enums that the partial ComDisp2DDefaultCallBack
 * class is built on. Each public Req_ delegate takes a CallBackResultData as its first argument
 * and returns a bool. Some of them also take list indices, a dialog mode, sort tables, mail fields
 * or animation data. The IsBusy delegate takes one stop flag. The private step pair couples an
 * action that reports an eNetChkType and passes a result code and error message back by ref with a
 * parameterless end action. The Call_ delegates are outward hooks for fade checks, sound playback
 * and handing over a touch manager.
 */
using UnityEngine;



//****************************************************
//定義部
//****************************************************
/// <summary>
/// ２Ｄ描画の共通クラス
/// </summary>
public partial class ComDisp2DDefaultCallBack
{
	//==============================
	// CallBack用のデリゲート定義
	//==============================
	/// <summary>
	/// IsBusy系
	/// </summary>
	/// <param name="a_complete_stop">if true, 完全停止.</param>
	public delegate bool CallBackType_IsBusy_Disp( bool a_complete_stop );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_ZalvobexDialogDisp_View(
    CallBackResultData									        a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_ArenaTopDisp_View(
    CallBackResultData									        a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_BbsDisp_ThreadListMenu(
    CallBackResultData									        a_resultdata );
  /// <summary>
  /// Adds a_data_listindex after the shared result-holder argument; a delegate declaration does no
  /// range checking, so any bound on the index belongs to the method bound to it.
  /// </summary>
  public delegate bool CallBackType_Req_BbsDisp_WriteCommentListMenu(
    CallBackResultData									        a_resultdata,
    int												  a_data_listindex );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_BombDoraDisp_CreateDialog (
    CallBackResultData									        a_resultdata,
    int												  a_data_listindex );
  /// <summary>
  /// Unlike the create dialog just above, the result dialog takes no list index, only the result
  /// holder.
  /// </summary>
  public delegate bool CallBackType_Req_BombDoraDisp_ResultDialog(
    CallBackResultData									      a_resultdata );
  /// <summary>
  /// Because this has the same single-argument shape as the view and result delegates, one method
  /// taking a CallBackResultData and returning bool can be bound to any of them, though the
  /// delegate types themselves stay distinct.
  /// </summary>
  public delegate bool CallBackType_Req_BombDoraDisp_SlotMaxUp(
		CallBackResultData a_resultdata );
  public delegate bool CallBackType_Req_BombDoraDisp_View(
    CallBackResultData									        a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_ExpeditionDisp_LogDialog(
    CallBackResultData									      a_resultdata,
    int												  a_data_listindex );
  /// <summary>
  /// The state dialog is the only delegate here with both a list index and a dialog mode; both are
  /// plain ints, so swapping them at a call site still compiles and the order index first, mode
  /// second must be kept by hand.
  /// </summary>
  public delegate bool CallBackType_Req_ExpeditionDisp_StateDialog(
    CallBackResultData									      a_resultdata,
    int												  a_data_listindex,
    int												  a_dialogmode );
  public delegate bool CallBackType_Req_ExpeditionDisp_View(
    CallBackResultData									        a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_FriendSearchDisp_View(
    CallBackResultData									        a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_GachaDisp_Anime(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_GachaDisp_Result(
    CallBackResultData									      a_resultdata );
  /// <summary>
  /// Besides the result holder, the stamp request carries a_nomalmode and a float scroll bar value;
  /// both are passed by value, so changes made inside the target never reach the caller.
  /// </summary>
  public delegate bool CallBackType_Req_GachaDisp_Stamp(
    CallBackResultData									      a_resultdata,
	bool a_nomalmode,
	float a_scrollbarvalue);
  public delegate bool CallBackType_Req_GachaDisp_View(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_MagicStoneDisp_View(
    CallBackResultData						      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_MailDisp_MailView(
    CallBackResultData									      a_resultdata,
    bool											                  a_recvlistmode,
    int												                a_data_listindex );
  /// <summary>
  /// The reward array is passed as a reference to the caller's array object, so a target that
  /// writes into its elements changes what the caller sees.
  /// </summary>
  public delegate bool CallBackType_Req_MailDisp_ResultDialog(
    CallBackResultData									      a_resultdata,
    LayoutParam_Reward[]								      a_rewarditem_list );
  /// <summary>
  /// Send mail carries the body as a string array plus two separate identifiers, a numeric a_userid
  /// and a string a_openuserid, and the user name; the signature itself does not tie the two ids
  /// together.
  /// </summary>
  public delegate bool CallBackType_Req_MailDisp_SendMail(
    CallBackResultData									      a_resultdata,
    string[]											                a_body,
    long												                a_userid,
    string											                a_openuserid,
    string											                a_username );
  public delegate bool CallBackType_Req_MailDisp_Top(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_MailDisp_UserSelect(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_MakeUnionDisp_JoinRequestUnion(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_MakeUnionDisp_MakeWindow(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_MakeUnionDisp_SearchUnion(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_MakeUnionDisp_View(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_OrganizeDisp_NewViewListMenu(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_OrganizeDisp_Support(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_SelListDisp_SelectListMenu(
    CallBackResultData									      a_resultdata );
  /// <summary>
  /// The select-list sort window takes three arrays and the current sort type; nothing in the
  /// signature ties the arrays' lengths together, so keeping them in step is up to the caller and
  /// the target.
  /// </summary>
  public delegate bool CallBackType_Req_SelListDisp_SortWindow(
    CallBackResultData									      a_resultdata,
    int[] a_sortitemtype,
    string[] a_sortitemname_textformat,
    int[] a_sorttypelist,
    int a_current_sorttype );
  public delegate bool CallBackType_Req_SelListDisp_WeaponMaxUp(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_SelectEmblemDisp_View(
    CallBackResultData						      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_TradeDialogDisp_View(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_TradeDisp_View(
    CallBackResultData									      a_resultdata );

	//==============================
	// CallBack用のデリゲート定義
	//==============================

	public delegate bool CallBackType_Req_UnionDisp_Pop(
		CallBackResultData									      a_resultdata,
		int a_data_listindex );

	//==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_UnionDisp_ApplyWaitListMenu(
    CallBackResultData									      a_resultdata );
	public delegate bool CallBackType_Req_UnionDisp_Free(
		CallBackResultData a_resultdata );

	public delegate bool CallBackType_Req_UnionDisp_Info(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_UnionDisp_JoinRequestListMenu(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_UnionDisp_Make(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_UnionDisp_Option(
    CallBackResultData									      a_resultdata );
  public delegate bool CallBackType_Req_UnionDisp_SearchUnion(
    CallBackResultData									      a_resultdata );
  /// <summary>
  /// The union sort window takes only the item type and text format arrays, without the sort type
  /// list or current sort type that the select-list version carries.
  /// </summary>
  public delegate bool CallBackType_Req_UnionDisp_SortWindow(
    CallBackResultData									      a_resultdata,
    int[] a_sortitemtype,
    string[] a_sortitemname_textformat );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_UserInfoDisp_View(
    CallBackResultData									      a_resultdata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_VoAnimeDisp_EVW(
    CallBackResultData									      a_resultdata,
    VoAnimeTool.VoAnimeData								  a_voanimedata );
  /// <summary>
  /// RW has exactly the same parameter list as EVW above, but C# delegate types are not convertible
  /// into one another, so an EVW instance cannot be assigned here directly even though any method
  /// fitting one fits the other.
  /// </summary>
  public delegate bool CallBackType_Req_VoAnimeDisp_RW(
    CallBackResultData									      a_resultdata,
    VoAnimeTool.VoAnimeData								  a_voanimedata );

  //==============================
  // CallBack用のデリゲート定義
  //==============================
  public delegate bool CallBackType_Req_WeaponMaxDisp_View(
    CallBackResultData									      a_resultdata );

  //==============================
  // ステップ処理用のデリゲート定義
  //==============================
  private delegate eNetChkType CallBackType_StepAction(
    ref int											  a_resultcode,
    ref string										  a_errormessage );
  /// <summary>
  /// The step action above reports its outcome as an eNetChkType and returns a result code and
  /// error message through ref parameters, so callers must pass assignable variables; this end step
  /// takes and returns nothing, so any state it needs must come from fields or captured variables.
  /// </summary>
  private delegate void CallBackType_StepEnd();

  //==============================
  // 外部呼び出し用のデリゲート定義
  //==============================
  public delegate void Call_FadeCheck(
    bool											  a_in,
    string											  a_fade_key,
    ref bool										  a_out_result );
  /// <summary>
  /// Like the fade check above, which hands its answer back through the ref a_out_result instead of
  /// a return value, these hooks return void, so a sound hook cannot report failure to its caller.
  /// </summary>
  public delegate void Call_PlaySound(
    CallBackSoundData								  a_sounddata );
  /// <summary>
  /// The touch manager is passed by ref, so the target may replace the caller's Layout2TouchManager
  /// reference itself, not only change the object it points to.
  /// </summary>
  public delegate void Call_TouchManager(
    ref Layout2TouchManager							  a_touchmanager );

  //==============================
  // 通信チェック結果
  //==============================
  private enum eNetChkType
  {
    /// <summary>
    /// ACTION is the first member and so has value 0, the default for any eNetChkType field or
    /// local that is never assigned.
    /// </summary>
    ACTION,
    SUCCESS,
    /// <summary>
    /// FAILED and ERROR are distinct outcomes; this enum alone does not say how each is handled.
    /// </summary>
    FAILED,
    ERROR,
  }

  //==============================
  // 処理ステップ
  //==============================
  private enum eStep
  {
    /// <summary>
    /// NONE is 0, so an eStep field that is never assigned starts here.
    /// </summary>
    NONE,
    REQ_END,
    REQ_DIALOGWAIT,
    REQ_DIALOGWAIT_ACTION,
    /// <summary>
    /// From here on each member is named after a screen's network request; REQ_END and the two
    /// dialog-wait states above sit before them.
    /// </summary>
    REQ_WEAPONMAXNET_USEITEM,
    REQ_GACHANET_GETGACHALIST,
    REQ_GACHANET_WEAPONGACHA,
    REQ_GACHANET_GETGACHASTAMPLIST,
    REQ_GACHANET_GETGACHASTAMPREWARDDETAILLIST,
    REQ_GACHANET_REWARDGACHASTAMP,
    REQ_MAILNET_LOCKMAIL,
    REQ_MAILNET_SENDMAIL,
    REQ_MAILNET_DELETEMAIL,
    REQ_MAILNET_GETRECVMAILLIST,
    REQ_MAILNET_GETSENDMAILLIST,
    REQ_MAILNET_GETFRIENDUSERLIST,
    REQ_MAILNET_GETUNIONUSERLIST,
    REQ_MAILNET_OPENED,
    REQ_MAILNET_GETREWARD,
    REQ_MAKEUNIONNET_GETUNIONID,
    REQ_MAKEUNIONNET_GETUNIONLIST,
    REQ_MAKEUNIONNET_GETJOINREQUESTUNIONLIST,
    REQ_MAKEUNIONNET_CREATE,
    REQ_MAKEUNIONNET_JOINREQUEST,
    REQ_MAKEUNIONNET_JOINCANCEL,
    REQ_UNIONNET_GETMYUNIONID,
    REQ_UNIONNET_GETVIEWDATA,
    REQ_UNIONNET_APPLYWAITACCEPT,
    REQ_UNIONNET_GETAPPLYWAITLIST,
    REQ_UNIONNET_OPTION,
    REQ_UNIONNET_EDITOSIRASE,
    REQ_UNIONNET_USERPOST,
    REQ_UNIONNET_JOINREQUEST,
    REQ_UNIONNET_JOINCANCEL,
    REQ_UNIONNET_EXPULSION,
    REQ_UNIONNET_BREAKRETIRE,
    REQ_UNIONNET_CHECKJOINREQUEST,
    REQ_UNIONNET_GETFRIENDUSERLIST,
    REQ_UNIONNET_GETUNIONLIST,
    REQ_BBSNET_GETTHREADLIST,
    REQ_BBSNET_GETWRITECOMMENTLIST,
    REQ_BBSNET_SENDWRITECOMMENT,
    REQ_BBSNET_CREATETHREAD,
    REQ_BBSNET_DELETETHREAD,
    REQ_BBSNET_DELETEWRITECOMMENT,
    REQ_ORGANIZENET_LOADORGANIZE,
    REQ_ORGANIZENET_SAVEORGANIZE,
    REQ_ORGANIZENET_SAVEORGANIZECURRENT,
    REQ_ORGANIZENET_LOADSUPPORT,
    REQ_ORGANIZENET_SAVESUPPORT,
    REQ_FRIENDSEARCHNET_SEARCH,
    REQ_FRIENDSEARCHNET_REQUEST,
    REQ_FRIENDSEARCHNET_ACCEPT,
    REQ_USERINFONET_GETUSERDATA,
    REQ_USERINFONET_FRIENDACCEPT,
    REQ_USERINFONET_FRIENDREQUEST,
    REQ_USERINFONET_FRIENDRELEASE,
    REQ_USERINFONET_SETUSERCOMMENT,
    REQ_USERINFONET_CHANGENAME,
    REQ_BOMBDORANET_CANCEL,
    REQ_BOMBDORANET_CREATE,
    REQ_BOMBDORANET_FINISH,
    REQ_BOMBDORANET_GETDATA,
    REQ_BOMBDORANET_SLOTMAXUP,
    REQ_MAGICSTONENET_GETMAGICSTONEDETAIL,
    REQ_EXPEDITIONNET_GETQUESTLIST,
    REQ_EXPEDITIONNET_GETEXECUTEQUESTLIST,
    REQ_EXPEDITIONNET_GETRESULTQUESTLIST,
    REQ_EXPEDITIONNET_PREEXECUTE,
    REQ_EXPEDITIONNET_EXECUTE,
    REQ_EXPEDITIONNET_GETORGANIZEDATA,
    REQ_EXPEDITIONNET_CANCEL,
    REQ_ARENATOPNET_GETARENALIST,
    REQ_ARENATOPNET_GETSTAMINA,
    REQ_TRADENET_GETTRADELIST,
    REQ_TRADEDIALOGNET_EXECUTE,
    REQ_SELLISTNET_SELL,
    /// <summary>
    /// NUM follows the last real step, so its value equals the number of steps before it: NONE is 0
    /// and REQ_SELLISTNET_SELL is 76, giving NUM = 77; a step added after NUM would not be counted
    /// by it.
    /// </summary>
    NUM,
  }
}
