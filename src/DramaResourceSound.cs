/*
 * Loads a sound table through ComLoadBase, with the same Init and Update state polling as the
 * other drama loaders. Each label is mapped to an index in one of three sound enums, and lookups
 * return INVALID_ID until the load state is COMP.
 */
using UnityEngine;
using System.Collections.Generic;
using nsDRAMA;

public static class DramaResourceSound
{
	
	/***********************************************************************************************
	 * private定数.
	 **********************************************************************************************/
	private const string	FILE_NAME = "Drama/DramaSoundFileList.bytes";
	public	const int		INVALID_ID = -1;
	
	
	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	private static ComLoadBase m_Load;
	private static ComLoadBase.EnLOAD_STATE m_State;
	private static Dictionary<string, int> m_List = null;
	
	/**
	 *	@brief 初期化
	 */
	public static void	Init()
	{
		if (m_State != ComLoadBase.EnLOAD_STATE.WAIT) {
			m_List = new Dictionary<string, int>();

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

	/**
	 *	@brief SE名からSEIDを取得.
	 */
	public static bool SetData(string data)
	{
		//Enumにして、初めから配列とかしとかないと、遅くて死にそうwwwww
		string[] enumBGM = new string[(int)VillageSoundMain.eBgmType.NUM];
		// Each array holds enum member names at their integer positions, so a matching array index
		// is used directly as the sound id.
		string[] enumSYS = new string[(int)ComSound.eSeList.NUM];
		string[] enumSE = new string[(int)VillageSoundMain.eSeType.NUM];
		
		for (int no = 0; no < (int)VillageSoundMain.eBgmType.NUM; no++) {
			enumBGM[no] = ((VillageSoundMain.eBgmType)no).ToString();
		}
		for (int no = 0; no < (int)ComSound.eSeList.NUM; no++) {
			enumSYS[no] = ((ComSound.eSeList)no).ToString();
		}
		for (int no = 0; no < (int)VillageSoundMain.eSeType.NUM; no++) {
			enumSE[no] = ((VillageSoundMain.eSeType)no).ToString();
		}

		//解析
		string[] str = data.Split('\n');
		
		for (int i = 1; i < str.Length; ++i) {
			string[] spl = str[i].Split(',');
			// String.Split always returns at least one element, so spl[0] exists even for an empty
			// line, and an empty key skips the row.
			string	 key = spl[0];
			if (spl.Length > 0 && key != string.Empty) {
				string name = spl[1];
				// The key prefix picks the enum: BGM_ uses eBgmType, SYS_ uses ComSound.eSeList,
				// and any other key uses eSeType. Column 1 must equal a member name, otherwise the
				// entry stays -1, the same value as INVALID_ID. A repeated key overwrites the
				// earlier row.
				if (key.StartsWith("BGM_")) {
					m_List[key] =	-1;
					for (int no = 0; no < enumBGM.Length; no++) {
						if (name == enumBGM[no]) {
							m_List[key] = no;
							break;
						}
					}
				} else if (key.StartsWith("SYS_")) {
					m_List[key] =	-1;
					for (int no = 0; no < enumSYS.Length; no++) {
						if (name == enumSYS[no]) {
							m_List[key] = no;
							break;
						}
					}
				} else {
					m_List[key] =	-1;
					for (int no = 0; no < enumSE.Length; no++) {
						if (name == enumSE[no]) {
							m_List[key] = no;
							break;
						}
					}
				}
			}
		}
		return true;
	}
	
	/**
	*	@brief SE名からSEIDを取得.
	*/
	public static int GetSoundId(string label)
	{
		int id = INVALID_ID;
		
		if ( GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
			// The explicit return is needed because TryGetValue leaves id at 0 on a miss, which is
			// a valid index. Before COMP the initial INVALID_ID is returned.
			if (label == null || m_List.TryGetValue(label, out id) == false) {
				return INVALID_ID;
			}
		}

		return id;
	}
	
	/**
	 *	@brief 格納されているSEの数を取得.
	 */
	public static int GetListNum()
	{
		// Returns 0 until the table has loaded with COMP.
		if ( GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP) {
			return m_List.Count;
		}
		return 0;
	}
}
