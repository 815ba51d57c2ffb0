/*
 * Base node of a view tree. It holds a view's local position, size, scale, rotation and color, and
 * on each Update it combines them with the parent's matrix and color into the current matrix and
 * color. Drawing, hit tests, masks and the off-screen flag all read those current values.
 * Animation goes through the owned ViewAnimation. InitAnimation captures the transform as both
 * start and target, SetTargetTransform or SetAnimationFromLayout sets the goal, and StartAnim
 * starts the clock. UpdateAnim then writes each blended value back into the transform, which the
 * next Update turns into screen values.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/******************************************************************************
 * class
 ******************************************************************************/
/// <summary>
/// Viewの基底クラス（旧レイアウト用）
/// 位置・サイズ・拡大・回転・色は m_transformData、アニメーションは viewAnimation が持ち、
/// Update で親の行列・色と掛け合わせて m_CurrentMtx / m_CurrentColor を作る
/// </summary>
public class ViewBase
{
	/// <summary>
	/// 描画方法
	/// </summary>
	public enum EDrawMode
	{
		d3,		// スプライト（3D空間）で描画
		gui,	// GUIで描画
		sprite,	// 文字をスプライトで描画
	}

	/******************************************************************************
	 * メンバー
	 ******************************************************************************/
	protected ViewTransformData	m_transformData	= new ViewTransformData();	// 自身の座標遷移情報
	protected ViewAnimation		viewAnimation	= new ViewAnimation();		// アニメーション

	/// <summary>
	/// Keeps its Matrix23(0.0f) value until the first Update, so Layout values read before then
	/// come from that matrix.
	/// </summary>
	protected Matrix23			m_CurrentMtx	= new Matrix23(0.0f);		// 親と掛け合わせた行列
	protected Color				m_CurrentColor	= Color.white;				// 親と掛け合わせた色

	/// <summary>
	/// This tint is never written by animation, so it survives animations that overwrite the
	/// transform color.
	/// </summary>
	private Color				m_Color			= Color.white;				// デフォルト色
	private bool				m_Enabled		= true;
	private string				m_ID			= string.Empty;
	private ViewBase			m_Parent		= null;
	private EDrawMode			m_DrawMode		= EDrawMode.d3;
	private bool				m_IsOutScreen	= false;

	private Matrix23			m_LocalMtx		= new Matrix23(0.0f);

	protected bool				m_IsMask		= false;					// マスクをかけるか
	protected Rect				m_MaskRect		= new Rect();				// マスク範囲（レイアウト座標）

	/******************************************************************************
	 * アクセス
	 ******************************************************************************/
	public bool enabled
	{
		get { return m_Enabled; }
		set { m_Enabled = value; }
	}

	public string ID
	{
		get { return m_ID; }
		set { m_ID = value; }
	}

	public ViewBase Parent
	{
		get { return m_Parent; }
		set { m_Parent = value; }
	}

	public EDrawMode DrawMode
	{
		get { return m_DrawMode; }
		set { m_DrawMode = value; }
	}

	/// <summary>
	/// 画面外にいるか（Update で更新）
	/// </summary>
	public bool IsOutScreen
	{
		get { return m_IsOutScreen; }
	}

	public float X
	{
		get { return m_transformData.X; }
		set { m_transformData.X = value; }
	}

	public float Y
	{
		get { return m_transformData.Y; }
		set { m_transformData.Y = value; }
	}

	public float Width
	{
		get { return m_transformData.Width; }
		set { m_transformData.Width = value; }
	}

	public float Height
	{
		get { return m_transformData.Height; }
		set { m_transformData.Height = value; }
	}

	public float ScaleX
	{
		get { return m_transformData.ScaleX; }
		set { m_transformData.ScaleX = value; }
	}

	public float ScaleY
	{
		get { return m_transformData.ScaleY; }
		set { m_transformData.ScaleY = value; }
	}

	/// <summary>
	/// 画面上の位置・サイズ（Update で計算された値）
	/// </summary>
	public float LayoutX		{ get { return m_CurrentMtx._02; } }
	public float LayoutY		{ get { return m_CurrentMtx._12; } }
	/// <summary>
	/// Width scaled by the matrix's _00 entry. Example: Width 100 with _00 = 2 gives 200. A
	/// negative scale gives a negative width, which GetLayoutRect normalizes.
	/// </summary>
	public float LayoutWidth	{ get { return Width * m_CurrentMtx._00; } }
	public float LayoutHeight	{ get { return Height * m_CurrentMtx._11; } }

	public Matrix23 CurrentMtx
	{
		get { return m_CurrentMtx; }
	}

	public bool IsMask
	{
		get { return m_IsMask; }
		set { m_IsMask = value; }
	}

	/// <summary>
	/// デフォルト色（座標遷移の色に掛ける）
	/// </summary>
	public Color Col
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	/// <summary>
	/// 座標遷移（アニメーション）の色
	/// </summary>
	public Color col
	{
		get { return m_transformData.Col; }
		set { m_transformData.Col = value; }
	}

	/// <summary>
	/// 親と掛け合わせた現在の色
	/// </summary>
	public Color currentCol
	{
		get { return m_CurrentColor; }
	}

	/******************************************************************************
	 * メソッド
	 ******************************************************************************/
	public virtual void Clear()
	{
	}

	public virtual void Destroy()
	{
	}

	/// <summary>
	/// XMLの共通設定を読み込む
	/// </summary>
	public virtual void ReadTemplate( ViewTemplateItem item )
	{
		// Sets the transform color col, not the tint Col, so animations can change it later.
		ID		= item.id;
		X		= item.layout_x;
		Y		= item.layout_y;
		Width	= item.layout_width;
		Height	= item.layout_height;
		ScaleX	= item.scale_x;
		ScaleY	= item.scale_y;
		col		= item.color;
	}

	/// <summary>
	/// マスク範囲をセットする（レイアウト座標）
	/// </summary>
	public void SetMaskRect( Rect rect )
	{
		m_MaskRect = rect;
	}

	/// <summary>
	/// 指定したViewの画面上の範囲をマスクにする
	/// </summary>
	public void SetMaskFromView( ViewBase view )
	{
		// Reads the other view's last computed layout, so that view's Update should already have
		// run this frame.
		m_MaskRect.Set( view.LayoutX, view.LayoutY, view.LayoutWidth, view.LayoutHeight );
	}

	/// <summary>
	/// 親の行列・色から自身の行列・色を計算する
	/// </summary>
	public virtual void Update(ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol)
	{
		Vector2 pos		= m_transformData.Pos;
		Vector2 scale	= m_transformData.Scale;
		// The local matrix is rebuilt from the transform every call and then combined with the
		// parent's. The result feeds the Layout values and hit tests.
		m_LocalMtx.TransRotScale(ref pos, m_transformData.Rot, ref scale);
		Matrix23.Multiply(out m_CurrentMtx, ref a_ref_parentMat, ref m_LocalMtx);

		// Multiplies the three colors channel by channel. Example: parent alpha 0.5, transform
		// alpha 1 and tint alpha 0.5 give 0.25.
		m_CurrentColor = a_ref_parentCol * (m_transformData.Col * m_Color);

		//画面外チェック
		Rect rect = GetLayoutRect();
		// The view is off screen only when its whole rectangle lies past one edge of the
		// 0..BaseWidth by 0..BaseHeight area. A rectangle touching an edge still counts as on
		// screen.
		m_IsOutScreen = ( rect.xMax < 0.0f || rect.yMax < 0.0f || rect.xMin > AppEnv.BaseWidth || rect.yMin > AppEnv.BaseHeight );
	}

	/// <summary>
	/// 画面上の矩形（拡大がマイナスでも min～max になる）
	/// </summary>
	private Rect GetLayoutRect()
	{
		// Example: LayoutX 100 with LayoutWidth -40 gives x 60 and width 40, so flipped views
		// still get a positive-size rectangle.
		float x0 = Mathf.Min(LayoutX, LayoutX + LayoutWidth);
		float y0 = Mathf.Min(LayoutY, LayoutY + LayoutHeight);
		return new Rect(x0, y0, Mathf.Abs(LayoutWidth), Mathf.Abs(LayoutHeight));
	}

	public virtual void Draw()
	{
	}

	public virtual void GUIDraw()
	{
	}

	/// <summary>
	/// 画面上の矩形との当たり判定
	/// </summary>
	public virtual bool LayoutHitCheck(float x, float y)
	{
		Rect rect = GetLayoutRect();
		// Edges are inclusive, so a point exactly on the border hits.
		return ( rect.xMin <= x && x <= rect.xMax && rect.yMin <= y && y <= rect.yMax );
	}

	/// <summary>
	/// 比較（同じインスタンスか）
	/// </summary>
	public bool Compare(ViewBase view)
	{
		return this == view;
	}

	/******************************************************************************
	 * アニメーション
	 ******************************************************************************/
	public void SetInterpolationType(ViewAnimation.InterpolationType type)
	{
		viewAnimation.interpolationType = type;
	}

	/// <summary>
	/// 現在の状態をアニメーションの開始値にする
	/// </summary>
	public void InitAnimation()
	{
		viewAnimation.SetBase(m_transformData);
	}

	public void UpdateAnim(float dt)
	{
		// The frame that ends the animation still writes back, because Update sets the end flag
		// before GetAnimTransform runs. Afterwards the transform is left untouched.
		if( viewAnimation.IsAnimEnd == false )
		{
			viewAnimation.Update(dt);
			viewAnimation.GetAnimTransform(m_transformData);
		}
	}

	public void StartAnim(float time)
	{
		viewAnimation.AnimStart(time);
	}

	public void StopAnim()
	{
		viewAnimation.AnimStop();
	}

	public bool IsAnimation()
	{
		return !viewAnimation.IsAnimEnd;
	}

	/// <summary>
	/// 目標値をセットする
	/// </summary>
	public virtual void SetTargetTransform( ViewTransformData data )
	{
		// Copies the values, so later changes to data do not affect the running animation.
		data.CopyTo(viewAnimation.Target);
	}

	/// <summary>
	/// 同じIDを持つ layout 内のViewを目標値にする
	/// </summary>
	public void SetAnimationFromLayout( Layout layout )
	{
		// Without an ID there is nothing to match. A failed lookup also leaves the target
		// unchanged.
		if( string.IsNullOrEmpty(ID) )
		{
			return;
		}

		ViewBase view = layout.FindViewFromId(ID);
		if( view != null )
		{
			ViewTransformData data = new ViewTransformData();
			// Takes the other view's own transform values, not its parent-combined ones.
			view.m_transformData.CopyTo(data);
			SetTargetTransform(data);
		}
	}

	/******************************************************************************
	 * コピー
	 ******************************************************************************/
	public virtual void CopyTo(ViewBase view)
	{
		// Copies everything except m_Parent and the local matrix. The target keeps its own Parent
		// (null for a new view), and its Update rebuilds the local matrix.
		m_transformData.CopyTo(view.m_transformData);
		viewAnimation.CopyTo(view.viewAnimation);

		view.m_CurrentMtx	= m_CurrentMtx;
		view.m_CurrentColor	= m_CurrentColor;
		view.m_Color		= m_Color;
		view.m_Enabled		= m_Enabled;
		view.m_ID			= m_ID;
		view.m_DrawMode		= m_DrawMode;
		view.m_IsOutScreen	= m_IsOutScreen;
		view.m_IsMask		= m_IsMask;
		view.m_MaskRect		= m_MaskRect;
	}

	public virtual ViewBase DeepClone()
	{
		// Always builds a plain ViewBase, so a subclass needs its own override to keep its type
		// and extra fields.
		ViewBase view = new ViewBase();
		CopyTo(view);
		return view;
	}
}
