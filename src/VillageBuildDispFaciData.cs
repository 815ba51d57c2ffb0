/// <summary>
/// 施設一覧要素データ.
/// </summary>
public class VillageBuildDispFaciData
{
	// 建築許可状態
	public enum eBUILD_STATE
	{
		/// <summary>
		/// NONE, BUILD and REPLACE leave the list's select button plainly visible; every later
		/// value marks something lacking and makes the row stand out.
		/// </summary>
		NONE = 0,           // 建築可能
		BUILD,              // 新規建築
		REPLACE,            // 上書き建築
		NOMATERIAL,         // 素材が不足
		NOPOINT,            // ポイント不足
		NOENTRY,            // レベル制限
		NOITEM,				// アイテム不足
		NOMATITEM,			// 素材、アイテム不足
		NOSYMBOLLV,			// 印レベル制限
		NOSYMMAT,			// 印レベル、素材不足
		NOSYMITEM,			// 印レベル、アイテム不足
		NOSYMMATITEM,		// 印レベル、素材、アイテム不足
	}

	public string m_name = string.Empty;
	public int m_level = 0;
	public int m_owner_no = -1;
	public int m_build_max;
	public int m_build_num;
	public eBUILD_STATE m_build_state;
	public int m_money;
	public int m_material;
	public int m_item;
	public int m_symbol;
	/// <summary>
	/// Build time in seconds; the list unit shows it as hours:minutes:seconds.
	/// </summary>
	public int m_time;
	/// <summary>
	/// Footprint sizes from 1 to 5 each pick one of the unit's five size images, as size minus one.
	/// </summary>
	public int m_size_x;
	public int m_size_y;
	public int m_model_level;
	public string m_simple_desc = string.Empty;
	public string m_desc = string.Empty;
	public int m_index = -1;
	public int m_type;
	public bool m_build;
	public eBuildType m_build_type;
	public eBuildKind m_build_kind;
	public bool m_unknown;
}
