/// <summary>
/// テクスチャ上の1画像分のUV（0～1の正規化座標）
/// </summary>
public class TexUVData
{
	public string	name	= string.Empty;
	/// <summary>
	/// All four values use 0–1 texture space, so 0.5 means half the texture.
	/// </summary>
	public float	u;
	public float	v;
	public float	width;
	public float	height;
}
