/// <summary>
/// チップ情報の列（VillageMapTable.m_ChipType の列番号）
/// </summary>
public enum eChipType
{
	ASSET = 0,		// 読み込み種別 0:なし 1:共通アセット 2:建築中 3:開拓地 4:当たり判定
	ASSET_ID,		// アセットバンドル番号
	MODEL,			// モデル番号（VillageMapTable.m_ModelName の行）
}
