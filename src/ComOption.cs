/*
 * Holds device-local settings in static fields and moves them to and from LocalSave under fixed
 * string keys. ContLoad fills the fields at startup, or on a first run writes the defaults
 * instead. Every Set method changes a field and calls ContSave, which rewrites every key and then
 * calls SetWrite once, so saving one value saves them all. Weapon sort settings are packed into
 * one comma-separated string, and the new facility flags into a long stored as text.
 */
using System.Text;

/// <summary>
/// 端末に保存する設定（音量、並び順、利用規約、データ連動、通知、ダウンロード済みバージョンなど）
/// ContLoad / ContSave で LocalSave（PlayerPrefs）に読み書きする. Set〜 は値を変えてすぐ保存する
/// </summary>
public static class ComOption
{
	/// <summary>実行サーバー（起動引数 _W d/q/p）</summary>
	public enum eExeServerType
	{
		/// <summary>
		/// Values start at 1, so the default 0 in ExeServerType matches no member.
		/// </summary>
		Dev = 1,		///< 開発
		Beta,			///< 検証
		Master,			///< 本番
	}

	/// <summary>
	/// 武器一覧（ComDisp2DSelUnitWindow）の並び順を保存する WeaponSort の行.
	/// 行0〜21は各画面が番号で使うので、その後ろに並べる
	/// </summary>
	public enum eWeaponSortType
	{
		/// <summary>
		/// Starts at 22 so rows 0 to 21 stay free for screens that index WeaponSort directly; with
		/// HELPER at 28, the table has rows 0 to 28.
		/// </summary>
		ENH_ADD_TARGET = 22,	///< 強化：対象
		ENH_ADD_MATERIAL,		///< 強化：素材
		ENH_SKILL_TARGET,		///< スキル付与：対象
		ENH_SKILL_MATERIAL,		///< スキル付与：素材
		ENH_EVO,				///< 進化
		ENH_SOLD,				///< 売却
		HELPER,					///< 助っ人
	}

	/// <summary>
	/// A member added after HELPER grows the table on its own; an older saved string with fewer
	/// values leaves the new cells at -1, because ContLoad stops at the shorter length.
	/// </summary>
	private const int WEAPON_SORT_ROW = (int)eWeaponSortType.HELPER + 1;

	/// <summary>並び順の保存先 [行, 0:並び順 1:絞り込み]. まだ保存していない値は -1（各画面が既定の並び順にする）</summary>
	public static int[,] WeaponSort = NewWeaponSort();

	private static int[,] NewWeaponSort()
	{
		// 29 rows by 2 columns gives Length 58, and index i maps to row i / 2, column i % 2, e.g.
		// i = 5 is row 2, column 1.
		int[,] sort = new int[WEAPON_SORT_ROW, 2];
		for( int i = 0; i < sort.Length; i++ ){
			sort[i / 2, i % 2] = -1;
		}
		return sort;
	}

	// 起動時に決まる値（保存しない）
	public static int AccessType = 0;
	public static int ExeServerType = 0;

	// 音量（0〜100）. ボイスは未選択のとき負
	public static int VolBgm = 80;
	public static int VolSe = 80;
	public static int VolVoice = -1;
	public static int Language = 0;

	public static int TermsDate = 0;
	public static string LoginId = string.Empty;
	public static string DevelopUserId = string.Empty;
	public static string DevelopPass = string.Empty;

	public static int LinkageFailedNum = 0;
	public static string LinkageFailedClock = string.Empty;

	public static int PushNorticeCheckStep = 0;
	public static bool PushNorticeInitFg = false;
	public static bool ExpeditionNoticeFg = false;

	/// <summary>
	/// -1 is also what ContLoad keeps when the key is missing, since the current value is passed as
	/// the fallback.
	/// </summary>
	public static int BomdoraId = -1;
	public static int CorpsBomdoraId = -1;
	public static int ArenaRegulationId = 0;
	public static string PeriodEventDramaId = string.Empty;

	public static int ReviewCancelNum = 0;
	public static int ReviewIntervalNum = 0;
	public static int ReviewWriteVer = 0;

	public static int TipsVillage = 0;
	public static int TipsBattle = 0;

	/// <summary>キャッシュを全消去したときのアセットリストのバージョン</summary>
	public static int AssetsAllClearVerNo = 0;
	/// <summary>タイトルで全部ダウンロードし終えたアセットリストのバージョン</summary>
	public static int TitleDownloadAssetVer = 0;
	/// <summary>最後に読んだアセットリストのバージョン</summary>
	public static int LastAssetsVer = 0;

	public static string TwitterAToken = string.Empty;
	public static string TwitterATokenSecret = string.Empty;

	/// <summary>ContLoadで保存データが無かった（新しく作った）ときtrue</summary>
	public static bool NewSaveMakeFg = false;

	private static string m_ExpeditionData = string.Empty;
	private static string m_CustomerCode = string.Empty;
	private static string m_LastAtomSerialCode = string.Empty;
	private static string m_LastPnoteSerialId = string.Empty;
	/// <summary>新しく建てられるようになった施設（eBuildTypeのビット）</summary>
	private static long m_BuildFaciNewBit = 0;

	//------------------------------------------
	// 読み書き
	//------------------------------------------
	public static void ContLoad()
	{
		// A missing SaveMake key reads as 0 and marks a first run; ContSave then writes the
		// current defaults, including SaveMake = 1, and loading stops there.
		NewSaveMakeFg = ( LocalSave.GetInt( "SaveMake", 0 ) == 0 );
		if( NewSaveMakeFg ){
			ContSave();
			return;
		}

		// Values come back in the same row-by-row order ContSave wrote them; a cell whose text
		// fails to parse gets 0 from int.TryParse, not -1.
		string[] sort = LocalSave.GetString( "WeaponSort" ).Split( ',' );
		for( int i = 0; i < WeaponSort.Length && i < sort.Length; i++ ){
			int.TryParse( sort[i], out WeaponSort[i / 2, i % 2] );
		}

		// Keys read with the field as fallback keep their defaults when absent; keys read without
		// one take whatever LocalSave returns for a missing key.
		VolBgm = LocalSave.GetInt( "VolBgm", VolBgm );
		VolSe = LocalSave.GetInt( "VolSe", VolSe );
		VolVoice = LocalSave.GetInt( "VolVoice", VolVoice );
		Language = LocalSave.GetInt( "Language", Language );
		TermsDate = LocalSave.GetInt( "TermsDate" );
		// 起動引数で渡されたログインIDがあれば、そちらを使う
		if( string.IsNullOrEmpty( LoginId ) ){
			LoginId = LocalSave.GetString( "LoginId" );
		}
		DevelopUserId = LocalSave.GetString( "DevelopUserId" );
		DevelopPass = LocalSave.GetString( "DevelopPass" );
		LinkageFailedNum = LocalSave.GetInt( "LinkageFailedNum" );
		LinkageFailedClock = LocalSave.GetString( "LinkageFailedClock" );
		PushNorticeCheckStep = LocalSave.GetInt( "PushNorticeCheckStep" );
		PushNorticeInitFg = LocalSave.GetBool( "PushNorticeInitFg" );
		ExpeditionNoticeFg = LocalSave.GetBool( "ExpeditionNoticeFg" );
		BomdoraId = LocalSave.GetInt( "BomdoraId", BomdoraId );
		CorpsBomdoraId = LocalSave.GetInt( "CorpsBomdoraId", CorpsBomdoraId );
		ArenaRegulationId = LocalSave.GetInt( "ArenaRegulationId" );
		PeriodEventDramaId = LocalSave.GetString( "PeriodEventDramaId" );
		ReviewCancelNum = LocalSave.GetInt( "ReviewCancelNum" );
		ReviewIntervalNum = LocalSave.GetInt( "ReviewIntervalNum" );
		ReviewWriteVer = LocalSave.GetInt( "ReviewWriteVer" );
		TipsVillage = LocalSave.GetInt( "TipsVillage" );
		TipsBattle = LocalSave.GetInt( "TipsBattle" );
		AssetsAllClearVerNo = LocalSave.GetInt( "AssetsAllClearVerNo" );
		TitleDownloadAssetVer = LocalSave.GetInt( "TitleDownloadAssetVer" );
		LastAssetsVer = LocalSave.GetInt( "LastAssetsVer" );
		TwitterAToken = LocalSave.GetString( "TwitterAToken" );
		TwitterATokenSecret = LocalSave.GetString( "TwitterATokenSecret" );
		m_ExpeditionData = LocalSave.GetString( "ExpeditionData" );
		m_CustomerCode = LocalSave.GetString( "CustomerCode" );
		m_LastAtomSerialCode = LocalSave.GetString( "LastAtomSerialCode" );
		m_LastPnoteSerialId = LocalSave.GetString( "LastPnoteSerialId" );
		// A failed parse leaves m_BuildFaciNewBit at 0, which means no new facilities.
		long.TryParse( LocalSave.GetString( "BuildFaciNewBit" ), out m_BuildFaciNewBit );
	}

	public static void ContSave()
	{
		// Written first so that the next ContLoad finds a saved set and no longer treats the run
		// as the first.
		LocalSave.SetInt( "SaveMake", 1 );

		StringBuilder sort = new StringBuilder();
		// foreach over a two-dimensional array goes row by row, giving row 0 column 0, row 0
		// column 1, row 1 column 0 and so on, e.g. "-1,-1,3,0,...", which matches the i / 2, i % 2
		// mapping used when loading.
		foreach( int value in WeaponSort ){
			if( sort.Length > 0 ){
				sort.Append( ',' );
			}
			sort.Append( value );
		}
		LocalSave.SetString( "WeaponSort", sort.ToString() );

		LocalSave.SetInt( "VolBgm", VolBgm );
		LocalSave.SetInt( "VolSe", VolSe );
		LocalSave.SetInt( "VolVoice", VolVoice );
		LocalSave.SetInt( "Language", Language );
		LocalSave.SetInt( "TermsDate", TermsDate );
		LocalSave.SetString( "LoginId", LoginId );
		LocalSave.SetString( "DevelopUserId", DevelopUserId );
		LocalSave.SetString( "DevelopPass", DevelopPass );
		LocalSave.SetInt( "LinkageFailedNum", LinkageFailedNum );
		LocalSave.SetString( "LinkageFailedClock", LinkageFailedClock );
		LocalSave.SetInt( "PushNorticeCheckStep", PushNorticeCheckStep );
		LocalSave.SetBool( "PushNorticeInitFg", PushNorticeInitFg );
		LocalSave.SetBool( "ExpeditionNoticeFg", ExpeditionNoticeFg );
		LocalSave.SetInt( "BomdoraId", BomdoraId );
		LocalSave.SetInt( "CorpsBomdoraId", CorpsBomdoraId );
		LocalSave.SetInt( "ArenaRegulationId", ArenaRegulationId );
		LocalSave.SetString( "PeriodEventDramaId", PeriodEventDramaId );
		LocalSave.SetInt( "ReviewCancelNum", ReviewCancelNum );
		LocalSave.SetInt( "ReviewIntervalNum", ReviewIntervalNum );
		LocalSave.SetInt( "ReviewWriteVer", ReviewWriteVer );
		LocalSave.SetInt( "TipsVillage", TipsVillage );
		LocalSave.SetInt( "TipsBattle", TipsBattle );
		LocalSave.SetInt( "AssetsAllClearVerNo", AssetsAllClearVerNo );
		LocalSave.SetInt( "TitleDownloadAssetVer", TitleDownloadAssetVer );
		LocalSave.SetInt( "LastAssetsVer", LastAssetsVer );
		LocalSave.SetString( "TwitterAToken", TwitterAToken );
		LocalSave.SetString( "TwitterATokenSecret", TwitterATokenSecret );
		LocalSave.SetString( "ExpeditionData", m_ExpeditionData );
		LocalSave.SetString( "CustomerCode", m_CustomerCode );
		LocalSave.SetString( "LastAtomSerialCode", m_LastAtomSerialCode );
		LocalSave.SetString( "LastPnoteSerialId", m_LastPnoteSerialId );
		LocalSave.SetString( "BuildFaciNewBit", m_BuildFaciNewBit.ToString() );

		LocalSave.SetWrite();
	}

	//------------------------------------------
	// 音量（0.0〜1.0）
	//------------------------------------------
	public static float GetVolBgmPer()		{ return VolToPer( VolBgm ); }
	public static float GetVolSePer()		{ return VolToPer( VolSe ); }
	public static float GetVolVoicePer()	{ return VolToPer( VolVoice ); }

	private static float VolToPer( int vol )
	{
		// Zero and negative values, such as the unchosen voice volume -1, map to silence; 80 maps
		// to 0.8. Values above 100 are not clamped and give more than 1.0.
		if( vol <= 0 ){
			return 0.0f;
		}
		return vol / 100.0f;
	}

	//------------------------------------------
	// 値を変えて保存
	//------------------------------------------
	public static void SetPushNorticeCheckStep( int step )
	{
		PushNorticeCheckStep = step;
		ContSave();
	}

	public static void SetTipsVillage( int page )
	{
		TipsVillage = page;
		ContSave();
	}

	public static void SetTipsBattle( int page )
	{
		TipsBattle = page;
		ContSave();
	}

	public static void SetTitleDownloadAssetVersion( int ver )
	{
		TitleDownloadAssetVer = ver;
		ContSave();
	}

	/// <summary>次のタイトルで全アセットを読み直させる</summary>
	public static void SetAssetReloadReq()
	{
		TitleDownloadAssetVer = 0;
		ContSave();
	}

	public static void SetTwitterAToken( string token, string token_secret )
	{
		TwitterAToken = token;
		TwitterATokenSecret = token_secret;
		ContSave();
	}

	public static void SetCustomerCode( string code )
	{
		m_CustomerCode = code;
		ContSave();
	}

	/// <summary>遠征の編成（JSON文字列）</summary>
	public static string GetExpeditionData()
	{
		return m_ExpeditionData;
	}

	public static void SetExpeditionData( string data )
	{
		m_ExpeditionData = data;
		ContSave();
	}

	//------------------------------------------
	// まだ登録していないシリアルコード
	//------------------------------------------
	public static void SetLastAtomSerialCode( string atom_code, string pnote_serial_id )
	{
		m_LastAtomSerialCode = atom_code;
		m_LastPnoteSerialId = pnote_serial_id;
		ContSave();
	}

	public static string GetLastAtomSerialCode( ref string pnote_serial_id )
	{
		// The serial id comes back through the ref argument and the code is the return value; both
		// are empty after SetLastAtomSerialCodeClear.
		pnote_serial_id = m_LastPnoteSerialId;
		return m_LastAtomSerialCode;
	}

	public static void SetLastAtomSerialCodeClear()
	{
		SetLastAtomSerialCode( string.Empty, string.Empty );
	}

	//------------------------------------------
	// 新しく建てられるようになった施設
	//------------------------------------------
	public static void SetBuildFaciNewBitFg( eBuildType type )
	{
		// Each eBuildType value picks one bit, e.g. type 3 sets the bit worth 8; shifting a long
		// keeps types 0 to 63 distinct.
		m_BuildFaciNewBit |= ( 1L << (int)type );
		ContSave();
	}

	public static bool GetBuildFaciNewBitFg( eBuildType type )
	{
		return ( m_BuildFaciNewBit & ( 1L << (int)type ) ) != 0;
	}

	/// <summary>新しい施設が1つでもあるか</summary>
	public static bool ChkBuildFaciNewBitFg()
	{
		return m_BuildFaciNewBit != 0;
	}

	public static void ClearBuildFaciNewBitFg()
	{
		m_BuildFaciNewBit = 0;
		ContSave();
	}
}
