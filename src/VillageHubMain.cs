/*
 * Connects the village to the hub UI through HubController. InitStart builds the hub-to-scene
 * conversion table, then initializes and opens the hub. ContMain decides whether the hub is shown
 * and whether it accepts touches, based on the current village scene, the shop and the open 2D
 * menus. It also raises the shared VillageMain.NetDataReq flag when fresh server data is due.
 * ContGuiMain draws the hub, and ContChangeScene releases the hub and drops the conversion table.
 */
using UnityEngine;

/// <summary>
/// HUBメインクラス.
/// </summary>
public class VillageHubMain
{
    private VillageMain m_VillageMain;

    /// <summary>
    /// 村用メイン.
    /// </summary>
    public VillageHubMain(VillageMain village_main)
    {
        // The village main is kept so its scene, map state and request flags can be read on every
        // ContMain call.
        m_VillageMain = village_main;
    }

    /// <summary>
    /// シーンを遷移.
    /// </summary>
    public void ContChangeScene()
    {
        HubController.Instance.Release();

        // After this the conversion table is null, so InitStart has to run again before any
        // conversion.
        VillageHubConv.Reset();
    }

    /// <summary>
    /// スタートアップ.
    /// </summary>
    public void InitStart()
    {
        // The table is built before the hub is initialized, so conversions are ready once the hub
        // runs.
        VillageHubConv.Setup();

        HubController.Instance.Initialize();
        HubController.Instance.Open(false);
    }

    /// <summary>
    /// Hubメインコンテンツ.
    /// </summary>
    public void ContMain()
    {
        // Hubの表示状態を取得してセット.
        bool            hub_disp_fg = false;

        // 行商人の期限が切れていて通信中でない場合はリクエストする.
        if ((ComUser.PeddlerLimitTime > 0) && (VillageMain.NetDataReq == false) && (ComUpdate.Instance.ServerDayTime >= ComUser.PeddlerLimitTime) && (URLRequestManager.Executing == false) && (AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE))
        {
            // A limit of 0 means no peddler deadline. This step only raises the shared flag and
            // sends nothing itself.
            VillageMain.NetDataReq = true;
        }

        // 表示できるメニューの場合.
        if (m_VillageMain.VilScene == VillageMain.eVilScene.HOME)
        {
            // Any scene not tested in this chain leaves hub_disp_fg false and hides the hub.
            hub_disp_fg = true;
        }
        else if (m_VillageMain.VilScene == VillageMain.eVilScene.MAP_CONSTRUCT)
        {
            hub_disp_fg = true;
        }
        else if (m_VillageMain.VilScene == VillageMain.eVilScene.MAP)
        {
            // The map scene defers to the map's own visibility flag.
            hub_disp_fg = m_VillageMain.MapMain.HubDisp;
        }
        else if (m_VillageMain.VilScene == VillageMain.eVilScene.SNS_SEND)
        {
            hub_disp_fg = true;
        }

        if (ComUpdate.Instance.Shop.ChkShopOpen() == true)
        {
            // An open shop hides the hub whatever the scene.
            hub_disp_fg = false;
        }

        // 表示しない場合は非表示にして終了.
        if (hub_disp_fg == false)
        {
            HubController.Instance.SetDisp(false);
            // Returning early skips the touch guards, the stamina check and HubController.Update.
            return;
        }

        // The first matching guard wins. The map's HubTouch applies only when no earlier guard has
        // already disabled touch.
        bool touch_check = true;
        // 2Dメニューが表示中の場合処理はガード.
        if (ComUpdate.Instance.AndBackKeyFg == true)
        {
            touch_check = false;
        }
        else if (m_VillageMain.NetMapReq == true || m_VillageMain.IsNetLoadParamEnd == false)
        {
            touch_check = false;
        }
        else if (m_VillageMain.MapMain.MapDisp2D.IsDispNewsList == true)
        {
            touch_check = false;
        }
        else if (m_VillageMain.MapMain.MapDisp2D.IsDispPeriodEventMenu == true)
        {
            touch_check = false;
        }
        else if (m_VillageMain.MapMain.MapDisp2D.IsDispInfoUserReq == true)
        {
            touch_check = false;
        }
        else if (m_VillageMain.VilScene == VillageMain.eVilScene.SNS_SEND)
        {
            touch_check = false;
        }
        else if (m_VillageMain.VilScene == VillageMain.eVilScene.MAP)
        {
            touch_check = m_VillageMain.MapMain.HubTouch;
        }
        HubController.Instance.SetTouchCheck(touch_check);

        // スタミナの全回復時間が0になっている場合.
        if ((ComUser.GetSortieQuestPointAddRestTime() == 0) || (ComUser.GetSortieArenaPointAddRestTime() == 0))
        {
            // 通信中でない場合まだ取っていなければリクエストする.
            if ((VillageMain.NetDataReq == false) && (URLRequestManager.Executing == false) && (AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE))
            {
                // A rest time of 0 for either point type triggers the request, unless a request or
                // download is already running.
                VillageMain.NetDataReq = true;
            }
        }

        HubController.Instance.SetDisp(true);
        // Update runs only while the hub is displayed.
        HubController.Instance.Update();
    }

    /// <summary>
    /// Hubメイン表描画.
    /// </summary>
    public void ContGuiMain()
    {
        HubController.Instance.DoOnGUI();
    }

    /// <summary>
    /// 村シーン移動.
    /// </summary>
    private void MoveVillageScene(VillageMain.eVilScene scene_req)
    {
        
    }
	
    /// <summary>
    /// HUBからのコールバック通知を受け取る.
    /// </summary>
    /// <param name="args"></param>
    public void OnHubEvent(HubCallbackArgs args)
    {

    }
}
