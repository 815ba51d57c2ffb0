/*
 * Serializable data holder that pairs a name string with an array of GameObject prefabs and has no
 * behavior.
 */
using UnityEngine;

//############################################################################
/**
 @brief		ビルボードのテクスチャ編集用モデル情報
 */
//############################################################################
[System.Serializable]
internal class BillboardTexEditModelInfo
{
	public string name;
	public GameObject[] modelPrefab;

	public BillboardTexEditModelInfo() {}
}
