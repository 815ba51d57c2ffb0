/*
 * Loads a shake table through ComLoadBase into a static dictionary of ShakeInfo keyed by label.
 * Init starts the request, and Update polls it and parses the text when the loader reports COMP.
 * IsLoaded, GetLoadState and GetShakeInfo all poll through Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using nsDRAMA;

public static class DramaResourceShake
{
	
	/***********************************************************************************************
	 * private定数.
	 **********************************************************************************************/
	private const string	FILE_NAME = "Drama/DramaShakeList.bytes";
	
	
	/***********************************************************************************************
	 * クラス定義.
	 **********************************************************************************************/
	public class ShakeInfo
	{
		private bool	m_RandFg;
		private Vector4	m_Power = new Vector4();
		private Vector4	m_Dumper = new Vector4();
		
		public ShakeInfo(Vector4 pow, Vector4 dmp, bool randFg)
		{
			m_Power = pow;
			m_Dumper = dmp;
			m_RandFg = randFg;
		}
		
		public bool RandFg
		{
			get{ return m_RandFg; }
		}
		public Vector4 Power
		{
			get{ return m_Power; }
		}
		public Vector4 Dumper
		{
			get{ return m_Dumper; }
		}
	}
	
	
	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	private static ComLoadBase m_Load;
	private static ComLoadBase.EnLOAD_STATE m_State;
	private static Dictionary<string, ShakeInfo> m_List = null;
	
	/**
	 *	@brief 初期化
	 */
	public static void	Init()
	{
		// Repeated calls are ignored while a load is pending. In any other state, including after
		// a finished load, the list is recreated and the file is requested again.
		if (m_State != ComLoadBase.EnLOAD_STATE.WAIT) {
			m_List = new Dictionary<string, ShakeInfo>();
			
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
		// Returns false only while waiting. Once the loader finishes it returns true whatever the
		// final state, so callers must check GetLoadState for COMP.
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
	
	/**
	*	@brief 振動データを取得
	*/
	private static bool	SetData(string data)
	{
		string[] str = data.Split('\n');

		Vector4 pow = Vector4.zero;
		Vector4 dmp = Vector4.zero;
		bool	 rand;
		
		// Row 0 is a header and is skipped, as is any row with an empty first field. Each data row
		// needs at least ten fields: label, mode flag, four power values and four damper values,
		// parsed with the invariant culture. For example "a,0,4,4,2,2,0.5,0.5,0.5,0.5" stores
		// alternating mode with power (4,4,2,2).
		for (int i = 1; i < str.Length; ++i) {
			string[] spl = str[i].Split(',');
			if (spl.Length > 0 && spl[0] != string.Empty) {
				pow.Set(float.Parse(spl[2], CultureInfo.InvariantCulture), float.Parse(spl[3], CultureInfo.InvariantCulture), float.Parse(spl[4], CultureInfo.InvariantCulture), float.Parse(spl[5], CultureInfo.InvariantCulture));
				dmp.Set(float.Parse(spl[6], CultureInfo.InvariantCulture), float.Parse(spl[7], CultureInfo.InvariantCulture), float.Parse(spl[8], CultureInfo.InvariantCulture), float.Parse(spl[9], CultureInfo.InvariantCulture));
				if (spl[1] == "0"){
					rand = false;	//ofsXとofsYの正負を条件に応じて変更する.
				} else {
					rand = true;	//ofsXとofsYは完全ランダム.
				}
				// A repeated label overwrites the earlier row. Vector4 is a struct, so each entry
				// keeps its own values even though the locals are reused.
				m_List[spl[0]] = new ShakeInfo(pow, dmp, rand);
			}
		}

		return true;
	}
	
	public static ShakeInfo GetShakeInfo(string label)
	{
		ShakeInfo shakeInfo = null;
		// Returns null when the table has not loaded with COMP or the label is missing.
		if (GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
			if (m_List.TryGetValue(label, out shakeInfo) == false) {
			}
		}
		return shakeInfo;
	}
	
	/**
	 * @brief 格納されたラベルのリストを返す.
	 */
	public static string[] GetKeyList()
	{
		string[] keyList = new string[m_List.Count];
		m_List.Keys.CopyTo(keyList,0);
		return	keyList;
	}
}
