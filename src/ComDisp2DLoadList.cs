/*
 * Runs a one-shot loading sequence through the single state variable m_SubStep. After SetDispReq,
 * ContMain (called once per frame) takes a reference on an asset list and waits for its bundles to
 * load. It then requests the item, weapon and character lists chosen by SetRequest, one at a time,
 * waiting for each to end before sending the next. A failed or erroring request sends the game to
 * the error page with the result code and message. At the end the reference is released, InputType
 * becomes EXIT and the state returns to 0.
 */
using UnityEngine;


//リストを取得
public class ComDisp2DLoadList
{
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;
	
	public enum eInputType
	{
		NONE = 0,
		EXIT = 1,
	}
	
	VillageMain m_Main;
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOT_CEN;
	DataReferenceItem m_DataReferenceItem;
	bool		m_DispReq;
	int			m_SubStep;
	eInputType m_InputType;

	/// <summary>
	/// Non-null only while that request is in flight; the waiting step moves on once it is back to
	/// null.
	/// </summary>
	ComNetGetItemList	m_ComNet_ItemList;
	/// <summary>
	/// Set by SetRequest and never cleared by a run, so the same lists are fetched again on the
	/// next SetDispReq until SetRequest changes them.
	/// </summary>
	bool				m_Request_ItemList;
	ComNetGetWeaponList	m_ComNet_WeaponList;
	bool				m_Request_WeaponList;
	ComNetGetCharaList	m_ComNet_CharaList;
	bool				m_Request_CharaList;

	public ComDisp2DLoadList(Render2DManager.eLayer a_layer, VillageMain a_main)
	{
		m_Main = a_main; if (m_Main == null) { m_Main = VillageDefine.VillageMain; }
		m_Layer = a_layer;
		m_Main = a_main;
		m_DispReq = false;
		m_DataReferenceItem = new DataReferenceItem(ToString());
		
		m_Request_ItemList = false;
		m_Request_WeaponList = false;
		m_Request_CharaList = false;
	}

	/// <summary>
	/// True from SetDispReq until step 40 returns the state to 0.
	/// </summary>
	public bool IsBusy
	{
		get
		{
			if(m_DispReq || m_SubStep != 0) {
				return true;
			}
			return false;
		}
	}

	public eInputType InputType
	{
		get {
			return m_InputType;
		}
		set {
			m_InputType = value;
		}
	}
	
	public void SetRequest(bool a_itemlist, bool a_weaponlist, bool a_charalist)
	{
		m_Request_ItemList = a_itemlist;
		m_Request_WeaponList = a_weaponlist;
		m_Request_CharaList = a_charalist;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	}

	/// <summary>
	/// Only cancels a pending request; a sequence already running continues.
	/// </summary>
	public void InitStart()
	{
		m_DispReq = false;
	}

	public void SetFinish()
	{
		m_DispReq = false;
	}
	
	public void ContMain()
	{
		if (URLRequestManager.RetryDialogFg) { Fader.MustDisable = true; }

		// Example with only the weapon list requested: the calls visit 0, 1, 10 (no item request),
		// 11 (null, jump to 20), 20 (weapon request sent), 21 (success clears the field), 21 again
		// (null, jump to 30), 30, 31 and 40, so a run takes at least ten calls.
		switch(m_SubStep) {
			case 0:
				if(m_DispReq)
				{
					m_DispReq = false;

					DataReferenceCounter.StartReference(m_DataReferenceItem);
					
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep ++;
				}
				break;
				
			case 1:
				if(!m_DataReferenceItem.LoadAssetBundle_Update()) 
				{
					if (AssetBundleData.RetryDialogFg) { Fader.MustDisable = true; }
				}
				else
				{
					m_SubStep = 10;
				}
				break;
			
			case 10:
				// Skipped when an error-page jump is pending or already set. The field then stays
				// null, so the next step passes straight on.
				if(m_Request_ItemList && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					//アイテム所持をリクエスト
					m_ComNet_ItemList = new ComNetGetItemList();
					m_ComNet_ItemList.Request();
				}
				m_SubStep ++;
				break;
				
			case 11:
				if(m_ComNet_ItemList != null)
				{
					// Success, failure and error all clear the field, and the step advances on the
					// following call; failure and error both pass the result code and message to
					// the error page. Until one of them reports, the step keeps waiting.
					if(m_ComNet_ItemList.ChkSuccess()) {
						m_ComNet_ItemList = null;
					}
					else if(m_ComNet_ItemList.ChkFailed()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_ItemList.ResultCode, m_ComNet_ItemList.ErrorMessage);
						m_ComNet_ItemList = null;
					}
					else if(m_ComNet_ItemList.ChkError()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_ItemList.ResultCode, m_ComNet_ItemList.ErrorMessage);
						m_ComNet_ItemList = null;
					}	
				} else {
					m_SubStep = 20;
				}
				break;			
				
			case 20:
				if(m_Request_WeaponList && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					//武器所持をリクエスト
					m_ComNet_WeaponList = new ComNetGetWeaponList();
					m_ComNet_WeaponList.Request();
				}
				m_SubStep ++;
				break;
			
			case 21:
				if(m_ComNet_WeaponList != null)
				{
					if(m_ComNet_WeaponList.ChkSuccess()) {
						m_ComNet_WeaponList = null;
					}
					else if(m_ComNet_WeaponList.ChkFailed()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_WeaponList.ResultCode, m_ComNet_WeaponList.ErrorMessage);
						m_ComNet_WeaponList = null;
					}
					else if(m_ComNet_WeaponList.ChkError()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_WeaponList.ResultCode, m_ComNet_WeaponList.ErrorMessage);
						m_ComNet_WeaponList = null;
					}	
				} else {
					m_SubStep = 30;
				}
				break;
			
			case 30:
				if(m_Request_CharaList && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					//キャラ所持をリクエスト
					m_ComNet_CharaList = new ComNetGetCharaList();
					m_ComNet_CharaList.Request();
				}
				m_SubStep ++;
				break;
				
			case 31:
				if(m_ComNet_CharaList != null)
				{
					if(m_ComNet_CharaList.ChkSuccess()) {
						m_ComNet_CharaList = null;
					}
					else if(m_ComNet_CharaList.ChkFailed()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_CharaList.ResultCode, m_ComNet_CharaList.ErrorMessage);
						m_ComNet_CharaList = null;
					}
					else if(m_ComNet_CharaList.ChkError()) {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_ComNet_CharaList.ResultCode, m_ComNet_CharaList.ErrorMessage);
						m_ComNet_CharaList = null;
					}	
				} else {
					m_SubStep = 40;
				}
				break;
			
			case 40:
				// Ends the reference taken in step 0 and reports EXIT; returning to 0 makes IsBusy
				// false and lets a new SetDispReq start over.
				DataReferenceCounter.EndReference(m_DataReferenceItem);
				m_InputType = eInputType.EXIT;
				m_SubStep = 0;
				break;
				
			case 9999:
				break;
		}
	}

	/// <summary>
	/// Read only in step 0, so a request made during a run starts a new run once the state is back
	/// at 0.
	/// </summary>
	public void SetDispReq()
	{
		m_DispReq = true;
	}
	
	public void ContGuiMain()
	{
	}
}
