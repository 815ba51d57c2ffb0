/*
 * Keeps up to 32 independent small sound-effect players in a static slot table. Each player owns a
 * GameObject parented under the main camera, or under any camera that is found, and that
 * GameObject carries two AudioSources. Initialize(data_no) fills a given slot and Initialize()
 * fills the first free one; callers then load a clip list with LoadSe and play indices from it
 * with PlaySe or PlayVoice, which rotate between the two sources unless a channel is given. Volume
 * is scaled by the shared option values in ComOption. Release destroys the GameObject and empties
 * the slot so it can be initialized again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;   /* Marshalling */

/*
    サウンド制御 簡易SE用
*/

public class EasySound
{
	private const int EASY_SOUND_MAX = 32;		//EasySoundのクラス生成最大数

    private const int CH_MAX = 2; 	//SE再生可能数
    
    /// <summary>
    /// Slot table indexed by data_no, created lazily by either Initialize; GetInstance reads it
    /// directly, so it needs a prior Initialize and returns null for a slot not yet filled.
    /// </summary>
    private static EasySound[] m_Instance = null;   //初回処理
	public static EasySound GetInstance(int data_no){
		return m_Instance[ data_no ];
	}
	

    private GameObject	m_MainObject;
    private AudioSource[] m_SeAudioSource;

    //効果音
    private List<AudioClip> m_SeList;
    /// <summary>
    /// Source index used by the latest play; automatic channel selection advances from it.
    /// </summary>
    private int		m_LastSeCh;
    private int		m_SeNum;
	/// <summary>
	/// Slot this player occupies; stays -1 until InitSub runs.
	/// </summary>
	private int		m_DataNo = -1;

    //リソース初期化
	public static EasySound Initialize(int data_no)
    {
		if( m_Instance == null){
			m_Instance = new EasySound[ EASY_SOUND_MAX ];
		}
		
		// Repeated calls with the same data_no return the existing player instead of creating a
		// second GameObject.
		if( m_Instance[ data_no ] == null)	{
			m_Instance[ data_no ] = new EasySound();
			m_Instance[ data_no ].InitSub(data_no);
		}

		return m_Instance[ data_no ];
    }

    //--------------------------------
    //リソース初期化
	public static EasySound Initialize()
	{
		if( m_Instance == null){
			m_Instance = new EasySound[ EASY_SOUND_MAX ];
		}

		// Linear scan for the first empty slot; if all 32 are taken, nothing is created and null
		// is returned.
		for(int n=0 ; n<EASY_SOUND_MAX ; n++){

			if( m_Instance[ n ] == null)	{
				m_Instance[ n ] = new EasySound();
				m_Instance[ n ].InitSub(n);

				return m_Instance[ n ];
			}
		}
		return null;
   	}

    /*
        初期化
    */
    private void InitSub(int data_no)
    {

        //本体
		string obj_name = "EasySoundObj"+data_no.ToString();
		UnityEngine.Camera camera = UnityEngine.Camera.main;

		// The name carries the slot number, so slot 3 yields EasySoundObj3.
		m_MainObject = new GameObject( obj_name );
		// Falls back to any camera when Camera.main is null; parenting under that camera makes the
		// sources move with it.
		if( camera == null)
	        camera = (UnityEngine.Camera)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Camera));

        m_MainObject.transform.parent = camera.transform;

        //SE初期化
        m_SeList = new List<AudioClip>();

        m_SeAudioSource = new AudioSource[CH_MAX];

        for (int i = 0; i < CH_MAX; i++)
        {

            m_SeAudioSource[i] = (AudioSource)m_MainObject.AddComponent(typeof(AudioSource));

            m_SeAudioSource[i].bypassEffects = false;
            m_SeAudioSource[i].priority = 129;	//0が最高優先、256が最低
            m_SeAudioSource[i].playOnAwake = false;
            m_SeAudioSource[i].loop = false;

        }
        m_LastSeCh = 0;
		m_DataNo = data_no;
    }

    //解放
    //--------------------------------------
    public void Release()
    {

        if (m_MainObject != null)
        {
			UnityEngine.Object.Destroy( m_MainObject );
            m_MainObject = null;
        }

		// The range check stops a player whose InitSub never ran (m_DataNo still -1) from indexing
		// the table.
		if(m_DataNo >=0 && m_DataNo<EASY_SOUND_MAX){
	        if (m_Instance[m_DataNo] != null)
	        {
	            m_Instance[m_DataNo] = null;
	        }
		}
    }

    /*
        サウンド読み込み
    */
    //----------------------------------------------
    // 第２引数（追加FG）
    //		FGがないと最初の第１引数に初期化
    //		FGがあると現在の登録を解除しないで、第１引数を追加で最後に登録していく
    public int LoadSe(string[] list , bool addFg = false)
    {
        return LoadSe(list, -1 , addFg );
    }

    //--------------------------------------
    // 第３引数（追加FG）
    //		FGがないと最初の第１引数に初期化
    //		FGがあると現在の登録を解除しないで、第１引数を追加で最後に登録していく
    public int LoadSe(string[] list, int asset_no , bool addFg = false )
    {
		// Without addFg the list restarts at index 0; with it, new clips are numbered after the
		// existing ones, so 3 loaded and then 2 added gives the new ones indices 3 and 4.
		if(!addFg)	{
	        m_SeNum = 0;
	        m_SeList.Clear();
		}
		if(list != null){
			UnityEngine.Object obj;
	        foreach (string name in list)
	        {
	            if (asset_no >= 0)
	            {
	                obj = AssetBundleData.InitData( name , asset_no );
	            }
	            else
	            {
	                obj = ResLoad.ResourcesLoad("Sound/Se/" + name);

	            }
	            // Every name adds an entry even when loading returned null, so indices always
	            // match positions in list; PlaySe then returns -1 for such an entry.
	            m_SeList.Add((AudioClip)obj);
				m_SeNum++;
	        }
		}
        // Total entries held, including earlier ones when adding.
        return m_SeNum;
    }

    /*
        サウンド再生
    */
    //----------------------------------------------
    public int PlaySe( int se_no)
    {
        return PlaySe( se_no , 1.0f , 0f , false , -1);
    }

    public int PlaySe( int se_no , float vol)
    {
        return PlaySe( se_no , vol , 0f , false , -1);
    }

    public int PlaySe( int se_no , float vol , float pan , bool loop , int ch)
    {
        int		n = ch;
        float	v = vol;
		
		// Null entries from failed loads return -1 without playing.
		if(m_SeList[se_no] == null){
			return -1;
		}


        //OFF?
        if (ComOption.VolSe <= 0)
        {
            return -1;	//再生しない
        }

        //最大128の値を200付近にして使い易い調整
        //  128*100/200*0.5
        //・・・オリジナル0.5倍・・・
        v = v * ComOption.VolSe *0.5f/ 100f;


        //chが-1なら自動
        if (n < 0)
        {
            // Automatic choice rotates through the two sources: after channel 1 it wraps to 0, and
            // the chosen source gets the new clip in place of whatever it held.
            m_LastSeCh++;
            if (m_LastSeCh >= CH_MAX)
            {
                m_LastSeCh = 0;
            }
            n = m_LastSeCh;
        }
        // An explicit channel also becomes the rotation point; the return value is the channel
        // that received the sound.
        m_LastSeCh = n;

        m_SeAudioSource[n].clip = m_SeList[ se_no ];
        m_SeAudioSource[n].volume = v;
        m_SeAudioSource[n].panStereo = pan;
        m_SeAudioSource[n].loop = loop;
        m_SeAudioSource[n].playOnAwake = false;
        m_SeAudioSource[n].Play();
		
		return m_LastSeCh;
    }
	
	
	
	
    //----------------------------------------------
    public int PlayVoice( int se_no)
    {
        return PlayVoice( se_no , 1.0f , 0f , false , -1);
    }

    public int PlayVoice( int se_no , float vol)
    {
        return PlayVoice( se_no , vol , 0f , false , -1);
    }

    public int PlayVoice( int se_no , float vol , float pan , bool loop , int ch)
    {
        int		n = ch;
        float	v = vol;


        //OFF?
        if (ComOption.VolVoice <= 0)
        {
            return -1;	//再生しない
        }
		
        // Unlike PlaySe, this checks only that the list is non-empty, not the entry itself.
        if (m_SeList.Count <= 0)
        {
            return -1;	//再生しない
        }
		

        //最大128の値を200付近にして使い易い調整
        //  128*100/200*0.5
        //・・・オリジナル0.5倍・・・
        v = v * ComOption.VolVoice *1.0f/ 100f;


        //chが-1なら自動
        if (n < 0)
        {
            m_LastSeCh++;
            if (m_LastSeCh >= CH_MAX)
            {
                m_LastSeCh = 0;
            }
            n = m_LastSeCh;
        }
        m_LastSeCh = n;

        m_SeAudioSource[n].clip = m_SeList[ se_no ];
        m_SeAudioSource[n].volume = v;
        m_SeAudioSource[n].panStereo = pan;
        m_SeAudioSource[n].loop = loop;
        m_SeAudioSource[n].playOnAwake = false;
        m_SeAudioSource[n].Play();
		
		return m_LastSeCh;
    }
	

    /*
        サウンド停止
    */
    //------------------------------------
    public void StopSeAll()
    {
        for (int i = 0; i < CH_MAX; i++)
        {
            m_SeAudioSource[i].Stop();
        }
    }

    public void StopSe(int ch)
    {
        m_SeAudioSource[ch].Stop();
    }

    /*
        再生中かチェック
    */
    public bool ChkPlaySe(int ch = -1)
    {
        // -1 checks the channel that received the latest sound.
        if (ch == -1)
        {
            ch = m_LastSeCh;
        }

        return m_SeAudioSource[ch].isPlaying;
    }
	
}
