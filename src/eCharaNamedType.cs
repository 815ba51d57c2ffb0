/// <summary>
/// 名前付きキャラ(チュートリアルで使うキャラ/エネミー)
/// </summary>
public enum eCharaNamedType
{
	NAMED_ICHIRI,		// 盾.
	NAMED_M120,			// 回復.
	NAMED_EXECUTOR,		// 攻撃.
	NAMED_CR_TEST,
	NAMED_CF_HAIRY,		// ヘアリー.
}
