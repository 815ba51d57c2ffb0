/*
 * Runs the guild trade dialog window as a state machine driven by requests. The caller constructs
 * it, then calls InitStart, which creates the touch manager, item collector, work data and a
 * window-mode TradeDialogCallBack. It then calls SetDispReq and ContMain every frame. On a request
 * ContMain starts reference counting and asset loading (step 0). Once loading ends it requests the
 * dialog view (step 1), and when the view stops being busy it clears DispFg, sets InputType to
 * EXIT and ends the reference. SetFinish releases the callback.
 */
using UnityEngine;
using System;

/// <summary>
/// ギルド交換ダイアログのすり合わせクラス.
/// </summary>
public class ComDisp2DTradeDialog
{
	/*---------------------------------------------------------------------------------*/
	const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;

	/*---------------------------------------------------------------------------------*/
	public enum eInputType
	{
		NONE,
		EXIT,
	}

	/*---------------------------------------------------------------------------------*/
	public bool DispFg{get{ if( m_DispFg == true && m_Work_Data != null ) { return m_Work_Data.m_ViewFlag; } return  false; }}
	/// <summary>
	/// True from SetDispReq until the dialog window closes.
	/// </summary>
	public bool IsBusy{get{if( m_DispReq == true || m_DispFg == true ){ return  true; } return  false; } }
	public eInputType InputType{get{return m_InputType; }set{ m_InputType = value; }}

	/*---------------------------------------------------------------------------------*/
	Render2DManager.eLayer m_Layer = DEFAULT_LAYER;

	VillageMain m_Main;

	Layout2TouchManager m_TouchManager;

	LayoutItemCollector m_LayoutItemCollector;

	/// Windowを使う場合.
	TradeDialogTool.TradeDialogWorkData m_Work_Data;
	TradeDialogCallBack m_Work_CallBack;
	CallBackResultData m_Work_ResultData;

	DataReferenceItem m_DataReferenceItem;

	bool m_DispReq;
	bool m_UnDispReq;
	bool m_DispFg;
	int m_SubStep;
	eInputType m_InputType;
	/*--------------------------------------------------------------------*/
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <remarks>
	/// a_layerは呼び出し時に指定すること。
	/// </remarks>
	public ComDisp2DTradeDialog(Render2DManager.eLayer a_layer, VillageMain a_main)
	{
		m_Main = a_main;
		// Falls back to the village main object, because InitStart reads m_Main.SoundMain.
		if(m_Main == null){
			m_Main = VillageDefine.VillageMain;
		}
		m_Layer = a_layer;
		//-------------------
		m_TouchManager = null;
		m_LayoutItemCollector = null;

		m_Work_Data = null;
		m_Work_CallBack = null;
		m_Work_ResultData = null;
		//-------------------
		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;
		//-------------------
		m_DataReferenceItem = new DataReferenceItem(ToString());
		m_DataReferenceItem.Add("trade_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("trade_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_item_ico_1_pack", DataReferenceItem.Type.Common_Texture, true);
		m_DataReferenceItem.Add("common_item_ico_1_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_item_ico_2_pack", DataReferenceItem.Type.Common_Texture, true);
		m_DataReferenceItem.Add("common_item_ico_2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("trade_alart_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("trade_alart_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("trade_alart_win_layout",DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add("trade_alart_on_layout",DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add("trade_alart_off_layout",DataReferenceItem.Type.Resource_ViewTemplateItem, true );
	}

	/*------------------------------------------------------------------------------------------*/
	/// <summary>
	/// Layer（規定）を設定.
	/// </summary>
	/// <param name='a_layer'>
	/// A_layer.
	/// </param>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	}
	
	/*------------------------------------------------------------------------------------------*/
	/// <summary>
	/// 初期化処理.
	/// </summary>
	public TradeDialogTool.TradeDialogWorkData InitStart()
	{
		/*------------------------------------*/
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true ;
		/*------------------------------------*/
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain( null);
		/*------------------------------------*/
		m_Work_Data = new TradeDialogTool.TradeDialogWorkData();
		m_Work_CallBack = new TradeDialogCallBack( TradeDialogCallBack.eMode.Window);
		m_Work_CallBack.Init(m_Work_Data,m_LayoutItemCollector,m_TouchManager,true,m_Main.SoundMain);
		/*------------------------------------*/

		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;
		
		return m_Work_Data;
	}

	/*------------------------------------------------------------------------------------------*/
	/// <summary>
	/// ダイアログのパラメータを設定する.
	/// </summary>
	/// <param name="a_dialogparam">A_dialogparam.</param>
	public void SetDialogParam( TradeDialogTool.DialogParam a_dialogparam)
	{
		// Needs InitStart first, since m_Work_Data is null before it and after SetFinish.
		m_Work_Data.m_DialogParam = a_dialogparam;
	}
	
	/*------------------------------------------------------------------------------------------*/
	public bool GetResult()
	{
		// Result of the latest show; false before the first show and after SetFinish.
		if( m_Work_ResultData != null ){
			return m_Work_ResultData.issuccess;
		}	
		return false;
	}

	/*------------------------------------------------------------------------------------------*/
	public void SetFinish()
	{
		/*------------------------------------*/
		m_Work_CallBack.Release();
		// Needs InitStart first. InputType is not reset here or in InitStart, so it stays EXIT
		// until the caller writes it.
		m_Work_CallBack = null;
		m_Work_ResultData = null;
		m_Work_Data  = null;

		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;
	}

	/*------------------------------------------------------------------------------------------*/
	public void ContMain()
	{
		// While a retry dialog is up, Fader.MustDisable is set.
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		
		if (m_DispFg == false)
		{
			if (m_DispReq)
			{
				// The request is consumed once; a fresh result object is made for each show.
				m_DispReq = false;
				m_DispFg = true;
				DataReferenceCounter.StartReference(m_DataReferenceItem);
				m_Work_ResultData = new CallBackResultData();
				m_SubStep = 0;
				m_DataReferenceItem.LoadAssetBundle_Start();
			}
		}
		else
		{
			switch( m_SubStep )
			{
			case 0:	// アセット読み込み
				// Polled every frame until loading reports completion.
				if( m_DataReferenceItem.LoadAssetBundle_Update() == false)
				{
					if (AssetBundleData.RetryDialogFg)
					{
						Fader.MustDisable = true;
					}
				}
				else 
				{
					// The layer is set before the view request, so the window is drawn on m_Layer.
					m_Work_CallBack.SetLayer_TradeDialogDisp_View(m_Layer);
					m_Work_CallBack.Req_TradeDialogDisp_View(m_Work_ResultData);
					m_SubStep++;
				}
				break;
			case 1:	// ウィンドウ表示
				// A busy view that turns idle ends the show; EndReference pairs with the
				// StartReference above.
				if(m_Work_CallBack.IsBusy_TradeDialogDisp_View(true) == false){
					m_DispFg = false;
					m_InputType = eInputType.EXIT;
					DataReferenceCounter.EndReference(m_DataReferenceItem);
				} else {
					// An erase request is consumed once by pressing the return button directly; if
					// that button is not found, the request is dropped.
					if( m_UnDispReq == true ){
						m_UnDispReq = false;
						LayoutImageButton  data = m_LayoutItemCollector.Get_LayoutItem("TradeDialogLayoutDataView.ReturnButton") as LayoutImageButton;
						if( data != null){
							// 戻るボタンを押された状態にする.
							data.CallEventDirect();
						}
					}
				}
				break;
			}
		}
		
		/*------------------------------------*/
		if( m_Work_CallBack != null ){
			// The callback runs every frame from InitStart until SetFinish, even when no dialog is
			// shown.
			m_Work_CallBack.ContMain( true );
		}
	}

	/*------------------------------------------------------------------------------------------*/
	public void SetDispReq()
	{
		m_DispReq = true;
		// Clears any pending erase, so a new show is not closed as soon as it opens.
		m_UnDispReq = false;
	}
	
	/*------------------------------------------------------------------------------------------*/
	public void SetEraseReq()
	{
		// Only takes effect in step 1, while the window is shown.
		m_UnDispReq = true;
	}

	/*------------------------------------------------------------------------------------------*/
	public void ContGuiMain()
	{
		if( m_Work_CallBack != null ){
			// Forwards the GUI pass while the callback exists.
			m_Work_CallBack.ContGuiMain();
		}
		return;
	}
}
