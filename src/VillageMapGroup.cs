/*
 * Holds one placed-building group on the village map. SetBuildData records the kind, origin cell
 * and a build number, marks the entry as set and looks up the footprint size for that kind.
 * SetGroupNo and SetNewsType attach a group index and a news marker, and SetDataClear resets only
 * kind, news type and group number.
 */
using UnityEngine;

/// <summary>
/// 村マップ　配置建物のグループ情報
/// </summary>
public class VillageMapGroup {

	public enum eNewsType{
		NONE			= 0,
		COMP_DEVELOP,		// コンプ開発

		NUM,
	}

	private eBuildKind m_BuildKind;
	private eNewsType m_NewsType = eNewsType.NONE;
	/// <summary>
	/// -1 means no group index has been assigned; SetDataClear puts it back to -1.
	/// </summary>
	private int	m_GroupNo = -1;
	private int m_PosX;
	private int m_PosY;
	private int m_SizeX;
	private int m_SizeY;
	private int m_ConstNo = -1;
	private bool m_DataSetFg = false;

	public eBuildKind  BuildKind		{get{return m_BuildKind;}}
	public eNewsType   NewsType			{get{return m_NewsType;}}
	public int  	   GroupNo			{get{return m_GroupNo;}}
	public int		   PosX				{get{return m_PosX;}}
	public int		   PosY				{get{return m_PosY;}}
	public int		   SizeX			{get{return m_SizeX;}}
	public int		   SizeY			{get{return m_SizeY;}}
	public bool		   DataSetFg	{get{return m_DataSetFg;}set{m_DataSetFg = value;}}

	/**********************************************************************************************/
	/**
	 * データクリア
	 */
	public void SetDataClear()
	{
		// Position, size, the stored build number and DataSetFg keep their old values here, so
		// DataSetFg stays true until it is set false through its property.
		m_BuildKind = eBuildKind.NONE1;
		m_NewsType = eNewsType.NONE;
		m_GroupNo = -1;
	}

	/*----------------------------------------------------------------------------------------------*/
	public void SetGroupNo( int no )
	{
		m_GroupNo = no;
	}

	/**
	 * データセット 施設データ
	 */
	public void SetBuildData( eBuildKind kind, int x1, int y1, int build )
	{
		this.m_BuildKind = kind;
		this.m_PosX = x1;
		this.m_PosY = y1;
		m_ConstNo = build;
		m_DataSetFg = true;
		
		// The footprint is read from the per-kind parameter table, so it always follows the kind
		// stored just above.
		m_SizeX = VillageDefine.GetBuildParam( kind, VillageDefine.eBuildItem.SIZEX );
		m_SizeY = VillageDefine.GetBuildParam( kind, VillageDefine.eBuildItem.SIZEY );
	}

	public void SetNewsType( eNewsType type )
	{
		m_NewsType = type;
	}

}
