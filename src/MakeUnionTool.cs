/*
 * Holds the shared data types that the union request classes read and write. These are a per-union
 * list entry and the work data that carries the union ID, the new union name and the union list
 * between requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeUnionTool
{
	public class UnionListItem
	{
		public long						m_UnionId = -2; // -2の時は問題なし、それ以外は一覧に対して選択をしていないエラー.
		public string					m_UnionName;
		public long						m_MemberNum = -1; // 現在　所属　人数
		public long						m_MemberMax = -1; // 最大　所属　人数
		public UnionEmblemParam			m_UnionEmblemParam;
		public string					m_RecruitText; // 募集　テキスト
		public bool						m_IsAutoJoin; // 自動承認(参加)

		/// <summary>
		/// The constructor sets both member counts to 0, overriding the -1 field initializers. It
		/// also creates a fresh emblem object, so list parsing can call SetEmblemID on it directly.
		/// </summary>
		public UnionListItem()
		{
			m_UnionId = -2;
			m_UnionName = string.Empty;
			m_MemberNum = 0;
			m_MemberMax = 0;
			m_UnionEmblemParam = new UnionEmblemParam();
			m_RecruitText = string.Empty;
			m_IsAutoJoin = false;
		}
	}

	public class MakeUnionWorkData : ILayoutDataWorkData
	{
		public bool						m_Need_UnionId;
		public long						m_UnionId = -2; // Need_UnionId 時に取得した所属連合の連合ID
		public bool						m_Need_JoinRequestUnionList;
		public string					m_UnionName; // 新規連合名
		public List<UnionListItem> 		m_UnionList; // 連合一覧データ

		// 連合名選択物だけでなく連合一覧を作るために流用.
		public string					m_UnionSearch_Name; // 選択している連合名
		public bool						m_UnionSearch_Request;

		public MakeUnionWorkData()
		{
			m_Need_UnionId = true;
			m_Need_JoinRequestUnionList = false;
			m_UnionId = -2;
			m_UnionName = null;
			m_UnionList = new List<UnionListItem>();
			m_UnionSearch_Name = null;
			m_UnionSearch_Request = false;
		}
	}
}
