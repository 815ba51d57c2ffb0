/*
 * Keeps an ordered list of child views, positions them absolutely, and passes frame work and
 * settings down the tree. Update runs the base update first, then hands this view's draw matrix
 * and color to each child, so children compose with their parent's transform. Most setters
 * (texture, draw mode, layer, group, mask, touch check, interpolation, text) recurse into nested
 * AbsoluteView2 children and assign directly on leaf views. AddView, InsertView and RemoveView
 * keep each child's Parent and touch delegate in step with the list. Containers flagged as root
 * mark the top of their own tree: Destroy, InitAnimeData and SetAnimeView skip them, and
 * GetViewIds stops at them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 絶対座標配置View
/// </summary>
public class AbsoluteView2 : ViewBase2
{
	/// <summary>
	/// Set only by the constructor. Marks this container as the top of its own tree, which other
	/// containers respect when destroying, animating or building ID paths.
	/// </summary>
	bool		m_RootFg;
	/// <summary>
	/// Remembers that the last draw call ran disabled. It is shared by Draw, GUIDraw and
	/// GUITextDraw, so once any of them runs disabled, later disabled calls to any of the three
	/// return early until an enabled call clears it.
	/// </summary>
	bool		m_DrawStopFg;

	// List of child VIEW
	private List<ViewBase2> m_ChildList = new List<ViewBase2>();

	/// <summary>
	/// this = root
	/// </summary>
	public AbsoluteView2( bool root = false, ViewTemplateItem.ViewType a_viewtype = ViewTemplateItem.ViewType.ABSOLUTEVIEW )
		: base( a_viewtype )
	{
		m_RootFg = root;
	}

	public bool RootFg
	{
		get	{ return m_RootFg; }
	}

	// List of child VIEW
	public List<ViewBase2> ChildList
	{
		get { return m_ChildList; }
	}

	/// <summary>
	/// number of child object
	/// </summary>
	public int ChildNum
	{
		get	{ return m_ChildList.Count; }
	}

	/// <summary>
	/// Destroy child VIEW level = 1
	/// </summary>
	public override void Destroy()
	{
		// Root children are only detached by clearing Parent, leaving their own subtree intact;
		// every other child is destroyed.
		for( int i = 0; i < m_ChildList.Count; i++ )
		{
			if( m_ChildList[i].IsAbsoluteView() && ( m_ChildList[i] as AbsoluteView2 ).RootFg == true )
			{
				var _view = m_ChildList[i] as AbsoluteView2;
				_view.Parent = null;
				continue;
			}

			m_ChildList[i].Destroy();
		}

		// The list is set to null, so any later call on this view that walks m_ChildList throws a
		// NullReferenceException.
		m_ChildList.Clear();
		m_ChildList = null;

		base.Destroy();
	}

	/// <summary>
	/// Clear child VIEW level = 1
	/// </summary>
	public override void Clear()
	{
		// Unlike Destroy, root children are cleared too, and the list stays allocated so the view
		// can be filled again.
		for( int i = 0; i < m_ChildList.Count; i++ )
		{
			m_ChildList[i].Clear();
		}

		m_ChildList.Clear();

		base.Clear();
	}

	/// <summary>
	/// DeepCopy VIEW
	/// </summary>
	public override ViewBase2 DeepClone()
	{
		// The clone is built with the default arguments, so it always has RootFg false and type
		// ABSOLUTEVIEW, whatever this instance's values are.
		AbsoluteView2 v = new AbsoluteView2();

		CopyTo( v );

		return v;
	}

	/// <summary>
	/// update VIEW
	/// </summary>
	public override void Update(ref Matrix23 a_ref_parentMtx, ref UnityEngine.Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
	{

		// A disabled ancestor's flag is passed on unchanged; otherwise this view's own Enable
		// decides. When disabled while sleeping, the whole subtree is skipped, including the base
		// update.
		if ( procDisenable == false )
		{
			procDisenable = !Enable;
		}

		if ( procDisenable && sleepflg )
		{
			return;
		}
		
		// Runs before the child loop so that m_DrawMtx and m_DrawCol hold this frame's values when
		// they are passed to the children.
		base.Update( ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg );

		// The count is read once, so children appended during the loop are not updated until the
		// next frame.
		int count = m_ChildList.Count;
		for ( int i = 0; i < count; i++ )
		{
			m_ChildList[ i ].Update( ref m_DrawMtx, ref m_DrawCol, dt, procDisenable, touchDisenable, sleepflg );
		}
	}

	public override void Draw( bool disenable = false )
	{
		if ( disenable == false )
		{
			disenable = !Enable;
		}

		// Example: with Enable false, the first Draw passes disenable=true to every child and sets
		// m_DrawStopFg; the next disabled call returns here at once; the first enabled call draws
		// normally and clears the flag.
		if ( disenable && m_DrawStopFg )
		{
			return;
		}

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			m_ChildList[ i ].Draw( disenable );
		}

		if ( disenable )
		{
			//disable disenable <= enable disenable
			m_DrawStopFg = true;
		}
		else
		{
			//enable disenable <= disable disenable
			m_DrawStopFg = false;
		}
	}

	public override void GUIDraw( bool disenable = false )
	{
		if ( disenable == false )
		{
			disenable = !Enable;
		}

		if ( disenable && m_DrawStopFg )
		{
			return;
		}

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			m_ChildList[ i ].GUIDraw( disenable );
		}

		if ( disenable )
		{
			//disable disenable <= enable disenable
			m_DrawStopFg = true;
		}
		else
		{
			//enable disenable <= disable disenable
			m_DrawStopFg = false;
		}
	}

	public void GUITextDraw( bool disenable = false )
	{
		if ( disenable == false )
		{
			disenable = !Enable;
		}

		if ( disenable && m_DrawStopFg )
		{
			return;
		}

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			// A text-only pass: it recurses into nested containers and calls GUIDraw only on text
			// views, so image and button children are not drawn here.
			if ( m_ChildList[ i ].IsAbsoluteView() )
			{
				( m_ChildList[ i ] as AbsoluteView2 ).GUITextDraw( disenable );
			}
			else if ( m_ChildList[ i ].IsTextView() )
			{
				m_ChildList[ i ].GUIDraw( disenable );
			}
		}

		if ( disenable )
		{
			//disable disenable <= enable disenable
			m_DrawStopFg = true;
		}
		else
		{
			//enable disenable <= disable disenable
			m_DrawStopFg = false;
		}
	}

	/// <summary>
	/// チャイルドにテクスチャをセットする
	/// </summary>
	public virtual void SetTexture( TexUVList a_texuvlist )
	{
		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			ViewBase2 _view			= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetTexture( a_texuvlist );
			}
			else if( _view.IsImageView() )
			{
				ImageView2 _tmpview		= ( ImageView2 )_view;
				// Image views look up their texture by ImageName; when the list has no entry, the
				// view keeps its current texture.
				UvData_And_Texture _uvdata = a_texuvlist.GetUVDataAndTexture( _tmpview.ImageName );

				if ( _tmpview == null || _uvdata == null )
				{
					continue;
				}

				// Buttons are reached only inside the image branch. Their pressed texture is
				// looked up under ImageName plus ButtonView2.PushTexStr, for example "ok" becomes
				// "ok_push", and is set only when it exists.
				if( _view.IsButtonView() )
				{
					var _tmpbutton = ( ButtonView2 )_tmpview;
					_tmpbutton.SetTexture( _uvdata , true );

					//タッチ時テクスチャのセット
					_uvdata = a_texuvlist.GetUVDataAndTexture( _tmpview.ImageName + ButtonView2.PushTexStr );
					if( _uvdata != null )
					{
						_tmpbutton.SetPushTexture( _uvdata );
					}
				}
				else
				{
					_tmpview.SetTexture( _uvdata , true );
				}
			}
		}
	}

	/// <summary>
	/// チャイルドにDrawModeをセットする
	/// </summary>
	public virtual void SetDrawMode( ViewBase2.eDrawMode mode )
	{
		// This view takes the value first, then the whole subtree gets it through recursion; the
		// same pattern is used by SetDrawLayer, SetDrawGroup and SetDrawMask.
		DrawMode = mode;

		ViewBase2 _view			= null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view		= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetDrawMode( mode );
			}
			else
			{
				_view.DrawMode	= mode;
			}
		}
	}

	/// <summary>
	/// チャイルドにDrawLayerをセットする
	/// </summary>
	public virtual void SetDrawLayer( Render2DManager.eLayer layer )
	{
		DrawLayer = layer;

		ViewBase2 _view			= null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view		= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetDrawLayer( layer );
			}
			else
			{
				_view.DrawLayer	= layer;
			}
		}
	}

	/// <summary>
	/// チャイルドにDrawGroupをセットする
	/// </summary>
	public virtual void SetDrawGroup( Render2D.SpriteGroupType a_spritegroup_type )
	{
		DrawGroup = a_spritegroup_type;

		ViewBase2 _view			= null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view		= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetDrawGroup( a_spritegroup_type );
			}
			else
			{
				_view.DrawGroup	= a_spritegroup_type;
			}
		}
	}

	/// <summary>
	/// マスクの有効設定
	/// </summary>
	public virtual void SetDrawMask( bool enable )
	{
		DrawMaskFg = enable;

		ViewBase2 _view			= null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view		= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetDrawMask( enable );
			}
			else
			{
				_view.DrawMaskFg	= enable;
			}
		}
	}

	/// <summary>
	/// Insert child View
	/// </summary>
	public virtual void InsertView( ViewBase2 child, int index, bool dispFg = true, bool copyRectFg = false )
	{
		if ( child.Parent != null )
		{
			// Removing a child that is already in this list shortens the list by one, so an index
			// equal to the old count is reduced to stay in range. Example: with three children
			// including this one and index 3, the removal leaves two and the child is inserted at
			// 2, the end. Any other index is used as given against the shortened list.
			if ( child.Parent == this && index == ChildList.Count )
			{
				index--;
			}
			( child.Parent as AbsoluteView2 ).RemoveView( child );
		}

		child.Parent = this;

		child.SetDisp( dispFg );

		// The child adopts this container's touch delegate; when copyRectFg is set, this container
		// instead takes the child's base size.
		child.SetTouchDelegate( this.TouchDelegate );

		if ( copyRectFg )
		{
			BaseW		= child.BaseW;
			BaseH		= child.BaseH;
		}

		ChildList.Insert( index, child );
	}

	/// <summary>
	/// Add child View
	/// </summary>
	public virtual void AddView( ViewBase2 child, bool dispFg = true, bool copyRectFg = false )
	{
		if ( child.Parent != null )
		{
			( child.Parent as AbsoluteView2 ).RemoveView( child );
		}

		child.Parent = this;
		
		child.SetDisp( dispFg );

		child.SetTouchDelegate( this.TouchDelegate );

		if ( copyRectFg )
		{
			BaseW		= child.BaseW;
			BaseH		= child.BaseH;
		}

		ChildList.Add( child );
	}

	/// <summary>
	/// Remove child View
	/// </summary>
	public virtual void RemoveView( ViewBase2 child, bool dispFg = false )
	{
		// Parent, visibility and delegate are reset only when the child was actually in this list;
		// the default dispFg of false hides the removed child.
		if ( ChildList.Remove( child ) )
		{
			child.Parent	= null;

			child.SetDisp( dispFg );

			child.SetTouchDelegate( null );
		}
	}

	/// <summary>
	/// Remove child View
	/// </summary>
	public virtual void RemoveAllView( bool dispFg = false )
	{
		// Children are detached and hidden by default, not destroyed.
		ViewBase2 _tmpview = null;

		for( int i = 0; i < m_ChildList.Count; i++ )
		{
			_tmpview			= m_ChildList[ i ];
			_tmpview.Parent		= null;
			_tmpview.SetDisp( dispFg );
			_tmpview.SetTouchDelegate( null );
		}

		m_ChildList.Clear();
	}

	/// <summary>
	/// 特定の居る View の取得
	/// </summary>
	public virtual ViewBase2 GetView( int index )
	{
		ViewBase2 v = null;
		
		// Only the upper bound is checked: an index at or past Count returns null.
		if ( index < ChildList.Count )
		{
			v = ChildList[ index ];
		}

		return v;
	}
	
	/// <summary>
	/// View の Index の取得
	/// </summary>
	public virtual int FindIndexView( ViewBase2 child )
	{
		// Matching is decided by child.Compare; List.FindIndex returns -1 when nothing matches.
		return ChildList.FindIndex( new Predicate<ViewBase2>( child.Compare ) );
	}

	/// <summary>
	/// ID と一致した View を探す( 自分から ) また，再起的に子供も探す
	/// </summary>
	public virtual ViewBase2 FindViewFromId( string id, bool findChildFg = true )
	{
		ViewBase2 v = null;
		ViewBase2 view;

		// A depth-first search in list order over the children only; this view's own ID is not
		// compared. A child whose ID matches wins before its own subtree is searched, and root
		// containers are searched like any other.
		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			view = m_ChildList[ i ];

			if ( view.ID.CompareTo( id ) == 0 )
			{
				v = view;
				break;
			}
			else if ( view.IsAbsoluteView() && findChildFg )
			{
				//absolute view
				v = ( view as AbsoluteView2 ).FindViewFromId( id, true );

				if ( v != null )
				{
					break;
				}
			}
		}

		return v;
	}

	/// <summary>
	/// idsの配列のIDと一致したViewを探す
	/// </summary>
	public virtual ViewBase2 FindViewFromId( string[] ids, bool log )
	{
		ViewBase2 _viewbase		= null;
		AbsoluteView2 absview	= this;

		// Walks a path of IDs: each ID is searched recursively under the current container, and a
		// container result becomes the scope for the next ID. Null entries are skipped, and an
		// empty array returns null. Example: {"panel","ok"} finds "panel" under this view, then
		// "ok" under panel.
		for ( int i = 0; i < ids.Length; i++ )
		{
			if ( ids[ i ] != null )
			{
				_viewbase	= absview.FindViewFromId( ids[ i ] );

				if ( _viewbase == null )
				{
					if ( log )
					{
					}

					return null;
				}

				if ( _viewbase.IsAbsoluteView() )
				{
					absview	= _viewbase as AbsoluteView2;
					continue;
				}
				else if ( ids.Length > i + 1 )
				{
					//配列の多きさにしてはデータが足りない
					if ( log )
					{
					}

					return null;
				}
			}
		}

		return _viewbase;
	}

	/// <summary>
	/// 指定器のViewから階層構造のIDを取得する
	/// </summary>
	public virtual string[] GetViewIds( ViewBase2 view )
	{
		// Builds the ID path from the view upward, stopping below the nearest root container so
		// the root's own ID is excluded. Example: "ok" inside "panel" inside a root gives
		// {"panel","ok"}. IDs are joined with commas before splitting, so an ID that contains a
		// comma becomes several entries.
		string _str				= view.ID;
		AbsoluteView2 _tmpview	= view.Parent as AbsoluteView2;

		//カレントのパスも含めて取得する
		while ( _tmpview != null )
		{
			if ( _tmpview.RootFg )
			{
				break;
			}

			_str		= _tmpview.ID + "," + _str;
			_tmpview	= _tmpview.Parent as AbsoluteView2;

		}

		return _str.Split( ',' );
	}

	/// <summary>
	/// アニメ補間指定
	/// </summary>
	public void	SetAnimeInterpolationType( ViewAnimation.InterpolationType type )
	{
		// Unlike InitAnimeData and SetAnimeView, this recursion does not skip root children.
		ViewAnimation.interpolationType	= type;

		ViewBase2 _view = null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view = m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetAnimeInterpolationType( type );
			}
			else
			{
				_view.ViewAnimation.interpolationType = type;
			}
		}
	}

	/// <summary>
	/// アニメデータ初期化
	/// </summary>
	public override void InitAnimeData( )
	{
		base.InitAnimeData( );

		ViewBase2 _view = null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view = m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;

				// Root children start their own tree and are left to initialise their own
				// animation.
				if( _tmpview.RootFg )
					continue;

				_tmpview.InitAnimeData( );
			}
			else
			{
				_view.InitAnimeData();
			}
		}
	}

	/// <summary>
	/// アニメデータセット
	/// </summary>
	public override void SetAnimeView( ViewBase2 targetView, float time )
	{
		// targetView must be another AbsoluteView2, searched by ID path for each counterpart of
		// this tree; a view with the ID "SCROLL DRAW VIEW" skips the whole call, children
		// included.
		AbsoluteView2 _tmpview = targetView as AbsoluteView2;

		// 型で指定してねマジで
		if ( _tmpview == null )
		{
			return;
		}

		if ( ID.CompareTo( "SCROLL DRAW VIEW" ) == 0 )
		{
			return;
		}

		string[] _ids			= null;
		ViewBase2 _tmpsearchview = null;

		if ( !RootFg )
		{
			_ids				= GetViewIds( this );
			_tmpsearchview		= _tmpview.FindViewFromId( _ids, true );

			if ( _tmpsearchview != null )
			{
				// The current animation target is copied into ViewTransformData first, so the new
				// animation starts from where the previous one was heading.
				ViewAnimation.Target.CopyTo( ViewTransformData );

				ViewTransformData _ttd = new ViewTransformData();
				_tmpsearchview.ViewTransformData.CopyTo( _ttd );

				// Size differences are turned into scale on the larger base width. Example: BaseW
				// 100, BaseScaleX 1, target width 200: BaseScaleX becomes 0.5, BaseW 200, and the
				// target scale 1. With BaseW 200 and a target width of 100, the target becomes
				// width 200 at scale 0.5. Height follows the same rule.
				if ( BaseW * BaseScaleX < _ttd.Width )
				{
					_ttd.ScaleX		= 1.0f;
					BaseScaleX		= BaseW * BaseScaleX / _ttd.Width;
					BaseW			= _ttd.Width;
				}
				else
				{
					BaseScaleX		= 1.0f;
					_ttd.ScaleX		= _ttd.Width / BaseW;
					_ttd.Width		= BaseW;
				}

				if ( BaseH * BaseScaleY < _ttd.Height )
				{
					_ttd.ScaleY		= 1.0f;
					BaseScaleY		= BaseH * BaseScaleY / _ttd.Height;
					BaseH			= _ttd.Height;
				}
				else
				{
					BaseScaleY		= 1.0f;
					_ttd.ScaleY		= _ttd.Height / BaseH;
					_ttd.Height		= BaseH;
				}

				SetAnimeData( _ttd, time );
			}
		}

		// Set even when no counterpart was found or this view is a root.
		IsPlayAnime = true;

		ViewBase2 _view = null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view = m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpsetview	= ( AbsoluteView2 )_view;

				if( _tmpsetview.RootFg )
					continue;

				_tmpsetview.SetAnimeView( targetView, time );
			}
			else
			{
				// Leaf children animate straight to their counterpart's transform, without the
				// size reconciliation done for containers.
				_ids				= GetViewIds( _view );
				_tmpsearchview		= _tmpview.FindViewFromId( _ids, true );

				if ( _tmpsearchview != null )
				{
					_view.SetAnimeData( _tmpsearchview.ViewTransformData, time );
				}
			}
		}
	}

	/// <summary>
	/// Touchイベントのコールバックを指示
	/// </summary>
	public override void SetTouchDelegate( SendTouchDelegate cb )
	{
		base.SetTouchDelegate( cb );

		ViewBase2 _view = null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view = m_ChildList[ i ];

			// The delegate goes only to nested containers and buttons; other leaf views keep their
			// own.
			if ( _view.IsAbsoluteView() || _view.IsButtonView() )
			{
				_view.SetTouchDelegate(cb);
			}
		}
	}

	/// <summary>
	/// タッチチェックの有効化
	/// </summary>
	public virtual void SetTouchCheckAll( bool enable )
	{
		base.SetTouchCheck( enable );
		
		ViewBase2 _view			= null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			_view		= m_ChildList[ i ];

			if ( _view.IsAbsoluteView() )
			{
				AbsoluteView2 _tmpview	= ( AbsoluteView2 )_view;
				_tmpview.SetTouchCheckAll( enable );
			}
			else
			{
				_view.SetTouchCheck( enable );
			}
		}
	}

	/// <summary>
	/// 内部で持っているイメージリストとの当たり判定
	/// </summary>
	public virtual bool IsHitCheckImageList( float x, float y, ViewBase2[] except_views )
	{
		// A disabled container reports no hit for its whole subtree.
		if ( !Enable )
		{
			return false;
		}
		
		bool ret = false;
		
		//イメージリストと当たり判定
		for ( int i = 0; i < ChildList.Count; i++ )
		{
			ViewBase2 child = ChildList[ i ];

			// Exclusions are compared by reference, and an excluded container skips its entire
			// subtree; a null array excludes nothing.
			if ( except_views != null )
			{
				bool isexcept = false;

				for ( int j = 0; j < except_views.Length; j++ )
				{
					ViewBase2 except_view = except_views[ j ];

					if ( child == except_view )
					{
						isexcept = true;
						break;
					}
				}

				if ( isexcept )
				{
					continue;
				}
			}

			if ( child.IsAbsoluteView() )
			{
				ret = ( child as AbsoluteView2 ).IsHitCheckImageList( x, y, except_views );
			}
			else if ( child.IsImageView() )
			{
				ret = ( child as ImageView2 ).IsHitCheck( x, y );
			}

			// Returns at the first child that reports a hit; only containers and image views are
			// tested.
			if ( ret )
			{
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// あらゆるViewにとびかかってTextを変更
	/// </summary>
	public void ReplaceText( TextReplace rep )
	{
		ViewBase2 view = null;

		for ( int i = 0; i < m_ChildList.Count; i++ )
		{
			view = m_ChildList[ i ];

			if ( view.IsAbsoluteView() )
			{
				AbsoluteView2 abolute_view = view as AbsoluteView2;
				abolute_view.ReplaceText( rep );
			}
			else if ( view.IsTextView() )
			{
				TextView2 text_view = view as TextView2;
				text_view.ReplaceText( rep );
			}
		}
	}
}
