/*
 * Shows a paged tips panel with a loading meter, driven by one ContMain call per frame. The first
 * call stores the tips type and quest number and runs InitStart, which builds the layout, views
 * and page buttons through InitFlashData and works out the page range and the starting page. Each
 * later call updates the meter from a percentage and redraws the tips text when the requested page
 * differs from the shown one. The left and right buttons only change that request. SetFinish tears
 * everything down, stores the highest page reached for the village and battle-free types, and
 * unloads the tips textures.
 */
using UnityEngine;
using System;

public class ComDisp2DTips
{
/*---------------------------------------------------------------------------------*/
	/// Layerデフォルト値.
	const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;
	/// <summary>
	/// Number of ContMain calls that must pass after a page is drawn before the page buttons react;
	/// m_CntPage counts them and ContTipsUpdate resets it to 0.
	/// </summary>
	const int PAGE_CHANGE_MIN = 15;

	/*---------------------------------------------------------------------------------*/
	public enum eTipsType
	{
		/// <summary>
		/// NONE still builds the panel with a one-page range, but ContTipsUpdate returns at once,
		/// so the tips and page texts stay empty.
		/// </summary>
		NONE = -1,
		VILLAGE,		// 村の画面
		BATTLE_FREE,	// 戦闘(ノンクエ)
		BATTLE_QUEST1,	// 戦闘(チュートリアルクエスト後のバトル)
		BATTLE_TUTO,	// 戦闘(チュートリアル中のバトル)
		NUM,
	}
	private enum eViewText
	{
		/// <summary>
		/// Indices into m_ViewText; the order must match the textId table in InitFlashData.
		/// </summary>
		PAGE_NO = 0,
		TIPS,
		NUM,
	}
	private enum eViewImage
	{
		TIPS = 0,
		NUM,
	}
	private enum eViewButton
	{
		/// <summary>
		/// Indices into m_BaseUic; the order must match the buttonId rows and eventerTable, so LEFT
		/// is wired to ContCbButtonPageLeft.
		/// </summary>
		LEFT = 0,
		RIGHT,

		NUM,
	}
	private enum eViewSwf
	{
		METER = 0,
		NUM,
	}

	/*---------------------------------------------------------------------------------*/
	public bool DispFg{ get{ return m_DispFg; } } 
	
	/*---------------------------------------------------------------------------------*/
	Render2DManager.eLayer m_Layer = LAYER_BASE_MAIN;
	/// <summary>
	/// After InitStart this is the inclusive last tips message number, so the pages run from
	/// m_PageMin to m_PageMax.
	/// </summary>
	int m_PageMax = 1;

	FontObject.PrefabObject m_PrefabFont;

	Layout m_LayoutBase;
	UICManager m_UicManager;
	BaseUIC[] m_BaseUic;
	TextView[] m_ViewText;
	SwfView[] m_ViewSwf;
	SpriteAnimeManager m_SpManager;

	eTipsType m_TipsType;

	/// <summary>
	/// Counts ContMain calls; zero means not yet initialised, so the first call runs InitStart.
	/// </summary>
	int m_CntMain;
	/// <summary>
	/// Page last drawn, kept unwrapped, so after button presses it can lie outside the range and is
	/// wrapped only when the text is looked up.
	/// </summary>
	int m_PageNo;
	int m_PageNoReq;
	/// <summary>
	/// Highest unwrapped page drawn; SetFinish wraps it into range and saves it.
	/// </summary>
	int m_PageNoHigh;
	int m_PageMin;

	int m_QuestNo;

	/// <summary>
	/// 0 saves nothing, 1 saves to the village option and 2 to the battle option.
	/// </summary>
	int m_PageNoSaveReq;

	int m_CntPage;

	bool m_DispFg;

	/*--------------------------------------------------------------------*/
	public ComDisp2DTips()
	{
		m_DispFg = true;
	}

	/*--------------------------------------------------------------------*/
	~ComDisp2DTips()
	{

	}

	/*------------------------------------------------------------------------------------------*/
	bool ContLoadAssetBundle()
	{	
		// Only result 1 returns true; 2 and any other value return false, so a failure looks the
		// same as a load still in progress.
		int cont =  AssetBundleData.ContReadResourceNameReq("tips_pack",false);
		switch( cont )
		{
		case 1:
			return true;	// 完了
		case 2:
			// 失敗
			return false;
		}
		return false;
	}

	/*------------------------------------------------------------------------------------------*/
	void InitStart()
	{
		ComTips.SetDispStart();

		m_LayoutBase = new Layout();
		m_UicManager = new UICManager();
		m_BaseUic = new BaseUIC[(int)eViewButton.NUM];
		m_ViewText = new TextView[(int)eViewText.NUM];
		m_ViewSwf = new SwfView[(int)eViewSwf.NUM];
		m_SpManager = new SpriteAnimeManager();

		m_PrefabFont = SystemManager.Instance.FontPrefab;

		InitFlashData();

		// -1 keeps m_PageNo apart from the request, so the first ContTipsUpdate draws the starting
		// page.
		m_PageNo = -1;
		m_PageNoReq = 0;
		m_PageNoSaveReq = 0;

		string mes;
		int cnt;

		// Example: message 0 reads "5", so min 1 and max 6, which becomes 5 after the decrement
		// below, giving pages 1..5. A saved page of 5 requests 6, and ContTipsUpdate wraps that to
		// 1. Unparseable text counts as one page.
		if (m_TipsType == eTipsType.VILLAGE)
		{
			m_PageMin = 1;
				
			mes = ComMessage.GetText(ComMessage.eMesData.TIPS,0);
			if(int.TryParse(mes, out cnt) == false){
				cnt = 1;
			}
			m_PageMax = cnt+m_PageMin;

			m_PageNoReq = ComOption.TipsVillage + 1;
			m_PageNoSaveReq = 1;

		}
		else if (m_TipsType == eTipsType.BATTLE_FREE)
		{
			m_PageMin = 103;
				
			mes = ComMessage.GetText(ComMessage.eMesData.TIPS,101);
			if(int.TryParse(mes, out cnt) == false){
				cnt = 1;
			}
			m_PageMax = cnt+m_PageMin;

			m_PageNoReq = ComOption.TipsBattle + 1;
			m_PageNoSaveReq = 2;

		}
		else if (m_TipsType == eTipsType.BATTLE_QUEST1)
		{
			// BATTLE_QUEST の場合
			mes = ComMessage.GetText(ComMessage.eMesData.TIPS,102);
			if(int.TryParse(mes, out cnt) == false){
				cnt = 1;
			}
			
			int page_size = cnt;
			// Each quest owns a block of page_size messages, and quest 1 starts at 106. Example:
			// count 3 and quest 2 give min 109 and max 112, then 111, so pages 109..111.
			m_PageMin = 106 + page_size * (m_QuestNo - 1);
			m_PageMax = page_size + m_PageMin;
			m_PageNoReq = m_PageMin;
		}
		else if (m_TipsType == eTipsType.BATTLE_TUTO)
		{
			mes = ComMessage.GetText(ComMessage.eMesData.TIPS,102);
			if(int.TryParse(mes, out cnt) == false){
				cnt = 1;
			}
			m_PageMin = 103;
			m_PageMax = cnt + m_PageMin;
			// Random.Range with int arguments excludes the max, and the pick happens before the
			// decrement, so it stays inside the final range: min 103 and max 106 yield 103..105.
			m_PageNoReq = UnityEngine.Random.Range(m_PageMin, m_PageMax);
		}
		else if (m_TipsType == eTipsType.NONE)
		{
			m_PageMin = 1;
			m_PageMax = 2;
			m_PageNoReq = 0;
		}
		// Turns the exclusive end into the inclusive last page.
		m_PageMax--;

		m_PageNoHigh = m_PageNoReq;
	}

	/*------------------------------------------------------------------------------------------*/
	public void SetFinish()
	{
		// Returns when the panel was never built or is already finished, so a repeated call does
		// nothing.
		if (m_LayoutBase == null)
			return;
		m_LayoutBase.SetDisp(false);
		
		m_ViewSwf[0].SpAnime.Delete();
		m_ViewSwf[0].SpAnime = null;
		
		m_SpManager.Clear();

		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_UicManager.Clear();
		
		m_ViewSwf = null;
		m_ViewText = null;
		m_BaseUic = null;
		m_UicManager = null;
		m_LayoutBase = null;
		m_SpManager = null;
		
		// m_CntMain is not reset, so InitStart never runs again and this instance stays hidden.
		m_DispFg = false;

		int size =  m_PageMax - m_PageMin + 1;

		// Wraps only values above the range: with pages 1..5 a high page of 6 becomes 1, so the
		// next start is page 2.
		if( m_PageNoHigh > m_PageMax )
		{
			do{
				 m_PageNoHigh -= size;
			}while(m_PageNoHigh > m_PageMax);
		}

		if( m_PageNoSaveReq == 1 )
		{
			ComOption.SetTipsVillage( m_PageNoHigh );
		}
		else if( m_PageNoSaveReq == 2 )
		{
			ComOption.SetTipsBattle( m_PageNoHigh );
		}

		// Runs after every view field is dropped, then forces a garbage collection.
		ResourceManager.Instance.UnloadAsset("Layout/tex/tips_pack");
		FlashResourceManager.Instance.UnloadTexture("2D/Image/tips_swf_pack");
		ResourceManager.Instance.UnloadUnusedAssets();
		UnityTool.GC_Collect(GetType().FullName);
		
		ComTips.SetDispClear();
	}

	/*------------------------------------------------------------------------------------------*/
	void InitFlashData()
	{
		TexUVList texUVList = new TexUVList();
		TextureChain texChain;

		int i, buttonIndex;
		string[] textId =
		{
			"tx_tips_page",	// 現在のページ数
			"tx_tips_tips",	// Tipsの文
		};

		const int idIndex = 0,resIndex = 1;
		
		string[,] buttonId =
		{
			{"btn_tips_page_l","btn"},
			{"btn_tips_page_r","btn"},
		};

		string[] swfId =
		{
			"gauge",
		};

		BaseUIC.UICEventerCall[] eventerTable;
		
		eventerTable = new BaseUIC.UICEventerCall[]
		{
			new BaseUIC.UICEventerCall(this.ContCbButtonPageLeft),		// 左ページボタン
			new BaseUIC.UICEventerCall(this.ContCbButtonPageRight),	// 右ページボタン
		};

		m_LayoutBase.FontPrefab =  m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );
		m_LayoutBase.ReadXmlWithCache("Layout/layout/tips/tips_layout");
		// テクスチャセッティング
		texChain = TextureChain.CreateTextureChain( ResourceManager.Instance.Load("Layout/tex/tips_pack"));
		texUVList.InitTex( "Layout/tex/tips_pack_uvlist", texChain );
		m_LayoutBase.SettingTexture(texUVList);
		// レイヤー設置
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);
		
		// グラフィックセットアップ

		//SWFテクスチャセット
		m_SpManager.InitSwf(typeof(nsTIPS.tips_anm_data.eTIPS_ANM_DATA),nsTIPS.tips_anm_data.AnmList,(int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TIPS_SWF_PACK);

		// レイアウトに配置
		m_LayoutBase.SettingSwf(m_SpManager);
		
		// テキスト、ビューのキャッシュ
		// 文字配置
		for( i=0;i<(int)eViewText.NUM;i++ )
		{
			// Each id must name a TextView in tips_layout; the text starts empty until
			// ContTipsUpdate fills it.
			m_ViewText[i] = m_LayoutBase.FindViewFromId(textId[i]) as TextView;
			m_ViewText[i].Text = string.Empty;
			// 2Dの場合、下記は無くても問題無し
			m_ViewText[i].SetRichColorUse();
		}
		for( i=0;i<(int)eViewSwf.NUM;i++ )
		{
			m_ViewSwf[i] = (m_LayoutBase.FindViewFromId(swfId[i]) as SwfView);
		}
		
		int animeNo = 2;		// 初期値
		// Anime 2 is the meter's starting animation, set before ContLoadMeterUpdate drives its
		// frames.
		m_ViewSwf[0].SpAnime.SetAnime(animeNo, nsTIPS.tips_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TIPS_SWF_PACK);
		
		// ボタンのセットアップ
		for(i=0;i<m_BaseUic.Length;i++)
		{
			// Buttons fire on ReleaseIn through the handler in the same row of eventerTable.
			m_BaseUic[i] = new BaseUIC(m_LayoutBase, buttonId[i, idIndex], buttonId[i, resIndex]);

			// イベントのセットアップ
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, eventerTable[i]);
			
			// UICManagerに登録
			m_UicManager.AddUIC(m_BaseUic[i]);
		}

		// UICのディレイコールを６フレーム遅らせる
		m_UicManager.SetDelayCallbackFrm(6);
		
		// タッチイベントマネージャにタッチレイアウトを登録
		m_UicManager.AddRootLayout( m_LayoutBase, 0);

		// タッチイベントを有効にする
		m_UicManager.InputEnable = true;

		// AssetBundleData削除情報初期化
		AssetBundleData.SetDeleteData("tips_pack",false,false);
	}

	/*------------------------------------------------------------------------------------------*/
	void ContCbButtonPageLeft()
	{
		// Ignored until PAGE_CHANGE_MIN calls have passed since the last redraw. The step is taken
		// from the unwrapped m_PageNo, so from page 1 it asks for page 0, which is drawn as the
		// last page.
		if( m_CntPage < PAGE_CHANGE_MIN ){
			return;
		}
		m_PageNoReq = m_PageNo - 1;

		ComSound.PlaySe(ComSound.eSeList.TAB);
	}
	
	/*------------------------------------------------------------------------------------------*/
	void ContCbButtonPageRight()
	{
		if( m_CntPage < PAGE_CHANGE_MIN ){
			return;
		}
		// Same cooldown as the left button; stepping past the last page is wrapped when the page
		// is drawn.
		m_PageNoReq = m_PageNo + 1;

		ComSound.PlaySe(ComSound.eSeList.TAB);
	}

	/*------------------------------------------------------------------------------------------*/
	void ContLoadMeterUpdate(int per)
	{
		short start_label = 0, end_label = 1;
		// per 0..100 maps to a fraction between labels 0 and 1, so per 50 plays 0.5 of the way;
		// the value is not clamped.
		float frame_percentage = per / 100.0f;
		m_ViewSwf[0].SpAnime.PlayPerFrameFromLabel(start_label, end_label, frame_percentage);
	}
	
	/*------------------------------------------------------------------------------------------*/
	void ContTipsUpdate()
	{
		if (m_TipsType == eTipsType.NONE)
			return;
		// Redraws only when the request changes, so the texts and the cooldown reset happen once
		// per page change.
		if (m_PageNo != m_PageNoReq)
		{
			m_PageNo = m_PageNoReq;
			
			string mes;
			int pageNo;
			pageNo = m_PageNo;
			int size;
			
			size =  m_PageMax - m_PageMin + 1;
			
			// Example: with pages 103..105 (size 3), 102 becomes 105 and 106 becomes 103.
			if( pageNo < m_PageMin )
			{
				do{
					pageNo += size;
				}while( pageNo < m_PageMin );
			}

			if( pageNo > m_PageMax )
			{
				do{
					pageNo -= size;
				}while( pageNo > m_PageMax );
			}

			// Compares the unwrapped page, so moving right past the end can lift the high mark
			// above m_PageMax; SetFinish wraps it back.
			if( m_PageNoHigh < m_PageNo )
			{
				m_PageNoHigh = m_PageNo;
			}

			// The message id is the absolute page number in the tips table.
			mes = ComMessage.GetText(ComMessage.eMesData.TIPS, pageNo);
			m_ViewText[(int)eViewText.TIPS].Text = mes;

			// Turns the page into a 1-based position: page 104 in 103..105 shows "2/3".
			pageNo -= m_PageMin;
			pageNo += 1;

			// 今回
			mes =  pageNo.ToString() + "/";
			// 最大値
			size = ( m_PageMax - m_PageMin ) + 1;
			mes += size.ToString(); 
			
			m_ViewText[(int)eViewText.PAGE_NO].Text = mes;

			m_CntPage = 0;
		}
	}

	/*------------------------------------------------------------------------------------------*/
	public void ContMain( eTipsType tips_type, int per = 0 ,int quest_no = 0 )
	{
		if( m_DispFg == false ){
			return;
		}

		if (m_CntMain == 0){
			
			// tips_type and quest_no are read only on this first call; later values are ignored.
			m_TipsType = tips_type;
			m_QuestNo = quest_no;
			
			InitStart();
		}
		
		Utility.AddCount(ref m_CntMain,1);
		Utility.AddCount(ref m_CntPage,1);
		
		if (m_LayoutBase == null)
			return;

		ContLoadMeterUpdate(per);
		ContTipsUpdate();

		m_UicManager.Update(true,true);
		m_LayoutBase.UpdateAll();
		m_LayoutBase.Draw();

		// Asks every frame for the icon display to be turned off while the tips are drawn.
		ComDispIcon.Instance.SetDispOffReq();
	}

};
