/// <summary>
/// Shows the MagStoneRest count as up to seven digit images, plus one shop button, on the CEN_TOP
/// 2D layer. ContMain is the per-frame entry point. Its first call builds the layout, texture
/// links, sprite animation, view lookups and the button handler, and each call then redraws the
/// digits, updates input and draws. SetFinish tears all of this down and zeroes the call counter,
/// so the next ContMain rebuilds from scratch.
/// </summary>
public class BattleDisp2DContinue
{

	//コンパイルエラーが起きないように分離しておく
	private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CEN_TOP;

	private Render2DManager.eLayer m_Layer = LAYER_BASE_MAIN;
	//Layout
	private Layout m_LayoutBase = null;

	//2D
	private UICManager m_UicManager = null;
	private BaseUIC[] m_BaseUic = null;
	private ImageButton[] m_ViewButton = null;
	private ImageView[] m_ViewImage = null;
	private SwfView[] m_ViewSwf = null;

	//制御用
	private int m_CntMain = 0;

	private enum eViewButton
	{
		SHOP,
		NUM
	}

	private enum eViewImage
	{
		NUMBER1,
		NUMBER2,
		NUMBER3,
		NUMBER4,
		NUMBER5,
		NUMBER6,
		NUMBER7,
		NUM
	}

	private enum eViewSwf
	{
		ADD_EFFECT,
		MAG_STONE_ADD_BTN,
		NUM
	}

	public BattleDisp2DContinue()
	{

	}
	~BattleDisp2DContinue()
	{
	}

	//---------------------------------------------------------
	//初期化
	//---------------------------------------------------------
	//初期化
	void InitStart()
	{
		m_LayoutBase = new Layout();
		m_UicManager = new UICManager();
		// One UIC, matching the single row of button names below.
		m_BaseUic = new BaseUIC[1];
		m_ViewButton = new ImageButton[(int)eViewButton.NUM];
		m_ViewImage = new ImageView[(int)eViewImage.NUM];
		m_ViewSwf = new SwfView[(int)eViewSwf.NUM];

		InitFlashData();
	}
	//フラッシュデータ作成
	void InitFlashData()
	{
		SpriteAnimeManager sam = new SpriteAnimeManager();
		TexUVList uv_list = new TexUVList();

		string[,] VIEW_NAME_BUTTON = {
									{
			"common_hd_prop_dra",
			"btn"
		},
								};
		string[] VIEW_NAME_IMAGE = {
									"com_numd_1" ,//(int)eViewImage.NUMBER1
									"com_numd_2" ,//(int)eViewImage.NUMBER2
									"com_numd_3" ,//(int)eViewImage.NUMBER3
									"com_numd_4" ,//(int)eViewImage.NUMBER4
									"com_numd_5" ,//(int)eViewImage.NUMBER5
									"com_numd_6" ,//(int)eViewImage.NUMBER6
									"com_numd_7"  //(int)eViewImage.NUMBER7
									};
		string[] VIEW_NAME_SWF = {
									"get_anim",//(int)eViewSwf.ADD_EFFECT
									"common_hd_pbtn_eff"//(int)eViewSwf.MAG_STONE_ADD_BTN
		                        };
		BaseUIC.UICEventerCall[] UICEVENT_LIST_BUTTON = {
															new BaseUIC.UICEventerCall(ContCbButtonShop)//(int)eViewButton.SHOP
															};

		//レイアウト読み込み(このレイアウトは上に上げるレイアウトと共通なので、キャッシュして読み込む！)
		m_LayoutBase.ReadXmlWithCache("Layout/layout/common_hd/common_hd_res_ryu_layout");
		//テクスチャ設定
		TextureChain tex_chain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/common_hd_pack"));
		//テクスチャリスト
		uv_list.InitTex("Layout/tex/common_hd_pack_uvlist", tex_chain);

		//テクスチャLIST(ボタン用（星数字）)
		uv_list.InitTex("Layout/tex/common_num_pack_uvlist", ComDisp2DMain.Instance.TexNumber);

		//テクスチャリンク
		m_LayoutBase.SettingTexture(uv_list);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);

		//スプライトアニメ(これは１回しか使わないので、キャッシュしない)
		sam.InitSwf(typeof(nsCOMMON_HD.common_hd_anm_data.eCOMMON_HD_ANM_DATA), nsCOMMON_HD.common_hd_anm_data.AnmList, 10);

		//スプライトアニメリンク
		m_LayoutBase.SettingSwf(sam);
		// Length on a two-dimensional array counts every cell, so halving it gives the number of
		// id/child name rows, which is one here.
		for (int i = 0; i < VIEW_NAME_BUTTON.Length / 2; i++)
		{
			m_ViewButton[i] = m_LayoutBase.FindViewFromId(VIEW_NAME_BUTTON[i, 0], VIEW_NAME_BUTTON[i, 1]) as ImageButton;
		}
		for (int i = 0; i < VIEW_NAME_IMAGE.Length; i++)
		{
			m_ViewImage[i] = m_LayoutBase.FindViewFromId(VIEW_NAME_IMAGE[i]) as ImageView;
		}
		for (int i = 0; i < VIEW_NAME_SWF.Length; i++)
		{
			m_ViewSwf[i] = m_LayoutBase.FindViewFromId(VIEW_NAME_SWF[i]) as SwfView;
		}

		//2Dエフェクトは最初はOFF
		m_ViewSwf[(int)eViewSwf.ADD_EFFECT].enabled = false;

		//UIC追加
		for (int i = 0; i < m_BaseUic.Length; i++)
		{
			m_BaseUic[i] = new BaseUIC(m_LayoutBase, VIEW_NAME_BUTTON[i, 0], VIEW_NAME_BUTTON[i, 1]);
			// The shop handler fires on a release inside the button.
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, UICEVENT_LIST_BUTTON[i]);
			m_UicManager.AddUIC(m_BaseUic[i]);
		}
		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase, 0);
		m_UicManager.InputEnable = true;
	}
	void ContCbButtonShop()
	{
		// Opens the shop on the MAG_STONE tab and plays the OK sound.
		ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.MAG_STONE);
		ComSound.SetOk();
	}

	//--------------------------------------------
	//制御
	//--------------------------------------------
	//更新
	void ContUpdate()
	{
		//取得値
		int stone_num = ComUser.MagStoneRest;

		//星数字
		int roop;
		// Digits fill from the ones place: NUMBER1 is ones, NUMBER2 tens, and so on. Once the
		// remaining value reaches 0, higher places are hidden, but NUMBER1 always shows, so 0
		// displays as one digit. Example: for 305, NUMBER1 shows 5, NUMBER2 shows 0, NUMBER3 shows
		// 3, and NUMBER4 to NUMBER7 are hidden.
		for (roop = (int)eViewImage.NUMBER1; roop < (int)eViewImage.NUM; roop++)
		{
			//０であるべき位の判断
			if ((int)roop > (int)eViewImage.NUMBER1 && stone_num == 0)
			{
				m_ViewImage[(int)roop].enabled = false;
			}
			else
			{
				int disp_num = stone_num % 10;

				stone_num /= 10;

				//テクスチャ設定
				m_ViewImage[(int)roop].SetTexture(ComDisp2DMain.Instance.TexUVDataNumberA[disp_num], false);
				m_ViewImage[(int)roop].enabled = true;
			}
		}
	}

	//外部インターフェイス(バトルメインが使う)

	//更新用
	public void ContMain()
	{
		//初期化
		if (m_CntMain == 0)
		{
			// m_CntMain is 0 on the first call and after SetFinish, so either case triggers a full
			// rebuild.
			InitStart();
		}
		Utility.AddCount(ref m_CntMain, 1);

		//中断処理
		if (m_LayoutBase == null)
		{
			return;
		}

		//更新
		ContUpdate();
		m_UicManager.Update(true, true);

		m_LayoutBase.UpdateAll();
		m_LayoutBase.Draw();
	}
	public void SetFinish()
	{
		//表示を消す
		m_LayoutBase.SetDisp(false);

		// Teardown order is: hide the layout, destroy it, clear the UIC manager, then drop every
		// reference.
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_UicManager.Clear();

		m_ViewSwf = null;
		m_ViewImage = null;
		m_ViewButton = null;
		m_BaseUic = null;
		m_UicManager = null;
		m_LayoutBase = null;

		// Resetting the counter makes the next ContMain call InitStart again.
		m_CntMain = 0;

		//解放
		ResourceManager.Instance.UnloadAsset("Layout/tex/common_hd_pack");
		//全部
		ResourceManager.Instance.UnloadUnusedAssets();
	}

}
