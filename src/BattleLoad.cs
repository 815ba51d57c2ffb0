/*
 * Drives battle asset loading as state machines that are polled each frame until they report
 * completion. ContMain1 walks the full eLoadStep1 sequence (BGM, parameters, data init, weapon
 * animations, unit, effect, background, other and spirit models, sound effects, BomDra and other
 * textures, tutorial). ContArenaNext reuses the same step fields for a shortened reload, and
 * ContMain2 and ContArenaRelease run their own smaller sequences. Each step calls a Cont* helper
 * that returns true when finished and false to be polled again; a helper whose read fails requests
 * CONT_ERROR, which takes effect on the next call. Step changes go through a requested-step field
 * that is applied at the top of the next pass, which also resets the shared m_CntLoadStep so
 * helpers can do one-time setup when it reads 0.
 */
using UnityEngine;

public class BattleLoad
{
  /*==========================================================================*/
  /* static                                                                   */
  /*==========================================================================*/
  private enum eLoadStep1
  {
    INIT_START,
    CONT_BGM_LOAD,
    CONT_PARAM_LOAD,
    CONT_DATA_INIT,
    CONT_WEAPON_ANIME_LOAD,
    CONT_UNIT_MODEL_LOAD,
    CONT_EFFECT_LAOD,
    CONT_BG_MODEL_LOAD,
    CONT_OTHER_MODEL_LOAD,
    CONT_SPIRIT_LOAD,
    CONT_SE_LOAD,
    CONT_TEX_BOMDRA_LOAD,
    CONT_TEX_OTHER_LOAD,
    CONT_TUTO_LOAD,
    END_ALL,
    CONT_ERROR,
    /// <summary>
    /// NUM is the divisor for m_LoadCompPer. The +1 advances from the steps before NUM never land
    /// on the three voice steps declared after it; those are entered only by a request that names
    /// them, as ContArenaNext does.
    /// </summary>
    NUM,
    CONT_CHARA_VOICE_P_LOAD,
    CONT_CHARA_VOICE_E_LOAD,
    CONT_CHARA_VOICE_INIT,
  }

  private enum eLoadStep2
  {
    INIT_START,
    CONT_UNIT_MODEL_LOAD,
    CONT_CHARA_VOICE_P_LOAD,
    CONT_CHARA_VOICE_E_LOAD,
    CONT_CHARA_VOICE_INIT,
    END_ALL,
    NUM,
    CONT_SPIRIT_LOAD,
  }

  private enum eLoadRetryStep1
  {
    INIT_START,
    CONT_PARAM_LOAD,
    END_ALL,
    NUM
  }

  private enum eLoadArenaReleaseStep
  {
    /// <summary>
    /// ContArenaRelease walks these in order, one step per call, and END_ALL rearms INIT_START.
    /// </summary>
    INIT_START,
    CONT_CHARA_VOICE,
    CONT_UNIT_MODEL,

    END_ALL,
    NUM
  }

  /// <summary>
  /// Sizes the spirit model, spirit voice and spirit texture lists and also m_TexCharaList, so at
  /// most six distinct entries of each are tracked.
  /// </summary>
  private const int MODEL_SPIRIT_MAX = 6;
  /// <summary>
  /// Length of each row of m_VoiceCharaList, which is the most distinct player voices one battle
  /// can list.
  /// </summary>
  private const int VOICE_CHARA_MAX = 15;
  /// <summary>
  /// Length of m_TexChara2D; its slots are paired by index with m_TexCharaList.
  /// </summary>
  private const int TEX_CHARA_MAX = 6;

  /// <summary>
  /// キャラボイス用
  /// </summary>
  public enum eVoiceListItem
  {
    VOICE_NO = 0, // voice no
    TEAM_NO,      // team no

    //インデックス判定用
    NUM,
  }

  /*==========================================================================*/
  /* public                                                                   */
  /*==========================================================================*/
  public string[][][] m_AssetTexList = { new string[][] { new string[] { "tx300" }, new string[] { "tx019" } }, new string[][] { new string[] { "battle_pack", "battle_swf_pack", "skil_cutin_swf_pack", "battle_2_pack" }, new string[] { "result_pack" } } };
  /*==========================================================================*/
  /* private                                                                  */
  /*==========================================================================*/
  private int m_CntLoadStep               = -1;
  private int m_CntReleaseStep            = -1;
  /// <summary>
  /// Owning battle; the helpers reach unit data, sound and the 2D display through it.
  /// </summary>
  private BattleMain m_Main               = null;
  private TextureChain[] m_TexSpirit2D    = null;
  private TextureChain[] m_TexChara2D     = null;
  private TextureChain[] m_TexBomDra2D    = null;
  private TextureChain m_TexSpiritB2D     = null;
  /// <summary>
  /// Spirit voice numbers, filled at the same index as m_ModSpiritList on the first pass of
  /// ContModSpiritLoadMain.
  /// </summary>
  private int[] m_VoiceSpiritList         = null;
  /// <summary>
  /// Row VOICE_NO holds distinct player voice numbers and row TEAM_NO holds the side of the unit
  /// that first supplied each; -1 marks an empty slot.
  /// </summary>
  private int[][] m_VoiceCharaList        = null;
  /// <summary>
  /// Rebuilt by SetEnemyVoiceList with exactly as many entries as there are distinct enemy voice
  /// numbers.
  /// </summary>
  private int[] m_VoiceEnemyList          = null;//[npc]敵兵用ボイス
  /// <summary>
  /// Distinct spirit numbers to load, with -1 for empty slots; duplicates are checked for when it
  /// is filled.
  /// </summary>
  private int[] m_ModSpiritList           = null;
  /// <summary>
  /// Spirits that came from SIDE_A units, stored at the same index as in m_ModSpiritList.
  /// </summary>
  private int[] m_TexSpiritList_A         = null;
  /// <summary>
  /// Character ids whose textures have been created, paired by index with m_TexChara2D; -1 is a
  /// free slot.
  /// </summary>
  private int[] m_TexCharaList            = null;
  /// <summary>
  /// Cursor shared by ContCharaVoicePLoad and ContCharaVoiceELoad; each resets it to 0 when it
  /// finishes, so the other always begins at its first entry.
  /// </summary>
  private int m_VoiceStep                 = 0;
  /// <summary>
  /// Resume index into m_ModSpiritList across calls of ContModSpiritLoadMain.
  /// </summary>
  private int m_ModSpiritLoadStep         = 0;
  private int m_TexSpiritLoadStep_A       = 0;
  private int m_TexSpiritLoadStep_B       = 0;
  private int m_TexCharaLoadStep          = 0;  
  /// <summary>
  /// Load progress percentage, computed from the current eLoadStep1 value at the end of each
  /// waiting pass.
  /// </summary>
  private int m_LoadCompPer               = 0;
  /// <summary>
  /// Resume index into the selected m_AssetTexList name list; it is reset to 0 once the list is
  /// done.
  /// </summary>
  private int m_TexOtherLoadStep          = 0;
  private int m_TexBomDraNo               = 0;
  /// <summary>
  /// Index of the next unit ContArenaRelease examines; its INIT_START step sets it to 0.
  /// </summary>
  private int m_ArenaModReleaseNo         = 0;

  /// <summary>
  /// Current step and requested step. Setting the request never changes the step mid-pass; the
  /// switch happens at the top of the next pass, which also resets m_CntLoadStep to -1.
  /// </summary>
  private eLoadStep1 m_LoadStep1          = eLoadStep1.INIT_START;
  private eLoadStep1 m_LoadStep1Req       = eLoadStep1.INIT_START;

  private eLoadStep2 m_LoadStep2          = eLoadStep2.INIT_START;
  private eLoadStep2 m_LoadStep2Req       = eLoadStep2.INIT_START;

  private eLoadRetryStep1 m_LoadRetryStep1    = eLoadRetryStep1.INIT_START;
  private eLoadRetryStep1 m_LoadRetryStep1Req = eLoadRetryStep1.INIT_START;

  private eLoadArenaReleaseStep m_ArenaReleaseStep = eLoadArenaReleaseStep.INIT_START;
  private eLoadArenaReleaseStep m_ArenaReleaseStepReq = eLoadArenaReleaseStep.INIT_START;

  /*==========================================================================*/
  /* Constructor                                                              */
  /*==========================================================================*/
  public BattleLoad( BattleMain main )
  {
    int a;

    // All list slots start at -1, the value the fill and skip checks below treat as empty.
    m_Main = main;
    m_TexSpirit2D    = new TextureChain[MODEL_SPIRIT_MAX];
    m_TexChara2D     = new TextureChain[TEX_CHARA_MAX];
    m_TexBomDra2D    = new TextureChain[2];
    m_VoiceSpiritList = new int[MODEL_SPIRIT_MAX];
    // Two rows, one per eVoiceListItem entry before NUM; each gets VOICE_CHARA_MAX slots below.
    m_VoiceCharaList = new int[(int)eVoiceListItem.NUM][];
    m_ModSpiritList  = new int[MODEL_SPIRIT_MAX];
    m_TexSpiritList_A = new int[MODEL_SPIRIT_MAX];
    m_TexCharaList   = new int[MODEL_SPIRIT_MAX];

    for ( a=0;a<m_VoiceSpiritList.Length;a++ )
    {
      m_VoiceSpiritList[a]   = -1;
    }

    for ( a=0;a<m_VoiceCharaList.Length;a++ )
    {
      m_VoiceCharaList[a] = new int[VOICE_CHARA_MAX];
      for( int j = 0; j < VOICE_CHARA_MAX; j++ )
      {
        m_VoiceCharaList[a][j] = -1;
        m_VoiceCharaList[a][j] = -1;
      }
    }

    for ( a=0;a<m_ModSpiritList.Length;a++ )
    {
      m_ModSpiritList[a] = -1;
    }

    for ( a=0;a<m_TexSpiritList_A.Length;a++ )
    {
      m_TexSpiritList_A[a] = -1;
    }

    for ( a=0;a<m_TexCharaList.Length;a++)
    {
      m_TexCharaList[ a ] = -1;
    }
  }

  /// <summary>
  /// Releases arena resources one step per call and returns true once, on the call that reaches
  /// END_ALL; the call after that starts over at INIT_START. Example with enemies at unit slots 3
  /// and 5 out of 6: one call for INIT_START, calls until the voice release reports done, one call
  /// releasing slot 3, one releasing slot 5, one that finds none left and requests END_ALL, then
  /// the call that returns true.
  /// </summary>
  public bool ContArenaRelease()
  {
    bool ret = false;

    Utility.AddCount( ref m_CntReleaseStep, 1 );

    if ( m_ArenaReleaseStep != m_ArenaReleaseStepReq )
    {
      m_ArenaReleaseStep = m_ArenaReleaseStepReq;
      m_CntReleaseStep = -1;
    }

    Utility.AddCount( ref m_CntLoadStep, 1 );

    switch ( m_ArenaReleaseStep )
    {
    case eLoadArenaReleaseStep.INIT_START:
      m_ArenaModReleaseNo = 0;
      m_ArenaReleaseStepReq = eLoadArenaReleaseStep.CONT_CHARA_VOICE;
      break;

    case eLoadArenaReleaseStep.CONT_CHARA_VOICE:
      if ( m_Main.Sound.ContArenaCharaVoiceRelease() )
      {
        m_ArenaReleaseStepReq = eLoadArenaReleaseStep.CONT_UNIT_MODEL;
      }
      break;

    case eLoadArenaReleaseStep.CONT_UNIT_MODEL:
      int i;
      // Scans from the resume index, skipping empty slots and SIDE_A units, and releases at most
      // one model per call.
      for ( i=m_ArenaModReleaseNo; i<m_Main.Calc.unitLength; i++ )
      {
        if ( m_Main.Calc.GetUnitInfo( i ).id == -1 ) continue;
        if ( m_Main.Calc.GetUnitInfo( i ).side == eTeamSide.SIDE_A ) continue;  //敵リリース
        m_Main.Calc.GetUnitInfo( i ).charModel.ModelRelease();
        // The resume index points past the slot just released, so the next call continues the
        // scan from the following slot.
        m_ArenaModReleaseNo = i + 1;
        break;
      }
      // Reached only when the scan ran off the end without finding a unit to release, because a
      // release breaks out with i still in range.
      if ( i  >= m_Main.Calc.unitLength )
      {
        m_ArenaReleaseStepReq = eLoadArenaReleaseStep.END_ALL;
      }
      break;

    case eLoadArenaReleaseStep.END_ALL:
      m_ArenaReleaseStepReq = eLoadArenaReleaseStep.INIT_START;
      ret = true;
      break;
    }

    return ret;
  }

  /// <summary>
  /// The array properties return the live arrays, so callers see entries that the load steps fill
  /// in later.
  /// </summary>
  public TextureChain[] TexSpirit2D
  {
    get { return m_TexSpirit2D; }
  }

  public TextureChain[] TexChara2D
  {
    get { return m_TexChara2D; }
  }

  public TextureChain[] TexBomDra2D
  {
    get { return m_TexBomDra2D; }
  }

  public TextureChain TexSpiritB2D
  {
    get { return m_TexSpiritB2D; }
  }

  public int[][] VoiceCharaList
  {
    get { return m_VoiceCharaList; }
  }
  public int[] VoiceEnemyList
  {
    get { return m_VoiceEnemyList; }
  }

  public int LoadCompPer
  {
    get { return m_LoadCompPer; }
  }

  public int[] TexSpiritList_A
  {
    get { return m_TexSpiritList_A; }
  }

  public int[] TexCharaList
  {
    get { return m_TexCharaList; }
  }

  /// <summary>
  /// Outside arena battles, ContTexBomDraLoadMain overwrites this on the first pass of its step, so
  /// a value set earlier does not carry into that load.
  /// </summary>
  public int TexBomDraNo
  {
    get{ return m_TexBomDraNo; }
    set{ m_TexBomDraNo = value; }
  }

  /*==========================================================================*/
  /* Functions                                                                */
  /*==========================================================================*/
  private void SetLoadStep1Req( eLoadStep1 step )
  {
    // Helpers use this to request CONT_ERROR; the request takes effect at the top of the next pass
    // of ContMain1 or ContArenaNext.
    m_LoadStep1Req = step;
  }

  /// <summary>
  /// Runs the full battle load and is polled each frame. It returns WAIT while a step is still
  /// working, SUCCESS after the final fade-out, or FAILED after the error fade-out. A step that
  /// finishes uses continue, so the loop applies the new request at once and tries the next step in
  /// the same call; a step that must wait breaks out of the switch, and the trailing break leaves
  /// the loop.
  /// </summary>
  public eLoadStat ContMain1()
  {
    for(;;)
    {
      if ( m_LoadStep1 != m_LoadStep1Req )
      {
        m_LoadStep1    = m_LoadStep1Req;
        m_CntLoadStep  = -1;
      }

      // After a change the counter was set to -1, so the first pass of each step sees 0, which the
      // one-time setup checks in the helpers rely on.
      Utility.AddCount( ref m_CntLoadStep, 1 );

      //メインのロード
      switch( m_LoadStep1 )
      {
      case eLoadStep1.INIT_START:
        // Enum arithmetic advances to the next declared step.
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_BGM_LOAD:
        // ContBgmLoad always returns true, so this step finishes on its first pass: it starts BGM,
        // then passes the BGM asset data numbered 2 + ComBattle.BattleBgmNo to SetDeleteData.
        if ( ContBgmLoad() )
        {
          m_Main.Sound.InitBgmStart();
          //BGM用データ削除
          AssetBundleData.SetDeleteData( AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.BGM_DATA, ( 2 + ComBattle.BattleBgmNo ) ), false );
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_PARAM_LOAD:
        // If the parameters were already loaded the step is skipped; otherwise ContParamDataLoad
        // is polled until it reports 100 or more.
        if ( ComLoad.ParamDataLoadFg )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        else if ( 100 <= ComLoad.ContParamDataLoad() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_DATA_INIT:
        // The voice lists are built right after Calc.InitFunc, from Calc's unit and player data.
        m_Main.Calc.InitFunc();
        SetCharaVoiceList();
        SetEnemyVoiceList();
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_WEAPON_ANIME_LOAD:
        if ( ContWeaponAnimeLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_UNIT_MODEL_LOAD:
        // Type 2 matches neither side filter in ContModUnitLoadMain, so models for every occupied
        // unit slot are loaded.
        if ( ContModUnitLoadMain( 2 ) )
        {
          // BgEffectSetting runs here and runs again inside ContModBgLoadMain when not in low
          // texture mode.
          m_Main.Calc.BgEffectSetting();
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_EFFECT_LAOD:
        if ( ContEffectLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_BG_MODEL_LOAD:
        if ( ContModBgLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_OTHER_MODEL_LOAD:
        if ( ContModOtherLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_SPIRIT_LOAD:
        if ( ContModSpiritLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_SE_LOAD:
        if ( ContSeLoad() )
        {
          // ContSeLoad reports done at once in low texture mode or when SE or device volume is
          // zero. After that, a zero voice or device volume leads to SetDeleteAll(false) before
          // the step moves on.
          if ( ComOption.GetVolVoicePer() <= 0.0f || ( UtilOs.GetSoundVolume() <= 0.0f ) )
          {
            AssetBundleData.SetDeleteAll( false );
          }
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_TEX_BOMDRA_LOAD:
        if( ContTexBomDraLoadMain() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_CHARA_VOICE_P_LOAD:
        if ( ContCharaVoicePLoad() )
        {
          m_LoadStep1Req = eLoadStep1.CONT_CHARA_VOICE_E_LOAD;
          continue;
        }
        break;

      case eLoadStep1.CONT_CHARA_VOICE_E_LOAD:
        if ( ContCharaVoiceELoad() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_CHARA_VOICE_INIT:
        // Uses continue even when InitCharaVoiceStart has not finished, so the loop polls it again
        // within the same call instead of returning WAIT.
        if( m_Main.Sound.InitCharaVoiceStart() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
        }
        continue;

      case eLoadStep1.CONT_TEX_OTHER_LOAD:
        if ( ContTexOtherLoad( 0 ) )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_TUTO_LOAD:
        if( ContTutoLoad() )
        {
          // The 2D display is initialised only after the tutorial step, on the same pass that
          // leaves it.
          m_Main.Disp2D.ContInitStart( m_Main.Calc );
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.END_ALL:
          // The first pass of END_ALL starts the fade-out. Later calls wait on ChkFadeOut, then
          // collect garbage, mark the load complete and rearm INIT_START so the next load starts
          // from the beginning.
          if ( m_CntLoadStep == 0 )
          {
          Fader.StartFadeOut();
          }
        if( Fader.ChkFadeOut() )
        {
          UnityTool.GC_Collect( this.GetType().FullName );
          m_Main.Calc.GameState = BattleCalc.EStateType.LOAD_COMP;
          m_LoadStep1Req = eLoadStep1.INIT_START;
          return eLoadStat.SUCCESS;
        }
        break;

      case eLoadStep1.CONT_ERROR:
          // Same fade-out wait as END_ALL, but GameState is left unchanged and FAILED is returned.
          if ( m_CntLoadStep == 0 )
          {
          Fader.StartFadeOut();
          }
        if( Fader.ChkFadeOut() )
        {
          UnityTool.GC_Collect( this.GetType().FullName );
          m_LoadStep1Req = eLoadStep1.INIT_START;
          return eLoadStat.FAILED;
        }
        break;
      }

      break;
    }

    // Reached only when returning WAIT. With NUM at 16, waiting in CONT_SE_LOAD (10) gives 10 *
    // 100 / 16 = 62 after integer division.
    m_LoadCompPer = ( ( int )m_LoadStep1 * 100 ) / ( int )eLoadStep1.NUM;

    // Requests the loading indicator on every waiting pass.
    ComDispIcon.Instance.SetDispLoadingReq();
  
    return eLoadStat.WAIT;
  }

  /// <summary>
  /// A shorter sequence with its own step fields that shares m_CntLoadStep with the eLoadStep1
  /// machines. It runs one step per call with no inner loop, so each advance costs a call. The
  /// order is INIT_START, then CONT_UNIT_MODEL_LOAD (which loads nothing and just advances), the
  /// player and enemy voice loads, voice init, and END_ALL. At END_ALL it returns true on every
  /// later call, because its request is never rearmed.
  /// </summary>
  public bool ContMain2()
  {
    if ( m_LoadStep2 != m_LoadStep2Req )
    {
      m_LoadStep2    = m_LoadStep2Req;
      m_CntLoadStep  = -1;
    }

    Utility.AddCount( ref m_CntLoadStep, 1 );

    //メインのロード
    switch( m_LoadStep2 )
    {
    case eLoadStep2.INIT_START:
      m_LoadStep2Req = m_LoadStep2 + 1;
      break;

    case eLoadStep2.CONT_UNIT_MODEL_LOAD:
      m_LoadStep2Req = m_LoadStep2 + 1;
      break;

    case eLoadStep2.CONT_SPIRIT_LOAD:
      if ( ContModSpiritLoadMain() )
      {
        m_LoadStep2Req = m_LoadStep2 + 1;
      }
      break;

    case eLoadStep2.CONT_CHARA_VOICE_P_LOAD:
      if ( ContCharaVoicePLoad() )
      {
        m_LoadStep2Req = m_LoadStep2 + 1;
      }
      break;

    case eLoadStep2.CONT_CHARA_VOICE_E_LOAD:
      if ( ContCharaVoiceELoad() )
      {
        m_LoadStep2Req = m_LoadStep2 + 1;
      }
      break;

    case eLoadStep2.CONT_CHARA_VOICE_INIT:
      if( m_Main.Sound.InitCharaVoiceStart() )
      {
        m_LoadStep2Req = m_LoadStep2 + 1;
      }
      break;

    case eLoadStep2.END_ALL:
      return true;
    }
  
    return false;
  }

  //次のアリーナ
  public eLoadStat ContArenaNext()
  {
    // Reloads for the next arena fight on the same eLoadStep1 fields as ContMain1. Most steps just
    // advance; the ones that do work are parameters, data init (player voice list only, so the
    // enemy list is kept), non-SIDE_A unit models, sound effects, player voices and voice init.
    // After CONT_TEX_BOMDRA_LOAD it jumps to the player voice step, skips the enemy voices, and
    // goes to CONT_TEX_OTHER_LOAD once voice init reports done.
    while( true )
    {
      if ( m_LoadStep1 != m_LoadStep1Req )
      {
        m_LoadStep1    = m_LoadStep1Req;
        m_CntLoadStep  = -1;
      }

      Utility.AddCount( ref m_CntLoadStep, 1 );

      //メインのロード
      switch( m_LoadStep1 )
      {
      case eLoadStep1.INIT_START:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_BGM_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_PARAM_LOAD:
        if ( ComLoad.ParamDataLoadFg )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        else if ( 100 <= ComLoad.ContParamDataLoad() )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_DATA_INIT:
        m_Main.Calc.InitFunc();
        SetCharaVoiceList();
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_WEAPON_ANIME_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_UNIT_MODEL_LOAD:
        // Type 1 skips SIDE_A units, so only the opponents' models load; unlike ContMain1,
        // BgEffectSetting is not called afterwards.
        if ( ContModUnitLoadMain( 1 ) )
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_EFFECT_LAOD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_BG_MODEL_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_OTHER_MODEL_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_SPIRIT_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_SE_LOAD:
        if ( ContSeLoad() )
        {
          if ( ComOption.GetVolVoicePer() <= 0.0f || ( UtilOs.GetSoundVolume() <= 0.0f ) )
          {
            AssetBundleData.SetDeleteAll( false );
          }
          m_LoadStep1Req = m_LoadStep1 + 1;
          continue;
        }
        break;

      case eLoadStep1.CONT_TEX_BOMDRA_LOAD:
        m_LoadStep1Req = eLoadStep1.CONT_CHARA_VOICE_P_LOAD;
        continue;

      case eLoadStep1.CONT_CHARA_VOICE_P_LOAD:
        if ( ContCharaVoicePLoad() )
        {
          m_LoadStep1Req = eLoadStep1.CONT_CHARA_VOICE_E_LOAD;
          continue;
        }
        break;

      case eLoadStep1.CONT_CHARA_VOICE_E_LOAD:
        //敵はここでInitせずに
        m_LoadStep1Req = eLoadStep1.CONT_CHARA_VOICE_INIT;
        continue;

      case eLoadStep1.CONT_CHARA_VOICE_INIT:
        // As in ContMain1, continue keeps polling InitCharaVoiceStart within this call until it
        // reports true.
        if( m_Main.Sound.InitCharaVoiceStart() )
        {
          m_LoadStep1Req = eLoadStep1.CONT_TEX_OTHER_LOAD;
        }
        continue;

      case eLoadStep1.CONT_TEX_OTHER_LOAD:
        m_LoadStep1Req = m_LoadStep1 + 1;
        continue;

      case eLoadStep1.CONT_TUTO_LOAD:
        {
          m_LoadStep1Req = m_LoadStep1 + 1;
        }
        continue;

      case eLoadStep1.END_ALL:
        if ( m_CntLoadStep == 0 )
        {
          Fader.StartFadeOut();
        }
        if( Fader.ChkFadeOut() )
        {
          UnityTool.GC_Collect( this.GetType().FullName );
          m_Main.Calc.GameState = BattleCalc.EStateType.LOAD_COMP;
          m_LoadStep1Req = eLoadStep1.INIT_START;
          return eLoadStat.SUCCESS;
        }
        break;

      case eLoadStep1.CONT_ERROR:
        if ( m_CntLoadStep == 0 )
        {
          Fader.StartFadeOut();
        }
        if( Fader.ChkFadeOut() )
        {
          m_LoadStep1Req = eLoadStep1.INIT_START;
          UnityTool.GC_Collect( this.GetType().FullName );
          return eLoadStat.FAILED;
        }
        break;
      }

      break;
    }

    m_LoadCompPer = ( ( int )m_LoadStep1 * 100 ) / ( int )eLoadStep1.NUM;

    ComDispIcon.Instance.SetDispLoadingReq();

    return eLoadStat.WAIT;
  }

  /// <summary>
  /// Always reports done, so CONT_BGM_LOAD finishes on its first pass.
  /// </summary>
  private bool ContBgmLoad()
  {
    return true;
  }

  /// <summary>
  /// Loads the common SE bundle. Result 1 starts common SE and finishes, 2 finishes without
  /// starting it, and any other result, including 3, keeps waiting.
  /// </summary>
  private bool ContSeLoad()
  {
    if(ComUpdate.Instance.LowTextureFg) { return true; }
    if ( ComOption.GetVolSePer() <= 0.0f || ( UtilOs.GetSoundVolume() <= 0.0f ) ) { return true; }

    int com_se = 0;
    if ( ComUpdate.Instance.LowTextureFg ) { com_se += 1; }
    switch( AssetBundleData.ContReadReq( AssetBundleDef.eKind.SE_DATA, com_se ) )
    {
    case 1:
      m_Main.Sound.InitCommonSeStart();
      return true;
    case 2:
      //dummy
      return true;
    }

    return false;
  }

  /// <summary>
  /// Skipped when ComBattle.MotionLoadFg is set. Otherwise it reads the MOD_ANIME bundle, number 1
  /// in low texture mode and 0 otherwise, finishing on 1 and requesting CONT_ERROR on 2 or 3.
  /// </summary>
  private bool ContWeaponAnimeLoadMain()
  {
    int com_data = 0;
    //データ削除は100%じゃないとだめ！！
    if(ComBattle.MotionLoadFg)
    { 
      return true;
    }

    if ( ComUpdate.Instance.LowTextureFg ) { com_data = 1; }
    switch( AssetBundleData.ContReadReq( AssetBundleDef.eKind.MOD_ANIME, com_data, true ) )
    {
    case 1:
      return true;
    case 2:
    case 3:
      SetLoadStep1Req( eLoadStep1.CONT_ERROR );
      return false;
    }

    return false;
  }

  /// <summary>
  /// Walks row VOICE_NO of m_VoiceCharaList with m_VoiceStep, skipping empty slots and numbers
  /// under 3000. For each remaining entry it reads the bundle named cv plus the number padded to
  /// four digits, so 3012 gives cv3012. Every result code advances the cursor, failures included,
  /// so a missing file does not stop the load. After a read finishes the method still returns
  /// false, so the next entry is requested on the next call.
  /// </summary>
  private bool ContCharaVoicePLoad()
  {
    //ボイスロード除外条件である音なしでなければ処理継続
    while ( true )
    {
      // Finishing resets m_VoiceStep to 0 so that ContCharaVoiceELoad starts from its first entry;
      // muting or low texture mode ends the step at once, wherever the cursor is.
      if ( ComOption.GetVolVoicePer() <= 0.0f || ( UtilOs.GetSoundVolume() <= 0.0f ) || ComUpdate.Instance.LowTextureFg || m_VoiceStep >= VOICE_CHARA_MAX )
      {
        m_VoiceStep = 0;
        return true;
      }

      if ( m_VoiceCharaList[ ( int )eVoiceListItem.VOICE_NO ][ m_VoiceStep ] < 0 )
      {
        m_VoiceStep++;
        continue;
      }

      if ( m_VoiceCharaList[ ( int )eVoiceListItem.VOICE_NO ][ m_VoiceStep ] < 3000 )//[npc]敵アセットはcv不可
      {
        m_VoiceStep++;
        continue;
      }

      int voice_id = m_VoiceCharaList[ ( int )eVoiceListItem.VOICE_NO ][ m_VoiceStep ];
      string fileName = "cv" + voice_id.ToString( "d4" );
      switch( AssetBundleData.ContReadReq( fileName, false ) )
      {
      case 1:
        m_VoiceStep++;
        break;
      case 2:
      case 3:
        m_VoiceStep++;
        break;
      default:
        //wait
        break;
      }

      break;
    }

    return false;
  }

  /// <summary>
  /// The same cursor walk over m_VoiceEnemyList, skipping values of 0 or less and reading en plus a
  /// three-digit number, so 7 gives en007. A null list counts as done.
  /// </summary>
  private bool ContCharaVoiceELoad()
  {
    //ボイスロード除外条件である音なしでなければ処理継続
    while ( true )
    {
      if ( ComOption.GetVolVoicePer() <= 0.0f || ( UtilOs.GetSoundVolume() <= 0.0f ) || ComUpdate.Instance.LowTextureFg || m_VoiceEnemyList == null || m_VoiceStep >= m_VoiceEnemyList.Length ) 
      {
        m_VoiceStep = 0;
        return true;
      }
      if ( m_VoiceEnemyList[ m_VoiceStep ] <= 0 )
      {
        m_VoiceStep++;
        continue;
      }

      int voice_id = m_VoiceEnemyList[ m_VoiceStep ];
      string fileName = "en" + voice_id.ToString( "d3" );
      switch( AssetBundleData.ContReadReq( fileName, false ) )
      {
      case 1:
        m_VoiceStep++;
        break;
      case 2:
      case 3:
        m_VoiceStep++;
        break;
      default:
        //wait
        break;
      }

      break;
    }

    return false;
  }

  /// <summary>
  /// Rebuilds the player voice table. It clears both rows, then, for each occupied unit that is not
  /// an enemy kind (PIRATES counts as a player here), adds the character's VOICE_NO once, together
  /// with that unit's side. Example: voices 3001, 3001, 3005 give row VOICE_NO [3001, 3005, -1,
  /// ...], and row TEAM_NO holds the sides of the first and third qualifying units. Negative voice
  /// numbers are skipped; idx counts only distinct entries, and each row holds VOICE_CHARA_MAX of
  /// them.
  /// </summary>
  private void SetCharaVoiceList()
  {
    for(int i=0;i<m_VoiceCharaList.Length;i++)
    { 
      for(int j=0;j<VOICE_CHARA_MAX;j++)
      { 
        m_VoiceCharaList[i][j] = -1;
        m_VoiceCharaList[i][j] = -1;
      }
    }

    int idx = 0, voice, side;

    for ( int i=0; i<m_Main.Calc.unitLength; i++ )
    {
      BattleUnitInfo info = m_Main.Calc.GetUnitInfo( i );
      if ( info.id == -1 )    continue;
      if ( m_Main.Calc.GetPlayerData( i ).charaKind >= ECharaKind.ENEMY_START && m_Main.Calc.GetPlayerData( i ).charaKind != ECharaKind.PIRATES ) continue;

      int charid = m_Main.Calc.GetPlayerData(i).charId;
      voice = ParamCommon.GetCharaFromCharaId( charid ).GetParam( ParamChara.VOICE_NO );
      side = (int)info.side;

      if ( voice < 0 )      continue;

      int j;
      // The duplicate check runs against row 0, the VOICE_NO row; j reaching VOICE_CHARA_MAX means
      // the voice is new.
      for ( j=0; j<VOICE_CHARA_MAX; j++)
      {
        if ( m_VoiceCharaList[ 0 ][ j ] == voice ) break;
      }
      
      if ( j >= VOICE_CHARA_MAX )
      {
        m_VoiceCharaList[ ( int )eVoiceListItem.VOICE_NO ][ idx ] = voice;
        m_VoiceCharaList[ ( int )eVoiceListItem.TEAM_NO ][ idx ] = side;

        idx++;
      }
    }
  } 

  /// <summary>
  /// 敵のボイスIDリスト決め
  /// アセットロードでは『
  /// 1.敵を総当たり
  /// 2.担当キャラIDの敵ボイスIDで敵アセット決定
  /// </summary>
  /// <returns></returns>
  private void SetEnemyVoiceList()
  {
    //敵の数で配列確保
    int unitAllNum = 0;
    // The first pass counts enemy-kind units, the complement of the player filter in
    // SetCharaVoiceList, only to size the work array, since there cannot be more distinct voices
    // than units.
    for ( int i = 0; i < m_Main.Calc.unitLength; i++ )
    {
      if ( m_Main.Calc.GetUnitInfo( i ).id == -1 )    continue;
      if ( m_Main.Calc.GetPlayerData( i ).charaKind < ECharaKind.ENEMY_START || m_Main.Calc.GetPlayerData( i ).charaKind == ECharaKind.PIRATES ) continue;
      unitAllNum++;
    }

    // With no enemies, the previous m_VoiceEnemyList, which may be null or from an earlier call,
    // is kept.
    if ( unitAllNum == 0 ) return;

    int[] workidList = new int[ unitAllNum ];
    //領域確保
    for( int i = 0; i < workidList.Length; ++i )
      workidList[ i ] = -1;

    int id, enemyType;

    int y = 0, nId = 0;
    // The second pass keeps each positive VOICE_NO once, in first-seen order, and nId counts them.
    // Example: enemy voices 5, 5, 0, 8 size the work array at 4 and leave [5, 8, -1, -1] with nId
    // 2, which is copied into a new two-entry m_VoiceEnemyList.
    for ( int i = 0; i < m_Main.Calc.unitLength; i++ )
    {
      if ( m_Main.Calc.GetUnitInfo( i ).id == -1 )    continue;
      if ( m_Main.Calc.GetPlayerData( i ).charaKind < ECharaKind.ENEMY_START || m_Main.Calc.GetPlayerData( i ).charaKind == ECharaKind.PIRATES ) continue;

      id  = m_Main.Calc.GetPlayerData( i ).charId;
      enemyType = ParamCommon.GetCharaFromCharaId( id ).GetParam( ParamChara.VOICE_NO );
      if ( enemyType <= 0 )    continue;

      for( y = 0; y < nId; ++y )
      {
        if ( workidList[ y ] == enemyType ) break;
      }

      if ( y >= nId )
      {
        workidList[ nId ] = enemyType;
        nId++;
      }
    }

    if(m_VoiceEnemyList != null)
    {
      m_VoiceEnemyList = null;
    }

    //最終的な取得数によって再度配列確保して格納
    m_VoiceEnemyList = new int[ nId ];

    for( y = 0; y < nId; ++y)
    {
      m_VoiceEnemyList[ y ] = workidList[ y ];
    }

  }
  
  //----------------------------------------
  // メインのキャラのアセットを読み込む
  //----------------------------------------
  private bool ContModSpiritLoadMain()
  {
    // On the step's first pass, builds the distinct spirit list from each occupied unit's weapon
    // SPIRIT_NO and resets the three resume indexes; later calls only continue the reads. In UNION
    // battles only the local user's units count. Otherwise every side 0 unit counts, plus each
    // opponent whose player data, looked up by the unit's id, has readerFlag set.
    if ( m_CntLoadStep == 0 )
    { 
      int idx = 0, spirit;
      for ( int ct = 0; ct < m_Main.Calc.unitLength; ct++ )
      {
        BattleUnitInfo info = m_Main.Calc.GetUnitInfo( ct );
        if ( info.id == -1 )    continue;

        //精霊
        spirit   =  ParamCommon.GetWeapon( m_Main.Calc.GetPlayerData(ct).weaponId ).GetParam( ParamWeapon.SPIRIT_NO );
        if ( spirit <= 0 )  continue;

        //精霊用味方読み込み判定
        bool readMod = false;
        if ( m_Main.Calc.btlMain.GetBattleType() == BattleMain.eBattleType.UNION )
        {
          //ユニオンは自分だけ
          if ( info.userId == ComUser.UserId ) readMod = true;
        }
        else
        {
          if ( info.side == 0 )
          {
            //ネットバトルは味方は全部
            readMod = true;
          }
          else
          {
            //敵は救援者
            PlayerDataInfo plinfo = m_Main.Calc.GetPlayerData( info.id );
            if ( plinfo.readerFlag ) readMod = true;
          }
        }

        if ( readMod )
        {
          //どうぐ精霊モデルロード
          int tmp;

          for ( tmp = 0; tmp < m_ModSpiritList.Length; tmp++ )
          {
            if ( m_ModSpiritList[ tmp ] == spirit ) break;
          }
          // A new spirit goes to slot idx together with the spirit's VOICE_NO, and also into
          // m_TexSpiritList_A when the unit is SIDE_A. idx counts distinct spirits, and the lists
          // hold MODEL_SPIRIT_MAX of them.
          if ( tmp >= m_ModSpiritList.Length )
          {
            m_ModSpiritList[ idx ] = spirit;
            m_VoiceSpiritList[ idx ] = ParamCommon.GetSpirit( spirit ).GetParam( ParamSpirit.VOICE_NO );
            if ( info.side == eTeamSide.SIDE_A )
            {
              m_TexSpiritList_A[ idx ] = spirit;
            }
            idx++;
          }
        }
      }
      m_ModSpiritLoadStep   = 0;
      m_TexSpiritLoadStep_A = 0;
      m_TexSpiritLoadStep_B = 0;
    }

    while( true )
    {
      // When every slot has been handled, passes per-unit arrays to DirCont: SIDE_A units get
      // their weapon's SPIRIT_NO and their unitPos, and all others keep -1.
      if ( m_ModSpiritLoadStep >= m_ModSpiritList.Length )
      {
        int[] equipActionType = new int[ m_Main.Calc.unitLength ];
        int[] equipActionPos = new int[ m_Main.Calc.unitLength ];
        for ( int i = 0; i < m_Main.Calc.unitLength; i++ )
        {
          equipActionType[ i ] = -1;
          equipActionPos[ i ] = -1;
          BattleUnitInfo unitInfo = m_Main.Calc.GetUnitInfo( i );
          PlayerDataInfo playerInfo = m_Main.Calc.GetPlayerData( i );
          if ( unitInfo != null )
          {
            if ( unitInfo.side == eTeamSide.SIDE_A )
            {
              equipActionType[ i ] =  ParamCommon.GetWeapon( m_Main.Calc.GetPlayerData(i).weaponId ).GetParam( ParamWeapon.SPIRIT_NO );
              equipActionPos[ i ] = playerInfo.unitPos;
            }
          }
        }
        m_Main.Calc.DirCont.ContLoadModelSpiritAll( equipActionType, equipActionPos );

        return true;
      }

      // Slots holding 0 or less are skipped without a read.
      if ( m_ModSpiritList[ m_ModSpiritLoadStep ] <= 0 )
      {
        m_ModSpiritLoadStep++;
        continue;
      }

      int ret = ComResources.ContReadModelSpiritReq( m_ModSpiritList[ m_ModSpiritLoadStep ] );
      // Result 1 also loads the spirit's voice, while 2 or 3 only advance the index. Both continue
      // in the same call, so only a pending read makes the method wait.
      switch( ret )
      {
      case 1:
        if ( UtilOs.GetSoundVolume() >= 0.0f )
        {
          ComVoice.ContAssetSpiritVoiceLoad2( m_ModSpiritList[ m_ModSpiritLoadStep ] );
        }
        m_ModSpiritLoadStep++;
        continue;
      case 2:
      case 3:
        m_ModSpiritLoadStep++;
        continue;
      default:
        //wait
        break;
      }

      break;
    }

    return false;
  }

  /// <summary>
  /// Arena battles skip this step. Otherwise the first pass converts ComBattle.BomdraSkillId to a
  /// texture number, and the TEX_BOMDRA bundle with that number is polled. Once it is read, texture
  /// A and texture B of that number become slots 0 and 1 of m_TexBomDra2D. Results 2 or 3 request
  /// CONT_ERROR.
  /// </summary>
  private bool ContTexBomDraLoadMain()
  {
    if ( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
    {
      return true;
    }
    AssetBundleDef.eKind kind = AssetBundleDef.eKind.TEX_BOMDRA;
    if ( m_CntLoadStep == 0 )
    { 
      m_TexBomDraNo = ParamCommon.ConvBomDraSkillToBomDraTexNo( ComBattle.BomdraSkillId );
    }

    int ret = AssetBundleData.ContReadReq( kind, m_TexBomDraNo );
    switch( ret )
    {
    case 1:
      string basename;

      basename = ParamCommon.GetBomDraTexAFileName( m_TexBomDraNo );
      m_TexBomDra2D[ 0 ] = TextureChain.CreateTextureChain( AssetBundleData.InitData( basename, kind, m_TexBomDraNo ) );

      basename = ParamCommon.GetBomDraTexBFileName( m_TexBomDraNo );
      m_TexBomDra2D[ 1 ] = TextureChain.CreateTextureChain( AssetBundleData.InitData( basename, kind, m_TexBomDraNo ) );

      return true;
    case 2:
    case 3:
      SetLoadStep1Req( eLoadStep1.CONT_ERROR );
      return false;
    }

    return false;
  }

  /// <summary>
  /// Creates the texture A chain for the character at unit slot pos, once per character id. If the
  /// id is not yet in m_TexCharaList, it takes the first -1 slot, and the same index of
  /// m_TexChara2D gets the chain built from soldier bundle entry unitModelList[pos, 0]. Empty
  /// units, ids of 0 or less and a full list leave everything unchanged.
  /// </summary>
  private void ContTexCharaLoadMain2( int pos )
  {
    BattleUnitInfo info = m_Main.Calc.GetUnitInfo( pos );
    string fileName;

    if ( info.id == -1 )    return;

    int charid = m_Main.Calc.GetPlayerData( pos ).charId;
    if ( charid <= 0 ) return;

    int tmp;
    for ( tmp = 0; tmp < m_TexCharaList.Length; tmp++ )
    {
      if ( m_TexCharaList[ tmp ] == charid ) break;
    }
    if ( tmp >= m_TexCharaList.Length )
    {
      for ( int ii = 0; ii < m_TexCharaList.Length; ii++ )
      {
        if ( m_TexCharaList[ ii ] < 0 )
        {
          m_TexCharaList[ ii ] = charid;
          int index = m_Main.Calc.BattleData.unitModelList[ pos, 0 ];
          fileName = ParamCommon.GetCharaFromDataNo( m_TexCharaList[ ii ] ).GetResourceTextureAFileName();
          m_TexChara2D[ ii ] = TextureChain.CreateTextureChain( AssetBundleData.InitData( fileName, ComResources.GetSoldierAssetBundleKind(), index ) );
          break;
        }
      }
    }
  }

  /// <summary>
  /// Type 1 loads only units not on SIDE_A, type 0 only units not on SIDE_B, and any other value
  /// every occupied unit. Each call restarts the scan at unit 0 and stops at the first WAIT. So
  /// LoadCharaModel is asked again about units already done, and the scan gets past them only when
  /// they report SUCCESS. The duplicate check in ContTexCharaLoadMain2 keeps those repeated
  /// successes from adding textures twice. FAILED requests CONT_ERROR.
  /// </summary>
  private bool ContModUnitLoadMain( int type )
  {
    for ( int ct = 0; ct < m_Main.Calc.unitLength; ct++ )
    {
      if ( m_Main.Calc.GetUnitInfo( ct ).id == -1 ) continue;
      if ( type == 1 ) //味方以外
      {
        if ( m_Main.Calc.GetUnitInfo( ct ).side == eTeamSide.SIDE_A ) continue;
      }
      if ( type == 0 ) //味方のみ
      {
        if ( m_Main.Calc.GetUnitInfo( ct ).side == eTeamSide.SIDE_B ) continue;
      }
      switch( m_Main.Calc.BattleData.LoadCharaModel( ct ) )
      {
      case eLoadStat.SUCCESS:
        if ( m_Main.Calc.GetUnitInfo( ct ).side == eTeamSide.SIDE_A )
        {
          ContTexCharaLoadMain2( ct );
        }
        break;

      case eLoadStat.FAILED:
        SetLoadStep1Req( eLoadStep1.CONT_ERROR );
        return false;

      case eLoadStat.WAIT:
        return false;
      }

    }

    return true;
  }

  /// <summary>
  /// Low texture mode skips effects. Otherwise EFFECT bundle 0 is polled, finishing on 1 and
  /// requesting CONT_ERROR on 2 or 3.
  /// </summary>
  private bool ContEffectLoadMain()
  {
    if ( ComUpdate.Instance.LowTextureFg )
    { 
      return true;
    }
    int ret = AssetBundleData.ContReadReq( AssetBundleDef.eKind.EFFECT, 0 );

    switch( ret )
    {
    case 1:
      return true;
    case 2:
    case 3:
      SetLoadStep1Req( eLoadStep1.CONT_ERROR );
      return false;
    }

    return false;
  }

  /// <summary>
  /// Polls LoadBgModel until it returns true. Then, outside low texture mode, it loads effects and
  /// reruns BgEffectSetting in the same call.
  /// </summary>
  private bool ContModBgLoadMain()
  {
    if(!m_Main.Calc.BattleData.LoadBgModel())
    {
      return false;
    }

    if ( ComUpdate.Instance.LowTextureFg ) { return true; }

    //エフェクトロード
    m_Main.Calc.ContEffectLoad();

    m_Main.Calc.BgEffectSetting();

    return true;
  }

  /// <summary>
  /// Every branch leaves evileyeFg false, so LoadOtherModel receives false whatever corpsFlag
  /// holds; the step waits until it returns true.
  /// </summary>
  private bool ContModOtherLoadMain()
  {
    bool evileyeFg = false;
    if ( m_Main.Calc.corpsFlag > 0 )
    {
      if ( m_Main.Calc.corpsFlag < 7 )
      { 
        evileyeFg = false;
      }
    }

    if(!m_Main.Calc.BattleData.LoadOtherModel( evileyeFg ))
    {
      return false;
    }

    return true;
  }

  /*======================================================================*/
  /**
   * テクスチャロード
   * @param type 読み込むテクスチャリストの番号
   */
  /*======================================================================*/
  public bool ContTexOtherLoad( int type )
  {
    // Reads each name of the selected list in order, moving to the next name in the same call when
    // a read finishes; results 2 or 3 request CONT_ERROR. On completion the cursor is reset, so
    // the next call with any type starts from the first name.
    int ret;
    int resNo = 0;
    if ( ComUpdate.Instance.LowTextureFg )
    {
      resNo = 1;
    }
    while(true)
    {
      // Index 1 of the first dimension is the low texture list; type picks a list within it, e.g.
      // type 0 reads bundle tx300 in normal mode, and battle_pack through battle_2_pack by resource
      // name in low texture mode.
      if ( m_AssetTexList[resNo][type].Length <= m_TexOtherLoadStep )
      {
        m_TexOtherLoadStep = 0;
        return true;
      }
      if ( ComUpdate.Instance.LowTextureFg )
      {
        ret = AssetBundleData.ContReadResourceNameReq( m_AssetTexList[resNo][type][m_TexOtherLoadStep], false, true );
      }
      else
      {
        ret = AssetBundleData.ContReadReq( m_AssetTexList[resNo][type][m_TexOtherLoadStep] );
      }
      switch( ret )
      {
        case 1:
          break;

        case 2:
        case 3:
          SetLoadStep1Req( eLoadStep1.CONT_ERROR );
          return false;

        default:
          //wait
          return false;
      }

      m_TexOtherLoadStep++;
    }
  }

  /// <summary>
  /// チュートリアルのロード
  /// </summary>
  /// <returns></returns>
  public bool ContTutoLoad()
  {
    if(!ComBattle.TutoBattleFg)
    {
      return true;
    }

    //ロード中
    if ( m_CntLoadStep == 0 )
    { 
      // On the step's first pass the drama manager is reset and the method always waits one call,
      // even if ComDrama would already report its init finished; after that it waits on
      // ComDrama.IsInitEnd.
      ComUpdate.Instance.ResetDramaManager( true );
      return false;
    }

    if(ComDrama.IsInitEnd())
    { 
      return true;
    }

    return false;
  }
}//public class BattleLoad
