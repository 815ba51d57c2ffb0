/*
 * Shows text for the old layout system by mirroring this view's transform and color into a
 * TextView2 on every Update. Draw then either lets TextView2 draw a sprite label, or GUIDraw draws
 * the text with Unity GUI, depending on DrawMode. m_Text keeps the source text and m_RenderText
 * holds what is actually shown after replacement. PreDraw runs the optional callback and consumes
 * the one-frame skip flag in whichever path draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文字を表示するView（旧レイアウト用）
/// DrawMode が sprite の時はラベル（TextView2 に任せる）、それ以外は GUI で描画する
/// </summary>
public class TextView : ViewBase
{
	public delegate void PreDrawCallBack( TextView view );

	protected string		m_Text			= string.Empty;		// 文字列
	/// <summary>
	/// Kept apart from m_Text so Replace always works from the unreplaced source and repeated calls
	/// do not stack.
	/// </summary>
	protected string		m_RenderText	= string.Empty;		// 描画する文字列
	protected GUIStyle		m_GuiStyle;
	protected GUIContent	m_ContentWork	= new GUIContent();
	protected Rect			m_GUIRect		= new Rect();		// 画面上の描画範囲
	protected Rect			m_GroupRect		= new Rect();		// 画面上のマスク範囲
	protected Rect			m_tmpRect		= new Rect();

	// ラベル描画
	private TextView2		m_Text2			= new TextView2();
	private PreDrawCallBack	m_PreDrawCallBack;
	private bool			m_IsOutScreenFrame;

	public TextView()
	{
		m_GuiStyle = m_Text2.GuiStyle;
		// 画面外の判定はこちらで行う
		m_Text2.DrawOverFg = true;
	}

	public virtual string Text
	{
		get { return m_Text; }
		set
		{
			m_Text = value;
			// Assigning new text drops any earlier replacement result.
			m_RenderText = value;
		}
	}

	public GUIStyle GuiStyle
	{
		get { return m_GuiStyle; }
	}

	public Render2DManager.eLayer DrawLayer
	{
		get { return m_Text2.DrawLayer; }
		set { m_Text2.DrawLayer = value; }
	}

	public override void Clear()
	{
		m_Text2.Clear();
	}

	public override void Destroy()
	{
		m_Text2.Clear();
	}

	/// <summary>
	/// XMLの文字設定を読み込む
	/// </summary>
	public override void ReadTemplate( ViewTemplateItem item )
	{
		base.ReadTemplate( item );
		m_Text2.TextSize		= item.text_size;
		m_Text2.TextLineSpace	= item.text_linespace;
		m_Text2.TextAlignH		= (ViewBase2.eAlignH)item.textalign_h;
		m_Text2.TextAlignV		= (ViewBase2.eAlignV)item.textalign_v;
		Text = item.text_data;
	}

	/// <summary>
	/// ラベル描画用のフォントを作る
	/// </summary>
	public void InitFont( FontObject.PrefabObject fontPrefab, FontObject.PrefabObject shadowPrefab )
	{
		m_Text2.InitFont( fontPrefab, shadowPrefab );
	}

	public void DontDestroyOnLoad()
	{
		m_Text2.DontDestroyOnLoad();
	}

	/// <summary>
	/// ラベルの文字を消す
	/// </summary>
	public void ResetText()
	{
		m_Text2.ResetText();
	}

	/// <summary>
	/// 文字色をリッチテキストの色にする
	/// </summary>
	public void SetRichColorUse()
	{
		// col is handed to TextView2, adjusted there, and read back so this view's color matches
		// the label's.
		m_Text2.BaseCol = col;
		m_Text2.SetRichColorUse2();
		col = m_Text2.BaseCol;
	}

	public void Replace( TextReplace rep )
	{
		m_RenderText = rep.Replace( m_Text );
	}

	public void SetPreDrawCallBack( PreDrawCallBack cb )
	{
		m_PreDrawCallBack = cb;
	}

	/// <summary>
	/// このフレームだけ描画しない
	/// </summary>
	public void SetIsOutScreenFrame()
	{
		m_IsOutScreenFrame = true;
	}

	public void FadeIn()
	{
		Color c = col;
		c.a = 1.0f;
		col = c;
	}

	public void FadeOut()
	{
		Color c = col;
		c.a = 0.0f;
		col = c;
	}

	/// <summary>
	/// time 秒かけて a_col の色にする（アニメーション更新で進む）
	/// </summary>
	public void FadeIn( float time, Color a_col )
	{
		ViewTransformData data = new ViewTransformData();
		// Starts from a copy of the current transform so only the color target differs and
		// position, rotation and scale stay put.
		m_transformData.CopyTo( data );
		data.Col = a_col;
		InitAnimation();
		SetTargetTransform( data );
		StartAnim( time );
	}

	public void FadeOut( float time, Color a_col )
	{
		FadeIn( time, a_col );
	}

	public override void Update( ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol )
	{
		base.Update( ref a_ref_parentMat, ref a_ref_parentCol );

		// Copied after base.Update so the label uses this frame's transform and color.
		m_transformData.CopyTo( m_Text2.ViewTransformData );
		m_Text2.OffsetColor = Col;
		m_Text2.Update( ref a_ref_parentMat, ref a_ref_parentCol, 0.0f );
	}

	/// <summary>
	/// 描画前のチェック。このフレームを描画しないなら false
	/// </summary>
	private bool PreDraw()
	{
		if( m_PreDrawCallBack != null )
		{
			m_PreDrawCallBack( this );
		}

		// The callback runs before the flag is read, so calling SetIsOutScreenFrame from it skips
		// the current frame; the flag is then cleared so only one frame is lost.
		bool ret = !m_IsOutScreenFrame;
		m_IsOutScreenFrame = false;
		return ret;
	}

	/// <summary>
	/// ラベル描画（DrawMode が sprite の時）
	/// AbsoluteLayout.Draw は非表示のレイアウトの下の文字も呼ぶので、親のどれかが非表示ならラベルを消す
	/// </summary>
	public override void Draw()
	{
		// Because of the &&, PreDraw runs here only in sprite mode, so the skip flag is never
		// consumed by both Draw and GUIDraw in one frame.
		bool draw = ( DrawMode == EDrawMode.sprite ) && PreDraw();
		bool hide = !enabled || IsOutScreen;
		// Walks up the parents and stops at the first disabled one; an enabled chain up to the
		// root leaves hide false.
		for( ViewBase view = Parent; view != null && !hide; view = view.Parent )
		{
			hide = !view.enabled;
		}

		m_Text2.TextData = m_RenderText;
		m_Text2.DrawMode = draw ? ViewBase2.eDrawMode.SPRITE : ViewBase2.eDrawMode.GUI;
		// m_Text2.Draw is called every frame even when hidden, and hide is passed along so the
		// label can be removed.
		m_Text2.Draw( hide );
	}

	/// <summary>
	/// GUI描画（DrawMode が sprite 以外の時）
	/// </summary>
	public override void GUIDraw()
	{
		if( enabled && !IsOutScreen && DrawMode != EDrawMode.sprite && PreDraw() )
		{
			// GUI.matrix is global GUI state, so it is saved here and restored after drawing.
			Matrix4x4 backGUIMatrix = GUI.matrix;
			float scale			= 1.0f * SystemManager.AdjustScale;
			float fontScaleInv	= 1.0f / scale;

			SettingGUI( scale, fontScaleInv );
			TextDraw( scale, fontScaleInv );

			GUI.matrix = backGUIMatrix;
		}
	}

	/// <summary>
	/// 画面上の範囲と GUIStyle を設定する
	/// </summary>
	protected void SettingGUI( float fontScale, float fontScaleInv )
	{
		float s = SystemManager.AdjustScale;
		Vector2 p = SystemManager.AdjustPosition;

		// Layout coordinates become screen pixels by scaling by AdjustScale and adding
		// AdjustPosition.
		m_GUIRect.Set( LayoutX * s + p.x, LayoutY * s + p.y, LayoutWidth * s, LayoutHeight * s );
		m_GroupRect.Set( m_MaskRect.x * s + p.x, m_MaskRect.y * s + p.y, m_MaskRect.width * s, m_MaskRect.height * s );

		Matrix4x4 mtx = Matrix4x4.identity;
		mtx.m00 = fontScale;
		mtx.m11 = fontScale;
		GUI.matrix = mtx;

		m_GuiStyle.fontSize			= m_Text2.TextSize;
		int h = (int)m_Text2.TextAlignH;
		int v = (int)m_Text2.TextAlignV;
		// TextAnchor runs row by row, so the index is v*3+h; v 1 and h 2 give 5 (MiddleRight), and
		// any value above 2 falls back to 0.
		m_GuiStyle.alignment		= (TextAnchor)( ( v > 2 ? 0 : v ) * 3 + ( h > 2 ? 0 : h ) );
		m_GuiStyle.normal.textColor	= m_CurrentColor;
		m_GuiStyle.wordWrap			= true;
	}

	protected virtual void TextDraw( float fontScale, float fontScaleInv )
	{
		if( m_IsMask )
		{
			// Rects are divided by the scale because GUI.matrix multiplies them back up. The label
			// is offset by the group origin because BeginGroup makes positions relative to it and
			// clips anything outside it.
			m_tmpRect.Set( m_GroupRect.x * fontScaleInv, m_GroupRect.y * fontScaleInv, m_GroupRect.width * fontScaleInv, m_GroupRect.height * fontScaleInv );
			GUI.BeginGroup( m_tmpRect );
			GUI.Label( new Rect( m_GUIRect.x * fontScaleInv - m_tmpRect.x, m_GUIRect.y * fontScaleInv - m_tmpRect.y,
			                     m_GUIRect.width * fontScaleInv, m_GUIRect.height * fontScaleInv ), m_RenderText, m_GuiStyle );
			GUI.EndGroup();
		}
		else
		{
			GUI.Label( new Rect( m_GUIRect.x * fontScaleInv, m_GUIRect.y * fontScaleInv,
			                     m_GUIRect.width * fontScaleInv, m_GUIRect.height * fontScaleInv ), m_RenderText, m_GuiStyle );
		}
	}

	public override void CopyTo( ViewBase view )
	{
		base.CopyTo( view );
		// The cast requires view to be a TextView; any other type throws InvalidCastException.
		TextView work = (TextView)view;
		m_Text2.CopyTo( work.m_Text2 );
		work.m_Text			= m_Text;
		work.m_RenderText	= m_RenderText;
	}

	public override ViewBase DeepClone()
	{
		TextView view = new TextView();
		CopyTo( view );
		return view;
	}
}
