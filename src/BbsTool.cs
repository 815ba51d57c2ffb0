/*
 * Defines the bulletin board's data model: a work object holds the board data, which holds a list
 * of threads, each with its own list of written comments. Unset ids, counts and times use -1, and
 * the union id starts at the Unknown marker. The 222 passed to each list is only an initial
 * capacity, not a size limit.
 */
using System.Collections.Generic;

public class BbsTool
{
	//掲示板情報.
	public const	long						s_UnionId_Free			= -1;	//所属無し.
	/// <summary>
	/// The two markers are distinct negative ids: -1 means no union and -2 means the union is not
	/// set yet.
	/// </summary>
	public const	long						s_UnionId_Unknown		= -2;	//未設定.
	
	//個人の書き込み1行のデータ.詳細.
	public class BbsWriteCommentDataListItem
	{
		public long				m_WriteCommentTime;
		
		public long				m_ThreadId;			//ヘッダ返信時に返すのにスレッドIDがいる.
		public long				m_ThreadSeq;		//ヘッダ返信時に返すのにスレッドシーケンスがいる.
		public long				m_ResIndex;			//ヘッダ返信時に返すのにレスID番号がいる.
		
		public string			m_WriteName;		//このレコード1行のデータを書き込んだ人の名前.
		public bool				m_CanDelete;		//このレコード1行のデータを消すことが出来るデータかどうか.
		public string			m_WriteComment;		//コメント本文.
		
		public bool				m_NewFlag;			//新規フラグ.
		
		public	BbsWriteCommentDataListItem()
		{
			m_WriteCommentTime	= -1;
			
			m_WriteName			= null;
			m_CanDelete			= false;
			m_WriteComment		= null;
			
			m_ThreadId			= -1;
			m_ThreadSeq			= -1;
			m_ResIndex			= -1;
			m_NewFlag			= false;
		}
	}
	
	//掲示板スレッドの情報.
	public class BbsThreadDataListItem
	{
		public List<BbsWriteCommentDataListItem>	m_BbsWriteCommentDataList;
		
		public long				m_BbsThreadId;			//掲示板スレッドID.
		
		public string			m_BbsThreadName;		//掲示板スレッド名.
		
		public long				m_WriteComment_Num;		//格納数.
		public long				m_LastUpdateTime;		//最終更新日時.
		
		public bool				m_CanDelete;		//このスレッドを消すことが出来るデータかどうか.
		public bool				m_CanWrite;			//このスレッドに返信書き込みを出来るかどうか.
		
		public bool				m_NewFlag;			//スレッド新規等か.
		
		public	BbsThreadDataListItem()
		{
			m_BbsWriteCommentDataList = new List<BbsWriteCommentDataListItem>(222);
			
			m_BbsThreadId			= -1;
			m_BbsThreadName			= null;
			m_WriteComment_Num		= -1;
			m_LastUpdateTime		= -1;	//最終更新日時.
			
			m_CanDelete				= false;
			m_CanWrite				= false;
			
			m_NewFlag				= false;
		}
	}
	
	//掲示板メインデータの部分.複数の掲示板の情報のボード.
	//こちらがデータの根幹.
	public class BbsData
	{
		public BbsThreadDataListItem			m_CreateThread;	//作成先スレッド.
		public List<BbsThreadDataListItem>		m_BbsThreadDataList;
		public bool								m_CanCreate;	//作成ができるかどうか.残数がゼロになると作成は出来ない.
		
		public BbsData()
		{
			m_CreateThread = null;
			
			m_BbsThreadDataList = new List<BbsThreadDataListItem>(222);

			m_CanCreate = false;
		}
		public void Reset()
		{
			m_CreateThread = null;
			
			// Reset assigns a fresh list instead of clearing the old one, so any reference taken
			// earlier to m_BbsThreadDataList keeps its old entries.
			m_BbsThreadDataList = new List<BbsThreadDataListItem>(222);

			m_CanCreate = false;
		}
	}
	
	//ワーク.
	public class BbsWorkData : ILayoutDataWorkData
	{
		public BbsData			m_BbsData;
		
		public bool				m_NeedNet = true;
		public long				m_UnionId = s_UnionId_Unknown;
		
		public UnionTool.UnionWorkData	m_Union_WorkData;

		public BbsWorkData()
		{
			m_NeedNet = true;
			m_UnionId = s_UnionId_Unknown;
			
			m_BbsData = new BbsData();
			m_Union_WorkData = null;
		}
		public void Reset()
		{
			m_NeedNet = true;
			m_UnionId = s_UnionId_Unknown;

			// The BbsData object itself is kept and reset in place; only the union work data
			// reference is dropped.
			m_BbsData.Reset();
			m_Union_WorkData = null;
		}
	}
}
