/*
 * Drives the terms-of-service agreement as a step machine whose ContMain returns 0 while running,
 * 1 after agreement and 2 after the user declines. TitleDisp2DTerms shows the terms and reports
 * its buttons, while ComAlart supplies the warning and browser dialogs. Agreeing passes through
 * WAIT_FADEOUT to FINISH. Declining opens a warning that either returns to the terms or finishes
 * without agreement.
 */
using UnityEngine;

public class TitleTerms
{
    //メインステップ.
    public enum eMainStep
    {
        INIT_START = 0,
        WAIT_TOP_WINDOW,
        WAIT_BROWSER,
        WAIT_WARNING,
        WAIT_FADEOUT,
        FINISH,
        NUM,
    };

    TitleMain m_TitleMain;
    TitleDisp2DTerms m_Disp2DTerms;
    eMainStep m_MainStep;
    eMainStep m_MainStepReq;
    int m_CntMainStep = -1;

    /// <summary>
    /// Set only by the terms window's DECIDE button and cleared at INIT_START; FINISH reads it to
    /// choose between results 1 and 2.
    /// </summary>
    bool m_AgreeFg;

    public TitleTerms(TitleMain parent)
    {
        m_Disp2DTerms = new TitleDisp2DTerms(this);
    }


    public void ContChangeScene()
    {
        m_Disp2DTerms.ContChangeScene();
    }


    /// <summary>
    /// Lets outside code force a step; it applies on the next ContMain call, which also resets the
    /// step counter.
    /// </summary>
    public void SetMainStepReq(eMainStep step)
    {
        m_MainStepReq = step;
    }




    //-------------------------------------------------
    void ContWaitTopWindow()
    {

        switch (m_Disp2DTerms.ContMain())
        {
            case TitleDisp2DTerms.eLayoutButton.DECIDE:
                m_AgreeFg = true;
                m_MainStepReq = eMainStep.WAIT_FADEOUT;
                break;

            case TitleDisp2DTerms.eLayoutButton.CANCEL:
                m_MainStepReq = eMainStep.WAIT_WARNING;
                break;
        }

    }


    //-------------------------------------------------
    void ContWaitBrowser()
    {
        // No step inside this class requests WAIT_BROWSER; it is reached through SetMainStepReq.
        // The terms layout keeps updating while the dialog is open, and both answers return to the
        // terms window.
        if (m_CntMainStep == 0)
        {
            ComAlart.SetNormalSSWindowYesNo(ComUtility.SentenceID.WINDOW_BROWSER_START);
        }
        m_Disp2DTerms.ContMain();

        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:
                ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetTeaserSiteCommonUrl() + "client/support/rule/");
                m_MainStepReq = eMainStep.WAIT_TOP_WINDOW;
                break;

            case ComAlart.eButton.CANCEL:
                m_MainStepReq = eMainStep.WAIT_TOP_WINDOW;
                break;
        }
    }


    //-------------------------------------------------
    void ContWaitWarning()
    {
        if (m_CntMainStep == 0)
        {
            ComAlart.SetNormalSMWindowYesNo(ComUtility.SentenceID.SET_TOS_WARNING);
            // DECIDE is relabelled as re-select and returns to the terms; CANCEL is relabelled as
            // title and ends with result 2.
            ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.RE_SELECT);
            ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.TITLE);
        }

        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:
                m_MainStepReq = eMainStep.WAIT_TOP_WINDOW;
                break;

            case ComAlart.eButton.CANCEL:
                m_MainStepReq = eMainStep.FINISH;
                break;
        }
    }


    //-------------------------------------------------
    public int ContMain()
    {
        //ステップ切り替え.
        if (m_MainStep != m_MainStepReq)
        {
            m_MainStep = m_MainStepReq;
            // Reset to -1 so the first frame of the new step runs with count 0, which the dialog
            // steps use to open their window once.
            m_CntMainStep = -1;
        }
        Utility.AddCount(ref m_CntMainStep, 1);


        switch (m_MainStep)
        {
            //初期化開始.
            case eMainStep.INIT_START:
                m_AgreeFg = false;
                m_MainStepReq = m_MainStep + 1;
                break;

            //WINDOW出力待ち.
            case eMainStep.WAIT_TOP_WINDOW:
                ContWaitTopWindow();
                break;

            //ブラウザ起動待ち.
            case eMainStep.WAIT_BROWSER:
                ContWaitBrowser();
                break;

            //警告待ち.
            case eMainStep.WAIT_WARNING:
                ContWaitWarning();
                break;

            //フェードアウト待ち.
            case eMainStep.WAIT_FADEOUT:
                m_MainStepReq = m_MainStep + 1;
                break;


            //終了.
            case eMainStep.FINISH:
                // Rearmed first, so the next ContMain after either return starts again from
                // INIT_START with the agreement flag cleared.
                m_MainStepReq = eMainStep.INIT_START;

                if(!m_AgreeFg)
                {
                    return 2;
                }

                //規約は何度でも読めるので1で固定.
                ComOption.TermsDate = 1;
                ComOption.ContSave();
                return 1;
        }
        return 0;
    }
}
