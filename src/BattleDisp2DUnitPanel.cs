/*
 * Drives one character panel of the 2D battle display. InitFlashData builds the panel's image,
 * SWF, button and absolute-layout views from this slot's shared layout in BattleViewData, and it
 * must run before any method that touches those views. After that, ContUnitPanelData is called
 * each frame and copies this slot's entry in BattleDispState.s_Chara_State onto the views. Button
 * callbacks only write requests into shared state: the touch frame or the sortie lane. The panel
 * animation uses a requested value and a current value, and a new animation plays only when the
 * two differ.
 */
using UnityEngine;

/// <summary>
/// [Battle] 2Dバトル表示 キャラクターパネルクラス
/// </summary>
public class BattleDisp2DUnitPanel {

	///----------------------------------------
	///	定数・列挙型
	///----------------------------------------

	/// <summary>
	///	定数
	/// </summary>
	// スキル数
	private const int				INPUT_SKILL_MAX = 3;
	// キャラクターパネルタッチの一押しを継続したとみなす長押し待ち時間
	private const float				PANEL_TOUCH_KEEP_LONG = 1.0f;
	// コスト桁数
	private const int				COST_DIGIT = 3;

	/// <summary>
	///	ビューイメージ列挙型
	/// </summary>
	private enum eViewImage_Other {
		WEAPON_ICON			= 0,				// 武器アイコン
		ARROW_L,								// 左矢印
		ARROW_R,								// 矢印右

		/// <summary>
		/// NUM sizes m_ViewImage_Other and the name table in InitFlashData, so the order of entries
		/// must match that table.
		/// </summary>
		NUM
	};
	/// <summary>
	/// BOARD_BASE is created from the per-slot layout, while BOARD_SUB and BOARD_FUTA are looked up
	/// inside m_LayoutPic; all three take a texture chosen by weapon rarity.
	/// </summary>
	private enum eViewImage_Board{
		BOARD_BASE			= 0,				// パネルベース別の台板
		BOARD_SUB,								// サブ
		BOARD_FUTA,								// 蓋

		/// <summary>
		/// NUM is 3 and also sizes m_ViewImage_Recover_Icon, which holds the three status textures.
		/// </summary>
		NUM
	}

	/// <summary>
	///	ビューイメージ列挙型
	/// </summary>
	private enum eViewImage_Cost {
		/// <summary>
		/// The three digit views are passed together to BattleDispViewTool.SetDispNumber to show
		/// the sally cost.
		/// </summary>
		COST_NUMBER1		= 0,				// コストの数字
		COST_NUMBER2,								// コストの数字
		COST_NUMBER3,								// コストの数字

		NUM
	};

	/// <summary>
	///	ビュースウッフ(SWF)
	/// </summary>
	private enum eViewSwf {
		/// <summary>
		/// The entries before HP_METER are created from the per-slot layout, and HP_METER onward
		/// are found in m_LayoutPic, so HP_METER is also the split point between the two SWF name
		/// tables in InitFlashData.
		/// </summary>
		SKILL_METER		= 0,				// スキルメーター
		READY_ANIME,								// スキルOK
		HP_METER,									//キャラのHPメーター

		NUM
	};

	/// <summary>
	///	描き変えの多いアビリティ等のアクション用テキスト種別
	/// </summary>
	private enum eViewTextSkill {
		NAME		=	0,
		LEVEL,
		COST,

		NUM,
	};



	/// <summary>
	///	絶対位置レイアウト(AbsoluteLayout)
	/// </summary>
	private enum eAbLayout {
		/// <summary>
		/// PIC_BASE's view receives m_LayoutPic's root, and COST_NUMBER is enabled or disabled each
		/// frame to show or hide the cost.
		/// </summary>
		COST_NUMBER			= 0,				// コストの数字
		SPIRIT,									// スピリット・武器
		PIC_BASE,
		NUM
	};

	/// <summary>送り出し先レーン 状態列挙型</summary>
	private enum eSortieType {
		/// <summary>
		/// This is the second index of m_TexUVData_Sortie: WAIT holds the normal button texture and
		/// SORTIE the pressed one.
		/// </summary>
		WAIT		=	0,
		SORTIE,
		NUM,
	};


	/// <summary>
	///	パネルビューのアニメ
	/// </summary>
	public enum eLayoutBaseAnime {
		/// <summary>
		/// Each value is passed as the animation index to Animation_List, so the order must match
		/// the layout's animation list; SetSelectPanel relies on WAIT_OFF and WAIT_ARROW being the
		/// two lowest values.
		/// </summary>
		WAIT_OFF			= 0,				//	待機。左右が閉じている
		WAIT_ARROW,								//	待機。アロー
		GO_LEFT,								//	左送り出し
		GO_RIGHT,								//	右送り出し
		
		NUM
	};



	/// <summary>
	/// Only the first MAIN_NUM (3) indices are created and registered in InitFlashData. SKILL1
	/// shares the value 3, and the arrays are sized by NUM (7), so entries from index 3 up stay
	/// null in this class.
	/// </summary>
	public enum eViewButton {
		BASE_PANEL			= 0,
		SORTIE_LANE1,
		SORTIE_LANE2,
		MAIN_NUM		= 3,						// メイン用ここまで
		
		SKILL1		=	3,
		SKILL2,
		SKILL3,
		ESCAPE,
		
		NUM,
	};








	///----------------------------------------
	///	メンバ変数
	///----------------------------------------

	///	キャラ情報
	private	long					m_UnitId = -1;
	/// <summary>
	/// This is the slot index used for every per-slot array in BattleViewData and for
	/// BattleDispState.s_Chara_State; it is fixed by the constructor.
	/// </summary>
	private	int						m_UnitPos = -1;

	///	キャラ参照
	private	BattleDisp2DMain		m_Disp2DMain;
	/// <summary>
	/// Owns the shared per-slot layouts, state-timer views and texture lists that this panel
	/// indexes by m_UnitPos.
	/// </summary>
	private	BattleViewData			m_ViewData;


	///	レイアウトカテゴリ
	private Layout					m_LayoutPic;
	private ImageView[]					m_ViewImage_Other = null;
	private ImageView[]					m_ViewImage_Board = null;
	private ImageView[]					m_ViewImage_Cost = null;
	private ImageView					m_ViewImage_Recover = null;
	/// <summary>
	/// Index 0 is used for recover, 1 for damage and 2 for the return wait, as chosen in
	/// ContUnitPanelData.
	/// </summary>
	private UvData_And_Texture[] 		m_ViewImage_Recover_Icon = null;

	private SwfView[]					m_ViewSwf = null;

	/// <summary>
	/// Each BaseUIC is bound to the main button of the same index and is registered with the
	/// parent's UicManagerBase; it is exposed through BaseUic.
	/// </summary>
	private BaseUIC[]					m_Panel_BaseUic = null;

	private AbsoluteLayout[]			m_AbLayout = null;

	//	ボタンビュー
	private ImageButton[]				m_ViewButton = null;

	// テクスチャUV
	private UvData_And_Texture[]		m_TexUVData_Board_Base = null;
	/// <summary>
	/// Both board arrays hold seven entries, indexed by weapon rarity 0 to 6.
	/// </summary>
	private UvData_And_Texture[]		m_TexUVData_Board_Sub = null;
	private UvData_And_Texture[]		m_TexUVData_Board_Futa = null;
	/// <summary>
	/// The first index is the lane (0 left, 1 right) and the second is eSortieType.
	/// </summary>
	private UvData_And_Texture[,]		m_TexUVData_Sortie = null;
	//	ベース状態
	private eLayoutBaseAnime			m_BaseAnimeType = eLayoutBaseAnime.WAIT_OFF;
	/// <summary>
	/// Writing this only queues an animation; ContUnitPanelData applies it on its next call.
	/// </summary>
	public eLayoutBaseAnime				BaseAnimeTypeReq { get{ return m_BaseAnimeTypeReq; } set{ m_BaseAnimeTypeReq = value; } }
	private eLayoutBaseAnime			m_BaseAnimeTypeReq = eLayoutBaseAnime.WAIT_OFF;	
	/// <summary>
	/// 0 means the ready SWF is hidden, 1 means its intro is playing once, and 2 means it is
	/// looping.
	/// </summary>
	private int							m_SkillOkAnimeStep = 0;						// SWF処理の状態変化あり
	/// <summary>
	/// Stays -1 until an accepted base-panel touch stores the parent's MainFrm; only InitDataClear
	/// resets it.
	/// </summary>
	private int							m_BasePanelTouchFrm = -1;					// ベース台板を触った時のフレーム。長押しかどうかの判定用
	// プロパティ
	public long UnitId { get{ return m_UnitId; } }
	public BaseUIC[] BaseUic { get{ return m_Panel_BaseUic; } }
	public int UnitPos{ get{ return m_UnitPos; } }
	public int BasePanelTouchFrm{ get{ return m_BasePanelTouchFrm; } }




	///----------------------------------------
	///	基本処理
	///----------------------------------------

	public BattleDisp2DUnitPanel(BattleViewData a_viewdata, BattleDisp2DMain parent, Render2DManager.eLayer layer, int pos)
	{
		// Only references and empty arrays are set here; no views or textures exist until
		// InitFlashData runs.
		m_ViewData = a_viewdata;
		m_Disp2DMain = parent;

		m_LayoutPic = new Layout();

		m_ViewImage_Other			= new ImageView[(int)eViewImage_Other.			NUM];
		m_ViewImage_Board			= new ImageView[(int)eViewImage_Board.			NUM];
		m_ViewImage_Cost			= new ImageView[(int)eViewImage_Cost.			NUM];
		m_ViewImage_Recover			= null;
		m_ViewImage_Recover_Icon	= new UvData_And_Texture[(int)eViewImage_Board.	NUM];
		m_ViewSwf					= new SwfView[(int)eViewSwf.					NUM];
		m_Panel_BaseUic				= new BaseUIC[(int)eViewButton.NUM];
		m_AbLayout					= new AbsoluteLayout[(int)eAbLayout.NUM];
		m_ViewButton				= new ImageButton[(int)eViewButton.NUM];
		// Seven slots each, one per rarity entry in the name tables of InitFlashData.
		m_TexUVData_Board_Base		= new UvData_And_Texture[7];
		m_TexUVData_Board_Sub		= new UvData_And_Texture[7];
		m_TexUVData_Board_Futa		= new UvData_And_Texture[7];
		m_TexUVData_Sortie			= new UvData_And_Texture[2, (int)eSortieType.NUM];
		m_UnitPos = pos;
	}
	
	public void ContChangeScene()
	{
		// The layout is destroyed before its list is cleared. After this call the view arrays are
		// null, so every other method except the tutorial and selection checks would throw until
		// the panel is rebuilt.
		m_LayoutPic.Destroy();
		m_LayoutPic.ClearList();
		m_LayoutPic = null;

		m_ViewImage_Other			= null;
		m_ViewImage_Board			= null;
		m_ViewImage_Cost			= null;
		m_ViewImage_Recover			= null;
		m_ViewImage_Recover_Icon	= null;
		m_ViewSwf					= null;
		m_AbLayout					= null;
		m_ViewButton				= null;
		m_TexUVData_Board_Base		= null;
		m_TexUVData_Board_Sub		= null;
		m_TexUVData_Board_Futa		= null;
		m_TexUVData_Sortie			= null;

		// Releases the battle texture pack that InitFlashData's first UV list draws from.
		ResourceManager.Instance.UnloadAsset("Layout/tex/battle_pack");
	}

	/// <summary>
	///	初期データクリア
	/// </summary>
	public void InitDataClear()
	{
		// Both the current and the requested animation are reset to the same value, so
		// ContUnitPanelData sees no pending change; WAIT_OFF is then played at once using the
		// current frame time.
		m_BaseAnimeType = eLayoutBaseAnime.WAIT_OFF;
		m_BaseAnimeTypeReq = eLayoutBaseAnime.WAIT_OFF;
		m_BasePanelTouchFrm = -1;

		m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].Animation_List(AppEnv.GetFrameSec(), (int)m_BaseAnimeType);
	}



	/// <summary>
	/// Flashデータ初期化
	/// </summary>
	public void InitFlashData() {

		// The SWF sprite manager is built here and handed to m_LayoutPic once the layout is read.
		SpriteAnimeManager		sprite_anime_manager = new SpriteAnimeManager();
		
		// テクスチャ準備
		TexUVList	tex_uvlist1 = new TexUVList();
		// The first UV list supplies the board, status and panel textures, and the second supplies
		// only the sortie lane textures.
		tex_uvlist1.InitTex("Layout/tex/battle_pack_uvlist", m_ViewData.m_BattlePack);
		TexUVList	tex_uvlist2 = new TexUVList();
		tex_uvlist2.InitTex("Layout/tex/battle_2_pack_uvlist", m_ViewData.m_BattlePack2);

		// 状態アイコンのテクスチャ
		m_ViewImage_Recover_Icon[0] = tex_uvlist1.GetUVDataAndTexture("btl_panel_status");
		m_ViewImage_Recover_Icon[1] = tex_uvlist1.GetUVDataAndTexture("btl_panel_status2");
		m_ViewImage_Recover_Icon[2] = tex_uvlist1.GetUVDataAndTexture("btl_panel_status3");

		// レイアウト読み込みとテクスチャ描き込み
		m_LayoutPic.ReadXmlWithCache("Layout/layout/battle/battle_sub_panel_sub_layout");
		// The XML layout is read first, then textured, then shown; the SWF manager is attached
		// only after that.
		m_LayoutPic.SettingTexture(tex_uvlist1);
		m_LayoutPic.SetDisp(true);
		// Swf用スプライトアニメマネージャ
		sprite_anime_manager.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, 2);
		m_LayoutPic.SettingSwf(sprite_anime_manager);

		// パネル
		string[] test_image_base = new string[(int)eViewImage_Other.NUM]{
			"kind_mark",
			"btn_btl_drop_left2",
			"btn_btl_drop_right2"
		};
		// コスト
		string[] test_image_cost = new string[(int)eViewImage_Cost.NUM]{
			"panel_cost_num0_1",
			"panel_cost_num0_2",
			"panel_cost_num0_3"
		};


		// スキルボード
		string[] test_swf = new string[(int)eViewSwf.HP_METER] {
			"panel_skil_meter",
			"ready_to"
		};

		// キャラクターステータス
		string[] board_swf = new string[(int)eViewSwf.NUM - (int)eViewSwf.HP_METER] {
			"panel_hp_meter",
		};
		// Names, callbacks and eViewButton indices line up position by position: 0 base panel, 1
		// left lane, 2 right lane.
		string[] test_button = new string[(int)eViewButton.MAIN_NUM] {
			"btn_panel_base",
			"btn_btl_drop_left",
			"btn_btl_drop_right"
		};
		BaseUIC.UICEventerCall[] test_button_call = new BaseUIC.UICEventerCall[(int)eViewButton.MAIN_NUM] {
			ContCbButtonBasePanelRelease,
			ContCbButtonSortieLane1,
			ContCbButtonSortieLane2
		};
		string[] test_AbLayout = new string[(int)eAbLayout.NUM] {
			"panel_cost_num",		// コスト
			"battle_sub_panel_aigis",		// スピリット・武器
			"battle_sub_panel_sub"	// 本体
		};


		// Each index is a weapon rarity. Indices 2 to 4 share the same gold name, so those three
		// ranks look identical; the same holds for the sub and lid tables below.
		string[] texUVDataBoardBase = new string[]{
			"btl_panel_base_brw",
			"btl_panel_base_silv",
			"btl_panel_base_gold",
			"btl_panel_base_gold",
			"btl_panel_base_gold",
			"btl_panel_base_pla",
			"btl_panel_base_dia"
		};

		string[] texUVDataBoardSub = new string[]{
			"btl_panel_sub_brw",
			"btl_panel_sub_silv",
			"btl_panel_sub_gold",
			"btl_panel_sub_gold",
			"btl_panel_sub_gold",
			"btl_panel_sub_pla",
			"btl_panel_sub_dia"
		};

		string[] texUVDataBoardFuta = new string[]{
			"btl_panel_futa_brw",
			"btl_panel_futa_silv",
			"btl_panel_futa_gold",
			"btl_panel_futa_gold",
			"btl_panel_futa_gold",
			"btl_panel_futa_pla",
			"btl_panel_futa_dia"
		};
		string[,] texUVDataSortie = new string[2, (int)eSortieType.NUM]{
			{"btn_btl_drop_left",
			"btn_btl_drop_left_push"},
			{"btn_btl_drop_right",
			"btn_btl_drop_right_push"},
		};

		// 台板テクスチャを渡す
		for (int i=0; i<m_TexUVData_Board_Base.Length; i++)
		{
			// The loop is bounded by the seven-slot arrays, so every name table needs at least
			// seven entries.
			m_TexUVData_Board_Base[i] = tex_uvlist1.GetUVDataAndTexture(texUVDataBoardBase[i]);
			m_TexUVData_Board_Sub[i] = tex_uvlist1.GetUVDataAndTexture(texUVDataBoardSub[i]);
			m_TexUVData_Board_Futa[i] = tex_uvlist1.GetUVDataAndTexture(texUVDataBoardFuta[i]);
		}

		// 送り出しレーンテクスチャを渡す
		for (int i=0; i<m_TexUVData_Sortie.Length/(int)eSortieType.NUM; i++)
		{
			// The outer loop runs Length / NUM = 4 / 2 = 2 times, once for each lane.
			for (int j=0; j<(int)eSortieType.NUM; j++)
			{
				m_TexUVData_Sortie[i,j] = tex_uvlist2.GetUVDataAndTexture(texUVDataSortie[i,j]);
			}
		}


		// レイアウトを読み込む AbsoluteLayoutを作成
		m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateAbsoluteView(null,
																		test_AbLayout[(int)eAbLayout.PIC_BASE]).viewbase.AddView(m_LayoutPic.Root);


		// メインのキャラビュー
		for (int i = 0; i < m_ViewImage_Other.Length; i++)
	        m_ViewImage_Other[i] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateImageView(null,
			                                                                                   test_image_base[i]).viewbase;

		// GetUVDataAndTexture and FindViewFromId results are stored without checks. An id that is
		// missing or not an ImageView leaves null here, which InitUnitPanelData would then
		// dereference.
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_BASE] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateImageView(null, "panel_base").viewbase;
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_SUB] = m_LayoutPic.FindViewFromId("btl_panel_sub_gold") as ImageView;
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA] = m_LayoutPic.FindViewFromId("btl_panel_futa_gold") as ImageView;


		// コスト
		for (int i = 0; i < m_ViewImage_Cost.Length; i++)
	        m_ViewImage_Cost[i] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateImageView(null,
			                                                                                   test_image_cost[i]).viewbase;

		// 気絶マーク
		m_ViewImage_Recover = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateImageView(null, "panel_status").viewbase;

		// スキルボード
		for (int i = 0; i < test_swf.Length; i++)
			m_ViewSwf[i] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateSwfView(null, test_swf[i]).viewbase;

		// The offset by HP_METER places the m_LayoutPic meters after the two SWFs created from the
		// per-slot layout.
		for (int i = 0; i < board_swf.Length; i++)
			m_ViewSwf[i + (int)eViewSwf.HP_METER] = m_LayoutPic.FindViewFromId(board_swf[i]) as SwfView;

		// スキル選択可能フレームが再生されないように、停止させる。
		m_ViewSwf[(int)eViewSwf.READY_ANIME].enabled = false;
		

		//	ボタンビュー
		for (int i = 0; i < test_button.Length; i++)
			m_ViewButton[i] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].
				CreateButtonView(null,
				                 test_button[i]).viewbase;

		//	絶対位置レイアウト
		for (int i = 0; i < m_AbLayout.Length; i++)
		{
			m_AbLayout[i] = m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].CreateAbsoluteView(null, test_AbLayout[i]).viewbase;
		}

		//	送り出しボタンとレーンビューのテクスチャを設定
		m_ViewButton[(int)eViewButton.SORTIE_LANE1].SetTexture(m_TexUVData_Sortie[0, (int)eSortieType.WAIT]);
		m_ViewButton[(int)eViewButton.SORTIE_LANE1].SetPushTexture(m_TexUVData_Sortie[0, (int)eSortieType.SORTIE]);
		m_ViewButton[(int)eViewButton.SORTIE_LANE2].SetTexture(m_TexUVData_Sortie[1, (int)eSortieType.WAIT]);
		m_ViewButton[(int)eViewButton.SORTIE_LANE2].SetPushTexture(m_TexUVData_Sortie[1, (int)eSortieType.SORTIE]);
		m_ViewImage_Other[(int)eViewImage_Other.ARROW_L].SetTexture(m_TexUVData_Sortie[0, (int)eSortieType.WAIT]);
		m_ViewImage_Other[(int)eViewImage_Other.ARROW_R].SetTexture(m_TexUVData_Sortie[1, (int)eSortieType.WAIT]);

		m_ViewButton[(int)eViewButton.SORTIE_LANE1].GetPixelFlag = true;
		m_ViewButton[(int)eViewButton.SORTIE_LANE2].GetPixelFlag = true;
		// ボタンを登録する
		for (int i = 0; i < (int)eViewButton.MAIN_NUM; i++)
		{
			// Each BaseUIC fires its callback on ReleaseIn and is added to the parent's UIC
			// manager, which routes touch input to it.
			m_Panel_BaseUic[i] = new BaseUIC(m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].layout, test_button[i]);
			m_Panel_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, test_button_call[i]);
			m_Disp2DMain.UicManagerBase.AddUIC(m_Panel_BaseUic[i]);
		}
	}

	
	/// <summary>
	///	コールバック：ベースパネルボタン押された
	/// </summary>
	private void ContCbButtonBasePanelRelease()
	{
		// The touch is ignored before the game starts or while paused. Otherwise auto play is
		// switched off first, even if the go check below then rejects the touch.
		bool	OnFlag = true;

		//	ゲーム始まってない
		if( this.m_Disp2DMain.BattleMain.Calc.gameStartFlag == false )
			OnFlag = false;
		//	ポーズ中
		else if( this.m_Disp2DMain.BattleMain.PauseFg == true )
			OnFlag = false;
		else
		{
			// ゲーム進行中解除
			BattleDisp2DMain.Auto_Off(m_Disp2DMain.BattleMain);
		}

		if( OnFlag == true )
		{
			BattleDispState.CharaState	chara = BattleDispState.s_Chara_State[this.UnitPos];
		
			// A panel already in IsGo always accepts the touch; any other panel needs
			// m_Chara_IsGoEnable, or the method returns without recording the frame or playing a
			// sound.
			if( chara.m_Chara_StateType != BattleDispState.CharaState.eStateType.IsGo )
			{
				if( chara.m_Chara_IsGoEnable == false )
					return;
			}
			
			// The frame is exposed through BasePanelTouchFrm for other code to compare against.
			m_BasePanelTouchFrm = m_Disp2DMain.MainFrm;
			ComSound.SetOk();			
		}
	}
	
	/// <summary>
	///	コールバック：送り出しボタン押された 左レーン
	/// </summary>
	private void ContCbButtonSortieLane1()
	{
		// Uses the same start and pause gating as the base panel, but has no go-enable check.
		bool	OnFlag = true;

		//	ゲーム始まってない
		if( this.m_Disp2DMain.BattleMain.Calc.gameStartFlag == false )
			OnFlag = false;
		//	ポーズ中
		else if( this.m_Disp2DMain.BattleMain.PauseFg == true )
			OnFlag = false;
		else
		{
			// ゲーム進行中解除
			BattleDisp2DMain.Auto_Off(m_Disp2DMain.BattleMain);
		}

		if( OnFlag == true )
		{
			// Lane 0 is the left lane; this only stores the request in shared state, and acting on
			// it is left to the code that reads s_Chara_State.
			BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SortieLaneRequest = 0;
			ComSound.SetOk();			
		}
	}
	
	/// <summary>
	///	コールバック：送り出しボタン押された 右レーン
	/// </summary>
	private void ContCbButtonSortieLane2()
	{
		bool	OnFlag = true;

		//	ゲーム始まってない
		if( this.m_Disp2DMain.BattleMain.Calc.gameStartFlag == false )
			OnFlag = false;
		//	ポーズ中
		else if( this.m_Disp2DMain.BattleMain.PauseFg == true )
			OnFlag = false;
		else
		{
			// ゲーム進行中解除
			BattleDisp2DMain.Auto_Off(m_Disp2DMain.BattleMain);
		}

		if( OnFlag == true )
		{
			// Lane 1 is the right lane; otherwise this matches ContCbButtonSortieLane1.
			BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SortieLaneRequest = 1;
			ComSound.SetOk();			
		}
	}

	
	
	/// <summary>
	/// データ初期化
	/// </summary>
	public void InitUnitPanelData(PlayerDataInfo info)
	{
		// The weapon's KIND indexes the parent's weapon icon table, and its RARITY indexes the
		// seven board textures, so rarity must be between 0 and 6.
		m_UnitId = info.unitId;
		// 武器を乗せ替え
		int weaponid = info.weaponId;

		// プレイヤー武器
		int weapontypeid;
		weapontypeid = ParamCommon.GetWeapon(weaponid).GetParam(ParamWeapon.KIND);
		m_ViewImage_Other[(int)eViewImage_Other.WEAPON_ICON].SetTexture(m_Disp2DMain.TexUVDataWeaponIcon[weapontypeid]);

		int rank;
		rank = ParamCommon.GetWeapon(weaponid).GetParam(ParamWeapon.RARITY);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_BASE].SetTexture(m_TexUVData_Board_Base[rank]);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_SUB].SetTexture(m_TexUVData_Board_Sub[rank]);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].SetTexture(m_TexUVData_Board_Futa[rank]);


		//	状態マーク非表示
		m_ViewImage_Recover.enabled = false;
		
		// 武器が装備中か確認
		int equip;
		equip = ParamCommon.GetWeapon(weaponid).GetParam(ParamWeapon.SPIRIT_NO);
		// A SPIRIT_NO greater than 0 attaches this slot's weapon layout into the
		// "battle_sub_panel_aigis" container of m_LayoutPic.
		if (equip > 0)
		{
			AbsoluteLayout weaponLayout = m_LayoutPic.FindViewFromId("battle_sub_panel_aigis") as AbsoluteLayout;
			weaponLayout.AddView(m_ViewData.m_BattleLayout_CharaPanel_Weapon[UnitPos].layout.Root);
		}
		// キャラが設定させているか確認
		int charId = info.charId;
		// A charId greater than 0 attaches this slot's character layout into
		// "battle_sub_panel_chr". Text is then set by Disp2DResult in both cases.
		if (charId > 0)
		{
			AbsoluteLayout characterLayout = 
				m_LayoutPic.FindViewFromId("battle_sub_panel_chr") as AbsoluteLayout;
			characterLayout.AddView(m_ViewData.m_BattleLayout_CharaPanel_Chara[m_UnitPos].layout.Root);
		}

		// 文字設定
		m_Disp2DMain.Disp2DResult.SetUnitPanelLayoutData(m_UnitPos, this, weaponid, charId, info.weaponUserId);
	}
	
	/// <summary>
	/// Battle開始時のみ使うデータ初期化
	/// </summary>
	public void SetUnitPanelDataStart(PlayerDataInfo info)
	{
		// This matches InitUnitPanelData but never attaches the weapon or character layouts;
		// charId is only forwarded to SetUnitPanelLayoutData.
		m_UnitId = info.unitId;
		// 武器を乗せ替え
		int weaponid = info.weaponId;

		// プレイヤー武器
		int weapontypeid;
		weapontypeid = ParamCommon.GetWeapon(weaponid).GetParam(ParamWeapon.KIND);
		m_ViewImage_Other[(int)eViewImage_Other.WEAPON_ICON].SetTexture(m_Disp2DMain.TexUVDataWeaponIcon[weapontypeid]);

		int rank;
		rank = ParamCommon.GetWeapon(weaponid).GetParam(ParamWeapon.RARITY);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_BASE].SetTexture(m_TexUVData_Board_Base[rank]);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_SUB].SetTexture(m_TexUVData_Board_Sub[rank]);
		m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].SetTexture(m_TexUVData_Board_Futa[rank]);


		//	状態マーク非表示
		m_ViewImage_Recover.enabled = false;
		
		// キャラが設定させているか確認
		int charId = info.charId;

		// 文字設定
		m_Disp2DMain.Disp2DResult.SetUnitPanelLayoutData(m_UnitPos, this, weaponid, charId, info.weaponUserId);
	}

	/// <summary>
	/// データ設定を毎フレーム変更
	/// ただし、ゲーム開始時に一度表示を戻しておくこと
	/// </summary>
	public void ContUnitPanelData()
	{
		// Always true; it is compared against the escape flag when the skill panel is updated.
		bool	z = true;
		// データを毎回入れる
		BattleDispState.CharaState	chara = BattleDispState.s_Chara_State[UnitPos];

		// The lid is hidden in IsGo, IsRecover, IsDamage and IsReturn, and shown in every other
		// state.
		if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsGo)
		{
			m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].enabled = false;
		}
		else if(chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsRecover)
		{
			m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].enabled = false;
		}
		else if(chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsDamage)
		{
			m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].enabled = false;
		}
		else if(chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsReturn)
		{
			m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].enabled = false;
		}
		else
		{
			m_ViewImage_Board[(int)eViewImage_Board.BOARD_FUTA].enabled = true;
		}

		//	キャラ状態とアイコン差し替え
		if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsRecover)
		{
			//	回復
			m_ViewImage_Recover.enabled = true;
			// Recover shows the status icon but keeps the countdown root hidden.
			m_ViewImage_Recover.SetTexture(m_ViewImage_Recover_Icon[0]);

			m_ViewData.m_Chara_StateTimer_Root[UnitPos].SetDisp(false);
		}
		else if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsDamage)
		{
			//	ダメージ
			m_ViewImage_Recover.enabled = true;
			m_ViewImage_Recover.SetTexture(m_ViewImage_Recover_Icon[1]);

			m_ViewData.m_Chara_StateTimer_Root[UnitPos].SetDisp(true);
			// 色を付ける
			int num = BattleDispState.s_Chara_State[m_UnitPos].m_Chara_StateType_Timer / 3;
			// The timer is integer-divided by 3 and drawn with icon frame 1 and red digits. For
			// example, a timer of 29 gives 9 on the one-digit view, while 30 gives 10 and switches
			// to the two-digit view.
			m_ViewData.m_Chara_StateTimer_Icon[m_UnitPos].SetTexture(m_ViewData.m_Chara_StateTimer_BattleTextureList, 1);
			if (num < 10)
			{
				// 1桁目
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetDisp(false);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetDisp(true);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetUvList(m_ViewData.m_Chara_StateTimer_Red_UvList);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetNumber(num);
			}
			else
			{
				// 2桁目
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetDisp(false);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetDisp(true);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetUvList(m_ViewData.m_Chara_StateTimer_Red_UvList);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetNumber(num);
			}
		}
		else if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsReturn)
		{
			//	復活待機
			m_ViewImage_Recover.enabled = true;
			m_ViewImage_Recover.SetTexture(m_ViewImage_Recover_Icon[2]);

			m_ViewData.m_Chara_StateTimer_Root[UnitPos].SetDisp(true);
			// 色を付ける
			int num = BattleDispState.s_Chara_State[m_UnitPos].m_Chara_StateType_Timer / 3;
			// The return wait shows the same countdown as damage, but with icon frame 0 and blue
			// digits.
			m_ViewData.m_Chara_StateTimer_Icon[m_UnitPos].SetTexture(m_ViewData.m_Chara_StateTimer_BattleTextureList, 0);
			if (num < 10)
			{
				// 1桁目
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetDisp(false);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetDisp(true);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetUvList(m_ViewData.m_Chara_StateTimer_Blue_UvList);
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetNumber(num);
			}
			else
			{
				// 2桁目
				m_ViewData.m_Chara_StateTimer_1_NumberView[m_UnitPos].SetDisp(false);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetDisp(true);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetUvList(m_ViewData.m_Chara_StateTimer_Blue_UvList);
				m_ViewData.m_Chara_StateTimer_2_NumberView[m_UnitPos].SetNumber(num);
			}
		}
		else
		{
			//	無し
			m_ViewImage_Recover.enabled = false;
			// Any other state hides both the status icon and the countdown.
			m_ViewData.m_Chara_StateTimer_Root[UnitPos].SetDisp(false);
		}
				
		#region 準備完了アニメ切り替え
		// New requests are derived only after the previous request has been applied. From either
		// waiting state, IsGo requests GO_LEFT for lane 0 and GO_RIGHT for any other lane. A GO_*
		// animation falls back to WAIT_OFF once the state leaves IsGo. m_Chara_View_SelectLR is
		// true only in WAIT_ARROW.
		if (m_BaseAnimeType == m_BaseAnimeTypeReq)
		{
			switch (m_BaseAnimeType)
			{
				case eLayoutBaseAnime.WAIT_OFF:
					BattleDispState.s_Chara_State[m_UnitPos].m_Chara_View_SelectLR = false;
					if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsGo)
					{
						//	送り出し
						if (chara.m_Chara_Rane == 0)
						{
							m_BaseAnimeTypeReq = eLayoutBaseAnime.GO_LEFT;
						}
						else
						{
							m_BaseAnimeTypeReq = eLayoutBaseAnime.GO_RIGHT;
						}
					}
					break;

				case eLayoutBaseAnime.WAIT_ARROW:
					BattleDispState.s_Chara_State[m_UnitPos].m_Chara_View_SelectLR = true;
					if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsGo)
					{
						//	送り出し
						if (chara.m_Chara_Rane == 0)
						{
							m_BaseAnimeTypeReq = eLayoutBaseAnime.GO_LEFT;
						}
						else
						{
							m_BaseAnimeTypeReq = eLayoutBaseAnime.GO_RIGHT;
						}
					}
					break;
					
				case eLayoutBaseAnime.GO_LEFT:
				case eLayoutBaseAnime.GO_RIGHT:
					BattleDispState.s_Chara_State[m_UnitPos].m_Chara_View_SelectLR = false;
					if (chara.m_Chara_StateType != BattleDispState.CharaState.eStateType.IsGo)
					{
						//	送り出し完了
						m_BaseAnimeTypeReq = eLayoutBaseAnime.WAIT_OFF;
					}
					break;
					
				default:
					break;
			}
		}
		
		//	指示先があったらアニメさせる
		if (m_BaseAnimeType != m_BaseAnimeTypeReq)
		{
			// Current catches up with the request, so the animation is started once per change
			// rather than every frame.
			m_BaseAnimeType = m_BaseAnimeTypeReq;
			
			//	Flashキャラ
			m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].Animation_List(
				0.05f,
				(int)m_BaseAnimeType);
		}
		#endregion
		// 更新
		m_ViewData.m_BattleLayout_CharaPanel[m_UnitPos].AnimationUpdate();

		// 送り出しできない場合、暗くする
		if (chara.m_Chara_StateType == BattleDispState.CharaState.eStateType.IsGo)
		{
			// Gray-out entry 0 is used when the panel is in IsGo or can go, and entry 2 when it
			// cannot go.
			m_LayoutPic.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
		}
		else if (chara.m_Chara_IsGoEnable == false)
		{
			m_LayoutPic.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
		}
		else
		{
			m_LayoutPic.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
		}		
				
		#region 送り出し可能フレームの処理

		// The go-ready frame is shown when going is allowed, unless the parent forces it off for
		// this slot. When going is not allowed, it is hidden and its frame reset so it starts from
		// the beginning next time.
		if (chara.m_Chara_IsGoEnable == true)
		{
			if(m_Disp2DMain.GoOk_MustDisableFlag[m_UnitPos] == true)
			{
				m_ViewData.m_Chara_GoOk_SwfView[m_UnitPos].SetDisp(false);
			}
			else
			{
				m_ViewData.m_Chara_GoOk_SwfView[m_UnitPos].SetDisp(true);
			}
		}
		else
		{
			m_ViewData.m_Chara_GoOk_SwfView[m_UnitPos].SetDisp(false);
			m_ViewData.m_Chara_GoOk_SwfView[m_UnitPos].ResetFrame();
		}
		#endregion
		#region スキル選択可能フレームの処理
		// When the skill becomes enabled, labels 0 to 1 play once (step 1). When that finishes,
		// labels 2 to 3 loop (step 2). Losing the skill at step 1 or 2 hides the SWF and returns
		// to step 0.
		if (m_SkillOkAnimeStep == 0)
		{
			// 選択不可能
			if (chara.m_Chara_IsSkillEnable == true)
			{
				short start_label = 0;
				short end_label = 1;
				m_ViewSwf[(int)eViewSwf.READY_ANIME].SpAnime.PlayOnceByLabel(start_label, end_label);
				m_ViewSwf[(int)eViewSwf.READY_ANIME].enabled = true;
				m_SkillOkAnimeStep = 1;
			}
		}
		else if (m_SkillOkAnimeStep == 1)
		{
			// 選択可能方向へ
			if (chara.m_Chara_IsSkillEnable == false)
			{
				m_ViewSwf[(int)eViewSwf.READY_ANIME].enabled = false;
				m_SkillOkAnimeStep = 0;
			}
			else if (!m_ViewSwf[(int)eViewSwf.READY_ANIME].SpAnime.IsPlaying())
			{
				short start_label = 2;
				short end_label = 3;
				m_ViewSwf[(int)eViewSwf.READY_ANIME].SpAnime.PlayLoopByLabel(start_label, end_label);
				m_ViewSwf[(int)eViewSwf.READY_ANIME].enabled = true;
				m_SkillOkAnimeStep = 2;
			}
		}
		else
		{
			// 選択不可能
			if (chara.m_Chara_IsSkillEnable == false)
			{
				m_ViewSwf[(int)eViewSwf.READY_ANIME].enabled = false;
				m_SkillOkAnimeStep = 0;
			}
		}
		#endregion
		#region プレイヤーのHPメーター処理
		// HPの割合
		float per = 0.0f;
		// The fraction is capped at 1 and stays 0 when MaxHP is 0 or below. For example, an Hp of
		// 450 with MaxHP 600 gives 0.75, which is passed as the position between labels 0 and 1.
		if (chara.m_Chara_MaxHP > 0)
		{
			per = (float)chara.m_Chara_Hp / (float)chara.m_Chara_MaxHP;
			if (per >= 1.0f)
			{
				per = 1.0f;
			}
		}
		short	start_label2 = 0;
		short	end_label2 = 1;
		m_ViewSwf[(int)eViewSwf.HP_METER].SpAnime.PlayPerFrameFromLabel(start_label2, end_label2, per);

		// スキルメーター処理 SWFの位置を決める
		float per2 = chara.m_Chara_CoolTimePer;
		short	start_label3 = 0;
		short	end_label3 = 1;
		// The cool-time fraction is passed as it is, with no clamp.
		m_ViewSwf[(int)eViewSwf.SKILL_METER].SpAnime.PlayPerFrameFromLabel(start_label3, end_label3, per2);

		#endregion
		#region コストのアイコン数処理
		

		// 武器を出す回数
		BattleDispViewTool.SetDispNumber(chara.m_Chara_SallyCost, m_ViewImage_Cost, m_Disp2DMain.TexUVDataNumber1);

		// コストで武器を出せるかどうか
		switch (m_BaseAnimeType)
		{
		// Cost digits are shown only in the waiting states, and hidden during send-out. They use
		// color 0 when the sally cost is within the current torch cost and color 1 otherwise; for
		// example, a cost of 12 against a torch cost of 10 gives color 1.
		case eLayoutBaseAnime.WAIT_OFF:
		case eLayoutBaseAnime.WAIT_ARROW:
			m_AbLayout[(int)eAbLayout.COST_NUMBER].enabled = true;
			if (chara.m_Chara_SallyCost <= BattleDispState.s_Main_TorchCost_Now)
			{
				//	武器を出せる
				for ( int i = 0; i < m_ViewImage_Cost.Length; i++ )
					m_ViewImage_Cost[i].Col = m_Disp2DMain.m_CostColor[0];
			}
			else
			{
				//	武器を出せない
				for ( int i = 0; i < m_ViewImage_Cost.Length; i++ )
					m_ViewImage_Cost[i].Col = m_Disp2DMain.m_CostColor[1];
			}
			break;

		default:
			m_AbLayout[(int)eAbLayout.COST_NUMBER].enabled = false;
			break;
		}
		#endregion
		#region ステータスアイコンの処理
		// The loop runs over the icon views, so icons beyond the number of views are not drawn,
		// and unused views are hidden.
		for (int i = 0; i < m_ViewData.m_Chara_StateIcon_ImageView[UnitPos].Count; i++)
		{
			if (i < chara.m_Chara_StatusIcon.Count)
			{
				m_ViewData.m_Chara_StateIcon_ImageView[UnitPos][i].SetDisp(true);
				m_ViewData.m_Chara_StateIcon_ImageView[UnitPos][i].SetTexture(
					m_ViewData.m_Chara_StateIcon_BattleTextureList, (int)chara.m_Chara_StatusIcon[i]);
			}
			else
			{
				m_ViewData.m_Chara_StateIcon_ImageView[UnitPos][i].SetDisp(false);
			}
		}
		#endregion

		// Skill entries are refreshed only while the skill panel is ON and opened for this slot.
		// Escape is enabled only when both the control-panel flag and the escape flag are true.
		if (m_Disp2DMain.LayoutSkillSetAnimeReq == BattleDisp2DMain.eLayoutSkillSetAnime.ON &&
		    BattleDispState.s_Main_ControlPanelOpen_UnitPos == m_UnitPos)
		{

			// エスケープを設定（エスケープのボタンはアクションパネルが開いていないとだめ）
			m_Disp2DMain.SetSkillPanelEscape(BattleDispState.s_Chara_State[m_UnitPos].m_Chara_IsControlPanelEnable
			                                 && BattleDispState.s_Chara_State[m_UnitPos].m_Chara_IsEscapeButtonEnable == z);

			// A negative skill id still gets its sub-layout set but no data-start state.
			for (int i = 0; i < BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SkillId.Length; i++)
			{
				int tmpSkillId = BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SkillId[i];

				// データが存在するものだけアビリテキストの更新
				if (tmpSkillId >= 0)
				{
					int tmpSkillCost = BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SkillCost[i];
			
					// パネルにスキルの項目名等を設定
					m_Disp2DMain.SetUnitSkillPanelSubLayout(m_UnitPos, i);
				
					// Checks run in order. A disabled control panel or a lock gives -1, and a
					// non-ATTACK skill gives 2. A skill whose cost fits the torch cost and whose
					// cool time is full gives 1; anything else gives 0. For example, a cost of 5
					// with a torch cost of 8 and a cool time of 0.6 gives 0.
					if (BattleDispState.s_Chara_State[m_UnitPos].m_Chara_IsControlPanelEnable == false)
					{
						//	操作パネル無効
						m_Disp2DMain.SetSkillPanelDataStart(i, -1);
					}
					else if (BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SkillLock[i] > 0)
					{
						//	ロックされている
						m_Disp2DMain.SetSkillPanelDataStart(i, -1);
					}
					else if (BattleDispState.s_Chara_State[m_UnitPos].m_Chara_SKillType[i] != (int)eSkillType.ATTACK)
					{
						// 選択不可能アニメ
						m_Disp2DMain.SetSkillPanelDataStart(i, 2);
					}
					else if (tmpSkillCost <= BattleDispState.s_Main_TorchCost_Now
					         && BattleDispState.s_Chara_State[m_UnitPos].m_Chara_CoolTimePer >= 1.0f)
					{
						//	使用できるアイコン
						m_Disp2DMain.SetSkillPanelDataStart(i, 1);
					}
					else
					{
						//	クールタイム中
						m_Disp2DMain.SetSkillPanelDataStart(i, 0);
					}
				}
				else
				{
					// パネルにスキルの項目名等を設定
					m_Disp2DMain.SetUnitSkillPanelSubLayout(m_UnitPos, i);
				}
			}
		}
	}
	
	/// <summary>
	/// パネルのタッチイベント判定
	/// </summary>
	/// <param name="fg1">ONとOFFを切り替える</param>
	public void SetSelectPanel(bool fg1)
	{
		// While the request is a waiting state, the flag switches between WAIT_OFF and WAIT_ARROW.
		// During GO_LEFT or GO_RIGHT it instead turns the parent's skill panel on or off, and
		// turning it on also records this slot as the open panel.
		if ((int)m_BaseAnimeTypeReq <= (int)eLayoutBaseAnime.WAIT_ARROW)
		{
			if (fg1 == false)
			{
				BaseAnimeTypeReq = eLayoutBaseAnime.WAIT_OFF;
			}
			else
			{
				BaseAnimeTypeReq = eLayoutBaseAnime.WAIT_ARROW;
			}
		}
		else
		{
			if (fg1 == false)
			{
				m_Disp2DMain.LayoutSkillSetAnimeReq = BattleDisp2DMain.eLayoutSkillSetAnime.OFF;
			}
			else
			{
				m_Disp2DMain.LayoutSkillSetAnimeReq = BattleDisp2DMain.eLayoutSkillSetAnime.ON;
				BattleDispState.s_Main_ControlPanelOpen_UnitPos = m_UnitPos;
			}
		}
	}
	
	/// <summary>
	/// パネルのタッチイベント判定返し
	/// </summary>
	public bool ChkSelectPanel()
	{
		// Returns true if the arrow state is requested or the skill panel is open for this slot;
		// both conditions are checked independently.
		bool	ans = false;

		// パネルが見えているか判定
		if (m_BaseAnimeTypeReq == eLayoutBaseAnime.WAIT_ARROW)
		{
			ans = true;
		}

		// キャラクターパネルを見ているか判定
		if (m_Disp2DMain.LayoutSkillSetAnimeReq == BattleDisp2DMain.eLayoutSkillSetAnime.ON &&
		    BattleDispState.s_Main_ControlPanelOpen_UnitPos == m_UnitPos)
		{
			ans = true;
		}
		
		return ans;
	}

	public void SetTutoPanelButtonPossible(bool fg1)
	{
		// fg1 ^ true is !fg1, so disabling a button also forbids its touch animation, and enabling
		// it allows the animation.
		bool false_or_true = true;
		
		for ( int i = 0; i < (int)(eViewButton.MAIN_NUM); ++i )
		{
			// Only the three main buttons are touched, and only those whose view exists.
			if( m_ViewButton[i] != null )
			{
				m_Panel_BaseUic[i].IsEnable = fg1;
				m_ViewButton[i].TouchAnimeForbid = fg1 ^ false_or_true;
			}
		}
	}
	
	public void ChkTutoPanelButton()
	{
		for ( int i = 0; i < (int)(eViewButton.MAIN_NUM); ++i )
		{
			// Each enabled main button is asked of the tutorial by button index and slot. A
			// refusal disables the button and forbids its touch animation, and this method never
			// turns a button back on.
			if( m_Panel_BaseUic[i].IsEnable == true )
			{
				if( this.m_Disp2DMain.BattleMain.Calc.Tuto.ChkButtonPossible2(i, this.m_UnitPos) == false )
				{				
					if( m_ViewButton[i] != null )
					{
						m_Panel_BaseUic[i].IsEnable = false;
						m_ViewButton[i].TouchAnimeForbid = true;
					}
				}
			}
		}
	}
}
