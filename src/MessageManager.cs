/*
 * Loads localized message tables from binary data and serves their strings by index or by label.
 * Data comes from an asset bundle or a polled web download. SetLoadResource parses it into a
 * ResourceInfo per file name held in m_ResourceDic, and the GetMes overloads read from there,
 * optionally filling "{%n}" placeholders and a keyword replacement. A language change reloads
 * every file listed in m_ResourceLoadedList into a background dictionary and then swaps the two. A
 * download must finish, or the bundle callback must fire, before SetLoadResource is called,
 * because with no source present it returns without loading anything.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

using System.Collections.Generic;


//-----------------------------------------------
// メッセージ管理クラス
//-----------------------------------------------
public class MessageManager {
	/// <summary>
	/// Number of pending polls ContLoadWwwData or ContLoadWwwUpdateData allow before giving up; it
	/// counts calls, so the real timeout depends on how often the caller polls.
	/// </summary>
	const int DOWNLOAD_FAILED_CNT = 300;
	/// <summary>
	/// Set by the constructor itself, so Instance is the most recently constructed object, whether
	/// or not Create was used.
	/// </summary>
	static public MessageManager m_Instance = null;
	public static MessageManager Instance
	{
		get { return m_Instance; }
	}

	/// <summary>
	/// Keyed by the bare name from m_FileNameTable without the language suffix, so only one
	/// language per file is held at a time; every lookup reads this dictionary.
	/// </summary>
	Dictionary<string, ResourceInfo> m_ResourceDic;
	/// <summary>
	/// Ids loaded through the language-aware SetLoadResource, kept without duplicates;
	/// SetChangeMessageData reloads exactly these.
	/// </summary>
	List<int> m_ResourceLoadedList;
	/// <summary>
	/// Staging area filled during a language change and then swapped with m_ResourceDic.
	/// </summary>
	Dictionary<string, ResourceInfo> m_BackgroundResourceDic;
	private string m_ResourceRootPath = string.Empty;
	UnityTool.WWWEx m_WwwMessageData = null;
	UnityTool.WWWEx m_UpdateWwwMessageData = null;
	AssetBundleResult m_AssetBundleResult = null;
	AssetBundleResult m_UpdateAssetUpdateResult = null;
	private string m_AssetBundleUrl = string.Empty;
	string[] m_FileNameTable;	// ファイル名テーブル.
	string[] m_LanguageTable;	// 言語テーブル.
	private string m_ReplaceKeyword = string.Empty;
	private string m_ReplaceWord = string.Empty;
	int m_LanguageType = 0;		// 選択中のローカライズ.
	/// <summary>
	/// Shared by both download pollers; each resets it when it starts a request.
	/// </summary>
	int m_LoadWaitCnt = 0;
	bool m_AssetLoadCompFg = false;
	bool m_AssetLoadFailureFg = false;
	bool m_UpdateAssetLoadCompFg = false;
	bool m_UpdateAssetLoadFailureFg = false;
	bool m_CommonLoadFg = false;
	bool m_UpdateCommonLoadFg = false;


//------------------------------------------------------------------------
// インスタンス
//------------------------------------------------------------------------
	public string ResourceRootpath
	{
		get { return m_ResourceRootPath; }
	}
	public int LanguageType
	{
		get { return m_LanguageType; }
		set { m_LanguageType = value; }
	}
	// アセットバンドルダウンロード完了
	public bool AssetLoadCompFg
	{
		get { return m_AssetLoadCompFg; }
	}
	public bool AssetLoadFailureFg
	{
		get { return m_AssetLoadFailureFg; }
	}
	// アップデートメッセージアセットバンドルダウンロード完了
	public bool UpdateAssetLoadFailureFg
	{
		get { return m_UpdateAssetLoadFailureFg;	}
	}
	// アセットバンドル解放完了
	public bool CommonLoadFg
	{
		get { return m_CommonLoadFg; }
	}
	// アップデートメッセージアセットバンドル解放完了
	public bool UpdateCommonLoadFg
	{
		get { return m_UpdateCommonLoadFg; }
	}
	// 置き換えキーワード
	public string ReplaceKeyword
	{
		set { m_ReplaceKeyword = value; }
		get { return m_ReplaceKeyword; }
	}
	// 置き換えワード
	public string ReplaceWord
	{
		set { m_ReplaceWord = value; }
		get { return m_ReplaceWord; }
	}


//------------------------------------------------------------------------
// 生成
//------------------------------------------------------------------------
	public static void Create(string root_path, string[] file_name, string[] lang_table, int lang_def,int common_id=-1)
	{
		// Later calls are ignored even with different tables, so the first call fixes the file
		// names and default language.
		if (m_Instance == null)
		{
			MessageManager obj = new MessageManager(root_path, file_name, lang_table, lang_def, common_id);
		}
	}
	public MessageManager(string root_path, string[] file_name, string[] lang_table, int lang_def, int common_id)
	{
		MessageManager.m_Instance = this;
		m_ResourceDic = new Dictionary<string, ResourceInfo>();
		m_ResourceLoadedList = new List<int>();
		m_BackgroundResourceDic = new Dictionary<string, ResourceInfo>();
		m_ResourceRootPath = root_path;
		m_FileNameTable = file_name;
		m_LanguageTable = lang_table;
		m_LanguageType	= lang_def;
	}

//------------------------------------------------------------------------
// 更新
//------------------------------------------------------------------------
	public void Update()
	{
	}


//------------------------------------------------------------------------
// リソースファイルを開く
//------------------------------------------------------------------------
	public void SetLoadResource(int resource_id, int lang_type, bool background = false)
	{
		// Lookups use the bare element name, while the bundle asset name appends the language
		// entry: element_name + "_" + m_LanguageTable[lang_type].
		string element_name = m_FileNameTable[resource_id];
		string resource_localize_name = element_name + "_" + m_LanguageTable[lang_type];
	
		ResourceInfo resource_info = null;
		Stream stream = null;
		TextAsset textasset = null;
		int length = -1;
		bool loaded = false;
		if (background)
		{
			// 既に読み込み済みならリソース内容変更なし
			if (!m_BackgroundResourceDic.TryGetValue(element_name, out resource_info))
			{
				// Reads only the update bundle or update download. The bundle wins when both
				// exist, and downloaded bytes are used as they are, whatever the language.
				if (m_UpdateAssetUpdateResult != null)
				{
					textasset = (TextAsset)m_UpdateAssetUpdateResult.LoadObject(resource_localize_name);
					stream = new MemoryStream(textasset.bytes);
				}
				else if (m_UpdateWwwMessageData != null)
				{
					stream = new MemoryStream(m_UpdateWwwMessageData.Bytes());
				}
				else
				{
					return;
				}
				length = (int)stream.Length;
				resource_info = new ResourceInfo(length);
				m_BackgroundResourceDic[element_name] = resource_info;
				loaded = true;
			}
		}
		else
		{
			// 既に読み込み済みならリソース内容変更なし
			if (!m_ResourceDic.TryGetValue(element_name, out resource_info))
			{
				// The bundle is preferred over a download. A download with an error leaves stream
				// null, so the id is still recorded but no entry is stored, and lookups give their
				// not-found results.
				if (m_AssetBundleResult != null)
				{
					textasset = (TextAsset)m_AssetBundleResult.LoadObject(resource_localize_name);
					stream = new MemoryStream(textasset.bytes);
				}
				else if (m_WwwMessageData != null)
				{
					if (m_WwwMessageData.Error() == null)
					{
						stream = new MemoryStream(m_WwwMessageData.Bytes());
					}
					else
					{
						stream = null;
					}
				}
				else
				{
					return;
				}
				if (stream != null)
				{
					length = (int)stream.Length;
					resource_info = new ResourceInfo(length);
					m_ResourceDic[element_name] = resource_info;
				}
				else
				{
					length = -1;
					resource_info = null;
				}
				loaded = true;
			}
		}

		if (loaded)
		{
			// 更新フラグ追加
			int i = 0;
			bool update = false;
			// Records the id once, so SetChangeMessageData reloads each file a single time.
			for (i = 0; i < m_ResourceLoadedList.Count; i++)
			{
				if (m_ResourceLoadedList[i] == resource_id)
				{
					update = true;
					break;
				}
			}
			if (!update)
			{
				m_ResourceLoadedList.Add(resource_id);
			}

			// Empty data stores an entry holding no strings.
			if (0 < length && stream != null)
			{
				BinaryReader binary_reader = new BinaryReader(stream);
				binary_reader.Read(resource_info.m_Bytes, 0, length);
				binary_reader.Close();

				//　取り扱い数
				if (resource_info.m_Bytes.Length >= 4)
				{
					// The first int32 of the buffer is the entry count; a buffer shorter than 4
					// bytes or a negative count gives zero entries.
					resource_info.m_Count = BitConverter.ToInt32(resource_info.m_Bytes, 0);
				}
				else
				{
					resource_info.m_Count = 0;
				}
				if (resource_info.m_Count < 0)
				{
					resource_info.m_Count = 0;
				}
		
				string label, message;
				// Entries start at byte 16, and each is 16 bytes: text offset, text size, label
				// offset and label size, as int32 byte positions from the buffer start. For a
				// count of 3 the entries sit at 16, 32 and 48.
				int nPosOffset = 16;

				for (i = 0; i < resource_info.m_Count; i++)
				{
					// A truncated table cuts m_Count to the entries read so far. With a count of 5
					// and a 48-byte buffer, entries at 16 and 32 fit and the one at 48 does not,
					// so m_Count becomes 2.
					if (!IsRangeInBuffer(resource_info.m_Bytes, nPosOffset, 16))
					{
						resource_info.m_Count = i;
						break;
					}
					//　メッセージ
					int nTextOffset = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
					nPosOffset += 4;
					int nTextSize = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
					nPosOffset += 4;
			
					//　ラベル
					int nLabelOffset = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
					nPosOffset += 4;
					int nLabelSize = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
					nPosOffset += 4;

					// If either string range falls outside the buffer, parsing stops there,
					// keeping m_Count equal to the number of strings in m_StringArray.
					if (!IsRangeInBuffer(resource_info.m_Bytes, nTextOffset, nTextSize) ||
						!IsRangeInBuffer(resource_info.m_Bytes, nLabelOffset, nLabelSize))
					{
						resource_info.m_Count = i;
						break;
					}

					// Strings are UTF-16 little-endian, and the sizes are byte counts, so 10 bytes
					// give 5 characters.
					label = Encoding.Unicode.GetString(resource_info.m_Bytes, nTextOffset, nTextSize);
					resource_info.m_StringArray.Add(label);
					message = Encoding.Unicode.GetString(resource_info.m_Bytes, nLabelOffset, nLabelSize);
					if (message.CompareTo(string.Empty) == 0)
					{
						// An empty label gets a generated key: for entry 7 it is "Undefined " +
						// element_name + " 0007".
						message = "Undefined " + element_name + " " + i.ToString("d4");
					}
					// A repeated label overwrites the earlier mapping, while m_StringArray keeps
					// both, so index lookups still reach the earlier text.
					resource_info.m_LabelHash[message] = label;
				}
				textasset = null;
			}
		}

		// The download is disposed even when the file was already loaded and nothing was read, so
		// one download feeds one call. During a language change the first reloaded file takes the
		// update download, and later files keep their old data through SetChangeMessageData.
		if (background)
		{
			if (m_UpdateWwwMessageData != null)
			{
				m_UpdateWwwMessageData.Dispose();
				m_UpdateWwwMessageData = null;
			}
		}
		else
		{
			if (m_WwwMessageData != null)
			{
				m_WwwMessageData.Dispose();
				m_WwwMessageData = null;
			}
		}
	}
//------------------------------------------------------------------------
// リソースファイルを開く
//------------------------------------------------------------------------
    public void SetLoadResource(int resource_id, string path)
    {
        string element_name = m_FileNameTable[resource_id];
        ResourceInfo resource_info = null;

        // Reads a local binary through ResLoad and always replaces the entry. The id is not added
        // to m_ResourceLoadedList, so the file is not reloaded and is absent from the dictionary
        // swapped in by a language change.
        TextAsset textasset = ResLoad.ContBinaryLoad(path);
        Stream stream = new MemoryStream(textasset.bytes);
        int length = (int)stream.Length;

        resource_info = new ResourceInfo(length);
        m_ResourceDic[element_name] = resource_info;

        BinaryReader binary_reader = new BinaryReader(stream);
        binary_reader.Read(resource_info.m_Bytes, 0, length);
        binary_reader.Close();

        //　取り扱い数
        if (resource_info.m_Bytes.Length >= 4)
        {
            resource_info.m_Count = BitConverter.ToInt32(resource_info.m_Bytes, 0);
        }
        else
        {
            resource_info.m_Count = 0;
        }
        if (resource_info.m_Count < 0)
        {
            resource_info.m_Count = 0;
        }
        int nPosOffset = 16;

        string label, message;
        for (int i = 0; i < resource_info.m_Count; i++)
        {
            if (!IsRangeInBuffer(resource_info.m_Bytes, nPosOffset, 16))
            {
                resource_info.m_Count = i;
                break;
            }
            //　メッセージ
            int nTextOffset = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
            nPosOffset += 4;
            int nTextSize = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
            nPosOffset += 4;

            //　ラベル
            int nLabelOffset = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
            nPosOffset += 4;
            int nLabelSize = BitConverter.ToInt32(resource_info.m_Bytes, nPosOffset);
            nPosOffset += 4;

            if (!IsRangeInBuffer(resource_info.m_Bytes, nTextOffset, nTextSize) ||
                !IsRangeInBuffer(resource_info.m_Bytes, nLabelOffset, nLabelSize))
            {
                resource_info.m_Count = i;
                break;
            }

            label = Encoding.Unicode.GetString(resource_info.m_Bytes, nTextOffset, nTextSize);
            resource_info.m_StringArray.Add(label);
            message = Encoding.Unicode.GetString(resource_info.m_Bytes, nLabelOffset, nLabelSize);
            if (message.CompareTo(string.Empty) == 0)
            {
                message = "Undefined " + element_name + " " + i.ToString("d4");
            }
            resource_info.m_LabelHash[message] = label;
        }
        textasset = null;
    }


	//------------------------------------------------------------------------
	/// @date		2012/05/22
	/// @brief		全てのメッセージデータを破棄する
	/// @param[in]	なし
	//------------------------------------------------------------------------
	public void RemoveAll()
	{
		// The background dictionary is left alone; with the list cleared, a later language change
		// reloads nothing.
		m_ResourceDic.Clear();
		m_ResourceLoadedList.Clear();
	}

	//------------------------------------------------------------------------
	/// @brief		言語を切り替え、読み込み済みのメッセージデータを再読み込みする
	/// @param[in]	lang_type		言語の種類
	//------------------------------------------------------------------------
	public void SetChangeLanguage(int lang_type)
	{
		// The same language returns early without reloading.
		if (m_LanguageType == lang_type)
		{
			return;
		}

		m_LanguageType = lang_type;
		SetChangeMessageData();
	}

	public void SetChangeMessageData()
	{
		// Every file loaded so far is reloaded in the new language into the background dictionary
		// (a file that cannot be reloaded keeps its current data), and then the two dictionaries
		// swap. Callers keep seeing the old texts until the swap.
		foreach (int resource_id in m_ResourceLoadedList)
		{
			// If the reload stored nothing, for example when no update source exists, the current
			// entry is copied across so the file survives the swap.
			Instance.SetLoadResource(resource_id, m_LanguageType, true);
			string element_name = m_FileNameTable[resource_id];
			ResourceInfo old_info = null;
			if (!m_BackgroundResourceDic.ContainsKey(element_name) && m_ResourceDic.TryGetValue(element_name, out old_info))
			{
				m_BackgroundResourceDic[element_name] = old_info;
			}
		}
		// changeService refers to the same object as m_ResourceDic, so Clear empties the old
		// dictionary, which then becomes the next background dictionary and starts empty.
		Dictionary<string, ResourceInfo> changeService = m_ResourceDic;
		m_ResourceDic.Clear();
		m_ResourceDic = m_BackgroundResourceDic;
		m_BackgroundResourceDic = changeService;
	}


	//------------------------------------------------------------------------
	/// @date		2010/02/24
	/// @brief		文字列を返す
	/// @param[in]	resource_id		リソースファイルのIndex
	/// @param[in]	message_id		文字列テーブルのインデックス
	/// @return		取得した文字列（バッファ）
	//------------------------------------------------------------------------
	public string GetMes(int resource_id, int message_id, params object[] args)
	{
		ResourceInfo resource_info = GetResourceInfo(resource_id);
		// Negative or out-of-range indexes and unloaded files give an empty string. The keyword
		// replacement runs here only when args are passed.
		if ((resource_info != null) && (0 <= message_id) && (message_id < resource_info.m_StringArray.Count))
		{
			string text1 = (string)resource_info.m_StringArray[message_id];

			string text2 = text1;
			if (args != null && args.Length > 0)
			{
				text2 = AddCommandText(text1, args);
			}
			return text2;
		}
		return string.Empty;
	}

	//------------------------------------------------------------------------
	/// @date		2010/02/24
	/// @brief		文字列をラベルから取得し,返す
	/// @param[in]	resource_id		リソースファイルのIndex
	/// @param[in]	label			
	/// @return		取得した文字列（バッファ）
	//------------------------------------------------------------------------
	public string GetMes(int resource_id, string label, params object[] args)
	{
		ResourceInfo resource_info = GetResourceInfo(resource_id);
		string output_message = null;
		// A missing file or label yields "[label] error", which still goes through formatting.
		if (resource_info == null || !resource_info.m_LabelHash.TryGetValue(label, out output_message))
		{
			output_message = "[" + label + "] error";
		}
		string result_message = output_message;
		// A replacement keyword alone is enough to run AddCommandText, even with no args.
		if (args.Length > 0 || m_ReplaceKeyword != string.Empty)
		{
			result_message = AddCommandText(output_message, args);
		}	
		return result_message;
	}

	//------------------------------------------------------------------------
	/// @date		2014/7/1
	/// @brief		指定したラベルが存在しているか判定
	/// @param[in]	resource_id		リソースファイルのIndex
	/// @param[in]	label			
	/// @return		発見成否
	//------------------------------------------------------------------------
	public bool IsExistMes(int resource_id, string label)
	{
		ResourceInfo resource_info = GetResourceInfo(resource_id);
		string output_message = null;
		// Uses the same lookup as the label GetMes, without building a string.
		if (resource_info == null || !resource_info.m_LabelHash.TryGetValue(label, out output_message))
		{
			return false;
		}
		return true;
	}

	//------------------------------------------------------------------------
	/// @date		2010/10/22
	/// @brief		メッセージをラベル名から検索する
	/// @param[in]	label			ラベル名　例）PSV_RESEARCHTOP_CAPTION
	/// @return		取得した文字列（バッファ）
	/// KeyHashからのメッセージを取得する必要がないときのみ使用してください
	//------------------------------------------------------------------------
	public string GetMes(string label, params object[] args)
	{
		Dictionary<string,ResourceInfo>.ValueCollection values = m_ResourceDic.Values;
		string output_message = null;
		// Searches every loaded file and takes the first hit in the dictionary's enumeration
		// order, so a label present in several files resolves to whichever comes first. A miss
		// gives "label error" without brackets.
		foreach (ResourceInfo resource_info in values)
		{
			if (resource_info.m_LabelHash.TryGetValue(label, out output_message))
			{
				break;
			}
		}
		if (output_message == null)
		{
			output_message = label + " error";
		}
		string result_message = output_message;
		if (args.Length > 0 || m_ReplaceKeyword != string.Empty)
		{
			result_message = AddCommandText(output_message, args);
		} 
		return result_message;
	}

	private string AddCommandText(string text1, params object[] args)
	{
		string text2 = string.Empty;
		string strChar;
		int nArgCount = 0;
		int nArgNo = 0;

		// The keyword replacement runs before placeholder parsing, so a replacement word can
		// itself contain a placeholder.
		if (m_ReplaceKeyword != string.Empty)
		{
			text1 = text1.Replace(m_ReplaceKeyword, m_ReplaceWord);
		}

		for (int i = 0; i < text1.Length; i++)
		{
			// A "{%n}" placeholder is replaced by args[n], but only while fewer placeholders than
			// args have been used. With one arg, "{%0} {%0}" becomes the value followed by a
			// literal "{%0}".
			if ((text1[i] == '{') && (args.Length > nArgCount) && (text1[i+1] == '%'))
			{
				i++;
				while (true)
				{
					i++;
					if (text1[i] == '}')
					{
						break;
					}
					strChar = text1.Substring(i, 1);
					// Digits accumulate in decimal: "{%12}" gives 1, then 12.
					nArgNo *= 10;
					nArgNo += int.Parse(strChar);
				}
				// The placeholder number picks the arg, not the order of appearance: "{%1}{%0}"
				// with ("a","b") gives "ba".
				text2 += args[nArgNo];
				nArgCount++;
				nArgNo = 0;
			}
			else
			{
				text2 += text1[i];
			}
		}
		return text2;
	}

	//------------------------------------------------------------------------
	/// @date		2010/02/24
	/// @brief		データリソース数を返す
	/// @param[in]	resource_id		リソースファイルのIndex
	/// @return		データリソース数
	//------------------------------------------------------------------------
	public int GetMesNum(int resource_id)
	{
		string element_name = m_FileNameTable[resource_id];
		// The indexer throws KeyNotFoundException for an unloaded file, unlike GetResourceInfo,
		// which returns null.
		ResourceInfo resource_info = m_ResourceDic[element_name];
		return (resource_info.m_Count);
	}


	private static bool IsRangeInBuffer(byte[] bytes, int offset, int size)
	{
		// The long sum keeps a large offset plus size from wrapping negative. Offset 90 with size
		// 16 in a 100-byte buffer gives 106 > 100, so the range is rejected.
		return offset >= 0 && size >= 0 && (long)offset + size <= bytes.Length;
	}

	private ResourceInfo GetResourceInfo(int resource_id)
	{
		// Returns null when the file is not loaded.
		string element_name = m_FileNameTable[resource_id];
		ResourceInfo resource_info = null;
		m_ResourceDic.TryGetValue(element_name, out resource_info );
		return resource_info;
	}

    public void DispKey()
    {
    }

    //------------------------------------------------------------------------
    /// @date		2014/01/19
    /// @brief		www を使ったAssetBundle ロード処理を開始する
    /// @param[in]	url　www のURL
    /// @return		なし
    //------------------------------------------------------------------------
	public void SetLoadAssetBundle(string asset_url)
	{
		// Requests only until the bundle has arrived. The outcome comes back through
		// AssetLoadSuccess or AssetLoadFailure, and callers poll AssetLoadCompFg and
		// AssetLoadFailureFg.
		if( !m_AssetLoadCompFg )
		{
			m_AssetBundleUrl = asset_url;
			m_AssetLoadFailureFg = false;
			AssetBundleManager.Instance.Request( m_AssetBundleUrl, 0, 0, new AssetBundleRequest.DidDownloadSuccess( AssetLoadSuccess ), new AssetBundleRequest.DidDownloadFailure( AssetLoadFailure ), false );
		}
	}

	// アセットバンドルの破棄
	public void SetUnloadAssetBundle()
	{
		// Acts only while m_CommonLoadFg is set.
		if( m_CommonLoadFg )
		{
			AssetBundleManager.Instance.Unload( m_AssetBundleUrl, true );
		}
	}

	// アップデートメッセージアセットバンドルの更新
	public void SetLoadUpdateAssetBundle(string asset_url)
	{
		if ( !m_UpdateAssetLoadCompFg )
		{
			// Clears the earlier update result and unloads the current bundle before requesting.
			// m_AssetBundleUrl then holds the update URL, so a later SetUnloadAssetBundle targets
			// it.
			m_UpdateAssetUpdateResult	= null;
			m_UpdateAssetLoadFailureFg	= false;
			m_UpdateCommonLoadFg		= false;
			SetUnloadAssetBundle();
			m_AssetBundleUrl = asset_url;
			AssetBundleManager.Instance.Request(m_AssetBundleUrl, 0, 0, new AssetBundleRequest.DidDownloadSuccess(UpdateAssetLoadSuccess), new AssetBundleRequest.DidDownloadFailure(UpdateAssetLoadFailure), false);
		}
	}

	private void AssetLoadSuccess( AssetBundleResult result, int buf_no )
	{
		// From now on every foreground SetLoadResource reads this bundle instead of a download.
		m_AssetBundleResult = result;
		m_AssetLoadCompFg = true;
    }

	private void AssetLoadFailure( AssetBundleResult result )
	{
		m_AssetLoadFailureFg = true;
    }

	private void UpdateAssetLoadSuccess( AssetBundleResult result, int buf_no )
	{
		m_UpdateAssetUpdateResult	= result;
		m_UpdateAssetLoadCompFg		= true;
	}

	private void UpdateAssetLoadFailure( AssetBundleResult result )
	{
		m_UpdateAssetLoadFailureFg	= true;
	}


	/// <summary>
	/// Polled once per call: 0 means pending or just started, 1 means done without error, and 2
	/// means failed or timed out, after which the data is disposed and the next call starts a fresh
	/// request.
	/// </summary>
	public int ContLoadWwwData(string www_url, out string error)
	{
		error = null;
		if (m_WwwMessageData == null)
        {
			WWWForm form = new WWWForm();
			// Gives the request a form body with one field.
			form.AddField("dummy_field", "aaa");

			m_WwwMessageData = new UnityTool.WWWEx(www_url, form.data);
            m_LoadWaitCnt = 0;
            return 0;
        }
        else
        if (m_WwwMessageData.IsDone())
        {
			// error is filled only here. On success the data stays held, and each later poll
			// returns 1 until SetLoadResource disposes it.
			if ((error = m_WwwMessageData.Error()) == null)
			{
				return 1;
			}

			UnityTool.Forced_Log("er : " + m_WwwMessageData.Error());
			m_WwwMessageData.Dispose();
            m_WwwMessageData = null;
            return 2;
        }

        m_LoadWaitCnt++;
        // The counter rises on each pending poll after the start. At the 301st pending poll it
        // exceeds 300, and the request is dropped.
        if (m_LoadWaitCnt > DOWNLOAD_FAILED_CNT)
        {
			m_WwwMessageData.Dispose();
            m_WwwMessageData = null;
			return 2;
        }

        return 0;
    }

	/// <summary>
	/// Same polling protocol for the update download, but without the error output or logging.
	/// </summary>
	public int ContLoadWwwUpdateData(string www_url)
    {
		if (m_UpdateWwwMessageData == null)
        {
			WWWForm form = new WWWForm();
			form.AddField("dummy_field", "aaa");

			m_UpdateWwwMessageData = new UnityTool.WWWEx(www_url, form.data);
			m_LoadWaitCnt = 0;
            return 0;
        }
        else
		if (m_UpdateWwwMessageData.IsDone())
        {
			if (m_UpdateWwwMessageData.Error() == null)
			{
				return 1;
			}

			m_UpdateWwwMessageData.Dispose();
			m_UpdateWwwMessageData = null;
            return 2;
        }

        m_LoadWaitCnt++;
        if (m_LoadWaitCnt > DOWNLOAD_FAILED_CNT)
        {	
			m_UpdateWwwMessageData.Dispose();
			m_UpdateWwwMessageData = null;
			return 2;
        }
        return 0;
    }
}
