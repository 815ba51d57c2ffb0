/*
 * Shows a button image that switches to its push texture while in the touch state or while the
 * cursor is over it, unless push display is forbidden. SetTexture and SetPushTexture store the two
 * UV sets. Each Update picks one of them, using the one-frame state from SetStateOneFrm if set and
 * sta otherwise, and gives it to the base view. Hit tests check the image bounds first and, with
 * GetPixelFlag, the texture pixel as well.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボタン（旧レイアウト用）
/// 押している間とカーソルが上にある間は押下テクスチャを表示する
/// </summary>
public class ImageButton : ImageView
{
	/// <summary>
	/// 押下テクスチャ名の後ろにつける文字列
	/// </summary>
	public static string PushTexStr
	{
		get { return ButtonView2.PushTexStr; }
	}

	public enum State
	{
		untouch,
		touch,
	}

	public State	sta					= State.untouch;	// 現在の状態
	public bool		TouchAnimeForbid	= false;			// 押下表示を禁止する
	public bool		GetPixelFlag		= false;			// 画像のピクセルで当たり判定する

	private UvData_And_Texture	m_NormalUVData;
	private UvData_And_Texture	m_PushUVData;
	private bool				m_CursorOverFg;
	private bool				m_OneFrmFg;
	private State				m_OneFrmState;

	public ImageButton() : base()
	{
	}

	public override void SetTexture( UvData_And_Texture uvdata, bool must = false )
	{
		if( uvdata != null )
		{
			// A null uvdata keeps the stored normal texture but is still passed on to the base.
			m_NormalUVData = uvdata;
		}
		base.SetTexture( uvdata, must );
	}

	public void SetPushTexture( UvData_And_Texture uvdata )
	{
		if( uvdata != null )
		{
			m_PushUVData = uvdata;
		}
	}

	public void SetState( State state, bool force = false )
	{
		sta = state;
		if( force )
		{
			// Without force, the new state shows only at the next Update.
			UpdateTexture( state );
		}
	}

	/// <summary>
	/// 1フレームだけ指定状態の表示にする
	/// </summary>
	public void SetStateOneFrm( State state )
	{
		m_OneFrmFg		= true;
		m_OneFrmState	= state;
	}

	public void SetCursorOverTexture( bool over )
	{
		m_CursorOverFg = over;
	}

	private void UpdateTexture( State state )
	{
		bool push = !TouchAnimeForbid && ( state == State.touch || m_CursorOverFg );
		// Falls back to the normal texture when no push texture was ever set.
		base.SetTexture( ( push && m_PushUVData != null ) ? m_PushUVData : m_NormalUVData, false );
	}

	public override void Update( ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol )
	{
		UpdateTexture( m_OneFrmFg ? m_OneFrmState : sta );
		// Cleared right after use, so the override lasts exactly one Update.
		m_OneFrmFg = false;

		base.Update( ref a_ref_parentMat, ref a_ref_parentCol );
	}

	/// <summary>
	/// 範囲のみの当たり判定
	/// </summary>
	public bool IsHitBase( float x, float y )
	{
		return IsHitOnly( x, y );
	}

	public override bool IsHit( float x, float y )
	{
		if( IsHitBase( x, y ) )
		{
			// The pixel test runs only inside the bounds; with GetPixelFlag false, any point
			// inside the bounds hits.
			return !GetPixelFlag || m_Image.IsHitTexCol( x, y );
		}
		return false;
	}

	public override void CopyTo( ViewBase view )
	{
		base.CopyTo( view );
		ImageButton work = (ImageButton)view;
		work.m_NormalUVData		= m_NormalUVData;
		work.m_PushUVData		= m_PushUVData;
		work.TouchAnimeForbid	= TouchAnimeForbid;
		work.GetPixelFlag		= GetPixelFlag;
	}

	public override ViewBase DeepClone()
	{
		ImageButton view = new ImageButton();
		CopyTo( view );
		return view;
	}
}
