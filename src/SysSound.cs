/*
 * Single-instance player for system sound effects that attaches four AudioSources to the existing
 * ObjComUpdate object. It loads clips from Sound/Se/System/ or an asset bundle and plays them by
 * index, rotating across the four sources unless a channel is given. Initialize must run before
 * Instance is used; Release destroys ObjComUpdate itself along with the sources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;	/* Marshalling */
using UnityEngine;

/*
	サウンド制御 系セットアップ用
*/

public class SysSound
{
	private const int CH_MAX = 4;	//SE再生可能数
	//	初回処理
	private static SysSound m_Instance = null;
	public static SysSound Instance{ get{ return m_Instance; } }

	private GameObject	m_MainObject;
	private AudioSource[] m_SeAudioSource;

	//効果音
	private List<AudioClip> m_SeList;
	private int		m_LastSeCh;
	private int		m_SeNum;

	//リソース初期化
	public static SysSound Initialize()
	{
		// A destroyed host object compares equal to null in Unity, so a new instance is built on
		// the next Initialize.
		if( m_Instance != null && m_Instance.m_MainObject == null)		{
			m_Instance = null;
		}

		if( m_Instance == null)	{
			m_Instance = new SysSound();
			m_Instance.InitSub();
		}

		return m_Instance;
	}

	/*
		初期化
	*/
	private void InitSub(){

		//本体
		m_MainObject = GameObject.Find( "ObjComUpdate" );

		//SE初期化
		m_SeList = new List<AudioClip>();

		m_SeAudioSource = new AudioSource[ CH_MAX ];

		for(int i=0 ; i<CH_MAX ; i++){

			m_SeAudioSource[i] =(AudioSource)m_MainObject.AddComponent( typeof(AudioSource) );

			m_SeAudioSource[i].bypassEffects = false;
			m_SeAudioSource[i].priority = 129;		//0が最高優先、256が最低
			m_SeAudioSource[i].playOnAwake = false;
			m_SeAudioSource[i].loop = false;    
		}
		m_LastSeCh = 0;

	}

	/*
		解放
	*/
	//--------------------------------------
	public void Release(){
		
		if(m_MainObject != null){
			// Destroying ObjComUpdate also removes every other component on that object.
			GameObject.Destroy(m_MainObject); m_MainObject = null;
		}
		
		if(m_Instance != null)	{
			m_Instance = null;
		}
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

		foreach(string name in list)	{
			if( asset_no >= 0 )	{
				obj = AssetBundleData.InitData( name , asset_no );
			}else	{
				obj = ResLoad.ResourcesLoad("Sound/Se/System/"+name);
			}

			// Failed loads are skipped, so later clips move to lower indices.
			if(obj != null)	{
				m_SeList.Add( (AudioClip)obj );
				m_SeNum++;
			}
		}
		return m_SeNum;
	}

	/*
		サウンド再生
	*/
	//----------------------------------------------
	public void PlaySe( int se_no)
	{
		PlaySe( se_no , 1.0f , 0f , false , -1);
	}

	public void PlaySe( int se_no , float vol)
	{
		PlaySe( se_no , vol , 0f , false , -1);
	}

	public void PlaySe( int se_no , float vol , float pan , bool loop , int ch)
	{
		int n = ch;
		float v = vol;

		//OFF?
		if( ComOption.VolSe <= 0 )	{
			return;	//再生しない
		}

		//最大128の値を200付近にして使い易い調整
		//  128*100/200*0.5
		//・・・オリジナル0.5倍・・・
		v = v*ComOption.VolSe *0.5f/100f;

		// vol 1.0 at option 100 gives 0.5; starting from 0, automatic channels run 1, 2, 3, 0.
		if( n < 0){
			m_LastSeCh++;
			if( m_LastSeCh >= CH_MAX){
				m_LastSeCh = 0;
			}
			n = m_LastSeCh;
		}
		m_LastSeCh = n;

		m_SeAudioSource[n].clip = m_SeList[se_no];
		m_SeAudioSource[n].volume = v;
		m_SeAudioSource[n].panStereo = pan;
		m_SeAudioSource[n].loop = loop;
		m_SeAudioSource[n].playOnAwake = false;
		m_SeAudioSource[n].Play();
	}

	/*
		サウンド停止
	*/
	//------------------------------------
	public void StopSeAll( )
	{
		for(int i=0 ; i<CH_MAX ; i++){
			m_SeAudioSource[i].Stop();
		}
	}

	public void StopSe( int ch)
	{
		m_SeAudioSource[ch].Stop();
	}
}
