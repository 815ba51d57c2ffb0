/// <summary>
/// Wraps a TextView2 found in a layout screen the same way the other layout items do: unit id
/// (default "-1"), optional parent layout, optional support view, then the view id. A found view
/// gets the requested visibility and empty text at construction. SetTextFormat formats text through
/// LayoutDataTool and can clear the drawn text when nothing would show. Other members read or set
/// view properties, and do nothing or return zeros or empty text when the view was not found.
/// </summary>
public class LayoutTextView : ILayoutItem
{
	private LayoutScreen m_LayoutScreen;
	private string m_UnitId;
	private AbsoluteView2 m_ParentAbsoluteLayout;
	private TextView2 m_TextView;

	/// <summary>
	/// Set in the constructor; this class does not read it.
	/// </summary>
	private float m_DragLimit = 100.0f;

	private string m_CollectorName;

	public LayoutTextView(LayoutScreen a_layout_screen, string a_unit_id, LayoutAbsolute a_layoutabsolute, string a_support_id, string a_id, bool a_enable)
	{
		m_LayoutScreen = a_layout_screen;
		m_UnitId = null;
		m_ParentAbsoluteLayout = null;
		m_TextView = null;

		m_DragLimit = 100.0f;
		m_CollectorName = null;

		if ( m_LayoutScreen != null )
		{
			nsComDisp2DScreen.Disp2DScreen2 scr = m_LayoutScreen.GetRawScreen();

			if (scr != null)
			{

				m_UnitId = a_unit_id;

				if (m_UnitId == null) m_UnitId = "-1";

				nsComDisp2DScreen.UnitLayout2 unit = scr.GetUnit(m_UnitId, true );

				if (unit != null)
				{
					AbsoluteView2 layoutinitem = null;
					
					if( a_layoutabsolute != null )
					{
						layoutinitem = a_layoutabsolute.GetRawAbsolute();
					}

					if (layoutinitem == null)
					{
						layoutinitem = unit.layout.Root;
					}

					AbsoluteView2 layoutabsolute = null;

					if( a_support_id == null )
					{
						layoutabsolute = layoutinitem;
					}
					else
					{
						layoutabsolute = layoutinitem.FindViewFromId(a_support_id, true) as AbsoluteView2;
						if (layoutabsolute == null)
						{
						}
					}

					if( a_id != null )
					{
						if( layoutabsolute != null )
							m_TextView = layoutabsolute.FindViewFromId(a_id, true) as TextView2;
						if (m_TextView != null )
						{
							// Kept for GetParentDrawPos; null when the parent is not an
							// AbsoluteView2.
							m_ParentAbsoluteLayout = m_TextView.Parent as AbsoluteView2;
							m_TextView.SetDisp(a_enable);
							m_TextView.TextData = string.Empty;
						}
						else
						{
						}
					}
				}
			}
		}
	}


	public void SetFinish()
	{
		if( m_CollectorName != null && m_LayoutScreen != null )
		{
			LayoutItemCollector collector = m_LayoutScreen.GetLayoutItemCollector();

			if( collector != null )
			{
				collector.UnReg_LayoutItem( m_CollectorName, this );
			}
			else
			{
			}
		}
		else
		{
		}
	}
	public void RegToLayoutItemCollector( string a_collector_name )
	{
		if( m_LayoutScreen != null )
		{
			LayoutItemCollector collector = m_LayoutScreen.GetLayoutItemCollector();

			if( collector != null )
			{
				m_CollectorName = a_collector_name;
			
				collector.Reg_LayoutItem( m_CollectorName, this );
			}
			else
			{
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// The formatted string always goes into TextData. With a_directsetoff, SetText(null) is also
	/// called when any ancestor is hidden or the result is null or empty, e.g. a hidden parent
	/// leaves TextData set but passes null to SetText.
	/// </summary>
	public void SetTextFormat(bool a_directsetoff, string a_textformat, params object[] a_param)
	{
		if( m_TextView != null )
		{
			m_TextView.TextData = LayoutDataTool.TextFormatConvert(a_textformat, a_param);

			if( a_directsetoff )
			{
				bool calc_flag = false;
				if( ! calc_flag )
				{
					//親が表示状態ではない場合
					for( ViewBase2 node = m_TextView.Parent; node != null; node = node.Parent )
					{
						// Checks every ancestor up to the root; one hidden node is enough.
						if( ! node.IsDisp() )
						{
							calc_flag = true;
							break;
						}
					}
				}

				//文字列が0の場合は描画スルー
				if( ! calc_flag )
				{
					if( m_TextView.TextData == null )
					{
						calc_flag = true;
					}
					else if( m_TextView.TextData.Length <= 0 )
					{
						calc_flag = true;
					}
				}

				if( calc_flag )
				{
					m_TextView.SetText(null);
				}
			}
		}
	}

	public string GetText()
	{
		if( m_TextView != null )
		{
			return m_TextView.TextData;
		}

		return string.Empty;
	}

	/// <summary>
	/// Turns on both rich color options of the view.
	/// </summary>
	public void SetRitchTextMode()
	{
		if( m_TextView != null )
		{
			m_TextView.SetRichColorUse();
			m_TextView.SetRichColorUse2();
		}
	}

	/// <summary>
	/// Sets the shadow flag and forces the shadow on; SetMustShadeOff mirrors this.
	/// </summary>
	public void SetMustShadeOn()
	{
		if( m_TextView != null )
		{
			m_TextView.ShadowFg1 = true;
			m_TextView.SetShadowOnForcibly();
		}
	}

	public void SetMustShadeOff()
	{
		if( m_TextView != null )
		{
			m_TextView.ShadowFg1 = false;
			m_TextView.SetShadowOffForcibly();
		}
	}

	public void SetEnable(bool a_flag)
	{
		if( m_TextView != null )
		{
			m_TextView.SetDisp( a_flag );
		}
	}

	/// <summary>
	/// Returns the view's mask matrix position, or 0,0 when the view is missing.
	/// </summary>
	public void GetDrawPos(out float a_x, out float a_y)
	{
		if( m_TextView != null )
		{
			a_x = m_TextView.MaskMtxPosX;
			a_y = m_TextView.MaskMtxPosY;
		}
		else
		{
			a_x = 0;
			a_y = 0;
		}
	}

	public void GetParentDrawPos(out float a_x, out float a_y)
	{
		if( m_ParentAbsoluteLayout != null )
		{
			a_x = m_ParentAbsoluteLayout.MaskMtxPosX;
			a_y = m_ParentAbsoluteLayout.MaskMtxPosY;
		}
		else
		{
			a_x = 0;
			a_y = 0;
		}
	}

	public void GetDrawWidth(out float a_w, out float a_h)
	{
		if( m_TextView != null )
		{
			a_w = m_TextView.DrawRect.width;
			a_h = m_TextView.DrawRect.height;
		}
		else
		{
			a_w = 0;
			a_h = 0;
		}
	}

	/// <summary>
	/// Base position of the view; SetOffsetPos writes the same pair.
	/// </summary>
	public void GetOffsetPos(out float a_x, out float a_y)
	{
		if( m_TextView != null )
		{
			a_x = m_TextView.BaseX;
			a_y = m_TextView.BaseY;
		}
		else
		{
			a_x = 0;
			a_y = 0;
		}
	}

	public void SetOffsetPos(float a_x, float a_y)
	{
		if( m_TextView != null )
		{
			m_TextView.BaseX = a_x;
			m_TextView.BaseY = a_y;
		}
	}

	public void SetColor(string a_color_string)
	{
		if( m_TextView != null )
		{
			m_TextView.OffsetColor = m_LayoutScreen.GetColorFromString(a_color_string);
		}
	}

	public void SetWrapMode(bool a_flag)
	{
		if( m_TextView != null )
		{
			m_TextView.GuiStyle.wordWrap = a_flag;
		}
	}

	/// <summary>
	/// True selects GUI drawing, false sprite drawing.
	/// </summary>
	public void SetGuiMode(bool a_flag)
	{
		if( m_TextView != null )
		{
			if (a_flag)
			{
				m_TextView.DrawMode = ViewBase2.eDrawMode.GUI;
			}
			else
			{
				m_TextView.DrawMode = ViewBase2.eDrawMode.SPRITE;
			}
		}
	}

	public void DrawMustFlag(bool a_flag)
	{
		if( m_TextView != null )
		{
			m_TextView.DrawOverFg = a_flag;
		}
	}
}
