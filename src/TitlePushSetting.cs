/*
 * Runs the title screen's push-notification prompt as a step machine that is advanced once per
 * ContMain call. It fades in, shows a yes/no window, stores the answer through ComOption, then
 * fades out. ContMain returns true once that fade-out has finished. A step change is written to
 * m_MainStepReq and only takes effect at the top of the next ContMain call.
 */
using UnityEngine;

public class TitlePushSetting
{
    //メインステップ.
    public enum eMainStep
    {
        INIT_START = 0,
        WAIT_WINDOW,
        FINISH,
        NUM,
    };

    TitleMain m_TitleMain;
    eMainStep m_MainStep;
    eMainStep m_MainStepReq;
    int m_CntMainStep = -1;

    int m_SetFg;
    
    //-------------------------------------------------
    public TitlePushSetting( TitleMain parent ) { m_TitleMain = parent; }
    public void ContChangeScene() { }


    //-------------------------------------------------
    void ContWaitWindow()
    {
        // The step counter is 0 only on the first frame of this step, so the yes/no window is
        // opened once rather than every frame.
        if (m_CntMainStep == 0)
        {
            ComAlart.SetNormalSMWindowYesNo(-1, "プッシュ通知を使用しますか？");
        }

        switch (ComAlart.GetInputButton())
        {
            // Either answer stores its setting, starts the fade-out and moves to FINISH, which
            // waits for that fade before reporting completion.
            case ComAlart.eButton.DECIDE:
                ComOption.SetPushNorticeCheckStep((int)eOptionPushCheckStep.ON);
                Fader.StartFadeOut();
                m_MainStepReq = m_MainStep + 1;
                break;

            case ComAlart.eButton.CANCEL:
                ComOption.SetPushNorticeCheckStep((int)eOptionPushCheckStep.OFF);
                Fader.StartFadeOut();
                m_MainStepReq = m_MainStep + 1;
                break;
        }

    }


    //-------------------------------------------------
    public bool ContMain()
    {
        //ステップ切り替え.
        if (m_MainStep != m_MainStepReq)
        {
            m_MainStep = m_MainStepReq;
            // Reset to -1 so that, after AddCount below, the first frame of the new step runs with
            // count 0.
            m_CntMainStep = -1;
        }
        Utility.AddCount(ref m_CntMainStep, 1);


        switch (m_MainStep)
        {
            //初期化開始.
            case eMainStep.INIT_START:
                //フェードイン開始.
                Fader.StartFadeIn();
                m_MainStepReq = m_MainStep + 1;
                break;

            //WINDOW出力待ち.
            case eMainStep.WAIT_WINDOW:
                ContWaitWindow();
                break;
            

            //終了.
            case eMainStep.FINISH:
                if (Fader.ChkFadeOut())
                {
                    // Rearms the machine so a later run starts again from the fade-in.
                    m_MainStepReq = eMainStep.INIT_START;
                    return true;
                }
                break;
        }
        return false;
    }
}
