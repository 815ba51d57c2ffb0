/*
 * Plays the tutorial's BGM and hands itself to the drama system as its sound handler. InitStart
 * loads the BGM list and registers this object and a voice player with ComDrama, SetFinish
 * unregisters them and releases the sound system, and in between PlayBgm and StopBgm only record a
 * request that ContBgmMain applies on its next call.
 */
using UnityEngine;

/// <summary>
/// チュートリアル村シーンのサウンドのメイン.
/// </summary>
public class TutorialSoundMain
{
	//BGM
	//----------------------------------------------------------------
	private string[] m_BgmNameList = new string[]{
		"bgm001",
		"bgm002",
		"bgm008",
		"bgm011",
		"bgm016",
	};

	private int m_BgmType = -1;		//!< 最後に再生したBGMの種類.
	/// <summary>
	/// -1 means none; ContBgmMain compares this with m_BgmType and starts a new loop only when the
	/// request changes.
	/// </summary>
	private int m_BgmTypeReq = -1;		//!< 再生要求されたBGMの種類.

	public TutorialSoundMain()
	{
	}

	public int BgmType
	{
		get { return m_BgmType; }
	}

	~TutorialSoundMain()
	{
	}

	public void InitStart()
	{
		Sound.Initialize(1);

		//一括読み込み
		ComSound.LoadBgm(m_BgmNameList, 6);

        AssetBundleData.SetDeleteData(AssetBundleData.GetAssetDataNo(AssetBundleDef.eKind.BGM_DATA, 6), false);

		//-------------------------------------------
		ComDrama.SetSoundTuto(this);
		ComDrama.SetSoundVoice(EasySound.Initialize());
	}
	public void SetFinish()
	{
		ComDrama.SetSoundTuto(null);
		ComDrama.SetSoundVoice(null);
		
		if (Sound.Instance == null)
		{
			return;		//早期抜け.
		}

		ComSound.StopBgm();
		Sound.Instance.Release();
	}

	public bool ContBgmLoad()
	{
		return true;
	}

	public void ContMain()
	{
		ContBgmMain();
	}
	/// <summary>
	/// BGMを再生する
	/// </summary>
	public void ContBgmMain()
	{
		if (Sound.Instance == null)
		{
			return;		//早期抜け.
		}
		
		if (ComOption.GetVolBgmPer() <= 0.0f)
		{
			return;		//Bgmの音量が０なら再生しない.
		}
		
		if (m_BgmTypeReq == -1)
		{
			if (m_BgmType != m_BgmTypeReq)
			{
				m_BgmType = m_BgmTypeReq;
			}
			ComSound.StopBgm();
		}
		else
		{
			if (m_BgmType != m_BgmTypeReq)
			{
				m_BgmType = m_BgmTypeReq;
				ComSound.PlayBgmLoop(m_BgmType);
			}
		}
		ComSound.SetBgmVolume(1.0f);
	}
	
	
	public void PlayBgm(int bgm_no)
	{
		int i = 0;
		int no_bgm = 0;
		// Maps a VillageSoundMain index to this list by name; e.g. if that entry is "bgm008", the
		// request becomes 2. A name not found here falls back to index 0.
		for (i = 0; i < m_BgmNameList.Length; i++)
		{
			//受け取ったBGM名とm_BgmNameListのBGM名を比較して使用するBGMを決める
			if (VillageSoundMain.m_BgmNameList[bgm_no] == m_BgmNameList[i])
			{
				no_bgm = i;
				break;
			}
		}
		m_BgmTypeReq = no_bgm;
	}

	public void StopBgm(float time = 0)
	{

		if (time <= 0f)
		{
			ComSound.StopBgm();
		}
		else
		{
			ComSound.SetBgmFadeOutSec(time);
		}

		m_BgmType = -1;
		m_BgmTypeReq = -1;
	}

}
