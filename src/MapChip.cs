/*
 * Holds one village map cell's building state and the model placed for it. SetMapData and StopFg
 * only record changes and raise m_NewFg. SetModel later rebuilds the model when that flag is set:
 * it picks a prefab from the parent's model resources by construction state or by building type
 * and level, then places it at the building centre. Visibility and collider settings are stored in
 * fields so they also apply to a model created later. ContUpdateMoveChip moves the chip to another
 * cell and takes that cell's height.
 */
using UnityEngine;

/// <summary>
/// 村マップの１マス分のチップ。マップデータの建物を覚えて、そのモデルを置く。
/// 建物のモデルはグループの原点のチップが持ち、建物の中心に置く。
/// </summary>
public class MapChip
{
	//-------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------

	private VillageMapModel	m_Parent;						// マップモデル制御
	private int				m_PosX;							// チップの位置（移動チップは移動先）
	private int				m_PosY;
	private float			m_Height;						// 地面の高さ

	private eBuildKind		m_BuildKind1 = eBuildKind.NONE1;	// 建物
	private eBuildKind		m_BuildKind2 = eBuildKind.NONE1;	// 建設中の建物
	private eDevStat		m_DevStat = eDevStat.UNREASON;		// 開発状態
	private int				m_GroupNo = -1;					// グループ
	private int				m_Level = -1;					// レベル
	private bool			m_BuildFg = false;				// 建設中
	private bool			m_LevelUpFg = false;			// レベルアップ中
	private bool			m_StopFg = false;				// 中断

	private Model			m_Model = null;					// モデル
	/// <summary>
	/// Starts true so that the first SetModel always builds a model.
	/// </summary>
	private bool			m_NewFg = true;					// モデルの作り直し
	private bool			m_ModelFg = true;				// モデルを表示する
	private bool			m_Visible = true;				// マップの表示
	private bool			m_BoxColliderEnable = true;		// 当たり判定

	//-------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------

	public int PosX { get { return m_PosX; } }
	public int PosY { get { return m_PosY; } }
	public eBuildKind BuildKind1 { get { return m_BuildKind1; } }
	public Model Model { get { return m_Model; } }
	public bool ConstFg { get { return m_BuildFg || m_LevelUpFg; } }

	public float Height {
		get { return m_Height; }
		set { m_Height = value; }
	}

	public bool NewFg {
		get { return m_NewFg; }
		set { m_NewFg = value; }
	}

	public bool ModelFg {
		get { return m_ModelFg; }
		set { m_ModelFg = value; SetModelVisible(); }
	}

	public bool Visible {
		set { m_Visible = value; SetModelVisible(); }
	}

	public bool StopFg {
		set {
			// Only a real change forces a rebuild, because the stop state selects a different
			// construction prefab.
			if (m_StopFg != value) {
				m_StopFg = value;
				m_NewFg = true;
			}
		}
	}

	// 建物のサイズ（建設中は建設する建物）
	public int SizeX { get { return Mathf.Max(1, VillageDefine.GetBuildParam(SizeKind, VillageDefine.eBuildItem.SIZEX)); } }
	public int SizeY { get { return Mathf.Max(1, VillageDefine.GetBuildParam(SizeKind, VillageDefine.eBuildItem.SIZEY)); } }
	/// <summary>
	/// While a new structure is being built, the size comes from the target kind; during a level-up
	/// the current kind's size is kept.
	/// </summary>
	private eBuildKind SizeKind { get { return (m_BuildFg && m_BuildKind2 != eBuildKind.NONE1) ? m_BuildKind2 : m_BuildKind1; } }

	// チップの位置（マップの x が X、y が -Z）
	public Vector3 Pos1 { get { return new Vector3(1.0f * m_PosX, m_Height, -1.0f * m_PosY); } }

	// 建物の中心
	public Vector3 Center { get { return Pos1 + new Vector3(0.5f * (SizeX - 1), 0.0f, -0.5f * (SizeY - 1)); } }

	//-------------------------------------------------------------
	// メソッド
	//-------------------------------------------------------------

	// コンスト
	public MapChip(VillageMapModel parent, int x1, int y1)
	{
		m_Parent = parent;
		m_PosX = x1;
		m_PosY = y1;
	}

	// マップデータの設定（変わったらモデルを作り直す）
	public void SetMapData(eBuildKind kind, eDevStat stat, int group_no, eBuildKind build_kind, int level, bool build_fg, bool levelup_fg)
	{
		// Identical data leaves m_NewFg alone, so unchanged cells keep their model.
		if (m_BuildKind1 == kind && m_DevStat == stat && m_GroupNo == group_no && m_BuildKind2 == build_kind &&
			m_Level == level && m_BuildFg == build_fg && m_LevelUpFg == levelup_fg) {
			return;
		}
		m_BuildKind1 = kind;
		m_DevStat = stat;
		m_GroupNo = group_no;
		m_BuildKind2 = build_kind;
		m_Level = level;
		m_BuildFg = build_fg;
		m_LevelUpFg = levelup_fg;
		m_NewFg = true;
	}

	// マップデータのクリア
	public void SetMapDataClear()
	{
		SetMapData(eBuildKind.NONE1, eDevStat.UNREASON, -1, eBuildKind.NONE1, -1, false, false);
		// Set here as well because SetMapData returns early when the data is already cleared.
		m_StopFg = false;
		m_NewFg = true;
	}

	// モデルの設定
	public void SetModel()
	{
		if (!m_NewFg) {
			return;
		}
		// Cleared before the prefab lookup, so when no prefab is found the cell stays empty and is
		// not retried on the next call.
		m_NewFg = false;

		if (m_Model != null) {
			// The old model is deleted even when no new prefab exists.
			Model.Delete(m_Model);
			m_Model = null;
		}
		GameObject prefab = GetPrefab();
		if (prefab == null) {
			return;
		}
		m_Model = Model.Create(prefab);
		m_Model.Parent = m_Parent.ModelResource.ModelRoot;
		m_Model.Position = Center;
		m_Model.ColliderEnable = m_BoxColliderEnable;
		// Applies the stored Visible and ModelFg values to the new model.
		SetModelVisible();
	}

	// 当たり判定の有効化
	public void SetBoxColliderEnable(bool enable)
	{
		m_BoxColliderEnable = enable;
		if (m_Model != null) {
			m_Model.ColliderEnable = enable;
		}
	}

	// 移動チップの位置の更新
	public void ContUpdateMoveChip(int x1, int y1)
	{
		MapChip[,] chip = m_Parent.Chip;
		// The chip array is indexed [y, x]; an out-of-range target leaves the chip unchanged.
		if (x1 < 0 || y1 < 0 || y1 >= chip.GetLength(0) || x1 >= chip.GetLength(1)) {
			return;
		}
		m_PosX = x1;
		m_PosY = y1;
		// Height is copied from the target cell so the model sits on that cell's ground.
		m_Height = chip[y1, x1].Height;
		if (m_Model != null) {
			m_Model.Position = Center;
		}
	}

	private void SetModelVisible()
	{
		if (m_Model != null) {
			// Shown only when both the map and this chip allow it.
			m_Model.Visible = m_Visible && m_ModelFg;
		}
	}

	// モデルのプレハブ
	private GameObject GetPrefab()
	{
		VillageMapModelResource res = m_Parent.ModelResource;

		// 建築中（0:建設 1:レベルアップ 2:中断）
		if (m_BuildFg || m_LevelUpFg) {
			if (res.ObjConst == null) {
				return null;
			}
			// Stopped takes priority over level-up, and level-up over build.
			return res.ObjConst[GetSizeNo(), m_StopFg ? 2 : (m_LevelUpFg ? 1 : 0)];
		}

		int type = (int)VillageDefine.ConvBuildKindToBuildType(m_BuildKind1);
		GameObject[,] obj = res.ObjModel;
		// Types at or below NONE, or past the table's first dimension, have no model.
		if (obj == null || type <= (int)eBuildType.NONE || type >= obj.GetLength(0)) {
			return null;
		}
		return obj[type, GetModelNo()];
	}

	// モデル番号（施設はモデルレベル、開拓地はサイズ）
	private int GetModelNo()
	{
		// MODEL_LVL is 1-based; a level below 1 is looked up as level 1.
		int no = VillageDefine.GetFacLevelParam(m_BuildKind1, Mathf.Max(m_Level, 1), VillageDefine.eFacLevelItem.MODEL_LVL) - 1;
		if (no < 0 && m_BuildKind1 >= eBuildKind.WOOD_1x1 && m_BuildKind1 <= eBuildKind.WATER_3x3) {
			// Used only when no model level was found. For example, a kind value of 7 gives (7 -
			// 3) % 3 = 1.
			no = ((int)m_BuildKind1 - 3) % 3;
		}
		// Clamped into 0 to 3 whatever the lookup returned.
		return Mathf.Clamp(no, 0, 3);
	}

	// 建築中モデルのサイズ番号（2x2, 3x3, 2x3, 3x2, その他）
	private int GetSizeNo()
	{
		int sx = SizeX;
		int sy = SizeY;
		if (sx == 2 && sy == 2) return 0;
		if (sx == 3 && sy == 3) return 1;
		if (sx == 2 && sy == 3) return 2;
		if (sx == 3 && sy == 2) return 3;
		// Any other footprint, including 1x1, uses slot 4.
		return 4;
	}
}
