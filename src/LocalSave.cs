/// <summary>
/// アプリ書き込みのメディアへのローカルなないようの保存
/// Unityシステム依存
/// </summary>
using UnityEngine;

/// <summary>
/// Thin layer over PlayerPrefs; bools are stored as int 1 or 0.
/// </summary>
public static class LocalSave
{
	public static void SetWrite()
	{
		PlayerPrefs.Save ();		
	}
	public static void SetDeleteAll(){
		PlayerPrefs.DeleteAll ();		
	}
	public static void SetDelete(string name){
		PlayerPrefs.DeleteKey (name);		
	}
	public static void SetString(string name, string data){
		PlayerPrefs.SetString (name,data);
	}
	public static void SetInt(string name, int data){
		PlayerPrefs.SetInt (name,data);
	}
	public static void SetBool(string name, bool data){
		int data2 = 0;
		if (data == true) {
			data2 = 1;
		}
		PlayerPrefs.SetInt (name,data2);
	}
	public static string GetString(string name){
		return PlayerPrefs.GetString (name);
	}
	public static int GetInt(string name){
		return PlayerPrefs.GetInt (name);
	}
	public static int GetInt(string name, int def){
		return PlayerPrefs.GetInt (name,def);
	}
	/// <summary>
	/// Any nonzero int reads as true; a missing key reads as 0, so false.
	/// </summary>
	public static bool GetBool(string name){
		bool data = false;
		int data2 = PlayerPrefs.GetInt (name);
		if (data2 != 0) {
			data = true;
		}
		return data;
	}
}
