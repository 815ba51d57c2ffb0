/// <summary>
/// アセットローダーの基底.
/// AssetInit でアセットバンドル名とリソース名を決め、AssetLoad を毎フレーム呼ぶ.
/// AssetLoad は読み込みが終わると(成功も失敗も) true を返し、読み込めたら派生の InitData がアセットを取り出す.
/// </summary>
public abstract class ComAssetLoadBase
{
	/// <summary>
	/// Stays -1 until a load completes, and is set back to -1 by AssetClean.
	/// </summary>
	protected int		m_AssetNo = -1;		//!< データ番号(読み込み後)
	protected string	m_ResourceName;		//!< リソース名
	private string		m_BundleName;		//!< アセットバンドル名
	private bool		m_LoadSuccess;		//!< 読み込めてデータを取り出せた

	public bool IsLoadSuccess
	{
		get
		{
			return m_LoadSuccess;
		}
	}

	// アセット初期化.
	public void AssetInit(string bundleName, string resourceName)
	{
		m_BundleName	= bundleName;
		m_ResourceName	= resourceName;
		// Resetting here lets one loader instance be reused for another asset.
		m_AssetNo		= -1;
		m_LoadSuccess	= false;
	}

	// 読み込み. 終わったら true(リストに無い・失敗も終わり).
	public bool AssetLoad()
	{
		// READ means the bundle is still loading, so false is returned and the call is repeated
		// next frame.
		switch(AssetBundleData.ContReadReq(m_BundleName))
		{
		case (int)AssetBundleLile.eError.READ:
			return(false);
		case (int)AssetBundleLile.eError.END:
			// The data number is looked up first because InitData reads m_AssetNo.
			m_AssetNo		= AssetBundleData.ChkFileName(m_BundleName, 1);
			m_LoadSuccess	= InitData();
			return(true);
		}
		// Any other result code ends the load as a failure.
		m_LoadSuccess = false;
		return(true);
	}

	// アセットクリーン(アセットバンドルを解放する).
	virtual public void AssetClean()
	{
		// The bundle is released through m_AssetNo, which is -1 if it was never loaded.
		AssetBundleData.SetDeleteData(m_AssetNo);
		m_AssetNo		= -1;
		m_LoadSuccess	= false;
	}

	// データの取得. 取り出せたら true.
	abstract protected bool InitData();
};
