/*
 * Acts as a text view whose GUI pass draws an editable IMGUI text field, password field or text
 * area and writes the edited string back into TextData on every draw. TextDraw picks the control
 * from m_GuiTextField and m_secure and places it in a GUI group: at MaskRect when masking is on,
 * or at MaskRect adjusted by SystemManager's scale and offset with an extra touch margin
 * otherwise. Each control is named so UnityTool can track which field was last used, and nothing
 * is drawn while UnityTool reports a keyboard cooldown. With TextRangeFix set, characters are cut
 * from the end until the text's height fits BaseH. CalcWrapText separately measures a string
 * character by character and inserts line breaks where the style would wrap.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// テキスト
/// </summary>
public class EditTextView2 : TextView2
{
	/// <summary>
	/// Pixels added above and below the group in the unmasked path, with the control drawn 16
	/// pixels down inside it. Example: with scale factors of 1 and a mask height of 40, the group
	/// is 72 high and the control sits at y 16 with height 40.
	/// </summary>
	const int		m_FreeSpace = 16;//gTextField or gTextArea のクリック範囲外になる可能性があるため, cmndTouch 内部で持っているクリック範囲を拡張する.

	// 入力文字列数
	private int		m_TextLength = 1024;
	// 入力最大行数
	private int		m_LineMax = 10;

	// true で入力フォームが*になる
	private bool	m_secure;
	// true で入力フォームが英数字と記号のみになる
	private bool	m_mail;
	// true で gamecenter(GUITextField) 分岐, false で gamecenter(GUITextArea) 分岐
	private bool	m_GuiTextField;

	// 文字色フラグ
	private bool	m_GuiColorFlag;
	// 文字色
	private UnityEngine.Color	m_GuiColorValue = UnityEngine.Color.black;

	private	bool	m_IsTouchCheck = true;	//true で タッチ可能になる, default で true

	// false だと入力フォームが文字列の行数にあわせて増減してしまう
	private bool					m_TextRangeFix;
	/// <summary>
	/// A single GUIContent reused for every measurement; GetTextLineHeightTotal and CalcWrapText
	/// both overwrite its text before measuring.
	/// </summary>
	private UnityEngine.GUIContent	m_ContentWork = new UnityEngine.GUIContent();
	private UnityEngine.GUIStyle	m_GuiStyle;

	/// <summary>
	/// EditView Constractor
	/// </summary>
	public EditTextView2(ViewTemplateItem.ViewType	a_viewtype=ViewTemplateItem.ViewType.EDITTEXTVIEW )
		: base( a_viewtype )
	{
	}

	/// <summary>
	/// Get/Set TextLength
	/// </summary>
	public int TextLength
	{
		get {return m_TextLength;}
		set {m_TextLength = value;}
	}
	/// <summary>
	/// Get/Set LineMax
	/// </summary>
	public int LineMax
	{
		get {return m_LineMax;}
		set {m_LineMax = value;}
	}

	/// <summary>
	/// SetSecure
	/// </summary>
	public bool Secure
	{
		set {m_secure = value;}
	}

	/// <summary>
	/// SetMail
	/// </summary>
	public bool Mail
	{
		set {m_mail = value;}
	}

	/// <summary>
	/// Get/Set IsTouchCheck
	/// </summary>
	public bool IsTouchCheck
	{
		get { return this.m_IsTouchCheck; }
		set { this.m_IsTouchCheck = value; }
	}

	/// <summary>
	/// Get/Set GuiTextField
	/// </summary>
	public bool GuiTextField
	{
		get {return m_GuiTextField;}
		set {m_GuiTextField = value;}
	}

	/// <summary>
	/// GuiColorFlag
	/// </summary>
	public bool GuiColorFlag
	{
		get {return m_GuiColorFlag;}
		set {m_GuiColorFlag = value;}
	}
	/// <summary>
	/// Get/Set GuiColorValue
	/// </summary>
	public UnityEngine.Color GuiColorValue
	{
		get {return m_GuiColorValue;}
		set {m_GuiColorValue = value;}
	}

	/// <summary>
	/// Get/Set TextRangeFix
	/// </summary>
	public bool TextRangeFix
	{
		get {return m_TextRangeFix;}
		set {m_TextRangeFix = value;}
	}

	/// <summary>
	/// Destroy child VIEW level = 1
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
	}
	
	/// <summary>
	/// Clear child VIEW level = 1
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// DeepCopy VIEW
	/// </summary>
	public override bool CopyTo( ViewBase2 view )
	{
		// Copies only into another EditTextView2; the measuring content and style fields are not
		// copied.
		EditTextView2 v = view as EditTextView2;
		
		if (v != null)
		{
			base.CopyTo( view );
			v.m_TextLength = m_TextLength;
			v.m_LineMax = m_LineMax;
			v.m_secure = m_secure;
			v.m_mail = m_mail;
			v.m_IsTouchCheck = m_IsTouchCheck;
			v.m_GuiTextField = m_GuiTextField;
			v.m_GuiColorFlag = m_GuiColorFlag;
			v.m_GuiColorValue = m_GuiColorValue;
			v.m_TextRangeFix = m_TextRangeFix;

			return true;
		}
		
		return false;
	}

	/// <summary>
	/// DeepCopy VIEW
	/// </summary>
	public override ViewBase2 DeepClone()
	{
		EditTextView2 v = new EditTextView2(ViewTemplateItem.ViewType.EDITTEXTVIEW);

		this.CopyTo( v );

		return v;
	}

	/// <summary>
	/// update VIEW
	/// </summary>
	public override void Update(ref Matrix23 a_ref_parentMtx, ref UnityEngine.Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
	{
		base.Update( ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg );
	}
	
	public override void Draw( bool disenable = false )
	{
		base.Draw( disenable );
	}

	public override void GUIDraw( bool disenable = false )
	{
		base.GUIDraw( disenable );
	}

	/// <summary>
	/// The font scale is fixed at 1, so the scale steps leave the value unchanged. Example:
	/// CalcHeight 60 with lineHeight 20 and fontSize 16 gives 60 - 4 = 56. A height of zero or less
	/// is returned as is.
	/// </summary>
	private float GetTextLineHeightTotal()
	{
		float _fontscale				= 1.0f;

		float _fontscaleinv = 1.0f / _fontscale;

		m_ContentWork.text = TextData;

		float _textdrawheight = GuiStyle.CalcHeight( m_ContentWork, MaskRect.width * _fontscaleinv );

		//意味の分からないcalcheightの返し値　行数+1した値返してくるんだけど何故　場合によっては0以下返してくる
		if ( _textdrawheight > 0.0f )
		{
			_textdrawheight -= ( ( GuiStyle.lineHeight - GuiStyle.fontSize ) );
		}

		_textdrawheight *= _fontscale;

		return _textdrawheight;
	}

	/// <summary>
	/// テキスト描画
	/// </summary>
	protected override void TextDraw( string msg, float fontScale, float fontScaleInv )
	{
		if ( m_GuiColorFlag )
		{
			UnityEngine.GUI.color = m_GuiColorValue;
		}

		//描画距離が大きくなってしまった時の対策
		if ( TextRangeFix )
		{
			// Each pass measures the whole string again and removes one trailing character,
			// stopping as soon as the height is within BaseH.
			while(true)
			{
				float _textdrawheight = GetTextLineHeightTotal();

				//エリア内に収まった時
				if( _textdrawheight <= BaseH )
				{
					break;
				}

				int	_length = TextData.Length;
				TextData = TextData.Remove( _length - 1,1 );
			}
		}

		//スクリーン外スキップのみ
		if ( DrawMaskFg )
		{
			// Masked views are skipped while off screen; inside the group the control rect is
			// offset by the group position, so it starts at the group origin.
			if ( !IsOutScreen )
			{
				UnityEngine.Rect pos = new UnityEngine.Rect(
					MaskRect.x * fontScaleInv, MaskRect.y * fontScaleInv,
					MaskRect.width * fontScaleInv, MaskRect.height * fontScaleInv );

				UnityEngine.GUI.BeginGroup( pos );
				if ( m_GuiTextField )
				{
					// During a keyboard cooldown no control is drawn this frame and TextData is
					// left unchanged.
					if ( !UnityTool.KeyBoard_IsCooldown() )
					{
						// Assigns this view's style to the global skin so the next text field is
						// drawn with it.
						UnityEngine.GUI.skin.textField = GuiStyle;

						// Without a shared keyboard control name, the view's ID names the control;
						// otherwise the shared name is used. Either way the name is recorded as
						// the last one used.
						if ( null == UnityTool.s_keyboard_use_controlname )
						{
							//デバック用キーボードないので普通の奴を使う
							UnityEngine.GUI.SetNextControlName( ID );
							UnityTool.s_keyboard_lastuse_controlname = ID;
						}
						else
						{
							//専用キーボードの描画は1回だけ
							UnityEngine.GUI.SetNextControlName( UnityTool.s_keyboard_use_controlname );
							UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
						}

                        try
                        {
                            // The control returns the possibly edited string, which replaces
                            // TextData; m_TextLength caps the length, and a secure field shows
                            // '*'. If the call throws ArgumentOutOfRangeException, TextData keeps
                            // its previous value.
                            TextData = m_secure ? UnityEngine.GUI.PasswordField(
								new UnityEngine.Rect(MaskRect.x * fontScaleInv - pos.x, MaskRect.y * fontScaleInv - pos.y, MaskRect.width * fontScaleInv, MaskRect.height * fontScaleInv),
								TextData , '*',
								m_TextLength ) : UnityEngine.GUI.TextField(
								new UnityEngine.Rect(MaskRect.x * fontScaleInv - pos.x, MaskRect.y * fontScaleInv - pos.y, MaskRect.width * fontScaleInv, MaskRect.height * fontScaleInv),
								TextData ,
								m_TextLength );
                        }
                        catch(System.ArgumentOutOfRangeException) {}
					}
				}
				else
				{
					if ( !UnityTool.KeyBoard_IsCooldown() )
					{
						UnityEngine.GUI.skin.textArea = GuiStyle;

						if ( null == UnityTool.s_keyboard_use_controlname )
						{
							//デバック用キーボードないので普通の奴を使う
							UnityEngine.GUI.SetNextControlName( ID );
							UnityTool.s_keyboard_lastuse_controlname = ID;
						}
						else
						{
							//専用キーボードの描画は1回だけ
							UnityEngine.GUI.SetNextControlName( UnityTool.s_keyboard_use_controlname );
							UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
						}

                        try
                        {
                            TextData = UnityEngine.GUI.TextArea(
								new UnityEngine.Rect(MaskRect.x * fontScaleInv - pos.x, MaskRect.y * fontScaleInv - pos.y, MaskRect.width * fontScaleInv, MaskRect.height * fontScaleInv),
								TextData ,
								m_TextLength );
                        }
                        catch (System.ArgumentOutOfRangeException) {}
					}
				}
				UnityEngine.GUI.EndGroup();
			}
		}
		else
		{
			// Screen position is the mask rect scaled by AdjustScale plus AdjustPosition. Example:
			// x 10, AdjustScale 2, offset x 5 and fontScaleInv 1 give a group x of 25; the group's
			// y is moved up by m_FreeSpace and its height grows by twice that.
			UnityEngine.Rect pos = new UnityEngine.Rect(
				( MaskRect.x * SystemManager.AdjustScale + SystemManager.AdjustPosition.x) * fontScaleInv,
				( MaskRect.y * SystemManager.AdjustScale + SystemManager.AdjustPosition.y) * fontScaleInv - m_FreeSpace,
				MaskRect.width * SystemManager.AdjustScale * fontScaleInv,
				MaskRect.height * SystemManager.AdjustScale * fontScaleInv + 2*m_FreeSpace );

			UnityEngine.GUI.BeginGroup( pos );
			if ( m_GuiTextField )
			{
				if ( !UnityTool.KeyBoard_IsCooldown() )
				{
					UnityEngine.GUI.skin.textField = GuiStyle;

					if ( null == UnityTool.s_keyboard_use_controlname )
					{
						//デバック用キーボードないので普通の奴を使う
						UnityEngine.GUI.SetNextControlName( ID );
						UnityTool.s_keyboard_lastuse_controlname = ID;
					}
					else
					{
						//専用キーボードの描画は1回だけ
						UnityEngine.GUI.SetNextControlName( UnityTool.s_keyboard_use_controlname );
						UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
					}

                    try
                    {
                        // Placed at y m_FreeSpace with the margins removed, so the control covers
                        // the adjusted mask rect while the group extends past it.
                        TextData = m_secure ? UnityEngine.GUI.PasswordField(
							new UnityEngine.Rect(0, m_FreeSpace, pos.width, pos.height - 2*m_FreeSpace) ,
							TextData , '*',
							m_TextLength ) : UnityEngine.GUI.TextField(
							new UnityEngine.Rect(0, m_FreeSpace, pos.width, pos.height - 2*m_FreeSpace) ,
							TextData ,
							m_TextLength );
                    }
                    catch (System.ArgumentOutOfRangeException) {}
				}
			}
			else
			{
				if ( !UnityTool.KeyBoard_IsCooldown() )
				{
					UnityEngine.GUI.skin.textArea = GuiStyle;

					if ( null == UnityTool.s_keyboard_use_controlname )
					{
						//デバック用キーボードないので普通の奴を使う
						UnityEngine.GUI.SetNextControlName( ID );
						UnityTool.s_keyboard_lastuse_controlname = ID;
					}
					else
					{
						//専用キーボードの描画は1回だけ
						UnityEngine.GUI.SetNextControlName( UnityTool.s_keyboard_use_controlname );
						UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
					}

                    try
                    {
                        TextData = UnityEngine.GUI.TextArea(
							new UnityEngine.Rect(0, m_FreeSpace, pos.width, pos.height - 2*m_FreeSpace) ,
							TextData ,
							m_TextLength );
                    }
                    catch (System.ArgumentOutOfRangeException) {}
				}
			}
			UnityEngine.GUI.EndGroup();
		}
	}

	/// <summary>
	/// 文字列の折り返し文字列を出す.
	/// </summary>
	public string CalcWrapText( string a_test )
	{
		// Grows a substring from _start one character at a time and measures its height at
		// MaskRect.width. When the height passes 1.4 line heights, the last character started a
		// new line, so the characters before it are emitted with "\n" and measuring restarts at
		// that character. Example: if "abc" fits and "abcd" wraps, "abcd" becomes "abc\nd". Empty
		// input returns an empty string.
		float _fontscale				= 1.0f;
		float _fontscaleinv = 1.0f / _fontscale;

		int _start = 0;
		int _cut	= 1;

		string _returntext = string.Empty;

		while( true )
		{
			string _tmptext = null;

			//文字列の終端
			if( _start + _cut > a_test.Length )
			{
				_cut--;

				if ( _cut > 0 )
				{
					_tmptext = a_test.Substring( _start, _cut );
				}
				else
				{
					_tmptext = string.Empty;
				}

				_start	+= _cut;
				_returntext	+= _tmptext;
				_cut = 1;
				break;
			}

			//テキトーに一文字分だけもってきて、でかさを測定する
			if( _cut > 0 )
			{
				_tmptext = a_test.Substring( _start, _cut );
			}
			else
			{
				//初回はここ
				_tmptext = string.Empty;
			}

			//nullなので終わらせる
			if ( _tmptext[ _cut - 1 ] == '\0')
			{
				_cut--;
				if ( _cut > 0 )
				{
					_tmptext = a_test.Substring( _start, _cut );
				}
				else
				{
					_tmptext = string.Empty;
				}

				_start	+= _cut;
				_returntext	+= _tmptext;
				_cut = 1;
				break;
			}

			//終了の改行文字
			if( _tmptext[ _cut - 1 ] == '\n' )
			{
				// An existing line break is copied through and measuring restarts after it.
				_start	+= _cut;
				_returntext	+= _tmptext;
				_cut = 1;
			}
			else
			{
				m_ContentWork.text = _tmptext;

				//いったんdrawheightだけを見よう
				float _textdrawheight = GuiStyle.CalcHeight( m_ContentWork, MaskRect.width * _fontscaleinv );

				//戻りすぎない
				if( _textdrawheight > GuiStyle.lineHeight * 1.4f )
				{
					_cut--;
					if ( _cut > 0 )
					{
						_tmptext = a_test.Substring( _start, _cut ) + "\n";
					}
					else
					{
						_tmptext = "\n";
					}

					_start	+= _cut;
					_returntext	+= _tmptext;
					_cut = 1;
				}
				else
				{
					_cut++;
				}
			}
		}

		return _returntext;
	}
}
