/// <summary>
/// 村の各画面の再開情報の基底. 画面ごとの MyResume がこれを継承し、
/// 別の画面へ移る前に ComResumeVillageCurrent へ積まれる
/// </summary>
public class ComResume
{
	/// <summary>積まれていた再開情報から戻ってきたときtrue</summary>
	public bool m_ResumeMode = false;
	/// <summary>再開情報の名前（作った画面の名前など）</summary>
	public string m_Name = string.Empty;
}
