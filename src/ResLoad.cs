using UnityEngine;
using System;
using System.IO;

public static class ResLoad {
	public enum eDownloadStat
	{
		WAIT = 0,

		COMP,

		FAILE,

		NUM
	}

	public enum eType
	{
		INT = 0,

		SHORT,

		BYTE,

		NUM
	}

	public static UnityEngine.Object ResourcesLoad(string path)
	{
		UnityEngine.Object adr = null;

		//-----------------------------------
		// バトル用キャッシュ
		//-----------------------------------
		adr = BattleDefine.CheckBattleObjectCache(path);

		//-----------------------------------
		// 処理
		//-----------------------------------
		if (adr == null) adr = UnityTool.Resources_Load(path);

		//-----------------------------------

		return adr;
	}
	
	public static TextAsset ContBinaryLoad(string path)
	{
		TextAsset ta = (TextAsset)ResLoad.ResourcesLoad(path);
		
		return ta;
	}

	public static bool ContBinaryLoad( ref byte[] buf, string path)
	{
		TextAsset ta = (TextAsset)ResLoad.ResourcesLoad(path);
		
		// The caller must pass a null buffer; a new array sized to the asset is allocated below,
		// and an empty asset also returns false.
		if (buf != null){
			//失敗
			return false;
		}

		if (ta == null){
			//失敗
			return false;
		}

		Stream stream;
		stream = new MemoryStream (ta.bytes);
		int totalSize = (int)stream.Length;
		if (totalSize < 1)
		{
			stream = null;
			//失敗
			return false;
		}
		
		buf = new byte[ totalSize ];

		BinaryReader bin = new BinaryReader(stream);
		bin.Read(buf, 0, totalSize);
		bin.Close();
		stream.Close();
		bin = null;
		ta = null;

		return true;
	}

	public static bool ContDataLoad( ref int[] adr, string path, int param_num, ResLoad.eType data_type, int top, int header)
	{
		//-------------------------------
		// データ読み込み
		//-------------------------------
		TextAsset tx = ResLoad.ContBinaryLoad(path);
		// Reads one row of param_num values at row top, starting header bytes in; adr must already
		// hold param_num entries. Example: SHORT, header 4, top 2, param_num 3 gives index 4 +
		// 2*2*3 = 16, and value i is bytes[16+2i] + (bytes[17+2i] << 8).
		int index = header;
		int i;

		if (tx == null){
			//失敗
			return false;
		}
		
		//-------------------------------

		if (data_type == ResLoad.eType.BYTE){
			//byte毎の定数読み込み
			index += top *  param_num;
			
			for(i=0;i<param_num;i++)
			{
				adr[i] = tx.bytes[index];
				index ++;
			}
		}else if (data_type == ResLoad.eType.SHORT){
			//shot毎の定数読み込み
			index += top * 2 * param_num;
			
			for(i=0;i<param_num;i++)
			{
				adr[i] = tx.bytes[index];
				adr[i] += (tx.bytes[index+1] << 8);
				index += 2;
			}
		}else{
			//int毎の定数読み込み
			index += top * 4 * param_num;
			
			for(i=0;i<param_num;i++)
			{
				adr[i] = tx.bytes[index];
				adr[i] += (tx.bytes[index+1] << 8);
				adr[i] += (tx.bytes[index+2] << 16);
				// Bytes are unsigned, so SHORT values stay within 0..65535, while the fourth byte
				// shifted by 24 sets the sign bit, giving signed 32-bit values.
				adr[i] += (tx.bytes[index+3] << 24);
				index += 4;
			}
		}
		
		return true;
	}

	/// <summary>
	/// 第二引数のファイル名のファイルを読み込み、int型配列に格納する
	/// </summary>
	/// <param name="adr">読み込んだデータを格納
	/// （第一引数はC#の仕様定義上、本当は「参照(public int[,] adr)」であるべきだが、
	/// 呼び出し元で"ref"を付けるだけで良いように、この関数内で「 参照(ref int[,] adr)」を付加している）</param>
	/// <param name="path">ファイル名</param>
	/// <param name="param_num"></param>
	/// <param name="data_type"></param>
	/// <param name="top"></param>
	/// <param name="loop_num"></param>
	/// <param name="header"></param>
	/// <returns></returns>
	public static bool ContDataLoad( ref int[,] adr, string path, int param_num, ResLoad.eType data_type = ResLoad.eType.INT, int top = 0, int loop_num = -1, int header = 0)
	{
		//-------------------------------
		// データ読み込み
		//-------------------------------
		TextAsset tx = ResLoad.ContBinaryLoad(path);
		// Reads rows from row top onward until loop_num rows are done or index reaches the file
		// size; the default loop_num of -1 reads to the end. The size check runs only before each
		// row, and adr must have enough rows.
		int index = header;
		int i,j;

		if (tx == null){
			//失敗
			return false;
		}

		int size = tx.bytes.Length;

		//-------------------------------

		j = 0;

		if (data_type == ResLoad.eType.BYTE){
			//byte毎の定数読み込み
			index += top *  param_num;
			
			while(true)
			{
				//指定した行数を読み込んだら終了
				if(0 <= loop_num && loop_num <= j)		break;
				//サイズを越えたら終了
				if(size <= index)		break;
				
				for(i=0;i<param_num;i++)
				{
					adr[j, i] = tx.bytes[index];
					index ++;
				}
				j++;
			}
		}else if (data_type == ResLoad.eType.SHORT){
			//shot毎の定数読み込み
			index += top * 2 * param_num;
			
			while(true)
			{
				//指定した行数を読み込んだら終了
				if(0 <= loop_num && loop_num <= j)		break;
				//サイズを越えたら終了
				if(size <= index)		break;
				
				for(i=0;i<param_num;i++)
				{
					adr[j, i] = tx.bytes[index];
					adr[j, i] += (tx.bytes[index+1] << 8);
					index += 2;
				}
				j++;
			}
		}else{
			//int毎の定数読み込み
			index += top * 4 * param_num;
			
			while(true)
			{
				//指定した行数を読み込んだら終了
				if(0 <= loop_num && loop_num <= j)		break;
				//サイズを越えたら終了
				if(size <= index)		break;
				
				for(i=0;i<param_num;i++)
				{
					adr[j, i] = tx.bytes[index];
					adr[j, i] += (tx.bytes[index+1] << 8);
					adr[j, i] += (tx.bytes[index+2] << 16);
					adr[j, i] += (tx.bytes[index+3] << 24);
					index += 4;
				}
				j++;
			}
		}
		
		return true;
	}

	private static UnityTool.WWWEx m_Www;

	private static void SetBinaryLoad(string path)
	{
		m_Www = new UnityTool.WWWEx(path);
	}
	public static eDownloadStat ContWwwBinaryLoad( ref ResourceInfo info, string path, out string error)
	{
		bool res;
		res = false;
		error = null;
		// A download is created only when none is pending, so path is used on the first call and
		// ignored on later polls until that download completes or fails.
		if(m_Www == null)
		{

			string httpstr = HttpAdrData.GetAssetBundleUrl(-1, res);
			httpstr += path;

			SetBinaryLoad(httpstr);
		}

		if( m_Www.IsDone() == false )
		{
			return eDownloadStat.WAIT;
		}

		if( m_Www.Error() != null )
		{
			UnityTool.Forced_Log("er : " + m_Www.Error());

			error = m_Www.Error();
			m_Www.Dispose();
			m_Www = null;
			// On error the message goes to error, the download is disposed and the static field
			// cleared, so the next call starts a fresh attempt.
			return eDownloadStat.FAILE;
		}


		Stream stream;
		stream = new MemoryStream (m_Www.Bytes());
		int totalSize = (int)stream.Length;
		// The whole response is copied into a new ResourceInfo of matching size, and the static
		// field is then cleared for the next download.
		info = new ResourceInfo (totalSize);

		BinaryReader bin = new BinaryReader(stream);
		bin.Read(info.m_Bytes, 0, totalSize);
		bin.Close();

		m_Www.Dispose();
		m_Www = null;

		return eDownloadStat.COMP;
	}
}
