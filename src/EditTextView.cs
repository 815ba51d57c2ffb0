/*
 * Hosts an editable Unity IMGUI text field or text area as a view. GUIDraw saves GUI.matrix, calls
 * SettingGUI and then TextDraw, and restores the matrix. TextDraw can first trim Text to fit
 * Height, then draws GUI.TextField or GUI.TextArea inside a GUI group and writes the edited string
 * back through the Text setter. The setter keeps RenderText in step, masking it with '*' when
 * Secure is set. Control names used for keyboard focus are shared with UnityTool's static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EditTextView : TextView {
	/// <summary>
	/// Padding in pixels added above and below the group in the unmasked path, so the group is 32
	/// pixels taller than the control, which sits 16 pixels down inside it.
	/// </summary>
	private	const int	m_FreeSpace = 16;


	/// <summary>
	/// Read only inside the Text setter, so changing Secure leaves RenderText as it was until Text
	/// is assigned again.
	/// </summary>
	protected bool				m_secure = false;
	protected	bool			m_mail	= false;
	protected bool				m_GuiTextField	= false;
	protected bool				m_GuiFontAlphaZero	= false;
	/// <summary>
	/// Maximum character count handed to GUI.TextField and GUI.TextArea.
	/// </summary>
	protected int				m_TextLength = 1024;
	private	int					m_LineMax = 10;
    /// <summary>
    /// When set, TextDraw removes characters from the end of Text each frame until the wrapped
    /// height fits in Height.
    /// </summary>
    protected bool              m_TextRangeFix  = false;

    protected bool              m_IsTouchCheck = true;

    #region Parameter
    public	bool			Secure {
		set { m_secure = value; }
	}

	public	bool			Mail {
		set { m_mail = value; }
	}

    public bool IsTouchCheck
    {
        get { return m_IsTouchCheck; }
        set { m_IsTouchCheck = value; }
    }

	public	bool			GuiTextField {
		get { return m_GuiTextField; }
		set { m_GuiTextField = value; }
	}

	public	bool			GuiFontAlphaZero {
		get { return m_GuiFontAlphaZero; }
		set { m_GuiFontAlphaZero = value; }
	}

	public  int				TextLength 	{
		get { return m_TextLength;	}
		set { m_TextLength =	value;	}
	}
	public  int				LineMax 	{
		get { return m_LineMax;	}
		set { m_LineMax =	value;	}
	}

	public	string			RenderText {
		get { return m_RenderText; }
	}
	/// <summary>
	/// In secure mode RenderText gets one '*' per character, so "abc" renders as "***", while
	/// m_Text keeps the real characters.
	/// </summary>
	public	override string	Text	{ 
		get{ return m_Text; }
		set {
			m_Text = value;
			if ( m_secure ) {
				m_RenderText = string.Empty;
				for ( int i = 0; i < m_Text.Length; i++ ) {
					m_RenderText += "*";
				}
			} else {
				m_RenderText = value;
			}
		}
	}
	#endregion

	/// <summary>
	/// Adds a '\n' wherever the text would run past one line at Width. A piece starting at index
	/// grows by one character at a time and is measured with GuiStyle.CalcHeight. When it passes
	/// 1.4 line heights, the last character is dropped and the rest is appended with '\n'. Example:
	/// if "abcd" measures two lines but "abc" does not, "abc\n" is appended and the next piece
	/// starts at "d".
	/// </summary>
	public string CalcWrapText(string a_test)
	{
		// scale is fixed at 1, so Width is used unscaled here.
		float scale			= 1.0f;
		float fontScaleInv	= 1.0f / scale;
		
		int index			= 0;
		int length			= 1;
		string result		= string.Empty;
		while ( true ) {
			string tmp = null;
			// Once index+length passes the end of the string, the else branch appends the last
			// length-1 characters and stops.
			if ( ( index + length ) <= a_test.Length ) {
				if ( length > 0 ) {
					tmp = a_test.Substring ( index, length );
				} else {
					tmp = string.Empty;
				}
				
				// A NUL ends the text: it is dropped and only the characters before it are kept.
				if ( tmp [ length - 1 ] == '\0' ) {
					length --;
					if ( length > 0 ) {
						tmp = a_test.Substring( index, length );
					} else {
						tmp = string.Empty;
					}
					index += length;
					result += tmp;
					break;
				} else if ( tmp [ length - 1 ] == '\n' ) {
					index += length;
					result += tmp;
					length = 1;
					continue;
				}
				
				m_ContentWork.text = tmp;
				float total = GuiStyle.CalcHeight ( m_ContentWork, Width * fontScaleInv );
				// A one-line piece measures about one lineHeight and a wrapped one about two, so
				// 1.4 separates the two cases.
				if ( total > GuiStyle.lineHeight * 1.4f ) {
					length --;
					if ( length > 0 ) {
						tmp = a_test.Substring ( index, length ) + "\n";
					} else {
						tmp = "\n";
					}
					index += length;
					result += tmp;
					length = 1;
					continue;
				}
				length++;
			} else {
				length --;
				if ( length > 0 ) {
					tmp = a_test.Substring( index, length );
				} else {
					tmp = string.Empty;
				}
				index += length;
				result += tmp;
				break;
			}
		}

		return result;
	}

    /// <summary>
    /// Returns the word-wrapped height of Text at Width, less the gap between lineHeight and
    /// fontSize for non-zero heights. Example: height 60, lineHeight 20, fontSize 16 gives 56. Sets
    /// m_GuiStyle.wordWrap to true as a side effect.
    /// </summary>
    float GetTextLineHeightTotal()
    {
        float total = 0.0f;
        float scale = 1.0f;
        float fontScaleInv = 1.0f / scale;

        m_ContentWork.text = this.Text;
        m_GuiStyle.wordWrap = true;
        total = m_GuiStyle.CalcHeight(m_ContentWork, this.Width * fontScaleInv);
        if (total > 0.0f)
        {
            total -= m_GuiStyle.lineHeight - m_GuiStyle.fontSize;
        }

        total *= scale;

        return total;
    }

    /// <summary>
    /// Rectangles are multiplied by fontScaleInv, which is the inverse of
    /// SystemManager.AdjustScale, before they reach IMGUI. Saving and restoring GUI.matrix keeps
    /// any change made while drawing from reaching later GUI calls.
    /// </summary>
    public override void GUIDraw ()
	{
		if ( this.enabled && IsOutScreen == false ) {
			Matrix4x4 backGUIMatrix = GUI.matrix;
			float scale			= 1.0f * SystemManager.AdjustScale;
			float fontScaleInv	= 1.0f / scale;
			
			
			SettingGUI ( scale, fontScaleInv );
			TextDraw ( scale, fontScaleInv );

			GUI.matrix = backGUIMatrix;
		}
	}

	protected override void TextDraw ( float fontScale, float fontScaleInv )
	{
		// Zero alpha makes the control invisible while it is still drawn and can take input.
		if ( m_GuiFontAlphaZero ) {
			UnityEngine.GUI.color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		}


        // Each pass removes one character and measures again, so trimming costs one CalcHeight per
        // character removed. An empty Text measures 0, which ends the loop whenever Height is zero
        // or more.
        if (m_TextRangeFix)
        {
            while (true)
            {
                float total = GetTextLineHeightTotal();
                if (total <= this.Height)
                {
                    break;
                }

                int textLen = this.Text.Length;
                this.Text = this.Text.Remove(textLen - 1, 1);
            }
        }

		// Drawing happens only when m_GroupRect and m_GUIRect overlap. The group is m_GroupRect,
		// so IMGUI clips the control to it. Subtracting m_tmpRect's position makes the control
		// rectangle relative to the group's origin.
		if ( m_IsMask ) {
			
			if ( m_GroupRect.xMin < m_GUIRect.xMax && m_GroupRect.xMax > m_GUIRect.xMin && 
			    m_GroupRect.yMin < m_GUIRect.yMax && m_GroupRect.yMax > m_GUIRect.yMin ) {
				
				m_tmpRect.x		= m_GroupRect.x * fontScaleInv;
				m_tmpRect.y		= m_GroupRect.y * fontScaleInv;
				m_tmpRect.width		= m_GroupRect.width * fontScaleInv;
				m_tmpRect.height	= m_GroupRect.height * fontScaleInv;
				
				GUI.BeginGroup ( m_tmpRect );

				if ( m_GuiTextField ) {
					
					m_GuiStyle.wordWrap = false;

                    // While UnityTool reports a keyboard cooldown, no control is drawn, so nothing
                    // is read or written back that frame.
                    if (UnityTool.KeyBoard_IsCooldown() == false)
                    {
                        GUI.skin.textField  = GuiStyle;
                        // With no shared name set, the control is named by this view's ID,
                        // otherwise by s_keyboard_use_controlname. Either way, the name used is
                        // recorded in s_keyboard_lastuse_controlname.
                        if (UnityTool.s_keyboard_use_controlname == null)
                        {
                            GUI.SetNextControlName(ID);
                            UnityTool.s_keyboard_lastuse_controlname = ID;
                        }
                        else
                        {
                            GUI.SetNextControlName(UnityTool.s_keyboard_use_controlname);
                            UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
                        }
                        // The result goes through the Text setter, so RenderText is refreshed too.
                        // If the exception is caught, Text keeps its previous value.
                        try
                        {
                            Text = GUI.TextField(new Rect(
							m_GUIRect.x * fontScaleInv - m_tmpRect.x,
							m_GUIRect.y * fontScaleInv - m_tmpRect.y,
							m_GUIRect.width * fontScaleInv, 
							m_GUIRect.height * fontScaleInv ), 
							m_Text, m_TextLength );
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            // もし画面外の入力があってもスルー
                        }
                    }
				} else {
					
					// Wrapping here matches how GetTextLineHeightTotal measures the text.
					m_GuiStyle.wordWrap = true;

                    if (UnityTool.KeyBoard_IsCooldown() == false)
                    {
                        GUI.skin.textArea = GuiStyle;
                        if (UnityTool.s_keyboard_use_controlname == null)
                        {
                            GUI.SetNextControlName(ID);
                            UnityTool.s_keyboard_lastuse_controlname = ID;
                        }
                        else
                        {
                            GUI.SetNextControlName(UnityTool.s_keyboard_use_controlname);
                            UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
                        }
                        try
                        {
                            Text = GUI.TextArea(new Rect(
							m_GUIRect.x * fontScaleInv - m_tmpRect.x,
							m_GUIRect.y * fontScaleInv - m_tmpRect.y,
							m_GUIRect.width * fontScaleInv, 
							m_GUIRect.height * fontScaleInv ), 
							m_Text, m_TextLength );
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            // もし画面外の入力があってもスルー
                        }
                    }
				}
				
				GUI.EndGroup ();
			}
		} else {
			// Example with fontScaleInv 1: a control at y 50 with height 30 gives a group at y 34
			// with height 62, and the control is placed at (0, 16) inside it with its original
			// height of 30.
			float x = m_GUIRect.x * fontScaleInv;
			float y = (m_GUIRect.y * fontScaleInv) - m_FreeSpace;
			float width = m_GUIRect.width * fontScaleInv;
			float height = (m_GUIRect.height * fontScaleInv) + (m_FreeSpace*2);
			m_tmpRect.x		= x;
			m_tmpRect.y		= y;
			m_tmpRect.width	= width;
			m_tmpRect.height	= height;
			
			GUI.BeginGroup  ( m_tmpRect );

			if ( m_GuiTextField ) {
				
				m_GuiStyle.wordWrap = false;
				m_GuiStyle.clipping = TextClipping.Clip;

                if (UnityTool.KeyBoard_IsCooldown() == false)
                {
                    GUI.skin.textField = GuiStyle;
                    if (UnityTool.s_keyboard_use_controlname == null)
                    {
                        GUI.SetNextControlName(ID);
                        UnityTool.s_keyboard_lastuse_controlname = ID;
                    }
                    else
                    {
                        GUI.SetNextControlName(UnityTool.s_keyboard_use_controlname);
                        UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
                    }
                    try
                    {
                        Text = GUI.TextField(new Rect(
						0.0f,
						m_FreeSpace,
						width, 
						height-(m_FreeSpace*2)), 
						m_Text, m_TextLength );
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        // もし画面外の入力があってもスルー
                    }
                }
			} else {
				
				m_GuiStyle.wordWrap = true;
				// Overflow lets wrapped text draw past the area's edges, up to the group bounds
				// and its m_FreeSpace padding.
				m_GuiStyle.clipping = TextClipping.Overflow;

                if (UnityTool.KeyBoard_IsCooldown() == false)
                {
                    GUI.skin.textArea = GuiStyle;
                    if (UnityTool.s_keyboard_use_controlname == null)
                    {
                        GUI.SetNextControlName(ID);
                        UnityTool.s_keyboard_lastuse_controlname = ID;
                    }
                    else
                    {
                        GUI.SetNextControlName(UnityTool.s_keyboard_use_controlname);
                        UnityTool.s_keyboard_lastuse_controlname = UnityTool.s_keyboard_use_controlname;
                    }
                    try
                    {
                        Text = GUI.TextArea(new Rect(
						0.0f, 
						m_FreeSpace,
						width, 
						height-(m_FreeSpace*2)),
						m_Text, m_TextLength );
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        // もし画面外の入力があってもスルー
                    }
                }
			}

			
			GUI.EndGroup ();
		}
	}

	/// <summary>
	/// The type argument is ignored, so both overloads return a new default EditTextView.
	/// </summary>
	public static EditTextView Create()
	{
		return Create(string.Empty);
	}

	public static EditTextView Create(string type)
	{
		EditTextView pView = new EditTextView();
		return pView;
	}

	/// <summary>
	/// Besides the base fields, only TextLength and LineMax are copied. Secure, Mail, GuiTextField,
	/// GuiFontAlphaZero, IsTouchCheck and the range-fix flag stay as the target had them. The cast
	/// throws if view is not an EditTextView.
	/// </summary>
	public override void CopyTo(ViewBase view)
	{
		base.CopyTo(view);
		EditTextView work = (EditTextView)view;
		work.TextLength = m_TextLength;
		work.LineMax = m_LineMax;
	}

	/// <summary>
	/// A clone therefore carries only what CopyTo copies, and its other flags keep their defaults.
	/// </summary>
	public override ViewBase DeepClone()
	{
		EditTextView pNewObj = new EditTextView();
		this.CopyTo(pNewObj);
		return pNewObj;
	}

    public void SetTextRangeFix(bool fix)
    {
        m_TextRangeFix = fix;
    }
}
