/*
 * Plain data holders for 2D layouts. One holds a layout path with optional texture/UV path pairs;
 * another holds the loaded view template, textures and UV lists, linked back to the path they came
 * from.
 */
using SelreVio;

namespace nsComDisp2DScreen
{
	public class TexUVPath
	{
		public TexUVPath(string tex_path, string uv_path)
		{
			this.m_tex_path = tex_path;
			this.m_uv_path = uv_path;
		}

		public string m_tex_path;

		public string m_uv_path;
	}

	public class UnitLayoutResource
	{
		public UnitLayoutResource(UnitLayoutPath a_path = null)
		{
			this.path = a_path;
		}

		public ViewTemplateItem m_viewtemplateitem;

		public TextureChain[] m_texture_list;

		public UvListFile[] m_uvlistfile_list;

		public bool m_isanime;

		public UnitLayoutPath path;
	}

	public class UnitLayoutPath
	{
		public UnitLayoutPath(string layout_path, params TexUVPath[] texuv_path)
		{
			this.m_layout_path = layout_path;
			this.m_texuv_path = texuv_path;
		}

		public string layout_path
		{
			get
			{
				// Concatenating with an empty string turns a null path into an empty string.
				return string.Empty + this.m_layout_path;
			}
		}

		public int texuv_num
		{
			get
			{
				return this.m_texuv_path.Length;
			}
		}

		public TexUVPath[] texuv_path
		{
			get
			{
				return this.m_texuv_path;
			}
		}

		public bool texuv_enable
		{
			get
			{
				return this.m_texuv_path != null && this.m_texuv_path.Length != 0;
			}
		}

		/// <summary>
		/// This is the exact negation of texuv_enable: a layout counts as animated only when it has
		/// no texture/UV pairs, whether the array is null or empty.
		/// </summary>
		public bool anim_enable
		{
			get
			{
				return this.m_texuv_path == null || this.m_texuv_path.Length == 0;
			}
		}

		public void SetTexUVPath(TexUVPath[] texuv_path)
		{
			this.m_texuv_path = texuv_path;
		}

		private string m_layout_path;

		private TexUVPath[] m_texuv_path;
	}
}
