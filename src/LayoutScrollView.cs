/*
 * Drives a scrolling list inside a layout screen. CreateArea builds the scroll unit and finds its
 * ScrollView2, and the guarded methods take effect only after that. Registered data items get
 * lifecycle calls forwarded to each of them, and LayoutDataItem_InitStart picks a display mode
 * before LayoutDataItem_Connect builds the display side. In unit mode each item becomes a screen
 * unit named "listitem,<index>", which UnitMode_AddItem and UnitMode_RemoveItem put into or take
 * out of the scroll. In dummy mode a fixed pool of empty containers sits in the scroll, and item
 * layouts are attached into pooled slots.
 */
using System.Collections.Generic;
using UnityEngine;



public class LayoutScrollView : ILayoutItem//: LayoutViewBase
{
	/// <summary>
	/// Set only by CreateArea; until then the sort, margin, connect, add/remove and resize methods
	/// do nothing.
	/// </summary>
	private bool m_IsCreate;
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Registration order is the index used in the "listitem,&lt;index&gt;" unit ids and by
	/// DummyMode_Attach.
	/// </summary>
	private List<IComDispLayoutDataInterface> m_ListItem;

	private nsComDisp2DScreen.Disp2DScreen2.eScrollSortType m_ScrollSortType = nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V;
	private ScrollView2 m_ScrollView = null;

	private string m_ScreenLabelName;

	/// <summary>
	/// Stored and returned only; this class does not read it otherwise.
	/// </summary>
	private int m_VirtualLine;

	//ダミーモードを有効にすると、リストアイテムがダミーアイテムから描画される
	private bool m_DummyMode;
	/// <summary>
	/// Sized by LayoutDataItem_InitStart and filled by LayoutDataItem_Connect; slot i is treated as
	/// child i of the scroll draw view, since the resize methods compare the draw view's child
	/// count with pool indices.
	/// </summary>
	private AbsoluteView2[] m_DummyScrollItem;

	/// <summary>
	/// Null until RegToLayoutItemCollector succeeds; SetFinish unregisters only under this name.
	/// </summary>
	private string m_CollectorName;

	private bool m_MouseDrag = true;
	private bool m_MouseWheel = true;
	/// <summary>
	/// Gate flag: while false, drag and wheel are both off in the view regardless of the other two
	/// flags.
	/// </summary>
	private bool m_MouseUicFlag = true;


	public LayoutScrollView( LayoutScreen a_layout_screen, string a_screen_label_name )
	{
		m_IsCreate = false;
		m_LayoutScreen = a_layout_screen;
		m_ListItem = new List<IComDispLayoutDataInterface>();

		m_ScrollView = null;
		m_ScrollSortType = nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V;
		m_ScreenLabelName = a_screen_label_name;

		m_MouseDrag = true;
		m_MouseWheel = true;
		m_MouseUicFlag = true;

		m_VirtualLine = 0;

		m_DummyMode = false;
		m_DummyScrollItem = null;

		m_CollectorName = null;
	}
	/// <summary>
	/// Undoes RegToLayoutItemCollector; does nothing if it never registered or the screen has no
	/// collector.
	/// </summary>
	public void SetFinish()
	{
		if( m_CollectorName != null && m_LayoutScreen != null )
		{
			LayoutItemCollector collector = m_LayoutScreen.GetLayoutItemCollector();

			if( collector != null )
			{
				collector.UnReg_LayoutItem( m_CollectorName, this );
			}
			else
			{
			}
		}
		else
		{
		}
	}
	/// <summary>
	/// The name is kept only when a collector exists, so a failed registration leaves SetFinish
	/// nothing to undo.
	/// </summary>
	public void RegToLayoutItemCollector( string a_collector_name )
	{
		if( m_LayoutScreen != null )
		{
			LayoutItemCollector collector = m_LayoutScreen.GetLayoutItemCollector();

			if( collector != null )
			{
				m_CollectorName = a_collector_name;
			
				collector.Reg_LayoutItem( m_CollectorName, this );
			}
			else
			{
			}
		}
		else
		{
		}
	}
	public void SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType a_scroll_sort_type)
	{
		m_ScrollSortType = a_scroll_sort_type;
	}
	/// <summary>
	/// Applies outer margins to the scroll view and resets per-item margins to zero; calls before
	/// CreateArea are dropped, not stored.
	/// </summary>
	public void SetScrollMargin(int a_margin_left, int a_margin_right, int a_margin_top, int a_margin_bottom)
	{
		if (m_IsCreate)
		{
			int left = a_margin_left;
			int right = a_margin_right;
			int top = a_margin_top;
			int bottom = a_margin_bottom;

			if( m_ScrollView != null )
			{
				m_ScrollView.SetScrollViewMargin(new RectOffset(left, right, top, bottom));
				m_ScrollView.SetScrollItemMargin(new RectOffset(0, 0, 0, 0));
			}
		}
		else
		{
		}
	}
	public void SetEnable(bool a_flag)
	{
		if( m_ScrollView != null )
		{
			m_ScrollView.SetDisp(a_flag);
		}
	}
	public bool IsMoveAnimation()
	{
		if (m_ScrollView != null)
		{
			return m_ScrollView.ScrollMoveAnimeFg;
		}

		return false;
	}

	public void SetVirtualLine(int a_index)
	{
		m_VirtualLine = a_index;
	}

	public int GetVirtualLine()
	{
		return m_VirtualLine;
	}

	/// <summary>
	/// Forwards to the view with the frame count before the offset flag, the order
	/// SetTargetScrollPosX takes.
	/// </summary>
	public void SetTargetX(float a_value, bool a_offsetmode, int a_useframe)
	{
		if (m_ScrollView != null)
		{
			m_ScrollView.SetTargetScrollPosX(a_value, a_useframe, a_offsetmode);
		}
	}

	/// <summary>
	/// Unlike SetTargetX, passes an extra true to the view and lets the frame count default to 0.
	/// </summary>
	public void SetTargetY(float a_value, bool a_offsetmode, int a_useframe = 0)
	{
		if (m_ScrollView != null)
		{
			m_ScrollView.SetTargetScrollPosY(a_value, a_useframe, a_offsetmode, true);
		}
	}

	/// <summary>
	/// Returns the draw area origin negated, e.g. a ScrollDrawAreaX of -120 gives 120; returns 0
	/// before the view exists.
	/// </summary>
	public float GetTargetX()
	{
		if (m_ScrollView != null)
		{
			return -m_ScrollView.ScrollDrawAreaX;
		}

		return 0.0f;
	}

	public float GetTargetY()
	{
		if (m_ScrollView != null)
		{
			return -m_ScrollView.ScrollDrawAreaY;
		}

		return 0.0f;
	}

	public float GetTargetW()
	{
		if (m_ScrollView != null)
		{
			return m_ScrollView.ScrollDrawAreaW;
		}

		return 0.0f;
	}

	public float GetTargetH()
	{
		if (m_ScrollView != null)
		{
			return m_ScrollView.ScrollDrawAreaH;
		}

		return 0.0f;
	}

	/// <summary>
	/// Each setter stores its flag and re-pushes all of them, so flags set before CreateArea reach
	/// the view only on a later setter call.
	/// </summary>
	public void SetMouseDragFlag(bool a_flag)
	{
		m_MouseDrag = a_flag;
		UpdateMouseFlag_Raw();
	}

	public void SetMouseWheelFlag(bool a_flag)
	{
		m_MouseWheel = a_flag;
		UpdateMouseFlag_Raw();
	}

	public void SetMouseUicFlag(bool a_flag)
	{
		m_MouseUicFlag = a_flag;
		UpdateMouseFlag_Raw();
	}

	/// <summary>
	/// With the gate flag true the view gets drag and wheel as stored; with it false both are
	/// disabled, e.g. drag true, wheel true, gate false gives both off.
	/// </summary>
	private void UpdateMouseFlag_Raw()
	{
		bool flag_drag = false;
		bool flag_wheel = false;

		if (m_MouseUicFlag)
		{
			flag_drag = m_MouseDrag;
			flag_wheel = m_MouseWheel;
		}

		if (m_ScrollView != null)
		{
			m_ScrollView.DragEnable = flag_drag;
		}

		if (m_ScrollView != null)
		{
			m_ScrollView.MouseWheelEnable = flag_wheel;
		}
	}

	/// <summary>
	/// Runs one zero-time update of the raw screen, then sorts the units under this scroll label by
	/// the configured sort type, passing a_resetflag through.
	/// </summary>
	public void SortRequest( bool a_resetflag = false )
	{
		if (m_IsCreate)
		{
			m_LayoutScreen.GetRawScreen().Update( 0.0f, false, false );
			m_LayoutScreen.GetRawScreen().SortScrollUnit(m_ScreenLabelName, m_ScrollSortType, a_resetflag);
		}
	}

	public void LayoutDataItem_Regist(IComDispLayoutDataInterface a_layoutdata_item)
	{
		m_ListItem.Add(a_layoutdata_item);
	}

	/// <summary>
	/// A positive size turns on dummy mode with that many empty slots for LayoutDataItem_Connect to
	/// fill; zero or less turns it off and drops the pool. Every registered item then gets
	/// InitStart.
	/// </summary>
	public void LayoutDataItem_InitStart( int a_dummymode_size )
	{
		if( a_dummymode_size > 0 )
		{
			m_DummyMode = true;
			m_DummyScrollItem = new AbsoluteView2[a_dummymode_size];
		}
		else
		{
			m_DummyMode = false;
			m_DummyScrollItem = null;
		}

		int max = m_ListItem.Count;

		if (max > 0)
		{
			for (int i = 0; i < max; i++)
			{
				m_ListItem[i].InitStart();
			}
		}
	}

	/// <summary>
	/// True while any registered item is still disabling; an empty list gives false.
	/// </summary>
	public bool LayoutDataItem_IsDisableNow()
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null && m_ListItem[i].IsDisableNow())
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same scan for initialization: true if any item reports IsInitNow.
	/// </summary>
	public bool LayoutDataItem_IsInitNow()
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null && m_ListItem[i].IsInitNow())
			{
				return true;
			}
		}

		return false;
	}

	public void LayoutDataItem_ContMain( bool a_uic_flag )
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null)
			{
				m_ListItem[i].ContMain(a_uic_flag);
			}
		}
	}

	public void LayoutDataItem_DisableStart( bool a_fadeout, int a_delay_count )
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null)
			{
				m_ListItem[i].DisableStart( false, a_delay_count);
			}
		}
	}

	public void LayoutDataItem_SetInput(bool a_flag)
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null)
			{
				m_ListItem[i].SetInput(a_flag);
			}
		}
	}

	public void LayoutDataItem_SetFinish()
	{
		int max = m_ListItem.Count;

		for (int i = 0; i < max; i++)
		{
			if (m_ListItem[i] != null)
			{
				m_ListItem[i].SetFinish();
			}
		}
	}

	/// <summary>
	/// Needs CreateArea first and, for dummy mode, LayoutDataItem_InitStart so the pool array
	/// exists.
	/// </summary>
	public void LayoutDataItem_Connect()
	{
		if (m_IsCreate)
		{
			if( ! m_DummyMode )
			{
				int max = m_ListItem.Count;

				for (int i = 0; i < max; i++)
				{
					// Must match the id built in UnitMode_AddItem and UnitMode_RemoveItem.
					string tmp_id = "listitem,"+ i.ToString();
					m_LayoutScreen.GetRawScreen().CreateUnit( tmp_id, m_ListItem[i].GetLayoutScreen().GetLayout(), m_LayoutScreen.GetLayer() );
					// Each unit's root starts hidden.
					m_LayoutScreen.GetRawScreen().GetUnit(tmp_id, true).SetRootDisp( false );
				}
			}
			else
			{
				// Every slot takes the base size of the first registered item's layout root, e.g.
				// a 200x80 root gives 200x80 slots; with no items the slots are 0x0. Slots are
				// created here but not yet added to the scroll.
				for( int i=0; i<m_DummyScrollItem.Length;i++ )
				{
					string tmp_id = "listitem,"+ i.ToString();
					m_DummyScrollItem[i] = new AbsoluteView2( false, ViewTemplateItem.ViewType.ABSOLUTEVIEW );
					m_DummyScrollItem[i].ID = tmp_id;

					if( m_ListItem.Count > 0 )
					{
						m_DummyScrollItem[i].BaseW = m_ListItem[ 0 ].GetLayoutScreen().GetLayout().Root.BaseW;
						m_DummyScrollItem[i].BaseH = m_ListItem[ 0 ].GetLayoutScreen().GetLayout().Root.BaseH;
					}
					else
					{
						m_DummyScrollItem[i].BaseW = 0.0f;
						m_DummyScrollItem[i].BaseH = 0.0f;
					}

					m_DummyScrollItem[i].SetDisp( true );
				}
			}
		}
	}

	public bool IsDummyModeFlag()
	{
		return m_DummyMode;
	}

	/// <summary>
	/// Removes all children of the scroll's draw view.
	/// </summary>
	public void RemoveAllItem()
	{
		if (m_IsCreate)
		{
			m_ScrollView.ScrollDrawView.RemoveAllView(false);
		}
	}

	/// <summary>
	/// Inserts the unit "listitem,&lt;index&gt;" created by LayoutDataItem_Connect into this
	/// scroll; ignored in dummy mode or before CreateArea.
	/// </summary>
	public void UnitMode_AddItem( int a_index )
	{
		if (m_IsCreate && !m_DummyMode )
		{
			m_LayoutScreen.GetRawScreen().AddScrollUnit( m_ScreenLabelName, "listitem,"+ a_index.ToString(), true);
		}
		else
		{
		}
	}

	public void UnitMode_RemoveItem( int a_index )
	{
		if (m_IsCreate && !m_DummyMode )
		{
			m_LayoutScreen.GetRawScreen().RemoveScrollUnit( m_ScreenLabelName, "listitem,"+ a_index.ToString(), false );
		}
		else
		{
		}
	}

	/// <summary>
	/// Removes slots from a_size up to the current child count, e.g. 10 children and a_size 6 take
	/// out slots 6 to 9; each is emptied, its first child and the slot hidden, then taken from the
	/// draw view.
	/// </summary>
	public void DummyMode_CutResize( int a_size )
	{
		if (m_IsCreate)
		{
			if( m_DummyMode )
			{
				int now_size = m_ScrollView.ScrollDrawView.ChildList.Count;
				for( int i=a_size; i<now_size; i++ )
				{
					m_DummyScrollItem[i].RemoveAllView( false );
					if( m_DummyScrollItem[i].ChildList.Count > 0 ) m_DummyScrollItem[i].ChildList[0].SetDisp( false );
					m_DummyScrollItem[i].SetDisp( false );
					m_ScrollView.ScrollDrawView.RemoveView( m_DummyScrollItem[i], false );
				}
			}
		}
	}

	/// <summary>
	/// Adds slots from the current child count up to a_size, skipping indices past the pool, e.g.
	/// pool 8, 5 children and a_size 12 add slots 5 to 7 and end with 8 children.
	/// </summary>
	public void DummyMode_AddResize( int a_size )
	{
		if (m_IsCreate)
		{
			if (m_DummyMode)
			{
				int now_size = m_ScrollView.ScrollDrawView.ChildList.Count;
				for ( int i = now_size; i < a_size; i++)
				{
					//ダミーアイテムが不足する場合はサイズを変更しない
					if( i < m_DummyScrollItem.Length )
					{
						m_DummyScrollItem[i].RemoveAllView( false );
						if( m_DummyScrollItem[i].ChildList.Count > 0 ) m_DummyScrollItem[i].ChildList[0].SetDisp( false );
						m_ScrollView.ScrollDrawView.AddView( m_DummyScrollItem[i], true, false );
						m_DummyScrollItem[i].SetDisp( true );
					}
				}
				// The draw mask is turned on after every call, even when no slot was added.
				m_ScrollView.ScrollDrawView.SetDrawMask( true );
			}
		}
	}

	//ダミーモードで動作するスクロールで、アイテムを描画させる
	public void DummyMode_Attach(int a_dummyitem_index, int a_regitem_index)
	{
		// Grows the scroll so slots up to this index exist, e.g. index 3 ensures slots 0 to 3 are
		// present.
		DummyMode_AddResize( a_dummyitem_index+1 );
		if( a_dummyitem_index < m_DummyScrollItem.Length )
		{
			// Clearing first detaches any root attached earlier, so a slot shows one registered
			// item at a time, e.g. DummyMode_Attach(3, 7) shows item 7 in slot 3.
			m_DummyScrollItem[a_dummyitem_index].RemoveAllView( false );
			if( m_DummyScrollItem[a_dummyitem_index].ChildList.Count > 0 ) m_DummyScrollItem[a_dummyitem_index].ChildList[0].SetDisp( false );
			m_DummyScrollItem[a_dummyitem_index].AddView( m_ListItem[a_regitem_index].GetLayoutScreen().GetLayout().Root,  true, false );

			m_ScrollView.ScrollDrawView.SetDrawMask( true );
		}
	}

	/// <summary>
	/// Builds the scroll in unit "-1" from the given area id, looks the ScrollView2 up by that id
	/// in that unit's layout, and marks the object created; mouse flags are not pushed here.
	/// </summary>
	public void CreateArea(string a_scroll_area)
	{
		m_LayoutScreen.GetRawScreen().CreateScroll(m_ScreenLabelName, "-1", new string[] { a_scroll_area }, true);
		m_ScrollView = m_LayoutScreen.GetRawScreen().GetUnit("-1", true).layout.Root.FindViewFromId(a_scroll_area, true) as ScrollView2;

		m_IsCreate = true;
	}
	public bool IsCreate()
	{
		return m_IsCreate;
	}
}
