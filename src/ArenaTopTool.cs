/*
 * Holds the data types shared by the arena top screen. These are numeric codes for a banner's
 * screen transition type, one record per ranking event, one record per arrival event, and the work
 * data that carries both lists with update time, combo and page-index values. ArenaTopWorkData is
 * what ArenaTopCallBack.Init hands to the view. Every numeric field of the three classes starts at
 * -1 and every flag at false, both in its initializer and again in its constructor.
 */
using System.Collections.Generic;

public class ArenaTopTool
{
	//-----------------------------------------------.	
	// DEF.	
	//-----------------------------------------------.	
	// TranType.
	public const long s_TranType_None					= 0;	// なし.
	public const long s_TranType_Url					= 1;	// 外部サイトURL.
	public const long s_TranType_Public					= 2;	// そのままアリーナを開く.
	public const long s_TranType_Collabo				= 3;	// コラボ関係.
	public const long s_TranType_Special				= 4;	// スペシャル特番.
	public const long s_TranType_Event					= 5;	// イベント.
	public const int s_TranType_DummyE	= 6;
	public const int s_TranType_DummyF	= 7;
	public const int s_TranType_DummyG	= 8;
	public const int s_TranType_DummyH	= 9;
	public const int s_TranType_DummyI	= 10;
	public const int s_TranType_DummyJ	= 11;
	public const int s_TranType_DummyK	= 12;
	public const int s_TranType_DummyL	= 13;
	public const int s_TranType_DummyM	= 14;
	public const int s_TranType_DummyN	= 15;
	public const int s_TranType_DummyO	= 16;
	public const int s_TranType_DummyP	= 17;
	public const int s_TranType_DummyQ	= 18;
	public const int s_TranType_DummyR	= 19;
	public const int s_TranType_DummyS	= 20;
	public const int s_TranType_DummyT	= 21;
	public const int s_TranType_Max				= 22;

	//-------------------------------
	// ランキング開催項目リスト.
	public class ArenaListItem
	{
		/// <summary>
		/// A new item has no id, no text and no regulation list; regulation_list stays null until
		/// filled, so check it before indexing.
		/// </summary>
		public long rankevent_id = -1;
		public bool visible_flag = false;
		public string title = null;
		public string info = null;
		public long[] regulation_list = null;
		public long usepoint = -1;		// アリーナ戦利用ポイント数.
		public long start_time = -1;
		public long end_time = -1;
		public long deadline_time = -1;	// 資格報酬受け取り可能期限.
		public long banner_id = -1;		// バナーID.
		public string banner_url = null;// URL.
		public long banner_trantype = -1;// 画面遷移のタイプ.

		public long bgmid = -1;			// BGM.

		public long rank = -1;
		public long category = -1;
		public long rankmax = -1;
		public long rankpoint = -1;

		public long last_organize_pageindex = -1;	// 最後に編成していたページインデックス.

		public ArenaListItem()
		{
			rankevent_id = -1;
			visible_flag = false;
			title = null;
			info = null;
			regulation_list = null;
			usepoint = -1;

			start_time = -1;
			end_time = -1;
			deadline_time = -1;

			banner_id = -1;
			banner_url = null;
			banner_trantype = -1;

			bgmid = -1;			// BGM.

			rank = -1;
			category = -1;
			rankmax = -1;
			rankpoint = -1;

			last_organize_pageindex = -1;
		}
	};

	//-------------------------------
	// 後半到着リスト.
	public class ArrivalListItem
	{
		public long arrivalevent_id = -1;
		public bool visible_flag = false;
		/// <summary>
		/// Unlike ArenaListItem, title and info start as empty strings rather than null.
		/// </summary>
		public string title = string.Empty;
		public string info = string.Empty;

		public long start_time = -1;
		public long end_time = -1;
		public long deadline_time = -1;	// 資格報酬受け取り可能期限.
		public long totalpoint = -1;	// アリーナ戦利用ポイント数.

		public ArrivalListItem()
		{
			arrivalevent_id = -1;
			visible_flag = false;
			title = string.Empty;
			info = string.Empty;

			start_time = -1;
			end_time = -1;
			deadline_time = -1;

			totalpoint = -1;
		}
	};

	//-------------------------------
	// ワーク.

	public class ArenaTopWorkData : ILayoutDataWorkData
	{
		public long update_time = -1;
		/// <summary>
		/// Both lists are created empty by the constructor, so a new instance never holds null
		/// lists.
		/// </summary>
		public List<ArenaTopTool.ArenaListItem> arena_list;
		public List<ArenaTopTool.ArrivalListItem> arrival_list;
		public bool need_stamina;
		public bool need_arenalist;

		public long combo_count = -1;
		public long combo_endtime = -1;
		public long combo_rate = -1;

		public long current_organize_pageindex = -1;

		public bool need_open_infowindow;

		public ArenaTopWorkData()
		{
			arena_list = new List<ArenaTopTool.ArenaListItem>();
			arrival_list = new List<ArenaTopTool.ArrivalListItem>();
			update_time = -1;
			need_stamina = false;
			need_arenalist = false;
			combo_count = -1;
			combo_endtime = -1;
			combo_rate = -1;
			current_organize_pageindex = -1;
			need_open_infowindow = false;
		}

	};
}
