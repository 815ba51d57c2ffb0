/*
 * Wraps an ImageView2 sprite for the older layout views, passing name, layer, group, flip and
 * blend straight through to it. The sprite's parent is an AbsoluteView2 that, when masking is on,
 * takes the mask rectangle on each Update so that the sprite is drawn against it. Update copies
 * transform, colour and visibility from this view into the sprite after the base update, and Draw
 * does nothing in GUI mode. Hit tests come from the sprite's own check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画像を表示するView（旧レイアウト用）
/// スプライト・UV・マスクの処理は ImageView2 に任せる
/// </summary>
public class ImageView : ViewBase
{
	public delegate void OnTouchDelegate( ViewBase view, MyTouchInfo info );

	public OnTouchDelegate	onTouchBeginDelegate	= null;
	public OnTouchDelegate	onTouchMoveDelegete		= null;
	public OnTouchDelegate	onTouchEndDelegete		= null;

	protected ImageView2	m_Image		= new ImageView2();		// スプライト描画
	private AbsoluteView2	m_MaskView	= new AbsoluteView2();	// マスク範囲

	public ImageView()
	{
		// Set once here, so the mask view stays the sprite's parent for the sprite's whole life.
		m_Image.Parent = m_MaskView;
	}

	public string ImageName
	{
		get { return m_Image.ImageName; }
		set { m_Image.ImageName = value; }
	}

	public Render2DManager.eLayer DrawLayer
	{
		get { return m_Image.DrawLayer; }
		set { m_Image.DrawLayer = value; }
	}

	public Render2D.SpriteGroupType DrawGroup
	{
		get { return m_Image.DrawGroup; }
		set { m_Image.DrawGroup = value; }
	}

	public override void Clear()
	{
		m_Image.Clear();
	}

	public override void Destroy()
	{
		m_Image.Clear();
	}

	public override void ReadTemplate( ViewTemplateItem item )
	{
		base.ReadTemplate( item );
		ImageName		= item.image_name;
		m_Image.FlipX	= item.flip_x;
		m_Image.FlipY	= item.flip_y;
		m_Image.SetBrendType( (ViewBase2.eBlendType)item.blend_type );
	}

	public virtual void SetTexture( UvData_And_Texture uvdata, bool must = false )
	{
		m_Image.SetTexture( uvdata, must );
	}

	public override void Update( ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol )
	{
		// The copies into the sprite below read this view's values after the base update has run.
		base.Update( ref a_ref_parentMat, ref a_ref_parentCol );

		// マスク範囲は親Viewの描画範囲として渡す
		if( m_IsMask )
		{
			m_MaskView.BaseX = m_MaskRect.x;
			m_MaskView.BaseY = m_MaskRect.y;
			m_MaskView.BaseW = m_MaskRect.width;
			m_MaskView.BaseH = m_MaskRect.height;
			Matrix23 mtx = new Matrix23( 0.0f );
			Color white = Color.white;
			// The mask view is updated with its own new matrix and white colour rather than the
			// parent values passed in here.
			m_MaskView.Update( ref mtx, ref white, 0.0f );
		}
		// Set every frame, so turning masking off also turns off the sprite's mask drawing.
		m_Image.DrawMaskFg = m_IsMask;

		m_transformData.CopyTo( m_Image.ViewTransformData );
		m_Image.OffsetColor = Col;
		m_Image.SetDisp( enabled );
		m_Image.Update( ref a_ref_parentMat, ref a_ref_parentCol, 0.0f, false, true );
	}

	public override void Draw()
	{
		if( DrawMode != EDrawMode.gui )
		{
			// True is passed when the view is disabled or off-screen.
			m_Image.Draw( !enabled || IsOutScreen );
		}
	}

	/// <summary>
	/// 範囲（マスク込み）との当たり判定のみ
	/// </summary>
	public bool IsHitOnly( float x, float y )
	{
		return m_Image.IsHitCheck( x, y );
	}

	/// <summary>
	/// タッチの当たり判定
	/// </summary>
	public virtual bool IsHit( float x, float y )
	{
		return IsHitOnly( x, y );
	}

	public override void CopyTo( ViewBase view )
	{
		base.CopyTo( view );
		ImageView work = (ImageView)view;
		work.ImageName		= ImageName;
		work.DrawLayer		= DrawLayer;
		work.DrawGroup		= DrawGroup;
		work.m_Image.FlipX	= m_Image.FlipX;
		work.m_Image.FlipY	= m_Image.FlipY;
		// The texture is copied last, with must set to true, from the source sprite's current UV
		// data.
		work.SetTexture( m_Image.UVData, true );
	}

	public override ViewBase DeepClone()
	{
		ImageView view = new ImageView();
		CopyTo( view );
		return view;
	}
}
