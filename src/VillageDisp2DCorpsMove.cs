/*
 * Runs a per-frame step machine that loads two texture packs, builds a 2D screen with a base unit
 * and open and close layout units, and plays a movement sprite animation. It then shows the name
 * of the corpse for the current village map and releases everything. Callers call ContMain each
 * frame until it returns true. An outside caller clears WaitLoad to let the movement animation
 * continue past its hold point. Step changes go through m_StepReq and take effect at the start of
 * the next ContMain call.
 */
using nsComDisp2DScreen;
using nsMUKURO_MOVE;
using nsMUKURO;

public class VillageDisp2DCorpsMove
{
	public enum eAnime
	{
		MOVE = 0,		//	移動画像
		NAME,			//	画像

		NUM,
	};
	
	/// <summary>
	/// Frame of the movement animation from which playback is held while WaitLoad is true; the hold
	/// applies to frames in the range [400, EndFrame).
	/// </summary>
	const int	LOAD_WAIT_FRAME_POS = 400;

	public enum eStep
	{
		LOAD = 0,		//	テクスチャ読み込み

		INIT,			//	フラッシュ初期化

		MOVE,			//	移動（矢印）
		NAME,			//	名前表示

		END,			//	終了

		NUM,
	};

	const string UNIT_BASE		= "-1";
	const string ANIM_OPEN		= "ANIM_OPEN";
	const string ANIM_CLOSE		= "ANIM_CLOSE";

	//	テクスチャ読み込み
	VillageTextureAssetLoader		m_TALoader;

	//	アニメ
	Disp2DScreen2		m_Screen		= null;
	SpriteAnime[]		m_SpAnime		= null;

	eStep				m_Step;
	/// <summary>
	/// Requested step, copied into m_Step at the top of ContMain, so a step set during one call
	/// runs on the next call.
	/// </summary>
	eStep				m_StepReq;

	ushort				m_CurrentFrame;		//	アニメフレーム
	bool				m_WaitLoad		= true;	//	読み込み待ち
	/// <summary>
	/// Set once the movement animation has been stopped in the hold range; with WaitLoad false it
	/// allows the move to the NAME step.
	/// </summary>
	bool				m_WaitFrameFlag;	//	ストップさせたフレーム位置
	int					m_SubStep;

	public VillageDisp2DCorpsMove()
	{
		m_TALoader		= new VillageTextureAssetLoader(ToString());

		//	ダミーのレイアウトリソースをセット
		m_Screen = new Disp2DScreen2(null); 

		//	アニメフレーム用
		m_SpAnime	= new SpriteAnime[(int)eAnime.NUM];
		for( int i = 0; i < (int)eAnime.NUM; ++i ) m_SpAnime[i] = new SpriteAnime();

		//	テクスチャアセット読み込み
		m_TALoader.AddLoadFlashTexture("mukuro_move_pack");
		m_TALoader.AddLoadFlashTexture("mukuro_swf_pack");

		//	フラッシュ関連初期化
		m_Step       = eStep.LOAD;
		m_StepReq    = eStep.LOAD;

		m_CurrentFrame	= 0;
		m_WaitLoad		= true;
		m_WaitFrameFlag	= false;
		m_SubStep		= 0;
	}
	public bool IsLoadTexture
	{
		// True once the loader has reported completion and m_Step has advanced to INIT or later.
		get{ return m_Step > eStep.LOAD; }
	}

	public bool	WaitLoad
	{
		get{ return m_WaitLoad; }
		set{ m_WaitLoad = value; }
	}

	public bool WaitFrameFlag
	{
		get{ return m_WaitFrameFlag; }
		set{ m_WaitFrameFlag = value; }
	}

	public bool IsFinishMove
	{
		get{
			// Also checks m_StepReq so this turns true in the same call that requests NAME, one
			// call before NAME runs.
			return ((m_Step == eStep.NAME) || (m_StepReq == eStep.NAME));
		}
	}
	~VillageDisp2DCorpsMove()
	{
	}

	public void ContChangeScene()
	{
		SetFinish();
	}
	
	/// <summary>
	/// Nulls the animation array and the screen, so no other method of this object can run after
	/// it.
	/// </summary>
	public void SetFinish()
	{
		Render2DManager.Instance.RemoveAnime( Render2DManager.eLayer.CEN_TOP, "mukuro_move");
		Render2DManager.Instance.RemoveAnime( Render2DManager.eLayer.CENTER, "mukuro_name");
		
		for( int i = 0; i < (int)eAnime.NUM; ++i ){
			m_SpAnime[i].Delete();
			m_SpAnime[i] = null;
		}
		m_SpAnime = null;
		
		
		//	アニメ
		m_Screen.Release();
		m_Screen = null;

		//	テクスチャアセット
		m_TALoader.EndReference();
		m_TALoader.Unload();
		// References are ended and the loader is unloaded before unused assets are purged, so
		// these textures are no longer held when the purge runs.
		ResourceManager.Instance.UnloadUnusedAssets();
		
		UnityTool.GC_Collect(this.GetType().FullName, false);
	}
	
	void InitFlashData()
	{

		UnitLayoutPath path		= new UnitLayoutPath("Layout/layout/mukuro/mukuro_off_layout", new TexUVPath[]{new TexUVPath("Layout/tex/mukuro_pack", "Layout/tex/mukuro_pack_uvlist")});

		UnitLayoutPath pathOpen	= new UnitLayoutPath("Layout/layout/mukuro/mukuro_on_layout",  null);
		UnitLayoutPath pathClose= new UnitLayoutPath("Layout/layout/mukuro/mukuro_off_layout", null);

		//	レイアウトドラム
		m_Screen.SetDisp( true );

		//	矢印ユニット
		UnitLayout2 unit		= m_Screen.CreateUnit( UNIT_BASE, new UnitLayoutResource(path), 1, Render2DManager.eLayer.CEN_TOP );
		unit.AddTextCtrl("TXT_NAME", new string[]{ "mukuro_name", "tx_mukuro_name" }, string.Empty);
		unit.SetRootDisp( true );

		//	開く
		unit		= m_Screen.CreateUnit( ANIM_OPEN, new UnitLayoutResource(pathOpen), 0, Render2DManager.eLayer.BOTTOM );
		//	閉じる
		unit		= m_Screen.CreateUnit( ANIM_CLOSE, new UnitLayoutResource(pathClose), 0, Render2DManager.eLayer.BOTTOM );


		//	矢印アニメ
		m_SpAnime[(int)eAnime.MOVE].SetAnime( 0, mukuro_move_anm_data.AnmList, (int)nsMUKURO_MOVE.mukuro_move_anm_data.ANIME_ID.UNIT_mukuro_move );
		m_SpAnime[(int)eAnime.MOVE].PlayNormalOnce();
		Render2DManager.Instance.AddAnime( Render2DManager.eLayer.CEN_TOP, "mukuro_move", m_SpAnime[(int)eAnime.MOVE], 0 );
	}

	public bool ContMain()
	{
		//	ステップ処理
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
		}

		switch( m_Step ){

			case eStep.LOAD:
				LoadTextureAsset();
				break;
			case eStep.INIT:
				InitFlashData();
				m_StepReq		= eStep.MOVE;
				break;

			case eStep.MOVE://	移動（矢印）
				ContMoveAnime();
		        break;

			case eStep.NAME://	名前
				ContName();
				break;

			case eStep.END:	//	終了
				SetFinish();
				break;
		}

		return (m_Step == eStep.END);
	}

	//	テクスチャアセット読み込み
	void LoadTextureAsset()
	{
		if( m_TALoader.LoadAndReference() ){
			m_StepReq = eStep.INIT;
		}

		return;
	}

	//	移動（矢印）
	void ContMoveAnime()
	{
		int animNo = (int)eAnime.MOVE;

		//	再生中なら現在フレームを取得
		if( m_SpAnime[animNo].IsPlaying() ) m_CurrentFrame = m_SpAnime[animNo].CurrentFrame;

		//	棺桶取得検知（一旦止める）、終了フレーム以降は何もしない
		if( m_CurrentFrame < m_SpAnime[animNo].EndFrame && m_CurrentFrame >= LOAD_WAIT_FRAME_POS ){
			if( m_WaitLoad ){
				if( m_SpAnime[animNo].IsPlaying() ){
					m_SpAnime[animNo].Stop();
					m_WaitFrameFlag		= true;
				}
			}else{
				if( !m_SpAnime[animNo].IsPlaying() ){
					m_SpAnime[animNo].PlayOnceByFrame( m_CurrentFrame, m_SpAnime[animNo].EndFrame );
				}
			}
		}

		//	名前表示のステップに移行
		if( m_WaitLoad == false && m_WaitFrameFlag == true ){
			// Leaves for NAME only after the resumed playback has run to its end.
			if( m_SpAnime[animNo].IsPlaying() == false ){
				m_StepReq = eStep.NAME;
			}
		}
	}

	//	棺桶取得名前表示
	void ContName()
	{
		int animNo = (int)eAnime.NAME;

		//	初期セット
		if( m_SubStep == 0 ){

			// Sub-step 0 runs once: it fills the base unit's name text and starts the open layout
			// animation and the name sprite animation.
			m_Screen.GetUnit( UNIT_BASE, false ).SetTextCtrlTextData( "TXT_NAME", ParamCommon.GetCorpse(ComUser.VillageMapNo).GetName() );

			m_Screen.SetAnime( UNIT_BASE, ANIM_OPEN, (float)(1f/1.5f), false );

			m_SpAnime[animNo].SetAnime( 0, mukuro_anm_data.AnmList, (int)nsMUKURO.mukuro_anm_data.ANIME_ID.UNIT_mukuro_name );
			Render2DManager.Instance.AddAnime( Render2DManager.eLayer.CENTER, "mukuro_name", m_SpAnime[animNo], 0 );

			m_SpAnime[animNo].PlayOnceByLabel( 0, 1 );//	アニメ

			++m_SubStep;
		}
		//	閉じる
		else if( m_SubStep == 1 ){
			// The close animation starts when the name animation reaches frame 140; the step ends
			// only after that animation stops playing.
			if( m_SpAnime[animNo].CurrentFrame >= 140 ){
				m_Screen.SetAnime( UNIT_BASE, ANIM_CLOSE, (float)(1f/1.5f), false );
				
				++m_SubStep;
			}
		}
		//	終了
		else if( m_SubStep == 2 ){
			if( m_SpAnime[animNo].IsPlaying() == false ){
				m_StepReq = eStep.END;
			}
		}

		// The screen is updated and drawn only during the NAME step.
		m_Screen.Update( AppEnv.GetFrameSec(), false, false);
		m_Screen.Draw(false);
	}

	public void ContGuiMain()
	{
	}
};
