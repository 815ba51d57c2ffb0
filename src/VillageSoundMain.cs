//====================================================================================================
/**
 * 村サウンドメイン
 */
//====================================================================================================
public class VillageSoundMain {
	/** 定数 */
	/// <summary> SEチャンネル最大 </summary>
	private	const	int	SE_CH_MAX					= 4;
	/// <summary> BGM再生を始めるウェイトフレーム </summary>
	private	const	int	VILLAGE_MAIN_BGM_RAG		= 20;
	/// <summary> BGM自動再生ストップの秒数最大 </summary>
	private	const	int	VILLAGE_MAIN_AUTO_STOP_SEC_MAX = 8;

	/** メンバ変数 */
	/// <summary> 村メイン </summary>
	private VillageMain m_Main = null;
	/// <summary> EasySoundクラス </summary>
	private EasySound m_EasySound = null;
	/// <summary> BGMフェードアウト中か </summary>
	private bool m_BgmFadeOutFg = false;
	/// <summary> BGMの前のボリューム </summary>
	private float m_BgmVolOld = 0f;
	/// <summary> BGM自動再生ストップフレームカウント </summary>
	private int m_CntBgmAutoPlayStop = 0;
	/// <summary> BGM自動再生をストップするか </summary>
	private bool m_BgmAutoPlayStop = false;

#region データテーブル（ハードコーディング）
// 各種BGMテーブル
	/// <summary> ハードコーディング用ファイル名リスト、m_BgmTypeの順位に対応する。 </summary>
	public static string[] m_BgmNameList =
	{
		"bgm001",
		"bgm002",
		"bgm003",
		"bgm004",
		"bgm005",
		"bgm006",
		"bgm007",
		"bgm008",
		"bgm009",
		"bgm010",
		"bgm011",
		"bgm012",
		"bgm013",
		"bgm014",
		"bgm015",
		"bgm016",
		"bgm001",
	};

	/// <summary>
	/// Order must match eSeType, because PlaySe and PlayVoice pass (int)eSeType as the index into
	/// this loaded list. Each trailing comment names the member at that index; both hold 60
	/// entries.
	/// </summary>
	private string[] m_SeNameList = new string[]
	{
		// Village
		"Village/vlg_se00",						// DEV_STONE
		"Village/vlg_se01",						// DEV_WOOD
		"Village/vlg_se02",						// DEV_BONE
		"Village/vlg_se03",						// FINISH_FACI
		"Village/vlg_se04",						// STANDBY_WEDGE
		"Village/vlg_se05",						// START_SOLO
		"Village/vlg_se06",						// START_EXP
		"Village/vlg_se07",						// START_UNION_BTL
		"Village/vlg_se08",						// TOUCH_TORCH
		"Village/vlg_se09",						// DEST_WEDGE
		"Village/vlg_se10",						// START_BUILD
		"Village/vlg_se11",						// TOUCH_SCALE_A
		"Village/vlg_se12",						// TOUCH_SCALE_B
		"Village/vlg_se13",						// TOUCH_SCALE_C
		"Village/crf_se00",						// CREATE_WEAPON_A
		"Village/crf_se01",						// CREATE_WEAPON_B
		"Village/crf_se02",						// CREATE_WEAPON_C
		"Village/crf_se07",						// ENH_WEAPON_A
		"Village/crf_se08",						// ENH_WEAPON_B
		"Village/crf_se09",						// ENH_WEAPON_C
		"Village/com_se100",					// CHARA_SCOUT
		"Village/com_se101",					// CHARA_DISMISS
		"Village/com_gaya",						// GAYA_NOISE
		"Village/com_fw_se01",					// BUILD_SET
		"Village/com_fw_se08",					// BUILD_COMP
		"Village/com_fw_se10",					// BAR_VISIT
		"Village/com_fw_se15",					// GACHA_LEVEL1
		"Village/com_fw_se16",					// GACHA_LEVEL2
		"Village/com_fw_se17",					// GACHA_LEVEL3
		"Village/com_fw_se14",					// GACHA_START1
		"Village/com_fw_se19",					// GACHA_START2
		"Village/btl_se02",						// GACHA_DIR1
		"Village/btl_se08",						// GACHA_DIR2
		"Village/com_se104",					// GACHA_STAMP
		"Village/com_fw_se01_e1",				// BUILD_SET2
		"Village/com_fw_se11_e1",				// DEVELOP
		"Village/com_fw_se18_e1",				// MAIL_GET_ITEM
		"Village/com_fw_se26",					// ENH_WEAPON_D
		"Village/com_fw_se35a",					// MOVING1
		"Village/com_fw_se35b",					// MOVING2
		"Village/com_fw_se21",					// EQ_WEAPON_SHIELD
		"Village/com_fw_se22",					// EQ_WEAPON_SWORD
		"Village/com_fw_se23",					// EQ_WEAPON_AXE
		"Village/com_fw_se24",					// EQ_WEAPON_HAMMER
		"Village/com_fw_se25",					// EQ_WEAPON_BOW
		"Village/btl_se09",						// EQ_WEAPON_COMP
		"Village/vo_bar_0020",					// VOICE_BAR1
		"Village/vo_inn_0010",					// VOICE_INN1
		"Village/vo_smith_0010",				// VOICE_GACHA1
		"Village/vo_smith_0030",				// VOICE_ENH1
		"Village/vo_headq_0020",				// VOICE_QUEST1
		"Village/vo_corps",						// VOICE_CORPS1
		"Village/vo_shop_0010",					// VOICE_SHOP1
		"Village/com_fw_se27",					// STORY_PAGE
		"Village/com_fw_se28",					// STORY_SE1
		"Village/com_fw_se29",					// STORY_SE2
		"Village/com_fw_se30",					// STORY_SE3
		"Village/com_fw_se31",					// STORY_SE4
		"Village/com_fw_se32",					// STORY_SE5
		"Village/btl_se04",						// EXPEDITION_FAILED
	};
#endregion
	/** プロパティ */
	/// <summary> 今現在流しているBGM </summary>
	private eBgmType	m_BgmType		= eBgmType.NONE;
	/// <summary> これから流すBGM </summary>
	private eBgmType	m_BgmTypeReq	= eBgmType.NONE;
	/// <summary> BGMを要求したシーン </summary>
	private VillageMain.eVilScene m_BgmReqScene	= VillageMain.eVilScene.NONE;

	/** メソッド */
	/// <summary>
	/// 再生中BGM
	/// </summary>
	public eBgmType BgmType
	{
		get	{ return m_BgmType; }
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageSoundMain( VillageMain parent )
	{
		m_Main = parent;
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	~VillageSoundMain()
	{
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	public void InitStart()
	{
		// SE playback gets 4 channels (SE_CH_MAX).
		Sound.Initialize( SE_CH_MAX );
		// BGM is loaded from m_BgmNameList, so PlayBgmLoop((int)m_BgmType) in ContBgmMain relies
		// on that list keeping eBgmType order.
		ComSound.LoadBgm( m_BgmNameList, 0 );
		AssetBundleData.SetDeleteData( AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.BGM_DATA, 0 ), false, false );
		m_EasySound = EasySound.Initialize();
		// SE bundle number is 4, or 5 when LowTextureFg is set. ContSeLoad works out the same
		// number, and the two must stay in step.
		int no = 4;
		if( ComUpdate.Instance.LowTextureFg == true )
		{
			no++;
		}
		// EasySound.Initialize may give null. Every SE and voice method checks m_EasySound and
		// returns -1 or does nothing in that case.
		if( m_EasySound != null )
		{
			m_EasySound.LoadSe( m_SeNameList, AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.SE_DATA, no ), false );
		}
		AssetBundleData.SetDeleteData( AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.SE_DATA, no ), false, false );
		// ComDrama用のSEインスタンスセット
		ComDrama.SetSound( this/*サウンドインスタンスど決め打ち*/ );
		// ComDrama用のSEインスタンスセット
		ComDrama.SetSoundVoice( EasySound.Initialize()/*サウンドインスタンスど決め打ち*/ );
	}

	/// <summary>
	/// 終了
	/// </summary>
	public void SetFinish()
	{
		// ComDrama用のSEインスタンスセット
		ComDrama.SetSound( null );
		// ComDrama用のSEインスタンスセット
		ComDrama.SetSoundVoice( null );
		// The ComDrama references are cleared even when sound was never set up; only the BGM stop
		// and the releases depend on Sound.Instance.
		if( Sound.Instance == null )	return;

		ComSound.StopBgm();
		Sound.Instance.Release();
		m_EasySound.Release();
		m_EasySound = null;
	}

	/// <summary>
	/// SE継続ロード
	/// </summary>
	public bool ContSeLoad()
	{
		// Must pick the same bundle number as InitStart: 4, or 5 under LowTextureFg.
		int	no	= 4;
		if( ComUpdate.Instance.LowTextureFg == true )
		{
			no++;
		}
		// Results 1, 2 and 3 all report true; the caller cannot tell them apart.
		switch( AssetBundleData.ContReadReq( AssetBundleDef.eKind.SE_DATA , no, false ) )
		{
		case 1:
			return true;
		case 2:
		case 3:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// BGM継続ロード
	/// </summary>
	public bool ContBgmLoad()
	{
		return true;
	}

	/// <summary>
	/// 継続メイン
	/// </summary>
	public void ContMain()
	{
		ContBgmMain();
	}

	/// <summary>
	///     BGM継続メイン、LoadBgm内での状態でテーブルを自動的に選ぶ。
	/// </summary>
	private void ContBgmSelect()
	{
		// flg is true when no scene owns the current request, or when the scene that called
		// PlayBgm has been left. Only then may automatic selection replace m_BgmTypeReq, so a
		// PlayBgm request holds for as long as its scene stays current.
		bool	flg	= false;
		// リクエストシーン指定によるBGM処理
		if( m_BgmReqScene != VillageMain.eVilScene.NONE )
		{
			// 指定シーンから他シーンへの遷移で消去
			if( m_BgmReqScene != m_Main.VilScene )
			{
				flg	= true;
			}
		}
		else
		{
			flg	= true;
		}
		if( flg == true )
		{
			// BGM自動再生ストップ
			if( m_CntBgmAutoPlayStop > 0 )
			{
				// Counts calls, not seconds, and only ticks while flg is true. With 8 s at 30 fps
				// the auto-stop lasts 240 calls.
				m_CntBgmAutoPlayStop--;
				if( m_CntBgmAutoPlayStop <= 0 )
				{
					m_BgmAutoPlayStop	= false;
				}
			}
			// Scenes whose value is below 6, and the branch below, leave m_BgmTypeReq as it was.
			if( (int)m_Main.VilScene < 6 )
			{
				// 村
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.MAKEUNION_SEARCHUNION ||
				m_Main.VilScene == VillageMain.eVilScene.SELLIST_LISTUP ||
				m_Main.VilScene == VillageMain.eVilScene.EQUIP ||
				m_Main.VilScene == VillageMain.eVilScene.VOANIME_RW ||
				m_Main.VilScene == VillageMain.eVilScene.VOANIME_EVW )
			{
				// 村
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.UNION_INFO ||
				m_Main.VilScene == VillageMain.eVilScene.UNION_APPLYWAITLIST ||
				m_Main.VilScene == VillageMain.eVilScene.MAKEUNION_VIEW ||
				m_Main.VilScene == VillageMain.eVilScene.MAKEUNION_SEARCHUNION ||
				m_Main.VilScene == VillageMain.eVilScene.MAKEUNION_JOINREQUESTUNION )
			{
				// ミリオンパレード
				m_BgmTypeReq	= eBgmType.STORY06;
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.ORGANIZE_VIEW )
			{
				// 編成
				m_BgmTypeReq	= eBgmType.STORY06;
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.ARENATOP_VIEW ||
				m_Main.VilScene == VillageMain.eVilScene.ARENA_RANKING ||
				m_Main.VilScene == VillageMain.eVilScene.ARENA_MAIN )
			{
				// アリーナ
				m_BgmTypeReq	= eBgmType.STORY06;
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.GACHA_ANIME ||
				m_Main.VilScene == VillageMain.eVilScene.GACHA_VIEW ||
				m_Main.VilScene == VillageMain.eVilScene.GACHA_RESULT )
			{
				// ガチャ
				m_BgmTypeReq	= eBgmType.SMITH;
			}
			else if( m_Main.VilScene == VillageMain.eVilScene.FAC_INN )
			{
				// 酒場
				m_BgmTypeReq	= eBgmType.STORY04;
			}
			else if( m_Main.CntVilScene >= VILLAGE_MAIN_BGM_RAG &&
				m_BgmAutoPlayStop == false )
			{
				// 村。但しシーンが変わった直後はBGMを再生しない。（猶予フレームを用意）
				m_BgmTypeReq	= eBgmType.VILLAGE;
			}
		}
	}

	/// <summary>
	/// BGM継続メイン
	/// </summary>
	public void ContBgmMain()
	{
		// サウンド未使用
		if( Sound.Instance == null )		return;
		// Selection runs before the volume check, so requests keep updating while BGM is muted.
		ContBgmSelect();

		// On the change to zero volume, m_BgmType is reset to NONE. When volume comes back,
		// m_BgmType then differs from m_BgmTypeReq and the loop starts again.
		if( m_BgmVolOld != ComOption.GetVolBgmPer() )
		{
			if( ComOption.GetVolBgmPer() <= 0f )
			{
				m_BgmType	= eBgmType.NONE;
				ComSound.StopBgm();
			}
		}
		m_BgmVolOld	= ComOption.GetVolBgmPer();
		// At zero volume nothing is played or stopped past this point.
		if( ComOption.GetVolBgmPer() <= 0f )
		{
			return;
		}

		// 指定なし
		if( m_BgmTypeReq == eBgmType.NONE )
		{
			// During a timed StopBgm, this waits for the fade to finish instead of cutting it with
			// StopBgm. After that it stops BGM on every call while no BGM is requested.
			m_BgmType = m_BgmTypeReq;
			// フェードアウト終了
			if( m_BgmFadeOutFg == true )
			{
				if( ComSound.ChkBgmPlay() == false )
				{
					m_BgmFadeOutFg = false;
				}
			}
			else
			{
				ComSound.StopBgm();
			}
		}
		// 前の状態と同じではない
		else if( m_BgmType != m_BgmTypeReq )
		{
			m_BgmType = m_BgmTypeReq;
			// Runs only when the request changes, so the loop is not restarted every call.
			ComSound.PlayBgmLoop( (int)m_BgmType );
		}
		ComSound.SetBgmVolume( 1.0f );
	}

	/// <summary>
	/// BGMを鳴らせる
	/// </summary>
	public void PlayBgm( eBgmType bgm_no )
	{
		// The calling scene is recorded, so ContBgmSelect will not override this request until
		// VilScene changes.
		m_BgmReqScene	= m_Main.VilScene;
		// BGM番号
		m_BgmTypeReq	= bgm_no;
	}
	
	/// <summary>
	/// BGMを止める
	/// </summary>
	public void StopBgm( float time = 0 )
	{
		// A time of 0 or less stops at once. Otherwise a fade-out is started and flagged so that
		// ContBgmMain waits for it to end.
		if( time <= 0 )
		{
			ComSound.StopBgm();
			m_BgmFadeOutFg = false;
		}
		else
		{
			ComSound.SetBgmFadeOutSec( time );
			m_BgmFadeOutFg = true;
		}
		// Clearing both types does not prevent the next ContBgmSelect from requesting VILLAGE
		// again when no scene owns the request.
		m_BgmType		= eBgmType.NONE;
		m_BgmTypeReq	= eBgmType.NONE;
	}

	/// <summary>
	/// BGM自動再生をストップしている時間を指定
	/// </summary>
	public void SetBgmAutoPlayStop( bool fg1 )
	{
		m_BgmAutoPlayStop	= fg1;
		if( m_BgmAutoPlayStop == true )
		{
			// Seconds are turned into calls, e.g. 8 × 30 fps = 240. Setting false ends the
			// auto-stop at once.
			m_CntBgmAutoPlayStop	= VILLAGE_MAIN_AUTO_STOP_SEC_MAX * AppEnv.GetFrameRate();
		}
		else
		{
			m_CntBgmAutoPlayStop	= 0;
		}
	}

	/// <summary>
	/// BGM停止シーンを設定（この画面でBGMが鳴りやんだ時に再生リクエストを出さない）
	/// </summary>
	public void StopBgmScene()
	{
		// With no owning scene, ContBgmSelect resumes automatic selection on its next call.
		m_BgmReqScene	= VillageMain.eVilScene.NONE;
	}

	/// <summary>
	/// SE再生
	/// </summary>
	public int PlaySe( eSeType se_no )
	{
		// Returns -1 when no EasySound is loaded; otherwise returns the value from EasySound.
		if( m_EasySound != null )
		{
			return m_EasySound.PlaySe( (int)se_no );
		}
		return -1;
	}
	
	/// <summary>
	/// SEループ再生
	/// </summary>
	public int PlaySeLoop( eSeType se_no )
	{
		if( m_EasySound != null )
		{
			return m_EasySound.PlaySe( (int)se_no, 1f, 1f, true, -1 );
		}
		return -1;
	}

	/// <summary>
	/// VOICE再生
	/// </summary>
	public int PlaySeVoice( eSeType se_no )
	{
		if( m_EasySound != null )
		{
			return m_EasySound.PlayVoice( (int)se_no );
		}
		return -1;
	}
	
	/// <summary>
	/// VOICEループ再生
	/// </summary>
	public int PlaySeVoiceLoop( eSeType se_no )
	{
		if( m_EasySound != null )
		{
			return m_EasySound.PlayVoice( (int)se_no, 1f, 1f, true, -1 );
		}
		return -1;
	}

	/// <summary>
	/// SE停止
	/// </summary>
	public void StopSe( int ch = -1 )
	{
		if( m_EasySound != null )
		{
			// A negative ch stops every SE; zero or more stops only that one.
			if( ch < 0 )
			{
				m_EasySound.StopSeAll();
			}
			else
			{
				m_EasySound.StopSe( ch );
			}
		}
	}
	
	/// <summary>
	/// BGM番号からBGMタイプを調べる
	/// </summary>
	public static eBgmType GetBgmType( int no )
	{
		// D3 pads to three digits, e.g. 5 gives "bgm005", found at index 4, which is BATTLE4.
		// Negative or unlisted numbers give NONE.
		string	tmp	= "bgm" + no.ToString( "D3" );
		for( int i=0; i<m_BgmNameList.Length; i++ )
		{
			// The first match wins, so "bgm001" always maps to VILLAGE and never to the later
			// entry that shares the name.
			if( m_BgmNameList[i] == tmp )
			{
				return (eBgmType)i;
			}
		}
		return eBgmType.NONE;
	}


	/// <summary> バトル等々で使用するBGM種類 </summary>
	public enum eBgmType
	{
		/// <summary>
		/// Being -1 keeps NONE outside every valid index of m_BgmNameList.
		/// </summary>
		NONE = -1,	// ＢＧＭなしの場合

		/// <summary> 村 </summary>
		VILLAGE = 0,
		/// <summary> バトル１ </summary>
		BATTLE1,
		/// <summary> バトル２ </summary>
		BATTLE2,
		/// <summary> バトル３ </summary>
		BATTLE3,
		/// <summary> バトル４ </summary>
		BATTLE4,
		/// <summary> ブリーフィング </summary>
		BRIEFING,
		/// <summary> 鍛冶屋 </summary>
		SMITH,
		/// <summary> 酒屋 </summary>
		BAR,
		/// <summary> 宿屋 </summary>
		INN,
		/// <summary> リザルトテロップ </summary>
		RESULT,
		/// <summary> ストーリー1 </summary>
		STORY01,
		/// <summary> ストーリー2 </summary>
		STORY02,
		/// <summary> ストーリー3 </summary>
		STORY03,
		/// <summary> ストーリー4 </summary>
		STORY04,
		/// <summary> ストーリー5 </summary>
		STORY05,
		/// <summary> ストーリー6 </summary>
		STORY06,
		/// <summary> 連合 </summary>
		UNION,

		/// <summary>
		/// NUM is 17, equal to the length of m_BgmNameList.
		/// </summary>
		NUM
	};

	/// <summary> 各種SEタイプ </summary>
	public enum eSeType
	{
		/// <summary>
		/// Order must match m_SeNameList entry for entry.
		/// </summary>
		DEV_STONE = 0,		// 開発処理石
		DEV_WOOD,			// 開発処理木
		DEV_BONE,			// 開発処理骨
		FINISH_FACI,		// 開発完了
		STANDBY_WEDGE,		// 開発待ち楔
		START_SOLO,			// ソロ出撃
		START_EXP,			// 遠征出撃
		START_UNION_BTL,	// 連合出撃
		TOUCH_TORCH,		// 松明にタッチ
		DEST_WEDGE,			// 楔撤去
		START_BUILD,		// 作成開始
		TOUCH_SCALE_A,		// A天秤にタッチ
		TOUCH_SCALE_B,		// B天秤にタッチ
		TOUCH_SCALE_C,		// C天秤にタッチ
		CREATE_WEAPON_A,	// A武器制作
		CREATE_WEAPON_B,	// B武器制作
		CREATE_WEAPON_C,	// C武器制作
		ENH_WEAPON_A,		// A武器強化
		ENH_WEAPON_B,		// B武器強化
		ENH_WEAPON_C,		// C武器強化
		CHARA_SCOUT,		// キャラ雇う
		CHARA_DISMISS,		// キャラ解雇
		GAYA_NOISE,			// ガヤ
		BUILD_SET,			// 開発セット
		BUILD_COMP,			// 開発完了
		BAR_VISIT,			// バー入店時
		GACHA_LEVEL1,		// ガチャ　レベル1
		GACHA_LEVEL2,		// ガチャ　レベル2
		GACHA_LEVEL3,		// ガチャ　レベル3
		GACHA_START1,		// ガチャ　起動
		GACHA_START2,		// ガチャ　起動（ドア）
		GACHA_DIR1,			// ガチャ　演出（煙）
		GACHA_DIR2,			// ガチャ　演出（炎）
		GACHA_STAMP,		// ガチャ　判子
		BUILD_SET2,			// 開発セット
		DEVELOP,			// 開発
		MAIL_GET_ITEM,		// メールアイテム獲得
		ENH_WEAPON_D,		// 武器強化
		MOVING1,			// ）        移動
		MOVING2,			// ）        移動

		/// <summary> 装備変更盾 </summary>
		EQ_WEAPON_SHIELD,
		/// <summary> 装備変更剣 </summary>
		EQ_WEAPON_SWORD,
		/// <summary> 装備変更斧 </summary>
		EQ_WEAPON_AXE,
		/// <summary> 装備変更ハンマー </summary>
		EQ_WEAPON_HAMMER,
		/// <summary> 装備変更弓 </summary>
		EQ_WEAPON_BOW,
		/// <summary> 装備変更完了 </summary>
		EQ_WEAPON_COMP,

		// ボイス
		VOICE_BAR1,			// バー
		VOICE_INN1,			// 酒場・クエスト高額報酬
		VOICE_GACHA1,		// ガチャ
		VOICE_ENH1,			// 強化
		VOICE_QUEST1,		// クエスト一覧
		VOICE_CORPS1,		// 鍛冶屋攻撃
		VOICE_SHOP1,		// 鍛冶屋購入

		STORY_PAGE, // めくり
		STORY_SE1,	// ストーリー特殊SE1
		STORY_SE2,	// ストーリー特殊SE2
		STORY_SE3,	// ストーリー特殊SE3
		STORY_SE4,	// ストーリー特殊SE4
		STORY_SE5,	// ストーリー特殊SE5

		/// <summary>遠征失敗のエビテキ</summary>
		EXPEDITION_FAILED,

		/// <summary>
		/// NUM is 60, equal to the length of m_SeNameList.
		/// </summary>
		NUM			// SEのMAX
	};
}
