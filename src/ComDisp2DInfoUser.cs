/*
 * Hosts a user-information view in window mode by wrapping a UserInfoCallBack. The constructor
 * registers the layouts and texture packs the view needs. InitStart creates the touch manager,
 * item collector, work data and callback, and returns the work data so the caller can set the user
 * id. SetDispReq then lets ContMain, called every frame, load the asset bundles, open the view and
 * wait until it closes, at which point InputType becomes EXIT. SetFinish releases the callback, so
 * InitStart must run again before another display.
 */
using UnityEngine;


//ユーザー情報を表示します。
public class ComDisp2DInfoUser
{
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;

	public enum eInputType
	{
		NONE = 0,
		EXIT = 1,
	};

	VillageMain m_Main; 
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOT_CEN;
	Layout2TouchManager m_TouchManager;
	LayoutItemCollector m_LayoutItemCollector;
	UserInfoTool.UserInfoWorkData m_Work_Data;
	UserInfoCallBack m_Work_CallBack;
	CallBackResultData	m_Work_ResultData;
	DataReferenceItem m_DataReferenceItem;
	bool m_DispReq;
	bool m_UnDispReq;
	bool m_DispFg;
	int m_SubStep;
	eInputType m_InputType;

	public ComDisp2DInfoUser(Render2DManager.eLayer a_layer, VillageMain a_main)
	{
		// Falls back to the shared village main when none is passed, since InitStart reads its
		// SoundMain.
		m_Main = a_main; if (m_Main == null) { m_Main = VillageDefine.VillageMain; }
		m_Layer = a_layer;

		m_TouchManager = null;
		m_LayoutItemCollector = null;
		m_Work_Data = null;
		m_Work_CallBack = null;
		m_Work_ResultData = null;
		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;


		// The listed resources are tied to this instance's reference item; ContMain loads them
		// before opening the view and ends the reference when it closes.
		m_DataReferenceItem = new DataReferenceItem(ToString());
		m_DataReferenceItem.Add("info_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("info_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_unit_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("common_unit_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_hd_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_emb_ico_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("common_emb_ico_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("sel_list_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("sel_list_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("sel_unit_slot_pack",		DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("sel_unit_slot_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack",		DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack",		DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack",		DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack",		DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("info_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("info_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("info_anm_on_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("info_anm_off_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("info_player_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_close_s_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_total_m_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_slot_unit_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
	}

	public bool DispFg
	{
		get
		{
			// True only while this host is displaying and the view reports itself visible; false
			// before InitStart and after SetFinish, when the work data is null.
			if (m_DispFg && m_Work_Data != null) { return m_Work_Data.m_ViewFlag; }
			return false;
		}
	}

	public bool IsBusy
	{
		get
		{
			// Busy from SetDispReq until the view has closed, including the frames spent loading
			// assets.
			if(m_DispReq || m_DispFg)
			{
				return true;
			}
			return false;
		}
	}

	public eInputType InputType
	{
		get
		{
			return m_InputType;
		}
		set
		{
			m_InputType = value;
		}
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	
	}

	/// <summary>
	/// Must be called before SetDispReq and before the setters below, which write into the returned
	/// work data. It also clears pending requests, so a display requested earlier is dropped.
	/// </summary>
	public UserInfoTool.UserInfoWorkData InitStart()
	{
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain(null);
		m_Work_Data = new UserInfoTool.UserInfoWorkData();
		m_Work_CallBack = new UserInfoCallBack(UserInfoCallBack.eMode.Window);
		m_Work_CallBack.Init(m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain);

		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;

		return m_Work_Data;
	}

	public void SetDirectUnitInfoMode(bool a_flag)
	{
	}

	/// <summary>
	/// Requires InitStart first, because m_Work_Data is null until then.
	/// </summary>
	public void SetUserID(long a_userid)
	{
		m_Work_Data.m_UserId = a_userid;	
	}

	public void SetVisibleJumpUnionButton(bool a_flag)
	{
		m_Work_Data.m_VisibleJumpUnionButton = a_flag;
	}

	public void SetMyUserID()
	{
		m_Work_Data.m_UserId = ComUser.UserId;
	}

	/// <summary>
	/// Calls Release on the callback directly, so InitStart must have run; afterwards ContMain and
	/// ContGuiMain stop forwarding to the callback.
	/// </summary>
	public void SetFinish()
	{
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
		if (URLRequestManager.RetryDialogFg) { Fader.MustDisable = true; }

		if(!m_DispFg)
		{
			// Starting a display takes a reference on the registered resources, creates a fresh
			// result object and rewinds the sub-step, so each display begins by loading assets.
			if(m_DispReq)
			{
				m_DispReq = false;
				m_DispFg = true;

				DataReferenceCounter.StartReference(m_DataReferenceItem);

				m_Work_ResultData = new CallBackResultData();
				m_SubStep = 0;

				m_DataReferenceItem.LoadAssetBundle_Start();
			}
			else
			{
			}
		}
		else
		{
			switch(m_SubStep)
			{
			case 0:
				// Polled every frame until loading reports done, with the fader disabled while the
				// asset retry dialog is up. Once loaded, the layer is passed to the callback
				// before the view is requested.
				if (!m_DataReferenceItem.LoadAssetBundle_Update()) 
				{
					if (AssetBundleData.RetryDialogFg) { Fader.MustDisable = true; }
				}
				else
				{
					m_Work_CallBack.SetLayer_UserInfoDisp_View(m_Layer);
					m_Work_CallBack.Req_UserInfoDisp_View(m_Work_ResultData);
					m_SubStep ++;
				}
				break;
			case 1:
				// When the view is no longer busy the window has closed: the flag clears, EXIT is
				// reported and the reference taken at the start is ended. m_SubStep stays at 1 but
				// is rewound on the next display.
				if(!m_Work_CallBack.IsBusy_UserInfoDisp_View(true))
				{
					m_DispFg = false;
					m_InputType = eInputType.EXIT;
					DataReferenceCounter.EndReference(m_DataReferenceItem);
				}
				else
				{
					// An erase request fires the view's return button directly, so closing takes
					// the same path as a tap on it. If the button is not found, the request is
					// simply consumed.
					if(m_UnDispReq)
					{
						m_UnDispReq = false;
						LayoutImageButton btn = m_LayoutItemCollector.Get_LayoutItem("UserInfoLayoutDataView.ReturnButton") as LayoutImageButton;
						if(btn != null)
						{
							btn.CallEventDirect();
						}
					}

				}
				break;
			}
		}
	
		// The callback is driven every frame once InitStart has run, whether or not a display is
		// in progress.
		if(m_Work_CallBack != null)
		{
			m_Work_CallBack.ContMain(true);
		}
	}

	public void SetDispReq()
	{
		// Also drops any erase request left over from a previous display, so the new window is not
		// closed at once.
		m_DispReq = true;
		m_UnDispReq = false;
	}

	public void SetEraseReq()
	{
		// Acted on only while the view is open, and consumed once by ContMain.
		m_UnDispReq = true;
	}
	
	public void ContGuiMain()
	{
		if(m_Work_CallBack != null)
		{
			m_Work_CallBack.ContGuiMain();
		}
	}
}
