/*
 * Three UI views are defined here: an image view that draws a region of a packed texture, a button
 * that forwards finished touches to a callback, and a scroll bar that links a bar and slider to a
 * parent ScrollView2. ImageView2.SetTexture turns normalized UVs into pixel UVs for its sprite.
 * Each Update crops those UVs and the sprite size to the mask rectangle, pushes colour and matrix,
 * and registers a touch check. Draw then queues the sprite with Render2DManager. ScrollBarView2
 * sizes its slider each Update from the parent's visible-to-content ratio, and its button
 * callbacks write the parent's vertical scroll offset back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ImageView2 : ViewBase2
{
	public ImageView2( ViewTemplateItem.ViewType a_viewtype = ViewTemplateItem.ViewType.IMAGEVIEW ) : base(a_viewtype)
	{
	}

	//------------------------------
	// Public properties
	//------------------------------
	
	public XeSprite		Sprite			{ get{ return m_Sprite; } }
	public string		ImageName		{ set{ m_ImageName = value; } get{ return m_ImageName; } }
	/// <summary>
	/// Writes through to the sprite, so it is only usable while m_Sprite exists, that is before
	/// Destroy nulls it.
	/// </summary>
	public bool			FlipX			{ set{ m_FlipX = value; m_Sprite.IsFlipX = value; } get{ return m_FlipX; } }
	public bool			FlipY			{ set{ m_FlipY = value; m_Sprite.IsFlipY = value; } get{ return m_FlipY; } }
	public UvData_And_Texture	UVData		{ get{ return m_UVData; } }
	/// <summary>
	/// Becomes the lowest digit of the touch sort key built in Update, so values 0 to 9 stay inside
	/// their draw group's slot.
	/// </summary>
	public int			TouchPriorityIdx{ set{ m_TouchPriorityIdx = value; } get{ return m_TouchPriorityIdx; } }
	
	//-----------------------
	// Full Private members
	//-----------------------
	
	private	string			m_ImageName;
	private XeSprite		m_Sprite = new XeSprite();
	private UvData_And_Texture	m_UVData;
	/// <summary>
	/// The first texture goes through SetupPackTexture, and every later texture goes through the
	/// sprite's SetTexture.
	/// </summary>
	private bool			m_InitTexFg = false;
	private bool			m_FlipX = false;
	private bool			m_FlipY = false;
	private int				m_TouchPriorityIdx;
	
	
	//-----------------------
	// Full Public methods
	//-----------------------
	~ImageView2()
	{
		if( m_Sprite != null )
		{
			m_Sprite = null;
		}
	}
	
	/// <summary>
	/// Releases the texture and deletes the sprite, after which the flip setters, Update, Draw and
	/// SetBrendType can no longer be used.
	/// </summary>
	override public void Destroy()
	{
		if( m_Sprite != null )
		{
			m_Sprite.ReleaseTexture();
			m_Sprite.Delete();
			m_Sprite = null;
		}
		m_UVData = null;
		base.Destroy();
	}

	/// <summary>
	/// Only the texture is released; the sprite object is kept, so a later SetTexture can bind
	/// again through SetTexture rather than SetupPackTexture.
	/// </summary>
	override public void Clear()
	{
		if( m_Sprite != null )
		{
			m_Sprite.ReleaseTexture();
		}
		base.Clear();
	}
	
	/// <summary>
	/// Returns false and copies nothing when the target is not an ImageView2.
	/// </summary>
	override public bool CopyTo( ViewBase2 view )
	{
		ImageView2 target = view as ImageView2;
		if( target != null )
		{
			base.CopyTo(view);

			target.ImageName		= m_ImageName;
			// Flip flags are copied through the properties so the target sprite's flip state is
			// updated too.
			target.FlipX			= m_FlipX;
			target.FlipY			= m_FlipY;
			// must=true makes the target rebind even if it already holds the same uvdata object; a
			// null m_UVData leaves the target's texture unchanged.
			target.SetTexture( m_UVData, true );
			return true;
		}
		return false;
	}
	
	override public ViewBase2 DeepClone()
	{
		// The clone always gets the default IMAGEVIEW view type.
		ImageView2 ret = new ImageView2();
		CopyTo( ret );
		return ret;
	}	

	override public void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable=false, bool touchDisenable=false, bool sleepflg=false )
	{
		if( !procDisenable )
		{
			// A disabled view is treated like a caller-disabled one, which skips the sprite work
			// and the touch registration below.
			procDisenable = !Enable;
		}

		base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg );
		
		if( !procDisenable )
		{
			if( m_UVData != null )
			{
				// The ratio of mask to draw size crops the sprite: with DrawRect width 200,
				// MaskRect width 150 and BaseW 100, the scale is 0.75 and the sprite width becomes
				// 75.
				float scale_rw	= (MaskRect.width  / DrawRect.width );
				float scale_rh	= (MaskRect.height / DrawRect.height);

				float sp_w		= BaseW * scale_rw;
				float sp_h		= BaseH * scale_rh;

				float uv_w		= 0;
				float uv_h		= 0;
				float uv_x		= 0;
				float uv_y		= 0;

				// UVs are in texture pixels: an atlas width of 1024 times a normalized width of
				// 0.25 gives 256, and the 0.75 mask ratio reduces that to 192.
				uv_w			= m_UVData.uvlist_width  * m_UVData.uvdata.width;
				uv_h			= m_UVData.uvlist_height * m_UVData.uvdata.height;
				uv_w			*= scale_rw;
				uv_h			*= scale_rh;

				uv_x			= m_UVData.uvlist_width  * m_UVData.uvdata.u;
				uv_y			= m_UVData.uvlist_height * m_UVData.uvdata.v;

				// Clipping on the min side moves the UV origin by the clipped fraction: MaskRect.x
				// 50 against DrawRect.x 0, width 200, adds 0.25 of 256, which is 64 px. Clipping
				// on the max side only shrinks the size.
				if( MaskRect.xMin > DrawRect.xMin )
				{
					uv_x += m_UVData.uvlist_width * m_UVData.uvdata.width * ((MaskRect.x-DrawRect.x)/DrawRect.width);
				}
				if( MaskRect.yMin > DrawRect.yMin )
				{
					uv_y += m_UVData.uvlist_height * m_UVData.uvdata.height * ((MaskRect.y-DrawRect.y)/DrawRect.height);
				}
				
				m_Sprite.SetUVPos ( uv_x, uv_y );
				m_Sprite.SetUVSize( uv_w, uv_h );
				m_Sprite.SetSize( sp_w, sp_h );
				m_Sprite.SetBaseColor( ref m_DrawCol );
				m_Sprite.Update( ref m_MaskMtx );
			}
		}
		
		if( !touchDisenable && !procDisenable )
		{
			// The sort key is layer*1000 + group*10 + priority: layer 2, group 3 and priority 1
			// give 2031.
			base.AddTouchCheckCallback( (int)DrawLayer*1000 + (int)DrawGroup*10 + m_TouchPriorityIdx );
		}
	}

	override public void Draw( bool disenable=false)
	{
		if( !disenable )
		{
			disenable = !Enable;
		}

		if( !disenable )
		{
			if( !IsOutScreen )
			{
				if( DrawMode == eDrawMode.SPRITE )
				{
					// A sprite with no bound texture is never submitted.
					if( m_Sprite.GetTexture_2D() != null )
					{
						Render2DManager.Instance.AddSprite( DrawLayer, DrawGroup, m_Sprite );
					}
				}
			}
		}
	}

	override public void GUIDraw( bool disenable=false )
	{
		if( !disenable )
		{
			disenable = !Enable;
		}

		if( !disenable )
		{
			if( !IsOutScreen )
			{
				if( DrawMode == eDrawMode.SPRITE )
				{
					
				}
			}
		}
	}
	

	override public void SetBrendType( eBlendType type )
	{
		// The blend enum's integer value is used directly as the sprite pass index.
		m_Sprite.SetPass( (int)type );
	}
	
	
	/// <summary>
	/// A null uvdata is ignored, and the same object is skipped unless must is set. The pixel UVs
	/// set here are recomputed with mask cropping on the next Update.
	/// </summary>
	public virtual void SetTexture( UvData_And_Texture uvdata, bool must = false )
	{
		if( uvdata == null )
		{
			return;
		}

		if( m_UVData != uvdata || must )
		{
			if( !m_InitTexFg )
			{
				m_Sprite.SetupPackTexture( uvdata.texture );
				m_InitTexFg = true;
			}
			else
			{
				m_Sprite.SetTexture( uvdata.texture );
			}

			m_UVData = uvdata;

			if( m_UVData.texture != null )
			{
				// For textures whose name ends in "low", the atlas size is overwritten with the
				// texture's real pixel size. This changes the uvdata object that was passed in,
				// and any other view sharing it sees the change.
				if( m_UVData.texture.name.EndsWith("low") )
				{
					m_UVData.uvlist_height = (float)m_UVData.texture.height;
					m_UVData.uvlist_width  = (float)m_UVData.texture.width;
				}
			}
			float uv_x	= m_UVData.uvdata.u * m_UVData.uvlist_width;
			float uv_y	= m_UVData.uvdata.v * m_UVData.uvlist_height;
			float uv_w	= m_UVData.uvdata.width * m_UVData.uvlist_width;
			float uv_h	= m_UVData.uvdata.height * m_UVData.uvlist_height;
			m_Sprite.SetUVPos ( uv_x, uv_y );
			m_Sprite.SetUVSize( uv_w, uv_h );
		}
	}
	
	override public eTouchResult UpdateTouch( MyTouchInfo info, bool active )
	{
		// The base call runs first so TouchState is current. Any active touch state consumes the
		// touch with FINISH, and every other state passes it on with NEXT.
		base.UpdateTouch( info, active );
		if( TouchEnable == false )
		{
			return eTouchResult.NEXT;
		}
		
		switch( TouchState )
		{
		case eTouchState.MOUSE_OVER:		return eTouchResult.FINISH;
		case eTouchState.TOUCH:				return eTouchResult.FINISH;
		case eTouchState.TOUCH_UP:			return eTouchResult.FINISH;
		case eTouchState.LONG_TOUCH:		return eTouchResult.FINISH;
		case eTouchState.LONG_TOUCH_UP:		return eTouchResult.FINISH;
		case eTouchState.MOVE:				return eTouchResult.FINISH;
		case eTouchState.NOACTIVE_TOUCH_UP:	return eTouchResult.FINISH;
		}
		
		return eTouchResult.NEXT;
	}

	virtual public bool IsHitCheckImage( float x, float y )
	{
		if( Enable &&
			!IsOutScreen )
		{
			// The comparisons are strict, so points exactly on the hit rectangle's edge do not
			// hit.
			if( HitRect.xMin < x &&
				HitRect.xMax > x )
			{
				if( HitRect.yMin < y )
				{
					if( HitRect.yMax > y )
					{
						return IsHitTexCol( x, y );
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Maps the point into normalized UV using only the translation terms (_02, _12) and the
	/// diagonal scale terms (_00, _11) of DrawMtx. With left 100, width 200 and x 150, u = u0 +
	/// width*0.25.
	/// </summary>
	public bool IsHitTexCol( float x, float y  )
	{
		float u = 0;
		float v = 0;
		
		float left = DrawMtx._02;
		float bottom = DrawMtx._12;
		float right = left + BaseW * DrawMtx._00;
		float top = bottom + BaseH * DrawMtx._11;

		float rx	= right - left;
		// A zero or negative extent leaves u at 0 instead of dividing by it.
		if( rx > 0 )
		{
			if( UVData != null )
			{
				u = UVData.uvdata.u + UVData.uvdata.width * ( (x - left) / rx );
			}
		}

		float ry	= top - bottom;
		if( ry > 0 )
		{
			if( UVData != null )
			{
				v = UVData.uvdata.v + UVData.uvdata.height * ( (y - bottom) / ry );
			}
		}
		
		bool ret = false;
		if( m_UVData == null )
		{
			return ret;
		}

		int ix = (int)(m_UVData.uvlist_width * u);
		int	iy = (int)(m_UVData.uvlist_height - (m_UVData.uvlist_height * v));		// Vに関しては上下を逆にする

		Color col = m_UVData.texture.GetPixel(ix,iy);
		// Any non-zero alpha counts as a hit, so fully transparent pixels let the touch through.
		if( col.a > 0 )
		{
			ret = true;
		}

		return ret;
	}

}
//---------------------ImageViewend-----------

//---------------------ScreenButtonView----------
public class ScreenButtonView2 : ButtonView2
{
	//--------------
	// <-> public methodes
	//--------------
	public delegate void TouchCallbackHandler( MyTouchInfo info );
	
	public ScreenButtonView2() : base()
	{
	}
	
	public TouchCallbackHandler TouchCallback
	{
		set{ m_TouchCallback = value; }
		get{ return m_TouchCallback; }
	}
	
	/// <summary>
	/// The callback fires only when the base result is FINISH, and the base result is returned
	/// unchanged.
	/// </summary>
	override public eTouchResult UpdateTouch( MyTouchInfo info, bool active )
	{
		eTouchResult ret = base.UpdateTouch( info, active );

		if( ret == eTouchResult.FINISH )
		{
			if( m_TouchCallback != null )
			{
				m_TouchCallback( info );
			}
		}

		return ret;
	}
	
	public TouchCallbackHandler		m_TouchCallback = null;
} // class ScreenButtonView
// end ScreenButtonVeiw

public class ScrollBarView2 : AbsoluteView2
{
	public enum eScrollType
	{
		BAR_X,
		BAR_Y,
	}

	/// <summary>
	/// Both buttons start with zero size and get their geometry from SetScrollBar. Their IDs differ
	/// per axis because the enum name is appended to the ID constant.
	/// </summary>
	public ScrollBarView2( ScrollView2 parentView, eScrollType type )
			: base( true, ViewTemplateItem.ViewType.ABSOLUTEVIEW )
	{
		m_ParentView	= parentView;
		m_ScrollType	= type;
		
		m_ScrollBar						= new ScreenButtonView2();
		m_ScrollBar.ImageName			= "scr_bar";
		m_ScrollBar.ID					= SCROLL_BAR_ID + m_ScrollType.ToString();
		m_ScrollBar.BaseX				= 0;
		m_ScrollBar.BaseY				= 0;
		m_ScrollBar.BaseW				= 0;
		m_ScrollBar.BaseH				= 0;
		m_ScrollBar.AlignH				= eAlignH.LEFT;
		m_ScrollBar.AlignV				= eAlignV.TOP;
		m_ScrollBar.BaseCol				= Color.white;
		m_ScrollBar.DrawMaskFg			= false;
		m_ScrollBar.DrawOverFg			= true;
		m_ScrollBar.TouchPriorityIdx	= 1;
		m_ScrollBar.TouchCallback		= new ScreenButtonView2.TouchCallbackHandler( this.CallbackTouchBar );
		m_ScrollBar.SetTouchCheck( true );
		m_ScrollBar.SetBrendType( eBlendType.NORMAL );
		m_ScrollBar.SetDisp( true );
		
		AddView( m_ScrollBar, true, false );
			
		m_ScrollSlider					= new ScreenButtonView2();
		m_ScrollSlider.ImageName		= "scr_bar_elm";
		m_ScrollSlider.ID				= SCROLL_SLIDER_ID + m_ScrollType.ToString();
		m_ScrollSlider.BaseX			= 0;
		m_ScrollSlider.BaseY			= 0;
		m_ScrollSlider.BaseW			= 0;
		m_ScrollSlider.BaseH			= 0;
		m_ScrollSlider.AlignH			= eAlignH.LEFT;
		m_ScrollSlider.AlignV			= eAlignV.TOP;
		m_ScrollSlider.BaseCol			= Color.white;
		m_ScrollSlider.DrawMaskFg		= false;
		m_ScrollSlider.DrawOverFg		= true;
		m_ScrollSlider.TouchPriorityIdx	= 1;
		m_ScrollSlider.TouchCallback	= new ScreenButtonView2.TouchCallbackHandler( this.CallbackTouchSlider );
		m_ScrollSlider.SetTouchCheck( true );
		m_ScrollSlider.SetBrendType( eBlendType.NORMAL );
		m_ScrollSlider.SetDisp( true );
		
		AddView( m_ScrollSlider, true, false );
	}

	override public void Destroy()
	{
		m_ParentView	= null;
		m_ScrollBar		= null;
		m_ScrollSlider	= null;
		base.Destroy();
	}

	override public void Clear()
	{
		m_ScrollBar.Clear();
		m_ScrollSlider.Clear();
		base.Clear();
	}
	
	override public void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable=false, bool touchDisenable=false, bool sleepflg=false )
	{
		if( Parent != null )
		{
			ScrollView2 parent = Parent as ScrollView2;
			if( m_ScrollType == eScrollType.BAR_X )
			{
				float bw			= m_ScrollBar.BaseW;
				// The visible-to-content ratio is capped at 1: a parent width of 300 over content
				// 1200 gives 0.25, so a 200-wide bar gets a 50-wide slider, and ScrollDrawAreaX
				// -400 puts the slider at x 100.
				float scale			= parent.BaseW / parent.ScrollDrawAreaW;
				if( scale > 1.0f )
				{
					scale = 1.0f;
				}

				m_ScrollSlider.BaseX	= -parent.ScrollDrawAreaX * scale;
				m_ScrollSlider.BaseY	= m_ScrollBar.BaseY;
				m_ScrollSlider.BaseW	= bw * scale;
				m_ScrollSlider.BaseH	= m_ScrollBar.BaseH;
			}
			else
			{
				float bh			= m_ScrollBar.BaseH;
				float scale			= parent.BaseH / parent.ScrollDrawAreaH;
				if( scale > 1.0f )
				{
					scale = 1.0f;
				}
				m_ScrollSlider.BaseX	= m_ScrollBar.BaseX;
				m_ScrollSlider.BaseY	= -parent.ScrollDrawAreaY * scale;
				m_ScrollSlider.BaseH	= bh * scale;
				m_ScrollSlider.BaseW	= m_ScrollBar.BaseW;
			}
		}
		
		base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg );
	}
	
	override public void Draw( bool disenable=false)
	{
		base.Draw(disenable);
	}

	/// <summary>
	/// Both children take the whole box; the slider is shrunk and moved on the next Update.
	/// </summary>
	public void SetScrollBar( ref Rect box )
	{
		m_ScrollBar.BaseX = box.x;
		m_ScrollBar.BaseY = box.y;
		m_ScrollBar.BaseW = box.width;
		m_ScrollBar.BaseH = box.height;

		m_ScrollSlider.BaseX = box.x;
		m_ScrollSlider.BaseY = box.y;
		m_ScrollSlider.BaseW = box.width;
		m_ScrollSlider.BaseH = box.height;
	}

	/// <summary>
	/// Only moves on a vertical bar are handled. The content offset is the touch distance from this
	/// view's origin divided by the ratio, negated, plus a gap of half the parent height that is
	/// fixed on the first move of a drag.
	/// </summary>
	void CallbackTouchBar( MyTouchInfo info )
	{
		if( info.state == global::eTouchState.MOVED )
		{
			ScrollView2	parent = Parent as ScrollView2;
			if( parent != null && m_ScrollType == eScrollType.BAR_Y )
			{
				float scale			= parent.BaseH / parent.ScrollDrawAreaH;
				if( scale > 1.0f )
				{
					scale = 1.0f;
				}

				if( m_ScrollBar.TouchFirstMove )
				{
					m_SliderGapY = parent.BaseH*0.5f;
				}

				parent.ScrollDrawAreaY = -( (info.y - DrawMtxPosY) / scale );
				parent.ScrollDrawAreaY += m_SliderGapY;
			}

		}
	}
	/// <summary>
	/// On the first move the gap records where the slider was grabbed, in content units, so later
	/// moves keep that grab point. For example, a touch 10 px into the slider at ratio 0.25 gives a
	/// gap of 40.
	/// </summary>
	void CallbackTouchSlider( MyTouchInfo info )
	{
		if( info.state == global::eTouchState.MOVED )
		{
			ScrollView2	parent = Parent as ScrollView2;
			if( parent != null && m_ScrollType == eScrollType.BAR_Y )
			{
				float scale			= parent.BaseH / parent.ScrollDrawAreaH;
				if( scale > 1.0f )
				{
					scale = 1.0f;
				}

				if( m_ScrollSlider.TouchFirstMove )
				{
					m_SliderGapY		= (info.y - m_ScrollSlider.DrawMtxPosY) / scale;
				}

				parent.ScrollDrawAreaY = -( (info.y - DrawMtxPosY) / scale );
				parent.ScrollDrawAreaY += m_SliderGapY;
			}
		}
	}

	private const string		SCROLL_BAR_ID		= "SCROLL BAR VIEW";
	private const string		SCROLL_SLIDER_ID	= "SCROLL SLIDER VIEW";
	private eScrollType			m_ScrollType;
	private ScrollView2			m_ParentView;
	private ScreenButtonView2	m_ScrollBar;
	private ScreenButtonView2	m_ScrollSlider;

	// スライダーつかみ位置調整用
	private float			m_SliderGapX;
	/// <summary>
	/// Both callbacks share this gap, and each one resets it on the first move of its own drag.
	/// </summary>
	private float			m_SliderGapY;
}
