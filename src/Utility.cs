/*
 * General helpers: Unix time conversion, file writing, clamped counting, linear range mapping,
 * string joining, digit splitting and a check for non-alphanumeric text. GetPerConv builds on
 * GetPerRange. The other methods stand alone and keep no state beyond the epoch constant.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public sealed class Utility
{
	private static DateTime UNIX_EPOCH = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);

	public static void Delete<T>(ref T obj) where T : class
	{
		// Only the caller's reference is cleared; the object itself is not disposed.
		obj = null;
	}

	public static void Assert(bool expression)
	{
		// UnityEngine.Assertionsが動かないので自作
		Assert(expression, string.Empty);
	}

	public static void Assert(bool expression, string str)
	{
	}

	public static DateTime GetLocalDateTime(long unixtime) {
		// The seconds count is added to the UTC epoch, then converted to local time.
		DateTime d = UNIX_EPOCH.AddSeconds( unixtime );
		DateTime date = d.ToLocalTime();
		return date;
	}

	public static long GetCurrentUnixTime() {
		DateTime date    = DateTime.UtcNow;
        TimeSpan ts      = date - UNIX_EPOCH;
        // The cast truncates, so whole seconds since the epoch are returned.
        long     seconds = (long)ts.TotalSeconds;
		return seconds;
	}

// 1. フォルダを作成する
// 2. 指定したフォルダ内にファイルを作成する
	public static void SaveToStorage(string path, byte[] bytes, bool overwrite)
	{
		// フォルダを作る
		string directoryPath = Path.GetDirectoryName(path);
		if (!Directory.Exists(directoryPath)) {
			Directory.CreateDirectory(directoryPath);
		}

		// ファイルの存在チェック
		bool isExistM = File.Exists(path);
		// Without overwrite, an existing file is kept. FileMode.Create below truncates any file
		// that gets written.
		if (!overwrite && isExistM) return;

		// ファイルを作る
		FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
		fs.Write(bytes, 0, bytes.Length);
		fs.Close();
	}

	public static void AddCount(ref int num , int add = 1)
	{
		// The value saturates instead of wrapping. MaxValue-1 plus 5 gives MaxValue, and the floor
		// is MinValue+1.
		if(add > 0 && num > int.MaxValue-add) {
			num = int.MaxValue;
		} else if(add < 0 && num < int.MinValue+1-add) {
			num = int.MinValue+1;
		} else {
			num += add;
		}
	}

	public static float GetPerRange(float num , float min , float max , bool type)
	{
		float range = max - min;
		if(range == 0) return 0;
		// Maps num linearly: 15 in [10, 20] gives 0.5. If type is true the result is clamped to
		// [0, 1]; an empty range returns 0.
		float t = (num - min)/range;
		if(type == true){
			if(t > 1) return 1;
			if(t < 0) return 0;
		}
		return t;
	}

	public static int GetPerConv(int num , int min , int max , int r_min , int r_max , bool type)
	{
		float t = Utility.GetPerRange(num , min , max , type);
		float rg = (r_max - r_min);
		// num 5 in [0, 10] onto [100, 200] gives 150. The int cast truncates the scaled part
		// toward zero.
		int rana = ((int)(rg * t)) + r_min;
		return rana;
	}

	public static float GetPerConv(float num , float min , float max , float r_min , float r_max , bool type = true)
	{
		float t = GetPerRange(num , min , max , type);
		
		float rg = (r_max - r_min);
		float rano = (rg * t) + r_min;
		return rano;
	}

	//	配列と分割文字を指定して文字列結合（生成）
	//	複合分と分割文字は'\0'を付けないので
	public static string GetMergeString(string[] args , string addstr = null)
	{
		string msg = null;
		if(args != null){
			for(int i=0; i<args.Length; i++){
				if(args[i] != null){
					// Null entries are skipped, and the separator goes only between appended
					// items. Null or all-null input returns null.
					if(msg != null && addstr != null) msg += addstr;
					msg += args[i];
				}
			}
		}
		return msg;
	}

	public static string[] GetStringList(params object[] args)
	{
		List<string> number = new List<string>();
		for( int i = 0;i < args.Length; i++){
			if(args[i] != null){
				// Each non-null argument is cast; a non-string throws InvalidCastException. If
				// nothing is collected, null is returned, not an empty array.
				number.Add((string)args[i]);
			}
		}
		
		if(number.Count > 0){
			return number.ToArray();
		}
		return null;
	}
	public static void ConvNumberDecomposition(int []tbl , int num , int digit , bool fg1 = false)
	{
		int i,j;
		int temp = num;

		// Writes the low digit last: 305 with 5 digits gives 0,0,3,0,5. Leading zeros then become
		// -1, giving -1,-1,3,0,5; the last slot stays even when 0.
		for(i=digit-1 ; i>=0 ; i--){
			tbl[i] = temp%10;
			temp = temp/10;
		}

		//	表示桁数以上は未使用とする
		for(i=0 ; i<digit-1 ; i++){
			if(tbl[i] != 0) break;
			tbl[i] = -1;
		}

		//	ソートするか
		if(fg1){
			//	重複は未使用とする
			for(i=0 ; i<digit-1 ; i++){
				if(tbl[i] >= 0) continue;
				for(j=i+1 ; j<digit ; j++){
					if(tbl[j] >= 0){
						tbl[i] = tbl[j];
						tbl[j] = -1;
						break;
					}
				}
			}
		}
	}

	//	全角文字を半角に変換する
	public static bool ConvStringHankaku(ref string st1)
	{
		bool fg1 = false;
		int len = st1.Length;
		int i;
		int j;
		char t1,hk;

		// Full-width letters and digits become ASCII. Each char maps to one char, so len stays
		// valid.
		for(j=0 ; j<26 ; j++){
			t1 = (char)('Ａ' + j);
			hk = (char)('A' + j);
			st1 = st1.Replace(t1,hk);
		}

		for(j=0 ; j<26 ; j++){
			t1 = (char)('ａ' + j);
			hk = (char)('a' + j);
			st1 = st1.Replace(t1,hk);
		}

		for(j=0 ; j<10 ; j++){
			t1 = (char)('０' + j);
			hk = (char)('0' + j);
			st1 = st1.Replace(t1,hk);
		}

		//	各文字チェック
		for(i=0 ; i<len ; i++){
			bool hit = false;
			for(j=0 ; j<26 ; ++j){
				t1 = (char)('A' + j);
				hk = (char)('a' + j);
				if(t1 == st1[i] || hk == st1[i]){
					hit = true;
					break;
				}
			}

			if(!hit){
				for(j=0 ; j<10 ; j++){
					t1 = (char)('0' + j);
					if(t1 == st1[i]){
						hit = true;
						break;
					}
				}
			}

			// Returns true at the first character that is not an ASCII letter or digit; an empty
			// string returns false.
			if(!hit){
				fg1 = true;
				break;
			}
		}
		return fg1;
	}
}
