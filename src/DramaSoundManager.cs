/*
 * Holds the three sound outputs a drama uses and loads and plays its voices. BGM sources are only
 * stored here; voices are read into the EasySound bit by bit and played by name. SetVoiceList
 * replaces the pending names and unloads the previous set, ContLoadVoice is then polled every
 * frame until all names are read, and PlayVoice maps a name to its index in the loaded list.
 */
using System.Collections.Generic;

/// <summary>
/// ドラマのサウンド窓口.
/// BGM/SEは村(Sound)かチュートリアル(SoundTuto)のサウンドで、ボイスと PACK_ のSEは簡易サウンド(Voice)で鳴らす.
/// </summary>
public class DramaSoundManager
{
	private VillageSoundMain	m_Sound		= null;		// 村のサウンド
	private TutorialSoundMain	m_SoundTuto	= null;		// チュートリアルのサウンド
	private EasySound			m_Voice		= null;		// ボイス用
	private List<string>		m_VoiceNameList	= new List<string>();	// m_Voice に読み込んだ名前(添字が再生番号)
	private string[]			m_LoadNameList	= new string[0];	// 読み込むボイス
	private int					m_LoadIdx	= 0;		// m_LoadNameList の読み込み済みの数
	private int					m_VoiceCh	= -1;		// 最後に鳴らしたチャンネル

	public VillageSoundMain Sound { get { return m_Sound; } set { m_Sound = value; } }
	public TutorialSoundMain SoundTuto { get { return m_SoundTuto; } set { m_SoundTuto = value; } }
	public EasySound Voice
	{
		get { return m_Voice; }
		set { m_Voice = value; m_VoiceNameList.Clear(); m_VoiceCh = -1; }
	}

	/// <summary>
	/// 読み込むボイスを決め、前のドラマのボイスを外す. 名前はアセットリストのリソース名.
	/// </summary>
	public void SetVoiceList( string[] names )
	{
		m_LoadNameList = names;
		m_LoadIdx = 0;
		m_VoiceNameList.Clear();
		if( m_Voice != null ) m_Voice.LoadSe( null, false );
	}
	/// <summary>
	/// ボイスの読み込み. 毎フレーム呼び、済んだら true.
	/// </summary>
	public bool ContLoadVoice()
	{
		if( m_Voice == null ) return true;
		for( ; m_LoadIdx < m_LoadNameList.Length; m_LoadIdx++ ){
			// アセットリストに無い名前は鳴らさない
			int no = AssetBundleData.ChkFileName( m_LoadNameList[m_LoadIdx], 0 );
			// Missing names are skipped, so play numbers can be fewer than the requested names.
			// Example: [a, x, b] with x missing gives a=0 and b=1.
			if( no < 0 ) continue;
			// While the bundle is still reading, this returns false and resumes at the same index
			// next frame.
			if( AssetBundleData.ContReadReq( no ) == (int)AssetBundleLile.eError.READ ) return false;
			m_Voice.LoadSe( new string[]{ m_LoadNameList[m_LoadIdx] }, no, true );
			m_VoiceNameList.Add( m_LoadNameList[m_LoadIdx] );
		}
		return true;
	}

	/// <summary>
	/// 読み込んだ名前のボイスを鳴らす. seFg なら SE の音量で鳴らす.
	/// </summary>
	public void PlayVoice( string name, bool seFg, bool loopFg )
	{
		int no = m_VoiceNameList.IndexOf( name );
		if( m_Voice == null || no < 0 ) return;
		if( seFg ){
			m_VoiceCh = m_Voice.PlaySe( no, 1.0f, 0f, loopFg, -1 );
		}else{
			m_VoiceCh = m_Voice.PlayVoice( no, 1.0f, 0f, loopFg, -1 );
		}
	}

	/// <summary>
	/// ボイスを止める. allFg なら全チャンネル、でなければ最後に鳴らしたもの.
	/// </summary>
	public void StopVoice( bool allFg )
	{
		if( m_Voice == null ) return;
		if( allFg ){
			m_Voice.StopSeAll();
		}else if( m_VoiceCh >= 0 ){
			m_Voice.StopSe( m_VoiceCh );
		}
	}
}
