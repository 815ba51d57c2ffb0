/*
 * Loads one of two fixed GameObject assets, chosen by eFileId, from an asset bundle. AssetInit
 * maps the id to a resource name, derives the bundle name from it and passes both names to the
 * base loader. InitData fetches the object and returns false when it is missing or is not a
 * GameObject.
 */
using UnityEngine;


/// <summary>
/// エフェクトVOデータアセットローダー
/// </summary>
public class ComAssetLoadVoAnime : ComAssetLoadBase
{
	//
	//	定義
	//

	public enum eFileId : int
	{
		NONE = 0,			//!< ファイルIDなし
		VO_EVW,				//!< エフェクト切替でのボイスファイル
		VO_RW,				//!< レース時でのボイスファイル

		NUM,				//!< ファイルIDの数
	}


	//
	//	メンバー
	//

	private GameObject m_VoAnime;


	//
	//	プロパティ
	//

	public GameObject VoAnime
	{
		get
		{
			return m_VoAnime;
		}
	}


	// コンストラクタ
	public ComAssetLoadVoAnime(eFileId id = eFileId.NONE)
	{
		if (id != eFileId.NONE)
		{
			AssetInit(id);
		}
	}

	// 初期化
	public void AssetInit(eFileId id)
	{
		string resourceName = null;
		string bundleName = null;

		switch(id)
		{
		case eFileId.VO_EVW:
			resourceName = "vo_evw";
			break;
		case eFileId.VO_RW:
			resourceName = "vo_rw";
			break;
		}

		// NONE, NUM or any other value leaves resourceName null, so nothing is initialized.
		if (resourceName != null)
		{
			//バンドル名作成
			bundleName = AssetBundleData.ConvAssetResourceNameToBundleName(resourceName);

			//初期化
			AssetInit(bundleName, resourceName);
		}
	}

	// クリーン
	override public void AssetClean()
	{
		// Cleared so that VoAnime returns null after cleanup.
		m_VoAnime = null;

		base.AssetClean();
	}

	// データの取得
	override protected bool InitData()
	{
		//アセットバンドルがダウンロードされていて
		m_VoAnime = AssetBundleData.InitData(m_ResourceName, m_AssetNo) as GameObject;

		//アセットが読み込めた時
		if(m_VoAnime != null) return(true);

		return(false);
	}
};
