/*
 * Keeps a name-to-item registry of layout items and a reference to the VillageMain, which
 * CollectorCommand uses to find screens and buttons by name.
 */
using System.Collections.Generic;

public class LayoutItemCollector : ILayoutItem
{
	private Dictionary<string, ILayoutItem>				m_LayoutItem_Instance;
	private VillageMain 								m_Main;

	public LayoutItemCollector()
	{
		m_LayoutItem_Instance							= new Dictionary<string, ILayoutItem>();
		m_Main											= null;
	}

	public void SetFinish()
	{
		if(m_LayoutItem_Instance.Count > 0)
		{
		}
	}

	public void SetMain(VillageMain a_main)
	{
		m_Main											= a_main;
	}

	public VillageMain GetMain()
	{
		return m_Main;
	}

	public void Reg_LayoutItem(string a_collector_name, ILayoutItem a_layoutitem)
	{
		// Dictionary.Add throws ArgumentException if the name is already registered.
		m_LayoutItem_Instance.Add(a_collector_name, a_layoutitem);
	}

	public void UnReg_LayoutItem(string a_collector_name, ILayoutItem a_layoutitem)
	{
		ILayoutItem	layoutitem;
		if(m_LayoutItem_Instance.TryGetValue(a_collector_name, out layoutitem) == true)
		{
			// Removes the entry only when this same instance is registered, so unregistering an
			// old item does not drop a newer one registered under that name.
			if(layoutitem == a_layoutitem)
			{
				m_LayoutItem_Instance.Remove(a_collector_name);
			}
		}
	}

	public ILayoutItem Get_LayoutItem(string a_collector_name)
	{
		ILayoutItem		layont_item;
		if(m_LayoutItem_Instance.TryGetValue(a_collector_name, out layont_item) == true)
		{
		}
		else
		{
			// Unregistered names return null, which CollectorCommand treats as not yet available.
			layont_item									= null;	// 未取得扱い
		}

		return layont_item;
	}
}
