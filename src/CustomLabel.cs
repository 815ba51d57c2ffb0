/*
 * Drives one text entry in FontObject through the ID returned at construction. Each method
 * forwards to FontObject only while the ID is non-negative, so once Destroy or DeleteCallBack has
 * set it to -1, later calls do nothing and Enabled reads false. Positions are given in
 * base-resolution pixels and converted to normalized screen coordinates.
 */
using UnityEngine;

public class CustomLabel {
	private	Color		m_RichColor;
	private	bool		m_Shade;
	private	int			m_TextObject_ID		= -1;

	public CustomLabel( FontObject.PrefabObject fontPrefab, string text, Vector2 pos, int size, Render2DManager.eLayer layer , bool shade) {
		//	テキストオブジェクト生成
		m_TextObject_ID		= FontObject.CreateID( fontPrefab.GetGameObject() , new FontObject.DeleteCallBack( DeleteCallBack ) , fontPrefab.GetInitLayer() );
		m_Shade				= shade;
		if( m_TextObject_ID >= 0 ) {
			if( text.Length > 0 ) {
				// Non-empty text is wrapped in a size tag, e.g. size 24 and "A" give
				// "<size=24>A</size>"; empty text is set as null.
				FontObject.SetText( m_TextObject_ID , "<size="+size.ToString()+">"+text+"</size>" );
			} else {
				FontObject.SetText( m_TextObject_ID , null );
			}
		}
		SetPos( pos );
	}

	public bool Enabled {
		get {
			if( m_TextObject_ID >= 0 ) {
				return FontObject.GetGuiTextEnable( m_TextObject_ID );
			}
			return false;
		}
		set {
			if( m_TextObject_ID >= 0 ) {
				FontObject.SetGuiTextEnable( m_TextObject_ID , value );
			}
		}
	}

	public void DontDestroyOnLoad() {
		if( m_TextObject_ID >= 0 ) {
			FontObject.DontDestroyID( m_TextObject_ID );
		}
	}

	//初期化関連
	public void Destroy() {
		if( m_TextObject_ID >= 0 ) {
			FontObject.DeleteID( m_TextObject_ID );
			// Clearing the ID keeps a second Destroy from deleting the entry again.
			m_TextObject_ID = -1;
		}
	}

	//文字データ削除のコールバック
	private void DeleteCallBack() {
		if( m_TextObject_ID >= 0 ) {
			m_TextObject_ID = -1;
		}
	}


	//ポジション設定
	public void SetPos( float x1 , float y1 ) {
		float screenPosX	= x1 / AppEnv.BaseWidth;
		// Y is flipped so that 0 is the top: with a base height of 640, y 160 gives 0.75, and x
		// 480 with a base width of 960 gives 0.5.
		float screenPosY	= 1.0f - ( y1 / AppEnv.BaseHeight );
		if( m_TextObject_ID >= 0 ) {
			if( m_Shade ) {
				// Shaded labels get z 0.0 and the others 0.1.
				FontObject.SetTransformPosition( m_TextObject_ID , screenPosX , screenPosY , 0.0f );
			}
			else {
				FontObject.SetTransformPosition( m_TextObject_ID , screenPosX , screenPosY , 0.1f );
			}
		}
	}

	public void SetPos( Vector2 a_pos ) {
		SetPos( a_pos.x , a_pos.y );
	}

	//フォントサイズ変更
	public void SetFontSize_Float( float a_size ) {
		if( m_TextObject_ID >= 0 ) {
			FontObject.SetFontSize_Float( m_TextObject_ID , a_size );
		}
	}

	// 行間矯正
	public void SetFontLineSpace_Float( float a_size ) {
		if( m_TextObject_ID >= 0 ) {
			FontObject.SetLineSpacing_Float( m_TextObject_ID , a_size );
		}
	}

	//Color型で色設定
	public void SetColor( Color color ) {
		if( m_TextObject_ID >= 0 ) {
			FontObject.SetColor( m_TextObject_ID , color );
		}
	}

	//位置指定
	public void SetAnchor( TextAnchor a_anchor ) {
		TextAlignment a_align;
		// Only the horizontal part of the anchor picks the alignment; unlisted values fall to
		// Left.
		switch( a_anchor ) {
			case TextAnchor.LowerCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.UpperCenter:
				a_align	= TextAlignment.Center;
				break;
			case TextAnchor.LowerRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.UpperRight:
				a_align	= TextAlignment.Right;
				break;
			case TextAnchor.LowerLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.UpperLeft:
			default:
				a_align	= TextAlignment.Left;
				break;
		}
		if( m_TextObject_ID >= 0 ) {
			FontObject.SetAnchorAndAligment( m_TextObject_ID , a_anchor , a_align );
		}
	}

	//レイヤー指定
	public void SetLayer( Render2DManager.eLayer a_layer ) {
		if( m_TextObject_ID >= 0 ) {
		}
	}

	//文字設定
	public void SetText( string text ) {
		if( m_TextObject_ID >= 0 ) {
			FontObject.SetText( m_TextObject_ID , text );
		}
	}

	public void SetRichColor( Color col ) {
		// The color is only stored here; it takes effect on the next SetRichText.
		m_RichColor	= col;
	}

	public void SetRichText( string text ) {
		if( m_TextObject_ID >= 0 ) {
			string tag;
			string coltag;
			int		r	= (int)(m_RichColor.r * 255.0f);
			int		g	= (int)(m_RichColor.g * 255.0f);
			int		b	= (int)(m_RichColor.b * 255.0f);
			// Channels are scaled to 0..255 and truncated, and alpha is always ff: (1, 0.5, 0)
			// gives "#ff7f00ff".
			coltag	= "#" + r.ToString("x2") + g.ToString("x2") + b.ToString("x2") + "ff";
			tag	= "<color=" + coltag + ">" + text + "</color>";
			FontObject.SetText( m_TextObject_ID , tag );
		}
	}
}
