/*
 * Runs the village scene through the SceneGame hooks. It waits about one second of frames, then
 * creates VillageMain and the effect manager, and after that forwards update, late update and GUI
 * calls to VillageMain. A scene change requested through SetNextSceneReq is latched once, starts a
 * fade-out, and loads battle or title once Fader reports the fade-out. On leaving, VillageMain is
 * notified, all effects are deleted and the reference is cleared.
 */
using UnityEngine;

public class VillageScene : SceneGame
{
    private const float SCENE_START_WAIT_SEC = 1f;
    private VillageMain m_Main;
    private VillageScene.eNextScene m_NextSceneReq;
    private int m_NextSceneCnt;
    private int m_CntStart;
    private int m_CntWaitMax;
    private bool m_NextSceneFg;

    public bool NextSceneFg
    {
        get
        {
            return this.m_NextSceneFg;
        }
    }

    protected override void DoAwake()
    {
        // The frame rate times one second, e.g. 60 frames at 60 fps.
        this.m_CntWaitMax = (int)(AppEnv.GetFrameRate() * 1f);
    }

    protected override void DoChangeScene()
    {
        if (this.m_Main != null)
        {
            this.m_Main.ContChangeScene();
        }
        global::EffectManager.DeleteAllEffect();
        this.m_Main = null;
    }

    protected override void DoStart()
    {
    }

    private void InitStart()
    {
        global::ComUpdate.Instance.ResetDramaManager(true);
        this.m_Main = new VillageMain(this);
        SingletonMonoBehaviour<global::EffectManager>.Create();
    }

    protected override void DoUpdate()
    {
        global::Utility.AddCount(ref this.m_CntStart, 1);
        if (this.m_CntStart < this.m_CntWaitMax)
        {
            return;
        }
        // InitStart runs on exactly this frame, so VillageMain exists only afterwards; late update
        // and GUI therefore skip while the count is at most the wait.
        if (this.m_CntStart == this.m_CntWaitMax)
        {
            this.InitStart();
            return;
        }
        if (this.m_NextSceneFg)
        {
            this.ContNextSceneChange();
        }
        if (this.m_Main != null)
        {
            this.m_Main.ContMain();
        }
    }

    protected override void DoLateUpdate()
    {
        if (this.m_CntStart <= this.m_CntWaitMax)
        {
            return;
        }
        if (this.m_Main != null)
        {
            this.m_Main.ContLateUpdate();
        }
    }

    protected override bool DoNextScene(string next)
    {
        return true;
    }

    public void SetNextSceneReq(VillageScene.eNextScene next)
    {
        // While a change is pending, later requests are ignored.
        if (this.m_NextSceneFg)
        {
            return;
        }
        this.m_NextSceneReq = next;
        this.m_NextSceneFg = true;
        this.m_NextSceneCnt = 0;
    }

    private void ContNextSceneChange()
    {
        if (this.m_NextSceneCnt == 0 && !global::Fader.ChkFadeOut())
        {
            global::Fader.StartFadeOut();
        }
        // Both targets pass fade-out OFF because the fade-out was already run here; only battle
        // fades in.
        if (global::Fader.ChkFadeOut())
        {
            if (this.m_NextSceneReq == VillageScene.eNextScene.BATTLE)
            {
                this.NextScene(SceneDef.eSceneId.MODE_BATTLE, SceneBase.eFadeOut.OFF, SceneBase.eFadeIn.ON, null);
            }
            else if (this.m_NextSceneReq == VillageScene.eNextScene.TITLE)
            {
                this.NextScene(SceneDef.eSceneId.MODE_TITLE, SceneBase.eFadeOut.OFF, SceneBase.eFadeIn.OFF, null);
            }
        }
    }

    protected override void DoOnGUI()
    {
        if (this.m_CntStart <= this.m_CntWaitMax)
        {
            return;
        }
        if (this.m_Main != null)
        {
            this.m_Main.ContGuiMain();
        }
    }

    public enum eNextScene
    {
        NONE,
        BATTLE,
        TITLE,
        NUM
    }
}
