/*
 * Drives an emblem-selection window through a shared work-data object that is handed back to the
 * caller. InitStart creates a touch manager, a layout collector, the work data and a window-mode
 * callback bound to them. SetDispReq then arms ContMain, which first references and loads the four
 * layout templates and then asks the callback to show the view on the chosen layer. When the view
 * finishes, ContMain copies the chosen emblem (or null) into the work data, sets InputType to EXIT
 * and drops the reference. SetFinish releases everything, so InitStart must run again before the
 * window is reused.
 */
using System;

public class ComDisp2DSelectEmblem
{
    public enum eInputType
    {
        NONE = 0,
        EXIT
    }

    private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;
    Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOT_CEN;
    VillageMain m_Main;
    Layout2TouchManager m_TouchManager;
    LayoutItemCollector m_LayoutItemCollector;
    SelectEmblemTool.SelectEmblemWorkData m_Work_Data;
    SelectEmblemCallBack m_Work_CallBack;
    CallBackResultData m_Work_ResultData;
    DataReferenceItem m_DataReferenceItem;

    bool m_DispReq;
    bool m_UnDispReq;
    bool m_DispFg;
    int m_SubStep;
    eInputType m_InputType;

    /// <summary>
    /// True only while a display sequence runs and the work data exists, and then it mirrors the
    /// work data's own view flag; after SetFinish it is always false.
    /// </summary>
    public bool DispFg { get { return (m_DispFg && m_Work_Data != null) ? m_Work_Data.m_ViewFlag : false; } }
    /// <summary>
    /// Also counts a request that ContMain has not picked up yet, so a caller polling this sees no
    /// gap between SetDispReq and the start of display.
    /// </summary>
    public bool IsBusy { get { return (m_DispReq || m_DispFg) ? true : false; } }
    public eInputType InputType { get { return m_InputType; } set { m_InputType = value; } }


    /// <summary>
    /// A null main falls back to VillageDefine.VillageMain; InitStart reads its SoundMain, so one
    /// of the two must be non-null by then.
    /// </summary>
    public ComDisp2DSelectEmblem(Render2DManager.eLayer a_layer, VillageMain a_main)
    {
        m_Main = a_main;
        if (m_Main == null)
        {
            m_Main = VillageDefine.VillageMain;
        }
        m_Layer = a_layer;
        m_TouchManager = null;
        m_LayoutItemCollector = null;
        m_Work_Data = null;
        m_Work_CallBack = null;
        m_Work_ResultData = null;
        m_DispReq = false;
        m_UnDispReq = false;
        m_DispFg = false;

        //Resource保存用
        //レイアウト、ＳＷＦを指定
        m_DataReferenceItem = new DataReferenceItem(this.ToString());
        // The templates are loaded by LoadAssetBundle_Start in ContMain and held between
        // StartReference and EndReference for each display.
        m_DataReferenceItem.Add("union2_pop_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
        m_DataReferenceItem.Add("union2_pop_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
        m_DataReferenceItem.Add("union2_mk_emblem_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
        m_DataReferenceItem.Add("common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_Layer = a_layer;
    }

    //保存用Data構造体を返す
    public SelectEmblemTool.SelectEmblemWorkData InitStart()
    {
        // Each call builds fresh objects and drops any earlier ones; the returned work data is the
        // same instance the callback writes into.
        m_TouchManager = new Layout2TouchManager();
        m_TouchManager.Enable = true;

        m_LayoutItemCollector = new LayoutItemCollector();
        m_LayoutItemCollector.SetMain(null);

        m_Work_Data = new SelectEmblemTool.SelectEmblemWorkData();
        m_Work_CallBack = new SelectEmblemCallBack(SelectEmblemCallBack.eMode.Window);
        m_Work_CallBack.Init(m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain);

        m_DispReq = false;
        m_UnDispReq = false;
        m_DispFg = false;
        return m_Work_Data;
    }

    public void SetUnionEmblemParam(UnionEmblemParam a_unionemblemparam) {
        // Copies only the emblem ID into the work data's existing param object, so both must be
        // non-null (InitStart done, and no earlier selection left the param null).
        m_Work_Data.m_UnionEmblemParam.SetEmblemID(a_unionemblemparam.GetEmblemID());
    }

    public UnionEmblemParam GetUnionEmblemParam() {
        return m_Work_Data.m_UnionEmblemParam;
    }

    public void SetFinish()
    {
        // Needs a prior InitStart, because the callback is released without a null check;
        // afterwards the emblem-param accessors cannot be used until InitStart runs again.
        m_Work_CallBack.Release();
        m_Work_CallBack = null;
        m_Work_ResultData = null;
        m_Work_Data = null;
        m_DispReq = false;
        m_UnDispReq = false;
        m_DispFg = false;
    }


    public void ContMain()
    {
        if (URLRequestManager.RetryDialogFg)
        {
            Fader.MustDisable = true;
        }

        if (m_DispFg == false)
        {
            // A request is taken only when no display is running; the sub step restarts at 0
            // (asset loading).
            if (m_DispReq == true)
            {
                m_DispReq = false;
                m_DispFg = true;
                DataReferenceCounter.StartReference(m_DataReferenceItem);
                // A new result object per display keeps an earlier run's message from being read
                // as this run's result.
                m_Work_ResultData = new CallBackResultData();
                m_SubStep = 0;
                m_DataReferenceItem.LoadAssetBundle_Start();
            }
        }
        else
        {
            switch (m_SubStep)
            {
                case 0:
                    // Returns false while loading, so the sequence stays in step 0 across frames.
                    if (m_DataReferenceItem.LoadAssetBundle_Update() == false)
                    {
                        if (AssetBundleData.RetryDialogFg)
                        {
                            Fader.MustDisable = true;
                        }
                    }
                    else
                    {
                        // The layer is set before the view request so the view opens on the layer
                        // given to the constructor or SetLayer.
                        m_Work_CallBack.SetLayer_SelectEmblemDisp_View(m_Layer);
                        m_Work_CallBack.Req_SelectEmblemDisp_View(m_Work_ResultData);
                        ++m_SubStep;
                    }
                    break;

                case 1:
                    if (m_Work_CallBack.IsBusy_SelectEmblemDisp_View(true) == false)
                    {
                        m_DispFg = false;
                        // A default message is treated as no selection and clears the param; any
                        // other message takes the result param. EXIT is what the caller polls for,
                        // and EndReference balances the StartReference in the request branch.
                        if (m_Work_ResultData.message == default(CallBackResultData.eMessage)) {
                            m_Work_Data.m_UnionEmblemParam = null;
                        } else {
                            m_Work_Data.m_UnionEmblemParam = m_Work_ResultData.result_unionemblemparam;
                        }
                        m_InputType = eInputType.EXIT;
                        DataReferenceCounter.EndReference(m_DataReferenceItem);
                    }
                    else
                    {
                        // An erase request is served by firing the return button's event directly,
                        // so closing takes the same path as a tap; if the button is not found the
                        // request is still consumed.
                        if (m_UnDispReq == true)
                        {
                            m_UnDispReq = false;
                            LayoutImageButton TmpEvent = m_LayoutItemCollector.Get_LayoutItem("SelectEmblemLayoutDataView.ReturnButton") as LayoutImageButton;
                            if (TmpEvent != null) TmpEvent.CallEventDirect();
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        // The callback is ticked every frame once InitStart has run, whatever the display state.
        if (m_Work_CallBack != null) { m_Work_CallBack.ContMain(true); }
    }

    public void SetDispReq()
    {
        m_DispReq = true;
        // Clears a leftover erase request so the new display is not closed as soon as it opens.
        m_UnDispReq = false;
    }

    /// <summary>
    /// Only acted on while the view is showing (sub step 1).
    /// </summary>
    public void SetEraseReq() { m_UnDispReq = true; }


    public void ContGuiMain()
    {
        if (m_Work_CallBack != null) { m_Work_CallBack.ContGuiMain(); }
    }
}
