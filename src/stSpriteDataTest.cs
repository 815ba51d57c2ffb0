/*
 * Groups the matrix, image size, UV rectangle and colors set on a sprite.
 */
using UnityEngine;

// スプライトに設定するデータ群の構造体
public struct stSpriteDataTest
{
	public Matrix23 m_Mtx;
	public Vector2 m_ImageSize;
	public Vector2 m_UvPos;
	public Vector2 m_UvSize;
	public Color m_BaseColor;
	public Color m_OffsetColor;

	/// <summary>
	/// Sets an opaque white base color, a zero offset color and a 1×1 UV size.
	/// </summary>
	public void Initialize()
	{
		m_Mtx = new Matrix23(0.0f);
		m_ImageSize = new Vector2();
		m_UvPos = new Vector2(0.0f, 0.0f);
		m_UvSize = new Vector2(1.0f, 1.0f);
		m_BaseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		m_OffsetColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	}
}
