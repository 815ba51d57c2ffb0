/// <summary>
/// 陣営の列挙型
/// </summary>
public enum eTeamSide
{
	/// <summary>
	/// NONE at -1 keeps SIDE_A and SIDE_B at 0 and 1 for indexing, with NUM = 2.
	/// </summary>
	NONE = -1,
	SIDE_A = 0,
	SIDE_B,
	NUM,

	/// <summary>
	/// DRAW aliases NUM (2), so a loop from 0 to NUM never visits it.
	/// </summary>
	DRAW = NUM,
}
