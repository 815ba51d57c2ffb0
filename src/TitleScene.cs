/*
 * Unity scene that owns a TitleMain and forwards awake, scene change, per-frame update and OnGUI
 * to it, then leaves for the next scene when TitleMain asks.
 */
using UnityEngine;

public class TitleScene : SceneGame
{
    TitleMain m_TitleMain;

    protected override void DoAwake()
    {
        m_TitleMain = new TitleMain(this);
    }

    protected override void DoChangeScene()
    {
        m_TitleMain.ContChangeScene();
    }

    protected override void DoStart()
    {

    }

    /// <summary>
    /// TitleMain runs first, so a NextSceneReq raised in that same frame is acted on at once. Both
    /// targets skip the scene fades, and ComTutorial.IntroFg alone picks the intro tutorial over
    /// the village.
    /// </summary>
    protected override void DoUpdate()
    {
        //処理.
        m_TitleMain.ContMain();

        //直接遷移リクエスト.
        if (m_TitleMain.NextSceneReq)
        {
            //チュートリアル未終了なら.
            if(ComTutorial.IntroFg)
            {
                //イントロチュートリアルへ.
                NextScene(SceneDef.eSceneId.MODE_TUTO_INTRO, SceneBase.eFadeOut.OFF, SceneBase.eFadeIn.OFF, null);
            }
            else
            {
                //村ヘ.
                NextScene(SceneDef.eSceneId.MODE_VILLAGE, SceneBase.eFadeOut.OFF, SceneBase.eFadeIn.OFF, null);
            }
        }
    }

    protected override bool DoNextScene(string next)
    {
        // Always allows the transition.
        return true;
    }

    protected override void DoOnGUI()
    {
        m_TitleMain.ContGuiMain();
    }
}
