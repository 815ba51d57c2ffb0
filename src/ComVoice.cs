/// <summary>
/// 精霊ボイス. 精霊のモデルのアセットバンドルに入っているボイスを Sound に登録して鳴らす
/// ボイスの名前は "sv" + ボイスID（4桁）+ "_" + ボイス番号（2桁）
/// </summary>
public static class ComVoice
{
	public static bool m_InitFg;

	/// <summary>1体の精霊のボイス番号の数</summary>
	private const int VOICE_NO_NUM = 8;

	/// <summary>ボイスIDごとの登録したボイスの名前</summary>
	private static string[][] m_VoiceName;

	/// <summary>ボイスIDの数だけ登録先を用意する</summary>
	public static void InitStart( int voice_id_num )
	{
		// Releasing first means a second InitStart drops every voice set already registered with
		// Sound before the table is replaced with an empty one.
		SetRelease();
		m_VoiceName = new string[voice_id_num][];
	}

	/// <summary>読み込み済みの精霊のモデルのアセットバンドルからボイスを登録する</summary>
	public static void ContAssetSpiritVoiceLoad2( int spirit_no )
	{
		int vid = ParamCommon.GetSpirit( spirit_no ).GetParam( ParamSpirit.VOICE_NO );
		// Zero and negative IDs, IDs past the table and IDs already filled are skipped, so a
		// second load for the same ID, even from another spirit, registers nothing.
		if( m_VoiceName == null || vid <= 0 || vid >= m_VoiceName.Length || m_VoiceName[vid] != null ){
			return;
		}
		string[] names = new string[VOICE_NO_NUM];
		for( int i = 0; i < names.Length; i++ ){
			names[i] = GetVoiceName( vid, i );
		}
		Sound.Instance.LoadAddSe( names, AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.MOD_SPIRIT, spirit_no ) );
		m_VoiceName[vid] = names;
	}

	public static void SetPlay( int vid, int voice_no )
	{
		if( m_VoiceName == null || vid <= 0 || vid >= m_VoiceName.Length || m_VoiceName[vid] == null ){
			return;
		}
		// A voice volume of zero or less skips the play call entirely.
		if( ComOption.GetVolVoicePer() <= 0.0f ){
			return;
		}
		Sound.Instance.PlayVoice( null, GetVoiceName( vid, voice_no ) );
	}

	/// <summary>登録したボイスを外す</summary>
	public static void SetRelease()
	{
		if( m_VoiceName == null ){
			return;
		}
		foreach( string[] names in m_VoiceName ){
			if( names != null ){
				Sound.Instance.ContReleaseSe( names );
			}
		}
		// After this, nothing plays or loads until InitStart builds a new table.
		m_VoiceName = null;
	}

	private static string GetVoiceName( int vid, int voice_no )
	{
		// For vid 12 and voice_no 3, this gives "sv0012_03".
		return "sv" + vid.ToString( "d4" ) + "_" + voice_no.ToString( "d2" );
	}
}
