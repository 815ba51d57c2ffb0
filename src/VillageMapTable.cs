/// <summary>
/// 村マップのモデル・アイコンのテーブル
/// モデルの行は eBuildType、列は施設のモデルレベル（開拓地はサイズ 1x1,2x2,3x3）。
/// </summary>
public static class VillageMapTable
{
	public static bool m_InitFg = false;

	/// <summary>
	/// Levels per building type; it sets how many model name columns are filled and the stride of
	/// the icon list.
	/// </summary>
	private const int MODEL_LEVEL_NUM	= 4;		// モデルレベル数
	/// <summary>
	/// Width of each m_ChipAssetName row; slots a chip does not use hold string.Empty.
	/// </summary>
	private const int ASSET_NAME_MAX	= 14;		// チップ１つのアセット名の数

	// 開拓地のモデル
	private static eBuildType[] m_DevelopType = new eBuildType[]
	{
		eBuildType.WOOD, eBuildType.STONE, eBuildType.BONE, eBuildType.MOUNTAIN,
		eBuildType.WATER, eBuildType.SCALE, eBuildType.WEDGE, eBuildType.TOWN,
	};

	public static int[,]		m_ChipType;					// チップ情報 [チップ, eChipType]
	public static string[,]		m_ChipAssetName;			// チップのアセット名 [チップ, 14]
	/// <summary>
	/// Only columns 0 to MODEL_LEVEL_NUM - 1 are filled by the static constructor; the others stay
	/// null.
	/// </summary>
	public static string[,]		m_ModelName;				// モデル名 [eBuildType, 6]
	public static string[,]		m_ConstructionModelName;	// 建築中モデル名 [サイズ, 0:建設 1:レベルアップ 2:中断]
	public static int[]			m_DevelopModelIndexList;	// 開拓地モデルの行
	public static int[]			m_TownModelIndexList;		// 街モデルの行
	/// <summary>
	/// The index is type * MODEL_LEVEL_NUM + level, which is the same formula as GetFaciIconIndex.
	/// </summary>
	public static string[]		m_FaciIconList;				// 施設アイコン名 [eBuildType * 4 + モデルレベル]

	static VillageMapTable()
	{
		int type_num = (int)eBuildType.NUM;
		m_ModelName = new string[type_num, 6];
		m_FaciIconList = new string[type_num * MODEL_LEVEL_NUM];
		for (int i = 0; i < type_num; i++) {
			for (int j = 0; j < MODEL_LEVEL_NUM; j++) {
				// Type 3, level 2 gives the model name vi03_2 and icon index 14, named
				// com_const_014.
				m_ModelName[i, j] = string.Format("vi{0:D2}_{1}", i, j);
				m_FaciIconList[i * MODEL_LEVEL_NUM + j] = string.Format("com_const_{0:D3}", i * MODEL_LEVEL_NUM + j);
			}
		}
		m_ConstructionModelName = new string[5, 3];
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				// The size comes first and the state second, so size 2 in the level-up state is
				// vic2_1.
				m_ConstructionModelName[i, j] = string.Format("vic{0}_{1}", i, j);
			}
		}

		// 街は象から交易所まで（開拓地の種類を除く）
		System.Collections.Generic.List<int> town = new System.Collections.Generic.List<int>();
		// Every type from SYMBOL to the end that is not in m_DevelopType, in enum order; types
		// below SYMBOL get no town chip.
		for (int i = (int)eBuildType.SYMBOL; i < type_num; i++) {
			if (System.Array.IndexOf(m_DevelopType, (eBuildType)i) < 0) {
				town.Add(i);
			}
		}
		m_TownModelIndexList = town.ToArray();
		m_DevelopModelIndexList = new int[m_DevelopType.Length];
		for (int i = 0; i < m_DevelopType.Length; i++) {
			m_DevelopModelIndexList[i] = (int)m_DevelopType[i];
		}

		// チップ：街モデル(1)、開拓地モデル(3)、建築中モデル(2)をサイズごと、当たり判定(4)
		int chip_num = m_TownModelIndexList.Length + m_DevelopModelIndexList.Length + 5 + 1;
		m_ChipType = new int[chip_num, 3];
		m_ChipAssetName = new string[chip_num, ASSET_NAME_MAX];
		// Filled with string.Empty so slots a chip leaves unused are never null.
		for (int i = 0; i < chip_num; i++) {
			for (int j = 0; j < ASSET_NAME_MAX; j++) {
				m_ChipAssetName[i, j] = string.Empty;
			}
		}
		int no = 0;
		foreach (int row in m_TownModelIndexList) {
			// Town chips take all MODEL_LEVEL_NUM level names of their type's row.
			SetChip(no++, 1, 0, row, m_ModelName, row, MODEL_LEVEL_NUM);
		}
		foreach (int row in m_DevelopModelIndexList) {
			// Develop chips take only the first three names of their type's row.
			SetChip(no++, 3, 1, row, m_ModelName, row, 3);
		}
		for (int i = 0; i < 5; i++) {
			// Construction chips take the three state names of size i, and their MODEL column
			// stays 0.
			SetChip(no++, 2, 0, 0, m_ConstructionModelName, i, 3);
		}
		// 当たり判定は VillageMapModelResource.eBoxCollType の順
		SetChip(no, 4, 0, 0, null, 0, 0);
		for (int i = 0; i < (int)VillageMapModelResource.eBoxCollType.NUM; i++) {
			// eBoxCollType.NUM must not exceed ASSET_NAME_MAX, or this write goes out of the row.
			m_ChipAssetName[no, i] = "vicoll_" + i;
		}
	}

	private static void SetChip(int no, int asset, int asset_id, int model, string[,] names, int row, int num)
	{
		m_ChipType[no, (int)eChipType.ASSET] = asset;
		m_ChipType[no, (int)eChipType.ASSET_ID] = asset_id;
		m_ChipType[no, (int)eChipType.MODEL] = model;
		// Copies num names from the row; slots past num keep string.Empty.
		for (int i = 0; i < num; i++) {
			m_ChipAssetName[no, i] = names[row, i];
		}
	}

	/// <summary>
	/// 施設アイコンの番号
	/// </summary>
	public static int GetFaciIconIndex(eBuildType type, int model_level)
	{
		// model_level is expected in 0 to 3; type 5 level 2 gives 22, while level 4 would land on
		// the next type's level 0.
		return (int)type * MODEL_LEVEL_NUM + model_level;
	}

	/// <summary>
	/// 施設アイコンの名前
	/// </summary>
	public static string GetFaciIconName(eBuildType type, int model_level)
	{
		return m_FaciIconList[GetFaciIconIndex(type, model_level)];
	}
}
