/*
 * Loads a sprite file table through ComLoadBase, using the same Init and Update polling as the
 * other drama loaders. Each split row is stored whole under the label in its first field.
 * GetAnimeFileName reads column 1, and GetImageFileName reads image columns from 2 on.
 */
using UnityEngine;
using System.Collections.Generic;
using nsDRAMA;

public static class DramaResourceSprite
{
	
	/***********************************************************************************************
	 * private定数.
	 **********************************************************************************************/
	private const string	FILE_NAME = "Drama/DramaSpriteFileList.bytes";
	
	
	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	private static ComLoadBase m_Load;
	private static ComLoadBase.EnLOAD_STATE m_State;
	private static Dictionary<string, string[]> m_List = null;
	
	/**
	 *	@brief 初期化
	 */
	public static void	Init()
	{
		if (m_State != ComLoadBase.EnLOAD_STATE.WAIT) {
			m_List = new Dictionary<string, string[]>();
			
			m_Load = new ComLoadBase();
			m_Load.ReqLoad(FILE_NAME, DramaDefine.RESOURCE_LOAD_ASSET_BUNDLE);
			
			m_List.Clear();
			
			m_State = ComLoadBase.EnLOAD_STATE.WAIT;
		}
	}
	
	/**
	 *	@brief 更新
	 *	@retval True ロード成功
	 *	@retval False ロード中か失敗
	 */
	public static bool	Update()
	{
		if (m_State == ComLoadBase.EnLOAD_STATE.WAIT) {
			if (m_Load.IsLoaded() == false) {
				return false;
			}
			if (m_Load.GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
				//中身を解析.
				SetData(m_Load.GetText());
			}
			m_State = m_Load.GetLoadState();
			m_Load = null;
		}
		return true;
	}
	public static bool	IsLoaded()
	{
		return Update();
	}
	public static ComLoadBase.EnLOAD_STATE	GetLoadState()
	{
		Update();
		return m_State;
	}
	
	private static bool	SetData(string data)
	{
		string[] str = data.Split('\n');
		
		for (int i = 1; i < str.Length; ++i) {
			string[] spl = str[i].Split(',');
			if (spl.Length > 0 && spl[0] != string.Empty) {
				// The whole row is kept, including the label, and a repeated label replaces the
				// earlier row.
				m_List[spl[0]] = spl;
			}
		}
		
		return true;
	}
	
	public static string GetAnimeFileName(string label)
	{
		string[] titleData = null;
		
		if ( GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
			if (m_List.TryGetValue(label, out titleData) == false) {
			}
		}
		
		// Returns null when the table is not COMP or the label is missing.
		if (titleData == null) {
			return null;
		}
		return titleData[1];
	}
	
	public static string GetImageFileName(string label, int no = 0)
	{
		string[] titleData = null;
		
		if ( GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
			if (m_List.TryGetValue(label, out titleData) == false) {
			}
		}
		
		if (titleData == null) {
			return null;
		}
		// Index no+2 is returned only if index no+3 also exists, so the last column is never
		// returned. With 5 fields, no 0 gives column 2, no 1 gives column 3 and no 2 gives null.
		// An empty field also gives null.
		if (no + 3 >= titleData.Length) {
			return null;
		}
		if (titleData[no+2] == string.Empty) {
			return null;
		}
		return titleData[no+2];
	}
	
	/**
	 * @brief 格納されたラベルのリストを返す.
	 */
	public static string[] GetKeyList()
	{
		// Returns a copy of the labels in dictionary order; m_List must already have been created
		// by Init.
		string[] keyList = new string[m_List.Count];
		m_List.Keys.CopyTo(keyList,0);
		return	keyList;
	}
}
