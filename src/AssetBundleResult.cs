/*
 * Carries the outcome of one bundle request: the request path, an error string, and one payload,
 * which is either a bundle, a TextureChain, or text with bytes. The constructor used decides which
 * payload field is set; the others stay null.
 */
using UnityEngine;

/// <summary>
/// アセットバンドルのリクエスト（AssetBundleRequest）の結果
/// </summary>
public class AssetBundleResult
{
	private string m_Path;
	private AssetBundle m_AssetBundle;
	private TextureChain m_Texture;
	private string m_Text;
	private byte[] m_Bytes;
	private string m_Error;

	public AssetBundleResult( string path, AssetBundle asset_bundle, string error )
	{
		m_Path = path;
		m_AssetBundle = asset_bundle;
		m_Error = error;
	}

	public AssetBundleResult( string path, TextureChain texture, string error )
	{
		m_Path = path;
		m_Texture = texture;
		m_Error = error;
	}

	public AssetBundleResult( string path, string text, byte[] bytes, string error )
	{
		m_Path = path;
		m_Text = text;
		m_Bytes = bytes;
		m_Error = error;
	}

	public string Path
	{
		get { return m_Path; }
	}

	public AssetBundle AssetBundle
	{
		get { return m_AssetBundle; }
	}

	/// <summary>アセットバンドルの中のアセットを名前で取り出す</summary>
	public Object LoadObject( string name )
	{
		// Only results built with the AssetBundle constructor hold a bundle to load from.
		return m_AssetBundle.Load( name );
	}
}
