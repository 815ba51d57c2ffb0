/*
 * Sets up sound for the title screen and plays its looping BGM once conditions allow. InitBgmStart
 * loads every bundle named in ComBgmParam.m_BgmDataList. SetBgmStartReq can then be called every
 * frame and starts playback only when all of these hold: init has run, the BGM is not already
 * playing, the BGM volume is above zero, and the names in m_BgmNameList report loaded.
 */
using UnityEngine;

public class TitleSound
{
    const int SE_CH_MAX = 4;            //同時発音.

    TitleMain m_TitleMain;

    bool m_BgmPlayFg;
    bool m_BgmInitFg;
    string[] m_BgmNameList = new string[]  {
        "bgmXXX",
    };


    //-------------------------------------------------
    public TitleSound(TitleMain parent) 
    {
        m_TitleMain = parent;
        // Reserves SE_CH_MAX, that is 4, channels for simultaneous sound effects as soon as the
        // title sound object is built.
        Sound.Initialize(SE_CH_MAX);
    }


    //--------------------------------------------------------
    //起動直後ではなく、何らかの理由でTitleシーンに遷移してきた時.
    public void InitBgmStart()
    {
        //assetbundle名整理.
        string[] wBundleName = new string[ComBgmParam.m_BgmDataList.Length];
        for (int i = 0; i < wBundleName.Length; ++i)
        {
            wBundleName[i] = ComBgmParam.m_BgmDataList[i].m_FileName;
        }

        //Bgm読み込み.
        ComSound.LoadBgm(wBundleName);

        m_BgmInitFg = true;
    }


    //-------------------------------------------------
    public void SetBgmStartReq()
    {
        //全て準備出来ているか.
        if (!m_BgmInitFg)
        {
            return;
        }
        if (m_BgmPlayFg)
        {
            return;
        }
        if (ComOption.GetVolBgmPer() <= 0.0f)
        {
            return;
        }
        //必要なBGMロード待.
        if (!ChkBgmLoadPhone())
        {
            return;
        }

        //BGM再生開始.
        ComSound.PlayBgmLoop((int)TitleMain.eBgmAdxPattern.NORMAL_VILLAGE);

        // Latched so later calls return early and the loop is not restarted every frame; nothing
        // in this class clears it.
        m_BgmPlayFg = true;
    }


    //-------------------------------------------------
    public void SetBgmStopReq()
    {
        //BGMのボリュームが0の場合は止める必要がないので処理を終了する.
        if (ComOption.GetVolBgmPer() <= 0.0f)
        {
            return;
        }

        ComSound.StopBgm();
    }


    //
    // 必要なBGMロード待.
    //
    public bool ChkBgmLoadPhone()
    {
        return ComSound.ChkLoadBgmComp( m_BgmNameList );
    }
}
