/*
 * Wraps the game's sound back ends behind static calls. Sound effects go through SysSound by
 * eSeList value, and music goes through CriSound by cue index. The static constructor makes sure
 * both back ends are initialized before any member runs. Music needs calls in a set order: LoadBgm
 * records the cue names and asks CriInstaller to install the .hca files, ChkLoadBgmComp is polled
 * until every file is installed, and PlayBgm then takes a position in that last loaded list.
 * SetEndAll drops the list, so LoadBgm must run again before the next PlayBgm.
 */
using UnityEngine;


public static class ComSound
{
    /// <summary>
    /// Prefix for music files. LoadBgm and ChkLoadBgmComp both build names as BGM_DIR + name +
    /// ".hca" and must keep doing so identically, or the installed check will never match.
    /// </summary>
    private const	string	BGM_DIR					= "sound/bgm/";
    /// <summary>
    /// Scales every music volume set through PlayBgm and SetBgmVolume down to 40 percent before any
    /// other factor.
    /// </summary>
    private const	float	BGM_VOLUME_PER			= 0.4f;
    
    public const	float	SE_VOLUME_PER			= 0.5f;
    public const	float	VOICE_VOLUME_PER		= 1.0f;
    
    public const	float	SOUND_3D_PER			= 0.3f;
    public const	int		ASSET_BUNDLE_TITLE		= 1;
    public const	int		ASSET_BUNDLE_VILLAGE	= 0;
    public const	int		ASSET_BUNDLE_BATTLE		= 2;
    public const	int		ASSET_BUNDLE_TUTO		= 6;
    public const	int		ASSET_BUNDLE_SE_BATTLE	= 0;
    public const	int		ASSET_BUNDLE_SE_SYSTEM	= 2;
    public const	int		ASSET_BUNDLE_SE_VILLAGE	= 4;

    public enum eSeList
    {
        DEFAULT		= -2,
        NONE		= -1,
        YES			= 0,
        MAP_TOUCH,		// マップで自分のいるルーム／ルートをタッチ
        MAP_PICKUP,		// マップでコマンドを掴む(移動するとき)
        MAP_DROP,		// マップでコマンドを移動
        IMPORTANT1,	// 孤島受注
        NO,
        WARNING,
        WINDOW_OPEN,
        WINDOW_CLOSE,
        WINDOW_ON,
        WINDOW_OFF,
        SELECT_TAB,	// タブ切り替え
        MONEY_UP,
        MONEY_DOWN,
        REAL_PNT_UP,
        REAL_PNT_DOWN,
        MATERIAL_UP,
        MATERIAL_DOWN,
        GET_RARE,
        GET_ITEM,
        BALOON,
        EXP_UP,
        LEVEL_UP,
        UNIT_PICKUP,
        UNIT_DROP,
        MAIL_SEND,
        MAIL_OPEN,
        TAB,
        CHANGE,
        GET_MONEY1,	// クエスト達成のお小遣い
        GET_MONEY2,	// 宝箱（ゴールド）
        GET_MONEY3,	// 宝箱（ポイント）
        ERROR,		// 通信エラー
        WINDOW_LACK,	// ウィンドウ出現（演出用だがアラート的な意味合いでしか使われていない）
        WINDOW_CONFIRM,	// ウィンドウ出現（演出用だがアラート的な意味合いでしか使われていない）
        WINDOW_GLAD,	// ウィンドウ出現（通常の宝箱など演出用）
        OTHER_DECIDE_LIGHT,	// 他画面移行（軽いもの）
        PAGE, //ページめくり
        
        NUM,
    }
    /// <summary>
    /// One name per eSeList value from YES to PAGE, 38 in all to match NUM, listed in enum order.
    /// DEFAULT and NONE are negative and have no entry. ContDataLoad hands the whole array to
    /// SysSound.LoadSe.
    /// </summary>
    private static string[] m_SeList	= new string[]{"com_se01",			// YES
                                                       "com_se01",			// マップでの移動時のタッチ音
                                                       "com_se02",			// マップでカーソルを掴む
                                                       "com_se03",			// マップでカーソルを開放
                                                       "com_fw_se02",		// 重要３
                                                       "com_se05",			// NO
                                                       "com_se24",			// ギャラリーに入った		全画面移行！？
                                                       "com_se07",			// ギャラリーを戻った
                                                       "com_se08",			// コンフィグに入った
                                                       "com_se09",			// コンフィグを戻った
                                                       "com_se10",			// スカウト画面に入った??
                                                       "com_se01",			// カードコンテンツ【調査ガチャ】で受けた時に出る音
                                                       "com_se14",			// カードコンテンツから空のカード受付開始to カード生成選択 && 
                                                       "com_se15",			// カードコンテンツから空のカード受付開始to カードステータス選択
                                                       "com_se16",			// 依頼所
                                                       "com_se17",			// １４番が呼ばれた時に鳴る
                                                       "com_se18",			// １６番で決定した時に鳴るらしいが呼ばれてないっぽい
                                                       "com_se19",			// ショップ画面
                                                       "com_se22",			// 加算		// 全画面移行だが音がでかい
                                                       "com_se23",			// 減算		// 全画面戻る
                                                       "com_se24",			// TOPに移行
                                                       "com_se25",			// 未設定
                                                       "com_se26",			// コンティニュー
                                                       "com_se29",			// 現在地ポップ
                                                       "com_se30",			// No114
                                                       "com_se31",			// 種体力ゲージ
                                                       "com_se32",			// 種ステータス
                                                       "btl_se41_2",		// 防御音
                                                       "btl_se41",		// 攻撃音
                                                       "com_se107",		// カメルタ空から海に落ちる音
                                                       "com_se108",		// SICカプセル落下音
                                                       "com_se109",		// SKVカプセル落下音
                                                       "com_fw_se04",		// 可変経験値ゲージ
                                                       "com_fw_se05",		// 可変ゴールド
                                                       "com_fw_se06",		// 可変レイシー
                                                       "com_fw_se07",		// 可変種専門家
                                                       "com_se04",			// No125 解析演出中決定確認ウィンドウ表示				
                                                       "com_page", //ページ切換
                                                   };
    /// <summary>
    /// Cue names from the latest LoadBgm, in the order given. PlayBgm indexes it by bgm_no; it is
    /// null before the first load and after SetEndAll.
    /// </summary>
    private static string[]	m_LoadCriName	= null;
    
    /// <summary>
    /// Set after the first ContDataLoad so the effects are loaded only once. SetEndAll leaves it
    /// set, so later ContDataLoad calls do not reload.
    /// </summary>
    private static bool		m_DataLoadFg	= false;
    private static bool		m_BattleVoiceOffReq	= false;
    
    /// <summary>
    /// Runs once, before the first use of any ComSound member. SysSound is created only when it has
    /// no instance yet.
    /// </summary>
    static ComSound()
    {
        if( SysSound.Instance == null )
        {
            SysSound.Initialize();
        }

        // シーンをまたいで呼び出されるので初期化はここで行う
        CriSound.Initialize();
    }
    
    public static bool BattleVoiceOffReq{
        get{ return m_BattleVoiceOffReq;   }
        set{ m_BattleVoiceOffReq=value;   }
    }
    
    // 破棄
    public static void Destroy()
    {
        // すべてのサウンドを破棄
        CriSound.Instance.Destroy();
    }

    // 初期化
    public static void InitStart()
    {
    }

    // 全て解除
    public static void SetEndAll()
    {
        if( SysSound.Instance == null )
        {
            return;
        }

        m_LoadCriName	= null;
        // Effects are stopped before SysSound is released.
        SysSound.Instance.StopSeAll();
        SysSound.Instance.Release();
    }

    // データロード
    public static bool ContDataLoad()
    {
        // 既にロードが終わっている
        if( m_DataLoadFg )
        {
            return true;
        }

        SysSound.Instance.LoadSe( m_SeList );

        m_DataLoadFg	= true;
        // Returns true on the first call and on every later one.
        return true;
    }

    // BGMロード
    public static int LoadBgm( string[] bgm_list, int asset_no=-1 )
    {
        // Builds the file list and the cue-name list side by side. For an entry "abc" the
        // installer gets "sound/bgm/abc.hca" and m_LoadCriName keeps "abc". The previous cue names
        // are replaced, so earlier bgm_no values now refer to the new list.
        string[] bgmFileNameList = new string[ bgm_list.Length ];
        m_LoadCriName			= new string[ bgm_list.Length ];
        for( int i=0; i<bgm_list.Length; i++ )
        {
            m_LoadCriName[i]	= bgm_list[ i ];
            bgmFileNameList[i]	= BGM_DIR + bgm_list[ i ] + ".hca";
        }

        CriInstaller.Instance.Install( bgmFileNameList );

        // Returns the number of requested tracks, not the number installed; ChkLoadBgmComp reports
        // installation.
        return bgm_list.Length;
    }

    // BGMロードのチェック
    public static bool ChkLoadBgmComp( string[] bgm_list )
    {
        // An empty list counts as loaded. Otherwise the first file not yet installed ends the
        // check with false.
        bool	ret	= true;
        for( int i=0; i<bgm_list.Length; i++ )
        {
            string	file_name	= BGM_DIR + bgm_list[ i ] + ".hca";
            if( !CriInstaller.Instance.IsInstalled( file_name ) )
            {
                ret	= false;
                break;
            }
        }

        return ret;
    }

    // BGM再生(ループのみ)
    public static void PlayBgmLoop( int bgm_no )
    {
        // Loop flag true, full volume, centre pan.
        PlayBgm( bgm_no, true, 1.0f, 0.0f );
    }
    // BGM再生
    public static void PlayBgm( int bgm_no, bool loop=false, float vol=1.0f, float pan=0.0f )
    {
        
        int i;
        int cue_index = 0;
        string name;

        // キュー名を取得
        name = m_LoadCriName[ bgm_no ];
        
        // キュー名をインデックスに変換
        for( i=0; i<ComBgmParam.m_BgmDataList.Length;i++ )
        {
            if( name == ComBgmParam.m_BgmDataList[i].m_FileName )
            {
                cue_index = i;
                break;
            }
        }
        
        // BGMを停止
        if( ChkBgmPlay() )
        {
            StopBgm();
        }

        // Final volume = vol * 0.4 * VolBgm / 100; for vol 1.0 and VolBgm 50 that is 0.2. The loop
        // and pan arguments are not passed on.
        vol	*= BGM_VOLUME_PER;
        vol	= vol * ComOption.VolBgm / 100;
        CriSound.Instance.PlayBgm( cue_index, vol );
    }

    public static void StopBgm()
    {
        CriSound.Instance.StopBgm();
    }

    public static bool ChkBgmPlay()
    {
        return CriSound.Instance.ChkBgmPlay();
    }
    
    // BGM再生中の時間を取得
    public static int GetBgmPlayTime()
    {
        // The CriSound play time is truncated to int.
        return (int)CriSound.Instance.GetBgmPlayTime();
    }

    public static int GetBgmPlayLength()
    {
        return 0;
    }
    
    // ボリューム調整
    public static void SetBgmVolume( float vol )
    {
        // Only the 0.4 factor is applied here. The value returned by Sound.Instance.SetBgmVolume
        // is what CriSound receives.
        vol	*= BGM_VOLUME_PER;
        
        // サウンド毎にボリュームを変える
        CriSound.Instance.SetBgmVolume( Sound.Instance.SetBgmVolume( vol ) );
    }
    public static float GetBgmVolume()
    {
        return CriSound.Instance.GetBgmVolume();
    }

    public static void SetBgmFadeOutSec( float sec )
    {
        CriSound.Instance.SetBgmFadeOutSec( sec );
    }



    // SE再生
    public static void PlaySe( eSeList se_type )
    {
        // The enum's integer value is what SysSound receives.
        SysSound.Instance.PlaySe( (int)se_type );
    }
    public static void PlaySe( eSeList se_type, float vol )
    {
        SysSound.Instance.PlaySe( (int)se_type, vol );
    }
    
    // OKボタンを押したとき
    public static void SetOk()
    {
        PlaySe( eSeList.YES );
    }
    // 「ピコーン」とか「のっとほる」とか「キャンキャンキャン」とか
    public static void SetImportant1()
    {
        PlaySe( eSeList.IMPORTANT1 );
    }
    // キャンセルボタンを押したとき
    public static void SetCancel()
    {
        PlaySe( eSeList.NO );
    }
    // 注意を促す音
    public static void SetWarning()
    {
        PlaySe( eSeList.WARNING );
    }
    public static void SetWindowOn()
    {
        PlaySe( eSeList.WINDOW_ON );
    }
    public static void SetWindowOff()
    {
        PlaySe( eSeList.WINDOW_OFF );
    }
    public static void SetWindowOpen()
    {
        PlaySe( eSeList.WINDOW_OPEN );
    }
    public static void SetWindowClose()
    {
        PlaySe( eSeList.WINDOW_CLOSE );
    }
    public static void SetTabSel()
    {
        PlaySe( eSeList.SELECT_TAB );
    }
}
