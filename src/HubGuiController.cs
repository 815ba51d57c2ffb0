/*
 * Builds a tree of button menus on HubGuiControllerBase. A node without children draws its
 * registered ButtonInfo entries; a node with children only updates them. A click fires the
 * button's HubCallback at once, or, if the callback waits, stores it in m_Reserve until
 * CallReserve walks the tree. Selection id and flag are written up to the root and read from it,
 * so the whole tree shares one selection. ReleaseEvent only marks an entry; ExecuteReleaseEvent
 * removes it later.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubGuiController : HubGuiControllerBase
{
	public HubGuiController() : base()
	{
		m_InfoList		= new List<ButtonInfo>();
		m_Reserve		= null;
		m_SelectId		= -1;
		m_Selected		= false;
		m_ChildList		= new List<HubGuiController>();
		m_Parent		= null;

		m_Rect.Set( 885f, 330f, 60f, 60f );
	}

	~HubGuiController()
	{
		m_InfoList	= null;
		m_Reserve	= null;
		m_ChildList	= null;
		m_Parent	= null;
	}

	public int SelectId
	{
		get { return GetSelectId(); }
		set { SetSelectId( value ); }
	}

	public bool Selected
	{
		get { return IsSelected(); }
		set { SetSelected( value ); }
	}

	public bool HaveChild
	{
		get { return (m_ChildList.Count == 0) ? false : true; }
	}

	public override void Clear()
	{
		m_Page		= -1;
		m_ButtonNo	= 0;
		m_SelectId	= -1;
		m_Selected	= false;
		m_Reserve	= null;
		m_InfoList.Clear();
		m_ChildList.Clear();
	}

	public HubGuiController AddChild( string name, Rect rect, eType type )
	{
		HubGuiController	ctrl = new HubGuiController();
		ctrl.Name		= name;
		ctrl.RootRect	= rect;
		ctrl.Type		= type;
		// The parent link ties the child into the shared root selection and into the closing of
		// sibling menus.
		ctrl.m_Parent	= this;

		m_ChildList.Add( ctrl );

		return ctrl;
	}
	
	public override void Update()
	{
		// Clears this node's flag before the base update, so at the root it reflects only clicks
		// seen during this update.
		m_Selected = false;

		base.Update();
	}

	protected override void UpdateCreateButton()
	{
		if( HaveChild == false )
		{
			foreach( ButtonInfo info in m_InfoList )
			{
				// Every button's own flag is reset each pass; hidden buttons are skipped, so they
				// stay unselected.
				info.m_Selected = false;
				
				// 非表示
				if( info.m_Disp == false )
					continue;

				if( Button( info.m_Text ) )
				{
					info.m_Selected = true;
					Selected        = true;
					SelectId        = info.m_Id;

					if( info.m_Callback != null )
					{
						// Non-waiting callbacks run inside the button loop; a waiting one replaces
						// any earlier reservation in this node, so only the last clicked waiting
						// callback is kept.
						if( info.m_Callback.m_Wait == false )
						{
							info.m_Callback.Call();
						}
						else
						{
							m_Reserve = info.m_Callback;
						}
					}
				}
			}
		}
		else
		{
			foreach( HubGuiController ctrl in m_ChildList )
			{
				ctrl.Update();
			}
		}
	}
	
	protected override void CreatePageMoveButton()
	{
		if( HaveChild == false )
		{
			base.CreatePageMoveButton();
		}
	}

	/// <summary>
	/// The base paging counts all registered entries, hidden ones included.
	/// </summary>
	protected override int CalcButtonMax()
	{
		return m_InfoList.Count;
	}

	public void RegistEvent( int id, string text, HubCallbackType cb, bool wait, HubCallbackArgs args = null )
	{
		// An id already present anywhere in this subtree is ignored, so the first registration
		// wins; an empty text falls back to the id, so id 7 shows "7".
		if( IsRegistedEvent( id ) )
			return;

		if( text == string.Empty )
			text = id.ToString();

		m_InfoList.Add( new ButtonInfo( id, text, new HubCallback( text, cb, args, wait ) ) );
	}

	public void RegistEvent( int id, string text, HubCallback cb = null )
	{
		if( IsRegistedEvent( id ) )
			return;

		if( text == string.Empty )
			text = id.ToString();

		m_InfoList.Add( new ButtonInfo( id, text, cb ) );
	}

	public bool IsRegistedEvent( int id )
	{
		return (SearchInfo( id ) != null);
	}

	public void ReleaseEvent( int id )
	{
		ButtonInfo info = SearchInfo( id );

		if( info != null )
		{
			info.m_Release = true;
		}
	}

	public override void ExecuteReleaseEvent()
	{
		// Iterates over a copy so entries can be removed in the loop; a removed entry holding the
		// reservation also clears it, so CallReserve will not fire it.
		foreach( ButtonInfo info in m_InfoList.ToArray() )
		{
			if( info.m_Release == true )
			{
				if( info.m_Callback == m_Reserve )
				{
					m_Reserve = null;
				}
				m_InfoList.Remove(info);
			}
		}

		foreach( HubGuiController ctrl in m_ChildList )
		{
			ctrl.ExecuteReleaseEvent();
		}
	}
	
	public ButtonInfo SearchInfo( int id )
	{
		// Checks this node's entries first, then each child depth first, returning the first
		// match.
		foreach( ButtonInfo info in m_InfoList )
		{
			if( info.m_Id == id )
			{
				return info;
			}
		}
		
		foreach( HubGuiController ctrl in m_ChildList )
		{
			ButtonInfo info = ctrl.SearchInfo( id );

			if( info != null )
			{
				return info;
			}
		}

		return null;
	}

	public void ResetSelect()
	{
		m_SelectId	= -1;
		m_Selected	= false;
		m_Reserve	= null;

		foreach( HubGuiController ctrl in m_ChildList )
		{
			ctrl.ResetSelect();
		}
	}

	public void CallReserve()
	{
		// Runs this node's reservation once and clears it, then does the same for each child in
		// list order.
		if( m_Reserve != null )
		{
			m_Reserve.Call();
			m_Reserve = null;
		}

		foreach( HubGuiController ctrl in m_ChildList )
		{
			ctrl.CallReserve();
		}
	}
	
	public void ResetReserve()
	{
		m_Reserve = null;

		foreach( HubGuiController ctrl in m_ChildList )
		{
			ctrl.ResetReserve();
		}
	}
	
	public bool IsReserve()
	{
		if( m_Reserve != null )
			return true;

		foreach( HubGuiController ctrl in m_ChildList )
		{
			if( ctrl.IsReserve() == true )
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Closing clears selection and reservations through the subtree and closes every child with
	/// animation.
	/// </summary>
	protected override void OnClose()
	{
		ResetSelect();
		
		foreach( HubGuiController ctrl in m_ChildList )
		{
			ctrl.Close(true);
		}
	}

	protected void CloseOtherChild( HubGuiController select )
	{
		foreach( HubGuiController ctrl in m_ChildList )
		{
			if( ctrl == select )
				continue;

			ctrl.Close(true);
		}
	}

	protected override void OnOpen()
	{
		// Opening a child closes each of its siblings.
		if( m_Parent != null )
			m_Parent.CloseOtherChild( this );
	}

	protected void SetSelectId( int id )
	{
		// Setters write the value at every level up to the root and getters read the root's, so a
		// child click with id 3 makes SelectId read 3 from any node.
		if( m_Parent != null )
			m_Parent.SetSelectId( id );

		m_SelectId = id;
	}

	protected void SetSelected( bool on )
	{
		if( m_Parent != null )
			m_Parent.SetSelected( on );

		m_Selected = on;
	}
	
	protected int GetSelectId()
	{
		if( m_Parent != null )
			return m_Parent.GetSelectId();

		return m_SelectId;
	}

	protected bool IsSelected()
	{
		if( m_Parent != null )
			return m_Parent.IsSelected();

		return m_Selected;
	}

	public void SetButtonDisp( int id, bool disp )
	{
		// Works on any descendant's button, since SearchInfo searches the whole subtree.
		ButtonInfo info = SearchInfo( id );

		if( info != null )
		{
			info.m_Disp = disp;
		}
	}

	protected List<ButtonInfo>	m_InfoList;
	protected HubCallback		m_Reserve;
	protected int				m_SelectId	= -1;
	protected bool				m_Selected;
	protected List<HubGuiController>	m_ChildList;
	protected HubGuiController	m_Parent;


	public class ButtonInfo
	{
		public ButtonInfo()
		{
		}

		public ButtonInfo( int id, string text, HubCallback cb = null )
		{
			m_Id		= id;
			m_Text		= text;
			m_Disp		= true;
			m_Release	= false;
			m_Selected	= false;
			m_Callback	= cb;
		}

		public int		m_Id		= -1;
		public string	m_Text		= string.Empty;
		public bool		m_Disp		= true;
		public bool		m_Release;
		public bool		m_Selected;
		public HubCallback	m_Callback;
	}
}
