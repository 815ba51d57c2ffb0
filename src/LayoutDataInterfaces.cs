/*
 * Declares the callback contracts that layout views use to hand user actions back to their owners.
 * Small interfaces declare one group of Req_ methods each, and larger interfaces inherit several
 * of them, so one implementing class answers a whole screen. Many interfaces declare no members at
 * all. The Root variants only rename their single base. IComDispLayoutDataInterface stands apart
 * and inherits from none of the others.
 */
using UnityEngine;

/// <summary>
/// This and the other member-less interfaces add no obligation to an implementer. Listing one as a
/// base only makes the implementing type convertible to it.
/// </summary>
public interface ILayoutDataItemIcon
{
}

public interface ILayoutDataPowerValue
{
}

/// <summary>
/// Any interface that inherits this one forces its implementer to supply Req_Shop with a tab type.
/// IArenaTopLayoutDataView's parameterless Req_Shop is a separate overload and does not satisfy
/// this requirement.
/// </summary>
public interface ILayoutDataResourceCount
{
    void Req_Shop(ComShop.eTabType a_shoptabtype);
}

public interface ILayoutDataReturnButton
{
    void Req_ReturnButton();
}

public interface ILayoutDataWeaponAndChara
{
}

public interface ILayoutDataWeaponAndCharaMini
{
}

public interface ILayoutDataWeaponCount
{
    void Req_WeaponMax();
}

public interface ILayoutDataWorkData
{
}

public interface ILayoutItem
{
    void SetFinish();
}

/// <summary>
/// Declares no Req_ callbacks and inherits nothing. Instead it groups init, per-frame control,
/// input toggling, disabling and finishing calls on a single displayed layout. It also exposes that
/// layout's LayoutScreen.
/// </summary>
public interface IComDispLayoutDataInterface
{
    void InitStart();
    bool IsInitNow();
    void ContGuiMain();
    void SetInput(bool a_flag);
    LayoutScreen GetLayoutScreen();
    void ContMain(bool a_uic_flag);
    /// <summary>
    /// The default of 0 for a_delay_count is taken from this declaration whenever the call is made
    /// through the interface type. Any default an implementing class declares is ignored there, so
    /// a change here alters every caller that omits the argument.
    /// </summary>
    void DisableStart(bool a_fadeout, int a_delay_count = 0);
    bool IsDisableNow();
    void SetFinish();
}

/// <summary>
/// Req_Shop here takes no tab. If a class implemented both this and ILayoutDataResourceCount, it
/// would need both overloads side by side.
/// </summary>
public interface IArenaTopLayoutDataView : ILayoutDataPowerValue, ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Help();
    void Req_Organize();
    void Req_Decide(int a_organize_pageindex);
    void Req_Rank();
    void Req_Info();
    void Req_Shop();
    void Req_Banner();
}

public interface IBbsLayoutDataThreadListItem
{
    void Req_SelectThread(int a_bbsthreaddatalist_index);
}

/// <summary>
/// Because IBbsLayoutDataThreadListItem is a base, an object held as the menu can also be passed
/// wherever only the thread-row contract is expected.
/// </summary>
public interface IBbsLayoutDataThreadListMenu : IBbsLayoutDataThreadListItem, ILayoutDataReturnButton
{
    void Req_CreateThread(bool a_can_create);
}

public interface IBbsLayoutDataWriteCommentListItemBottom
{
}

public interface IBbsLayoutDataWriteCommentListItemMiddle
{
}

public interface IBbsLayoutDataWriteCommentListItemTop
{
    void Req_DeleteWriteComment(int a_data_listindex_1, int a_data_listindex_2);
    void Req_UserProfile(int a_data_listindex_1, int a_data_listindex_2);
}

/// <summary>
/// The three comment-row interfaces are all bases here. Only Top declares methods, so the menu's
/// implementer must supply Req_DeleteWriteComment and Req_UserProfile, each taking two list
/// indexes.
/// </summary>
public interface IBbsLayoutDataWriteCommentListMenu : IBbsLayoutDataWriteCommentListItemBottom, IBbsLayoutDataWriteCommentListItemMiddle, IBbsLayoutDataWriteCommentListItemTop, ILayoutDataReturnButton
{
    void Req_SendWriteComment(int a_data_listindex);
    void Req_DeleteThread(int a_data_listindex);
}

public interface IBombDoraLayoutDataCatalogItem
{
    void Req_Product(int a_data_listindex);
}

public interface IBombDoraLayoutDataCreateDialog
{
    void Req_CreateDecide();
    void Req_CreateCancel();
}

/// <summary>
/// Adds no members. Code typed against the Root interface can call exactly what the base offers,
/// and an implementer needs nothing extra.
/// </summary>
public interface IBombDoraLayoutDataCreateDialogRoot : IBombDoraLayoutDataCreateDialog
{
}

public interface IBombDoraLayoutDataResultDialog
{
    void Req_Decide();
}

public interface IBombDoraLayoutDataResultDialogRoot : IBombDoraLayoutDataResultDialog
{
}

public interface IBombDoraLayoutDataView : IBombDoraLayoutDataCatalogItem, ILayoutDataReturnButton
{
    void Req_Cancel(int a_data_listindex);
    void Req_Finish(int a_data_listindex);
    void Req_SlotMaxUp();
    void Req_Reload();
}

/// <summary>
/// Unlike the other Root interfaces, this one adds a second base, ILayoutDataResourceCount, so its
/// implementer must also provide Req_Shop with a tab type.
/// </summary>
public interface IBombDoraLayoutDataViewRoot : IBombDoraLayoutDataView, ILayoutDataResourceCount
{
}

public interface IExpeditionLayoutDataLogDialog : IExpeditionLayoutDataLogDialogListItem, ILayoutDataReturnButton
{
}

public interface IExpeditionLayoutDataLogDialogListItem
{
}

public interface IExpeditionLayoutDataLogDialogRoot : IExpeditionLayoutDataLogDialog
{
}

public interface IExpeditionLayoutDataQuestListItem
{
    void Req_SelectQuest(int a_questlist_index, bool a_to_startdialog_mode);
}

/// <summary>
/// The implementer gets Req_ReturnButton from its base along with its own Decide, Cancel and Equip
/// callbacks. Req_Equip takes a single position, where the organize-screen equip callback takes
/// both a page index and a position.
/// </summary>
public interface IExpeditionLayoutDataStateDialog : ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{
    void Req_PlaySound(CallBackSoundData a_soundata);
    void Req_Log();
    void Req_ExpeditionOrganize();
    void Req_Decide();
    void Req_Cancel();
    void Req_Equip(int a_position);
}

public interface IExpeditionLayoutDataStateDialogRoot : IExpeditionLayoutDataStateDialog
{
}

public interface IExpeditionLayoutDataView : IExpeditionLayoutDataQuestListItem, ILayoutDataReturnButton
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Organize();
}

public interface IFriendSearchLayoutDataFindItem : ILayoutDataWeaponAndChara
{
    void Req_Info();
    void Req_FriendRequest();
    void Req_FriendRequestCancel();
}

public interface IFriendSearchLayoutDataView : IFriendSearchLayoutDataFindItem, ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{
    void Req_Search();
}

public interface IGachaLayoutDataResultRoot
{
    void Req_Next();
    void Req_Info();
}

public interface IGachaLayoutDataStampItem
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_RewardOld(int a_data_listindex);
    void Req_RewardGet(int a_data_listindex);
    void Req_RewardCheck(int a_data_listindex);
}

public interface IGachaLayoutDataStampRoot : IGachaLayoutDataStampItem, ILayoutDataReturnButton
{
}

/// <summary>
/// Combines three shared contracts, so an implementer must provide Req_Shop with a tab,
/// Req_ReturnButton and Req_WeaponMax, as well as the gacha callbacks declared here.
/// </summary>
public interface IGachaLayoutDataViewRoot : ILayoutDataResourceCount, ILayoutDataReturnButton, ILayoutDataWeaponCount
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Banner(int a_data_listindex);
    void Req_Gacha(bool a_isonce, int a_usekind);
    void Req_Skip(bool a_flag);
    void Req_SelectTab(int a_data_listindex);
    void Req_Stamp(bool a_nomalmode, float a_scrollbarvalue);
    void Req_Enhance();
}

/// <summary>
/// Every action here takes a bool plus a list index. Req_Info is also declared with other parameter
/// lists in the send, top-list and user-select interfaces. Because the signatures differ, a class
/// implementing several of them can hold all the overloads at once.
/// </summary>
public interface IMailLayoutDataMailView : ILayoutDataReturnButton, IMailLayoutDataMailViewOneLineItem
{
    void Req_Info(bool a_recvlistmode, int a_data_listindex);
    void Req_Move(bool a_recvlistmode, int a_data_listindex);
    void Req_DeleteMail(bool a_recvlistmode, int a_data_listindex);
    void Req_ReplyMail(bool a_recvlistmode, int a_data_listindex);
    void Req_GetReward(bool a_recvlistmode, int a_data_listindex);
    void Req_Lock(bool a_recvlistmode, int a_data_listindex);
    void Req_Unlock(bool a_recvlistmode, int a_data_listindex);
}

public interface IMailLayoutDataMailViewOneLineItem
{
}

public interface IMailLayoutDataMailViewRoot : IMailLayoutDataMailView
{
}

public interface IMailLayoutDataResultDialog : IMailLayoutDataResultDialogLineItem
{
    void Req_Decide();
}

public interface IMailLayoutDataResultDialogLineItem
{
}

public interface IMailLayoutDataResultDialogRoot : IMailLayoutDataResultDialog
{
}

public interface IMailLayoutDataSendMail : ILayoutDataReturnButton, IMailLayoutDataSendMailOneLineItem
{
    void Req_Info(long a_userid);
    /// <summary>
    /// The body is passed as a string array, and the same array type goes to Req_Edit, so the send
    /// and edit callbacks receive the text in one shape.
    /// </summary>
    void Req_SendMail(string[] a_body, long a_userid);
    void Req_Edit(string[] a_body);
}

public interface IMailLayoutDataSendMailOneLineItem
{
}

public interface IMailLayoutDataSendMailRoot : IMailLayoutDataSendMail
{
}

/// <summary>
/// Req_Info(int) reaches this interface through IMailLayoutDataTopListMailItem, so the top screen's
/// implementer must provide it together with the tab and selection callbacks.
/// </summary>
public interface IMailLayoutDataTop : ILayoutDataReturnButton, IMailLayoutDataTopListMailItem
{
    void Req_DeleteSelectMail();
    void Req_OpenAll();
    void Req_SelectAll();
    void Req_UnionUserTab();
    void Req_FriendUserTab();
    void Req_RecvMailTab();
    void Req_SendMailTab();
    void Req_NewMail();
}

public interface IMailLayoutDataTopListMailItem
{
    void Req_Info(int a_data_listindex);
    void Req_ChangeSelectState();
    void Req_SelectRecvMail(int a_data_listindex);
    void Req_SelectSendMail(int a_data_listindex);
}

public interface IMailLayoutDataUserSelect : ILayoutDataReturnButton, IMailLayoutDataUserSelectUserItem
{
}

public interface IMailLayoutDataUserSelectUserItem : ILayoutDataWeaponAndChara
{
    void Req_SelectUser(int a_data_listindex);
    void Req_Info(int a_data_listindex);
}

public interface IMakeUnionLayoutDataJoinRequestUnionListMenu : ILayoutDataReturnButton, IMakeUnionLayoutDataUnionListItem
{
}

public interface IMakeUnionLayoutDataMakeWindow : ILayoutDataReturnButton
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Decide(string a_unionname, UnionEmblemParam a_unionemblemparam, string a_recruittext, bool a_isrecruit, bool a_isautojoin);
    void Req_SelectEmblem(UnionEmblemParam a_unionemblemparam);
}

public interface IMakeUnionLayoutDataMakeWindowRoot : IMakeUnionLayoutDataMakeWindow
{
}

public interface IMakeUnionLayoutDataSearchUnionListMenu : ILayoutDataReturnButton, IMakeUnionLayoutDataUnionListItem
{
    void Req_NameSearch();
}

public interface IMakeUnionLayoutDataUnionListItem
{
    void Req_SelectUnion(int a_data_listindex);
    void Req_JoinOn(int a_data_listindex);
    void Req_JoinOff(int a_data_listindex);
}

public interface IMakeUnionLayoutDataView : ILayoutDataReturnButton
{
    void Req_SearchList();
    void Req_JoinRequestList();
    void Req_Make();
}

public interface IOrganizeLayoutDataNewViewListItemFree
{
    void Req_Select(int a_data_pageindex, int a_data_position);
    void Req_PanelChangeStart();
}

public interface IOrganizeLayoutDataNewViewListItemSet
{
    void Req_Info(int a_data_pageindex, int a_data_position);
    void Req_Select(int a_data_pageindex, int a_data_position);
    void Req_PanelChangeStart();
    void Req_LeaderChangeStart();
    void Req_Equip(int a_data_pageindex, int a_data_position);
}

/// <summary>
/// Both IOrganizeLayoutDataNewViewListItemFree and IOrganizeLayoutDataNewViewListItemSet declare
/// Req_Select(int, int) and Req_PanelChangeStart(). A single public method in the implementing
/// class satisfies both. However, a call made through a variable of this menu type is ambiguous and
/// will not compile. Such calls must go through one of the two base interface types.
/// </summary>
public interface IOrganizeLayoutDataNewViewListMenu : ILayoutDataPowerValue, ILayoutDataReturnButton, IOrganizeLayoutDataNewViewListItemFree, IOrganizeLayoutDataNewViewListItemSet, IOrganizeLayoutDataNewViewSelectItem
{
    void Req_SelectAll(int a_data_pageindex);
    void Req_ReturnButton_ToSupport();
    void Req_ChangePageIndex(int a_pageindex);
    void Req_PanelChangeEnd();
    void Req_LeaderChangeEnd();
}

public interface IOrganizeLayoutDataNewViewSelectItem
{
}

public interface IOrganizeLayoutDataSupport : ILayoutDataReturnButton, ILayoutDataWeaponAndCharaMini, IOrganizeLayoutDataSupportItem
{
    void Req_Omakase();
    void Req_Help();
}

public interface IOrganizeLayoutDataSupportItem : ILayoutDataWeaponAndCharaMini
{
    void Req_Select(int a_support_index);
}

public interface ISelListLayoutDataSelectListItemCharaSet : ILayoutDataWeaponAndChara
{
    void Req_Decide();
    void Req_CharaInfo(int a_data_listindex);
}

public interface ISelListLayoutDataSelectListItemCommand
{
    void Req_Decide();
}

public interface ISelListLayoutDataSelectListItemRewardItemSet : ILayoutDataItemIcon
{
    void Req_Decide();
    void Req_RewardItemInfo(int a_data_listindex);
}

public interface ISelListLayoutDataSelectListItemWeaponSet : ILayoutDataWeaponAndChara
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Decide();
    void Req_WeaponInfo(int a_data_listindex);
}

/// <summary>
/// Four bases each declare a parameterless Req_Decide. The new declaration here hides them, so a
/// call through this menu type binds to this member instead of being ambiguous. One public
/// Req_Decide in the implementing class satisfies all five declarations.
/// </summary>
public interface ISelListLayoutDataSelectListMenu : ILayoutDataItemIcon, ILayoutDataPowerValue, ILayoutDataResourceCount, ILayoutDataReturnButton, ILayoutDataWeaponAndChara, ISelListLayoutDataSelectListItemCharaSet, ISelListLayoutDataSelectListItemCommand, ISelListLayoutDataSelectListItemRewardItemSet, ISelListLayoutDataSelectListItemWeaponSet
{
    new void Req_Decide();
    void Req_SortWindow();
    void Req_WeaponMaxUp();
    void Req_Sell();
}

public interface ISelListLayoutDataSortWindow : ILayoutDataReturnButton
{
    void Req_Select(int a_index, int a_sub_index);
}

public interface ISelectEmblemLayoutDataView : ILayoutDataReturnButton
{
    void Req_Decide();
}

public interface ISelectEmblemLayoutDataViewRoot : ISelectEmblemLayoutDataView
{
}

public interface ITradeDialogLayoutDataView
{
    void Req_Decide(int a_rate);
    void Req_Cancel();
}

public interface ITradeDialogLayoutDataViewRoot : ITradeDialogLayoutDataView
{
}

public interface ITradeLayoutDataListItem
{
    void Req_Select(int a_data_listindex);
    void Req_Info(int a_data_listindex);
}

/// <summary>
/// Trade callbacks come from ITradeLayoutDataListItem. The resource-count and weapon-count bases
/// add Req_Shop with a tab and Req_WeaponMax to what the implementer must supply.
/// </summary>
public interface ITradeLayoutDataView : ILayoutDataResourceCount, ILayoutDataReturnButton, ILayoutDataWeaponCount, ITradeLayoutDataListItem
{
    void Req_PlaySound(CallBackSoundData a_sounddata);
    void Req_Help();
}

public interface IUnionLayoutDataApplyWaitListItem : ILayoutDataWeaponAndChara
{
    void Req_Accept(int a_applywaitlistitem_index);
    void Req_Refuse(int a_applywaitlistitem_index);
    void Req_UserProfile(int a_applywaitlistitem_index);
}

public interface IUnionLayoutDataApplyWaitListMenu : ILayoutDataReturnButton, IUnionLayoutDataApplyWaitListItem
{
}

/// <summary>
/// IUnionLayoutDataStateWindowRoot already extends IUnionLayoutDataStateWindow, so listing both
/// changes nothing. The implementer still has to provide Req_Pop and Req_UserInfo from the Root.
/// </summary>
public interface IUnionLayoutDataInfo : ILayoutDataReturnButton, ILayoutDataWeaponAndChara, IUnionLayoutDataStateWindow, IUnionLayoutDataStateWindowRoot
{
    void Req_PlaySound(CallBackSoundData a_soundata);
    void Req_Bbs(long a_union_id);
    void Req_MemberList(long a_union_id);
    void Req_Option(long a_union_id);
    void Req_Osirase();
    void Req_ApplyWaitList(long a_union_id);
    void Req_JoinOn(long a_union_id, string a_union_name);
    void Req_JoinOff(long a_union_id, string a_union_name);
    void Req_Search();
}

public interface IUnionLayoutDataOption : ILayoutDataReturnButton
{
    void Req_Decide(UnionEmblemParam a_unionemblemparam, string a_recruittext, bool a_isrecruit, bool a_isautojoin);
    void Req_SelectEmblem(UnionEmblemParam a_unionemblemparam);
}

public interface IUnionLayoutDataOptionRoot : IUnionLayoutDataOption
{
}

public interface IUnionLayoutDataPop : ILayoutDataReturnButton
{
    void Req_Profile(int a_data_listindex);
    void Req_Expulsion(int a_data_listindex);
    void Req_Retire(int a_data_listindex);
    void Req_Break(int a_data_listindex);
    void Req_UserPost(int a_data_listindex, long a_userpostid);
}

public interface IUnionLayoutDataPopRoot : IUnionLayoutDataPop
{
}

public interface IUnionLayoutDataSearchUnionListMenu : ILayoutDataReturnButton, IUnionLayoutDataUnionListItem
{
    void Req_NameSearch();
}

public interface IUnionLayoutDataStateWindow
{
}

public interface IUnionLayoutDataStateWindowRoot : ILayoutDataWeaponAndChara, IUnionLayoutDataStateWindow
{
    void Req_Pop(int a_data_listindex);
    void Req_UserInfo(long a_user_id);
}

public interface IUnionLayoutDataUnionListItem
{
    void Req_SelectUnion(int a_data_listindex);
}

public interface IUserInfoLayoutDataView : ILayoutDataPowerValue, ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{
    void Req_UserComment();
    void Req_UnionJump();
    void Req_ChangeName();
}

public interface IUserInfoLayoutDataViewRoot : IUserInfoLayoutDataView
{
}
