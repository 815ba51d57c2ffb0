/*
 * Hosts a magic-stone view in window mode by wrapping a MagicStoneCallBack. InitStart creates the
 * work data and callback and returns the work data. SetDispReq makes the next ContMain take a
 * reference on the resource list, call Create on the work data and start loading. Once loading
 * ends, the view is requested and watched until it closes, which sets InputType to EXIT. SetFinish
 * releases the callback, so InitStart must run first.
 */
using UnityEngine;


//マジックストーン合成用のウインドウを表示します。
public class ComDisp2DMagicStone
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
	MagicStoneTool.MagicStoneWorkData m_Work_Data;
	MagicStoneCallBack m_Work_CallBack;
	CallBackResultData	m_Work_ResultData;
	DataReferenceItem m_DataReferenceItem;
	bool m_DispReq;
	bool m_DispFg;
	int m_SubStep;
	eInputType m_InputType;

	public ComDisp2DMagicStone(Render2DManager.eLayer a_layer, VillageMain a_main)
	{
		m_Main = a_main; if (m_Main == null) { m_Main = VillageDefine.VillageMain; }
		m_Layer = a_layer;

		m_TouchManager = null;
		m_LayoutItemCollector = null;
		m_Work_Data = null;
		m_Work_CallBack = null;
		m_Work_ResultData = null;
		m_DispReq = false;
		m_DispFg = false;

		m_DataReferenceItem = new DataReferenceItem(ToString());
	}

	public bool DispFg
	{
		get
		{
			// True only while displaying and while the view reports itself visible; false whenever
			// the work data is null.
			if (m_DispFg && m_Work_Data != null) { return m_Work_Data.m_ViewFlag; }
			return false;
		}
	}

	public bool IsBusy
	{
		get
		{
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

	public MagicStoneTool.MagicStoneWorkData InitStart()
	{
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain(null);
		m_Work_Data = new MagicStoneTool.MagicStoneWorkData();
		m_Work_CallBack = new MagicStoneCallBack(MagicStoneCallBack.eMode.Window);
		m_Work_CallBack.Init(m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain);

		m_DispReq = false;
		m_DispFg = false;

		return m_Work_Data;
	}

	public void SetFinish()
	{
		m_Work_CallBack.Release();

		m_Work_CallBack = null;
		m_Work_ResultData = null;
		m_Work_Data = null;
		m_DispReq = false;
		m_DispFg = false;
	}
	
	public void ContMain()
	{
		if (URLRequestManager.RetryDialogFg) { Fader.MustDisable = true; }

		if(!m_DispFg)
		{
			// Create is called on the work data at every display start, so it must already exist
			// from InitStart.
			if(m_DispReq)
			{
				m_DispReq = false;
				m_DispFg = true;

				DataReferenceCounter.StartReference(m_DataReferenceItem);

				m_Work_ResultData = new CallBackResultData();
				m_Work_Data.Create();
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
				// Polls the bundle loading each frame; once it is done, the layer is set before
				// the view is requested so the view opens on it.
				if (!m_DataReferenceItem.LoadAssetBundle_Update()) 
				{
					if (AssetBundleData.RetryDialogFg) { Fader.MustDisable = true; }
				}
				else
				{
					m_Work_CallBack.SetLayer_MagicStoneDisp_View(m_Layer);
					m_Work_CallBack.Req_MagicStoneDisp_View(m_Work_ResultData);
					m_SubStep ++;
				}
				break;
			case 1:
				// A closed view ends the display: the flag clears, EXIT is reported and the
				// reference taken at the display start is ended.
				if(!m_Work_CallBack.IsBusy_MagicStoneDisp_View(true))
				{
					m_DispFg = false;
					m_InputType = eInputType.EXIT;
					DataReferenceCounter.EndReference(m_DataReferenceItem);
				}
				else
				{
				}
				break;
			}
		}
	
		// Forwarded every frame after InitStart, even while nothing is displayed.
		if(m_Work_CallBack != null)
		{
			m_Work_CallBack.ContMain(true);
		}
	}

	public void SetDispReq()
	{
		m_DispReq = true;
	}

	public void SetEraseReq()
	{
	}
	
	public void ContGuiMain()
	{
		if(m_Work_CallBack != null)
		{
			m_Work_CallBack.ContGuiMain();
		}
	}
}
