using UnityEngine;

/// <summary>
/// NONE is -1, so NUM counts only UP and DOWN and can size an array indexed by order.
/// </summary>
public enum eSortOrder
{
	NONE = -1,		// なし
	UP = 0,			// 昇順
	DOWN,			// 降順
	NUM
}
