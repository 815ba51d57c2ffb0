/*
 * Wraps one image view found in a screen's layout tree and lets callers set its texture,
 * visibility, offset, color and touch handling. The constructor resolves a unit, then a root
 * absolute layout, then an optional support absolute layout by id, then the image by id inside it,
 * and caches the image's parent. If any step yields nothing, every later method becomes a no-op or
 * returns zeros or false. The object can be registered in the screen's item collector and must be
 * unregistered with SetFinish under the same name.
 */
using UnityEngine;

using nsComDisp2DScreen;

//---------------------------------------------------------------------------
// レイアウト情報の表示矩形
//---------------------------------------------------------------------------
public class LayoutImageView : ILayoutItem
{
	// メンバー変数
	private LayoutScreen m_LayoutScreen = null;

	private string m_UnitId = null;
	private AbsoluteView2 m_ParentAbsoluteLayout = null;
	private ImageView2 m_ImageView = null;
	
	private float m_DragLimit = 100.0f;

	private string m_CollectorName = null;

    // コンストラクタ
	public LayoutImageView( LayoutScreen a_layout_screen , string a_unit_id , LayoutAbsolute a_layoutabsolute , string a_support_id , string a_id , bool a_enable )
	{
		m_LayoutScreen = a_layout_screen;
		
        // Fields are reset before the lookups so that any failed step leaves them null.
        m_UnitId = null;
        m_ParentAbsoluteLayout = null;
        m_ImageView = null;
        
		m_DragLimit = 100.0f;
		m_CollectorName = null;
        
		if( m_LayoutScreen != null )
		{
			Disp2DScreen2 raw_screen = m_LayoutScreen.GetRawScreen();
			if( raw_screen != null )
			{
				m_UnitId = a_unit_id;
				
				// A missing unit id falls back to "-1".
				if( m_UnitId == null )
				{
					m_UnitId = "-1";
				}
				
				UnitLayout2 ucnt = raw_screen.GetUnit( m_UnitId , true );
				if( ucnt != null )
				{
                    
					// デフォルト基準の Absoluteレイアウト 
					AbsoluteView2 root = null;

                    // Prefers the absolute layout passed in; if it is absent or has no raw
                    // absolute, the unit's layout root is used.
                    do{
	                    if( a_layoutabsolute != null )
	                    {
	    		            root = a_layoutabsolute.GetRawAbsolute();
	                    }
	                    if( root != null ){ break; }
	
	            		root = ucnt.layout.Root;

	                }while( false );
	            
	            	
	            
	            	// 指定された support Absolute レイアウト 
	            	AbsoluteView2 support_absolute = null;

				    // Without a support id the search starts from the root itself.
				    do{
	                    if( a_support_id == null )
                        {
                            support_absolute = root;
                            break;
                        }

	                	// The 'as' cast leaves support_absolute null when the found view is not an
	                	// absolute layout, which then skips the image search.
	                	support_absolute = root.FindViewFromId(a_support_id, true) as AbsoluteView2;;
					}while( false );
	            	
	            	
	            	
	            	// Image の情報を取得
					if( a_id != null )
					{
					    // 検索
					    if( support_absolute != null )
					    {
						    m_ImageView = support_absolute.FindViewFromId(a_id, true) as ImageView2;
						}
						
						// 指定 Image が 有効な場合
						if( m_ImageView != null )
						{
							// The parent is cached only when it is an absolute layout; otherwise
							// the parent position and parent enable calls do nothing.
							m_ParentAbsoluteLayout = m_ImageView.Parent as AbsoluteView2;
							
							// The image's initial visibility comes from the a_enable argument.
							m_ImageView.SetDisp( a_enable );			// ImageView の有効状態を変更
						}
					}
				}
			}
		}
	}
	
	// 終了
	public void SetFinish()
	{
		// Unregisters only if RegToLayoutItemCollector earlier stored a collector name.
		if( m_CollectorName != null && m_LayoutScreen != null )
		{
			LayoutItemCollector layout_item_collector = m_LayoutScreen.GetLayoutItemCollector();
			if( layout_item_collector != null )
			{
				layout_item_collector.UnReg_LayoutItem( m_CollectorName , this );
			}
		}
	}

    // Collector にレイアウトアイテムを登録
	public void RegToLayoutItemCollector( string a_collector_name )
	{
		if( m_LayoutScreen != null )
		{
			LayoutItemCollector layout_item_collector = m_LayoutScreen.GetLayoutItemCollector();
			if( layout_item_collector != null )
			{
				// The name is stored only when a collector exists, so SetFinish later unregisters
				// under this same name.
				m_CollectorName = a_collector_name;

				// 登録
				layout_item_collector.Reg_LayoutItem( m_CollectorName , this );
			}
		}
		
		return;
	}

	// Uv-Texture の設定
    public bool SetUvTexture( LayoutUvTextureData a_uvtexturedata , long a_index , bool a_auto_enable_disable = true )
    {
    	if( m_ImageView != null && a_uvtexturedata != null )
        {
        	// A texture entry is looked up by index; if none is found, the code falls through to
        	// the hide branch below.
        	UvData_And_Texture texuv_data = a_uvtexturedata.GetItem(a_index);
        	if( texuv_data != null )
        	{
        		m_ImageView.SetTexture( texuv_data , true );
        		
        		if( a_auto_enable_disable )
        		{
	                m_ImageView.SetDisp( true );
	            }
        		
        		return true;
        	}
        }
        
        // With auto enable on, a failed lookup or missing data hides the image, so it shows no
        // outdated texture.
        if( m_ImageView != null && a_auto_enable_disable )
        {
            m_ImageView.SetDisp( false );
        }

        return false;
    }

	// Uv-Texture の設定
    public bool SetUvTexture( UvData_And_Texture a_texuvdata , bool a_auto_enable_disable )
    {
    	if( m_ImageView != null && a_texuvdata != null )
        {
       		m_ImageView.SetTexture( a_texuvdata , true );
       		
       		if( a_auto_enable_disable )
       		{
                m_ImageView.SetDisp( true );
            }
       		
       		return true;
        }
        
        // Same rule as the indexed overload: a null texture with auto enable on hides the image.
        if( m_ImageView != null && a_auto_enable_disable )
        {
            m_ImageView.SetDisp( false );
        }

        return false;
    }

	// Enableフラグの変更 ( Absolute は 変更していない )
	public void SetEnable( bool a_flag )
	{
		if( m_ImageView != null )
		{
			m_ImageView.SetDisp( a_flag );
		}
	}
	
	// 表示位置の取得
	public void GetDrawPos( out float a_x , out float a_y )
	{
		if( m_ImageView != null )
		{
			// The position comes from the image's mask matrix; without an image both values are 0.
			a_x = m_ImageView.MaskMtxPosX;
			a_y = m_ImageView.MaskMtxPosY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	
	// 親の表示位置の取得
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
	
	// 表示サイズの取得
	public void GetDrawWidth( out float a_w  , out float a_h )
	{
		if( m_ImageView != null )
		{
			a_w = m_ImageView.DrawRect.width;
			a_h = m_ImageView.DrawRect.height;
		}
		else
		{
			a_w = 0.0f;
			a_h = 0.0f;
		}
	}
	
	// オフセット位置の取得
	public void GetOffsetPos( out float a_x , out float a_y )
	{
		if( m_ImageView != null )
		{
			a_x = m_ImageView.BaseX;
			a_y = m_ImageView.BaseY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	
	// オフセット位置の設定
	public void SetOffsetPos( float a_x , float a_y )
	{
		if( m_ImageView != null )
		{
			m_ImageView.BaseX = a_x;
			m_ImageView.BaseY = a_y;
		}
	}
	
	// 親カラーに追従するフラグを設定
	public void SetTranceParentColorFlag( bool a_flag )
	{
		if( m_ImageView != null )
		{
			m_ImageView.TranceColorFlag = a_flag;
		}
	}
	
	// 表示色を設定
	public void SetColor( string a_color_string )
	{
		if( m_ImageView != null )
		{
			// The color string is converted by the screen and applied as the image's offset color.
			m_ImageView.OffsetColor = m_LayoutScreen.GetColorFromString( a_color_string );
		}
	}

	// Enableフラグの変更 ( Absolute は 変更してる )
	public void Set_Enable_ParentAbsoluteEnable( bool a_enable_flag , bool a_parent_enable_flag )
	{
        if( m_ParentAbsoluteLayout != null )
        {
	        // The parent layout is switched first, then the image itself, each with its own flag.
	        m_ParentAbsoluteLayout.SetDisp( a_parent_enable_flag );
	    }
		
		SetEnable( a_enable_flag );
	}
	
	// ヒットチェック
	public bool IsHitCheck( MyTouchInfo a_touchinfo )
	{
		if( m_ImageView != null && m_ImageView.IsDisp() == true )
		{
			// Imageの押し判定
			if( a_touchinfo != null )
			{
				if( m_ImageView.IsHitCheck( a_touchinfo.x 
							              , a_touchinfo.y ) == true )
				{
					return true;
				}
			}
        }
		
		return false;
	}
	
	// スクロール以外の処理での入力終了(テクスチャーの押し(back押下含む)判定用)
	public bool TouchDownCheck( MyTouchInfo a_touchinfo , int a_long_frame )
	{
		if( IsHitCheck( a_touchinfo ) == true )
		{
			// タッチ有効か？
			if( m_LayoutScreen != null )
			{
				// A touch that moved too far by the screen's drag measure, checked against
				// m_DragLimit of 100, does not count as a press.
				if( m_LayoutScreen.CheckDragX2Value( m_DragLimit ) == false )
				{
					return false;
				}
			}
			
			// A positive a_long_frame turns this into a long-press check; zero or less skips it.
			if( a_long_frame > 0 )
			{
				int long_frame = GameInput.GetTouchFrame();
				// The touch must have lasted strictly longer than a_long_frame frames: with 30,
				// frame 30 fails and frame 31 passes.
				if( long_frame <= a_long_frame )
				{
					return false;
				}
			}
			
			return true;
		}
		
		return false;
	}

};
