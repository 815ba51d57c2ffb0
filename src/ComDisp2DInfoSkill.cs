/*
 * Shows a pop-up window listing up to three passive skills of one owned weapon, with an opening
 * and closing animation. InitStart allocates the layouts and arrays and calls InitFlashData, which
 * loads the layout and texture, binds the text views and fills them through SetTextData. ContMain
 * must then run once per frame. It opens the window and ignores taps until DISP_MIN_SEC has
 * passed. After a tap it plays the closing animation and then calls SetFinish, which frees
 * everything and lets InitStart run again. The base layout sits inside the MAIN animation layout,
 * so drawing MAIN draws the whole window.
 */
using UnityEngine;

/**
 * スキル詳細ウィンドウ
 */
public class ComDisp2DInfoSkill
{
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;
	
	//! ウインドウの表示時間
	private const float DISP_MIN_SEC = 1.0f;
	//表示開始アニメ時間
	private const float DISP_ANIME_SEC = 0.1f;

	public enum eInputType
	{
		NONE = 0,
		EXIT = 1,
		NUM,
	}

	// ステップ系
	enum eLayoutAnime {
		/// <summary>
		/// MAIN is the only layout that is drawn; OFF and ON are loaded only to supply the
		/// animations that ContMain copies into MAIN while closing and opening.
		/// </summary>
		MAIN = 0,
		OFF = 1,
		ON,
		NUM
	}
	
	enum eAbLayout
	{
		ACTIVE = 0,
		SKILL1,
		SKILL2,
		SKILL3,
		NUM,
	}

	enum eViewText
	{
		ACTIVE_NAME = 0,
		ACTIVE_TEXT,
		SKILL1_NAME,
		SKILL1_TEXT,
		SKILL2_NAME,
		SKILL2_TEXT,
		SKILL3_NAME,
		SKILL3_TEXT,
		NUM,
	}
	
	Render2DManager.eLayer				m_Layer = Render2DManager.eLayer.CEN_TOP;
	// フォントプレハブ
	FontObject.PrefabObject				m_PrefabFont;
	// レイアウト
	Layout								m_LayoutBase;
	Layout[]							m_LayoutAnime;

	// ビュー
	TextView[]							m_ViewText;
	AbsoluteLayout[]					m_AbLayout;
	//パラメータ
	eInputType	m_InputType;
	/// <summary>
	/// Frames counted since InitStart; a tap is ignored until this passes the frame rate times
	/// DISP_MIN_SEC.
	/// </summary>
	int			m_CntDisp;
	bool		m_InitFg;
	bool		m_DispFg;
	/// <summary>
	/// Set by InitStart and cleared by the closing tap; ContMain opens the window while it is set
	/// and starts closing once it is cleared.
	/// </summary>
	bool		m_DispReq;
	/// <summary>
	/// Step is the animation currently loaded into MAIN and StepReq the wanted one; any difference
	/// makes ContMain restart MAIN with the animation of the requested layout.
	/// </summary>
	eLayoutAnime m_LayoutAnimeStep = eLayoutAnime.OFF;
	eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;
	long		m_WeaponId = -1;
	
	/* ====================================================================================================================================================
	パブリック
	==================================================================================================================================================== */
	public ComDisp2DInfoSkill() {
	}

	public bool DispFg {
		get { return m_DispFg;}
	}
	
	/// <summary>
	/// Ignored while the window is shown, or when the weapon id has no owned-weapon index
	/// (negative). The arrays are allocated before InitFlashData because it fills them in place,
	/// and the request fields set afterwards make the next ContMain open the window.
	/// </summary>
	public void InitStart(long weapon_id, Render2DManager.eLayer layer = Render2DManager.eLayer.CEN_TOP)
	{
		//現在表示中
		if(m_DispFg){return;}
		//武器を持っていない。
		int i = ComUser.GetWeaponIdToOwnerWeaponListNo(weapon_id);
		if(i < 0){return;}
		
		m_WeaponId = weapon_id;
		m_LayoutBase = new Layout();
		m_LayoutAnime = new Layout[(int)eLayoutAnime.NUM];
		m_ViewText = new TextView[(int)eViewText.NUM];
		m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];
		
		for(i = 0; i < m_LayoutAnime.Length; i++){
			m_LayoutAnime[i] = new Layout();
		}
		
		m_Layer = layer;
		// フォントプレハブ
		m_PrefabFont = SystemManager.Instance.FontPrefab;
		InitFlashData();
		// パラメータの初期化
		m_InputType = eInputType.NONE;
		m_LayoutAnimeStep = eLayoutAnime.OFF;
		m_LayoutAnimeStepReq = eLayoutAnime.ON;
		m_DispFg = false;
		m_DispReq = true;
		m_CntDisp = 0;
		m_InitFg = true;

	}
		
	/// <summary>
	/// Does nothing unless ContMain has opened the window. Each layout is destroyed and its list
	/// cleared before the references are dropped, then the texture pack loaded in InitFlashData is
	/// unloaded; clearing m_InitFg stops ContMain until the next InitStart.
	/// </summary>
	public void SetFinish()
	{
		//表示中
		if(!m_DispFg){return;}

		for(int i = 0; i < m_LayoutAnime.Length; i++){
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		
		for(int i = 0; i < m_LayoutAnime.Length; i++){
			m_LayoutAnime[i] = null;
		}
		m_LayoutAnime = null;
		m_LayoutBase = null;

		m_ViewText = null;
		m_AbLayout = null;
		
		
		ResourceManager.Instance.UnloadAsset(
			"Layout/tex/info_unit_pack"
		);
		ResourceManager.Instance.UnloadUnusedAssets();
		
		//表示終了
		m_DispFg = false;
		//初期化終了
		m_InitFg = false;
	}
	
	// レイアウトの初期化
	public void InitFlashData()
	{
		// Must run after InitStart has created m_LayoutBase and the arrays; calling it earlier
		// finds them null.
		TextureChain _TextureChain;
		TexUVList _TexUVList = new TexUVList();
		int i;

		// Kept in eViewText order: index i of that enum binds the view with id view_txt[i].
		string[] view_txt = new string[]
		{
			"tx_l_skil",
			"tx_l_skil_result",
			"tx_p_skil1",
			"tx_p_skil1_result",
			"tx_p_skil2",
			"tx_p_skil2_result",
			"tx_p_skil3",
			"tx_p_skil3_result",
		};
		
		// Kept in eAbLayout order, one panel per skill slot.
		string[] view_abl = new string[]
		{
			"l_skil_dtl",
			"p_skil1_dtl",
			"p_skil2_dtl",
			"p_skil3_dtl",
		};
		
		/* ------------- */
		// レイアウト
		/* ------------- */
		m_LayoutBase.FontPrefab = m_PrefabFont ;
		// ベース
		m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );
		m_LayoutBase.ReadXmlWithCache("Layout/layout/info/info_skil_dtl_layout");
		
		// テクスチャ読み込み
		_TextureChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/info_unit_pack"));
		_TexUVList.InitTex("Layout/tex/info_unit_pack_uvlist", _TextureChain);
		m_LayoutBase.SettingTexture(_TexUVList);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);
		// アニメ
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/info/info_anm_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/info/info_anm_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/info/info_anm_on_layout");
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
		
		for(i = 0; i < m_ViewText.Length; i++){
			m_ViewText[i] = m_LayoutBase.FindViewFromId(view_txt[i]) as TextView;
			m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite;
			m_ViewText[i].enabled = true;
		}
		for(i = 0; i < m_AbLayout.Length; i++){
			m_AbLayout[i] = m_LayoutBase.FindViewFromId(view_abl[i]) as AbsoluteLayout;
		}

		(m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("info_main_anm") as AbsoluteLayout).AddView(m_LayoutBase.Root);

		SetTextData();
	}
	
	private void SetTextData()
	{
		// Looked up again by the id that InitStart already checked is owned.
		OwnerWeapon m_OwnerWeapon = ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId);

		//１つ目のパッシブ
		if(m_OwnerWeapon.PassSkill1_1 > 0){
			m_ViewText[(int)eViewText.SKILL1_NAME].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill1_1).GetName();
			m_ViewText[(int)eViewText.SKILL1_TEXT].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill1_1).GetInfoText(m_OwnerWeapon.PassSkill1_2, true);
			m_AbLayout[(int)eAbLayout.SKILL1].enabled = true;
		} else {
			m_AbLayout[(int)eAbLayout.SKILL1].enabled = false;
		}
		//２つ目のパッシブ
		if(m_OwnerWeapon.PassSkill2_1 > 0){
			m_ViewText[(int)eViewText.SKILL2_NAME].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill2_1).GetName();
			m_ViewText[(int)eViewText.SKILL2_TEXT].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill2_1).GetInfoText(m_OwnerWeapon.PassSkill2_2, true);
			m_AbLayout[(int)eAbLayout.SKILL2].enabled = true;
		} else {
			m_AbLayout[(int)eAbLayout.SKILL2].enabled = false;
		}
		//３つ目のパッシブ
		if(m_OwnerWeapon.PassSkill3_1 > 0){
			m_ViewText[(int)eViewText.SKILL3_NAME].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill3_1).GetName();
			m_ViewText[(int)eViewText.SKILL3_TEXT].Text = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill3_1).GetInfoText(m_OwnerWeapon.PassSkill3_2, true);
			m_AbLayout[(int)eAbLayout.SKILL3].enabled = true;
		} else {
			m_AbLayout[(int)eAbLayout.SKILL3].enabled = false;
		}
	}
	
	private void SetTextDataClear()
	{
		// Empties all eight text views on the closing tap, just before the closing animation
		// starts.
		for(int i = 0; i < m_ViewText.Length; i++){
			m_ViewText[i].Text = "";
		}
	}

	/// <summary>
	/// Per-frame driver. On the first call after InitStart, m_DispReq is set and m_DispFg clear, so
	/// it shows MAIN, plays the open sound and requests ON. A tap after the minimum time clears
	/// m_DispReq. The next call switches the request to OFF and plays the close sound. Later calls
	/// wait for MAIN's animation to end, then hide it and call SetFinish.
	/// </summary>
	public void ContMain()
	{
		//初期化が終わっていない
		if(!m_InitFg){return;}
		
		/* --------------------------------------------------- */
		//表示
		/* --------------------------------------------------- */
		if(!m_DispReq)
		{
			if(m_DispFg)
			{
				// The first call after the tap still has ON requested, so it switches to OFF here;
				// only later calls poll the closing animation.
				if(m_LayoutAnimeStepReq == eLayoutAnime.OFF)
				{
					if(!m_LayoutAnime[(int)eLayoutAnime.MAIN].CheckAnimation())
					{
						m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(false);
						//終わった。破棄
						SetFinish();
						return;
					}
				} else {
					m_LayoutAnimeStepReq = eLayoutAnime.OFF;
					ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
				}
			}
		} else {
			//ウインドウを表示
			if(!m_DispFg){
				m_LayoutAnimeStepReq = eLayoutAnime.ON;
				m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
				//表示開始
				m_DispFg = true;
				//ウィンドウを開く音
				ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
			}
		}
		
		/* --------------------------------------------------- */
		//入力受け取り
		/* --------------------------------------------------- */
		Utility.AddCount(ref m_CntDisp, 1);
		// Example: at 60 frames per second the limit is (int)(60 * 1.0f) = 60, so a tap counts
		// only once m_CntDisp exceeds 60.
		if(!m_DispFg)
		{
		}else if(m_CntDisp > (int)((float)AppEnv.GetFrameRate() * DISP_MIN_SEC)){
			//最低表示時間以上経っていたらタップした
			if (GameInput.ChkTouchStart()) {
				m_DispReq = false;
				SetTextDataClear();
			}
		}
		
		/* --------------------------------------------------- */
		//メイン処理
		/* --------------------------------------------------- */
		// アニメ
		if(m_LayoutAnimeStep != m_LayoutAnimeStepReq){
			// The animation is reset, started with DISP_ANIME_SEC, and copied from the layout at
			// the requested step: ON while opening, OFF while closing.
			m_LayoutAnimeStep = m_LayoutAnimeStepReq;

			// アニメ初期化
			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
		}
		// Advances by the frame time on every call, which lets CheckAnimation above see the
		// closing animation end.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());
		
		/* --------------------------------------------------- */
		//更新、描画
		/* --------------------------------------------------- */
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
		m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();
	}
}
