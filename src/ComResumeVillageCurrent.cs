/*
 * Uses one static list as a stack: AddMyResumeToLast pushes, GetLastMyResume peeks (null when
 * empty) and RemoveMyResumeFromLast pops (no effect when empty). Being static, the entries and the
 * s_NewScene_Mode flag are shared by every screen until ResetCurrentResumeList or SetNewSceneMode
 * changes them.
 */
using System.Collections.Generic;

/// <summary>
/// 村の画面の再開情報の積み上げ
/// 画面を移るときに今の画面の再開情報を末尾に積み、戻るときに末尾から取り出す
/// </summary>
public static class ComResumeVillageCurrent
{
	/// <summary>新しく入った画面ならtrue、戻ってきた画面ならfalse</summary>
	public static bool s_NewScene_Mode = true;

	private static List<ComResume> s_ResumeList = new List<ComResume>();

	public static void SetNewSceneMode( bool new_mode )
	{
		s_NewScene_Mode = new_mode;
	}

	public static void ResetCurrentResumeList()
	{
		s_ResumeList.Clear();
	}

	public static void AddMyResumeToLast( ComResume resume )
	{
		s_ResumeList.Add( resume );
	}

	/// <summary>末尾の再開情報. 無ければnull</summary>
	public static ComResume GetLastMyResume()
	{
		if( s_ResumeList.Count == 0 ){
			return null;
		}
		return s_ResumeList[s_ResumeList.Count - 1];
	}

	public static void RemoveMyResumeFromLast()
	{
		if( s_ResumeList.Count > 0 ){
			s_ResumeList.RemoveAt( s_ResumeList.Count - 1 );
		}
	}
}
