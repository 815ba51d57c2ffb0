/*
 * Runs the village friend screen as a step machine. ContMain drives it once per frame, and
 * ContGuiMain draws the OnGUI parts. A step requests the next one by setting m_StepReq. The change
 * takes effect at the start of the following ContMain, so each step sees IsFirstStep only on its
 * first frame. INIT loads assets and builds the menu, LIST fetches the chosen tab, and MAIN turns
 * button presses into steps. The action steps send one request and return to LIST, INFO and SEARCH
 * run a dialog, and EXIT fades out, frees everything and returns the village to HOME.
 */
using UnityEngine;

/// <summary>
/// 村情報：フレンド一覧（フレンド・受信した申請・送信した申請）。
/// 申請の承認・拒否、フレンド解除、詳細表示、フレンド検索を行う。
/// </summary>
public class VillageInfoFriendMain
{
	private enum eSTEP
	{
		NONE			= 0,
		
		INIT			= 1,
		EXIT,
		
		MAIN,
		LIST,			// 一覧の取得
		APPROVAL,		// 承認・拒否
		RELEASE,		// フレンド解除
		CANCEL,			// 申請取り消し
		INFO,			// 詳細
		SEARCH,			// フレンド検索
		
		NUM,
	};
	
	private VillageMain								m_VillageMain;
	private VillageInfoNetFriendList				m_NetFriendList;
	private ComNetReqFriendRequestApproval			m_NetApproval;
	private ComNetReqFriendDelete					m_NetDelete;
	private ComNetReqFriendRequest					m_NetCancel;
	private VillageInfoFriendMainMenuDisp			m_DispMenu;
	private ComDisp2DInfoUser						m_DispInfoUser;
	private ComDisp2DFriendSearch					m_DispSearch;
	private ComReferenceItemUnitLayout2				m_RefItemData;
	
	// 管理.
	private eSTEP									m_Step			= eSTEP.INIT;
	private eSTEP									m_StepReq		= eSTEP.INIT;
	private int										m_StepCnt		= -1;
	private int										m_StepSub		= -1;
	private NetListUserData.eTYPE					m_ListType		= NetListUserData.eTYPE.FRIEND_LIST;
	private ComNetReqFriendRequestApproval.ePARAM	m_ApprovalType;
	/// <summary>
	/// Stays -1 until MAIN sees a valid panel selection. The action steps send whatever value it
	/// holds.
	/// </summary>
	private long									m_SelectUserId	= -1;
	
	private bool									IsFirstStep		{ get { return (m_StepCnt == 0); } }
	
	// コンストラクタ.
	
	public VillageInfoFriendMain( VillageMain parent )
	{
		m_VillageMain	= parent;
		
		m_NetFriendList	= new VillageInfoNetFriendList( VillageInfoFriendMainMenuDisp.PANEL_MAX );
		m_NetApproval	= new ComNetReqFriendRequestApproval();
		m_NetDelete		= new ComNetReqFriendDelete();
		m_NetCancel		= new ComNetReqFriendRequest();
	}
	
	// 次のシーンに行くときの解放.
	public void ContChangeScene()
	{
		// Ends the reference without unloading, unlike StepExit. After this every member is null,
		// so ContMain must not run again.
		if( m_RefItemData != null )
		{
			if( m_RefItemData.DataReferenceItem != null )
			{
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
			}
			m_RefItemData = null;
		}
		if( m_DispMenu != null )
		{
			m_DispMenu.ContChangeScene();
			m_DispMenu = null;
		}
		m_DispInfoUser	= null;
		m_DispSearch	= null;
		m_NetFriendList	= null;
		m_NetApproval	= null;
		m_NetDelete		= null;
		m_NetCancel		= null;
		m_VillageMain	= null;
	}
	
	//==========================================================================
	// 稼動.
	
	// メイン稼動.
	public void ContMain()
	{
		// フレンド一覧のシーンでだけ始める.
		if( m_Step == eSTEP.INIT && m_VillageMain.VilScene != VillageMain.eVilScene.FRIEND_LIST )
		{
			// m_Step is INIT both at start and after StepExit, so the instance idles here until
			// the village switches to the friend list. Once it is running, the scene is not
			// checked again.
			return;
		}
		
		// ステップ変更.
		if( m_Step != m_StepReq )
		{
			m_Step			= m_StepReq;
			// Resetting to -1 lets AddCount below bring the count to 0 on the new step's first
			// frame, which IsFirstStep tests.
			m_StepCnt		= -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );
		
		// ステップ内容.
		     if( m_Step == eSTEP.INIT )				{ StepInit(); }
		else if( m_Step == eSTEP.EXIT )				{ StepExit(); }
		else if( m_Step == eSTEP.MAIN )				{ StepMain(); }
		else if( m_Step == eSTEP.LIST )				{ StepList(); }
		else if( m_Step == eSTEP.APPROVAL )			{ StepApproval(); }
		else if( m_Step == eSTEP.RELEASE )			{ StepRelease(); }
		else if( m_Step == eSTEP.CANCEL )			{ StepCancel(); }
		else if( m_Step == eSTEP.INFO )				{ StepInfo(); }
		else if( m_Step == eSTEP.SEARCH )			{ StepSearch(); }
		
		// Layout2.
		if( m_DispMenu != null )
		{
			// The menu updates and draws every frame from the moment INIT builds it, including
			// while requests or dialogs run.
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}
	}
	
	// OnGUI 稼動.
	public void ContGuiMain()
	{
		if( m_DispMenu != null )
		{
			m_DispMenu.ContOnGUI();
		}
		if( m_DispInfoUser != null )
		{
			m_DispInfoUser.ContGuiMain();
		}
		if( m_DispSearch != null )
		{
			m_DispSearch.ContGuiMain();
		}
	}
	
	//==========================================================================
	// ステップ.
	private void StepInit()
	{
		if( IsFirstStep == true )
		{
			m_VillageMain.SetModelDisp( false );
			
			// 参照を保持.
			m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
			VillageInfoFriendMainMenuDisp.SetDataReferenceItem( m_RefItemData );
			m_RefItemData.AddRefItem();
			DataReferenceCounter.StartReference(m_RefItemData.DataReferenceItem);
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();
		}
		else if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() == true )
		{
			if( m_DispMenu == null )
			{
				m_DispMenu	= new VillageInfoFriendMainMenuDisp( m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM );
				m_DispMenu.InitStart();
				m_DispMenu.DispEnable	= true;
				// Touch stays off until MAIN's first frame, so presses cannot arrive while the
				// first list is loading.
				m_DispMenu.TouchEnable	= false;
			}
			m_ListType	= NetListUserData.eTYPE.FRIEND_LIST;
			m_StepReq	= eSTEP.LIST;
			// Opens on the friends tab, and the fade-in runs while LIST is still fetching.
			Fader.StartFadeInFast();
		}
	}
	
	private void StepExit()
	{
		// 画面終了.はFadeOutで行う
		if( Fader.FadeOutNow( true ) == true )
		{
			if( m_DispMenu != null )
			{
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}
			// 参照を解除(シーン遷移時はここで破棄しない)
			if( m_RefItemData != null )
			{
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
				m_RefItemData = null;
			}
			
			// 初期化.
			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= -1;
			
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.HOME );
		}
	}
	
	private void StepMain()
	{
		if( IsFirstStep == true )
		{
			// Clears the press that led out of MAIN and re-enables touch each time MAIN is
			// entered.
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;
		}
		
		int no = m_DispMenu.SelectUnitNo;
		// Only an index inside the current list updates the selection. Otherwise the previous user
		// ID stays.
		if( 0 <= no && no < m_NetFriendList.UserListNum )
		{
			m_SelectUserId = m_NetFriendList.UserList[no].m_UserId;
		}
		
		switch( m_DispMenu.SelectButtonId )
		{
			case VillageInfoFriendMainMenuDisp.eBUTTON.BACK:
				m_StepReq = eSTEP.EXIT;
				break;
			// タブ.
			case VillageInfoFriendMainMenuDisp.eBUTTON.TAB_FRIEND:
				m_ListType = NetListUserData.eTYPE.FRIEND_LIST;
				m_StepReq = eSTEP.LIST;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.TAB_RECEIVE:
				m_ListType = NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT;
				m_StepReq = eSTEP.LIST;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.TAB_REQUEST:
				m_ListType = NetListUserData.eTYPE.FRIEND_REQUEST_LIST;
				m_StepReq = eSTEP.LIST;
				break;
			// パネル.
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_INFO:
				m_StepReq = eSTEP.INFO;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_APPLOVAL:
				m_ApprovalType = ComNetReqFriendRequestApproval.ePARAM.APPROVAL;
				m_StepReq = eSTEP.APPROVAL;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_REFUSE:
				m_ApprovalType = ComNetReqFriendRequestApproval.ePARAM.REFUSAL;
				m_StepReq = eSTEP.APPROVAL;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_RELEASE:
				m_StepReq = eSTEP.RELEASE;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_CANCEL:
				m_StepReq = eSTEP.CANCEL;
				break;
			case VillageInfoFriendMainMenuDisp.eBUTTON.FRIEND_SEARCH:
				m_StepReq = eSTEP.SEARCH;
				break;
			default:
				// An unhandled press is cleared at once so the menu stays usable. NONE means
				// nothing was pressed.
				if( m_DispMenu.SelectButtonId != VillageInfoFriendMainMenuDisp.eBUTTON.NONE )
				{
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;
				}
				break;
		}
	}
	
	// 一覧の取得.
	private void StepList()
	{
		if( IsFirstStep == true )
		{
			// Sent once on the step's first frame. Later frames only poll.
			m_NetFriendList.Request( m_ListType );
		}
		// ChkNet also returns true after showing the error page, so a failed fetch still hands the
		// menu the list's current contents and moves on to MAIN.
		if( ChkNet( m_NetFriendList ) == true )
		{
			switch( m_ListType )
			{
				case NetListUserData.eTYPE.FRIEND_LIST:
					m_DispMenu.SetFriendInfoList( m_NetFriendList.UserList, m_NetFriendList.UserListNum );
					break;
				case NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT:
					m_DispMenu.SetFriendReceiveList( m_NetFriendList.UserList, m_NetFriendList.UserListNum );
					break;
				case NetListUserData.eTYPE.FRIEND_REQUEST_LIST:
					m_DispMenu.SetFriendRequestList( m_NetFriendList.UserList, m_NetFriendList.UserListNum );
					break;
			}
			m_StepReq = eSTEP.MAIN;
		}
	}
	
	// 申請の承認・拒否.
	private void StepApproval()
	{
		if( IsFirstStep == true )
		{
			// Acts on m_SelectUserId from MAIN. Returning to LIST refetches the same tab, so the
			// change shows.
			m_NetApproval.Request( m_SelectUserId, (int)m_ApprovalType );
		}
		if( ChkNet( m_NetApproval ) == true )
		{
			m_StepReq = eSTEP.LIST;
		}
	}
	
	// フレンド解除.
	private void StepRelease()
	{
		if( IsFirstStep == true )
		{
			m_NetDelete.Request( m_SelectUserId );
		}
		if( ChkNet( m_NetDelete ) == true )
		{
			m_StepReq = eSTEP.LIST;
		}
	}
	
	// 申請取り消し.
	private void StepCancel()
	{
		if( IsFirstStep == true )
		{
			// Withdraws a sent request by passing the CANCEL parameter to the friend request call,
			// then refreshes the current tab.
			m_NetCancel.Request( m_SelectUserId, (int)ComNetReqFriendRequest.ePARAM.CANCEL );
		}
		if( ChkNet( m_NetCancel ) == true )
		{
			m_StepReq = eSTEP.LIST;
		}
	}
	
	// 詳細.
	private void StepInfo()
	{
		if( IsFirstStep == true )
		{
			// Builds a new dialog on the CEN_TOP layer on each entry. This step drives its
			// ContMain, while ContGuiMain draws it.
			m_DispInfoUser = new ComDisp2DInfoUser( Render2DManager.eLayer.CEN_TOP, m_VillageMain );
			m_DispInfoUser.InitStart();
			m_DispInfoUser.SetUserID( m_SelectUserId );
			m_DispInfoUser.SetDispReq();
		}
		m_DispInfoUser.ContMain();
		if( m_DispInfoUser.InputType == ComDisp2DInfoUser.eInputType.EXIT )
		{
			m_DispInfoUser.SetFinish();
			// Nulling the dialog stops ContGuiMain from drawing it after it finishes.
			m_DispInfoUser = null;
			m_StepReq = eSTEP.LIST;
		}
	}
	
	// フレンド検索.
	private void StepSearch()
	{
		if( IsFirstStep == true )
		{
			m_DispSearch = new ComDisp2DFriendSearch( Render2DManager.eLayer.CEN_TOP, m_VillageMain );
			m_DispSearch.InitStart();
			m_DispSearch.SetDispReq();
		}
		m_DispSearch.ContMain();
		if( m_DispSearch.InputType == ComDisp2DFriendSearch.eInputType.EXIT )
		{
			m_DispSearch.SetFinish();
			m_DispSearch = null;
			// Returns through LIST, so the current tab is refetched after the search.
			m_StepReq = eSTEP.LIST;
		}
	}
	
	/*
		通信の終了を確認する（失敗時はエラー画面）	*/
	private bool ChkNet( NetBase net )
	{
		// Checks success first. An error or failure shows the error page and also ends the wait.
		// False means the request is still running.
		if( net.ChkSuccess() == true )
		{
			return true;
		}
		if( net.ChkError() == true || net.ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, net.ResultCode, net.ErrorMessage, true );
			return true;
		}
		return false;
	}
}
