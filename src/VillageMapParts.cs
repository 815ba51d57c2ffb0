/*
 * Describes one map cell: its fixed coordinates, the facility kind, level, ID and development
 * state placed on it, and the building group and footprint it belongs to. Everything except
 * position and FacId can be set through properties. SetBuildKindParam is the only way to set
 * FacId, and it also resets the development state to the kind's default.
 */
using UnityEngine;

/// <summary>
/// 村マップ　配置パーツ情報
/// ※建造物データは VillageMapConst
/// </summary>
public class VillageMapParts {

	// ヘッダ
	private int 		m_PosX;
	private int 		m_PosY;
	// 施設情報
	private eBuildKind 	m_BuildKind;		// 施設情報
	private eDevStat	m_DevStat;			// 施設開発状態
	private int 		m_BuildLevel;		// 施設Level
	/// <summary>
	/// -1 until SetBuildKindParam stores an ID, which is kept exactly as given.
	/// </summary>
	private long 		m_FacId = -1;		// bit指定で建物Idを保持する
	// 施設グループ配置情報
	private int 		m_GroupNo = -1;		// 施設グループ(配置建物グループ情報の格納位置）
	/// <summary>
	/// Defaults of 1 give a cell with no assigned building a single-cell footprint.
	/// </summary>
	private int			m_BuildSizeX = 1;		// 配置されている建物の占めているサイズ
	private int			m_BuildSizeY = 1;
	private int			m_BuildSizeNo = -1;
	// 施設個数配置情報
	private bool		m_DevFg;			// 開発対象フラグ (このパーツが施設か）
	
	public VillageMapParts( int x1, int y1 )
	{
		m_PosX = x1;
		m_PosY = y1;
	}
	
	public eBuildKind BuildKind{ 
		get{ return m_BuildKind; } 
		set{ this.m_BuildKind = value; } 
	}
	public eDevStat DevStat{
		get{ return m_DevStat; } 
		set{ this.m_DevStat = value; } 
	}
	public int BuildLevel{
		get{ return m_BuildLevel; } 
		set{ this.m_BuildLevel = value; } 
	}
	public long FacId{ get{ return m_FacId; } }

	// 施設グループ配置情報
	public int GroupNo{
		get{ return m_GroupNo; } 
		set{ this.m_GroupNo = value; } 
	}
	public int BuildSizeX{
		get{ return m_BuildSizeX; } 
		set{ this.m_BuildSizeX = value; } 
	}
	public int BuildSizeY{
		get{ return m_BuildSizeY; } 
		set{ this.m_BuildSizeY = value; } 
	}
	public int BuildSizeNo{
		get{ return m_BuildSizeNo; } 
		set{ this.m_BuildSizeNo = value; } 
	}

	// 施設個数配置情報
	public bool DevFg{
		get{ return m_DevFg; } 
		set{ this.m_DevFg = value; } 
	}
	
	/**
	 * パーツに施設データを付加
	 */
	public void SetBuildKindParam( eBuildKind kind, int level, long id )
	{
		m_BuildKind = kind;
		m_BuildLevel = level;
		m_FacId = id;
		// The development state is taken from the kind's DEVELOP parameter, so it replaces any
		// value set earlier through DevStat.
		m_DevStat = (eDevStat)VillageDefine.GetBuildParam( kind, VillageDefine.eBuildItem.DEVELOP );
	}

}
