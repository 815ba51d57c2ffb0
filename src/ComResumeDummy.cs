/// <summary>
/// 名前だけを持つリジューム(戻り先の画面が固有の情報を持たない時に使う).
/// </summary>
public class ComResumeDummy : ComResume
{
	/// <summary>
	/// Only the name inherited from ComResume is filled in.
	/// </summary>
	public ComResumeDummy(string a_name)
	{
		m_Name = a_name;
	}
}
