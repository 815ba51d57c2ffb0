/*
 * Fetches a text list of asset bundles, parses it into two parallel tables, and then serves load,
 * lookup and unload requests against those tables. Callers poll ContDownloadList each frame until
 * it reports completion. After that they poll ContReadReq with a row number, kind and id, resource
 * name or bundle name. The download itself goes through AssetBundleManager, whose callbacks fill a
 * dictionary of per-bundle state keyed by bundle name. InitData reads assets out of the bundles
 * that have arrived, and the SetDelete methods unload them. The retry window is driven from inside
 * ContReadReq, so it only advances while some caller keeps polling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットバンドルの一覧（アセットリスト）と読み込み
///
/// アセットリストはアセットの置き場所（HttpAdrData.GetAssetBundleUrl(-1)）の AssetList.bytes で、
/// UTF-8 のテキスト:
///   1行目 リストのバージョン（ComOption.LastAssetsVer）
///   2行目 キャッシュ全消去のバージョン（ListAssetAllVerNo）
///   3行目 行数
///   以降 1行1ファイル "リソース名,アセットバンドル名,バージョン,種類,番号,インストール"
///     リソース名       アセットバンドルの中のメインのアセットの名前
///     アセットバンドル名 ファイル名（HttpAdrData.GetAssetBundleUrl がURLにする）
///     バージョン       キャッシュのバージョン
///     種類             AssetBundleDef.eKind（名前か数字）
///     番号             種類の中の番号（GetAssetDataNo で引く）
///     インストール     1 ならタイトルで先にダウンロードする
/// 行の番号（0から）がデータ番号で、読み込みや解放はデータ番号かリソース名かアセットバンドル名で指す.
///
/// 読み込み（ContReadReq）は毎フレーム呼び、戻り値は AssetBundleLile.eError
/// （0:読み込み中 1:読み込み済み 2:リストに無い 3:失敗）.
/// error_page を指定した読み込みの失敗はリトライの窓を出し、取り消すとエラーページへ進む.
/// </summary>
public static class AssetBundleData
{
	/// <summary>アセットリストの読み込みの状態</summary>
	public enum eDownloadStat
	{
		WAIT = 0,		///< 読み込み中
		COMP,			///< 読み込み済み（前回と同じバージョン）
		/// <summary>
		/// Returned only when the parsed list version differs from the saved
		/// ComOption.LastAssetsVer; the new version is saved before returning.
		/// </summary>
		COMP_NEW,		///< 読み込み済み（新しいバージョン）
		FAILE,			///< 失敗
	}

	/// <summary>ダウンロードの段階</summary>
	public enum eDownloadStep
	{
		NONE = 0,		///< ダウンロードしていない
		LIST,			///< アセットリストのダウンロード中
		READ,			///< アセットバンドルのダウンロード中
		/// <summary>
		/// Shares the value of NONE, so GetDownloadStep cannot tell "never started" apart from
		/// "finished".
		/// </summary>
		END = NONE,		///< ダウンロードが終わっている
	}

	/// <summary>m_Import.m_NameTbl の列</summary>
	private enum eName
	{
		RESOURCE = 0,
		BUNDLE,
		NUM
	}

	/// <summary>m_Import.m_VerTbl の列</summary>
	private enum eVer
	{
		VERSION = 0,
		KIND,
		ID,
		INSTALL,
		NUM
	}

	/// <summary>アセットバンドル1つの読み込みの状態</summary>
	private class ReadInfo
	{
		/// <summary>
		/// Used both to request the bundle and to match failure callbacks, which report only a
		/// path.
		/// </summary>
		public string m_Url;
		public AssetBundle m_AssetBundle;
		/// <summary>
		/// Set by the failure callback or by cancelling the retry window. ContReadReq reports it
		/// once and then drops the entry.
		/// </summary>
		public bool m_Failed;
	}

	private const string ASSET_LIST_FILE_NAME = "AssetList.bytes";

	/// <summary>アセットリスト</summary>
	public static nsAssetBundle.AssetBundleImport m_Import = new nsAssetBundle.AssetBundleImport();
	/// <summary>アセットリストの行数（読み込む前は-1）</summary>
	public static int ListAssetFileNum = -1;
	/// <summary>キャッシュ全消去のバージョン</summary>
	public static int ListAssetAllVerNo = 0;
	/// <summary>タイトルで先にダウンロードするファイルの数</summary>
	public static int InstallFileNum = 0;

	/// <summary>
	/// One list request is kept across frames, so repeated calls poll the same download instead of
	/// starting new ones.
	/// </summary>
	private static UnityTool.WWWEx m_ListWww = null;
	private static eDownloadStep m_DownloadStep = eDownloadStep.NONE;
	/// <summary>アセットバンドル名ごとの読み込みの状態</summary>
	private static Dictionary<string, ReadInfo> m_ReadDic = new Dictionary<string, ReadInfo>();
	private static string m_ReadFileName = null;
	private static int m_ReadPer = 0;
	private static bool m_RetryDialogFg = false;

	/// <summary>読み込み失敗のリトライの窓を出している</summary>
	public static bool RetryDialogFg
	{
		get { return m_RetryDialogFg; }
	}

	public static eDownloadStep GetDownloadStep()
	{
		return m_DownloadStep;
	}

	/// <summary>ダウンロード中のアセットバンドル名（ダウンロードしていなければnull）</summary>
	public static string GetDownloadFileName()
	{
		return m_ReadFileName;
	}

	/// <summary>ダウンロード中のアセットバンドルの進み具合（%）</summary>
	public static int GetReadAssetPer()
	{
		return m_ReadPer;
	}

	//------------------------------------------
	// アセットリスト
	//------------------------------------------
	/// <summary>アセットリストの読み込み. 毎フレーム呼ぶ</summary>
	public static eDownloadStat ContDownloadList( bool local = false )
	{
		// While ListAssetFileNum stays non-negative, every call short-circuits to COMP and never
		// fetches the list again.
		if( ListAssetFileNum >= 0 ){
			return eDownloadStat.COMP;
		}
		if( m_ListWww == null ){
			// Row -1 makes HttpAdrData.GetAssetBundleUrl return the list location rather than a
			// bundle file.
			m_ListWww = new UnityTool.WWWEx( HttpAdrData.GetAssetBundleUrl( -1, local ) + ASSET_LIST_FILE_NAME );
			m_DownloadStep = eDownloadStep.LIST;
		}
		if( !m_ListWww.IsDone() ){
			return eDownloadStat.WAIT;
		}
		// Error and text are copied out before Dispose, because the wrapper is released right
		// after.
		string error = m_ListWww.Error();
		string text = m_ListWww.Text();
		m_ListWww.Dispose();
		m_ListWww = null;
		m_DownloadStep = eDownloadStep.NONE;
		// m_ListWww is already cleared at this point, so the next call starts a fresh download; a
		// failure can be retried just by calling again.
		if( error != null ){
			UnityTool.Forced_Log( "er : " + error );
			return eDownloadStat.FAILE;
		}

		int list_ver = SetAssetList( text );
		// Equal versions mean the list has not changed since the last saved run.
		if( list_ver == ComOption.LastAssetsVer ){
			return eDownloadStat.COMP;
		}
		ComOption.LastAssetsVer = list_ver;
		ComOption.ContSave();
		return eDownloadStat.COMP_NEW;
	}

	/// <summary>アセットリストの文字列を表にする. 戻り値はリストのバージョン</summary>
	private static int SetAssetList( string text )
	{
		// Carriage returns are stripped so that files with CRLF endings split into the same lines
		// as files with LF endings.
		string[] lines = text.Replace( "\r", string.Empty ).Split( '\n' );
		// A malformed number throws out of ContDownloadList. ListAssetFileNum is only set at the
		// end, so a failed parse still counts as "not loaded".
		int list_ver = int.Parse( lines[0] );
		ListAssetAllVerNo = int.Parse( lines[1] );
		int num = int.Parse( lines[2] );

		// The tables are replaced wholesale; rows from an earlier list do not survive.
		m_Import.m_NameTbl = new string[num, (int)eName.NUM];
		m_Import.m_VerTbl = new int[num, (int)eVer.NUM];
		InstallFileNum = 0;
		for( int no = 0; no < num; no++ ){
			string[] item = lines[3 + no].Split( ',' );
			m_Import.m_NameTbl[no, (int)eName.RESOURCE] = item[0].Trim();
			m_Import.m_NameTbl[no, (int)eName.BUNDLE] = item[1].Trim();
			m_Import.m_VerTbl[no, (int)eVer.VERSION] = int.Parse( item[2] );
			// Enum.Parse accepts either the member name or its numeric text, and throws on
			// anything else.
			m_Import.m_VerTbl[no, (int)eVer.KIND] = (int)(AssetBundleDef.eKind)Enum.Parse( typeof( AssetBundleDef.eKind ), item[3].Trim() );
			m_Import.m_VerTbl[no, (int)eVer.ID] = int.Parse( item[4] );
			m_Import.m_VerTbl[no, (int)eVer.INSTALL] = int.Parse( item[5] );
			// Any nonzero install value counts, not only 1.
			if( m_Import.m_VerTbl[no, (int)eVer.INSTALL] != 0 ){
				InstallFileNum++;
			}
		}
		ListAssetFileNum = num;
		return list_ver;
	}

	/// <summary>名前からデータ番号（column 0:リソース名 1:アセットバンドル名）. 無ければ-1</summary>
	public static int ChkFileName( string name, int column )
	{
		// Linear scan over the rows. If names are duplicated, the first matching row wins.
		for( int no = 0; no < ListAssetFileNum; no++ ){
			if( m_Import.m_NameTbl[no, column] == name ){
				return no;
			}
		}
		return -1;
	}

	/// <summary>種類と番号からデータ番号. 無ければ-1</summary>
	public static int GetAssetDataNo( AssetBundleDef.eKind kind, int id = 0 )
	{
		for( int no = 0; no < ListAssetFileNum; no++ ){
			// Returns the first row whose kind and id both match.
			if( m_Import.m_VerTbl[no, (int)eVer.KIND] == (int)kind && m_Import.m_VerTbl[no, (int)eVer.ID] == id ){
				return no;
			}
		}
		return -1;
	}

	/// <summary>種類のファイルの数</summary>
	public static int GetAssetDataNum( AssetBundleDef.eKind kind )
	{
		int num = 0;
		for( int no = 0; no < ListAssetFileNum; no++ ){
			if( m_Import.m_VerTbl[no, (int)eVer.KIND] == (int)kind ){
				num++;
			}
		}
		return num;
	}

	/// <summary>兵士モデルの番号がリストにあればその番号、無ければ-1</summary>
	public static int GetAssetSoldierModelDataNo( int model_id )
	{
		// Returns the model id itself, not the row number. For example, if model 5 is in the list,
		// the result is 5, whichever row holds it.
		if( GetAssetDataNo( ComResources.GetSoldierAssetBundleKind(), model_id ) < 0 ){
			return -1;
		}
		return model_id;
	}

	/// <summary>種類と番号からリソース名. 無ければnull</summary>
	public static string GetReadFileName( AssetBundleDef.eKind kind, int id )
	{
		int no = GetAssetDataNo( kind, id );
		if( no < 0 ){
			return null;
		}
		return m_Import.m_NameTbl[no, (int)eName.RESOURCE];
	}

	/// <summary>リソース名からアセットバンドル名. 無ければnull</summary>
	public static string ConvAssetResourceNameToBundleName( string resource_name )
	{
		int no = ChkFileName( resource_name, (int)eName.RESOURCE );
		if( no < 0 ){
			return null;
		}
		return m_Import.m_NameTbl[no, (int)eName.BUNDLE];
	}

	/// <summary>タイトルで先にダウンロードするファイルならそのデータ番号、でなければ-1</summary>
	public static int GetInstallFgFromDataNo( int no )
	{
		// The row number is not range-checked here, so callers must pass a valid row.
		if( m_Import.m_VerTbl[no, (int)eVer.INSTALL] == 0 ){
			return -1;
		}
		return no;
	}

	//------------------------------------------
	// 読み込み
	//------------------------------------------
	/// <summary>データ番号のアセットバンドルを読み込む. 毎フレーム呼ぶ（戻り値は AssetBundleLile.eError）</summary>
	public static int ContReadReq( int no, bool local = false, bool error_page = false )
	{
		// The retry window is advanced before the range check, so even calls with an unknown row
		// keep the window responsive.
		ContRetryDialog();
		// Lookups return -1 for a name or kind that is not in the list, and that -1 ends up here
		// as "not in list".
		if( no < 0 || no >= ListAssetFileNum ){
			return (int)AssetBundleLile.eError.ERREAL;
		}
		string bundle_name = m_Import.m_NameTbl[no, (int)eName.BUNDLE];
		ReadInfo info;
		// The first call for a bundle creates its entry and issues the request. Later calls only
		// poll the same entry.
		if( !m_ReadDic.TryGetValue( bundle_name, out info ) ){
			info = new ReadInfo();
			info.m_Url = HttpAdrData.GetAssetBundleUrl( no, local );
			m_ReadDic[bundle_name] = info;
			m_DownloadStep = eDownloadStep.READ;
			// Only the most recent request is tracked for the progress display. Starting another
			// request overwrites the file name and resets the percentage.
			m_ReadFileName = bundle_name;
			m_ReadPer = 0;
			// The row number is passed through so the success callback can find the bundle name.
			// The table version is passed as the cache version.
			AssetBundleManager.Instance.Request( info.m_Url, m_Import.m_VerTbl[no, (int)eVer.VERSION], no,
				DidDownloadSuccess, DidDownloadFailure, DidDownloadProgress, true, false, false, error_page );
		}
		if( info.m_AssetBundle != null ){
			return (int)AssetBundleLile.eError.END;
		}
		if( info.m_Failed ){
			// 次の読み込みで要求し直す
			m_ReadDic.Remove( bundle_name );
			return (int)AssetBundleLile.eError.FAILE;
		}
		return (int)AssetBundleLile.eError.READ;
	}

	/// <summary>種類と番号のアセットバンドルを読み込む</summary>
	public static int ContReadReq( AssetBundleDef.eKind kind, int id, bool error_page = false )
	{
		// Unknown kind and id pairs become row -1 and return "not in list".
		return ContReadReq( GetAssetDataNo( kind, id ), false, error_page );
	}

	/// <summary>アセットバンドル名で読み込む（戻り値は AssetBundleRequestFile.eRequestStatus とも同じ）</summary>
	public static int ContReadReq( string bundle_name, bool error_page = false )
	{
		return ContReadReq( ChkFileName( bundle_name, (int)eName.BUNDLE ), false, error_page );
	}

	/// <summary>リソース名で読み込む</summary>
	public static int ContReadResourceNameReq( string resource_name, bool local, bool error_page = false )
	{
		return ContReadReq( ChkFileName( resource_name, (int)eName.RESOURCE ), local, error_page );
	}

	/// <summary>テクスチャのパック（リソース名）を読み込む. 読み込み中ならtrue（呼び出し側は false になるまで待つ）</summary>
	public static bool ContLoadTexture( string resource_name )
	{
		// Passes error_page as true, so a failure opens the retry window. Loaded, missing and
		// failed all return false here; only "still reading" returns true.
		return ContReadResourceNameReq( resource_name, false, true ) == (int)AssetBundleLile.eError.READ;
	}

	/// <summary>武器モデル（番号）を読み込む</summary>
	public static int ContReadWeaponModelReq( int id, bool error_page = false )
	{
		return ContReadReq( AssetBundleDef.eKind.MOD_WEAPON, id, error_page );
	}

	private static void DidDownloadSuccess( AssetBundleResult result, int no )
	{
		ReadInfo info;
		// If the entry was removed by an unload while the download was in flight, the bundle is
		// not stored. The step is still marked as ended.
		if( m_ReadDic.TryGetValue( m_Import.m_NameTbl[no, (int)eName.BUNDLE], out info ) ){
			info.m_AssetBundle = result.AssetBundle;
		}
		SetReadEnd();
	}

	private static void DidDownloadFailure( AssetBundleResult result )
	{
		// Failures are matched by URL, so every entry with that URL is flagged.
		foreach( ReadInfo info in m_ReadDic.Values ){
			if( info.m_Url == result.Path ){
				info.m_Failed = true;
			}
		}
		SetReadEnd();
	}

	private static void DidDownloadProgress( bool cached, float progress, float upload_progress )
	{
		// Converts the 0 to 1 fraction into a truncated percentage. For example, 0.456 becomes 45.
		m_ReadPer = (int)( progress * 100 );
	}

	private static void SetReadEnd()
	{
		m_DownloadStep = eDownloadStep.NONE;
		m_ReadFileName = null;
		// Success and failure both leave the percentage at 100.
		m_ReadPer = 100;
	}

	/// <summary>
	/// 失敗したダウンロードのリトライの窓. リトライならやり直し、取り消しなら失敗にしてエラーページへ
	/// </summary>
	private static void ContRetryDialog()
	{
		// The window is opened on one call and its buttons are only read from the next call
		// onward.
		if( !m_RetryDialogFg ){
			if( AssetBundleManager.Instance.IsFailedRequest() ){
				ComRetryAlart.SetWindow();
				m_RetryDialogFg = true;
			}
			return;
		}
		// Any other button state leaves the window open, and it is checked again next frame.
		switch( ComRetryAlart.GetInputButton() ){
			case ComRetryAlart.eButton.DECIDE:
				m_RetryDialogFg = false;
				AssetBundleManager.Instance.FailedRequest_Retry();
				break;
			case ComRetryAlart.eButton.CANCEL:
				m_RetryDialogFg = false;
				AssetBundleManager.Instance.FailedRequest_Clear();
				// Every entry that has not finished is marked failed, so each polling caller gets
				// FAILE on its next call and re-requests if it polls again.
				foreach( ReadInfo info in m_ReadDic.Values ){
					if( info.m_AssetBundle == null ){
						info.m_Failed = true;
					}
				}
				SetReadEnd();
				SceneGame.SetErrorPage( eErrorType.RETRY_CANCEL, 0, string.Empty, true );
				break;
		}
	}

	//------------------------------------------
	// アセットの取り出し
	//------------------------------------------
	/// <summary>データ番号のアセットバンドルから名前のアセット. 読み込んでいなければnull</summary>
	public static UnityEngine.Object InitData( string name, int no )
	{
		if( no < 0 || no >= ListAssetFileNum ){
			return null;
		}
		return LoadAsset( m_Import.m_NameTbl[no, (int)eName.BUNDLE], name );
	}

	/// <summary>リソース名のアセットバンドルから名前のアセット（nullならリソース名のアセット）</summary>
	public static UnityEngine.Object InitData( string resource_name, string name = null )
	{
		// If name is null, the bundle's main asset (its resource name) is loaded.
		return InitData( name ?? resource_name, ChkFileName( resource_name, (int)eName.RESOURCE ) );
	}

	/// <summary>種類と番号のアセットバンドルのメインのアセット</summary>
	public static UnityEngine.Object InitData( AssetBundleDef.eKind kind, int id )
	{
		int no = GetAssetDataNo( kind, id );
		if( no < 0 ){
			return null;
		}
		return InitData( m_Import.m_NameTbl[no, (int)eName.RESOURCE], no );
	}

	/// <summary>種類と番号のアセットバンドルから名前のアセット</summary>
	public static UnityEngine.Object InitData( string name, AssetBundleDef.eKind kind, int id )
	{
		return InitData( name, GetAssetDataNo( kind, id ) );
	}

	/// <summary>アセットバンドル名のアセットバンドルから名前のアセット</summary>
	public static UnityEngine.Object InitDataAssetAndResource( string bundle_name, string name )
	{
		return LoadAsset( bundle_name, name );
	}

	/// <summary>武器モデル（番号）</summary>
	public static UnityEngine.Object InitWeaponModelData( int id )
	{
		return InitData( AssetBundleDef.eKind.MOD_WEAPON, id );
	}

	private static UnityEngine.Object LoadAsset( string bundle_name, string name )
	{
		ReadInfo info;
		// Returns null both when the bundle was never requested and when it is still downloading.
		if( !m_ReadDic.TryGetValue( bundle_name, out info ) || info.m_AssetBundle == null ){
			return null;
		}
		return info.m_AssetBundle.Load( name );
	}

	//------------------------------------------
	// 解放
	//------------------------------------------
	/// <summary>データ番号のアセットバンドルを解放する. gc ならガベージコレクトもする</summary>
	public static void SetDeleteData( int no, bool unload_all = false, bool gc = false )
	{
		if( no < 0 || no >= ListAssetFileNum ){
			return;
		}
		SetDeleteDataAssetBundleName( m_Import.m_NameTbl[no, (int)eName.BUNDLE], unload_all, gc );
	}

	/// <summary>リソース名のアセットバンドルを解放する</summary>
	public static void SetDeleteData( string resource_name, bool unload_all = false, bool gc = false )
	{
		SetDeleteData( ChkFileName( resource_name, (int)eName.RESOURCE ), unload_all, gc );
	}

	/// <summary>アセットバンドル名のアセットバンドルを解放する</summary>
	public static void SetDeleteDataAssetBundleName( string bundle_name, bool unload_all = false, bool gc = false )
	{
		ReadInfo info;
		if( bundle_name == null || !m_ReadDic.TryGetValue( bundle_name, out info ) ){
			return;
		}
		// The entry is forgotten after unloading, so a later ContReadReq downloads the bundle
		// again.
		AssetBundleManager.Instance.UnloadWithCancel( info.m_Url, unload_all );
		m_ReadDic.Remove( bundle_name );
		if( gc ){
			UnityTool.GC_Collect( typeof( AssetBundleData ).FullName, false );
		}
	}

	/// <summary>読み込んだアセットバンドルを全部解放する. 戦闘のモーション（MOD_ANIME）も解放するので、次の戦闘で読み直す
	/// （BattleLoad.ContWeaponAnimeLoadMain は ComBattle.MotionLoadFg が立っていると読まない）</summary>
	public static void SetDeleteAll( bool unload_all = false )
	{
		foreach( ReadInfo info in m_ReadDic.Values ){
			AssetBundleManager.Instance.UnloadWithCancel( info.m_Url, unload_all );
		}
		m_ReadDic.Clear();
		// Clearing the flag makes the next battle reload its motions, since their bundles were
		// just unloaded.
		ComBattle.MotionLoadFg = false;
	}
}
