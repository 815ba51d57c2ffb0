/*
 * Binds to a SwfView2 in a layout screen and controls its sprite animation. The constructor
 * locates the view through a unit, an optional parent layout and an optional support view, then
 * builds a SpriteAnime from an animation list and assigns it to the view. Play ranges are stored
 * by the SetLabel_ methods and read by the Play_ methods, so labels are set before playing. When
 * the view is not found, each method does nothing and IsPlayAnime returns false.
 */
using System;


/*
 * アニメーションスプライトレイアウトアイテム
 * */
public class LayoutSwfView : ILayoutItem
{

	private LayoutScreen m_LayoutScreen;
	private SwfView2 m_SwfView;
	private string m_UnitId;
	private AbsoluteView2 m_ParentAbsoluteLayout;

	/// <summary>
	/// -1 means no range was set; the Play_ methods still pass these values cast to Int16.
	/// </summary>
	private int m_Label_Loop_Start = -1;
	private int m_Label_Loop_End = -1;
	private int m_Label_Once_Start = -1;
	private int m_Label_Once_End = -1;
	private int m_Label_Stop_Start = -1;
	private int m_Label_Stop_End = -1;

	/// <summary>
	/// Stored and returned only; this class does not use it itself.
	/// </summary>
	private int m_CustomPlayStep = -1;

	private string m_CollectorName;


	//コンストラクタ
	public LayoutSwfView(LayoutScreen a_layout_screen, string a_unit_id, LayoutAbsolute a_layoutabsolute, string a_support_id, string a_id, string a_src_id, bool a_enable, Type a_swf_type, string[] a_swf_animlist, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA a_swf_imageid)
	{
		m_LayoutScreen = a_layout_screen;
		m_SwfView = null;
		m_UnitId = null;
		m_ParentAbsoluteLayout = null;

		m_Label_Loop_Start = -1;
		m_Label_Loop_End = -1;
		m_Label_Stop_Start = -1;
		m_Label_Stop_End = -1;
		m_Label_Once_Start = -1;
		m_Label_Once_End = -1;

		m_CustomPlayStep = -1;
		m_CollectorName = null;

		if ( m_LayoutScreen != null )
		{
			nsComDisp2DScreen.Disp2DScreen2 scr = m_LayoutScreen.GetRawScreen();

			if (scr != null)
			{
				m_UnitId = a_unit_id;

				// A null unit id falls back to unit "-1".
				if (m_UnitId == null) m_UnitId = "-1";

				nsComDisp2DScreen.UnitLayout2 unit = scr.GetUnit(m_UnitId, true );

				if (unit != null)
				{
					AbsoluteView2 layoutinitem = null;

					if (a_layoutabsolute != null)
					{
						layoutinitem = a_layoutabsolute.GetRawAbsolute();
					}

					// Without a usable LayoutAbsolute, the search starts at the unit's root view.
					if (layoutinitem == null)
					{
						layoutinitem = unit.layout.Root;
					}

					AbsoluteView2 layoutabsolute = null;

					// A support id narrows the search to that descendant; if it is not found,
					// m_SwfView stays null.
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
							m_SwfView = layoutabsolute.FindViewFromId(a_id, true) as SwfView2;
						if( m_SwfView != null )
						{
							m_ParentAbsoluteLayout = m_SwfView.Parent as AbsoluteView2;
						}
						else
						{
						}
					}
				}
			}
		}


		if ( m_SwfView != null)
		{
			m_ParentAbsoluteLayout = m_SwfView.Parent as AbsoluteView2;

			SpriteAnime anime = new SpriteAnime();
			bool is_filehit = false;
			int use_index = -1;

			// Matches on the last path segment after '/' or '\', case-insensitively, e.g.
			// "anim/Foo" matches a_src_id "FOO". Without a match the first entry, index 0, is
			// used; an empty list leaves -1.
			for (int i = 0; i < a_swf_animlist.Length; i++)
			{
				string[] spl = a_swf_animlist[i].Split( new char[] { '/', '\\' } );
				string file_ = spl[ spl.Length - 1 ];

				if (use_index < 0)
				{
					use_index = i;
				}

				if (file_.ToUpper() == a_src_id.ToUpper())
				{
					is_filehit = true;
					use_index = i;
					break;
				}
			}

			if( ! is_filehit )
			{
			}

			//-1のときは、ターミナル

			if (a_swf_imageid == nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL)
			{
				// The terminal id goes to SetAnime as -1; other ids pass their enum value.
				anime.SetAnime(use_index, a_swf_animlist, -1);
			}
			else
			{
				anime.SetAnime(use_index, a_swf_animlist, (int)a_swf_imageid);
			}

			anime.m_AnimeName = a_id;

			nsComDisp2DScreen.Disp2DScreen2 scr = m_LayoutScreen.GetRawScreen();

			// The sprite is assigned only when the raw screen exists, but visibility is set either
			// way.
			if (scr != null)
			{
				m_SwfView.Sprite = anime;
			}
			m_SwfView.SetDisp(a_enable);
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

	public void SetCustomDrawLayer( Render2DManager.eLayer a_layer )
	{
		if( m_SwfView != null )
		{
			m_SwfView.DrawLayer = a_layer;
		}
	}

	public void SetEnable(bool a_flag)
	{
		if( m_SwfView != null )
		{
			m_SwfView.SetDisp( a_flag );
		}
	}

	public void SetColor(string a_color_string)
	{
		if( m_SwfView != null )
		{
			m_SwfView.OffsetColor = m_LayoutScreen.GetColorFromString(a_color_string);
		}
	}

	public void SetLabel_Loop(int a_label_start, int a_label_end)
	{
		m_Label_Loop_Start = a_label_start;
		m_Label_Loop_End = a_label_end;
	}

	public void SetLabel_Once(int a_label_start, int a_label_end)
	{
		m_Label_Once_Start = a_label_start;
		m_Label_Once_End = a_label_end;
	}

	public void SetLabel_Stop(int a_label_start, int a_label_end)
	{
		m_Label_Stop_Start = a_label_start;
		m_Label_Stop_End = a_label_end;
	}

	/// <summary>
	/// Swaps the texture of the given sprite number, 0 by default.
	/// </summary>
	public void ReplaceImage(TextureChain a_texture, int a_sprite_no = 0)
	{
		if( m_SwfView != null )
		{
			m_SwfView.Sprite.SetSpriteReplaceTexture(a_sprite_no, a_texture);
		}
	}

	public void ReplaceImage(int a_id_src, int a_id_dst)
	{
		if( m_SwfView != null )
		{
			m_SwfView.Sprite.ReplaceImage(a_id_src, a_id_dst);
		}
	}

	public bool IsPlayAnime()
	{
		if (m_SwfView != null)
		{
			return m_SwfView.IsPlaying();
		}

		return false;
	}

	/// <summary>
	/// Plays the loop range stored by SetLabel_Loop.
	/// </summary>
	public void Play_Loop()
	{
		if( m_SwfView != null )
		{
			m_SwfView.Sprite.PlayLoopByLabel( (Int16)m_Label_Loop_Start, (Int16)m_Label_Loop_End );
		}
	}

	public void Play_Once()
	{
		if( m_SwfView != null )
		{
			m_SwfView.Sprite.PlayOnceByLabel( (Int16)m_Label_Once_Start, (Int16)m_Label_Once_End );
		}
	}

	public void Play_Stop()
	{
		if( m_SwfView != null )
		{
			// Plays the stop range once, through the same call Play_Once uses.
			m_SwfView.Sprite.PlayOnceByLabel( (Int16)m_Label_Stop_Start, (Int16)m_Label_Stop_End );
		}
	}

	public void Play_Per(float a_per)
	{
		if( m_SwfView != null )
		{
			// Scales the fraction to a frame by truncation, e.g. 0.5 gives 49 and 1.0 gives 99;
			// looping from that frame to itself holds one frame.
			int frame_use = (int)(99.0f * a_per);
			m_SwfView.Sprite.PlayLoopByFrame( (UInt16)frame_use, (UInt16)frame_use );
		}
	}

	public void SetCustomPlayStep( int a_step )
	{
		m_CustomPlayStep = a_step;
	}
	public int GetCustomPlayStep()
	{
		return m_CustomPlayStep;
	}
}
