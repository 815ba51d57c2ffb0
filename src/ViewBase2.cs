/*
 * A node in a tree of 2D views. It keeps a base transform (position, size, rotation, scale and
 * color) plus offsets, and each Update combines them with the parent's matrix and color to produce
 * a draw matrix, draw color and draw rectangle. When masking is on, the mask rectangle is then
 * clipped against the parent's mask rectangle. Update reads Parent.MaskRect as it stands, so the
 * parent's Update for the frame should run before the child's for the clip to be current. The
 * clipped rectangle drives the out-of-screen flag, hit testing and the per-frame touch state
 * machine in UpdateTouch. Animations started with SetAnimeData are advanced in Update and written
 * back into the transform data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewBase2 
{
	/// <summary>
	/// Set only by the constructor and read by the Is*View predicates; CopyTo does not copy it, so
	/// a copy keeps the type it was constructed with.
	/// </summary>
	public ViewTemplateItem.ViewType      viewtype       = ViewTemplateItem.ViewType.NONE;
	
	/// <summary>
	/// Destroy sets both of these to null.
	/// </summary>
	private ViewAnimation          m_ViewAnimation        = new ViewAnimation();
	private ViewTransformData      m_ViewTransformData    = new ViewTransformData();

	/// <summary>
	/// When false, Update stops after the animation step, IsHitCheck returns false and
	/// AddTouchCheckCallback does nothing; SetDisp and IsDisp write and read it.
	/// </summary>
	private bool                   m_Enable               = true;
	private string                 m_ID                   = string.Empty;
	
	/// <summary>
	/// Read by BaseW/BaseH for size inheritance and by Update for mask clipping; CopyTo leaves the
	/// copy with no parent.
	/// </summary>
	private ViewBase2              m_Parent               = null;

	/// //////////////////////////////////////////////////////////////////////
	/// View描画制御 
	//３D情報の計算順番を調整する
	private bool                   m_DrawOverFg           = false;
	
	//マスクサイズ使うか 
	private bool                   m_DrawMaskFg           = false;

	//描画方法
	public enum eDrawMode
	{
		SPRITE,
		GUI
	}
	
	eDrawMode                      m_DrawMode             = eDrawMode.SPRITE;
	
	//配置
	public enum eAlignH
	{
		LEFT   = 0,
		CENTER = 1,
		RIGHT  = 2,
		//画面に会わせる
		FIT    = 3,
		
	}

	public enum eAlignV
	{
		TOP    = 0,
		CENTER = 1,
		BOTTOM = 2,
		//画面に会わせる
		FIT    = 3,
	}
	
	eAlignH                        m_AlignH               = eAlignH.LEFT;
	eAlignV                        m_AlignV               = eAlignV.TOP;
	
	public enum eBlendType
	{
		NORMAL,
		ADD,
		MUL,
		DEC
	}

	//変化量補正データ
	private Rect                   m_OffsetPos            = new Rect(0.0f,0.0f,0.0f,0.0f);     //位置の補正
	/// <summary>
	/// Multiplied into the transform scale in Update, so the default (1,1) leaves the scale
	/// unchanged.
	/// </summary>
	private Vector2                m_OffsetScale          = new Vector2(1.0f,1.0f);            //拡大の補正
	private Color                  m_OffsetColor          = Color.white;                       //色の補正
	/// <summary>
	/// When true, Update multiplies the parent's color into DrawCol; when false, only this view's
	/// color and OffsetColor are used.
	/// </summary>
	private bool    m_TranceColorFlag=true;

	/// <summary>
	/// Result of parent matrix times local matrix from the last Update; _02 and _12 are read as the
	/// translation and _00 and _11 as the scale by the DrawMtx* properties.
	/// </summary>
	public Matrix23                m_DrawMtx              = new Matrix23(0.0f);                //描画Mtx
	/// <summary>
	/// Starts each Update equal to DrawMtx; its translation is moved to the clipped left or top
	/// edge when masking cuts that side.
	/// </summary>
	public Matrix23                m_MaskMtx              = new Matrix23(0.0f);                //マスク用Mtx
	private Rect                   m_DrawRect             = new Rect();                        //描画範囲
	private Rect                   m_MaskRect             = new Rect();                        //マスク範囲
	public Color                   m_DrawCol              = new Color();                       //描画時の色

	//描画制御
	private Render2DManager.eLayer    m_DrawLayer           = Render2DManager.eLayer.BOTTOM;        //何枚目に描くか
	
	Render2D.SpriteGroupType       m_DrawGroup            = Render2D.SpriteGroupType.Default;   //どのグループに属するか

	/// <summary>
	/// Set in Update when the mask rectangle has no positive area, unless DrawOverFg is set; while
	/// true, hit checks and the touch callback are skipped.
	/// </summary>
	bool                           m_OutScreenFg          = false;                             //画面外フラグ 	
	
	/// //////////////////////////////////////////////////////////////////////
	/// //タッチ管理
	private   bool                               m_TouchEnable     = false;                    //タッチが有効か    
	/// <summary>
	/// Invoked by AddTouchCheckCallback; CopyTo gives the copy no delegate.
	/// </summary>
	private   ViewBase2.SendTouchDelegate    m_TouchDelegate   = null;                             

	private   eTouchState          m_TouchState      = eTouchState.NONE;                        //タッチ状態
	private   Rect                 m_TouchRect       = new Rect();                              //タッチ時の座標
	/// <summary>
	/// Frames a press may stay in TOUCH. Starting from 0, the 16th UpdateTouch call in TOUCH raises
	/// the count to 16, which exceeds 15 and switches the state to LONG_TOUCH.
	/// </summary>
	const     int                  TOUCH_LONG_TIME   = 15;
	/// <summary>
	/// The count is incremented before this check, so a press that started at 0 is always at least
	/// 1 on release.
	/// </summary>
	const     int                  TOUCH_SHORT_TIME  = 1;
	/// <summary>
	/// A non-negative value counts frames held in TOUCH. -1 marks the switch into MOVE, and after
	/// that the value is decremented to no lower than -10 while moving.
	/// </summary>
	private   int                  m_TouchCount      = 0;                                       //タッチしているフレーム数
	/// <summary>
	/// Stays -1 until AddTouchCheckCallback stores the priority it is given.
	/// </summary>
	private   int                  m_TouchPriority   = -1;                                       //タッチ優先度

	/// //////////////////////////////////////////////

	public ViewBase2(ViewTemplateItem.ViewType a_viewtype){
		viewtype=a_viewtype;
	}
	/// <summary>
	/// True for both ABSOLUTEVIEW and SCROLLVIEW, so a scroll view also counts as absolute.
	/// </summary>
	public bool IsAbsoluteView(){
		if(viewtype==ViewTemplateItem.ViewType.ABSOLUTEVIEW ||
		   viewtype==ViewTemplateItem.ViewType.SCROLLVIEW){
			return true;
		}
		return false;
	}
	public bool IsTextView(){
		if(viewtype==ViewTemplateItem.ViewType.TEXTVIEW ||
			viewtype==ViewTemplateItem.ViewType.EDITTEXTVIEW){
			return true;
		}
		return false;
	}
	/// <summary>
	/// BUTTONVIEW counts as an image view here as well as in IsButtonView.
	/// </summary>
	public bool IsImageView(){
		if(viewtype==ViewTemplateItem.ViewType.IMAGEVIEW ||
			viewtype==ViewTemplateItem.ViewType.BUTTONVIEW){
			return true;
		}
		return false;
	}
		public bool IsButtonView(){
		if(viewtype==ViewTemplateItem.ViewType.BUTTONVIEW){
			return true;
		}
		return false;
	}
		public bool IsScrollView(){
		if(viewtype==ViewTemplateItem.ViewType.SCROLLVIEW){
			return true;
		}
		return false;
	}
	protected bool Enable
	{
		get{ return m_Enable;}
	}
	
	public string ID
	{
		get { return m_ID; }
		set { m_ID = value; }
	}
	
	public ViewBase2 Parent
	{
		get { return m_Parent; }
		set { m_Parent = value; }
	}
	
	public bool DrawOverFg
	{
		get { return m_DrawOverFg; }
		set { m_DrawOverFg = value; }
	}

	public bool DrawMaskFg
	{
		get { return m_DrawMaskFg; }
		set { m_DrawMaskFg = value; }
	}

	public eDrawMode DrawMode
	{
		get { return m_DrawMode; }
		set { m_DrawMode = value; }
	}
	
	public eAlignH AlignH
	{
		get { return m_AlignH; }
		set { m_AlignH = value; }
	}
	
	public eAlignV AlignV
	{
		get { return m_AlignV; }
		set { m_AlignV = value; }
	}


	//変更地を取得する
	public ViewAnimation ViewAnimation
	{
		get { return m_ViewAnimation; }
		protected set { m_ViewAnimation = value; }
	}
	
	public ViewTransformData ViewTransformData
	{
		get { return m_ViewTransformData; }
		protected set { m_ViewTransformData = value; }
	}
	
	//////////////////////////////////////////////////////////
	//viewbaseの計算元になる変数
	public virtual float BaseX
	{
		get { return ViewTransformData.X; }
		set { ViewTransformData.X = value; }
	}

	public virtual float BaseY
	{
		get { return ViewTransformData.Y; }
		set { ViewTransformData.Y = value; }
	}

	/// <summary>
	/// A negative stored width means the view inherits its width. The getter walks up the parents
	/// until one has a non-negative width, and falls back to AppEnv.BaseWidth at the root. Example:
	/// child -1, parent -1, root 320 gives 320; a lone view with -1 gets AppEnv.BaseWidth.
	/// </summary>
	public virtual float BaseW
	{
		get 
		{ 
			//virtual handledWidthがマイナスの時は親クラスがあれば親クラスのBaseWを見る
			//なければAppEnv.BaseWidthを利用する
			if(ViewTransformData.Width<0.0f){
				if(Parent!=null){
					return Parent.BaseW;
				}else{
					return AppEnv.BaseWidth;
				}
			}
			return ViewTransformData.Width; 
		}
		set { ViewTransformData.Width = value; }	
	}

	/// <summary>
	/// Same inheritance rule as BaseW, applied to height and AppEnv.BaseHeight.
	/// </summary>
	public virtual float BaseH
	{
		get 
		{ 
			//virtual handledWidthがマイナスの時は親クラスがあれば親クラスのBaseHを見る
			//なければAppEnv.BaseHeightを利用する
			if(ViewTransformData.Height<0.0f){
				if(Parent!=null){
					return Parent.BaseH;
				}else{
					return AppEnv.BaseHeight;
				}
			}
			return ViewTransformData.Height; 
		}
		set { ViewTransformData.Height = value; }	
	}
	
	public float BaseScaleX
	{
		get { return ViewTransformData.ScaleX; }
		set { ViewTransformData.ScaleX = value; }
	}
	
	public float BaseScaleY
	{
		get { return ViewTransformData.ScaleY; }
		set { ViewTransformData.ScaleY = value; }
	}
	
	public float BaseRot
	{
		get { return ViewTransformData.Rot; }
		set { ViewTransformData.Rot = value; }
	}
	
	public Color BaseCol
	{
		get { return ViewTransformData.Col; }
		set { ViewTransformData.Col = value; }
	}
	
	
	/////////////////////////////////////////////////////////////////////////////
	//位置、PosOffset
	public Rect OffsetPos
	{
		get { return m_OffsetPos; }
		set { m_OffsetPos = value; }
	}
	
	/// <summary>
	/// Rect is a struct, so these setters change the field in place. Width and height offsets are
	/// added to BaseW and BaseH when sizing the draw rectangle, not to the position.
	/// </summary>
	public float OffsetPosX
	{ 
		get { return m_OffsetPos.x; }
		set { m_OffsetPos.x = value; }
	}
	
	public float OffsetPosY
	{ 
		get { return m_OffsetPos.y; }
		set { m_OffsetPos.y = value; }
	}
	
	public float OffsetPosW
	{ 
		get { return m_OffsetPos.width; }
		set { m_OffsetPos.width = value; }
	}
	
	public float OffsetPosH
	{ 
		get { return m_OffsetPos.height; }
		set { m_OffsetPos.height = value; }
	}
	
	public Vector2 OffsetScale
	{
		get { return m_OffsetScale; }
		set { m_OffsetScale = value; }
	}

	public float OffsetScaleX
	{
		get { return m_OffsetScale.x; }
		set { m_OffsetScale.x = value; }
	}

	public float OffsetScaleY
	{
		get { return m_OffsetScale.y; }
		set { m_OffsetScale.y = value; }
	}

	public Color OffsetColor
	{
		get { return m_OffsetColor; }
		set { m_OffsetColor = value; }
	}
	
	//親の色情報を受けて変化するかどうか
	public bool TranceColorFlag
	{
		get { return m_TranceColorFlag; }
		set { m_TranceColorFlag = value; }
	}


	/////////////////////////////////////////////////////////////////
	//計算値　計算値のP値情報
	
	public Matrix23 DrawMtx
	{
		get { return m_DrawMtx; }
		protected set { m_DrawMtx = value; }
	}

	/// <summary>
	/// Translation part of the draw matrix; Update copies it into the origin of DrawRect.
	/// </summary>
	public float DrawMtxPosX
	{
		get { return m_DrawMtx._02; }
		protected set { m_DrawMtx._02 = value; }
	}

	public float DrawMtxPosY
	{
		get { return m_DrawMtx._12; }
		protected set { m_DrawMtx._12 = value; }
	}
	
	public float DrawMtxScaleX
	{
		get { return m_DrawMtx._00; }
		protected set { m_DrawMtx._00 = value; }
	}
	
	public float DrawMtxScaleY
	{
		get { return m_DrawMtx._11; }
		protected set { m_DrawMtx._11 = value; }
	}
	
	public Matrix23 MaskMtx
	{
		get { return m_MaskMtx; }
		protected set { m_MaskMtx = value; }
	}
	
	public float MaskMtxPosX
	{
		get { return m_MaskMtx._02; }
		protected set { m_MaskMtx._02 = value; }
	}
	
	public float MaskMtxPosY
	{
		get { return m_MaskMtx._12; }
		protected set { m_MaskMtx._12 = value; }
	}
	
	/// <summary>
	/// Only a getter exists; the scale entries of the mask matrix come from the copy of DrawMtx
	/// made in Update.
	/// </summary>
	public float MaskMtxScaleX
	{
		get { return m_MaskMtx._00; }
	}
		
	public float MaskMtxScaleY
	{
		get { return m_MaskMtx._11; }
	}

	public Color DrawCol
	{ 
		get { return m_DrawCol; }
		protected set { m_DrawCol=value; }
	}
	
	
	public Render2DManager.eLayer DrawLayer
	{ 
		get { return m_DrawLayer; }
		set { m_DrawLayer=value; }
	}
	
	public Render2D.SpriteGroupType DrawGroup
	{ 
		get { return m_DrawGroup; }
		set { m_DrawGroup=value; }
	}

	public Rect DrawRect
	{
		get { return m_DrawRect; }
		protected set { m_DrawRect=value; }
	}

	public Rect MaskRect
	{
		get { return m_MaskRect; }
		protected set { m_MaskRect=value; }
	}
	
	/// <summary>
	/// Hit testing uses the clipped mask rectangle, so parts of the view cut off by the parent's
	/// mask do not respond to touches.
	/// </summary>
	public Rect HitRect
	{
		get { return m_MaskRect; }
	}
	
	//タッチチェックデリゲート
	public ViewBase2.SendTouchDelegate TouchDelegate
	{
		get { return m_TouchDelegate; }
	}

	public bool TouchEnable
	{
		get { return m_TouchEnable; }
	}
	
	/// <summary>
	/// Only NONE and MOUSE_OVER count as inactive; every other state, including NOACTIVE_TOUCH_UP,
	/// counts as active.
	/// </summary>
	public bool IsTouchActive
	{
		get { return (TouchState != eTouchState.NONE &&	TouchState != eTouchState.MOUSE_OVER); }
	}

	public eTouchState TouchState
	{
		get { return m_TouchState; }
		set { m_TouchState = value; }
	}

	public float TouchPosX
	{
		get { return m_TouchRect.x; }
		set { m_TouchRect.x = value; }
	}

	public float TouchPosY
	{
		get { return m_TouchRect.y; }
		set { m_TouchRect.y = value; }
	}

	public int TouchCount
	{
		get { return m_TouchCount; }
		set { m_TouchCount = value; }
	}

	public int TouchPriority
	{
		get { return m_TouchPriority; }
		set { m_TouchPriority = value; }
	}

	/// <summary>
	/// True only while the count holds the -1 set on entering MOVE; the first UpdateTouch call in
	/// MOVE lowers it to -2.
	/// </summary>
	public bool TouchFirstMove
	{
		get { return TouchCount == -1; }
	}

	public bool IsOutScreen
	{
		get { return m_OutScreenFg; }
		protected set { m_OutScreenFg = value; }
	}

	bool m_AnimePlayFg  = false;

	public bool IsPlayAnime
	{
		get { return m_AnimePlayFg; }
		protected set { m_AnimePlayFg = value; }
	}

	/// <summary>
	/// Follows Parent links to the top; a view with no parent returns itself.
	/// </summary>
	public ViewBase2 RootParent
	{
		get 
		{
			ViewBase2 _root = this;
			for(ViewBase2 view = this.Parent;view != null; view = view.Parent)
			{
				_root = view;
			}
			return _root;
		}
	}

	/// //////////////////////////////////////////////////////////////////////
	public virtual void Destroy()
	{
		// Besides dropping references, this disables the view, so later Update calls return right
		// after the animation step.
		m_ViewAnimation=null;
		m_ViewTransformData=null;
		
		m_Parent = null;
		m_Enable = false;
	}

	//データを初期化する
	public virtual void Clear()
	{}
	
	/// <summary>
	/// Copies this view's state into an existing view whose animation and transform objects must
	/// already exist. The copy is detached, has no touch delegate, and has its out-of-screen and
	/// anime-playing flags cleared. viewtype and the color-inheritance flag keep the target's own
	/// values.
	/// </summary>
	public virtual bool CopyTo(ViewBase2 view)
	{
		ViewAnimation.CopyTo(view.ViewAnimation);
		ViewTransformData.CopyTo(view.ViewTransformData);
		
		view.m_Enable = m_Enable;
		view.m_ID = m_ID;
		// The copy belongs to no tree until a caller assigns Parent.
		view.m_Parent = null;

		view.m_DrawOverFg = m_DrawOverFg;
		view.m_DrawMaskFg = m_DrawMaskFg;

		view.m_DrawMode = m_DrawMode;
		view.m_AlignH = m_AlignH;
		view.m_AlignV = m_AlignV;
		view.m_OffsetPos = m_OffsetPos;
		view.m_OffsetScale = m_OffsetScale;
		view.m_OffsetColor = m_OffsetColor;

		view.m_DrawMtx  = m_DrawMtx;
		view.m_MaskMtx  = m_MaskMtx;

		view.m_DrawRect = m_DrawRect;
		view.m_MaskRect = m_MaskRect;
		view.m_DrawCol = m_DrawCol;
		view.m_DrawLayer = m_DrawLayer;
		view.m_DrawGroup = m_DrawGroup;
		view.m_OutScreenFg = false;
		view.m_AnimePlayFg = false;
		
		view.m_TouchEnable = m_TouchEnable;
		view.m_TouchDelegate = null;


		view.m_TouchState = m_TouchState;
		view.m_TouchRect = m_TouchRect;
		view.m_TouchCount = m_TouchCount;
		view.m_TouchPriority = m_TouchPriority;
		return true;
	}
	
	/// <summary>
	/// The result is a plain ViewBase2 of type NONE, so all of its Is*View predicates return false.
	/// </summary>
	public virtual ViewBase2 DeepClone()
	{
		ViewBase2 view = new ViewBase2(ViewTemplateItem.ViewType.NONE);
		CopyTo(view);
		
		return view;
	}
	
	public delegate void SendTouchDelegate(ViewBase2 view);

	//計算値が計算
	private Vector2 m_LocalPos   = new Vector2(0.0f,0.0f);
	/// <summary>
	/// Scratch values that every Update overwrites before use.
	/// </summary>
	private Vector2 m_LocalScale = new Vector2(0.0f,0.0f);
	private Matrix23 m_LocalMtx = new Matrix23(0.0f);

	/// <summary>
	/// Runs once per frame with the parent's accumulated matrix and color. dt advances the
	/// animation. procDisenable skips layout while still letting the animation advance.
	/// touchDisenable and sleepflg are not read here.
	/// </summary>
	public virtual void Update(ref Matrix23 a_ref_parentMtx,
	                           ref Color    a_ref_parentCol,
	                           float        dt,
	                           bool         procDisenable=false,
	                           bool         touchDisenable=false,
		bool sleepflg=false)
	{
		// Reset each frame and set again only while an animation is running. The parent is also
		// marked, but the parent's own Update clears that flag at its start, so the mark lasts
		// until the parent next updates.
		IsPlayAnime = false;
		
		// Runs before the enable check, so a hidden view's animation still advances and writes
		// into its transform data.
		if(ViewAnimation.IsAnimEnd == false)
		{
			ViewAnimation.Update(dt);
			ViewAnimation.GetAnimTransform(ViewTransformData);
			IsPlayAnime = true;
			if(Parent != null)
				Parent.IsPlayAnime = true;
		}


		if(procDisenable || Enable == false){ return; }

		//ローカルでの正規化Matrixを作る
		m_LocalPos.x   = ViewTransformData.Pos.x   + OffsetPosX;
		m_LocalPos.y   = ViewTransformData.Pos.y   + OffsetPosY;
		m_LocalScale.x = ViewTransformData.Scale.x * OffsetScaleX;
		m_LocalScale.y = ViewTransformData.Scale.y * OffsetScaleY;
		
		// Local matrix from position plus offset, rotation, and scale times offset scale. Example:
		// pos (10,20) with offset (5,0) gives (15,20), and scale (2,1) with offset scale (0.5,1)
		// gives (1,1).
		m_LocalMtx.Identity();
		m_LocalMtx.TransRotScale(ref m_LocalPos,ViewTransformData.Rot,ref m_LocalScale);
		
		//現在のmtxを計算
		Matrix23.Multiply(out m_DrawMtx,ref a_ref_parentMtx,ref m_LocalMtx);

		// Parent color times own color times offset color, so a half-alpha parent halves this
		// view's alpha.
		if(this.TranceColorFlag==true){
			DrawCol    = a_ref_parentCol*(ViewTransformData.Col*OffsetColor);
		}else{
			DrawCol    = ViewTransformData.Col*OffsetColor;
		}

		//描画範囲を求める
		m_DrawRect.x      = DrawMtxPosX;
		m_DrawRect.y      = DrawMtxPosY;
		// Size includes the size offsets and is scaled by the matrix scale entries. Example: BaseW
		// 100, OffsetPosW 20, scale 0.5 gives a width of 60. A negative scale gives a negative
		// width, which later marks the view out of screen.
		m_DrawRect.width  = (BaseW + OffsetPosW) * DrawMtxScaleX;
		m_DrawRect.height = (BaseH + OffsetPosH) * DrawMtxScaleY;

		//クリッピング範囲描画
		m_MaskRect = m_DrawRect;
		// Without masking or a parent, the mask equals the draw area.
		m_MaskMtx  = m_DrawMtx;

		//サイズがへんだったらダミーにする
		if(m_DrawMaskFg && Parent != null)
		{
			//親クリッピング範囲の制御

			if(m_DrawRect.xMin < Parent.MaskRect.xMin)
			{
				// Left edge. A view entirely left of the parent's mask gets zero width. Otherwise
				// setting xMin keeps xMax and shrinks the width, and the mask matrix translation
				// moves to match. Example: parent xMin 100, child 80 to 150, gives a mask of 100
				// to 150 with MaskMtxPosX 100.
				if(m_DrawRect.xMax < Parent.MaskRect.xMin)
				{
					m_MaskRect.width = 0;
				}
				else
				{
					m_MaskRect.xMin = Parent.MaskRect.xMin;
					MaskMtxPosX     = m_MaskRect.xMin;
				}
			}

			// Right edge. Only xMax moves, so the mask matrix translation stays put. Example:
			// parent xMax 200, child 150 to 250, gives a mask of 150 to 200.
			if(m_DrawRect.xMax > Parent.MaskRect.xMax)
			{
				if(m_DrawRect.xMin > Parent.MaskRect.xMax)
				{
					m_MaskRect.width = 0;
				}
				else
				{
					m_MaskRect.xMax = Parent.MaskRect.xMax;
				}
			}

			// Top edge, handled like the left edge, with the Y translation of the mask matrix
			// moved to the new yMin.
			if(m_DrawRect.yMin < Parent.MaskRect.yMin)
			{
				if(m_DrawRect.yMax < Parent.MaskRect.yMin)
				{
					m_MaskRect.height = 0;
				}
				else
				{
					m_MaskRect.yMin = Parent.MaskRect.yMin;
					MaskMtxPosY     = m_MaskRect.yMin;
				}
			}

			// Bottom edge, handled like the right edge; only yMax changes.
			if(m_DrawRect.yMax > Parent.MaskRect.yMax)
			{
				if(m_DrawRect.yMin > Parent.MaskRect.yMax)
				{
					m_MaskRect.height = 0;
				}
				else
				{
					m_MaskRect.yMax = Parent.MaskRect.yMax;
				}
			}
		}

		// Zero or negative width or height from clipping or scaling marks the view out of screen.
		m_OutScreenFg = false;
		if(MaskRect.size.x <= 0.0f ||  MaskRect.size.y <= 0.0f)
		{
			m_OutScreenFg = true;
		}

		// Forces the view to count as on screen whatever its mask size, so it stays hit-testable
		// and touchable.
		if(DrawOverFg==true){
			m_OutScreenFg=false;//画面内とみなす
		}

	}

	/// <summary>
	/// Empty hooks for subclasses; nothing here draws.
	/// </summary>
	public virtual void Draw(bool disenable=false)
	{}

	public virtual void GUIDraw(bool disenable=false)
	{}


	public virtual void OnGUI()
	{}


	/// //////////////////////////////////////////////////////////////////////
	public virtual void SetBrendType(eBlendType type)
	{
	}
	
	/// <summary>
	/// Same flag that Enable reads, so hiding also stops layout, hit checks and touch callbacks.
	/// </summary>
	public virtual void SetDisp(bool enable)
	{
		m_Enable = enable;
	}
	
	public virtual bool IsDisp()
	{
		return m_Enable;
	}
	
	//アニメーション更新用のデータをセットする
	public virtual void InitAnimeData()
	{
		// Records the current transform as the animation's starting point.
		IsPlayAnime = false;
		ViewAnimation.SetBase(ViewTransformData);
	}
	
	/// <summary>
	/// Snapshots the current transform into the animation's Base, copies data into Target and
	/// starts a run of the given time. Update then writes the animation's transform back each frame
	/// until IsAnimEnd.
	/// </summary>
	public virtual void SetAnimeData(ViewTransformData data, float time)
	{
		ViewTransformData.CopyTo(ViewAnimation.Base);
		data.CopyTo(ViewAnimation.Target);
		
		ViewAnimation.AnimStart(time);
		IsPlayAnime = true;
	}
	
	public virtual void SetAnimeView(ViewBase2 targetView, float time)
	{
		SetAnimeData(targetView.ViewTransformData, time);
	}
	
	//ヒットチェック 　ビュー用のRectに対する丸められた範囲 
	public virtual bool IsHitCheck(float x, float y)
	{
		//有効かつ画面外じゃない時だけ呼ばれる

		if(Enable == true && IsOutScreen == false)
		{
			// Comparisons are strict, so points on an edge miss. Example: with HitRect 0 to 100, x
			// = 100 is not a hit; a zero-width rectangle never hits.
			if(HitRect.xMin < x)
			{
				if(HitRect.xMax > x)
				{
					if(HitRect.yMin < y)
					{
						if(HitRect.yMax > y)
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	/// //////////////////////////////////////////////////
	//タッチ関係
	//タッチ領域の設定。親が設定されてタッチされていたらなら設定
	public virtual void SetTouchCheck(bool enable)
	{
		m_TouchEnable = enable;
	}
	
	public virtual void SetTouchDelegate(ViewBase2.SendTouchDelegate cb)
	{
		m_TouchDelegate = cb;
	}

	/// <summary>
	/// Stores the priority and calls the delegate with this view only when it is enabled, touchable
	/// and on screen; otherwise TouchPriority keeps its previous value.
	/// </summary>
	public virtual void AddTouchCheckCallback(int priority)
	{
		if(Enable == true && TouchEnable == true)
		{
			if(IsOutScreen == false)
			{
				TouchPriority = priority;
				if(TouchDelegate != null)
					TouchDelegate(this);
			}
		}
	}



	//TouchChack
	public enum eTouchResult
	{
		/// <summary>
		/// UpdateTouch as written always returns NEXT.
		/// </summary>
		FINISH,
		NEXT
	}

	public enum eTouchState
	{
		NONE,
		MOUSE_OVER,
		TOUCH,
		TOUCH_UP,
		LONG_TOUCH,
		LONG_TOUCH_UP,
		MOVE,
		NOACTIVE_TOUCH_UP,

		NUM
	}

	//タッチ状態動作切換
	public virtual eTouchResult UpdateTouch(MyTouchInfo info,bool active)
	{
		
		//タッチ実行権なければ初期化して抜ける
		if(TouchEnable == false || active == true)
		{
			// Touch being disabled or a true active argument resets the state to NONE and skips
			// every check this call.
			TouchState = eTouchState.NONE;
			return eTouchResult.NEXT;
		}
		
		switch(TouchState)
		{
		case eTouchState.NONE:
		case eTouchState.MOUSE_OVER:
		case eTouchState.TOUCH_UP:
		case eTouchState.LONG_TOUCH_UP:
			// Idle and just-released states fall back to NONE first, so TOUCH_UP and LONG_TOUCH_UP
			// last exactly one call. On a hit, BEGAN starts TOUCH with the position recorded and
			// the count at 0, no touch gives MOUSE_OVER, and ENDED gives NOACTIVE_TOUCH_UP. Any
			// other input leaves NONE.
			TouchState = eTouchState.NONE;
			if(IsHitCheck(info.x,info.y) == true)
			{
				//タッチ判定
				if(info.state == global::eTouchState.BEGAN)
				{
					TouchState = eTouchState.TOUCH;
					TouchPosX  = info.x;
					TouchPosY  = info.y;
					TouchCount = 0;
				}
				else if(info.state == global::eTouchState.NONE)
				{
					TouchState = ViewBase2.eTouchState.MOUSE_OVER;
					
				}
				else
				{
					//入った所でまちがっていることがあるのでありえない状態
					if(info.state == global::eTouchState.ENDED)
					{
						TouchState = ViewBase2.eTouchState.NOACTIVE_TOUCH_UP;
					}
				}
			}
			
			break;
			
		case eTouchState.TOUCH:
			if(TouchCount >= 0 && TouchCount <= TOUCH_LONG_TIME)
			{
				// Counts frames held, capped at 16 once the long-press limit is passed.
				TouchCount++;
			}
			
			if(TouchCount > TOUCH_LONG_TIME)
			{
				TouchState = ViewBase2.eTouchState.LONG_TOUCH;
			}
			else
			{
				// Any movement before the long-press limit turns the press into MOVE and sets the
				// count to -1 for TouchFirstMove.
				if(info.state == global::eTouchState.MOVED)
				{
					TouchState = eTouchState.MOVE;
					TouchCount = -1;
				}
				else
				{
					// A release counts as TOUCH_UP only if the point still hits the view;
					// otherwise the press is dropped to NONE. Other inputs keep TOUCH.
					if(info.state == global::eTouchState.ENDED || info.state == global::eTouchState.NONE)
					{
						TouchState = ViewBase2.eTouchState.NONE;
						if(IsHitCheck(info.x,info.y) && TouchCount >= TOUCH_SHORT_TIME)
						{
							TouchState = ViewBase2.eTouchState.TOUCH_UP;
							break;
						}	
					}
					else
					{
						break;
					}
				}
			}
			break;
			
		case eTouchState.LONG_TOUCH:
			// A long press ends as LONG_TOUCH_UP inside the view and as NONE outside it; movement
			// does not cancel it.
			if(info.state == global::eTouchState.ENDED || info.state == global::eTouchState.NONE)
			{
				TouchState = ViewBase2.eTouchState.NONE;
				if(IsHitCheck(info.x,info.y))
					TouchState = ViewBase2.eTouchState.LONG_TOUCH_UP;
				
			}
			else
			{
				break;
			}
			break;
			
		case eTouchState.MOVE:
			// Counts moving frames downward from -1 and stops at -10.
			if(TouchCount < 0 && TouchCount > -10)
			{
				this.TouchCount--;
			}

			// Releasing after a move still reports TOUCH_UP when the point is inside the view.
			if(info.state == global::eTouchState.ENDED || info.state == global::eTouchState.NONE)
			{
				TouchState = ViewBase2.eTouchState.NONE;
				if(IsHitCheck(info.x,info.y))
				{
					TouchState = ViewBase2.eTouchState.TOUCH_UP;
				}
			}
			else
			{
				break;
			}
			
			break;
			
			
		default:
			// Reached by NOACTIVE_TOUCH_UP and NUM, which therefore last one call.
			TouchState = ViewBase2.eTouchState.NONE;
			break;
		}

		return eTouchResult.NEXT;
	}



	//key
	public bool Compare(ViewBase2 view)
	{
		// Reference identity; two views with equal contents but distinct instances compare false.
		return this == view;
	}
}
