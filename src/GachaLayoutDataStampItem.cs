/*
 * Draws and animates one row of the gacha stamp card list: a card of up to ten stamp slots for one
 * reward group, plus reward buttons, a step number and a treasure box. The owner builds the row
 * with the constructor and InitStart, drives it each frame through ContMain, binds it to a reward
 * group with SetDisp_Item, and releases it with SetFinish. SetDisp_Item reads either the normal or
 * the event stamp data in the shared work data, and a point clamped from the static GachaTool
 * last-view record for that mode. To play the stamping effect, the owner calls
 * SetDisp_StampAnime_Start and then SetDisp_StampAnime_Update every frame until it returns true;
 * each finished stamp advances that static last-view point by one. Stamp sounds are queued as
 * countdowns that ContMain plays through the callback, and reward button presses are forwarded to
 * the same callback with the bound list index.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------------------------------------------------------
//----------------------------------------------------------------------------------------
//----------------------------------------------------------------------------------------
public class GachaLayoutDataStampItem : IComDispLayoutDataInterface
{
    //-----------------------------------------------------------------------
    public const string s_MyClassName = "GachaLayoutDataStampItem";
    //-----------------------------------------------------------------------
    private LayoutScreen                            m_LayoutScreen;
    /// <summary>
    /// Receives the stamp sound requests from ContMain and the three reward button requests, each
    /// tagged with m_Data_ListIndex.
    /// </summary>
    private IGachaLayoutDataStampItem               m_CallBack;
    private GachaTool.GachaWorkData                 m_WorkData;
    private GachaLayoutDataStampRoot                m_Parent;
    /// <summary>
    /// Position of this row inside m_Parent, given by the constructor and returned unchanged by
    /// GetParentIndex.
    /// </summary>
    private int                                     m_ParentIndex = -1;

    /// <summary>
    /// Chooses which data the row shows: true reads m_GachaStampData_Nomal and
    /// GachaTool.s_LastView_Nomal, false reads the event pair. Only SetDisp_Item sets it from its
    /// argument.
    /// </summary>
    private bool                                    m_NomalMode;

    /// <summary>
    /// Index into the chosen data's m_RewardList, or -1 when no group is bound.
    /// SetDisp_StampAnime_Update returns true at once and the button callbacks do nothing while it
    /// is negative.
    /// </summary>
    private int                                     m_Data_ListIndex = -1;
    /// <summary>
    /// Remaining countdown for each queued stamp sound. ContMain plays and removes an entry when
    /// its countdown runs out. The list is null until SetDisp_StampAnime_Start creates it, and
    /// SetDisp_StampAnime_Update adds to it without a null check.
    /// </summary>
    private List<int>                               m_StampAnimeSe;
    /// <summary>
    /// Step counter for the stamp being animated. It counts 0 to 5: the effect starts at 1, and at
    /// 5 the counter wraps to 0 and the shown point advances.
    /// </summary>
    private int                                     m_StampAnimeFrame = -1;
    /// <summary>
    /// Frames left to hold the animation while the list scrolls. Any value of 0 or more makes
    /// SetDisp_StampAnime_Update count it down and return false.
    /// </summary>
    private int                                     m_StampAnimeWaitScroll = -1;
    /// <summary>
    /// Frames left to hold the animation after the final stamp triggers the treasure box. Like the
    /// scroll wait, it is counted down before any stamp work.
    /// </summary>
    private int                                     m_TresureAnimeFrame = -1;

    private LayoutImageView                         m_Back_LayoutImageView;
    /// <summary>
    /// All four per-slot arrays have one entry per "set_gh_stamp_N" anchor named in InitStart, so
    /// index ii always means the same slot across them.
    /// </summary>
    private LayoutSwfView[]                         m_StampIcon_1_LayoutSwfView;        //0~:パターン数
    private LayoutSwfView[]                         m_StampIcon_2_LayoutSwfView;        //0~:パターン数
    private LayoutImageView[]                       m_StampBaseIcon_LayoutImageView;    //0~:パターン数
    private LayoutImageNumber[]                     m_StampNumber_LayoutImageNumber;    //0~:パターン数
    private LayoutImageButton                       m_RewardOld_LayoutImageButton;
    private LayoutImageButton                       m_RewardGet_LayoutImageButton;
    private LayoutImageButton                       m_RewardCheck_LayoutImageButton;
    private LayoutImageNumber                       m_RewardStep_LayoutImageNumber;
    private LayoutImageView                         m_RewardStep_LayoutImageView;
    private LayoutSwfView                           m_TresureBox_LayoutSwfView;
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    public GachaLayoutDataStampItem(GachaTool.GachaWorkData a_workdata, GachaLayoutDataStampRoot a_parent, int a_index, IGachaLayoutDataStampItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        m_Parent = a_parent;
        m_ParentIndex = a_index;
        // Runs before m_LayoutScreen exists. It only resets fields and releases views, which are
        // all unset here.
        InitSetFinishClear();
        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        m_CallBack = a_callback;

        // Events from the collector go to CollectorEventCallBack.
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }
    //-----------------------------------------------------------------------
    private void InitSetFinishClear()
    {
        m_NomalMode = false;

        m_Data_ListIndex = -1;
        m_StampAnimeFrame = -1;
        m_StampAnimeWaitScroll = -1;
        m_TresureAnimeFrame = -1;
        m_StampAnimeSe = null;

        // Releases each view, or view array, through InstanceDeleter and clears the reference. The
        // same routine serves the constructor, InitStart and SetFinish.
        InstanceDeleter.SetFinish(ref m_Back_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StampIcon_1_LayoutSwfView);
        InstanceDeleter.SetFinish(ref m_StampIcon_2_LayoutSwfView);
        InstanceDeleter.SetFinish(ref m_StampBaseIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StampNumber_LayoutImageNumber);
        InstanceDeleter.SetFinish(ref m_RewardOld_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_RewardGet_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_RewardCheck_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_RewardStep_LayoutImageNumber);
        InstanceDeleter.SetFinish(ref m_RewardStep_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_TresureBox_LayoutSwfView);
    }

    //-----------------------------------------------------------------------
    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    public void SetFinish()
    {
        // The screen is finished first. The view references are then released and the animation
        // state reset, so a later InitStart starts from -1 and null.
        m_LayoutScreen.SetFinish();
        InitSetFinishClear();
    }
    //-----------------------------------------------------------------------
    public void SetInput(bool a_flag)
    {
        m_LayoutScreen.SetInput(a_flag);
    }
    //-----------------------------------------------------------------------
    public void SetMustDisableEvent(bool a_flag)
    {
        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    public int GetParentIndex()
    {
        return m_ParentIndex;
    }
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    public void InitStart()
    {
        InitSetFinishClear();
        // Loads the row's layout and texture pack by name with the GUI turned off. All views below
        // are created from this screen, so this call must come first.
        m_LayoutScreen.InitStart("gacha2_stamp_list_layout", new string[] { "gacha2_pack", }, new string[] { "gacha2_pack_uvlist", }, LayoutScreen.GuiType.Off);
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

        m_NomalMode = false;
        m_Data_ListIndex = -1;
        m_StampAnimeFrame = -1;
        m_StampAnimeWaitScroll = -1;
        m_TresureAnimeFrame = -1;
        m_StampAnimeSe = null;

        m_Back_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "parts_gh_stamp_seat", true);
        // These ten anchor names fix the number of stamp slots. A reward group spanning more than
        // ten points shows only its first ten.
        string[] l_ArrayStr_Stamp = {   "set_gh_stamp_1", "set_gh_stamp_2", "set_gh_stamp_3", "set_gh_stamp_4", "set_gh_stamp_5", 
                                        "set_gh_stamp_6", "set_gh_stamp_7", "set_gh_stamp_8", "set_gh_stamp_9", "set_gh_stamp_10", };
        m_StampIcon_1_LayoutSwfView = new LayoutSwfView[l_ArrayStr_Stamp.Length];
        for (int ii = 0; ii < m_StampIcon_1_LayoutSwfView.Length; ii++)
        {
            m_StampIcon_1_LayoutSwfView[ii] = m_LayoutScreen.CreateLayoutSwfView(null, null, l_ArrayStr_Stamp[ii], "gacha2_stamp_1", "GACHA2_STAMP_1", false,
                                                                                    typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK);
            // Primes each slot's stamp animation at label (0,1). The view is created disabled and
            // stays hidden until SetDisp_Item or the stamp animation turns it on.
            m_StampIcon_1_LayoutSwfView[ii].SetLabel_Once(0, 1);
        }

        m_StampIcon_2_LayoutSwfView = new LayoutSwfView[l_ArrayStr_Stamp.Length];
        for (int ii = 0; ii < m_StampIcon_2_LayoutSwfView.Length; ii++)
        {
            // The second stamp view in each slot is used only for the slot that lands on the
            // group's final point (m_NeedPoint_End).
            m_StampIcon_2_LayoutSwfView[ii] = m_LayoutScreen.CreateLayoutSwfView(null, null, l_ArrayStr_Stamp[ii], "gacha2_stamp_2", "GACHA2_STAMP_2", false,
                                                                                    typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK);
            m_StampIcon_2_LayoutSwfView[ii].SetLabel_Once(0, 1);
        }

        m_StampBaseIcon_LayoutImageView = new LayoutImageView[l_ArrayStr_Stamp.Length];
        for (int ii = 0; ii < m_StampBaseIcon_LayoutImageView.Length; ii++)
        {
            m_StampBaseIcon_LayoutImageView[ii] = m_LayoutScreen.CreateLayoutImageView(null, null, l_ArrayStr_Stamp[ii], "ef_gh_stamp_base", true);
        }

        m_StampNumber_LayoutImageNumber = new LayoutImageNumber[l_ArrayStr_Stamp.Length];
        for (int ii = 0; ii < m_StampNumber_LayoutImageNumber.Length; ii++)
        {
            // One digit per slot, drawn from the "parts_gh_stamp_fig_x" UV set. SetDisp_Item
            // writes the slot number into it.
            m_StampNumber_LayoutImageNumber[ii] = m_LayoutScreen.CreateLayoutImageNumber(null, null, l_ArrayStr_Stamp[ii], new string[] { "parts_gh_stamp_fig", }, StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_fig_x"), false);
        }

        // Three overlapping reward buttons. SetDisp_Item enables only one of them per group, and
        // each routes to its cbButton method, which forwards only while a group is bound.
        m_RewardOld_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_gacha_got", "btn", false, cbButtonRewardOld, new CallBackSoundData(ComSound.eSeList.YES), "GOT");
        m_RewardGet_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_gacha_get", "btn", false, cbButtonRewardGet, new CallBackSoundData(ComSound.eSeList.YES), "GET");
        m_RewardCheck_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_gacha_reward", "btn", false, cbButtonRewardCheck, new CallBackSoundData(ComSound.eSeList.YES), "REWARD");
        m_RewardStep_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(null, null, null, new string[] { "parts_gh_stamp_step_1", "parts_gh_stamp_step_2", }, StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_step_x"), false);
        m_RewardStep_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "parts_gh_stamp_step_hd", false);
        m_TresureBox_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "treasure_box", "TREASURE_BOX", false,
                                                                            typeof(nsTREASURE.treasure_anm_data.eTREASURE_ANM_DATA), nsTREASURE.treasure_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TREATURE_BOX_PACK);
    }
    //-----------------------------------------------------------------------
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }
    //-----------------------------------------------------------------------
    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }
    //-----------------------------------------------------------------------
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }
    //-----------------------------------------------------------------------
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }
    //-----------------------------------------------------------------------
    public void ContMain(bool a_uic_flag)
    {
        bool uicflag = a_uic_flag;
        bool l_guicheck = false;

        // GetContMainState also fills l_guicheck. An init or disable phase is marked ended only on
        // a frame where l_guicheck comes back false; otherwise it is left to finish later.
        switch (m_LayoutScreen.GetContMainState(ref l_guicheck))
        {
        case LayoutScreen.ContMainState.InitNow:
            if (l_guicheck == false)
                m_LayoutScreen.SetContMainState_EndInit();
            break;

        case LayoutScreen.ContMainState.DisableNow:
            if (l_guicheck == false)
                m_LayoutScreen.SetContMainState_EndDisable();
            break;

        case LayoutScreen.ContMainState.DispNow:
            break;
        }

        //SEを鳴らすのはスタンプ
        if (m_StampAnimeSe != null)
        {
            // ii advances only when an entry is kept. RemoveAt shifts the next entry into slot ii,
            // so it is checked on the same pass.
            for (int ii = 0; ii < m_StampAnimeSe.Count; )
            {
                int l_Wait = m_StampAnimeSe[ii];
                // Each frame lowers a countdown by two: once here and once more when it is stored
                // back. Example: 3 becomes 2 and is stored as 1, then reaches 0 on the next frame
                // and plays. So 3 sounds on the second frame after queuing, and 11 sounds on the
                // sixth.
                l_Wait--;

                if (l_Wait <= 0)
                {
                    m_CallBack.Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.GACHA_STAMP));
                    m_StampAnimeSe.RemoveAt(ii);
                }
                else
                {
                    m_StampAnimeSe[ii] = l_Wait - 1;
                    ii++;
                }
            }
        }

        // The layout screen runs after the sound queue, with the caller's UI flag passed through
        // unchanged.
        m_LayoutScreen.ContMain(uicflag);
    }
    //-----------------------------------------------------------------------
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        // Accepts every collector event and ignores its name and value.
        return true;
    }
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }
    public void SetDisp_StampAnime_Start()
    {
        // Arms a new stamping run: the step counter starts at 0, both waits are cleared, and a
        // fresh empty sound queue replaces any pending sounds.
        m_StampAnimeFrame = 0;
        m_StampAnimeWaitScroll = -1;
        m_TresureAnimeFrame = -1;
        m_StampAnimeSe = new List<int>();
    }
    public void SetDisp_StampAnimeWaitScroll()
    {
        // Holds the animation for six Update calls, from 5 down to 0 and then -1, before stamping
        // resumes.
        m_StampAnimeWaitScroll = 5;
    }
    public bool SetDisp_StampAnime_Update()
    {
        // True means nothing to animate. An unbound row reports itself finished at once.
        if (m_Data_ListIndex < 0)
        {
            return true;
        }
        //待ち
        if (m_TresureAnimeFrame >= 0)
        {
            // The treasure wait is checked before the scroll wait. After the final stamp sets it
            // to 30, Update returns false for 31 calls before the step counter moves again.
            m_TresureAnimeFrame--;
            return false;
        }
        if (m_StampAnimeWaitScroll >= 0)
        {
            m_StampAnimeWaitScroll--;
            return false;
        }

        GachaTool.GachaStampListItem l_GachaStampData = null;
        GachaTool.LastView l_LastView = null;
        if (m_NomalMode)
        {
            l_GachaStampData = m_WorkData.m_GachaStampData_Nomal;
            l_LastView = GachaTool.s_LastView_Nomal;
        }
        else
        {
            l_GachaStampData = m_WorkData.m_GachaStampData_Event;
            l_LastView = GachaTool.s_LastView_Event;
        }

        // Uses the same mode and list index that SetDisp_Item stored. The mode chosen here must
        // match the data the row is showing.
        GachaTool.GachaStampRewardGroupItem l_ItemData = l_GachaStampData.m_RewardList[m_Data_ListIndex];

        bool l_TryLoop = false;
        // Only the slot whose point equals the shown point plus one is animated. It is animated
        // only if that point is within the group and not above the points earned, so at most one
        // slot acts per call.
        for (int ii = 0; ii < m_StampIcon_1_LayoutSwfView.Length; ii++)
        {
            long l_PointIndex = (l_ItemData.m_NeedPoint_Start + ii);

            if (l_PointIndex <= l_ItemData.m_NeedPoint_End)
            {
                if ((l_LastView.m_Point + 1) == l_PointIndex)                   //表示対象になるかどうか
                {
                    if (l_GachaStampData.m_Point >= l_PointIndex)               //表示できるかどうか
                    {
                        l_TryLoop = true;
                        bool l_DispTreasure = false;

                        //演出の結末はスタンプを押して終わるかもしれない
                        if (l_PointIndex < l_ItemData.m_NeedPoint_End)
                        {
                            l_DispTreasure = false;
                        }
                        else
                        {
                            l_DispTreasure = true;
                        }


                        // Step 0 only moves the counter to 1, step 1 starts the effect, steps 2 to
                        // 4 count, and step 5 commits. Each stamp therefore takes six calls, not
                        // counting any waits.
                        if (m_StampAnimeFrame == 1)
                        {
                            if (l_DispTreasure == false)
                            {
                                m_StampIcon_1_LayoutSwfView[ii].SetLabel_Once(0, 1);
                                m_StampIcon_1_LayoutSwfView[ii].SetEnable(true);
                                m_StampIcon_1_LayoutSwfView[ii].Play_Once();
                                // A regular stamp sound is queued with countdown 3, which ContMain
                                // plays two frames later.
                                m_StampAnimeSe.Add(3);
                            }
                            else
                            {
                                // Blocks further steps for 30 frames so the treasure box animation
                                // can play before this stamp is committed.
                                m_TresureAnimeFrame = 30;

                                m_TresureBox_LayoutSwfView.SetLabel_Once(0, 1);
                                m_TresureBox_LayoutSwfView.Play_Once();

                                m_StampIcon_2_LayoutSwfView[ii].SetLabel_Once(0, 1);
                                m_StampIcon_2_LayoutSwfView[ii].SetEnable(true);
                                m_StampIcon_2_LayoutSwfView[ii].Play_Once();
                                m_StampAnimeSe.Add(11);
                            }

                            m_StampAnimeFrame++;
                        }
                        else if (m_StampAnimeFrame == 5)
                        {
                            m_StampAnimeFrame = 0;
                            // Commits the stamp to the shared static last-view record. The next
                            // call then targets the following point, or finds no slot and returns
                            // true once the earned points are reached.
                            l_LastView.m_Point++;
                        }
                        else
                        {
                            m_StampAnimeFrame++;
                        }
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        // False while a slot was handled this call, so the caller keeps updating. True once no
        // slot is waiting to be stamped.
        if (l_TryLoop)
        {
            return false;
        }
        return true;
    }
    //-----------------------------------------------------------------------
    public void SetDisp_Item(bool a_disp, int a_data_listindex, bool a_nomalmode)
    {
        if (a_disp == false)
        {
            // Hiding also clears m_Data_ListIndex at the end, so the buttons and the animation
            // stop acting for this row.
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (m_LayoutScreen.SetDisp())
            {
            }
        }

        if (a_disp)
        {
            m_NomalMode = a_nomalmode;
            m_Data_ListIndex = a_data_listindex;

            GachaTool.GachaStampListItem l_GachaStampData = null;
            if (m_NomalMode)
            {
                l_GachaStampData = m_WorkData.m_GachaStampData_Nomal;
            }
            else
            {
                l_GachaStampData = m_WorkData.m_GachaStampData_Event;
            }
            GachaTool.GachaStampRewardGroupItem l_ItemData = l_GachaStampData.m_RewardList[m_Data_ListIndex];

            // The point drawn as already stamped is the shared last-view point, clamped to 0
            // through the points earned. Example: a last view of 7 with 5 earned gives 5, and a
            // last view of -1 gives 0. Stamps above this point stay hidden until the animation
            // commits them.
            long l_SyncPoint = -1;
            if (m_NomalMode)
            {
                l_SyncPoint = GachaTool.s_LastView_Nomal.m_Point;
                if (l_SyncPoint > l_GachaStampData.m_Point)
                {
                    l_SyncPoint = l_GachaStampData.m_Point;
                }
                if (l_SyncPoint < 0)
                {
                    l_SyncPoint = 0;
                }
            }
            else
            {
                l_SyncPoint = GachaTool.s_LastView_Event.m_Point;
                if (l_SyncPoint > l_GachaStampData.m_Point)
                {
                    l_SyncPoint = l_GachaStampData.m_Point;
                }
                if (l_SyncPoint < 0)
                {
                    l_SyncPoint = 0;
                }
            }

            if (m_NomalMode)
            {
                // The card background uses UV index 0 for the normal card and 1 for the event
                // card.
                m_Back_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_seat_x"), 0, true);
            }
            else
            {
                m_Back_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_seat_x"), 1, true);
            }

            for (int ii = 0; ii < m_StampIcon_1_LayoutSwfView.Length; ii++)
            {
                long l_PointIndex = (l_ItemData.m_NeedPoint_Start + ii);

                // Slots map to points from m_NeedPoint_Start upward. Example: start 11 and end 15
                // make slots 0-3 regular (11-14), slot 4 final (15) and slots 5-9 empty. Only
                // stamps at or below the sync point are shown.
                if (l_PointIndex < l_ItemData.m_NeedPoint_End)
                {
                    if (l_SyncPoint >= l_PointIndex)
                    {
                        // Stamps that are already shown use label (1,1), where the animated stamp
                        // in SetDisp_StampAnime_Update starts from label (0,1).
                        m_StampIcon_1_LayoutSwfView[ii].SetLabel_Once(1, 1);
                        m_StampIcon_1_LayoutSwfView[ii].SetEnable(true);
                        m_StampIcon_1_LayoutSwfView[ii].Play_Once();
                    }
                    else
                    {
                        m_StampIcon_1_LayoutSwfView[ii].SetEnable(false);
                    }
                    m_StampIcon_2_LayoutSwfView[ii].SetEnable(false);
                }
                else if (l_PointIndex == l_ItemData.m_NeedPoint_End)
                {
                    if (l_SyncPoint >= l_PointIndex)
                    {
                        m_StampIcon_2_LayoutSwfView[ii].SetLabel_Once(1, 1);
                        m_StampIcon_2_LayoutSwfView[ii].SetEnable(true);
                        m_StampIcon_2_LayoutSwfView[ii].Play_Once();
                    }
                    else
                    {
                        m_StampIcon_2_LayoutSwfView[ii].SetEnable(false);
                    }
                    m_StampIcon_1_LayoutSwfView[ii].SetEnable(false);
                }
                else
                {
                    m_StampIcon_1_LayoutSwfView[ii].SetEnable(false);
                    m_StampIcon_2_LayoutSwfView[ii].SetEnable(false);
                }
            }

            for (int ii = 0; ii < m_StampBaseIcon_LayoutImageView.Length; ii++)
            {
                long l_PointIndex = (l_ItemData.m_NeedPoint_Start + ii);

                if (l_PointIndex < l_ItemData.m_NeedPoint_End)
                {
                    m_StampBaseIcon_LayoutImageView[ii].SetEnable(true);
                    if (m_NomalMode)
                    {
                        // Base icon UV index: 0 for a regular normal slot, 1 for the normal final
                        // slot, 2 and 3 for the event equivalents.
                        m_StampBaseIcon_LayoutImageView[ii].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("ef_gh_stamp_base_x_x"), 0, true);
                    }
                    else
                    {
                        m_StampBaseIcon_LayoutImageView[ii].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("ef_gh_stamp_base_x_x"), 2, true);
                    }
                }
                else if (l_PointIndex == l_ItemData.m_NeedPoint_End)
                {
                    m_StampBaseIcon_LayoutImageView[ii].SetEnable(true);
                    if (m_NomalMode)
                    {
                        m_StampBaseIcon_LayoutImageView[ii].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("ef_gh_stamp_base_x_x"), 1, true);
                    }
                    else
                    {
                        m_StampBaseIcon_LayoutImageView[ii].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("ef_gh_stamp_base_x_x"), 3, true);
                    }
                }
                else
                {
                    m_StampBaseIcon_LayoutImageView[ii].SetEnable(false);
                }
            }

            for (int ii = 0; ii < m_StampNumber_LayoutImageNumber.Length; ii++)
            {
                long l_PointIndex = (l_ItemData.m_NeedPoint_Start + ii);

                if (l_PointIndex <= l_ItemData.m_NeedPoint_End)
                {
                    m_StampNumber_LayoutImageNumber[ii].SetEnable(true);
                    // The digit is the slot's 1-based position modulo 10, so the tenth slot shows
                    // 0.
                    m_StampNumber_LayoutImageNumber[ii].SetNumber((ii + 1)%10);
                }
                else
                {
                    m_StampNumber_LayoutImageNumber[ii].SetEnable(false);
                }
            }

            // Every reward control is switched off first, then exactly one branch below turns on
            // its button and the treasure box.
            m_RewardOld_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            m_RewardGet_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            m_RewardCheck_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            m_RewardStep_LayoutImageNumber.SetEnable(false);
            m_RewardStep_LayoutImageView.SetEnable(false);
            m_TresureBox_LayoutSwfView.SetEnable(false);

            // A group that was already claimed takes precedence over one that is complete. Its
            // button is enabled but inactive, and its treasure box is drawn at label (2,2) in
            // gray.
            if (l_ItemData.m_AlreadyGet)
            {
                m_RewardOld_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
                m_TresureBox_LayoutSwfView.SetLabel_Once(2, 2);
                m_TresureBox_LayoutSwfView.SetEnable(true);
                m_TresureBox_LayoutSwfView.Play_Once();
                m_TresureBox_LayoutSwfView.SetColor("GRAY");
            }
            else if (l_ItemData.m_NeedPoint_End <= l_SyncPoint)
            {
                m_RewardGet_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
                m_TresureBox_LayoutSwfView.SetLabel_Once(2, 2);
                m_TresureBox_LayoutSwfView.SetEnable(true);
                m_TresureBox_LayoutSwfView.Play_Once();
                m_TresureBox_LayoutSwfView.SetColor(null);
            }
            else
            {
                // Otherwise the group is still in progress: the check button is active and the box
                // shows label (0,0).
                m_RewardCheck_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
                m_TresureBox_LayoutSwfView.SetLabel_Once(0, 0);
                m_TresureBox_LayoutSwfView.SetEnable(true);
                m_TresureBox_LayoutSwfView.Play_Once();
                m_TresureBox_LayoutSwfView.SetColor(null);
            }

            // m_RewardStep is shown 1-based, so step 0 displays as 1.
            m_RewardStep_LayoutImageNumber.SetNumber(l_ItemData.m_RewardStep + 1);
            m_RewardStep_LayoutImageView.SetEnable(true);
        }
        else
        {
            // Unbinding makes the buttons and SetDisp_StampAnime_Update ignore this row until
            // SetDisp_Item binds it again.
            m_Data_ListIndex = -1;
        }
    }

    //-----------------------------------------------------------------------
    void cbButtonRewardOld()
    {
        // Presses are forwarded only while a group is bound. The owner receives the list index,
        // not the slot or the parent index.
        if (0 <= m_Data_ListIndex)
        {
            m_CallBack.Req_RewardOld(m_Data_ListIndex);
        }
    }
    //-----------------------------------------------------------------------
    void cbButtonRewardGet()
    {
        if (0 <= m_Data_ListIndex)
        {
            m_CallBack.Req_RewardGet(m_Data_ListIndex);
        }
    }
    //-----------------------------------------------------------------------
    void cbButtonRewardCheck()
    {
        if (0 <= m_Data_ListIndex)
        {
            m_CallBack.Req_RewardCheck(m_Data_ListIndex);
        }
    }
}
