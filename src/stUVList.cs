/*
 * Stores an image region, converting its pixel position and size to UVs by dividing by the image
 * size: a 256x128 image with upos 64 and vpos 32 gives UV position 0.25, 0.25; center is kept as
 * given.
 */
using UnityEngine;

//-------------------------------------------------------------------
//! UV情報
//-------------------------------------------------------------------
public struct stUVList
{
	public short m_ImageId;
	public short m_OriginalId;
	public short[] m_ImageSize;
	public float[] m_UvPos;
	public float[] m_UvSize;
	public float[] m_Center;

	public stUVList( short imgId, short imgOriginalId, short sizeX, short sizeY, float upos, float vpos, float usize, float vsize, float centerX, float centerY )
	{
		m_ImageId = imgId;
		m_OriginalId = imgOriginalId;
		m_ImageSize = new short[] { sizeX, sizeY };
		m_UvPos = new float[] { upos / sizeX, vpos / sizeY };
		m_UvSize = new float[] { usize / sizeX, vsize / sizeY };
		m_Center = new float[] { centerX, centerY };
	}
}
