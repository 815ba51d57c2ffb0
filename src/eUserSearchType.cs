/// <summary>
/// ユーザー検索タイプ
/// </summary>
public enum eUserSearchType
{
	/// <summary>
	/// NONE is 0, so a default-initialised search type performs no search.
	/// </summary>
	NONE = 0,
	SCALE_LEVEL_NEAR,		// スケールレベル近い人を検索
	USER_ID,				// ユーザーIDで検索
	USER_NAME,				// ユーザー名で検索
	SCALE_LEVEL_D,			// スケールレベル下位検索
	SCALE_LEVEL_U,			// スケールレベル上位検索
	UNION_FREE_D,			// ユニオンなしスケールレベル下位検索
	UNION_FREE_U,			// ユニオンなしスケールレベル上位検索
	FRIEND,					// 知人のフレンドコードで検索
	UNION_MEMBER,			// ユニオンに所属しているプレイヤー検索
	/// <summary>
	/// Count sentinel; append new search types above it.
	/// </summary>
	NUM
}
