/// <summary>
/// UVとそのテクスチャ、UVリストのサイズ（uv値に掛けるピクセル数）
/// </summary>
public class UvData_And_Texture
{
	public TexUVData	uvdata;
	public TextureChain	texture;
	public string		uvlist_name;
	/// <summary>
	/// Example: a uv width of 0.25 with uvlist_width 512 gives 128 pixels.
	/// </summary>
	public float		uvlist_width;
	public float		uvlist_height;
}
