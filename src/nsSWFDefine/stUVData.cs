/*
 * Holds the UV record for one SWF sprite: the pack image it comes from, that image's size, and its
 * UV position, UV size and centre as two-element arrays.
 */
namespace nsSWFDefine
{
	/// <summary>
	/// SWFスプライト1枚分のUV情報
	/// </summary>
	public struct stUVData
	{
		public int		m_image_id;		// パック画像ID
		public short[]	m_image_size;	// 画像サイズ（幅,高さ）
		public float[]	m_uv_pos;		// UV位置（u,v）
		public float[]	m_uv_size;		// UVサイズ（幅,高さ）
		public float[]	m_center;		// 中心（x,y）

		/// <summary>
		/// The arrays are stored by reference, so the record shares them with the caller.
		/// </summary>
		public stUVData( int image_id, short[] image_size, float[] uv_pos, float[] uv_size, float[] center )
		{
			m_image_id		= image_id;
			m_image_size	= image_size;
			m_uv_pos		= uv_pos;
			m_uv_size		= uv_size;
			m_center		= center;
		}
	}
}
