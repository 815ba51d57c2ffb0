/*
 * Defines two negative union ids used as sentinel values.
 */
using UnityEngine;

public class ComUnion
{
	public const long s_UnionId_Free = -1;		// フリー傭兵
	public const long s_UnionId_Unknown = -2;	// 加盟しているかわからない（クエストで拾ったカード）
}
