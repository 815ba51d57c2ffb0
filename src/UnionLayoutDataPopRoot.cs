/// <summary>
/// Wraps one LayoutScreen that hosts a single pop sub-layout, UnionLayoutDataPop, and passes
/// lifecycle and display calls through to it. The constructor builds the screen and attaches the
/// pop under the "uni_pop_anm" part. InitStart loads the layout, builds the open/close animation
/// and creates the anchor for that part. SetDisp then enables that anchor and passes the list index
/// on to the pop. InitStart has to run before SetDisp, because SetDisp uses the anchor without a
/// null check. Each frame, ContMain closes a pending init or disable state and then runs the
/// screen's own update.
/// </summary>
public class UnionLayoutDataPopRoot : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "UnionLayoutDataPopRoot";

    private LayoutScreen m_LayoutScreen;
    private IUnionLayoutDataPopRoot m_CallBack;
    private UnionTool.UnionWorkData m_WorkData;

    private UnionLayoutDataPop m_LayoutData_Pop;

    private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

    public UnionLayoutDataPopRoot(UnionTool.UnionWorkData a_workdata, IUnionLayoutDataPopRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        this.m_WorkData = a_workdata;

        // Runs the same clearing step that InitStart and SetFinish use, so the anchor field starts
        // out the same way on every path.
        this.InitSetFinishClear();

        this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        this.m_CallBack = a_callback;

        this.m_LayoutData_Pop = null;
        this.m_LayoutData_Pop = new UnionLayoutDataPop(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
        // The pop is attached under the "uni_pop_anm" part name. InitStart later uses the same
        // name to create the anchor absolute that SetDisp enables.
        this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_Pop, null, null, "uni_pop_anm");

        // CollectorEventCallBack only returns true, so collector events are accepted without any
        // handling here.
        this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
    }

    void InitSetFinishClear()
    {
        // The anchor created in InitStart is the only item this class gets from the screen after
        // construction, so it is the only field cleared here.
        InstanceDeleter.SetFinish(ref this.m_ConnectPoint_Base_LayoutAbsolute);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return this.m_LayoutScreen;
    }

    public void SetFinish()
    {
        // The screen is finished first, and then the anchor field is cleared.
        this.m_LayoutScreen.SetFinish();
        this.InitSetFinishClear();
    }

    public void SetInput(bool a_flag)
    {
        this.m_LayoutScreen.SetInput(a_flag);
    }

    public void SetMustDisableEvent(bool a_flag)
    {
        this.m_LayoutScreen.SetMustDisableEvent(a_flag);
    }

    public void InitStart()
    {
        // Clears any anchor left from an earlier InitStart before the layout is loaded again and
        // the anchor is recreated.
        this.InitSetFinishClear();

        this.m_LayoutScreen.InitStart("union2_pop_off_layout", new string[] { "union_pack" }, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);
        this.m_LayoutScreen.AddScrollSubLayout(null, null,
                                               null, null,
                                               null, LayoutScreen.GuiType.Off, -1);

        // The animation pairs the "on" layout with the same "off" layout that InitStart loaded.
        // The SetDisp_SetOpenAnime, SetDisp_SetCloseAnime and SetDisp_IsAnime methods drive and
        // poll it.
        this.m_LayoutScreen.CreateOpenCloseAnime("union2_pop_on_layout", "union2_pop_off_layout", null, null);
        this.m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // The anchor for the pop's part. SetDisp dereferences it directly, so this line must have
        // run first.
        this.m_ConnectPoint_Base_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "uni_pop_anm", true);

        return;
    }

    public bool IsInitNow()
    {
        return this.m_LayoutScreen.IsInitNow();
    }


    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }

    public bool IsDisableNow()
    {
        return this.m_LayoutScreen.IsDisableNow();
    }


    public void ContGuiMain()
    {
        this.m_LayoutScreen.ContGuiMain();
    }

    public void ContMain(bool a_uic_flag)
    {
        bool isuicflag = a_uic_flag;
        bool state_first = false;

        // GetContMainState returns the current state and fills state_first by reference. InitNow
        // and DisableNow are ended only on a call where state_first comes back false, and DispNow
        // needs no step here.
        switch (this.m_LayoutScreen.GetContMainState(ref state_first))
        {
            case LayoutScreen.ContMainState.InitNow:
                {
                    if (state_first == false)
                        this.m_LayoutScreen.SetContMainState_EndInit();
                }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                {
                    if (state_first == false)
                        this.m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;
            case LayoutScreen.ContMainState.DispNow:
                {

                }
                break;
        }

        // Runs on every call after the state check, whatever the state was.
        this.m_LayoutScreen.ContMain(isuicflag, true);

        return;
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        bool ret = true;

        return ret;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    public void SetDisp_SetOpenAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Open();
    }
    public void SetDisp_SetCloseAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Close();
    }
    public bool SetDisp_IsAnime()
    {
        return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    public void SetDisp(int a_data_listindex)
    {
        // The result of SetDisp is ignored, and the pop is shown either way.
        if(this.m_LayoutScreen.SetDisp())
        {
        }

        // Only the pop is null-checked; the anchor is assumed to exist from InitStart.
        if(this.m_LayoutData_Pop != null)
        {
            this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);

            this.m_LayoutData_Pop.SetDisp(a_data_listindex);
        }

        return;
    }
}
