/*
 * Loads a TextAsset from an asset bundle. AssetInit derives the bundle name from the resource name
 * and hands both names to the base loader. InitData fetches the asset and returns true only when
 * it loads as a TextAsset.
 */
using UnityEngine;

/// <summary>
/// SprUvデータアセットローダー
/// </summary>
public class ComAssetLoadSprUv : ComAssetLoadBase
{
	private TextAsset m_SprUvData;//!< SprUvデータアセット

	public TextAsset SprUvData
	{
		get
		{
			return m_SprUvData;
		}
	}

	// コンストラクタ
	public ComAssetLoadSprUv(string resourceName = null)
	{
		// A null name leaves the loader uninitialized until AssetInit is called.
		if (resourceName != null)
		{
			AssetInit(resourceName);
		}
	}

	/// <summary>
	/// アセット初期化.
	/// </summary>
	/// <param name="resourceName">初期化パラメータ</param>
	public void AssetInit(string resourceName)
	{
		if (resourceName != null)
		{
			//バンドル名作成
			string bundleName = AssetBundleData.ConvAssetResourceNameToBundleName(resourceName);

			//初期化
			base.AssetInit(bundleName, resourceName);
		}
	}

	// アセットクリーン.
	override public void AssetClean()
	{
		// Cleared so that SprUvData returns null after cleanup.
		m_SprUvData = null;

		base.AssetClean();
	}

	// データの取得.
	override protected bool InitData()
	{
		//アセットバンドルがダウンロードされていて
		m_SprUvData = AssetBundleData.InitData(m_ResourceName, m_AssetNo) as TextAsset;

		//アセットが読み込めた時
		if(m_SprUvData != null) return(true);

		return(false);
	}
};
