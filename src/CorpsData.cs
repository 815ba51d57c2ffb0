/*
 * Holds fixed-size lists of event, quest and dragon entries, each with a separate count of how
 * many are in use. The constructor allocates every slot once and then calls Clear, which resets
 * each entry in place and zeroes the three counts, so the object is reused rather than rebuilt.
 */
using UnityEngine;

public class CorpsData {

	public const int EVENT_MAX = 10;		// イベントリストの最大数

	public const int QUEST_MAX = 40;		// クエストリストの最大数

	public CorpsEventData[] m_EventList;	// イベントリスト
	public int m_EventListNum;				// イベントリストの数

	public CorpsQuestData[] m_QuestList;	// クエストリスト
	public int m_QuestListNum;				// クエストリストの数

	public CorpsBomDora[] m_BomDoraList;	// 出現ドラゴン
	public int m_BomDoraListNum;			// 出現ドラゴンの数

	/// <summary>
	/// イベント開催状態
	/// </summary>
	public enum eEventStatus{
		NONE,	// イベントなし
		OPEN,	// イベント中
		NUM
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CorpsData() {
		m_EventList = new CorpsEventData[EVENT_MAX];
		for(int i = 0 ; i < m_EventList.Length ; i++ ) {
			m_EventList[i] = new CorpsEventData();
		}
		m_QuestList = new CorpsQuestData[QUEST_MAX];
		for(int i = 0 ; i < m_QuestList.Length ; i++ ) {
			m_QuestList[i] = new CorpsQuestData();
		}
		// Unlike the other two lists, this size comes from ParamCommon.BombCreateCountMax rather
		// than a constant of this class.
		m_BomDoraList = new CorpsBomDora[ParamCommon.BombCreateCountMax];
		for(int i = 0 ; i < m_BomDoraList.Length ; i++ ) {
			m_BomDoraList[i] = new CorpsBomDora();
		}
		// The entries must all exist before this call, because Clear calls Clear on every element.
		Clear();
	}

	 /// <summary>
	 /// データの初期化
	 /// </summary>
	public void Clear(){
		for(int ct=0;ct<m_EventList.Length;ct++){
			m_EventList[ct].Clear();
		}
		// The array length stays fixed; only this count says how many entries hold data.
		m_EventListNum = 0;
		for(int ct=0;ct<m_QuestList.Length;ct++){
			m_QuestList[ct].Clear();
		}
		m_QuestListNum = 0;
		for(int ct=0;ct<m_BomDoraList.Length;ct++){
			m_BomDoraList[ct].Clear();
		}
		m_BomDoraListNum = 0;
	}
}
