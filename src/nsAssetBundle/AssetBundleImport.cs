/*
 * Holds two parallel 2D tables for asset bundle import, names and versions, as public fields with
 * no logic.
 */
using UnityEngine;


namespace nsAssetBundle
{
	public class AssetBundleImport {
	public string[,] m_NameTbl;
	public int[,] m_VerTbl;
	};
}
