/*
 * Wraps one AbsoluteView2 from a unit layout of the LayoutScreen's raw screen, found by a
 * three-step lookup: a start view (the given LayoutAbsolute's view, or the unit root), then an
 * optional support id beneath it, then an optional own id beneath that. Once found, visibility,
 * positions, size, offset, colour and hit tests are passed straight to that view, and each getter
 * returns zeros or false when no view was found. RegToLayoutItemCollector registers the item under
 * a name, and SetFinish unregisters it under that same name only if registration happened.
 * TouchDownCheck adds a drag-limit gate and a hold-duration gate on top of IsHitCheck.
 */
using nsComDisp2DScreen;

public class LayoutAbsolute : ILayoutItem
{
	private LayoutScreen m_LayoutScreen;

	private string m_UnitId;

	private AbsoluteView2 m_ParentAbsoluteLayout;

	private AbsoluteView2 m_AbsoluteLayout;

	/// <summary>
	/// Threshold handed to LayoutScreen.CheckDragX2Value in TouchDownCheck; this class sets it to
	/// 100 and has no setter for it.
	/// </summary>
	private float m_DragLimit;

	/// <summary>
	/// Stays null until RegToLayoutItemCollector finds a collector, so SetFinish uses it both as
	/// the "was registered" flag and as the key to unregister.
	/// </summary>
	private string m_CollectorName;

	/**
	 * @brief コンストラクタ
	 * @param[in] a_layout_screen   レイアウト画面クラスのポインタ
	 * @param[in] a_support_id      AbsoluteのID文字列。 "root"のときはルートAbsolute
	 * @param[in] a_id              AbsoluteのID文字列。省略したときは、サポートのアブソルートビューを指す
	 * @param[in] a_enable          初期表示状態
	 */
	public LayoutAbsolute(	LayoutScreen  a_layout_screen ,string a_unit_id,
							LayoutAbsolute a_layoutabsolute,
							string a_support_id,
							string a_id,
							bool   a_enable
		) : base()
	{
		//公開できる情報の取得でアブソルートをゲットする
		m_LayoutScreen					= a_layout_screen;
		// Everything starts null so that a failed lookup at any step below still leaves a usable
		// object whose accessors fall back to zeros or false.
		m_UnitId						= null;
		m_ParentAbsoluteLayout			= null;
		m_AbsoluteLayout				= null;

		{
			m_DragLimit = 100.0f;
		}

		m_CollectorName = null;

		//=================================================================
		//		 get absolute layout
		//=================================================================
		if( m_LayoutScreen != null )
		{
			Disp2DScreen2 st_screen = m_LayoutScreen.GetRawScreen();
			if( st_screen != null )
			{
				m_UnitId = a_unit_id;
				if( m_UnitId == null )
				{
					// A null unit id becomes "-1", the same default that
					// AddView(IComDispLayoutDataInterface, string) applies.
					m_UnitId = "-1";
				}
				UnitLayout2 layout_unit = st_screen.GetUnit( m_UnitId , true );
				if( layout_unit != null )
				{
					AbsoluteView2 top_absolute = null;
					//まず、サポートするアブソルートがあるか確認
					if( a_layoutabsolute != null )
					{
						// A supplied LayoutAbsolute makes its view the start of the search, so the
						// ids below are looked up from that view instead of the unit root.
						top_absolute = a_layoutabsolute.GetRawAbsolute();
					}

					//サポートしてなければルートをくっつけとく
					if( top_absolute == null )
					{
						// Falls back to the unit root when no LayoutAbsolute was given or when
						// that item's own lookup had failed and returned null.
						top_absolute = layout_unit.layout.Root;
					}

					AbsoluteView2 support_absolute = null;

					//自分が所属するアブソルート
					if( a_support_id == null )
					{
						//サポートしない
						support_absolute = top_absolute;
					}
					else
					{
						// The "as" cast yields null when the id matches a view that is not an
						// AbsoluteView2, and then m_AbsoluteLayout stays null, just as if the id
						// were not found.
						support_absolute = top_absolute.FindViewFromId( a_support_id , true ) as AbsoluteView2;
						if( support_absolute == null )
						{ }
					}

					//自分とサポートが分ける場合
					if( support_absolute != null )
					{
						// A null a_id makes this item wrap the support view itself; for example,
						// with support id and own id both null it wraps the start view (the given
						// LayoutAbsolute's view or the unit root).
						if( a_id != null )
						{
							m_AbsoluteLayout = support_absolute.FindViewFromId( a_id , true ) as AbsoluteView2;
						}
						else
						{
							//サポートしない
							m_AbsoluteLayout = support_absolute;
						}
					}

					//いずれかのアブソルートが取れた場合
					if( m_AbsoluteLayout != null )
					{
						// The parent is captured once, here; if it is not an AbsoluteView2 it
						// stays null and GetParentDrawPos reports 0,0.
						m_ParentAbsoluteLayout = m_AbsoluteLayout.Parent as AbsoluteView2;

						// The initial visibility is applied only when a view was found.
						m_AbsoluteLayout.SetDisp( a_enable );
					}
					else
					{}
				}
			}
		}
	}

	/**
	 * @brief 終了処理
	 */
	public void SetFinish()
	{
		// Nothing is unregistered unless an earlier RegToLayoutItemCollector call stored a
		// collector name.
		if( ( m_CollectorName != null ) &&
			( m_LayoutScreen != null )
		){
			LayoutItemCollector item_collector = m_LayoutScreen.GetLayoutItemCollector();
			if( item_collector != null )
			{
				item_collector.UnReg_LayoutItem( m_CollectorName , this );
			}
		}
	}

	/**
	 * @brief 自分自身を、レイアウトアイテムコレクタに登録
	 */
	public void RegToLayoutItemCollector( string a_collector_name )
	{
		if( m_LayoutScreen != null )
		{
			LayoutItemCollector item_collector =  m_LayoutScreen.GetLayoutItemCollector();
			if( item_collector != null )
			{
				// The name is stored only when a collector exists, so SetFinish never tries to
				// unregister an item that was never registered.
				m_CollectorName = a_collector_name;
				item_collector.Reg_LayoutItem( m_CollectorName , this );
			}
		}
	}

	//=========================================================
	/**
	 * @brief アブソルートを取得
	 * @return
	 */
	public AbsoluteView2 GetRawAbsolute()
	{
		return m_AbsoluteLayout;
	}
	/**
	 * @brief 指定したレイアウトへの追加
	 */
	public void AddView( Layout2 a_layout )
	{
		if( ( m_AbsoluteLayout != null ) &&
			( a_layout != null ) &&
			( a_layout.Root != null )
		){
			// Attaches another layout's root view as a child of this absolute view; nothing
			// happens if this item has no view or the layout has no root.
			m_AbsoluteLayout.AddView( a_layout.Root , true , false );
		}
	}
	/**
	 * @brief 指定したレイアウトへの追加
	 */
	public void AddView( IComDispLayoutDataInterface a_layoutdata , string a_unitid )
	{
		if( ( m_AbsoluteLayout != null ) &&
			( a_layoutdata != null )
		){
			string st_unitid = a_unitid;
			if( st_unitid == null )
			{
				st_unitid = "-1";
			}
			// Resolves the other data's screen unit, with a null unit id defaulting to "-1" as in
			// the constructor, and adds that unit's root view under this absolute view.
			m_AbsoluteLayout.AddView( a_layoutdata.GetLayoutScreen().GetRawScreen().GetUnit( st_unitid , true ).layout.Root , true , false );
		}
	}

	/**
	 * @brief 表示ステータス設定
	 */
	public void SetEnable( bool a_flag )
	{
		if( m_AbsoluteLayout != null )
		{
			m_AbsoluteLayout.SetDisp( a_flag );
		}
	}
	/**
	 * @brief 表示ステータス取得
	 */
	public bool IsEnable()
	{
		if( m_AbsoluteLayout != null )
		{
			return m_AbsoluteLayout.IsDisp();
		}

		return false;
	}
	/**
	 * @brief 描画座標を取得
	 */
	public void GetDrawPos( out float a_x , out float a_y )
	{
		if( m_AbsoluteLayout != null )
		{
			// Reports the view's MaskMtxPosX/Y; unlike GetOffsetPos, these are not the values that
			// SetOffsetPos writes.
			a_x = m_AbsoluteLayout.MaskMtxPosX;
			a_y = m_AbsoluteLayout.MaskMtxPosY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief 親アブソルートの描画座標を取得
	 */
	public void GetParentDrawPos( out float a_x , out float a_y )
	{
		if( m_ParentAbsoluteLayout != null )
		{
			a_x = m_ParentAbsoluteLayout.MaskMtxPosX;
			a_y = m_ParentAbsoluteLayout.MaskMtxPosY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief 描画領域を取得
	 */
	public void GetDrawWidth( out float a_w , out float a_h )
	{
		if( m_AbsoluteLayout != null )
		{
			a_w = m_AbsoluteLayout.DrawRect.width;
			a_h = m_AbsoluteLayout.DrawRect.height;
		}
		else
		{
			a_w = 0.0f;
			a_h = 0.0f;
		}
	}

	/**
	 * @brief オフセット座標を取得
	 */
	public void GetOffsetPos( out float a_x , out float a_y )
	{
		if( m_AbsoluteLayout != null )
		{
			// BaseX/BaseY are the values that SetOffsetPos writes, so this getter and that setter
			// work as a pair.
			a_x = m_AbsoluteLayout.BaseX;
			a_y = m_AbsoluteLayout.BaseY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief オフセット座標を設定
	 */
	public void SetOffsetPos( float a_x , float a_y )
	{
		if( m_AbsoluteLayout != null )
		{
			m_AbsoluteLayout.BaseX = a_x;
			m_AbsoluteLayout.BaseY = a_y;
		}
	}

	/**
	 * @brief カラー設定
	 */
	public void SetColor( string a_color_string = null )
	{
		if( m_AbsoluteLayout != null )
		{
			// A null string is passed on unchanged; which colour it maps to is decided by
			// LayoutScreen.GetColorFromString.
			m_AbsoluteLayout.OffsetColor = m_LayoutScreen.GetColorFromString( a_color_string );
		}
	}

	/**
	 * @brief ヒットチェック
	 */
	public bool IsHitCheck( MyTouchInfo a_touchinfo )
	{
		if( m_AbsoluteLayout != null )
		{
			// A hidden view never counts as hit, and a null touch info also yields false.
			if( m_AbsoluteLayout.IsDisp() == true )
			{
				//------------------------------
				//    当たり判定
				//------------------------------
				if( a_touchinfo != null && m_AbsoluteLayout.IsHitCheck( a_touchinfo.x, a_touchinfo.y ) == true )
				{
					return true;
				}
			}
		}

		return false;
	}

	//------------------------------------------
	/*
	 * @brief タッチダウンのリアクション
	 */
	//------------------------------------------
	public bool TouchDownCheck( MyTouchInfo a_touchinfo , int a_long_frame )
	{
		// The checks run in a fixed order: hit test, then drag limit, then hold time. With
		// a_long_frame 30, a touch held for 30 frames is rejected and one held for 31 frames is
		// accepted; zero or a negative value skips the hold check.
		if( IsHitCheck( a_touchinfo ) == true )
		{
			//========================================
			//	DragX2制限
			//========================================
			if ( m_LayoutScreen != null )
			{
				// When the screen's drag check fails for m_DragLimit, the touch is rejected even
				// though it hit the view.
				if ( m_LayoutScreen.CheckDragX2Value( m_DragLimit ) == false )
				{
					return false;
				}
			}

			//------------------------------
			//	タッチ持続時間
			//------------------------------
			if ( a_long_frame > 0 )
			{
				int frame = GameInput.GetTouchFrame();
				if ( frame <= a_long_frame )
				{
					return false;
				}
			}

			//------------------------------
			//	リアクションOK
			//------------------------------
			return true;
		}

		return false;
	}

}
