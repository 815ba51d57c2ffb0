/*
 * Central sound manager held as one static instance: Initialize attaches one BGM AudioSource and a
 * caller-chosen number of SE AudioSources to the "Main Camera" object. SE clips are loaded into an
 * indexed list with their names kept alongside. They are played by index or name, either on the
 * shared channels or on AudioSources already on a given GameObject, where a 64-slot table tracks
 * per-object channel rotation. BGM clips go into a second list; PlayBgm starts one, and UpdateBgm
 * must be called every frame to apply custom loop points and the timed fade-out set by
 * SetBgmFadeOutSec. All volumes are scaled by option values from ComOption.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;	/* Marshalling */

/*
	サウンド制御
*/

public class Sound
{
	private const int UNIT_MAX = 64;		//SE再生を許可するオブジェクトの数
	private const int SOUND_3D_CH_MAX = 2;	//同じオブジェクトからの同時再生最大数
	private const float SOUND_3D_MIN_DIS = 5f;	//半径5m
	private const float SOUND_3D_MAX_DIS = 200f;	//半径200m

	//	初回処理
	private static Sound m_Instance = null;
	public static Sound Instance{ get{ return m_Instance; } }

	private GameObject	m_MainObject;
	private AudioSource[] m_SeAudioSource;
	private AudioSource	m_BgmAudioSource;

	//効果音
	private List<AudioClip> m_SeList;
	private List<AudioClip> m_BgmList;
	/// <summary>
	/// GameObjects that have played a positional sound; m_UnitLastCh holds each one's last channel
	/// at the same index.
	/// </summary>
	private GameObject[]	m_UnitModel;
	/// <summary>
	/// Names in load order; entry i names clip i in m_SeList, which is how the string overloads
	/// find an index.
	/// </summary>
	private string[]		m_SeName;
	private int[]		m_UnitLastCh;
	
	private int		m_SeChMax;
	private int		m_SeNum;
	private int		m_BgmNum;
	
	/// <summary>
	/// Number of UpdateBgm calls since the last PlayBgm.
	/// </summary>
	private int		m_BgmStartCnt;
	
	/// <summary>
	/// Play volume (Per1) and fade factor (Per2) are multiplied with the BGM option in
	/// SetBgmVolume.
	/// </summary>
	private float	m_BgmVolPer1 = 1f;
	private float	m_BgmVolPer2 = 1f;
	/// <summary>
	/// Loop points in milliseconds, -1 when unused.
	/// </summary>
	private int		m_BgmLoopStartSec = -1;
	private int		m_BgmLoopEndSec = -1;
	
	/// <summary>
	/// Starts at -1 so the first automatic SE channel is (-1+1) % m_SeChMax = 0.
	/// </summary>
	private int		m_SeChLast = -1;
	
	/// <summary>
	/// Frames left in a fade-out; -1 means no fade is running.
	/// </summary>
	private int		m_BgmFadeOutRestFrm = -1;
	//リソース初期化
	public static Sound Initialize( int se_max )
	{
		// When no object named ObjSound exists, a new instance replaces the old one; either way
		// InitSub runs again and adds another set of AudioSources.
		if( GameObject.Find("ObjSound") == null)		{
			m_Instance = null;
		}

		if( m_Instance == null)	{
			m_Instance = new Sound();
		}
		m_Instance.InitSub( se_max );

		return m_Instance;
	}
	/*
		初期化
	*/
	private void InitSub( int se_max )
	{
		UnityEngine.Camera camera = UnityEngine.Camera.main;
		
		//最大同時再生数
		m_SeChMax = se_max;

		//本体
		m_MainObject = GameObject.Find( "Main Camera" );
		
		if( camera == null)
			camera = (UnityEngine.Camera)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Camera));

		m_MainObject.transform.parent = camera.transform;

		//SE初期化
		m_SeList = new List<AudioClip>();
		m_BgmList = new List<AudioClip>();

		// BGM gets its own source, separate from the SE channels.
		m_BgmAudioSource =(AudioSource)m_MainObject.AddComponent( typeof(AudioSource) );

		m_SeAudioSource = new AudioSource[ m_SeChMax ];

		for(int i=0 ; i<m_SeChMax ; i++){
			
			m_SeAudioSource[i] =(AudioSource)m_MainObject.AddComponent( typeof(AudioSource) );
			
			m_SeAudioSource[i].bypassEffects = false;
			m_SeAudioSource[i].priority = 129;		//0が最高優先、256が最低
			m_SeAudioSource[i].playOnAwake = false;
			m_SeAudioSource[i].loop = false;    

			// Linear rolloff between 5 m and 200 m; PlaySe applies these again on every play.
			m_SeAudioSource[i].rolloffMode = AudioRolloffMode.Linear;
			m_SeAudioSource[i].minDistance = SOUND_3D_MIN_DIS;
			m_SeAudioSource[i].maxDistance = SOUND_3D_MAX_DIS;
		}

		m_UnitModel = new GameObject[ UNIT_MAX ];
		m_UnitLastCh = new int[ UNIT_MAX ];
		for(int i=0 ; i<UNIT_MAX ; i++){
			m_UnitModel[i] = null;
			// Starting values alternate 0,1,0,1, so the first automatic play uses channel 1 for
			// slot 0 and channel 0 for slot 1.
			m_UnitLastCh[i] = i%SOUND_3D_CH_MAX;
		}

	}

	/*
		解放
	*/
	//--------------------------------------
	public void Release(){
		
		// Only references are dropped; the AudioSource components stay on their object, and
		// Instance returns null until Initialize runs again.
		for(int i=0 ; i<UNIT_MAX ; i++){
			m_UnitModel[i] = null;
		}
		m_UnitModel = null;
		m_UnitLastCh = null;

		if(m_Instance != null)	{
			m_Instance = null;
		}

		m_SeChMax = 0;
	}

	/*
		サウンド読み込み
	*/
	//----------------------------------------------
	public int LoadSe( string[] list)
	{
		return LoadSe( list , -1 );
	}

	public int LoadSe( string[] list , int asset_no )
	{
		UnityEngine.Object obj;

		m_SeNum = 0;
		m_SeList.Clear();
		// The names array is sized for the whole list, but only successful loads are stored, so
		// clips and names stay aligned and failed names leave trailing nulls.
		m_SeName = new string[ list.Length ];

		foreach(string name in list)	{
			if( asset_no >= 0 )	{
				obj = AssetBundleData.InitData( name , asset_no );
			}else	{
				obj = ResLoad.ResourcesLoad("Sound/Se/"+name);
			}

			if(obj != null)	{
				m_SeList.Add( (AudioClip)obj );
				m_SeName[ m_SeNum ] = name;
				m_SeNum++;
			}
		}
		return m_SeNum;
	}

	/*
		既存の登録を残したまま、サウンドを追加で読み込む
		未登録の場合はLoadSeと同じ処理になる
	*/
	public int LoadAddSe(string[] list)
	{
		return LoadAddSe(list, -1);
	}

	public int LoadAddSe(string[] list, int asset_no)
	{
		// Before any LoadSe, adding behaves like a fresh load.
		if( m_SeName == null )
		{
			return LoadSe(list, asset_no);
		}
		
		UnityEngine.Object obj;
		string[] tempname;
		tempname = m_SeName;
		int saveSeNum = m_SeName.Length;
		// Grows the names array by the new list length, copies the first m_SeNum names, then
		// appends from index m_SeNum; m_SeList is kept and extended.
		m_SeName = new string[ saveSeNum + list.Length ];
		for( int n = 0; n < m_SeNum; n ++ )
		{
			m_SeName[ n ] = tempname[ n ];
		}
		tempname = null;
		foreach(string name in list)	{
			if( asset_no >= 0 )	{
				obj = AssetBundleData.InitData( name , asset_no );
			}else	{
				obj = ResLoad.ResourcesLoad("Sound/Se/"+name);
			}

			if(obj != null)	{
				m_SeList.Add( (AudioClip)obj );
				m_SeName[ m_SeNum ] = name;
				m_SeNum++;
			}
		}
		return m_SeNum;
	}
	
	public void ContReleaseSe( string[] list)
	{
		foreach(string name in list)	{
			// Unloads through ResourceManager by name; the clips already in m_SeList are left in
			// place.
			ResourceManager.Instance.UnloadAsset(name);
		}
	}	

	/*
		サウンド再生
	*/
	//------------------------------------------------------
	public void PlaySe( string name)
	{
		// The first matching name wins; an unknown name plays nothing.
		for(int i=0 ; i<m_SeNum ; i++){
			if(m_SeName[i] == name){
				PlaySe( i , 1.0f , 0f , false , -1 , false);
				break;
			}
		}
	}

	public void PlaySe( int se_no)
	{
		PlaySe( se_no , 1.0f , 0f , false , -1 , false);
	}

	public void PlaySe( int se_no , float vol)
	{
		PlaySe( se_no , vol , 0f , false , -1 , false);
	}

	public void PlaySe( int se_no , float vol , float pan , bool loop , int ch , bool voice)
	{
		float	v = vol;
		float	b = 0.5f;		//SE,Voice初期値値
		int		option;
		int		n = ch;

		// SE uses the SE option with factor 0.5 and voice the voice option with factor 1.0: vol
		// 1.0 at option 80 gives 0.4 for SE and 0.8 for voice.
		option = ComOption.VolSe;
		if(voice)	{
			option = ComOption.VolVoice;
			b = 1.0f;
		}

		//OFF?
		if( option <= 0 )	{
			return;	//再生しない
		}

		//最大128の値を200付近にして使い易い調整
		//  128*100/200*0.5
		//・・・オリジナル0.5倍・・・
		v = v*option*b /100f;

		if( n < 0){
			// With 4 channels and last channel 3, the next automatic one is 0; an explicit ch is
			// used as given and also becomes the rotation point.
			n = (m_SeChLast + 1) % m_SeChMax;
		}
		
		m_SeAudioSource[ n ].clip = m_SeList[ se_no ];
		m_SeAudioSource[ n ].volume = v;
		m_SeAudioSource[ n ].panStereo = pan;
		m_SeAudioSource[ n ].loop = loop;
		m_SeAudioSource[ n ].rolloffMode = AudioRolloffMode.Linear;
		m_SeAudioSource[ n ].minDistance = SOUND_3D_MIN_DIS;
		m_SeAudioSource[ n ].maxDistance = SOUND_3D_MAX_DIS;
		m_SeAudioSource[ n ].playOnAwake = false;
		m_SeAudioSource[ n ].Play();
		
		m_SeChLast = n;
	}

	/*
		サウンド停止
	*/
	//------------------------------------
	public void StopSeAll( )
	{
		if(m_SeAudioSource == null || m_SeAudioSource[0] == null){
			return;			
		}
		for(int i=0 ; i<m_SeChMax ; i++){
			m_SeAudioSource[i].Stop();
		}
	}

	public void StopSe( int ch)
	{
		m_SeAudioSource[ch].Stop();
	}

	public void SetSeLoop( int ch , bool loop)
	{
		m_SeAudioSource[ch].loop = loop;
	}

	public bool GetSeLoop( int ch )
	{
		return m_SeAudioSource[ch].loop;
	}

	public bool ChkSePlay( int ch)
	{
		return m_SeAudioSource[ch].isPlaying;
	}

	/*
		サウンド再生
			指定したオブジェクトからの音を再生
	*/
	//------------------------------------------------------
	public void PlaySe( GameObject obj , string name)
	{
		for(int i=0 ; i<m_SeNum ; i++){
			if(m_SeName[i] == name){
				PlaySe( obj , i , 1.0f , false , -1 , false);
				break;
			}
		}
	}

	public void PlayVoice( GameObject obj , string name)
	{
		for(int i=0 ; i<m_SeNum ; i++){
			if(m_SeName[i] == name){
				if( obj == null)		{
					PlaySe( i , 1.0f , 0f , false , -1 , true);
				}else	{
					PlaySe( obj , i , 1.0f , false , -1 , true);
				}
				break;
			}
		}
	}

	public void PlaySe( GameObject obj , int se_no)
	{
		PlaySe( obj , se_no , 1.0f , false , -1 , false);
	}

	public void PlaySe( GameObject obj , int se_no , float vol)
	{
		PlaySe( obj , se_no , vol , false , -1 , false);
	}

	public void PlaySe( GameObject obj , int se_no , float vol , bool loop , int ch , bool voice)
	{
		int		n = ch;
		float	v = vol;
		float	b = 0.5f;		//SE,Voice初期値値
		int		option;

		option = ComOption.VolSe;

		// Inactive objects play nothing.
		if( obj.active == false)		{
			return;
		}

		if(voice == true)	{
			option = ComOption.VolVoice;
			b = 1.0f;
		}

		//OFF?
		if( option <= 0 )	{
			return;	//再生しない
		}

		//最大128の値を200付近にして使い易い調整
		//  128*100/200*0.5
		//・・・オリジナル0.5倍・・・
		v = v*option*b/ 100f;

		// Plays on the object's own AudioSources, not the shared channels, so the object must
		// already carry them.
		AudioSource[] seas = obj.GetComponents<AudioSource>();
		int		unit_no;

		// Looks up obj in the registry and, if absent, takes the first empty slot; slots are only
		// cleared by Release.
		for( unit_no=0 ; unit_no<m_UnitModel.Length ; unit_no++)	{
			if( m_UnitModel[ unit_no ] == obj)		{
				break;
			}
		}
		if( unit_no >= m_UnitModel.Length )		{
			//未登録の場合は新規登録
			for( unit_no=0 ; unit_no<m_UnitModel.Length ; unit_no++)	{
				if( m_UnitModel[unit_no] == null)	{
					m_UnitModel[unit_no] = obj;
					break;
				}
			}
		}

		//chが-1なら自動
		if (ch < 0)	{
			// Per-object rotation over two channels: last 1 wraps to 0.
			m_UnitLastCh[unit_no]++;
			if ( m_UnitLastCh[unit_no] >= SOUND_3D_CH_MAX){
				m_UnitLastCh[unit_no]= 0;
			}
			n = m_UnitLastCh[unit_no];
		}else	{
			n = ch;
		}
		
		//指定ch数に対して再生Unitを一時的に少なくした場合のエラー回避
		if(n >= seas.Length)
			n = 0;

		seas[ n ].clip = m_SeList[ se_no ];
		// Positional sounds get a further 0.3 factor: vol 1.0 at SE option 100 gives 0.5*0.3 =
		// 0.15.
		seas[ n ].volume = v * 0.3f;
		seas[ n ].loop = loop;
		seas[ n ].rolloffMode = AudioRolloffMode.Linear;
		seas[ n ].minDistance = SOUND_3D_MIN_DIS;
		seas[ n ].maxDistance = SOUND_3D_MAX_DIS;
		seas[ n ].playOnAwake = false;
		seas[ n ].Play();
	}

	/*
		サウンド停止
			指定したオブジェクトからの音を停止
	*/
	//------------------------------------
	public void StopSeAll( GameObject obj )
	{
		AudioSource[] seas = obj.GetComponents<AudioSource>();
		
		for(int i=0 ; i<seas.Length ; i++){
			seas[i].Stop();
			// Clearing the clip marks the source idle for StopSe(obj, ch), which only stops
			// sources that still hold a clip.
			seas[i].clip = null;
		}
	}

	public void StopSe( GameObject obj )
	{
		StopSe( obj , 0 );
	}

	public void StopSe( GameObject obj , int ch)
	{
		AudioSource[] seas = obj.GetComponents<AudioSource>();
		if( seas[ch].clip != null )		{
			seas[ch].Stop();
			seas[ch].clip = null;
		}
	}

	public bool GetSeLoop( GameObject obj , int ch )
	{
		AudioSource[] seas = obj.GetComponents<AudioSource>();
		return seas[ch].loop;
	}

	public bool ChkSePlay(GameObject obj , int ch)
	{
		AudioSource[] seas = obj.GetComponents<AudioSource>();
		return seas[ch].isPlaying;

	}

	/*
		BGM読み込み
	*/
	//----------------------------------------------
	public int LoadBgm( string[] bgm_list )
	{
		return LoadBgm( bgm_list , -1 );
	}

	public int LoadBgm( string[] bgm_list , int asset_no )
	{
		UnityEngine.Object obj;

		m_BgmNum = 0;
		m_BgmList.Clear();

		foreach(string name in bgm_list)	{
			if( asset_no >= 0 )	{
				obj = AssetBundleData.InitData( name , asset_no );
			}else	{
				obj = ResLoad.ResourcesLoad("Sound/Bgm/"+name);
			}

			if(obj != null)	{
				m_BgmList.Add( (AudioClip)obj );
				//一度ロードしたら（オブジェクト参照）を開放（これで簡易管理対象から外れるから、不要が解放される）
				if( asset_no < 0 )	{
					UnityTool.Resources_UnloadAsset(obj);
				}
				m_BgmNum++;
			}
		}

		return m_BgmNum;
	}

	//--------------------------------------
	public string GetBgmName( int bgm_no )
	{
		// An out-of-range index returns null.
		if( 0<=bgm_no && bgm_no<m_BgmList.Count){
			return m_BgmList[ bgm_no ].name;
		}
		return null;
	}

	/*
		BGM再生
	*/
	//---------------------------------------------
	public void PlayBgm( int bgm_no )
	{
		PlayBgm( bgm_no , 1.0f , 0f , -1 , -1);
	}

	public void PlayBgm( int bgm_no , float vol)
	{
		PlayBgm( bgm_no , vol , 0f , -1 , -1);
	}

	public void PlayBgm( int bgm_no , float vol , float pan , int loop_sec , int loop_end_sec = -1 )
	{
		// A negative index, or BGM switched off, returns before any state changes.
		if( bgm_no<0 ){
			return;
		}

		//OFF?
		if( ComOption.VolBgm <= 0 )	{
			return;	//再生しない
		}

		m_BgmVolPer1 = vol;
		// Starting a track resets the fade factor to 1, so a previous completed fade does not
		// silence it.
		m_BgmVolPer2 = 1f;

		//割合計算と音量設定を同時に行う
		float v = m_BgmVolPer1 * m_BgmVolPer2;
		SetBgmVolume( v , false );


		if( m_BgmAudioSource != null )		{
			m_BgmAudioSource.time = 0;

			if( 0<=bgm_no && bgm_no<m_BgmList.Count){
				m_BgmAudioSource.clip = m_BgmList[ bgm_no ];
			}else{
				// An index past the list clears the clip, so Play produces no sound.
				m_BgmAudioSource.clip = null;
			}

			m_BgmAudioSource.panStereo = pan;

			//BGM設計時点ではリストBGMモードでもループするかで判断
			//後はAPIのみ
			if(loop_sec == 0){
				// loop_sec 0 uses the AudioSource's own looping; a positive loop_sec leaves it off
				// and UpdateBgm jumps back instead.
				m_BgmAudioSource.loop = true;
			}else{
				m_BgmAudioSource.loop = false;
			}
			
			m_BgmAudioSource.Play();
		}
		m_BgmLoopStartSec = loop_sec;
		m_BgmLoopEndSec = loop_end_sec;
		m_BgmStartCnt = 0;
	}
	
	//------------------------------------------
	public void PlayBgmLoop( int bgm_no )
	{
		PlayBgm( bgm_no , 1.0f , 0f , 0 , -1 );
	}
	/*
		BGM毎フレーム更新
			フェードアウトのために、毎フレーム更新する
			フェードアウト中は0.5sec程度になるので、少なすぎるとダメ。
	*/
	//-------------------------------
	public void UpdateBgm( )
	{
		float	v;

		//音声無し
		if( ComOption.VolBgm <= 0 ){
			return;
		}

		// While BGM is off this function returns early, so neither looping nor fading advances.
		m_BgmStartCnt ++;

		// Custom looping applies only for a positive start point and only after 30 updates since
		// PlayBgm.
		if(m_BgmLoopStartSec > 0 && m_BgmStartCnt > 30)		{
			if( m_BgmAudioSource != null )		{
				bool set_flg = false;

				if(m_BgmLoopEndSec > 0)	{
					//指定位置以降で戻す
					v = m_BgmLoopEndSec/1000f;
					// Example: m_BgmLoopEndSec 90000 triggers a jump once playback reaches 90.0 s.
					if( m_BgmAudioSource.time >= v )	{
						set_flg = true;
					}
				}

				//演奏終端を超えたら無条件で戻す
				if( m_BgmAudioSource.clip != null && m_BgmAudioSource.time > (m_BgmAudioSource.clip.length - 0.1f) ){
					set_flg = true;
				}

				if(set_flg)	{
					//指定位置以降で戻す
					v = m_BgmLoopStartSec/1000f;
					// A start point of 12500 sends playback back to 12.5 s.
					m_BgmAudioSource.time = v;
				}
			}
		}

		//時間終了でフェードアウト
		if( m_BgmFadeOutRestFrm > 0 )	{
			m_BgmFadeOutRestFrm --;
			if( m_BgmFadeOutRestFrm == 0 )	{
				m_BgmVolPer2 = 0;
				m_BgmFadeOutRestFrm = -1;
				if( m_BgmAudioSource != null )		{
					m_BgmAudioSource.Stop();
					m_BgmAudioSource.time = 0;
				}
			}else	{
				// Removes an equal share of what remains each frame, giving a straight ramp: from
				// 30 frames the factor goes 28/29, 27/29 and so on to 0 at one frame left, and the
				// next frame stops the track.
				v = m_BgmVolPer2 / m_BgmFadeOutRestFrm;
				m_BgmVolPer2 -= v;
				SetBgmVolume( m_BgmVolPer2 , false);
			}
		}
	}

	//--------------------------------------
	public void StopBgm( )
	{
		if( m_BgmAudioSource == null)		{
			return;
		}
		m_BgmAudioSource.Stop();
		m_BgmAudioSource.time = 0;
	}

	//--------------------------------------
	public bool ChkBgmPlay( )
	{
		if( m_BgmAudioSource == null)		{
			return false;
		}
		return m_BgmAudioSource.isPlaying;
	}

	//--------------------------------------
	public int GetBgmPlayTime( )
	{
		int	time;

		if( m_BgmAudioSource == null)		{
			return -1;
		}
		if(m_BgmAudioSource.isPlaying == false)		{
			return -1;
		}

		// Seconds to whole milliseconds, truncated: 12.3456 s gives 12345.
		time = (int)(m_BgmAudioSource.time *1000);

		return time;
	}

	//--------------------------------------
	public int GetBgmPlayLength( )
	{
		int	time;

		if( m_BgmAudioSource == null)		{
			return -1;
		}
		if(m_BgmAudioSource.isPlaying == false)		{
			return -1;
		}

		// Clip length in milliseconds, only while playing.
		time = (int)(m_BgmAudioSource.clip.length*1000);

		return time;
	}

	//--------------------------------------
	public float SetBgmVolume( float vol , bool chk = false)
	{
		float	a;
		a = vol;

		//プレイ音量、フェード割合から音量設定まで完結する
		m_BgmVolPer1 = vol;

		// Example: vol 0.8, fade factor 1 and BGM option 50 give 0.8*1*50/100 = 0.4.
		a = m_BgmVolPer1 * m_BgmVolPer2* ComOption.VolBgm /100f;

		// Zero or negative results become 0.001, so this never sets the source to exactly silent.
		if( a <= 0f ){
			a = 0.001f;
		}

		if( chk ){
			//計算値を返して、再生音量に反映しない
			return a;
		}

		if( m_BgmAudioSource == null){
			return a;
		}

		m_BgmAudioSource.volume = a;
		return m_BgmAudioSource.volume;

	}

	//------------------------------------------
	public float GetBgmVolume( )
	{
		float	vol;
		
		if( m_BgmAudioSource == null)		{
			return 0;
		}
		vol = m_BgmAudioSource.volume;
		if(ComOption.VolBgm == 0)	{
			vol = 0;
		}else	{
			// Reverses the option scaling: volume 0.4 with option 50 gives 0.8; the fade factor is
			// not divided out.
			vol = vol*100/ComOption.VolBgm;
		}
		return vol;
	}

	//------------------------------------------
	public float GetVoiceVolume(float a_source_volume = 1.0f )
	{
		float a = a_source_volume;
		
		if( ComOption.VolVoice <= 0 ){
			a = 0f;
		}else	{
			// Same formula as voice playback: 1.0 at option 100 gives 1.0.
			a = a * ComOption.VolVoice * 1.0f / 100f;
		}
		
		return a;
	}	

	//----------------------------------------------
	public void SetBgmLoop( bool loop)
	{
		if( m_BgmAudioSource == null){
			return ;
		}

		m_BgmAudioSource.loop = loop;
	}

	//--------------------------------
	public bool GetBgmLoop()
	{
		if( m_BgmAudioSource == null){
			return false;
		}

		return m_BgmAudioSource.loop;
	}

	//設置(指定した秒数でフェードアウトする。外部用はこれで)
	//BGM毎フレーム更新(UpdateBgm)で観察して0になったら音量0、演奏停止
	//--------------------------------------
	public void SetBgmFadeOutSec( float sec)
	{
		//指定した秒数を、Applicationの何フレームにあたるかを計算して、入力する。
		int	frm = (int)(AppEnv.GetFrameRate()*sec);

		//0本体はありえない
		if( frm <= 0 )	{
			return ;
		}
		// A frame rate of 60 from AppEnv.GetFrameRate and 0.5 s give 30 frames; UpdateBgm counts
		// this down, and calling again restarts the countdown.
		m_BgmFadeOutRestFrm = frm;
	}
}
