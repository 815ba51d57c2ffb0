/*
 * Scrolls its children vertically. Added views go into an inner layout whose Y is set to minus the
 * scroll position on each Update. Drag input and SetTargetY only move a clamped target, and Update
 * eases the position toward it by m_Rate per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 縦スクロールするLayout（旧レイアウト用）
/// 子ビューは中身のLayoutに入り、ScrollPosY だけ上にずらして表示する
/// </summary>
public class ScrollView : AbsoluteLayout
{
	private AbsoluteLayout	m_Content		= new AbsoluteLayout();	// スクロールする中身
	private float			m_ContentHeight	= 0.0f;					// 中身の高さ
	private float			m_ScrollPosY	= 0.0f;					// 現在のスクロール位置
	private float			m_TargetY		= 0.0f;					// 目標のスクロール位置
	private float			m_Rate			= 1.0f;					// 1フレームで目標に近づく割合
	private float			m_TouchY		= 0.0f;					// タッチ開始位置
	private float			m_TouchScrollY	= 0.0f;					// タッチ開始時のスクロール位置

	public ScrollView() : base()
	{
		// 中身は画面外でも子を更新・描画させる
		m_Content.IsChildScreenCheck = false;
		// base.AddView is used because the overridden AddView would try to add the content layout
		// to itself.
		base.AddView( m_Content );
	}

	public float ContentHeight
	{
		get { return m_ContentHeight; }
		set { m_ContentHeight = value; }
	}

	public float ScrollPosY
	{
		get { return m_ScrollPosY; }
	}

	public override void AddView( ViewBase child )
	{
		m_Content.AddView( child );
	}

	/// <summary>
	/// スクロールの目標位置をセットする
	/// rate は1フレームで目標に近づく割合（1で即時）、relative なら現在の目標からの移動量
	/// </summary>
	public void SetTargetY( float y, float rate, bool relative )
	{
		// The upper limit is content height minus view height, floored at 0; content 1000 in a
		// 400-high view clamps to 0..600.
		m_TargetY	= Mathf.Clamp( relative ? m_TargetY + y : y, 0.0f, Mathf.Max( 0.0f, m_ContentHeight - Height ) );
		m_Rate		= rate;
	}

	/// <summary>
	/// ドラッグ開始
	/// </summary>
	public void SetTouchData( float x, float y )
	{
		m_TouchY		= y;
		m_TouchScrollY	= m_ScrollPosY;
	}

	/// <summary>
	/// ドラッグ中
	/// </summary>
	public void SetTouchMoveData( float x, float y )
	{
		// Starting at scroll 100 with the touch at y 500, a move to y 450 gives a target of 150,
		// applied at once with rate 1.
		SetTargetY( m_TouchScrollY + ( m_TouchY - y ), 1.0f, false );
	}

	public override void Update( ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol )
	{
		base.Update( ref a_ref_parentMat, ref a_ref_parentCol );

		// With rate 0.25, moving from 0 toward 100, the position goes 25, 43.75, 57.8 and so on.
		m_ScrollPosY += ( m_TargetY - m_ScrollPosY ) * m_Rate;
		m_Content.Y = -m_ScrollPosY;
	}
}
