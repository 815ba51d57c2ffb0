/*
 * Preloads soldier model bundles for one organize page: ContReadModelReq records the page and
 * clears ModelReadFg, GetOrgData builds a duplicate-free list of model numbers, and
 * ContReadAssetBundleModelOrg is polled each frame to request them in turn. Spirit models load
 * directly by number.
 */
using System.Collections.Generic;

/// <summary>
/// 兵士・精霊のモデルのアセットバンドル読み込み
/// 編成中のキャラの兵士モデルは、編成が変わるたびに村で先読みしておく
/// </summary>
public static class ComResources
{
	/// <summary>
	/// 武器種類（eWeaponKind）ごとの兵士モデル番号の基準. 兵士の種類ごとに 100 ずつ足した番号になる
	/// </summary>
	public static int[] m_ConvWeaponKindToModelId = new int[] { 1, 2, 3, 4, 5, 6, 7 };

	/// <summary>兵士モデルの先読みが済んでいる（読み込み待ちでない）. 村はこれが立つまで画面を移らない</summary>
	public static bool ModelReadFg = true;
	/// <summary>先読みする兵士モデルを編成から取り直す要求</summary>
	public static bool ModelUnitReadChkReq = false;

	private static int m_ReadPage = 0;
	private static List<int> m_ModelList = new List<int>();
	private static int m_ReadIndex = 0;

	/// <summary>兵士モデルのアセットバンドルの種類（低画質の端末は低画質用）</summary>
	public static AssetBundleDef.eKind GetSoldierAssetBundleKind()
	{
		if( ComUpdate.Instance.LowTextureFg ){
			return AssetBundleDef.eKind.MOD_SOLDIER_LOW;
		}
		return AssetBundleDef.eKind.MOD_SOLDIER;
	}

	/// <summary>編成ページの兵士モデルの先読みを要求する</summary>
	public static void ContReadModelReq( int page )
	{
		m_ReadPage = page;
		ModelUnitReadChkReq = true;
		ModelReadFg = false;
	}

	/// <summary>要求された編成ページから読む兵士モデルを取り出す</summary>
	public static void GetOrgData()
	{
		m_ModelList.Clear();
		m_ReadIndex = 0;
		ParamOrganize org = ComUser.GetOrgData( m_ReadPage );
		if( org == null ){
			return;
		}
		for( int pos = 0; pos < ParamOrganize.POSITION_MAX; pos++ ){
			OwnerChara chara = ComUser.GetCharaIdToOwnerChara( org.GetCharaId( pos ) );
			if( chara == null ){
				continue;
			}
			// -1 stands for no weapon, either because EquipWeaponId is negative or because the id
			// matches no owned weapon, and it is passed on as the kind.
			int kind = -1;
			if( chara.EquipWeaponId >= 0 ){
				OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( chara.EquipWeaponId );
				if( weapon != null ){
					kind = ParamCommon.GetWeapon( weapon.WeaponNo ).GetParam( ParamWeapon.KIND );
				}
			}
			int model_no = ParamCommon.GetCharaBodyOffset( kind, chara.GetParamChara().GetParam( ParamChara.CHARA_UNIQUE_ID ) );
			// Negative results are skipped, and a model shared by several characters is listed
			// only once.
			if( model_no >= 0 && !m_ModelList.Contains( model_no ) ){
				m_ModelList.Add( model_no );
			}
		}
	}

	/// <summary>兵士モデルの先読み. 終わった（取り消した）らtrue</summary>
	public static bool ContReadAssetBundleModelOrg( bool cancel )
	{
		// Cancel marks reading done without touching the list, so later calls also return true at
		// once until ContReadModelReq runs again.
		if( cancel ){
			ModelReadFg = true;
		}
		if( ModelReadFg ){
			return true;
		}
		// m_ReadIndex advances only when ContReadReq returns non-zero, so a pending model is asked
		// for again on the next call and progress carries across frames.
		while( m_ReadIndex < m_ModelList.Count ){
			if( AssetBundleData.ContReadReq( GetSoldierAssetBundleKind(), m_ModelList[m_ReadIndex] ) == 0 ){
				return false;
			}
			m_ReadIndex++;
		}
		ModelReadFg = true;
		return true;
	}

	/// <summary>精霊モデルの読み込み（戻り値は AssetBundleData.ContReadReq と同じ）</summary>
	public static int ContReadModelSpiritReq( int spirit_no )
	{
		return AssetBundleData.ContReadReq( AssetBundleDef.eKind.MOD_SPIRIT, spirit_no );
	}
}
