/*
 * Holds process-wide version state: a table of version strings per connection row, the selected
 * row, the protocol version string and per-type asset versions. The table must be assigned through
 * VersionList before SetVersionList fills it. A row becomes the access row when its CONNECT column
 * is stored while its PROTOCOL column equals the current protocol string. ChkApriVersion,
 * GetVersionListData and GetAssetBundleVerData then read from that row, which stays 0 if no row
 * matches.
 */
using UnityEngine;
using System;

/// <summary>
/// バージョン管理
/// </summary>
static class ComVersion
{
	//////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////
	// 定数定義
	//////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////

	/// <summary>バージョンタイプ</summary>
	public enum eVerType2
	{
		DATA1 = 0,		///< データベースファイル1枚目
		NUM
	};

	/// <summary>
	/// バージョンリストの項目
	/// </summary>
	public enum eVerListItem
	{
		PROTOCOL = 0,						///< プロトコルバージョン	ファイル名:0_0_0
		WEB_PLAYER,							///< Webプレイヤーバージョン	ファイル名:0_0_0
		IOS,								///< iOSランタイムバージョン	ファイル名:0_0_0
		ANDROID,							///< Androidランタイムバージョン	ファイル名:0_0_0
		DATA_VER,							///< データベースバージョン	ファイル名:0_0_0
		CONNECT,							///< 接続先URLリストNo
		URL1,								///< コネクトURLのリストNo（地域判定用）
		URL2,								///< コネクトURLのリストNo（地域判定用）
		ASSET_VER,							///< アセットバンドルバージョン
		NUM
	};


	//////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////
	// メンバー変数
	//////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////

	static	int[]				m_AssetVersion = new int[(int)eVerType2.NUM];	// アセットバージョン

	/// <summary>
	/// Indexed as [row, eVerListItem]; null until assigned through VersionList.
	/// </summary>
	static	string[,]			m_VersionList = null;				// バージョンリスト文字列
	/// <summary>
	/// Kept in the unpadded form that SetProtocolVerNo builds, such as "1.2.3", which a row's
	/// PROTOCOL column must match exactly.
	/// </summary>
	static	string				m_ProtocolVerNo = "0.0.0";			// プロトコルバージョン番号
	static	HttpAdrData.eAccessType	m_AccessType = HttpAdrData.eAccessType.NONE;	// 開発非開発
	static	int					m_DataVerNo = 99999999;				// データベースのバージョン番号
	static	int					m_TitleTexNo = 0;					// タイトルテクスチャ指定
	static	int					m_AccessNo = 0;						// アクセス先URL先No


	/// <summary>
	/// コンストラクタ
	/// </summary>
	static ComVersion()
	{
		// 現時点では無効な値を設定
		for( int lp=0; lp<(int)eVerType2.NUM; lp++ ){
			// -1 marks an asset version that has not been received yet.
			m_AssetVersion[lp] = -1;
		}
	}


	/// <summary>バージョンリスト文字列</summary>
	public static string[,] VersionList
	{
		get { return m_VersionList; }
		set { m_VersionList = value; }
	}

	/// <summary>プロトコルバージョン番号</summary>
	public static string ProtocolVerNo
	{
		get { return m_ProtocolVerNo; }
	}

	/// <summary>開発非開発</summary>
	public static HttpAdrData.eAccessType AccessType
	{
		get{ return m_AccessType; }
	}

	/// <summary>データベースのバージョン番号</summary>
	public static int DataVerNo
	{
		get { return m_DataVerNo; }
		set { m_DataVerNo = value; }
	}

	/// <summary>タイトルテクスチャ指定</summary>
	public static int TitleTexNo
	{
		get{ return m_TitleTexNo; }
		set{ m_TitleTexNo = value; }
	}

	/// <summary>アクセス先URL先No</summary>
	public static int AccessNo
	{
		get{ return m_AccessNo; }
	}

	/// <summary>
	/// アセットバージョンの取得
	/// </summary>
	public static int GetAssetVersion( eVerType2 tp1 )
	{
		return m_AssetVersion[(int)tp1];
	}


	/// <summary>
	/// アセットバージョンの取得
	/// </summary>
	public static void SetAssetVersion( eVerType2 tp1, int version )
	{
		m_AssetVersion[(int)tp1] = version;
	}

	/// <summary>バージョン情報のセット</summary>
	public static void SetVersionList( int type, int list_no, string version )
	{
		// A row is selected only when its CONNECT column is written, so SetProtocolVerNo and that
		// row's PROTOCOL column must be set first; int.Parse throws on a non-numeric CONNECT
		// value.
		m_VersionList[type,list_no] = version;
		if( list_no == (int)eVerListItem.CONNECT &&
			m_VersionList[type,0] == m_ProtocolVerNo ){
			m_AccessNo = type;
			m_AccessType = (HttpAdrData.eAccessType)( int.Parse(m_VersionList[type,list_no]) );
		}
	}

	/// <summary>アプリのバージョン情報チェック</summary>
	public static bool ChkApriVersion()
	{
		// Uses the web player column unless the app runs on Android or iOS.
		string app_ver = m_VersionList[m_AccessNo,(int)eVerListItem.WEB_PLAYER];

		if( AppEnv.ChkAndroid() ){
			app_ver = m_VersionList[m_AccessNo,(int)eVerListItem.ANDROID];
		}
		else if( AppEnv.ChkIos() ){
			app_ver = m_VersionList[m_AccessNo,(int)eVerListItem.IOS];
		}

		// Expects two-digit fields at offsets 0, 3 and 6 and ignores the separators, so "01.02.03"
		// becomes 10203; the result is true only when this is greater than AppEnv.PubVersionNo.
		string mes0 = app_ver.Substring( 0, 2 );
		int ver = int.Parse( mes0 ) * 10000;
		mes0 = app_ver.Substring( 3, 2 );
		ver += int.Parse( mes0 ) * 100;
		mes0 = app_ver.Substring( 6, 2 );
		ver += int.Parse( mes0 );

		if( ver > AppEnv.PubVersionNo ){
			return true;
		}
		return false;
	}

	/// <summary>プロトコル設定</summary>
	public static void SetProtocolVerNo( int ver )
	{
		// 10203 becomes "1.2.3"; the parts are not zero-padded.
		m_ProtocolVerNo = (ver/10000).ToString() + ".";
		int tm = (ver%10000)/100;
		m_ProtocolVerNo += tm.ToString() + ".";
		tm = (ver%100);
		m_ProtocolVerNo += tm.ToString();
	}

	/// <summary>
	/// プロトコルのバージョン番号を文字列で返す
	/// ファイル名等で使用する
	/// </summary>
	public static string GetProtocolVerNoString()
	{
		// "1.2.3" becomes "1_2_3".
		string buff = m_ProtocolVerNo.Replace(".", "_");
		return buff;
	}

	/// <summary>
	/// バージョンリスト情報から指定データを取得
	/// </summary>
	public static string GetVersionListData( eVerListItem item )
	{
		if( m_VersionList == null ){
			return null;
		}
		// Reads the selected row, which is row 0 if SetVersionList never selected one.
		return	m_VersionList[m_AccessNo,(int)item];
	}


	/// <summary>
	/// アセットバンドル名の文字列を取得
	/// アセットバージョンリストの情報を反映した名前を返す
	/// </summary>
	public static string GetAssetBundleVerData( string name )
	{
		string res = name;

		// バージョン情報が取得されていない場合は	何もせずをベース名を返す
		if( m_VersionList == null ){
			return	name;
		}

		// アセットバージョン情報に指定がない時も	何もせずをベース名を返す
		if( m_VersionList[m_AccessNo,(int)(eVerListItem.ASSET_VER)] != null &&
			m_VersionList[m_AccessNo,(int)(eVerListItem.ASSET_VER)] != "0" ){
			res = name + m_VersionList[m_AccessNo,(int)(eVerListItem.ASSET_VER)];
		}

		return	res;
	}

}
