/// <summary>
/// BGMの一覧. 並びは CriSound の再生ファイル（m_aInstallFile）と同じで、
/// 添字がそのまま CriSound へ渡すキュー番号になる
/// </summary>
public static class ComBgmParam
{
	/// <summary>
	/// Only the file name is kept. The position of an entry in the list is what identifies it.
	/// </summary>
	public class BgmData
	{
		/// <summary>ファイル名（アセットバンドル名）</summary>
		public string m_FileName;

		public BgmData( string file_name )
		{
			m_FileName = file_name;
		}
	}

	/// <summary>
	/// The index is the cue number, so inserting or removing an entry shifts every later BGM.
	/// </summary>
	public static BgmData[] m_BgmDataList = new BgmData[]
	{
		new BgmData( "bgmXXX" ),
		new BgmData( "bgm001" ),
		new BgmData( "bgm002" ),
		new BgmData( "bgm003" ),
		new BgmData( "bgm004" ),
		new BgmData( "bgm005" ),
		new BgmData( "bgm006" ),
		new BgmData( "bgm007" ),
		new BgmData( "bgm008" ),
		new BgmData( "bgm009" ),
		new BgmData( "bgm010" ),
		new BgmData( "bgm011" ),
		new BgmData( "bgm012" ),
		new BgmData( "bgm013" ),
		new BgmData( "bgm014" ),
		new BgmData( "bgm015" ),
		new BgmData( "bgm016" ),
	};
}
