/*
 * Runs the 2D battle HUD for one battle. It builds layouts, buttons, texts and sprite animations
 * once, then each frame turns battle calculation state and the static BattleDispState into panel,
 * skill, cost, timer and logo updates. ContInitStart prepares a battle and does its heavy loading
 * only on the first call, ContMain is the per-frame entry, and ContChangeScene tears everything
 * down. ContMain dispatches on the main step and game state, and only the start and update states
 * run ContBattleMain, which updates panels, reads input through UICManager callbacks and draws the
 * layouts. Button handlers do not act on the battle directly: they set request flags in
 * BattleDispState or fields that the battle reads back, such as ChkScaleUpReq and GetCameraPosPer.
 */
using System;
using UnityEngine;

public class BattleDisp2DMain
{
    private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;

    public enum eUnitStatus
    {
        NONE,
        RECOVER,
        NUM
    }

    /// <summary>
    /// Indexes m_ViewButton and m_BaseUic. SKILL1 reuses MAIN_NUM's value of 6, so the three skill
    /// buttons take slots 6 to 8 right after the main-layout buttons, ESCAPE takes 9, and NUM gives
    /// 10 slots.
    /// </summary>
    public enum eViewButton
    {
        PLAYER_SKILL,
        SCALE_UP,
        SCALE_UP2,
        SCALE_UP3,
        MENU,
        AUTOBATTLE,
        MAIN_NUM,

        SKILL1 = MAIN_NUM,
        SKILL2,
        SKILL3,
        ESCAPE,
        NUM
    }

    /// <summary>
    /// Indexes m_SpAnime, m_ViewSwf, logo_anm and logo_layer. Entries below NUM (19) are logo and
    /// cut-in sprites registered with Render2DManager under the names "logo0" to "logo18".
    /// SCALE_EFF1 restarts at 19, and the entries from there up to ALL_NUM (25) are attached to
    /// SwfViews in the main layout instead.
    /// </summary>
    public enum eAnimView
    {
        LOGO_START,
        LOGO_WIN,
        LOGO_LOSE,
        LOGO_WARNING,
        LOGO_TIMEUP,
        LOGO_RAID1,
        LOGO_RAID2,
        LOGO_RARE_RAID1,
        LOGO_RARE_RAID2,
        LOGO_BOSS,

        CUTIN_AIGIS1,
        CUTIN_AIGIS2,
        CUTIN_AIGIS_A,
        CUTIN_AIGIS_B,
        CUTIN_AIGIS_C,

        CUTIN_BOM1,
        CUTIN_BOM2,
        CUTIN_BOM3,

        CUTIN_SKILNAMEEF1,

        NUM,

        SCALE_EFF1 = NUM,
        SCALE_EFF2,

        BONUS_BLUE,
        BONUS_RED,
        BONUS_GREEN,
        BONUS_RAID,

        ALL_NUM
    }

    public enum eInputLimit
    {
        NONE,
        INPUT_OFF,
        DISP_OFF,
        NUM
    }

    public enum eInputItem
    {
        SUB_UNIT,
        ACT_SKILL,
        RANE,
        PLAY_BUTTON,
        NUM
    }

    /// <summary>
    /// Slots of m_ViewText. The first two come from the skill logo layout, BONUS_RAID from the main
    /// layout and CORPS_TIME from the corps time layout; all are bound in InitFlashData.
    /// </summary>
    private enum eViewText
    {
        SKILL_NAME,
        SKILL_PARAM,

        CORPS_TIME,

        BONUS_RAID,

        NUM
    }

    /// <summary>
    /// Column index of m_ViewTextSkill, with one row per skill panel; the order matches the
    /// skill_text id list in InitFlashData.
    /// </summary>
    private enum eViewTextSkill
    {
        NAME,
        LEVEL,
        COST,
        NUM
    }

    /// <summary>
    /// Only BASE is read, as the index into number_1 that picks the digit sprite prefix.
    /// </summary>
    private enum eViewImageUnitIcon
    {
        BASE,
        WEAPON,
        NUM
    }

    private enum eLayoutSkillLogoAnime
    {
        MAIN,
        OFF,
        ON,
        NUM
    }

    /// <summary>
    /// State of the control panel open animation. ContOtherDataUpdate moves m_LayoutSkillSetAnime
    /// to the requested value and plays the matching on or off animation.
    /// </summary>
    public enum eLayoutSkillSetAnime
    {
        MAIN,
        OFF,
        ON,
        NUM
    }

    public enum ePlayerSkillStat
    {
        NONE,
        USABLE,
        UNAVAILABLE,
        NUM
    }

    /// <summary>
    /// Slot layout of m_SpiritVoice, a single pending voice request: spirit index, voice index and
    /// frames left before it plays, each -1 when nothing is queued.
    /// </summary>
    private enum eSpiritVoiceReq
    {
        SPIRIT_NO,
        VOICE_NO,
        REST_CNT,
        NUM
    }

    /// <summary>
    /// Number of unit panels, and the length of m_Disp2DUnitPanel and m_SpiritTexture.
    /// </summary>
    private const int PANEL_NUM = 5;
    private const int SPIRIT_TEX_NUM = 2;
    /// <summary>
    /// Number of skill buttons and of rows in the control panel text table.
    /// </summary>
    private const int INPUT_SKILL_MAX = 3;

    /// <summary>
    /// Used both as the game time limit below which the timer shows in normal battles and as the
    /// seconds per minute when the timer text is formatted.
    /// </summary>
    private const int TIMER_DISP_SEC = 60;

    /// <summary>
    /// ContOtherDataUpdate turns this into frames with a cast to int: at 60 fps (int)(60*0.05) is 3
    /// frames, at 30 fps (int)1.5 is 1 frame.
    /// </summary>
    public const float PANEL_ANIME_SEC = 0.05f;     //!< パネル表示アニメ時間（秒単位）

    private const float SKILL_LOGO_ANIME_ST_SEC = 0.1f;     //!< スキルロゴアニメ開始時間（秒単位）
    private const float SKILL_LOGO_ANIME_ED_SEC = 0.1f;     //!< スキルロゴアニメ終了時間（秒単位）
    /// <summary>
    /// Compared in frames against the frame rate; at 30 fps the logo stays until its counter passes
    /// 75.
    /// </summary>
    private const float SKILL_LOGO_DISP_SEC = 2.5f;         //!< スキルロゴ表示時間（秒単位）

    /// <summary>
    /// Delay before a queued spirit voice plays; at 30 fps REST_CNT starts at 30 frames.
    /// </summary>
    private const float SKILL_SPIRIT_VOICE_SEC = 1.0f;      //!< 精霊ボイス再生待ち時間

    /// <summary>
    /// Divisor from dragged pixels to camera percent in ContWideCameraInput; a 30 pixel drag moves
    /// the camera by 6 percent.
    /// </summary>
    private const int WIDE_CAMERA_CONT_SPEED = 5;

    //攻略、CGの静止画演出設定
    int[] logo_anm = new int[]{
                        18,     //!< スタート
                        21,     //!< 勝利
                        13,     //!< 敗北
                        10,     //!< エレメント注意
                        20,     //!< タイムアップ
                        16,     //!< レイド1
                        14,     //!< レイド2
                        17,     //!< レアレイド1
                        15,     //!< レアレイド2
                        12,     //!< 9 ボス

                        0,      //!< 10 絵画1
                        1,      //!< 絵画2
                        3,      //!< 絵画A
                        4,      //!< 絵画B
                        5,      //!< 絵画C

                        6,      //!< 15 ドラ1
                        7,      //!< ドラ2
                        8,      //!< ドラ3

                        9,      //!< 18 スキル名エフェクト

                        23,     //!< 19 スケールアップ文字
                        24,     //!< スケールアップ取得文字
                        5,      //!< 21 ボーナス
                        8,
                        6,
                        7,
        };
    /// <summary>
    /// Render layer for each eAnimView entry. Only indices below 19 are read, when the "logo"
    /// animations are registered and removed, so the order must stay aligned with eAnimView and
    /// logo_anm.
    /// </summary>
    Render2DManager.eLayer[] logo_layer = new Render2DManager.eLayer[]{
                        Render2DManager.eLayer.CEN_TOP,//!< スタート
                        Render2DManager.eLayer.CEN_TOP,//!< 勝利
                        Render2DManager.eLayer.CEN_TOP,//!< 敗北
                        Render2DManager.eLayer.CEN_TOP,//!< エレメント注意
                        Render2DManager.eLayer.CEN_TOP,//!< タイムアップ
                        Render2DManager.eLayer.CEN_TOP,//!< レイド1
                        Render2DManager.eLayer.CEN_TOP,//!< レイド2
                        Render2DManager.eLayer.CEN_TOP,//!< レアレイド1
                        Render2DManager.eLayer.CEN_TOP,//!< レアレイド2
                        Render2DManager.eLayer.CEN_TOP,//!< ボス1
                        //!< 絵画カットイン顔
                        Render2DManager.eLayer.BOT_CEN_B,    //!< 絵画1
                        Render2DManager.eLayer.BOT_CEN,//!< 絵画2
                        //!< 絵画カットイン画像背景
                        Render2DManager.eLayer.BOTTOM_B,//!< 絵画A
                        Render2DManager.eLayer.BOTTOM_B,//!< 絵画B
                        Render2DManager.eLayer.BOTTOM_B,//!< 絵画C
                        //!< 喚魔カットイン
                        Render2DManager.eLayer.BOT_CEN_B,    //!< ドラ1
                        Render2DManager.eLayer.BOT_CEN,//!< ドラ2
                        Render2DManager.eLayer.BOTTOM_B,//!< ドラ3
                        Render2DManager.eLayer.CENTER_B,//!< スキル名エフェクト
                        Render2DManager.eLayer.CEN_TOP,//!< スケールアップ文字
                        Render2DManager.eLayer.CEN_TOP,//スケールアップ取得文字
                        //ボーナス
                        Render2DManager.eLayer.CEN_TOP,
                        Render2DManager.eLayer.CEN_TOP,
                        Render2DManager.eLayer.CEN_TOP,
        };

    /// <summary>
    /// Cost text colours chosen by SetSkillPanelDataStart: index 0 for usable panels and index 1
    /// for disabled ones.
    /// </summary>
    public Color[] m_CostColor = new Color[]{
            new Color(1.0f, 1.0f, 1.0f, 1.0f),    //!< 通常
            new Color(1.0f, 1.0f, 0.0f, 1.0f),    //!< 不足
            new Color(0.0f, 1.0f, 0.0f, 1.0f),    //!< 発動可能
    };


	//-----------------------------------------------
	// 変数
	//-----------------------------------------------
	// 出力系
	private FontObject.PrefabObject m_PrefabFont;


    private BattleMain                  m_BattleMain;
    private BattleDisp2DResult          m_Disp2DResult;
    /// <summary>
    /// One panel per position; each receives this object, the shared view data, the layer and its
    /// index in the constructor.
    /// </summary>
    private BattleDisp2DUnitPanel[]     m_Disp2DUnitPanel = new BattleDisp2DUnitPanel[PANEL_NUM];
    private BattleDispManager           m_BattleDispManager;
    private BattleViewData              m_ViewData;

    /// <summary>
    /// Step of the start screen sequence in CallBack_WaitStartUi_From_BattleDir, from 0 to 3.
    /// m_BattleDisp2DStart exists only from CallBack_ViewStartUi_From_BattleDir until step 3
    /// destroys it.
    /// </summary>
    private int                         m_BattleDisp2DStart_Step = -1;
    private BattleDisp2DStart           m_BattleDisp2DStart = null;

	private Render2DManager.eLayer      m_Layer     = Render2DManager.eLayer.CENTER;
    private Layout                      m_LayoutCorpsTime = new Layout();

    /// <summary>
    /// Frames counted by ContBattleMain since InitDataClear. At 0 the first-frame setup runs, and
    /// ContUnitPanelUpdate compares each panel's touch frame against this value minus one.
    /// </summary>
    private int                         m_MainFrm;
    /// <summary>
    /// Current and maximum scale level, both set through SetScaleLevel; the scale-up button raises
    /// a request only while the level is below the maximum.
    /// </summary>
    private int                         m_ScaleLevel;
    private int                         m_ScaleLevelMax;

    /// <summary>
    /// Torch cost needed to level up; SetScaleLvUpCost replaces the default 200. It is compared
    /// against BattleDispState.s_Main_TorchCost_Now every frame.
    /// </summary>
    private int                         m_ScaleLvUpCost     = 200;
    /// <summary>
    /// -1 when idle. A scale-up press sets it to 0, so the next ContOtherDataUpdate plays the
    /// level-up effect once; after that it only counts up.
    /// </summary>
    private int                         m_ScaleLvUpAfterCnt = -1;

    /// <summary>
    /// Last touch position of the camera drag, x then y, truncated to whole pixels.
    /// </summary>
    private int[]                       m_WideCamTouchPos = new int[2];
    /// <summary>
    /// Camera position as a percent, kept between 0 and 100 by both the drag code and
    /// SetCameraPosAdd, and read back through GetCameraPosPer.
    /// </summary>
    private int                         m_WideCamPosPer;
    /// <summary>
    /// Frames since the drag began; movement in the first three frames is ignored.
    /// </summary>
    private int                         m_WideCamContFrm;

    private UICManager                  m_UicManagerBase = new UICManager();
    /// <summary>
    /// InitFlashData replaces this with an array sized to its icon id list.
    /// </summary>
    private UvData_And_Texture[]        m_TexUVDataWeaponIcon = new UvData_And_Texture[7];
    private UvData_And_Texture[]        m_TexUVDataNumber1 = new UvData_And_Texture[10];
    private int[]                       m_SpiritVoice = new int[(int)eSpiritVoiceReq.NUM];

    /// <summary>
    /// UI collision objects parallel to m_ViewButton; ContOtherDataUpdate recomputes their IsEnable
    /// every frame.
    /// </summary>
    private BaseUIC[]                   m_BaseUic = new BaseUIC[(int)eViewButton.NUM];
    private SpriteAnime[]               m_SpAnime = new SpriteAnime[(int)eAnimView.ALL_NUM];
    private SwfView[]                   m_ViewSwf = new SwfView[(int)eAnimView.ALL_NUM];
    private TextView[]                  m_ViewText = new TextView[(int)eViewText.NUM];
    private TextView[,]                 m_ViewTextSkill = new TextView[INPUT_SKILL_MAX, (int)eViewTextSkill.NUM];
    private ImageButton[]               m_ViewButton = new ImageButton[(int)eViewButton.NUM];

    /// <summary>
    /// Frames left in the control panel animation; a change of selected panel waits until this
    /// reaches 0.
    /// </summary>
    private int                         m_SkillPanelAnimeRestFrm;
    /// <summary>
    /// Raid logo step in the result phase: 0 starts the logo, 1 waits for its end, -1 means done.
    /// </summary>
    private int                         m_LogoFindRaidStep;
    /// <summary>
    /// One flag per drop icon (blue, red, green, raid), indexed by the same offset as BONUS_BLUE
    /// plus n.
    /// </summary>
    private bool[]                      m_CompDropItemFg = new bool[4];

    private bool                        m_Disp2DResult_Flag = false;
    /// <summary>
    /// Counts calls of CallBack_ViewResultUi_From_BattleDir, capped at 100. ContDirResultMain acts
    /// once it reaches 10 and then sets it back to 0.
    /// </summary>
    private int                         m_Disp2DResult_StartReq = 0;

    private eLayoutSkillSetAnime        m_LayoutSkillSetAnime;
    /// <summary>
    /// Requested control panel animation state: handlers and callers set it, and
    /// ContOtherDataUpdate applies it.
    /// </summary>
    private eLayoutSkillSetAnime        m_LayoutSkillSetAnimeReq;

    private int                         m_SelectUnitPanelNo = -1;
    /// <summary>
    /// Requested selection, -1 for none. ContUnitPanelUpdate copies it into m_SelectUnitPanelNo
    /// only when no panel animation is running.
    /// </summary>
    private int                         m_SelectUnitPanelNoReq = -1;

    private int                         m_SkillLogoNo = -1;
    /// <summary>
    /// Frame counter of the skill name logo: -1 is idle, 0 opens the logo, and the counter rises
    /// each frame until the display time runs out.
    /// </summary>
    private int                         m_SkillLogoCnt = -1;
    private int                         m_SkillLogoLv = -1;

    /// <summary>
    /// Step is 0 while the boss logo plays and -1 otherwise; the voice delay counts frames down to
    /// the boss sound.
    /// </summary>
    private int                         m_BossAppearanceStep = -1;
    private int                         m_BossAppearanceVoiceDelay = -1;

    /// <summary>
    /// Set by the scale-up button and cleared when it is read through ChkScaleUpReq.
    /// </summary>
    private bool                        m_ScaleUpReq = false;

    /// <summary>
    /// Per-position spirit textures that SetAigisStart uses to replace a cut-in sprite's texture;
    /// entries may be null and are checked there.
    /// </summary>
    private TextureChain[]              m_SpiritTexture = new TextureChain[PANEL_NUM];

    /// <summary>
    /// Set by the load states and consumed in START_WAIT2, so the start logo plays once per load.
    /// </summary>
    private bool                        m_BattleStartFg = false;

    /// <summary>
    /// True while a camera drag is in progress, from a touch start in the allowed band until the
    /// touch ends.
    /// </summary>
    private bool                        m_WideCamContFg = false;
    /// <summary>
    /// Set when a skill or escape button is touched down. While a panel is selected it blocks
    /// camera dragging, and it is cleared when there is no touch and no drag.
    /// </summary>
    private bool                        m_SkillPanelMaskFg = false;

    private bool                        m_CostMaxAnimeFg = false;
    private bool                        m_LevelUpOkAnimeFg = false;

    /// <summary>
    /// Guards the one-time loading in ContInitStart; later calls only refresh the panels and drop
    /// icons.
    /// </summary>
    private bool                        m_InitFg = false;
    /// <summary>
    /// Limits the WIN handling in ContMain to one frame; the UPDATE state clears it again.
    /// </summary>
    private bool                        m_FinishFg = false;

    /// <summary>
    /// Whether the continue popup runs before the result screen.
    /// </summary>
    private bool                        m_ContinuePopupReq = false;

    /// <summary>
    /// One flag per unit position; setting a flag hides that unit's GoOk view.
    /// </summary>
    private bool[]                      m_GoOk_MustDisableFlag;

    /// <summary>
    /// Builds the parts that need no loaded assets: display manager, view data bound to it, result
    /// view, five unit panels and empty sprite animations for all 25 eAnimView slots. Textures,
    /// layouts and buttons are bound later by ContInitStart. BattleDispState.Reset clears the
    /// static display state that this class shares with other code.
    /// </summary>
    public BattleDisp2DMain( BattleMain parent )
    {
        this.m_BattleMain       = parent;
        this.m_BattleDispManager = new BattleDispManager();
        this.m_ViewData         = new BattleViewData( this.m_BattleDispManager );

        this.m_Disp2DResult     = new BattleDisp2DResult( this );

        //view2d 初期化
        for( int index=0; index<this.m_Disp2DUnitPanel.Length; index++ )
        {
            this.m_Disp2DUnitPanel[index] = new BattleDisp2DUnitPanel(
                                                    this.m_ViewData,
                                                    this,
                                                    this.m_Layer,
                                                    index );
        }

        for( int index=0; index<this.m_SpAnime.Length; index++ )
        {
            this.m_SpAnime[index] = new SpriteAnime();
        }

        // -1 in every slot means no voice is queued; ContSpAnimeUpdate only counts down while
        // REST_CNT is above 0.
        for( int index=0; index<this.m_SpiritVoice.Length; index++ )
        {
            m_SpiritVoice[index] = -1;
        }

        //利用するキャラの修正
        m_GoOk_MustDisableFlag = new bool[5];
        for( int i=0; i<m_GoOk_MustDisableFlag.Length; i++ )
        {
            m_GoOk_MustDisableFlag[i] = false;
        }

        this.m_PrefabFont = SystemManager.Instance.FontPrefab;

        for( int i=0; i<m_CompDropItemFg.Length; i++ )
        {
            m_CompDropItemFg[i] = false;
        }

        BattleDispState.Reset();
    }

    public BattleMain BattleMain
    {
        get{ return this.m_BattleMain; }
    }

    public BattleDispManager BattleDispManager
    {
        get{ return this.m_BattleDispManager; }
    }

    public BattleViewData ViewData
    {
        get{ return this.m_ViewData; }
    }

    public BattleDisp2DResult Disp2DResult
    {
        get{ return this.m_Disp2DResult; }
    }

    public BattleDisp2DUnitPanel[] Disp2DUnitPanel
    {
        get{ return this.m_Disp2DUnitPanel; }
    }

    public UICManager UicManagerBase
    {
        get{ return this.m_UicManagerBase; }
    }

    public UvData_And_Texture[] TexUVDataWeaponIcon
    {
        get{ return this.m_TexUVDataWeaponIcon; }
    }

    public UvData_And_Texture[] TexUVDataNumber1
    {
        get{ return this.m_TexUVDataNumber1; }
    }

    public eLayoutSkillSetAnime LayoutSkillSetAnime
    {
        get{ return this.m_LayoutSkillSetAnime; }
    }

    public eLayoutSkillSetAnime LayoutSkillSetAnimeReq
    {
        get{ return this.m_LayoutSkillSetAnimeReq; }
        set{ m_LayoutSkillSetAnimeReq = value; }
    }

    public TextureChain[] SpiritTextureList
    {
        get{ return this.m_SpiritTexture; }
        set{ m_SpiritTexture = value; }
    }

    public TextureChain BattleSwfTexture
    {
        get{ return this.m_BattleSwfTexture; }
    }

    private TextureChain m_BattleSwfTexture;

    public bool[] GoOk_MustDisableFlag   // パネル毎の表示無効化フラグ
    {
        get{ return m_GoOk_MustDisableFlag; }
    }

    public int SelectUnitPanelNo
    {
        get{ return m_SelectUnitPanelNo; }
    }

    /// <summary>
    /// Always returns -2, whatever the state.
    /// </summary>
    public int SubUnitIconSelectNo1
    {
        get{ return -2; }
    }

    public int MainFrm
    {
        get{ return m_MainFrm; }
    }

    public int ScaleLevel
    {
        get{ return m_ScaleLevel; }
    }

    public bool SkillPanelMaskFg
    {
        get{ return m_SkillPanelMaskFg; }
        set{ m_SkillPanelMaskFg = value; }
    }

    public bool WideCamContFg
    {
        get{ return m_WideCamContFg; }
    }

    /// <summary>
    /// Adds the icon to each state entry whose unit id matches, unless that entry already holds it.
    /// Finding a duplicate returns at once, which also ends the scan of the remaining entries.
    /// </summary>
    public void AddStateIcon( long unitid, BattleDispState.eCharaStatusIcon type )
    {
        for( int i = 0; i < BattleDispState.s_Chara_State.Length; i++ )
        {
            if( BattleDispState.s_Chara_State[i].m_Chara_UnitId == unitid )
            {
                for( int j = 0; j < BattleDispState.s_Chara_State[i].m_Chara_StatusIcon.Count; j++ )
                {
                    if( BattleDispState.s_Chara_State[i].m_Chara_StatusIcon[j] == type )
                    {
                        return;
                    }
                }
                BattleDispState.s_Chara_State[i].m_Chara_StatusIcon.Add( type );
            }
        }
    }

    /// <summary>
    /// Removes the first occurrence of the icon from the first matching entry that holds it. An
    /// unknown id or an absent icon changes nothing.
    /// </summary>
    public void RemoveStateIcon( long unitid, BattleDispState.eCharaStatusIcon type )
    {
        for( int i = 0; i < BattleDispState.s_Chara_State.Length; i++ )
        {
            if( BattleDispState.s_Chara_State[i].m_Chara_UnitId == unitid )
            {
                for( int j = 0; j < BattleDispState.s_Chara_State[i].m_Chara_StatusIcon.Count; j++ )
                {
                    if( BattleDispState.s_Chara_State[i].m_Chara_StatusIcon[j] == type )
                    {
                        BattleDispState.s_Chara_State[i].m_Chara_StatusIcon.RemoveAt( j );
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears only the first entry that has this unit id.
    /// </summary>
    public void ClearStateIcon( long unitid )
    {
        for( int i = 0; i < BattleDispState.s_Chara_State.Length; i++ )
        {
            if( BattleDispState.s_Chara_State[i].m_Chara_UnitId == unitid )
            {
                BattleDispState.s_Chara_State[i].m_Chara_StatusIcon.Clear();
                return;
            }
        }
    }

    /**
     * 出撃ボードに対して、使用キャラの無効化フラグをセット
     */
    public void SetMustDisableFlag_GoOK( int unitpos, bool mustdisable )
    {
        // Positions outside the flag array (0 to 4) are ignored. Setting the flag hides the GoOk
        // view at once; clearing it does not show the view again here.
        if( 0<=unitpos && unitpos<m_GoOk_MustDisableFlag.Length ){
            m_GoOk_MustDisableFlag[unitpos] = mustdisable;
            if( m_GoOk_MustDisableFlag[unitpos] ) {
                m_ViewData.m_Chara_GoOk_SwfView[unitpos].SetDisp( false );
            }
        }
    }

    /// <summary>
    /// Every input handler except the auto and fast toggles calls this, so touching most controls
    /// turns auto battle off.
    /// </summary>
    public static void Auto_Off( BattleMain a_battlemain )
    {
        a_battlemain.AutoFg = false;
    }

    /// <summary>
    /// ContMain picks one of these four wrappers from calc.damageEffFlag and calc.raidFlag.
    /// </summary>
    public void Effect_SkillNomal()
    {
        this.ViewData.SetDisp_Skill_Nomal();
    }

    public void Effect_SkillNomal_Boss()
    {
        this.ViewData.SetDisp_Skill_Nomal_Boss();
    }

    public void Effect_SkillSp()
    {
        this.ViewData.SetDisp_Skill_Sp();
    }

    public void Effect_SkillSp_Boss()
    {
        this.ViewData.SetDisp_Skill_Sp_Boss();
    }

    public void AchieveBox_Play( String a_message )
    {
        this.ViewData.SetDisp_AchieveBox( a_message );
    }

    /**
     * 各終了処理
     */
    public void ContChangeScene()
    {
        // Tears down in order of dependency. The result view goes first. The 19 renderer entries
        // made in InitFlashData are removed by the same "logo" names before the animations they
        // point to are deleted. The arrays and layouts then become null, and because m_InitFg
        // stays true, ContInitStart will not rebuild them. The battle pack asset is unloaded last.
        this.m_Disp2DResult.    ContChangeScene();

        // 19 equals eAnimView.NUM, the count of animations registered with Render2DManager.
        for (int i = 0; i < 19; i++)
        {
            Render2DManager.Instance.RemoveAnime(
                                logo_layer[i], "logo" + i.ToString() );
        }

        for( int index=0; index<this.m_SpAnime.Length; index++ )
        {
            this.m_SpAnime[index].Delete();
            this.m_SpAnime[index] = null;

        }

        for( int index=0; index<this.m_Disp2DUnitPanel.Length; index++ )
        {
            this.m_Disp2DUnitPanel[index].ContChangeScene();
        }

        this.m_UicManagerBase.Clear();

        this.m_LayoutCorpsTime.Destroy();
        this.m_LayoutCorpsTime.ClearList();

        m_TexUVDataWeaponIcon   = null;
        m_TexUVDataNumber1      = null;
        m_SpAnime               = null;
        m_ViewSwf               = null;
        m_ViewText              = null;
        m_ViewTextSkill         = null;
        m_ViewButton            = null;
        m_SpiritTexture         = null;
        m_BattleSwfTexture      = null;

        this.m_LayoutCorpsTime = null;
        this.m_UicManagerBase = null;

        ResourceManager.Instance.UnloadAsset("Layout/tex/battle_pack");
        ResourceManager.Instance.UnloadUnusedAssets();
    }

    /**
     * バトルメイン処理
     */
    public void ContMain( BattleCalc calc )
    {
        // 回復率バーの更新と、状態異常アイコンの番号を決定する
        BattleDispState.CalcBombDora( m_BattleMain );
        BattleDispState.CalcChara( m_BattleMain );

        // update_req is set only in the states where the battle HUD runs. Otherwise Set_All
        // receives false and ContBattleMain is skipped for this frame.
        bool    update_req = false;
        int     i;

        //-----------------------------------------
        // 各見た目のフレーム入力
        //-----------------------------------------
        if( calc.damageEffFlag == 1 )
        {
            // damageEffFlag 1 picks the normal skill effect and 2 the special one, with raid
            // battles using the boss variant. The flag is set back to 0, so each request plays
            // once.
            if( !calc.raidFlag ) {
                Effect_SkillNomal();
            } else {
                Effect_SkillNomal_Boss();
            }
            calc.damageEffFlag = 0;
        }

        if( calc.damageEffFlag == 2 )
        {
            if( !calc.raidFlag ) {
                Effect_SkillSp();
            } else {
                Effect_SkillSp_Boss();
            }
            calc.damageEffFlag = 0;
        }

        // Only CONT_BATTLE_MAIN and the two result steps are handled here; every main step still
        // reaches the shared updates below.
        switch( m_BattleMain.MainStep )
        {
            case BattleMain.eMainStep.CONT_BATTLE_MAIN:
                switch ( calc.GameState )
                {
                    case BattleCalc.EStateType.LOAD_COMP:
                    case BattleCalc.EStateType.START_WAIT:
                        // Arms the start logo so the START_WAIT2 state can play it.
                        m_BattleStartFg = true;
                        break;
                    case BattleCalc.EStateType.CONT_START:
                    case BattleCalc.EStateType.CONT_START_RETRY:
                        update_req = true;
                        break;
                    case BattleCalc.EStateType.LOAD_COMP_CONTINUE:
                        m_BattleStartFg = true;
                        break;
                    case BattleCalc.EStateType.LOAD_COMP_RETRY:
                        // A retry repeats the drop icon reset from ContInitStart and resets the
                        // view data UI, because the one-time init does not run again.
                        m_BattleDispManager.Set_InitPanelOff( 10 );
                        for( i=0; i<m_CompDropItemFg.Length; i++ )
                        {
                            m_CompDropItemFg[i] = false;
                            m_ViewSwf[(int)eAnimView.BONUS_BLUE+i].SpAnime.IsDisp = false;
                            m_BattleDispManager.Set_DropItem( i, false );
                        }
                        m_ViewText[(int)eViewText.BONUS_RAID].Text = string.Empty;
                        m_ViewText[(int)eViewText.BONUS_RAID].enabled = true;

                        this.ViewData.Reset_Ui();
                        m_BattleStartFg = true;
                        break;
                    case BattleCalc.EStateType.START_WAIT2:
                        update_req = true;
                        // The flag makes the start logo play only once, even if START_WAIT2 is
                        // seen on several frames.
                        if( m_BattleStartFg == true ){
                            SetLogoStart( eAnimView.LOGO_START );
                            m_BattleStartFg = false;
                        }
                        break;
                    case BattleCalc.EStateType.UPDATE:
                        update_req = true;
                        m_FinishFg = false;
                        break;
                    case BattleCalc.EStateType.WIN:
                        // Runs once per win. Each layout is hidden and then updated and drawn at
                        // once, because ContBattleMain, which normally updates and draws them,
                        // does not run in the WIN state.
                        if( !m_FinishFg )
                        {
                            m_FinishFg = true;

                            m_ViewData.m_TotalDamage_SwfView.SetDisp( false );
                            if (m_ViewData.m_HpBar_Left_Effect_SwfView != null)
                            {
                                m_ViewData.m_HpBar_Left_Effect_SwfView.Play_Index(1);
                            }
                            if (m_ViewData.m_HpBar_Right_Effect_SwfView != null)
                            {
                                m_ViewData.m_HpBar_Right_Effect_SwfView.Play_Index(1);
                            }

                            m_ViewData.m_BattleLayout_ControlPanel.SetDisp( false );
                            m_ViewData.m_BattleLayout_ControlPanel.Update();
                            m_ViewData.m_BattleLayout_ControlPanel.Draw();

                            m_ViewData.m_BattleLayout_Main.SetDisp( false );
                            m_ViewData.m_BattleLayout_Main.Update();
                            m_ViewData.m_BattleLayout_Main.Draw();

                            m_ViewData.m_BattleLayout_SkillLogo.SetDisp( false );
                            m_ViewData.m_BattleLayout_SkillLogo.Update();
                            m_ViewData.m_BattleLayout_SkillLogo.Draw();

                            m_ViewData.m_BattleLayout_AchieveBox.SetDisp( false );
                            m_ViewData.m_BattleLayout_AchieveBox.Update();
                            m_ViewData.m_BattleLayout_AchieveBox.Draw();
                        }
                        break;
                }
                break;
            case BattleMain.eMainStep.CONT_DIR_RESULT1:
            case BattleMain.eMainStep.CONT_DIR_RESULT2:
                // Both result steps go through ContDirResultMain, which tells them apart by
                // MainStep.
                ContDirResultMain();
                break;
        }

        //-----------------------------------------
        // 処理更新
        //-----------------------------------------
        if( update_req )
        {
            m_BattleDispManager.Set_All( true, false );
            ContBattleMain( calc );
        } else {
            m_BattleDispManager.Set_All( false, false );
        }

        // Runs in every step, so logos, cut-ins and queued voices keep advancing even when the
        // battle HUD is idle.
        ContSpAnimeUpdate();

        m_BattleDispManager.Update(calc.btlMain);

        m_ViewData.Update();
    }

    /**
     * 画面の初期化
     */
    public void InitDataClear()
    {
        // Resets per-battle display state: the static state, each unit panel, frame and selection
        // counters, the skill logo, and the panel animation and GoOk frames. Setting m_MainFrm
        // back to 0 makes the next ContBattleMain repeat its first-frame setup. Loaded textures
        // and m_InitFg are left as they are.
        BattleDispState.Reset();
        for( int i = 0; i < PANEL_NUM; i++ )
        {
            m_Disp2DUnitPanel[i].InitDataClear();
        }

        m_MainFrm                   = 0;
        m_SelectUnitPanelNo         = -1;
        m_SelectUnitPanelNoReq      = -1;
        m_ScaleLvUpAfterCnt         = -1;

        m_SkillLogoNo               = -1;
        m_SkillLogoCnt              = -1;
        m_SkillLogoLv               = -1;

        m_ScaleUpReq                = false;

        m_SkillPanelMaskFg          = false;

        m_CostMaxAnimeFg            = false;
        m_LevelUpOkAnimeFg          = false;

        m_LayoutSkillSetAnime       = eLayoutSkillSetAnime.OFF;
        m_LayoutSkillSetAnimeReq    = eLayoutSkillSetAnime.OFF;
        m_SkillPanelAnimeRestFrm    = 0;

        // Starts the control panel's off animation with a one-frame duration, so the panel begins
        // closed.
        m_ViewData.m_BattleLayout_ControlPanel.    Animation_Off( AppEnv.GetFrameSec() );

        for( int i=0; i<m_ViewData.m_Chara_GoOk_SwfView.Length; i++ )
        {
            m_ViewData.m_Chara_GoOk_SwfView[i].ResetFrame();
        }
    }

    /**
     * 戦闘開始時の初期化
     */
    public void ContInitStart( BattleCalc calc )
    {
        // Refreshes the static display state before the panels below are set up.
        BattleDispState.CalcBombDora( m_BattleMain );
        BattleDispState.CalcChara( m_BattleMain );

        int i;

        // Texture loading, view data setup and view building run only on the first call; retries
        // and continues reuse what was built.
        if( !m_InitFg )
        {
            TextureChain    battle_pack;
            TextureChain    battle_2_pack;

            // In low texture mode the packs come from fixed bundle names. Otherwise they come from
            // the first asset name in the load list, which must exist.
            if( ComUpdate.Instance.LowTextureFg )
            {
                FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( 2, -1, null );
                FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( 426, -1, null );
                battle_pack         = TextureChain.CreateTextureChain( AssetBundleData.InitData( "battle_pack", null ) );
                battle_2_pack       = TextureChain.CreateTextureChain( AssetBundleData.InitData( "battle_2_pack", null ) );
                m_BattleSwfTexture  = TextureChain.CreateTextureChain( AssetBundleData.InitData( "battle_swf_pack", null ) );
            }
            else
            {
                string asset_name = m_BattleMain.Load.m_AssetTexList[0][0][0];

                FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( 2, -1, asset_name );
                FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( 426, -1, asset_name );
                battle_pack         = TextureChain.CreateTextureChain( AssetBundleData.InitDataAssetAndResource( asset_name, "battle_pack" ) );
                battle_2_pack       = TextureChain.CreateTextureChain( AssetBundleData.InitDataAssetAndResource( asset_name, "battle_2_pack" ) );
                m_BattleSwfTexture  = TextureChain.CreateTextureChain( AssetBundleData.InitDataAssetAndResource( asset_name, "battle_swf_pack" ) );
            }

            // ViewData.Init must run before InitFlashData, which builds views inside the view data
            // layouts and reads m_BattlePack.
            m_ViewData.Init( calc.btlMain, battle_pack, battle_2_pack, m_BattleDispManager, this );

            InitFlashData();
            // Runs after the three packs have been created from the bundles it marks for deletion.
            ContAssetBundleDeleteData();
        }

        // Panels and the panel display are set up on every call, not only the first.
        InitUnitPanelData( calc );
        InitBombDoraPanelData( calc.btlMain );

        if( !m_InitFg )
        {
            // The callback delay and the two root layouts are registered once, together with the
            // other one-time setup.
            m_UicManagerBase.SetDelayCallbackFrm( 6 );
            m_UicManagerBase.AddRootLayout( m_ViewData.m_BattleLayout_Main.layout, 0 );
            m_UicManagerBase.AddRootLayout( m_ViewData.m_BattleLayout_ControlPanel.layout, 0 );
        }
        // Input is enabled again on every call.
        m_UicManagerBase.InputEnable = true;

        // ドロップアイコンの初期化
        for( i=0; i<m_CompDropItemFg.Length; i++ )
        {
            m_CompDropItemFg[i] = false;
            m_ViewSwf[(int)eAnimView.BONUS_BLUE+i].SpAnime.IsDisp = false;
            m_BattleDispManager.Set_DropItem( i, false );
        }
        m_ViewText[(int)eViewText.BONUS_RAID].Text = string.Empty;
        m_ViewText[(int)eViewText.BONUS_RAID].enabled = true;

        m_InitFg = true;
    }

    private void ContAssetBundleDeleteData()
    {
        // Marks each source bundle of this battle for deletion: the pack bundles, the TEX_BOMDRA
        // texture, and every spirit and character texture whose number is above 0. It then unloads
        // unused assets and runs a garbage collection.
        if( ComUpdate.Instance.LowTextureFg )
        {
            AssetBundleData.SetDeleteData( "battle_pack_low", false, false );
            AssetBundleData.SetDeleteData( "battle_swf_pack_low", false, false );
            AssetBundleData.SetDeleteData( "skil_cutin_swf_pack", false, false );
        }
        else
        {
            AssetBundleData.SetDeleteDataAssetBundleName( m_BattleMain.Load.m_AssetTexList[0][0][0], false, false );
        }

        AssetBundleData.SetDeleteData(
        AssetBundleData.GetReadFileName(
                                    AssetBundleDef.eKind.TEX_BOMDRA,
                                    m_BattleMain.Load.TexBomDraNo
                                ), false, false );

        // Entries of 0 or less are skipped in both lists.
        for (int i = 0; i < m_BattleMain.Load.TexSpiritList_A.Length; i++)
        {
            if (m_BattleMain.Load.TexSpiritList_A[i] > 0)
            {
                String tex_name = ParamCommon.GetSpirit(m_BattleMain.Load.TexSpiritList_A[i]).GetAssetTextureAFileName();
                AssetBundleData.SetDeleteDataAssetBundleName(tex_name, false, false);
            }
        }

        for( int i = 0; i < m_BattleMain.Load.TexCharaList.Length; i++ )
        {
            if( m_BattleMain.Load.TexCharaList[i] > 0 )
            {
                String tex_name = ParamCommon.GetCharaFromDataNo( m_BattleMain.Load.TexCharaList[i] ).GetAssetTextureAFileName();
                AssetBundleData.SetDeleteDataAssetBundleName( tex_name, false, false );
            }
        }

        ResourceManager.Instance.UnloadUnusedAssets();      // アセットバンドル用　不要なテクスチャ解放ロード
        UnityTool.GC_Collect( this.GetType().FullName, false );                // ガベージ解放
    }

    /**
     * flashデータの初期化
     */
    private void InitFlashData()
    {
        // Builds every UI element in a fixed order. UV lists come first, because the icon and
        // number lookups read them. Then come the unit panels, the corps time layout, the sprite
        // tables, views, animations and UI collision objects. The display manager defaults and
        // drop icon callbacks come last, because they need the SwfViews created earlier.
        TexUVList uv_data_main = new TexUVList();

        int i;

        //-----------------------------------------------------
        // flash用リソース読み込み
        //-----------------------------------------------------
        // レイヤー展開
        string[] mon_icon = new string[]{
            "kind_ico_axe",
            "kind_ico_swd",
            "kind_ico_sld",
            "kind_ico_bow",
            "kind_ico_axe",
            "kind_ico_ham",
            "kind_ico_axe",
            "kind_ico_mon_dragon",
            "kind_ico_mon_dragon",
            "kind_ico_mon_dragon",
            "kind_ico_mon_reptile",
            "kind_ico_mon_animal",
            "kind_ico_mon_animal",
            "kind_ico_mon_insect",
            "kind_ico_mon_animal",
            "kind_ico_mon_animal",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_mon_demihuman",
            "kind_ico_axe",
            "kind_ico_mon_gimic",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect",
            "kind_ico_mon_insect"
        };

        // Only the first prefix is read; the digit 0 to 9 is appended to it.
        string[] number_1 = new string[]{
            "btl_panel_num",
            "btl_hp_s_num",
            "btl_hp_num"
        };

        // Order must match eViewButton from PLAYER_SKILL onward; ButtonCB below uses the same
        // order.
        string[] button_image = new string[]
        {// ボタン
            "btn_btl_a_skil_ldr",
            "geki_btn_l_main_1",    // メイン画面左下ボタン
            "geki_btn_l_main_2",
            "geki_btn_l_main_3",
            "btn_btl_exit",
            "btn_btl_autoplay",
            "btn_btl_fast",
        };

        // One entry per eAnimView slot. A null skips creating a SwfView, so only slots 19 to 24
        // get one.
        string[] image = new string[]
        {// 演出
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            "cst_boost_start",
            "cst_max",

            "bonus_blue",
            "bonus_red",
            "bonus_green",
            "bonus_raid",
        };

        string[] text = new string[]
        {
            "skil_word_name",     // スキル名（テキスト）
            "skil_word_param",    // スキルパラメータ（テキスト）
        };

        string[] text2 = new string[]
        {
            "tx_bonus_raid_num",
        };

        string[] text3 = new string[]
        {
            "tx_corps_time_left",
        };

        // Order matches eViewTextSkill.
        string[] skill_text = new string[]
        {// キャラ情報表示
            "skil_name",
            "skil_lv_num",
            "cost_num",
        };

        //-----------------------------------------------------
        // flash演出用関数の登録
        //-----------------------------------------------------
        BaseUIC.UICEventerCall[] ButtonCB = new BaseUIC.UICEventerCall[]
        {
            new BaseUIC.UICEventerCall( ContCbButtonPlayerSkill ),
            new BaseUIC.UICEventerCall( ContCbButtonScaleUp ),
            new BaseUIC.UICEventerCall( ContCbButtonScaleUp ),
            new BaseUIC.UICEventerCall( ContCbButtonScaleUp ),
            new BaseUIC.UICEventerCall( ContCbButtonMenu ),
            new BaseUIC.UICEventerCall( ContCbButtonAutoBattle ),//!< オート戦闘
            new BaseUIC.UICEventerCall( ContCbButtonFastBattle ),//!< 高速戦闘
        };

        BaseUIC.UICEventerCall[] ButtonCB2 = new BaseUIC.UICEventerCall[INPUT_SKILL_MAX]
        {
            new BaseUIC.UICEventerCall( ContCbButtonSkill1 ),
            new BaseUIC.UICEventerCall( ContCbButtonSkill2 ),
            new BaseUIC.UICEventerCall( ContCbButtonSkill3 ),
        };

        //-----------------------------------------------------
        // データの初期化
        //-----------------------------------------------------

        // 攻略、CGの静止画演出設定
        m_LayoutCorpsTime.FontPrefab = m_PrefabFont;
        m_LayoutCorpsTime.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );

        //-----------------------------------------------------
        // flash情報のセッティング
        //-----------------------------------------------------
        uv_data_main.InitTex("Layout/tex/battle_pack_uvlist", m_ViewData.m_BattlePack );
        uv_data_main.InitTex( "Layout/tex/btl_ico_bomdra_pack_uvlist", m_BattleMain.Load.TexBomDra2D[0] );

        // view2d
        for( i=0; i<m_Disp2DUnitPanel.Length; i++ )
        {
            m_Disp2DUnitPanel[i].InitFlashData();
        }

        m_LayoutCorpsTime.ReadXmlWithCache("Layout/layout/battle/battle_sub_corps_time_layout");
        m_LayoutCorpsTime.SettingTexture( uv_data_main );
        m_LayoutCorpsTime.SetDisp( true );

        // その他スプライト
        m_TexUVDataWeaponIcon = new UvData_And_Texture[ mon_icon.Length ];
        for( i=0; i<m_TexUVDataWeaponIcon.Length; i++ )
        {
            m_TexUVDataWeaponIcon[i]    = uv_data_main.GetUVDataAndTexture( mon_icon[i] );
        }

        // ナンバー
        for( i=0; i<m_TexUVDataNumber1.Length; i++ )
        {
            // number_1[0] plus i gives the sprite name for digit i.
            m_TexUVDataNumber1[i]    = uv_data_main.GetUVDataAndTexture( number_1[(int)eViewImageUnitIcon.BASE]+i );
        }

        //-------------------------------------------------
        // 静止画要素生成
        //-------------------------------------------------
        // 画像
        for( i=0; i<image.Length; i++ )
        {
            if( image[i] != null )
            {
                m_ViewSwf[i] = this.m_ViewData.m_BattleLayout_Main.CreateSwfView( null, image[i] ).viewbase;
            }
        }

        for( i=0; i<text.Length; i++ )
        {
            m_ViewText[i] = this.m_ViewData.m_BattleLayout_SkillLogo.CreateTextView( null, text[i] ).viewbase;
        }
        for (i = 0; i < text2.Length; i++)
        {
            m_ViewText[(int)eViewText.BONUS_RAID + i] = this.m_ViewData.m_BattleLayout_Main.CreateTextView(null, text2[i]).viewbase;
        }
        // CORPS_TIME belongs to the separate corps time layout, so it is looked up by id rather
        // than created in a battle layout.
        m_ViewText[ (int)eViewText.CORPS_TIME ] = m_LayoutCorpsTime.FindViewFromId( text3[0] ) as TextView;

        for( int i2=0; i2<INPUT_SKILL_MAX; i2++ )
        {
            for( i=0; i<skill_text.Length; i++ )
            {
                m_ViewTextSkill[i2,i] = this.m_ViewData.m_BattleLayout_Chara_Skill[i2].CreateTextView( null, skill_text[i] ).viewbase;
            }
        }


        //! ボタン
        for( i=0; i<button_image.Length; i++ )
        {
            m_ViewButton[i] = this.m_ViewData.m_BattleLayout_Main.CreateButtonView( null, button_image[i] ).viewbase;
        }

        for( i=0; i<INPUT_SKILL_MAX; i++ )
        {
            // Skill buttons sit in the per-skill layouts and fill slots 6 to 8.
            m_ViewButton[ (int)eViewButton.MAIN_NUM + i ] = this.m_ViewData.m_BattleLayout_Chara_Skill[i].CreateButtonView( null, "skil_btn" ).viewbase;
        }

        m_ViewButton[ (int)eViewButton.ESCAPE ] = this.m_ViewData.m_BattleLayout_Chara_Escape.CreateButtonView( null, "skil_btn_back" ).viewbase;

        //-------------------------------------------------
        // アニメパーツの生成
        //-------------------------------------------------
        for (int ac = 0; ac < logo_anm.Length; ac++)
        {
            int anm_ind = ac;

            // Cut-in entries 10 to 18 take their frames from the skill cut-in animation list with
            // -1 as the last argument; every other entry uses the battle list with 2.
            switch (ac)
            {
                case (int)eAnimView.CUTIN_AIGIS1:       //!< 10
                case (int)eAnimView.CUTIN_AIGIS2:
                case (int)eAnimView.CUTIN_AIGIS_A:
                case (int)eAnimView.CUTIN_AIGIS_B:
                case (int)eAnimView.CUTIN_AIGIS_C:
                case (int)eAnimView.CUTIN_BOM1:       //!< 15
                case (int)eAnimView.CUTIN_BOM2:
                case (int)eAnimView.CUTIN_BOM3:
                case (int)eAnimView.CUTIN_SKILNAMEEF1:    //!< 18
                    this.m_SpAnime[anm_ind].SetAnime(logo_anm[ac], nsSKIL_CUTIN.skil_cutin_anm_data.AnmList, -1);//スキル専用アニメーションセット
                    break;
                default:
                    this.m_SpAnime[anm_ind].SetAnime(logo_anm[ac], nsBATTLE.battle_anm_data.AnmList, 2);
                    break;
            }

            // Only entries below 19 are registered with the renderer, under "logo" plus the index,
            // and parked off screen at -2000,-2000. ContChangeScene removes the same names, and
            // the start methods below move them to 0,0 to show them.
            if (ac < 19)    // eAnimView.NUM
            {
                Render2DManager.Instance.AddAnime(logo_layer[ac],
                            "logo" + ac.ToString(), m_SpAnime[anm_ind], 0);
                this.m_SpAnime[anm_ind].UseAnimeMatrix = true;
                this.m_SpAnime[anm_ind].Translate(-2000.0f, -2000.0f);
            }
            // Every animation starts hidden.
            this.m_SpAnime[anm_ind].IsDisp = false;

        }


        // 個別登録
        m_ViewSwf[ (int)eAnimView.SCALE_EFF1 ].SpAnime      = m_SpAnime[ (int)eAnimView.SCALE_EFF1 ];
        // The animations from 19 upward are not registered with the renderer. They are attached to
        // the SwfViews from the image list, so they draw inside the main layout.
        m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime      = m_SpAnime[ (int)eAnimView.SCALE_EFF2 ];
        m_ViewSwf[ (int)eAnimView.BONUS_BLUE ].SpAnime = m_SpAnime[(int)eAnimView.BONUS_BLUE];
        m_ViewSwf[(int)eAnimView.BONUS_RED ].SpAnime = m_SpAnime[(int)eAnimView.BONUS_RED];
        m_ViewSwf[(int)eAnimView.BONUS_GREEN ].SpAnime = m_SpAnime[(int)eAnimView.BONUS_GREEN];
        m_ViewSwf[(int)eAnimView.BONUS_RAID].SpAnime = m_SpAnime[(int)eAnimView.BONUS_RAID];
        
        // Embeds the corps time layout's root into an absolute view of the main layout.
        this.m_ViewData.m_BattleLayout_Main.CreateAbsoluteView( null, "battle_sub_corps_time" ).viewbase.AddView( this.m_LayoutCorpsTime.Root );

        //-------------------------------------------------
        // フラッシュ要素の生成
        //-------------------------------------------------
        for( i=0; i<button_image.Length; i++ )
        {// ボタン
            m_BaseUic[i] = new BaseUIC( m_ViewData.m_BattleLayout_Main.layout, button_image[i] );

            // Each main button's handler is bound to its ReleaseIn event.
            m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ButtonCB[i]);
            m_UicManagerBase.AddUIC( m_BaseUic[i] );
        }

        for( int i2=0; i2<INPUT_SKILL_MAX; i2++ )
        {
            i = i2+(int)eViewButton.MAIN_NUM;

            m_BaseUic[i] = new BaseUIC( m_ViewData.m_BattleLayout_Chara_Skill[i2].layout, "skil_btn" );
            m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ButtonCB2[i2]);
            // TouchIn on a skill button only sets the mask flag that stops camera dragging; the
            // skill handler runs on ReleaseIn.
            m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.TouchIn, new BaseUIC.UICEventerCall( ContCbButtonMask ) );

            m_UicManagerBase.AddUIC( m_BaseUic[i] );
        }
        m_BaseUic[ (int)eViewButton.ESCAPE ] = new BaseUIC( this.m_ViewData.m_BattleLayout_ControlPanel.layout , "skil_btn_back" );
        m_BaseUic[ (int)eViewButton.ESCAPE ].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, new BaseUIC.UICEventerCall( ContCbButtonEscape ));
        m_BaseUic[ (int)eViewButton.ESCAPE ].SetEventCallObject(BaseUIC.eEventType.TouchIn, new BaseUIC.UICEventerCall( ContCbButtonMask ));
        m_UicManagerBase.AddUIC( m_BaseUic[ (int)eViewButton.ESCAPE ] );


        // アニメ設定
        {
            short anime_ind = 0;
            // Both scale effects start on label 0 and are shown; ContOtherDataUpdate switches
            // their labels later.
            this.m_ViewSwf[(int)eAnimView.SCALE_EFF1].SpAnime.PlayOnceByLabel(anime_ind, anime_ind);
        }
        {
            short anime_ind = 0;
            this.m_ViewSwf[(int)eAnimView.SCALE_EFF2].SpAnime.PlayOnceByLabel(anime_ind, anime_ind);
        }

        this.m_ViewSwf[ (int)eAnimView.SCALE_EFF1 ].SpAnime.IsDisp = true;
        this.m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime.IsDisp = true;

        // Initial manager switches. Auto, fast and pause exist but are off, and the control panel
        // exists but is closed. Timer, total damage and HP bar stay hidden until
        // ContOtherDataUpdate or the first battle frame turns them on.
        this.m_BattleDispManager.Set_MustPanelOff( 0 );

        m_BattleDispManager.Set_AutoBattle_Exist( true );
        m_BattleDispManager.Set_AutoBattle_On( false );
        m_BattleDispManager.Set_FastBattle_Exist(true);
        m_BattleDispManager.Set_FastBattle_On(false);
        m_BattleDispManager.Set_Gekirin_Exist( true );
        m_BattleDispManager.Set_Gekirin( true );
        m_BattleDispManager.Set_CostReturn( false );

        m_BattleDispManager.Set_BombDora_Exist( false );
        m_BattleDispManager.Set_BombDora( false );

        m_BattleDispManager.Set_Pause_Exist( true );
        m_BattleDispManager.Set_Pause_On( false );

        m_BattleDispManager.Set_ControlPanel_Exist( true );
        m_BattleDispManager.Set_ControlPanel( false );

        m_BattleDispManager.Set_Timer( false );
        m_BattleDispManager.Set_TotalDamage( false );
        m_BattleDispManager.Set_HpBar( false );

        // ドロップアイコン
        m_BattleDispManager.SetCallBack_DropItem( m_ViewSwf[(int)eAnimView.BONUS_BLUE].SpAnime.SetDisp, 0 );
        // The manager toggles each drop icon through its SpriteAnime SetDisp. Slot numbers 0 to 3
        // match those used by SetDropItemFg.
        m_BattleDispManager.SetCallBack_DropItem( m_ViewSwf[(int)eAnimView.BONUS_RED].SpAnime.SetDisp, 1 );
        m_BattleDispManager.SetCallBack_DropItem( m_ViewSwf[(int)eAnimView.BONUS_GREEN].SpAnime.SetDisp, 2 );
        m_BattleDispManager.SetCallBack_DropItem( m_ViewSwf[(int)eAnimView.BONUS_RAID].SpAnime.SetDisp, 3 );
    }

    /**
     * ユニットパネルの初期化
     */
    private void InitUnitPanelData( BattleCalc calc )
    {
        //キャラクタの情報をセット
        for( int ic=0; ic<PANEL_NUM; ic++ )
        {
            // For each of the five positions, scans btlPlayerInfo for a SIDE_A player at that
            // unitPos. If the loop runs to the end, no ally holds the position and the panel is
            // hidden. For example, allies at 0, 1 and 3 leave panels 2 and 4 hidden.
            int p_num;
        	for( p_num=0; p_num<calc.btlPlayerInfo.Count; p_num++ )
	        {
                PlayerDataInfo player_data = calc.GetPlayerData( p_num );

                if( player_data.side != eTeamSide.SIDE_A ) { continue; }

                if( player_data.unitPos == ic ) { break; }
	        }

        	if( p_num >= calc.btlPlayerInfo.Count )
            {//味方にいない場合は非表示
                m_BattleDispManager.Set_CharaPanel_Exist( ic, false );
                m_BattleDispManager.Set_CharaPanel( ic, false );
        	}
            else
            {
                m_BattleDispManager.Set_CharaPanel_Exist( ic, true );
                m_BattleDispManager.Set_CharaPanel( ic, true );

                // For a held position, the panel is initialised and then filled from the same
                // player.
                m_Disp2DUnitPanel[ ic ].InitUnitPanelData( calc.GetPlayerData( p_num ) );
                m_Disp2DUnitPanel[ ic ].SetUnitPanelDataStart( calc.GetPlayerData( p_num ) );
            }
        }
    }

    /**
     * キャラクターパネルの更新
     */
    private void SetUnitPanelDataStart( BattleCalc calc )
    {
        // Same search as InitUnitPanelData, but it only refreshes panel data; ContBattleMain calls
        // it on the first battle frame.
        for( int ic=0; ic<PANEL_NUM; ic++ )
        {
            int p_num;
        	for( p_num=0; p_num<calc.btlPlayerInfo.Count; p_num++ )
	        {
                PlayerDataInfo player_data = calc.GetPlayerData( p_num );

                if( player_data.side != eTeamSide.SIDE_A ) { continue; }

                if( player_data.unitPos == ic ) { break; }
	        }

        	if( p_num >= calc.btlPlayerInfo.Count )
            {//味方にいない場合は非表示
                m_BattleDispManager.Set_CharaPanel_Exist( ic, false );
                m_BattleDispManager.Set_CharaPanel( ic, false );
        	}
            else
            {
                m_BattleDispManager.Set_CharaPanel_Exist( ic, true );
                m_BattleDispManager.Set_CharaPanel( ic, true );

                m_Disp2DUnitPanel[ ic ].SetUnitPanelDataStart( calc.GetPlayerData( p_num ) );
            }
        }
    }

    private void InitBombDoraPanelData( BattleMain a_battlemain )
    {
        // Only TUTORIAL2 marks the panel as absent. Every other case, whether s_BombDora_IsEnable
        // is true or false, marks it as present.
        if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL2 )
        {// チュートリアル２では非表示
            this.m_BattleDispManager.Set_BombDora_Exist( false );
        } else if( BattleDispState.s_BombDora_IsEnable ) {
            this.m_BattleDispManager.Set_BombDora_Exist( true );
        } else {
            this.m_BattleDispManager.Set_BombDora_Exist( true );
        }
    }

    /**
     * ユニット毎のスキルパネルデータの更新
     */
    public void SetUnitSkillPanelSubLayout( int unit_pos, int skillpanel_pos )
    {
        // Sub-layout ids for skill panel positions 0 to 2; skillpanel_pos must be in that range.
        string[] skill_panel_id = new string[] {
            "battle_sub_skil_btn2",
            "battle_sub_skil_btn3",
            "battle_sub_skil_btn4", };

        //-------------------------------------------------
        // 表示
        //-------------------------------------------------
        int         skill_id    = BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillId[skillpanel_pos];      // スキルID
        int         skill_lv    = BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillLevel[skillpanel_pos];   // スキルレベル
        int         skill_cost  = BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillCost[skillpanel_pos];    // スキルコスト
        int         icon_no     = 0;
        int         skill_type  = BattleDispState.s_Chara_State[unit_pos].m_Chara_SKillType[skillpanel_pos];    // スキルのタイプ

        // A negative skill id hides this sub-layout; otherwise it is shown and filled from the
        // unit's skill arrays.
        if( skill_id < 0 )
        {// 未入力
            m_ViewData.m_BattleLayout_ControlPanel.CreateAbsoluteView( null, skill_panel_id[skillpanel_pos] ).SetDisp( false );
        } else {
            m_ViewData.m_BattleLayout_ControlPanel.CreateAbsoluteView( null, skill_panel_id[skillpanel_pos] ).SetDisp( true );

            //--- 表示 ---
            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.NAME].Text
                = ParamCommon.GetSkill( skill_id ).GetName();
            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.NAME].enabled = true;

            //--- レベル ---
            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.LEVEL].Text
                = "Lv." + skill_lv;
            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.LEVEL].enabled = true;
            //--- 必要スピア ---
            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].enabled = true;

            // The cost text follows a priority. A lock above 0 shows message 874, and a disabled
            // control panel shows message 875; only then does the skill type decide. Type 18 shows
            // the numeric cost, 42 and 43 show messages 871 and 873, and any other type shows
            // message 870.
            if( BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillLock[skillpanel_pos] > 0 )
            {
               m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = ComMessage.GetText( 874 );   // 使用不能
            }
            else if( !BattleDispState.s_Chara_State[unit_pos].m_Chara_IsControlPanelEnable )
            {
               m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = ComMessage.GetText( 875 );   // 待機中
            }
            else
            {
                if( skill_type == 18 ) {            // プレイヤースキル
                   m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = skill_cost.ToString();
                } else if( skill_type == 42 ) {
                   m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = ComMessage.GetText( 871 );   // 自動発動
                } else if( skill_type == 43 ) {
                   m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = ComMessage.GetText( 873 );   // 常時発動
                } else {
                   m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Text = ComMessage.GetText( 870 );   // 発動不可
                }
            }

            //--- 魔力 ---
            if( skill_type == 18 )
            {
                // The mark image is shown only for type 18.
                this.m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].CreateImageView( null, "btl_geki_mark_ico" ).SetDisp( true );
            } else {
                this.m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].CreateImageView( null, "btl_geki_mark_ico" ).SetDisp( false );
            }

            //--- アイコン ---
            if( skill_type == 18 )
            {
                // Type 18 icons are offset by 20 in the skill icon texture list. For example,
                // stored icon 3 becomes texture 23, while other types use 3 directly.
                icon_no     = 20 + BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillIcon[skillpanel_pos];
                m_ViewData.m_Chara_Skill_Icon[skillpanel_pos].SetTexture( m_ViewData.m_Chara_Skill_Icon_BattleTextureList, icon_no );
            } else {
                icon_no     = 0 + BattleDispState.s_Chara_State[unit_pos].m_Chara_SkillIcon[skillpanel_pos];
                m_ViewData.m_Chara_Skill_Icon[skillpanel_pos].SetTexture( m_ViewData.m_Chara_Skill_Icon_BattleTextureList, icon_no );
            }
        }


    }

    /**
     * スキルパネルアイコンの色設定
     */
    public void SetSkillPanelEscape( bool flag )
    {
        // Both branches leave the escape collider enabled. The flag changes only the colour and
        // whether the touch animation plays; ContCbButtonEscape makes its own checks on whether
        // escaping is allowed.
        if( flag )
        {
            m_ViewData.m_BattleLayout_Chara_Escape.SetColor_Nomal();
            m_BaseUic[ (int)eViewButton.ESCAPE ].IsEnable = true;
            m_ViewButton[ (int)eViewButton.ESCAPE ].TouchAnimeForbid     = false;
        } else {
            m_ViewData.m_BattleLayout_Chara_Escape.SetColor_DarkGray();
            m_BaseUic[ (int)eViewButton.ESCAPE ].IsEnable = true;
            m_ViewButton[ (int)eViewButton.ESCAPE ].TouchAnimeForbid     = true;
        }
    }

    /**
     * スキルパネルアイコンの色設定
     */
    public void SetSkillPanelDataStart( int skillpanel_pos, int data )
    {
        // data 2 and 0 grey the panel and a negative value darkens it; all three disable the
        // button and tint the cost yellow. Any other value, such as 1 or 3, gives a normal,
        // enabled panel with white cost text.
        if( data == 2 )
        {
            m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].SetColor_Gray();
            m_BaseUic[skillpanel_pos+ (int)eViewButton.MAIN_NUM].IsEnable        = false;
            m_ViewButton[skillpanel_pos+ (int)eViewButton.MAIN_NUM].TouchAnimeForbid    = true;

            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Col = m_CostColor[1];

        } else if( data == 0 ) {
            m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].SetColor_Gray();
            m_BaseUic[skillpanel_pos+ (int)eViewButton.MAIN_NUM].IsEnable        = false;
            m_ViewButton[skillpanel_pos+ (int)eViewButton.MAIN_NUM].TouchAnimeForbid    = true;

            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Col = m_CostColor[1];
        } else if( data < 0 ) {
            m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].SetColor_DarkGray();
            m_BaseUic[skillpanel_pos+ (int)eViewButton.MAIN_NUM].IsEnable        = false;
            m_ViewButton[skillpanel_pos+ (int)eViewButton.MAIN_NUM].TouchAnimeForbid    = true;

            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Col = m_CostColor[1];
        } else {
            m_ViewData.m_BattleLayout_Chara_Skill[skillpanel_pos].SetColor_Nomal();
            m_BaseUic[skillpanel_pos+ (int)eViewButton.MAIN_NUM].IsEnable        = true;
            m_ViewButton[skillpanel_pos+ (int)eViewButton.MAIN_NUM].TouchAnimeForbid    = false;

            m_ViewTextSkill[skillpanel_pos,(int)eViewTextSkill.COST].Col = m_CostColor[0];
        }
    }

    //-----------------------------------------------
    // ボタンコールバック
    //-----------------------------------------------
    private void ContCbButtonPlayerSkill()
    {
        // Every handler repeats this guard, so input before the game starts or while paused is
        // ignored without any sound.
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            // The press only sets s_BombDora_UseSkillRequest in the static state.
            BattleDispState.s_BombDora_UseSkillRequest = true;
            ComSound.SetOk();
        }
    }

    private void ContCbButtonScaleUp()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            // At the maximum level the press still turns auto off but raises no request and plays
            // no sound.
            if( m_ScaleLevel < m_ScaleLevelMax ) {
                this.m_ScaleUpReq = true;
                // Setting the counter to 0 makes the next ContOtherDataUpdate play the level-up
                // effect.
                this.m_ScaleLvUpAfterCnt = 0;
                m_BattleMain.Sound.SetPlaySe( BattleSound.eSeNo.SCALE_LEVEL_UP );
            }
        }
    }

    private void ContCbButtonEscape()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            // Succeeds only when a control panel is open for a unit (position 0 or more) whose
            // control panel and escape button are both enabled. It then sets that unit's escape
            // request and closes the panel; any other case plays the warning sound.
            int _controlpanel_unitpos = BattleDispState.s_Main_ControlPanelOpen_UnitPos;
            if( _controlpanel_unitpos>=0 ){
                if( BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_IsControlPanelEnable &&
                    BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_IsEscapeButtonEnable )
                {// 逃げるコマンド要求時
                    BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_EscapeRequest = true;
                    m_LayoutSkillSetAnimeReq        = eLayoutSkillSetAnime.OFF;
                    ComSound.SetOk();
                    return;
                } 
            }
            // 使用不可の警告音

            ComSound.SetWarning();
        }
    }

    private void ContCbButtonMenu()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            // The guard above rejects input while paused, so this toggle can only switch pause on
            // here.
            m_BattleMain.PauseFg ^= true;
            
            m_BattleDispManager.Set_Pause_On( m_BattleMain.PauseFg );

            ComSound.SetOk();
        }
    }

    private void ContCbButtonAutoBattle()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }            // ポーズ中は入力不可

        if( _valid_ui ){
            // Unlike the other handlers this does not call Auto_Off; calling it first would make
            // the toggle always end at true.
            m_BattleMain.AutoFg  ^= true;

            m_BattleDispManager.Set_AutoBattle_On( m_BattleMain.AutoFg );

            ComSound.SetOk();
        }
    }

    private void ContCbButtonFastBattle()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }            // ポーズ中は入力不可

        if( _valid_ui ){
            // Toggles SpeedAutoFg and mirrors it on the fast battle indicator.
            m_BattleMain.SpeedAutoFg  ^= true;

            m_BattleDispManager.Set_FastBattle_On( m_BattleMain.SpeedAutoFg );

            ComSound.SetOk();
        }
    }


    /// <summary>
    /// Shared handler for the three skill buttons. skillpanel_pos 0 to 2 picks the slot of the unit
    /// whose control panel is open.
    /// </summary>
    private void ContCbButtonSkill_a( int skillpanel_pos )
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            int _controlpanel_unitpos = BattleDispState.s_Main_ControlPanelOpen_UnitPos;
            // Requires an open panel, a unit in the IsGo state and an enabled control panel, all
            // before the lock check.
            if( _controlpanel_unitpos>=0 &&
                BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_StateType == BattleDispState.CharaState.eStateType.IsGo &&
                BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_IsControlPanelEnable )
            {
                if( BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_SkillLock[skillpanel_pos] <= 0 )
                {// スキルロック中は発動不可
                    int skill_no    = BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_SkillId[skillpanel_pos]; // スキル番号

                    int skill_cost  = BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_SkillCost[skillpanel_pos];

                    int skill_type = BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_SKillType[skillpanel_pos];

                    if( skill_no >= 0 ){
                        // Only type 18 skills can be fired by hand, and only when the current
                        // torch cost covers the skill cost and the cool time ratio has reached
                        // 1.0. For example, a cost of 30 with 25 available falls through to the
                        // warning sound.
                        if( skill_type == 18 ) {        // プレイヤースキル
                            if( skill_cost <= BattleDispState.s_Main_TorchCost_Now &&
                                BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_CoolTimePer >= 1.0f )
                            {
                                // Stores the skill id as the unit's request, then asks the control
                                // panel to close and clears the requested selection.
                                BattleDispState.s_Chara_State[_controlpanel_unitpos].m_Chara_SkillRequest = skill_no;

                                ComSound.SetOk();

                                m_LayoutSkillSetAnimeReq    = eLayoutSkillSetAnime.OFF;
                                m_SelectUnitPanelNoReq      = -1;

                                return;
                            }
                        }
                    }
                }
            }

            ComSound.SetWarning();
        }
    }

    /// <summary>
    /// Runs the same guard and Auto_Off that ContCbButtonSkill_a runs again itself.
    /// </summary>
    private void ContCbButtonSkill1()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }
        
        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            ContCbButtonSkill_a(0);
        }
    }

    private void ContCbButtonSkill2()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            ContCbButtonSkill_a(1);
        }
    }

    private void ContCbButtonSkill3()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }
        
        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            ContCbButtonSkill_a(2);
        }
    }

    private void ContCbButtonMask()
    {
        bool _valid_ui = true;  // UI入力有効フラグ

        if( m_BattleMain.Calc.gameStartFlag == false )      { _valid_ui = false; }  // 開始前は入力不可
        if( m_BattleMain.PauseFg )                          { _valid_ui = false; }

        if( _valid_ui ){
            Auto_Off( m_BattleMain );

            m_SkillPanelMaskFg = true;
        }
    }

    /**
     * パネル選択時の処理を行う
     */
    private void ContUnitPanelUpdate()
    {
        //--------------------------------
        // 選択処理
        //--------------------------------
        for( int i=0; i<PANEL_NUM; i++)
        {
            // A panel touched on the previous frame requests selection. If several were touched,
            // the highest index wins, because later calls overwrite the request.
            if( m_Disp2DUnitPanel[i].BasePanelTouchFrm == m_MainFrm-1 )
            {
                SetSelectUnitPanelNo( i );
            }
        }
        // Drops the request when the selected panel no longer reports itself as selected.
        if( m_SelectUnitPanelNo >= 0 && !m_Disp2DUnitPanel[ m_SelectUnitPanelNo ].ChkSelectPanel() )
        {
            m_SelectUnitPanelNoReq  = -1;
        }

        // With this option, any touch release anywhere clears the requested selection.
        if( BattleDispState.s_Main_OtherTouchCancelSystem )
        {
            float px,py;
            if( GameInput.GetTouchRelease( out px, out py ) )
            {
                SetSelectUnitPanelNo( -1 );
            }
        }

        // A change waits for the control panel. If the panel is ON, the first pass only requests
        // it closed. The selection switches on a later frame, once the panel is no longer ON and
        // the animation frames are used up. The old panel is deselected before the new one is
        // selected.
        if( m_SelectUnitPanelNo != m_SelectUnitPanelNoReq )
        {
            if( m_LayoutSkillSetAnime == eLayoutSkillSetAnime.ON ) {
                if( m_SkillPanelAnimeRestFrm <= 0 ) {
                    m_LayoutSkillSetAnimeReq    = eLayoutSkillSetAnime.OFF;
                }
            } else if( m_SkillPanelAnimeRestFrm <= 0 ) {
                if( m_SelectUnitPanelNo >= 0 )
                {
                    m_Disp2DUnitPanel[ m_SelectUnitPanelNo ].SetSelectPanel( false );
                }

                m_SelectUnitPanelNo = m_SelectUnitPanelNoReq;

                if( m_SelectUnitPanelNo >= 0 )
                {
                    m_Disp2DUnitPanel[ m_SelectUnitPanelNo ].SetSelectPanel( true );
                }
            }
        }
    }

    /**
     * 選択パネル番号の要求
     */
    private void SetSelectUnitPanelNo( int unit_no )
    {
        m_SelectUnitPanelNoReq = unit_no;
    }
    
    public bool IsViewLaneSelectPanel() 
    {
        // True only for a valid requested panel whose unit's goFlag is false. No request, or an
        // index outside the state array, gives false.
        if( 0<=m_SelectUnitPanelNoReq && m_SelectUnitPanelNoReq<BattleDispState.s_Chara_State.Length )
        {
            if( m_BattleMain.Calc.GetUnitInfo( BattleDispState.s_Chara_State[m_SelectUnitPanelNoReq].m_Chara_UnitId ).goFlag ) {
               return false;
            } else {
                return true;
            }
        } else {
            return false;
        }
    }


    /**
     * その他の演出の更新
     */
    private void ContOtherDataUpdate()
    {
        string str;

        //-----------------------------------------
        // 有効化 ( デフォルト )
        //-----------------------------------------
        for( int i=0; i<(int)eViewButton.NUM; i++ )
        {
            // Every button is enabled again at the start of each frame. The checks below, with the
            // tutorial block last, then disable whatever is not allowed, so their order decides
            // the final state.
            if( m_ViewButton[i] != null ) {
                m_ViewButton[i].TouchAnimeForbid     = false;
                m_BaseUic[ i ].IsEnable             = true;
            }
        }
        for( int i=0; i<m_Disp2DUnitPanel.Length; i++ )
        {
            m_Disp2DUnitPanel[i].SetTutoPanelButtonPossible( true );
        }
        
        // トーチ関連演出
        m_ViewData.    SetDisp_Torch( m_ScaleLevel, m_ScaleLvUpCost );
        // The level-up cost text turns yellow while the torch cost is below m_ScaleLvUpCost. Cost
        // and max cost turn sky blue once the cost reaches its maximum.
        if( BattleDispState.s_Main_TorchCost_Now < m_ScaleLvUpCost )
        {// レベルアップコスト不足
            m_ViewData.    m_LevelUpNeedCost_Root.SetColor_Yellow();
        } else {
            m_ViewData.    m_LevelUpNeedCost_Root.SetColor_Nomal();
        }
        if( BattleDispState.s_Main_TorchCost_Now >= BattleDispState.s_Main_TorchCost_Max )
        {// コストマックス
            m_ViewData.m_Cost_Root.SetColor_SkyBlue();
            m_ViewData.m_MaxCost_Root.SetColor_SkyBlue();
        } else {
            m_ViewData.m_Cost_Root.SetColor_Nomal();
            m_ViewData.    m_MaxCost_Root.SetColor_Nomal();
        }

        m_ViewSwf[ (int)eAnimView.SCALE_EFF1 ].SpAnime.IsDisp = true;
        m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime.IsDisp = true;

        // -1 skips this block. At 0 the level-up effect plays once with labels 0 to 1; after that
        // the counter keeps rising and no longer changes anything here.
        if( m_ScaleLvUpAfterCnt >= 0 ){
            if( m_ScaleLvUpAfterCnt == 0 )
            {
                short anime_ind     = 0;
                short anime_lp      = 1;
                m_ViewSwf[ (int)eAnimView.SCALE_EFF1 ].SpAnime.PlayOnceByLabel(
                            anime_ind, anime_lp );

                this.m_ViewSwf[ (int)eAnimView.SCALE_EFF1 ].SpAnime.IsDisp = true;
            }

            m_ScaleLvUpAfterCnt++;
        }

        if( BattleDispState.s_Main_TorchCost_Now >= BattleDispState.s_Main_TorchCost_Max ){
            if( !m_CostMaxAnimeFg )
            {
                m_CostMaxAnimeFg = true;
            }
        } else {
            m_CostMaxAnimeFg = false;
        }

        // While a level-up is possible, the looping ready effect starts once, guarded by
        // m_LevelUpOkAnimeFg. Otherwise label 1 is played once on every frame and the guard is
        // cleared, so the loop starts again when the cost is reached.
        if( BattleDispState.s_Main_TorchCost_Now >= m_ScaleLvUpCost && m_ScaleLevel<m_ScaleLevelMax )
        {// レベルアップOKアニメ開始
            if( !m_LevelUpOkAnimeFg )
            {
                short anime_ind     = 0;
                short anime_lp      = 1;
                m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime.PlayLoopByLabel(
                            anime_ind, anime_lp );

                m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime.IsDisp = true;

                m_LevelUpOkAnimeFg = true;
            }
        } else {// 待機アニメ
            short anime_ind     = 1;
            m_ViewSwf[ (int)eAnimView.SCALE_EFF2 ].SpAnime.PlayOnceByLabel(
                        anime_ind, anime_ind );

            m_LevelUpOkAnimeFg = false;
        }

        // The three scale buttons share one state: enabled only with enough cost and no alert
        // window. This test does not look at the maximum level.
        if( BattleDispState.s_Main_TorchCost_Now >= m_ScaleLvUpCost &&
            !ComAlart.ChkWindowDisp() )
        {// レベルアップボタン非OFFボタン
            m_ViewButton[ (int)eViewButton.SCALE_UP ].TouchAnimeForbid = false;
            m_BaseUic   [ (int)eViewButton.SCALE_UP ].IsEnable = true;
            m_ViewButton[ (int)eViewButton.SCALE_UP2 ].TouchAnimeForbid = false;
            m_BaseUic   [ (int)eViewButton.SCALE_UP2 ].IsEnable = true;
            m_ViewButton[ (int)eViewButton.SCALE_UP3 ].TouchAnimeForbid = false;
            m_BaseUic   [ (int)eViewButton.SCALE_UP3 ].IsEnable = true;
        } else {
            m_ViewButton[ (int)eViewButton.SCALE_UP ].TouchAnimeForbid = true;
            m_BaseUic   [ (int)eViewButton.SCALE_UP ].IsEnable = false;
            m_ViewButton[ (int)eViewButton.SCALE_UP2 ].TouchAnimeForbid = true;
            m_BaseUic   [ (int)eViewButton.SCALE_UP2 ].IsEnable = false;
            m_ViewButton[ (int)eViewButton.SCALE_UP3 ].TouchAnimeForbid = true;
            m_BaseUic   [ (int)eViewButton.SCALE_UP3 ].IsEnable = false;
        }

        // 火炎大魔法
        if( !BattleDispState.s_BombDora_IsEnable )
        {// 起動不可
            this.m_BattleDispManager.Set_BombDora( false );
        } else {
            this.m_BattleDispManager.Set_BombDora( true );

            // An alert window blocks the player skill button here, and the menu button below.
            if( ComAlart.ChkWindowDisp() )
            {// ウィンドウ表示中
                m_BaseUic[ (int)eViewButton.PLAYER_SKILL ].IsEnable = false;
                m_ViewButton[ (int)eViewButton.PLAYER_SKILL ].TouchAnimeForbid = true;
            } else {
                m_BaseUic[ (int)eViewButton.PLAYER_SKILL ].IsEnable = true;
                m_ViewButton[ (int)eViewButton.PLAYER_SKILL ].TouchAnimeForbid = false;
            }
        }

        // メニューボタン
        if( ComAlart.ChkWindowDisp() )
        {// ウィンドウ表示中
            m_BaseUic[ (int)eViewButton.MENU ].IsEnable = false;
            m_ViewButton[ (int)eViewButton.MENU ].TouchAnimeForbid = true;
        } else {
            m_BaseUic[ (int)eViewButton.MENU ].IsEnable = true;
            m_ViewButton[ (int)eViewButton.MENU ].TouchAnimeForbid = false;
        }


        //-----------------------------------------
        // スキルロゴ
        //-----------------------------------------
        if( m_SkillLogoCnt == 0 )
        {
            // At count 0 the logo opens and its name and description are filled in; arena battles
            // have the description rewritten by ComArena.
            m_ViewData.    m_BattleLayout_SkillLogo.      Animation_On( SKILL_LOGO_ANIME_ST_SEC );
            
            m_ViewText[ (int)eViewText.SKILL_NAME ].Text
                = ParamCommon.GetSkill( m_SkillLogoNo ).GetName();
            m_ViewText[ (int)eViewText.SKILL_NAME ].enabled = true;
            
            str                                     = ParamCommon.GetSkill( m_SkillLogoNo ).GetInfoText( m_SkillLogoLv, true, 0 );
            if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ) { str = ComArena.ConvSkillInfoArena( str ); }     // アリーナ専用スキル説明置き換え
            m_ViewText[ (int)eViewText.SKILL_PARAM ].Text
                = str;
            m_ViewText[ (int)eViewText.SKILL_PARAM ].enabled = true;
        } else if( m_SkillLogoCnt < 0 )
        {
            // On every idle frame the close animation is started again with a one-frame duration.
            m_ViewData.    m_BattleLayout_SkillLogo.      Animation_Off( AppEnv.GetFrameSec() );
        }

        if( m_SkillLogoCnt >= 0 )
        {
            // For example, at 30 fps the limit is (int)(30*2.5)=75, so after 76 increments the
            // count goes back to -1.
            m_SkillLogoCnt++;
            if( m_SkillLogoCnt > (int)(AppEnv.GetFrameRate()*SKILL_LOGO_DISP_SEC) )
            {
                m_SkillLogoCnt = -1;
            }
        }

        m_ViewData.    m_BattleLayout_SkillLogo.AnimationUpdate();

        //-----------------------------------------
        // スキルパネル
        //-----------------------------------------
        if( m_LayoutSkillSetAnime != m_LayoutSkillSetAnimeReq )
        {
            // A differing request is applied once: the matching animation starts and the rest
            // frames are set. Opening the panel with a double touch also sets UiEscapeFg and runs
            // the escape handler.
            m_LayoutSkillSetAnime = m_LayoutSkillSetAnimeReq;

            if( m_LayoutSkillSetAnime == eLayoutSkillSetAnime.ON ) {
                if( this.m_BattleMain.Calc.touchDouble ) { this.m_BattleMain.UiEscapeFg = true; ContCbButtonEscape(); }
                m_ViewData.    m_BattleLayout_ControlPanel.   Animation_On( PANEL_ANIME_SEC );
            } else {
                m_ViewData.    m_BattleLayout_ControlPanel.   Animation_Off( PANEL_ANIME_SEC );
            }
            m_SkillPanelAnimeRestFrm = (int)(AppEnv.GetFrameRate() * PANEL_ANIME_SEC);
        }


        m_ViewData.    m_BattleLayout_ControlPanel.   AnimationUpdate();

        if( m_SkillPanelAnimeRestFrm > 0 )
        {
            m_SkillPanelAnimeRestFrm--;
        }

        //-----------------------------------------
        // チュートリアル
        //-----------------------------------------
        if( m_BattleMain.Calc.Tuto.TutoNo != BattleTutoCont.eTutoNo.NONE )
        {
            for( int i=0; i<(int)eViewButton.NUM; i++ )
            {
                // During a tutorial, any enabled button that ChkButtonPossible1 rejects for its
                // index is disabled; slots with no view are skipped.
                if( m_BaseUic[ i ].IsEnable && !m_BattleMain.Calc.Tuto.ChkButtonPossible1( i ) ) {
                    if( m_ViewButton[ i ] != null )
                    {
                        m_BaseUic[ i ].IsEnable = false;
                        m_ViewButton[ i ].TouchAnimeForbid     = true;
                    }
                }
            }
            for( int i=0; i<m_Disp2DUnitPanel.Length; i++ )
            {
                m_Disp2DUnitPanel[i].ChkTutoPanelButton();
            }
        }

        //-----------------------------------------
        // タイム残量
        //-----------------------------------------
        if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ||
            ComBattle.BattleType == ComBattle.eBattleType.CORPS ||
            BattleDispState.s_Main_GameTime < TIMER_DISP_SEC )
        {
            // Always shown in arena and corps battles, and otherwise only under 60 seconds. For
            // example, 125 seconds gives 125/60=2 and 125%60=5, formatted as "2:05".
            m_BattleDispManager.Set_Timer( true );
            int min;
            min = BattleDispState.s_Main_GameTime / TIMER_DISP_SEC;
            str = min.ToString();
            str += ":";
            min = BattleDispState.s_Main_GameTime % TIMER_DISP_SEC;
            str += min.ToString( "d2" );
            m_ViewText[ (int)eViewText.CORPS_TIME ].Text = str;
        } else {
            m_BattleDispManager.Set_Timer( false );
        }

        //-----------------------------------------
        // ダメージ表示
        //-----------------------------------------
        this.m_ViewData.m_TotalDamage_NumberView.SetNumber( BattleDispState.s_Main_TotalDamage );
        // Keeps the result view's total in step with the number shown on screen.
        this.m_Disp2DResult.TotalDamage = BattleDispState.s_Main_TotalDamage;

        if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
        {// アリーナ時はトータルダメージ非表示
            m_BattleDispManager.Set_TotalDamage( false );
        } else {
            m_BattleDispManager.Set_TotalDamage( true );
        }
    }

    /**
     * 拡縮入力
     */
    private void ContWideCameraInput()
    {
        GameInput.eTouchType    type               = GameInput.eTouchType.NONE;
        float                   posx, posy;
        bool                    valid_unit         = false;

        // Touch is ignored for one call after SetCameraPosAdd during a tutorial, and for one call
        // after SetCameraNotContReq; both flags are cleared by this method.
        if( m_BattleMain.Calc.Tuto.TutoNo != BattleTutoCont.eTutoNo.NONE && m_CameraPosAddFg )
        {// チュートリアル中のカメラ移動時は入力無効
            posx = posy = 0.0f;
        }
        else if( m_CameraNotContFg )
        {// カメラ操作無効要求
            posx = posy = 0.0f;
            m_CameraNotContFg = false;
        }
        else
        {
            for( int i=0; i<m_Disp2DUnitPanel.Length; i++ )
            {
                // valid_unit becomes true when any panel reports a selection.
                if( m_Disp2DUnitPanel[i].ChkSelectPanel() ) { valid_unit = true; }
            }

            type = GameInput.GetTouchType( out posx, out posy );
        }
        m_CameraPosAddFg = false;


        if( !m_WideCamContFg )
        {
            m_WideCamContFrm = 0;

            // With no drag running, no touch clears the mask flag, and a touch start between y 80
            // and 380 begins a drag.
            if( type == GameInput.eTouchType.NONE )
            {// 入力していないときはスキルマスク解除
                m_SkillPanelMaskFg = false;
            } else if( type == GameInput.eTouchType.INPUT_START ) {
                if( posy>80f && posy<380f )
                {
                    m_WideCamTouchPos[0]    = (int)posx;
                    m_WideCamTouchPos[1]    = (int)posy;

                    m_WideCamContFg         = true;
                }
            }
        }
        else
        {
            m_WideCamContFrm++;

            // Lifting the finger ends the drag.
            if( type == GameInput.eTouchType.NONE )
            {
                m_WideCamContFg  = false;
            } else {
                // A selected panel together with a touched skill button stops camera movement for
                // this frame.
                if( valid_unit && m_SkillPanelMaskFg ) { return; }

                // Only one-finger drags move the camera. More fingers reset the frame count, which
                // brings back the three-frame wait.
                if( TouchManager.Instance.TouchCount == 1 )
                {
                    int dist;
                    // Movement to the right and upward adds to dist and lowers the percent. For
                    // example, from 100,200 to 120,190, dist is 20+10=30, so the percent drops by
                    // 30/5=6 and is then clamped to 0 to 100.
                    if( m_WideCamContFrm > 3 ){
                        dist = ((int)posx-m_WideCamTouchPos[0]);
                        dist += m_WideCamTouchPos[1] - (int)posy;
                    } else {
                        dist = 0;
                    }

                    m_WideCamPosPer -= dist / WIDE_CAMERA_CONT_SPEED;
                    if( m_WideCamPosPer < 0 ) { m_WideCamPosPer = 0; }
                    if( m_WideCamPosPer > 100 ) { m_WideCamPosPer = 100; }

                    // The stored position is updated each frame, so each step measures motion
                    // since the last frame.
                    m_WideCamTouchPos[0]    = (int)posx;
                    m_WideCamTouchPos[1]    = (int)posy;
                } else {
                    m_WideCamContFrm = 0;
                }
                
            }

        }
    }

    /**
     * バトルメイン
     */
    private void ContBattleMain( BattleCalc calc )
    {
        int         i;
        bool        input_flag          = true;

        //-----------------------------------------------------
        // 演出のUI起動
        //-----------------------------------------------------
        // 初期表示動作演出
        if( m_MainFrm == 0 )
        {
            // First battle frame: refreshes the panels, shows the layouts and the control panel,
            // and shows the HP bar only in arena battles.
            SetUnitPanelDataStart( calc );
            this.m_ViewData.    m_BattleLayout_Main.         SetDisp( true );
            this.m_ViewData.    m_BattleLayout_SkillLogo.    SetDisp( true );

            this.m_BattleDispManager.Set_ControlPanel( true );
            if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
            {
                this.m_BattleDispManager.Set_HpBar( true );
            } else {
                this.m_BattleDispManager.Set_HpBar( false );
            }
        }
        m_MainFrm++;

        // END and WIN stop input handling, but the layouts still update and draw below.
        if( calc.GameState == BattleCalc.EStateType.END     // 戦闘終了で入力不可
        ||  calc.GameState == BattleCalc.EStateType.WIN )        // 破壊タブレット演出で入力不可
        {
            input_flag = false;
        }

        // Always true after the increment above.
        if( m_MainFrm>0 )
        {
            ContUnitPanelUpdate();
        }


        for( i=0; i<PANEL_NUM; i++ )
        {
            m_Disp2DUnitPanel[i].ContUnitPanelData();
        }

        ContOtherDataUpdate();
        
        //--------------------------------
        // 入力処理更新
        //--------------------------------
        if( input_flag )
        {
            // For CntAfterSleep values 1 to 30 the menu handler runs once to pause, except in
            // tutorials. At other times the Android back key runs the menu handler, again except
            // in tutorials.
            if( ComUpdate.Instance.CntAfterSleep >= 1 
             && ComUpdate.Instance.CntAfterSleep <= 30 ) {
                if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ) {
                    // チュートリアルではポーズボタン無効
                } else {
                    if( !m_BattleMain.PauseFg ) { // 初期状態false
                        ContCbButtonMenu();
                    }
                }
            } else {
                if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ) {
                    // チュートリアルではAndroid戻る無効
                } else if( TouchInput.GetAndroidBack() ) { ContCbButtonMenu(); }
            }

            ContWideCameraInput();
            
            m_UicManagerBase.Update( true, true );
            
            // Buttons 1 to 3 are the three scale-up parts. Touching any of them shows the touch
            // state on the other two for one frame, so the three look like one button.
            if( m_ViewButton[1].sta == ImageButton.State.touch ) {
                m_ViewButton[2].SetStateOneFrm( ImageButton.State.touch );
                m_ViewButton[3].SetStateOneFrm( ImageButton.State.touch );
            }
            if( m_ViewButton[2].sta == ImageButton.State.touch ) {
                m_ViewButton[1].SetStateOneFrm( ImageButton.State.touch );
                m_ViewButton[3].SetStateOneFrm( ImageButton.State.touch );
            }
            if( m_ViewButton[3].sta == ImageButton.State.touch ) {
                m_ViewButton[1].SetStateOneFrm( ImageButton.State.touch );
                m_ViewButton[2].SetStateOneFrm( ImageButton.State.touch );
            }
        }

        // The indicators are synced from BattleMain's flags on every battle frame.
        m_BattleDispManager.Set_Pause_On( m_BattleMain.PauseFg );
        m_BattleDispManager.Set_AutoBattle_On( this.BattleMain.AutoFg );
        m_BattleDispManager.Set_FastBattle_On(this.BattleMain.SpeedAutoFg);

        //--------------------------------
        // 画面更新
        //--------------------------------
        m_ViewData.    m_BattleLayout_Main.                           Update();
        m_ViewData.    m_BattleLayout_ControlPanel.Update();
        m_ViewData.    m_BattleLayout_SkillLogo.Update();
        m_ViewData.    m_BattleLayout_TotalDamage.Update();
        // The total damage layout animates only while the manager shows it.
        if( this.BattleDispManager.Get_TotalDamage() ) { m_ViewData.    m_BattleLayout_TotalDamage.AnimationUpdate(); }
        m_ViewData.m_BattleLayout_AchieveBox.Update();
        m_ViewData.    m_BattleLayout_AchieveBox.AnimationUpdate();

        // All layout updates run before any layout is drawn.
        m_ViewData.    m_BattleLayout_Main.Draw();

        m_ViewData.    m_BattleLayout_ControlPanel.Draw();

        m_ViewData.    m_BattleLayout_SkillLogo.Draw();

        m_ViewData.    m_BattleLayout_TotalDamage.Draw();

        m_ViewData.    m_BattleLayout_AchieveBox.Draw();

        // レイドボーナス数表示
        if( !m_ViewSwf[ (int)eAnimView.BONUS_RAID ].SpAnime.IsDisp )
        {
            // The raid bonus count text follows the visibility of its icon animation and is drawn
            // in both cases.
            m_ViewText[ (int)eViewText.BONUS_RAID ].enabled = false;
            m_ViewText[ (int)eViewText.BONUS_RAID ].Draw();
        } else {
            m_ViewText[ (int)eViewText.BONUS_RAID ].enabled = true;
            m_ViewText[ (int)eViewText.BONUS_RAID ].Draw();
        }

    }

    /**
     * リザルトを出すまで待つ
     */
    private void ContDirResultMain()
    {
        // RESULT1 resets the result flags and the raid logo step on every frame it runs.
        if( m_BattleMain.MainStep == BattleMain.eMainStep.CONT_DIR_RESULT1 )
        {//勝利演出開始時
            m_Disp2DResult_Flag = false;
            m_Disp2DResult_StartReq = 0;
            m_ContinuePopupReq = false;

            m_LogoFindRaidStep  = 0;
        }
        else 
        if( m_BattleMain.MainStep == BattleMain.eMainStep.CONT_DIR_RESULT2 )
        {//勝利演出後
            // After ten result callbacks the counter resets and the result is flagged as shown. A
            // continue popup is wanted when ResultWinTeam is not 0, but never in corps or arena
            // battles, and never when no continues are left.
            if( m_Disp2DResult_StartReq >= 10 ) {
                m_Disp2DResult_StartReq = 0;

                m_Disp2DResult_Flag = true;

                m_ContinuePopupReq = false;
                if( m_Disp2DResult.ResultWinTeam == 0 ) {
                } else {
                    m_ContinuePopupReq = true;
                }
                // コンティニューなし
                if( ComBattle.BattleType == ComBattle.eBattleType.CORPS ||
                    ComBattle.BattleType == ComBattle.eBattleType.ARENA )
                {
                    m_ContinuePopupReq = false;
                }
                if( ComBattle.ContinueCount <= 0 ) { m_ContinuePopupReq = false; }
            }

            // The popup runs until ContContinueUpdate returns true. After it, if a raid was found,
            // the raid logo plays and must end before m_Disp2DResult.ContMain runs; nothing runs
            // while BattleMain.ResultContinueReq is set.
            if( m_ContinuePopupReq )
            {
                if( m_Disp2DResult.ContContinueUpdate() ){
                    m_ContinuePopupReq = false;
                }
            }
            else if( m_Disp2DResult_Flag && !m_BattleMain.ResultContinueReq ){

                if( ComBattle.FindRaidFg != ComBattle.eCorpsBattleType.NONE && m_LogoFindRaidStep >= 0 )
                {//レイドロゴ表示
                    // Step 0 picks one of four logos: INIT_RAID uses the RAID2 pair, other raid
                    // kinds use the RAID1 pair, and the rare flag picks the rare one of each pair.
                    // Step 1 waits for the end of that same logo and then sets -1.
                    if( m_LogoFindRaidStep == 0 ){
                        if( ComBattle.FindRaidFg == ComBattle.eCorpsBattleType.INIT_RAID ){
                            if( ComBattle.FindRareRaidFg ){
                                SetLogoStart( eAnimView.LOGO_RARE_RAID2 );
                            } else {
                                SetLogoStart( eAnimView.LOGO_RAID2 );
                            }
                        } else {
                            if( ComBattle.FindRareRaidFg ){
                                SetLogoStart( eAnimView.LOGO_RARE_RAID1 );
                            } else {
                                SetLogoStart( eAnimView.LOGO_RAID1 );
                            }
                        }

                        m_BattleMain.Sound.SetPlaySe( BattleSound.eSeNo.RAID_LOGO );//レイドの効果音

                        m_LogoFindRaidStep = 1;
                    } else {
                        if( ComBattle.FindRaidFg == ComBattle.eCorpsBattleType.INIT_RAID ){
                            if( ComBattle.FindRareRaidFg ){
                                if( ChkLogoEnd( eAnimView.LOGO_RARE_RAID2 ) ){
                                    m_LogoFindRaidStep = -1;
                                }
                            } else {
                                if( ChkLogoEnd( eAnimView.LOGO_RAID2 ) ){
                                    m_LogoFindRaidStep = -1;
                                }
                            }
                        } else {
                            if( ComBattle.FindRareRaidFg ){
                                if( ChkLogoEnd( eAnimView.LOGO_RARE_RAID1 ) ){
                                    m_LogoFindRaidStep = -1;
                                }
                            } else {
                                if( ChkLogoEnd( eAnimView.LOGO_RAID1 ) ){
                                    m_LogoFindRaidStep = -1;
                                }
                            }
                        }
                    }
                } else {
                    m_Disp2DResult.ContMain();
                }
            }
        }
    }

    private void ContSpAnimeUpdate()
    {
        int         i;

        // A queued spirit voice counts down once per frame and plays when it reaches 0; all three
        // slots then return to -1. For example, at 30 fps REST_CNT starts at 30 and the voice
        // plays on the 30th call.
        if( m_SpiritVoice[(int)eSpiritVoiceReq.REST_CNT] > 0 )
        {
            m_SpiritVoice[(int)eSpiritVoiceReq.REST_CNT]--;
            if( m_SpiritVoice[(int)eSpiritVoiceReq.REST_CNT] <= 0 )
            {
                BattleSound.SetSpiritVoice(
                            m_SpiritVoice[(int)eSpiritVoiceReq.SPIRIT_NO],
                            m_SpiritVoice[(int)eSpiritVoiceReq.VOICE_NO] );

                m_SpiritVoice[(int)eSpiritVoiceReq.SPIRIT_NO] = -1;
                m_SpiritVoice[(int)eSpiritVoiceReq.VOICE_NO]  = -1;
                m_SpiritVoice[(int)eSpiritVoiceReq.REST_CNT]  = -1;
            }
        }


        // Only the 19 animations registered with the renderer are checked.
        for( i=0; i<(int)eAnimView.NUM; i++ )       // eAnimView.NUM
        {
            if( i == (int)eAnimView.LOGO_BOSS ) {
                // Starting from 30, the delay plays BOSS_LOGO on the 30th frame and then rests at
                // -1.
                if( m_BossAppearanceVoiceDelay >= 0 )
                {
                    m_BossAppearanceVoiceDelay--;

                    if( m_BossAppearanceVoiceDelay <= 0 )
                    {
                        m_BattleMain.Sound.SetPlaySe( BattleSound.eSeNo.BOSS_LOGO );
                        m_BossAppearanceVoiceDelay = -1;
                    }
                }

                // The boss logo hides only while its step is 0, once its frame has reached the end
                // and is above 0, whatever its play pattern.
                if( m_BossAppearanceStep == 0 &&
                    m_SpAnime[i].CurrentFrame >= m_SpAnime[i].EndFrame &&
                    m_SpAnime[i].CurrentFrame > 0 )
                {
                    m_SpAnime[ i ].IsDisp = false;
                    m_SpAnime[ i ].Translate( -2000.0f, -2000.0f );

                    m_BossAppearanceStep = -1;

                }
            }
            else
            {
                // Other logos hide when shown, not looping and at or past their end frame; the
                // CurrentFrame > 0 test keeps one that sits at frame 0 from being hidden.
                if( m_SpAnime[ i ].IsDisp &&
                    m_SpAnime[ i ].PlayPattern != SpriteAnime.EnPlayPattern.PLAY_LOOP &&
                    m_SpAnime[ i ].CurrentFrame >= m_SpAnime[ i ].EndFrame &&
                    m_SpAnime[ i ].CurrentFrame > 0 )
                {
                    m_SpAnime[ i ].IsDisp = false;
                    // Hidden logos are also moved back off screen to -2000,-2000.
                    m_SpAnime[ i ].Translate( -2000.0f, -2000.0f );
                }
            }
        }
    }

    //-----------------------------------------------------
    // 外部用関数
    //-----------------------------------------------------
    public void SetMustPanelOff( int a_frame )
    {
        this.m_BattleDispManager.Set_MustPanelOff( a_frame );
    }

    public void SetMustPanelOff_Reset()
    {
        this.m_BattleDispManager.Set_MustPanelOff( 0 );
    }

    public void SetSkillViewMode_End()
    {
        this.m_BattleDispManager.Set_MustPanelOff( 0 );
    }

    /// <summary>
    /// True while the manager's panel-off count is above 0.
    /// </summary>
    public bool GetSetMustPanelOff()
    {
        return this.m_BattleDispManager.Get_MustPanelOff() > 0 ? true : false;
    }

    public void SetBomStart()
    {
        // Replaces the textures of the second cut-in part with TexBomDra2D[1], then moves all
        // three parts to 0,0 and plays them once.
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM2 ].SetSpriteReplaceTextureAll( m_BattleMain.Load.TexBomDra2D[1], 425 );
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM1 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM2 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM3 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM1 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM2 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM3 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM1 ].IsDisp = true;
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM2 ].IsDisp = true;
        this.m_SpAnime[ (int)eAnimView.CUTIN_BOM3 ].IsDisp = true;
    }

    public void SetAigisStart( long unit_id, int skill_id, int skill_lv )
    {
        // Weapon parameter 3 picks the background cut-in (0 for A, 1 for B, 2 or more for C,
        // negative for none), and parameter 5 gives the spirit index. Without unit info, type
        // stays 0 and the spirit index stays -1.
        BattleUnitInfo      unit_info   = m_BattleMain.Calc.GetUnitInfo( unit_id );
        PlayerDataInfo      pla_info    = m_BattleMain.Calc.GetPlayerData( unit_id );

        int                 type        = 0;
        int                 spirit_ind  = -1;
        int                 voice_ind   = 4;        // スキル発動ボイス

        if( unit_info != null )
        {
            PlayerDataInfo pla = m_BattleMain.Calc.GetPlayerData( unit_info.id );
            
            if( pla != null )
            {
                type          = ParamCommon.GetWeapon( pla.weaponId ).GetParam( 3 );
                spirit_ind    = ParamCommon.GetWeapon( pla.weaponId ).GetParam( 5 );
                
                // The spirit texture is indexed by the unitPos of the player looked up from
                // unit_id. It replaces the second cut-in part's texture only when the spirit index
                // is above 0 and a texture exists.
                if( spirit_ind > 0 && m_SpiritTexture[ pla_info.unitPos ] != null )
                {
                    this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS2 ].SetSpriteReplaceTextureAll( m_SpiritTexture[ pla_info.unitPos ], 424 );
                }
                
                // A skill id of 0 or more also starts the skill name logo.
                if( skill_id >= 0 ) { SetUnitSkillLogoReq( skill_id, skill_lv ); }
            }
        }

        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS1 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS1 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS1 ].IsDisp = true;
        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS2 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS2 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS2 ].IsDisp = true;
        this.m_SpAnime[ (int)eAnimView.CUTIN_SKILNAMEEF1 ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)eAnimView.CUTIN_SKILNAMEEF1 ].PlayNormalOnce();
        this.m_SpAnime[ (int)eAnimView.CUTIN_SKILNAMEEF1 ].IsDisp = true;

        if( type == 0 )
        {
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_A ].Translate( 0.0f, 0.0f );
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_A ].PlayNormalOnce();
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_A ].IsDisp = true;

        } else if( type == 1 ) {
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_B ].Translate( 0.0f, 0.0f );
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_B ].PlayNormalOnce();
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_B ].IsDisp = true;

        } else if( type >= 2 ){
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_C ].Translate( 0.0f, 0.0f );
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_C ].PlayNormalOnce();
            this.m_SpAnime[ (int)eAnimView.CUTIN_AIGIS_C ].IsDisp = true;
        }
        
        // 精霊ボイス
        if( ComOption.VolVoice >= 0 && voice_ind > 0 ) {
            // Voice 4 is the default; the RECOVER type uses 5, and the listed support kinds use 6.
            // The voice is queued for SKILL_SPIRIT_VOICE_SEC worth of frames instead of playing at
            // once.
            switch( (eSkillType)ParamCommon.GetSkillFromId( skill_id ).GetParam( 2 ) )
            {
                case eSkillType.RECOVER:        voice_ind = 5;      break;      // 回復ボイス
                case eSkillType.DEFENSE:
                case eSkillType.SYNERGY:
                case eSkillType.PARAMETER:
                case eSkillType.PARAM_UP:
                case eSkillType.PARAM_DOWN:
                case eSkillType.AB_STATE:       voice_ind = 6;      break;      // 補助ボイス
            }
            m_SpiritVoice[(int)eSpiritVoiceReq.SPIRIT_NO]   = spirit_ind;
            m_SpiritVoice[(int)eSpiritVoiceReq.VOICE_NO]    = voice_ind;
            m_SpiritVoice[(int)eSpiritVoiceReq.REST_CNT]    = (int)(AppEnv.GetFrameRate() * SKILL_SPIRIT_VOICE_SEC);
        }
    }

    /// <summary>
    /// Moves the logo to 0,0 and plays it once; ContSpAnimeUpdate hides it after its end.
    /// </summary>
    public void SetLogoStart( eAnimView type )
    {
        this.m_SpAnime[ (int)type ].Translate( 0.0f, 0.0f );
        this.m_SpAnime[ (int)type ].PlayNormalOnce();
    }

    public void SetLogoEnd( eAnimView type )
    {
        // Jumping to the end frame makes ChkLogoEnd return true and lets ContSpAnimeUpdate hide
        // the logo.
        this.m_SpAnime[ (int)type ].CurrentFrame    = this.m_SpAnime[ (int)type ].EndFrame;
    }

    public bool SetLogoStart_Boss()
    {
        // Plays labels 0 to 3 once, arms hiding through m_BossAppearanceStep, and delays the boss
        // sound by 30 frames.
        this.m_SpAnime[ (int)eAnimView.LOGO_BOSS ].Translate( 0.0f, 0.0f );
        short anime_ind     = 0;
        short anime_lp      = 3;
        this.m_SpAnime[ (int)eAnimView.LOGO_BOSS ].PlayOnceByLabel(
                    anime_ind, anime_lp );
        this.m_SpAnime[ (int)eAnimView.LOGO_BOSS ].IsDisp = true;

        m_BossAppearanceStep = 0;
        m_BossAppearanceVoiceDelay = 30;

        return true;
    }

    public bool SetLogoEnd_Boss()
    {
        // Always returns true; ContSpAnimeUpdate closes the boss logo on its own.
        return true;
    }

    public bool ChkLogoEnd( eAnimView type )
    {
        if( m_SpAnime[ (int)type ].CurrentFrame     >= m_SpAnime[ (int)type ].EndFrame )
        {
            return true;
        }
        return false;
    }

    public void SetBossHpStart( int max_hp, int start_hp )
    {
        m_Disp2DResult.SetBossHpStart( max_hp, start_hp );
    }

    public void SetBossHpNow( int now_hp )
    {
        m_Disp2DResult.SetBossHpNow( now_hp );
    }

    public void SetScaleLvUpCost( int cost )
    {
        m_ScaleLvUpCost = cost;
    }
    
    public void SetScaleLevel( int level, int levelmax )
    {
        m_ScaleLevel = level;
        m_ScaleLevelMax = levelmax;
    }

    public long GetSelectUnitPanel()
    {
        // Returns the unit id of the first panel that reports a selection, or -1 when none does.
        for( int i=0; i<m_Disp2DUnitPanel.Length; i++ )
        {
            if( m_Disp2DUnitPanel[i].ChkSelectPanel() )
            {
                return m_Disp2DUnitPanel[i].UnitId;
            }
        }
        return -1;
    }

    public void SetUnitSkillLogoReq( int skill_no, int skill_lv )
    {
        // A count of 0 makes the next ContOtherDataUpdate open the logo with this skill and level.
        m_SkillLogoNo   = skill_no;
        m_SkillLogoCnt  = 0;
        m_SkillLogoLv   = skill_lv;
    }

    public bool ChkScaleUpReq()
    {
        // Read and clear, so each press is reported once.
        bool        ret_flag    = m_ScaleUpReq;
        m_ScaleUpReq            = false;
        return ret_flag;
    }
    
    public int GetCameraPosPer()
    {
        return m_WideCamPosPer;
    }

    public void SetCameraPosPer( int per )
    {
        m_WideCamPosPer = per;
    }

    public void SetCameraPosAdd( int add )
    {
        // Clamped to 0 to 100; for example, 95 plus 10 gives 100. The flag makes the next tutorial
        // call of ContWideCameraInput ignore the touch.
        m_WideCamPosPer+=add;

        if( m_WideCamPosPer < 0 ) { m_WideCamPosPer = 0; }
        if( m_WideCamPosPer > 100 ) { m_WideCamPosPer = 100; }

        m_CameraPosAddFg = true;
    }

    private bool m_CameraPosAddFg;

    public void SetCameraNotContReq()
    {
        m_CameraNotContFg = true;
    }

    private bool m_CameraNotContFg = false;

    public void SetResultData( int win_team, int sec )
    {
        m_Disp2DResult.SetResultParam( win_team, sec );
    }

    public void SetDropItemFg( int drop_no )
    {
        // Icons 0 to 2 react only the first time. Icon 3, the raid bonus, replays and updates its
        // "x" count text on every call. drop_no must be 0 to 3.
        if( m_CompDropItemFg[drop_no] && drop_no != 3) { return; }

        m_CompDropItemFg[drop_no] = true;

        if( this.m_ViewSwf[ (int)eAnimView.BONUS_BLUE+drop_no ] != null ) {
            // Plays labels 1 to 2 once on the icon.
            short anime_ind     = 1;
            short anime_lp      = 2;
            this.m_ViewSwf[ (int)eAnimView.BONUS_BLUE+drop_no ].SpAnime.PlayOnceByLabel(
                        anime_ind, anime_lp );
        }
        if (drop_no == 3)
        {
            this.m_ViewText[(int)eViewText.BONUS_RAID].Text = "x" + m_BattleMain.Calc.bonusCount;
            this.m_ViewText[(int)eViewText.BONUS_RAID].enabled = true;
        }
        this.m_BattleDispManager.Set_DropItem( drop_no, true );
    }

    public void SetSpecialTreasure( int data_no )
    {
        // Data whose first field is 0 is skipped. Field 3 lights a drop icon only when it is 0, 1
        // or 2. Field 2 is then set to 1, and the treasure text goes to the achieve box.
        if( m_BattleMain.TresureData[ data_no ][0] == 0 ) { return; }

        for( int i=0; i<3; i++ )
        {
            if( i == m_BattleMain.TresureData[ data_no ][3] )
            {
                SetDropItemFg( i );
                break;
            }
        }

        m_BattleMain.TresureData[ data_no ][2] = 1;

        String      _message;

        _message    = m_BattleMain.GetTreasureExplane( data_no );
        AchieveBox_Play( _message );
    }

    //! CallBack用
    public bool CallBack_ViewResultUi_From_BattleDir()
    {
        // Each call counts toward the 10 calls that ContDirResultMain waits for, capped at 100. It
        // returns true once the result view is flagged as shown.
        if( m_Disp2DResult_StartReq < 100 ) { m_Disp2DResult_StartReq++; }
        if( m_Disp2DResult_Flag ) { return true; }
        return false;
    }

    /**
     * 戦闘開始画面を表示する
     */
	public bool CallBack_ViewStartUi_From_BattleDir()
    {
        // Creates the start screen only once; repeated calls keep the existing one and leave the
        // step unchanged.
        if( m_BattleDisp2DStart == null ) {
            m_BattleDisp2DStart = new BattleDisp2DStart();

            m_BattleDisp2DStart.SetDisp_Root( true );

            m_BattleDisp2DStart_Step    = 0;
        }

        return true;
    }

    /**
     * スタート待ち
     */
    public bool CallBack_WaitStartUi_From_BattleDir()
    {
        if( m_BattleDisp2DStart != null ) {
            m_BattleDisp2DStart.Update();
        }

        // Step 0 shows loading until BackGroundLoadFg is set, step 1 waits for a touch release,
        // and step 2 passes one frame with both parts hidden. Step 3 destroys the screen, resets
        // the step and returns true; every other call returns false.
        switch( m_BattleDisp2DStart_Step ) {
            case 0:
                m_BattleDisp2DStart.SetDisp_Loading( true );
                m_BattleDisp2DStart.SetDisp_Start( false );

                if( m_BattleMain.BackGroundLoadFg )
                {
                    m_BattleDisp2DStart.SetDisp_Loading( false );
                    m_BattleDisp2DStart.SetDisp_Start( true );

                    m_BattleDisp2DStart_Step++;
                }
                break;

            // タップ待ち
            case 1:

                m_BattleDisp2DStart.SetDisp_Loading( false );
                m_BattleDisp2DStart.SetDisp_Start( true );

                float px,py;
                if( GameInput.GetTouchRelease( out px, out py ) )
                {
                    m_BattleDisp2DStart.SetDisp_Loading( false );
                    m_BattleDisp2DStart.SetDisp_Start( false );

                    m_BattleDisp2DStart_Step++;
                }
                break;

            // 戻り待ち
            case 2:
                m_BattleDisp2DStart.SetDisp_Loading( false );
                m_BattleDisp2DStart.SetDisp_Start( false );

                m_BattleDisp2DStart_Step++;
                break;

            // 終了
            case 3:
                if( m_BattleDisp2DStart != null ) {
                    m_BattleDisp2DStart.SetDisp_Root( false );

                    m_BattleDisp2DStart.Destroy();
                    m_BattleDisp2DStart = null;
                }

                m_BattleDisp2DStart_Step = 0;

                return true;    // 終了
        }

        return false;
    }

    /**
     * ボス登場処理を開始
     */
    public bool CallBack_OpenBossUi_From_BattleDir()
    {
        return this.SetLogoStart_Boss();
    }

    /**
     * ボス登場処理を終了
     */
    public bool CallBack_CloseBossUi_From_BattleDir()
    {
        return this.SetLogoEnd_Boss();
    }

    /**
     * レイドロゴを画面外へ移動する
     */
    public void SetCorpsDispOff()
    {
        // Parks both raid logos off screen; the rare raid logos are not moved here.
        m_SpAnime[ (int)eAnimView.LOGO_RAID1 ].Translate( -2000.0f, -2000.0f );
        m_SpAnime[ (int)eAnimView.LOGO_RAID2 ].Translate( -2000.0f, -2000.0f );
    }
}
