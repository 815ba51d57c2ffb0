/*
 * Keeps the delegates through which 2D display screens (weapon max, arena, expedition, gacha,
 * mail, union, bbs and others) are requested and polled, plus shared hooks for sound, fade checks
 * and touch-manager lookup. Each screen kind has a request delegate and an IsBusy delegate stored
 * as a pair: a Set method stores both, an UnSet method nulls both, and the Req_ and IsBusy_
 * wrappers forward calls to them. When a delegate is absent, the Req_ wrappers return true and the
 * IsBusy_ wrappers return false, so a caller driving a sequence treats an unregistered screen as
 * finished at once. The class also holds step state and network request objects, and the
 * constructor clears the step state before calling Reset_Net_Request.
 */
using UnityEngine;


public partial class ComDisp2DDefaultCallBack
{

 /// <summary>
 /// Layout item collector handed in from outside; this class only stores it and returns it, and it
 /// stays null until SetLayoutItemCollector is called or after UnSetLayoutItemCollector.
 /// </summary>
 private LayoutItemCollector m_LayoutItemCollector = null;
 /// <summary>
 /// Optional shared hooks for sound, fade checking and touch-manager lookup; each wrapper method
 /// checks its hook for null first and does nothing when it is missing.
 /// </summary>
 private Call_PlaySound m_Call_PlaySound = null;
 private Call_FadeCheck m_Call_FadeCheck = null;
 private Call_TouchManager m_Call_TouchManager = null;


 //----
 private CallBackType_Req_WeaponMaxDisp_View m_CallBack_Req_WeaponMaxDisp_View = null;
 /// <summary>
 /// Each Req_ field is paired with an IsBusy_ field of the common CallBackType_IsBusy_Disp type:
 /// the request delegate starts a screen and the busy delegate reports whether it is still running,
 /// and the matching Set/UnSet methods assign and clear the two together.
 /// </summary>
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_WeaponMaxDisp_View = null;

 /// <summary>
 /// Arena top screen pair; the request takes only result data, like the weapon-max pair above.
 /// </summary>
 private CallBackType_Req_ArenaTopDisp_View m_CallBack_Req_ArenaTopDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_ArenaTopDisp_View = null;

 /// <summary>
 /// Expedition has three screens (view, state dialog, log dialog), each with its own request and
 /// busy pair, so any one can be registered without the others.
 /// </summary>
 private CallBackType_Req_ExpeditionDisp_View m_CallBack_Req_ExpeditionDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_ExpeditionDisp_View = null;
 private CallBackType_Req_ExpeditionDisp_StateDialog m_CallBack_Req_ExpeditionDisp_StateDialog = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_ExpeditionDisp_StateDialog = null;
 private CallBackType_Req_ExpeditionDisp_LogDialog m_CallBack_Req_ExpeditionDisp_LogDialog = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_ExpeditionDisp_LogDialog = null;

 /// <summary>
 /// Gacha screens (view, animation, result, stamp) each get a separate pair, so one can report busy
 /// while another is unregistered and reports idle.
 /// </summary>
 private CallBackType_Req_GachaDisp_View m_CallBack_Req_GachaDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_GachaDisp_View = null;
 private CallBackType_Req_GachaDisp_Anime m_CallBack_Req_GachaDisp_Anime = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_GachaDisp_Anime = null;

 private CallBackType_Req_GachaDisp_Result m_CallBack_Req_GachaDisp_Result = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_GachaDisp_Result = null;

 private CallBackType_Req_GachaDisp_Stamp m_CallBack_Req_GachaDisp_Stamp = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_GachaDisp_Stamp = null;

 /// <summary>
 /// Mail screens, one pair per screen.
 /// </summary>
 private CallBackType_Req_MailDisp_SendMail m_CallBack_Req_MailDisp_SendMail = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MailDisp_SendMail = null;
 private CallBackType_Req_MailDisp_MailView m_CallBack_Req_MailDisp_MailView = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MailDisp_MailView = null;
 private CallBackType_Req_MailDisp_Top m_CallBack_Req_MailDisp_Top = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MailDisp_Top = null;
 private CallBackType_Req_MailDisp_UserSelect m_CallBack_Req_MailDisp_UserSelect = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MailDisp_UserSelect = null;
 private CallBackType_Req_MailDisp_ResultDialog m_CallBack_Req_MailDisp_ResultDialog = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MailDisp_ResultDialog = null;

 /// <summary>
 /// Union creation screens, kept separate from the UnionDisp pairs that follow even where the
 /// screen names match (SearchUnion appears in both).
 /// </summary>
 private CallBackType_Req_MakeUnionDisp_View m_CallBack_Req_MakeUnionDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MakeUnionDisp_View = null;
 private CallBackType_Req_MakeUnionDisp_MakeWindow m_CallBack_Req_MakeUnionDisp_MakeWindow = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MakeUnionDisp_MakeWindow = null;
 private CallBackType_Req_MakeUnionDisp_SearchUnion m_CallBack_Req_MakeUnionDisp_SearchUnion = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MakeUnionDisp_SearchUnion = null;
 private CallBackType_Req_MakeUnionDisp_JoinRequestUnion m_CallBack_Req_MakeUnionDisp_JoinRequestUnion = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MakeUnionDisp_JoinRequestUnion = null;

 /// <summary>
 /// Union screens, one pair each.
 /// </summary>
 private CallBackType_Req_UnionDisp_Info m_CallBack_Req_UnionDisp_Info = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_Info = null;
 private CallBackType_Req_UnionDisp_JoinRequestListMenu m_CallBack_Req_UnionDisp_JoinRequestListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_JoinRequestListMenu = null;
 private CallBackType_Req_UnionDisp_ApplyWaitListMenu m_CallBack_Req_UnionDisp_ApplyWaitListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_ApplyWaitListMenu = null;
 private CallBackType_Req_UnionDisp_Pop m_CallBack_Req_UnionDisp_Pop = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_Pop = null;
 private CallBackType_Req_UnionDisp_Make m_CallBack_Req_UnionDisp_Make = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_Make = null;
 private CallBackType_Req_UnionDisp_Option m_CallBack_Req_UnionDisp_Option = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_Option = null;
 private CallBackType_Req_UnionDisp_SearchUnion m_CallBack_Req_UnionDisp_SearchUnion = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_SearchUnion = null;
 private CallBackType_Req_UnionDisp_Free m_CallBack_Req_UnionDisp_Free = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_Free = null;
 private CallBackType_Req_UnionDisp_SortWindow m_CallBack_Req_UnionDisp_SortWindow = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UnionDisp_SortWindow = null;


 /// <summary>
 /// Bulletin board screens.
 /// </summary>
 private CallBackType_Req_BbsDisp_ThreadListMenu m_CallBack_Req_BbsDisp_ThreadListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BbsDisp_ThreadListMenu = null;
 private CallBackType_Req_BbsDisp_WriteCommentListMenu m_CallBack_Req_BbsDisp_WriteCommentListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BbsDisp_WriteCommentListMenu = null;

 /// <summary>
 /// Remaining feature screens, following the same one-pair-per-screen layout.
 /// </summary>
 private CallBackType_Req_OrganizeDisp_NewViewListMenu m_CallBack_Req_OrganizeDisp_NewViewListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_OrganizeDisp_NewViewListMenu = null;
 private CallBackType_Req_OrganizeDisp_Support m_CallBack_Req_OrganizeDisp_Support = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_OrganizeDisp_Support = null;

 private CallBackType_Req_SelListDisp_SelectListMenu m_CallBack_Req_SelListDisp_SelectListMenu = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_SelListDisp_SelectListMenu = null;
 private CallBackType_Req_SelListDisp_SortWindow m_CallBack_Req_SelListDisp_SortWindow = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_SelListDisp_SortWindow = null;
 private CallBackType_Req_SelListDisp_WeaponMaxUp m_CallBack_Req_SelListDisp_WeaponMaxUp = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_SelListDisp_WeaponMaxUp = null;

 private CallBackType_Req_FriendSearchDisp_View m_CallBack_Req_FriendSearchDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_FriendSearchDisp_View = null;

 private CallBackType_Req_VoAnimeDisp_RW m_CallBack_Req_VoAnimeDisp_RW = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_VoAnimeDisp_RW = null;
 private CallBackType_Req_VoAnimeDisp_EVW m_CallBack_Req_VoAnimeDisp_EVW = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_VoAnimeDisp_EVW = null;

 private CallBackType_Req_UserInfoDisp_View m_CallBack_Req_UserInfoDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_UserInfoDisp_View = null;


 private CallBackType_Req_BombDoraDisp_View m_CallBack_Req_BombDoraDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BombDoraDisp_View = null;
 private CallBackType_Req_BombDoraDisp_SlotMaxUp m_CallBack_Req_BombDoraDisp_SlotMaxUp = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BombDoraDisp_SlotMaxUp = null;
 private CallBackType_Req_BombDoraDisp_CreateDialog m_CallBack_Req_BombDoraDisp_CreateDialog = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BombDoraDisp_CreateDialog = null;
 private CallBackType_Req_BombDoraDisp_ResultDialog m_CallBack_Req_BombDoraDisp_ResultDialog = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_BombDoraDisp_ResultDialog = null;

 private CallBackType_Req_MagicStoneDisp_View m_CallBack_Req_MagicStoneDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_MagicStoneDisp_View = null;

 private CallBackType_Req_ZalvobexDialogDisp_View m_CallBack_Req_ZalvobexDialogDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_ZalvobexDialogDisp_View = null;

 private CallBackType_Req_SelectEmblemDisp_View m_CallBack_Req_SelectEmblemDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_SelectEmblemDisp_View = null;

 private CallBackType_Req_TradeDisp_View m_CallBack_Req_TradeDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_TradeDisp_View = null;

 private CallBackType_Req_TradeDialogDisp_View m_CallBack_Req_TradeDialogDisp_View = null;
 private CallBackType_IsBusy_Disp m_CallBack_IsBusy_TradeDialogDisp_View = null;


 //----
 private bool m_Req_NetMain = false;


 //---- 一連の処理の終わり待ち.
 private eStep m_Step = eStep.NONE;
 /// <summary>
 /// Handlers tied to m_Step: one for when a step sequence ends and one for actions within a step;
 /// the constructor sets both to null along with resetting m_Step to NONE.
 /// </summary>
 private CallBackType_StepEnd m_CallBack_StepEnd = null;
 private CallBackType_StepAction m_CallBack_StepAction = null;


 //---- チェック処理用.
 private WeaponMaxNetUseItem m_Req_WeaponMaxNet_UseItem = null;
 /// <summary>
 /// One network request object per server call, grouped by feature (gacha, mail, union creation,
 /// union, bbs, organize, friend search, user info, bomb dora, magic stone, expedition, arena,
 /// trade, selling); every field starts null.
 /// </summary>
 private GachaNetGetGachaList m_Req_GachaNet_GetGachaList = null;
 private GachaNetWeaponGacha m_Req_GachaNet_WeaponGacha = null;
 private GachaNetGetGachaStampList m_Req_GachaNet_GetGachaStampList = null;
 private GachaNetGetGachaStampRewardDetailList m_Req_GachaNet_GetGachaStampRewardDetailList = null;
 private GachaNetRewardGachaStamp m_Req_GachaNet_RewardGachaStamp = null;
 private MailNetLockMail m_Req_MailNet_LockMail = null;
 private MailNetSendMail m_Req_MailNet_SendMail = null;
 private MailNetDeleteMail m_Req_MailNet_DeleteMail = null;
 private MailNetGetRecvMailList m_Req_MailNet_GetRecvMailList = null;
 private MailNetGetSendMailList m_Req_MailNet_GetSendMailList = null;
 private MailNetGetFriendUserList m_Req_MailNet_GetFriendUserList = null;
 private MailNetGetUnionUserList m_Req_MailNet_GetUnionUserList = null;
 private MailNetOpened m_Req_MailNet_Opened = null;
 private MailNetGetReward m_Req_MailNet_GetReward = null;
 private MakeUnionNetGetUnionId m_Req_MakeUnionNet_GetUnionId = null;
 private MakeUnionNetGetUnionList m_Req_MakeUnionNet_GetUnionList = null;
 private MakeUnionNetGetJoinRequestUnionList m_Req_MakeUnionNet_GetJoinRequestUnionList = null;
 private MakeUnionNetCreate m_Req_MakeUnionNet_Create = null;
 private MakeUnionNetJoinRequest m_Req_MakeUnionNet_JoinRequest = null;
 private MakeUnionNetJoinCancel m_Req_MakeUnionNet_JoinCancel = null;
 private UnionNetGetMyUnionId m_Req_UnionNet_GetMyUnionId = null;
 private UnionNetGetViewData m_Req_UnionNet_GetViewData = null;
 private UnionNetApplyWaitAccept m_Req_UnionNet_ApplyWaitAccept = null;
 private UnionNetGetApplyWaitList m_Req_UnionNet_GetApplyWaitList = null;
 private UnionNetOption m_Req_UnionNet_Option = null;
 private UnionNetEditOsirase m_Req_UnionNet_EditOsirase = null;
 private UnionNetUserPost m_Req_UnionNet_UserPost = null;
 private UnionNetJoinRequest m_Req_UnionNet_JoinRequest = null;
 private UnionNetJoinCancel m_Req_UnionNet_JoinCancel = null;
 private UnionNetExpulsion m_Req_UnionNet_Expulsion = null;
 private UnionNetBreakRetire m_Req_UnionNet_BreakRetire = null;
 private UnionNetCheckJoinRequest m_Req_UnionNet_CheckJoinRequest = null;
 private UnionNetGetFriendUserList m_Req_UnionNet_GetFriendUserList = null;
 private UnionNetGetUnionList m_Req_UnionNet_GetUnionList = null;
 private BbsNetGetThreadList m_Req_BbsNet_GetThreadList = null;
 private BbsNetGetWriteCommentList m_Req_BbsNet_GetWriteCommentList = null;
 private BbsNetSendWriteComment m_Req_BbsNet_SendWriteComment = null;
 private BbsNetCreateThread m_Req_BbsNet_CreateThread = null;
 private BbsNetDeleteThread m_Req_BbsNet_DeleteThread = null;
 private BbsNetDeleteWriteComment m_Req_BbsNet_DeleteWriteComment = null;
 private OrganizeNetLoadOrganize m_Req_OrganizeNet_LoadOrganize = null;
 private OrganizeNetSaveOrganize m_Req_OrganizeNet_SaveOrganize = null;
 private OrganizeNetSaveOrganizeCurrent m_Req_OrganizeNet_SaveOrganizeCurrent = null;
 private OrganizeNetLoadSupport m_Req_OrganizeNet_LoadSupport = null;
 private OrganizeNetSaveSupport m_Req_OrganizeNet_SaveSupport = null;
 private FriendSearchNetSearch m_Req_FriendSearchNet_Search = null;
 private FriendSearchNetRequest m_Req_FriendSearchNet_Request = null;
 private FriendSearchNetAccept m_Req_FriendSearchNet_Accept = null;
 private UserInfoNetGetUserData m_Req_UserInfoNet_GetUserData = null;
 private UserInfoNetFriendAccept m_Req_UserInfoNet_FriendAccept = null;
 private UserInfoNetFriendRequest m_Req_UserInfoNet_FriendRequest = null;
 private UserInfoNetFriendRelease m_Req_UserInfoNet_FriendRelease = null;
 private UserInfoNetSetUserComment m_Req_UserInfoNet_SetUserComment = null;
 private UserInfoNetChangeName m_Req_UserInfoNet_ChangeName = null;
 private BombDoraNetCancel m_Req_BombDoraNet_Cancel = null;
 private BombDoraNetCreate m_Req_BombDoraNet_Create = null;
 private BombDoraNetFinish m_Req_BombDoraNet_Finish = null;
 private BombDoraNetGetData m_Req_BombDoraNet_GetData = null;
 private BombDoraNetSlotMaxUp m_Req_BombDoraNet_SlotMaxUp = null;
 private MagicStoneNetGetMagicStoneDetail m_Req_MagicStoneNet_GetMagicStoneDetail = null;
 private ExpeditionNetGetQuestList m_Req_ExpeditionNet_GetQuestList = null;
 private ExpeditionNetGetExecuteQuestList m_Req_ExpeditionNet_GetExecuteQuestList = null;
 private ExpeditionNetGetResultQuestList m_Req_ExpeditionNet_GetResultQuestList = null;
 private ExpeditionNetPreExecute m_Req_ExpeditionNet_PreExecute = null;
 private ExpeditionNetExecute m_Req_ExpeditionNet_Execute = null;
 private ExpeditionNetGetOrganizeData m_Req_ExpeditionNet_GetOrganizeData = null;
 private ExpeditionNetCancel m_Req_ExpeditionNet_Cancel = null;
 private ArenaTopNetGetArenaList m_Req_ArenaTopNet_GetArenaList = null;
 private ArenaTopNetGetStamina m_Req_ArenaTopNet_GetStamina = null;
 private TradeNetGetTradeList m_Req_TradeNet_GetTradeList = null;
 private TradeDialogNetExecute m_Req_TradeDialogNet_Execute = null;
 private SelListNetSell m_Req_SelListNet_Sell = null;


 //================================================================================
 //================================================================================


 public ComDisp2DDefaultCallBack() {
  // Clears the net-main flag and the step state before Reset_Net_Request runs, so a new instance
  // starts with no step in progress and no end or action handler.
  m_Req_NetMain = false;
  m_Step = eStep.NONE;
  m_CallBack_StepEnd = null;
  m_CallBack_StepAction = null;

  // Runs last in the constructor, after the step fields are cleared.
  Reset_Net_Request();
 }


 //================================================================================
 //================================================================================


 public void SetLayoutItemCollector(LayoutItemCollector a_layoutitemcollector) {
  // Stores the reference as given, with no null check, so passing null has the same effect as
  // UnSetLayoutItemCollector.
  m_LayoutItemCollector = a_layoutitemcollector;
 }


 public void UnSetLayoutItemCollector() {
  // Afterwards GetLayoutItemCollector returns null, so callers that may run after this must check
  // the result before using it.
  m_LayoutItemCollector = null;
 }


 public LayoutItemCollector GetLayoutItemCollector() {
  // Returns null when nothing has been set yet or after an UnSet.
  return m_LayoutItemCollector;
 }


 //================================================================================
 //================================================================================


 public void SetCallBack_PlaySound(Call_PlaySound a_callback) {
  // Only one sound hook is held; a later call replaces the earlier one.
  m_Call_PlaySound = a_callback;
 }


 public void UnSetCallBack_PlaySound() {
  m_Call_PlaySound = null;
 }


 public void PlaySound(CallBackSoundData a_sounddata) {
  // With no hook set the sound request is dropped without error, so screens can call PlaySound
  // whether or not sound is wired up.
  if (m_Call_PlaySound != null) {
   m_Call_PlaySound(a_sounddata);
  }
 }


 /// <summary>
 /// Only one fade checker is held; a later call replaces it.
 /// </summary>
 public void SetCallBack_FadeCheck(Call_FadeCheck a_callback) {
  m_Call_FadeCheck = a_callback;
 }


 public void UnSetCallBack_FadeCheck() {
  m_Call_FadeCheck = null;
 }


 public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result) {
  // a_out_result is passed by ref and left untouched when no checker is set, so the caller's
  // preset value becomes the answer; for example, a caller that sets it to true before calling
  // still reads true afterwards when no checker is registered.
  if (m_Call_FadeCheck != null) {
   m_Call_FadeCheck(a_in, a_fade_key, ref a_out_result);
  }
 }


 /// <summary>
 /// Only one touch-manager hook is held; a later call replaces it.
 /// </summary>
 public void SetCallBack_TouchManager(Call_TouchManager a_callback) {
  m_Call_TouchManager = a_callback;
 }


 public void UnSetCallBack_TouchManager() {
  m_Call_TouchManager = null;
 }


 public void GetTouchManager(string a_name, ref Layout2TouchManager a_touchmanager) {
  // a_touchmanager goes by ref to the hook, which may assign it; with no hook it keeps whatever
  // the caller passed in, such as null, so callers must check it after the call.
  if (m_Call_TouchManager != null) {
   m_Call_TouchManager(ref a_touchmanager);
  }
 }


 //================================================================================
 // 最大強化
 //================================================================================


 public void SetCallBack_WeaponMaxDisp_View(CallBackType_Req_WeaponMaxDisp_View a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Stores the request and busy delegates as a pair; either may be null, in which case its wrapper
  // falls back to the default result below.
  m_CallBack_Req_WeaponMaxDisp_View = a_callback_request;
  m_CallBack_IsBusy_WeaponMaxDisp_View = a_callback_isbusy;
 }


 public void UnSetCallBack_WeaponMaxDisp_View() {
  // Clears both delegates; afterwards Req_WeaponMaxDisp_View returns true and
  // IsBusy_WeaponMaxDisp_View returns false.
  m_CallBack_Req_WeaponMaxDisp_View = null;
  m_CallBack_IsBusy_WeaponMaxDisp_View = null;
 }


 /// <summary>
 /// Forwards the result data to the registered request delegate and returns that delegate's answer
 /// unchanged.
 /// </summary>
 public bool Req_WeaponMaxDisp_View(CallBackResultData a_resultdata) {
  if (m_CallBack_Req_WeaponMaxDisp_View != null) {
   return m_CallBack_Req_WeaponMaxDisp_View(a_resultdata);
  }
  // With no delegate registered the request counts as accepted, so a step sequence moves on
  // instead of stalling on a missing screen.
  return true;
 }


 public bool IsBusy_WeaponMaxDisp_View(bool a_complete_stop) {
  // a_complete_stop is handed straight to the delegate, which decides how to use it.
  if (m_CallBack_IsBusy_WeaponMaxDisp_View != null) {
   return m_CallBack_IsBusy_WeaponMaxDisp_View(a_complete_stop);
  }
  // With no delegate the screen is reported idle, so a wait loop polling this method ends on its
  // first check.
  return false;
 }


 //================================================================================
 // 闘技場
 //================================================================================


 public void SetCallBack_ArenaTopDisp_View(CallBackType_Req_ArenaTopDisp_View a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Same pairing as the weapon-max screen: the request and busy delegates are stored and cleared
  // together.
  m_CallBack_Req_ArenaTopDisp_View = a_callback_request;
  m_CallBack_IsBusy_ArenaTopDisp_View = a_callback_isbusy;
 }


 public void UnSetCallBack_ArenaTopDisp_View() {
  m_CallBack_Req_ArenaTopDisp_View = null;
  m_CallBack_IsBusy_ArenaTopDisp_View = null;
 }


 public bool Req_ArenaTopDisp_View(CallBackResultData a_resultdata) {
  // Returns the delegate's answer, or true when none is registered, matching the other Req_
  // wrappers.
  if (m_CallBack_Req_ArenaTopDisp_View != null) {
   return m_CallBack_Req_ArenaTopDisp_View(a_resultdata);
  }
  return true;
 }


 public bool IsBusy_ArenaTopDisp_View(bool a_complete_stop) {
  // Returns false with no busy delegate, so a caller waiting on the arena screen continues at
  // once.
  if (m_CallBack_IsBusy_ArenaTopDisp_View != null) {
   return m_CallBack_IsBusy_ArenaTopDisp_View(a_complete_stop);
  }
  return false;
 }


 //================================================================================
 // 遠征
 //================================================================================


 public void SetCallBack_ExpeditionDisp_View(CallBackType_Req_ExpeditionDisp_View a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Registers the expedition view pair, replacing any earlier registration for this screen only.
  m_CallBack_Req_ExpeditionDisp_View = a_callback_request;
  m_CallBack_IsBusy_ExpeditionDisp_View = a_callback_isbusy;
 }


 public void UnSetCallBack_ExpeditionDisp_View() {
  m_CallBack_Req_ExpeditionDisp_View = null;
  m_CallBack_IsBusy_ExpeditionDisp_View = null;
 }


 public bool Req_ExpeditionDisp_View(CallBackResultData a_resultdata) {
  // Falls through to true when the expedition view is not registered.
  if (m_CallBack_Req_ExpeditionDisp_View != null) {
   return m_CallBack_Req_ExpeditionDisp_View(a_resultdata);
  }
  return true;
 }


 public bool IsBusy_ExpeditionDisp_View(bool a_complete_stop) {
  // Reports idle when no expedition view busy delegate is held.
  if (m_CallBack_IsBusy_ExpeditionDisp_View != null) {
   return m_CallBack_IsBusy_ExpeditionDisp_View(a_complete_stop);
  }
  return false;
 }




 /// <summary>
 /// Registers the state dialog pair separately from the expedition view, so the dialog can be
 /// driven while the view delegates are absent.
 /// </summary>
 public void SetCallBack_ExpeditionDisp_StateDialog(CallBackType_Req_ExpeditionDisp_StateDialog a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  m_CallBack_Req_ExpeditionDisp_StateDialog = a_callback_request;
  m_CallBack_IsBusy_ExpeditionDisp_StateDialog = a_callback_isbusy;
 }


 public void UnSetCallBack_ExpeditionDisp_StateDialog() {
  m_CallBack_Req_ExpeditionDisp_StateDialog = null;
  m_CallBack_IsBusy_ExpeditionDisp_StateDialog = null;
 }


 public bool Req_ExpeditionDisp_StateDialog(CallBackResultData a_resultdata, int a_data_listindex, int a_dialogmode) {
  // The list index and dialog mode go to the delegate unchanged, with no range check here, so the
  // delegate must cope with any index the caller passes, including negative or out-of-range
  // values.
  if (m_CallBack_Req_ExpeditionDisp_StateDialog != null) {
   return m_CallBack_Req_ExpeditionDisp_StateDialog(a_resultdata, a_data_listindex, a_dialogmode);
  }
  // Accepted by default when no state dialog delegate is registered.
  return true;
 }


 public bool IsBusy_ExpeditionDisp_StateDialog(bool a_complete_stop) {
  // Reports idle when no state dialog busy delegate is held.
  if (m_CallBack_IsBusy_ExpeditionDisp_StateDialog != null) {
   return m_CallBack_IsBusy_ExpeditionDisp_StateDialog(a_complete_stop);
  }
  return false;
 }


 public void SetCallBack_ExpeditionDisp_LogDialog(CallBackType_Req_ExpeditionDisp_LogDialog a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Registers the log dialog pair, independent of the state dialog pair.
  m_CallBack_Req_ExpeditionDisp_LogDialog = a_callback_request;
  m_CallBack_IsBusy_ExpeditionDisp_LogDialog = a_callback_isbusy;
 }


 public void UnSetCallBack_ExpeditionDisp_LogDialog() {
  m_CallBack_Req_ExpeditionDisp_LogDialog = null;
  m_CallBack_IsBusy_ExpeditionDisp_LogDialog = null;
 }


 public bool Req_ExpeditionDisp_LogDialog(CallBackResultData a_resultdata, int a_data_listindex, int a_dialogmode) {
  if (m_CallBack_Req_ExpeditionDisp_LogDialog != null) {
   return m_CallBack_Req_ExpeditionDisp_LogDialog(a_resultdata, a_data_listindex);
  }
  // Accepted by default when no log dialog delegate is registered.
  return true;
 }


 public bool IsBusy_ExpeditionDisp_LogDialog(bool a_complete_stop) {
  // Reports idle when no log dialog busy delegate is held, so a wait on the log dialog ends at
  // once.
  if (m_CallBack_IsBusy_ExpeditionDisp_LogDialog != null) {
   return m_CallBack_IsBusy_ExpeditionDisp_LogDialog(a_complete_stop);
  }
  return false;
 }


 //================================================================================
 // ガチャ
 //================================================================================


 public void SetCallBack_GachaDisp_View(CallBackType_Req_GachaDisp_View a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Registers the gacha view pair; SetCallBack_GachaDisp_Anime and SetCallBack_GachaDisp_Result
  // register the other gacha screens separately.
  m_CallBack_Req_GachaDisp_View = a_callback_request;
  m_CallBack_IsBusy_GachaDisp_View = a_callback_isbusy;
 }


 public void UnSetCallBack_GachaDisp_View() {
  m_CallBack_Req_GachaDisp_View = null;
  m_CallBack_IsBusy_GachaDisp_View = null;
 }


 public bool Req_GachaDisp_View(CallBackResultData a_resultdata) {
  // Returns the delegate's answer; the true default means an unregistered gacha view does not hold
  // up the caller.
  if (m_CallBack_Req_GachaDisp_View != null) {
   return m_CallBack_Req_GachaDisp_View(a_resultdata);
  }
  return true;
 }


 /// <summary>
 /// Reads the busy delegate stored by SetCallBack_GachaDisp_View, so it answers for the view screen
 /// only, not for the animation or result screens.
 /// </summary>
 public bool IsBusy_GahcaDisp_View(bool a_complete_stop) {
  if (m_CallBack_IsBusy_GachaDisp_View != null) {
   return m_CallBack_IsBusy_GachaDisp_View(a_complete_stop);
  }
  return false;
 }


 public void SetCallBack_GachaDisp_Anime(CallBackType_Req_GachaDisp_Anime a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Registers the gacha animation pair; IsBusy_GahcaDisp_Anime polls this busy delegate while the
  // animation plays.
  m_CallBack_Req_GachaDisp_Anime = a_callback_request;
  m_CallBack_IsBusy_GachaDisp_Anime = a_callback_isbusy;
 }


 public void UnSetCallBack_GachaDisp_Anime() {
  m_CallBack_Req_GachaDisp_Anime = null;
  m_CallBack_IsBusy_GachaDisp_Anime = null;
 }


 public bool Req_GachaDisp_Anime(CallBackResultData a_resultdata) {
  // With no animation delegate the request returns true, so a sequence that expects an animation
  // carries on straight past it.
  if (m_CallBack_Req_GachaDisp_Anime != null) {
   return m_CallBack_Req_GachaDisp_Anime(a_resultdata);
  }
  return true;
 }


 public bool IsBusy_GahcaDisp_Anime(bool a_complete_stop) {
  // Reports idle with no animation busy delegate, ending any wait for the animation immediately.
  if (m_CallBack_IsBusy_GachaDisp_Anime != null) {
   return m_CallBack_IsBusy_GachaDisp_Anime(a_complete_stop);
  }
  return false;
 }


 public void SetCallBack_GachaDisp_Result(CallBackType_Req_GachaDisp_Result a_callback_request, CallBackType_IsBusy_Disp a_callback_isbusy) {
  // Registers the gacha result screen pair, overwriting any earlier result registration; the
  // request delegate is stored in the same call as its busy check.
  m_CallBack_Req_GachaDisp_Result = a_callback_request;
  m_CallBack_IsBusy_GachaDisp_Result = a_callback_isbusy;
 }
}
