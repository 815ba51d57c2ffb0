/// <summary>
/// 精霊(アイギス)の絵のアセットローダー. 番号は精霊番号で、絵は UvList と UvData で渡す.
/// 精霊の無い番号は何も読まずに失敗で終わる.
/// </summary>
public class ComAssetLoadAegis : ComAssetLoadBase
{
	/// <summary>
	/// Filled by InitData and cleared by AssetClean.
	/// </summary>
	private TexUVList			m_UvList;	//!< 絵1枚のUVリスト
	private UvData_And_Texture	m_UvData;	//!< 絵

	public TexUVList UvList
	{
		get
		{
			return m_UvList;
		}
	}

	public UvData_And_Texture UvData
	{
		get
		{
			return m_UvData;
		}
	}

	// コンストラクタ(精霊の絵).
	public ComAssetLoadAegis(int spiritNo)
	{
		// An unknown number leaves AssetInit uncalled. This loader uses the spirit's B texture
		// files, while the effect subclass uses the A files.
		ParamSpirit spirit = ParamCommon.GetSpirit(spiritNo);
		if (spirit != null)
		{
			AssetInit(spirit.GetAssetTextureBFileName(), spirit.GetResourceTextureBFileName());
		}
	}

	// 派生で別の絵を読む時.
	protected ComAssetLoadAegis()
	{
	}

	// アセットクリーン.
	override public void AssetClean()
	{
		// The picture references are dropped before the base class releases the bundle data.
		m_UvList = null;
		m_UvData = null;

		base.AssetClean();
	}

	// データの取得(テクスチャ全体を1枚の絵にする).
	override protected bool InitData()
	{
		// The resource name serves as both the UV list key and the lookup name, so the whole
		// texture becomes a single entry.
		TextureChain texture = TextureChain.CreateTextureChain(AssetBundleData.InitData(m_ResourceName, m_AssetNo));
		if(texture == null) return(false);

		m_UvList = new TexUVList();
		m_UvList.InitOneTexture(m_ResourceName, texture);
		m_UvData = m_UvList.GetUVDataAndTexture(m_ResourceName);
		return(true);
	}
};
