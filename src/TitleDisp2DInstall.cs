/*
 * Builds and draws a download progress display with guide text, a file count and a gauge
 * animation. ContMain is called repeatedly: while m_CntMain is still 0 it builds the layout
 * through InitStart and InitFlashData, loading the layout XML, the texture pack and the sprite
 * animation data. After that, each call sets the texts and the gauge for its mode and draws.
 * ContChangeScene destroys the layout and unloads the textures.
 */
using UnityEngine;
using nsTIPS;

public class TitleDisp2DInstall
{
	/// <summary>
	/// レイヤー設定 GUIの基準UIBaseMain
	/// </summary>
	private const Render2DManager.eLayer	LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;

	/// <summary>
	/// レイヤー調整.
	/// </summary>
	private Render2DManager.eLayer	m_Layer = Render2DManager.eLayer.CENTER;

	public TitleDisp2DInstall()
	{
	}
	~TitleDisp2DInstall()
	{
	}

	public void ContChangeScene()
	{
		// Returns early when nothing was built or the display was already torn down, so a second
		// call does nothing.
		if(m_LayoutBase == null)return;
	
		
		m_LayoutBase.SetDisp(false);
		m_ViewSwf[(int)eViewSwf.METER].SpAnime.Delete();
		m_ViewSwf[(int)eViewSwf.METER].SpAnime = null;
	
		m_SpManager.Clear();
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_ViewSwf = null;
		
		m_ViewText = null;
		m_LayoutBase = null;
		m_SpManager = null;
		
		// The textures are unloaded only after every view reference is dropped, then
		// UnloadUnusedAssets releases whatever is left unused.
		ResourceManager.Instance.UnloadAsset("Layout/tex/tips_pack");
		FlashResourceManager.Instance.UnloadTexture("2D/Image/tips_swf_pack");
		ResourceManager.Instance.UnloadUnusedAssets();
	}
	
	private void InitStart()
	{
		m_LayoutBase = new Layout();
		m_ViewText = new TextView[(int)eViewText.NUM];
		
		m_ViewSwf     = new SwfView[(int)eViewSwf.NUM];
		m_SpManager   = new SpriteAnimeManager();
		
		m_PrefabFont   = SystemManager.Instance.FontPrefab;
		InitFlashData();
	}

	private void InitFlashData()
	{
		TexUVList   m_TexListData;
		string[] m_TextName ={
			"tx_dl_guide_1" ,
			"tx_dl_guide_2" ,
			"tx_dl_par" ,
		};
		string[] m_SwfName ={
			"gauge" ,
		};

		m_TexListData   = new TexUVList();
		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));
		m_LayoutBase.ReadXmlWithCache("Layout/layout/tips/dl_first_layout");
        TextureChain textureChain = TextureChain.CreateTextureChain( ResourceManager.Instance.Load("Layout/tex/tips_pack") ) ;
		m_TexListData.InitTex(
			"Layout/tex/tips_pack_uvlist",textureChain
		);
		
		m_LayoutBase.SettingTexture(m_TexListData);
		m_LayoutBase.SetDrawLayer( m_Layer );
		m_LayoutBase.SetDisp( true );
		
		//SP関連の初期化.
		m_SpManager.InitSwf(typeof(tips_anm_data.eTIPS_ANM_DATA), tips_anm_data.AnmList, 428);
		m_LayoutBase.SettingSwf(m_SpManager);
		
		//各部の再生スタート.
		for(int i = 0 ; i < m_TextName.Length ; i++ ){
			// m_TextName is in eViewText order (TEXT1, TEXT2, FILE_NUM), so index i lines up with
			// the enum. Each view starts empty.
			m_ViewText[i] = m_LayoutBase.FindViewFromId(m_TextName[i]) as TextView;
			//固定描画.
			m_ViewText[i].Text = string.Empty;
			m_ViewText[i].SetRichColorUse();
		}
		for(int i = 0 ; i < m_SwfName.Length ; i++ ){
			m_ViewSwf[i] = m_LayoutBase.FindViewFromId(m_SwfName[i]) as SwfView;
		}
		
			int indexSetNumber   = 2;
		m_ViewSwf[(int)eViewSwf.METER].SpAnime.SetAnime(indexSetNumber , tips_anm_data.AnmList , 428);
	}

	private void ContLoadMeterUpdate( int per)
	{
		short from, to;
		// Dividing by 100f keeps the fraction: per 45 gives 0.45, which positions the gauge
		// between labels 0 and 1.
		float perVlaue = per / 100f;
		from = 0;
		to = 1;
		m_ViewSwf[(int)eViewSwf.METER].SpAnime.PlayPerFrameFromLabel(from, to, perVlaue);
	}

	private enum eViewSwf
	{
		METER = 0,
		NUM ,
	}
	

	private enum eViewText
	{
		TEXT1 = 0,
		TEXT2 ,
		FILE_NUM ,
		NUM ,
	}

	private FontObject.PrefabObject m_PrefabFont ;
	private Layout                  m_LayoutBase ;
	private TextView[]              m_ViewText;
	private SwfView[]               m_ViewSwf;
	private SpriteAnimeManager m_SpManager;
	private int m_CntMain = 0;



	public void ContMain(int per1,int file_max, int file_num, int per2,bool clear = false)
	{
		//初期化.
		if( m_CntMain == 0 ){
			InitStart();
		}
		Utility.AddCount( ref m_CntMain , 1 );
		
		//未設定.
		if(m_LayoutBase == null)return;
		
		//解放.
		if(clear) {
			// Clear mode empties the file count and shows message 34 in place of the progress
			// text.
			m_ViewText[(int)eViewText.FILE_NUM].Text = string.Empty;
			m_ViewText[(int)eViewText.TEXT1].Text = ComMessage.GetText(34);
			m_LayoutBase.SetDisp(true);
		}
		else if( per1 < 0 ){
			// Only the sign of per1 is read, and a negative value hides the display.
			m_LayoutBase.SetDisp( false );
		}else{
			//表記変更.
			m_ViewText[(int)eViewText.FILE_NUM].Text = file_num.ToString() + " / " + file_max.ToString();
			m_ViewText[(int)eViewText.TEXT1].Text = ComMessage.GetText(45);
			ContLoadMeterUpdate(per2);
			
			m_LayoutBase.SetDisp( true );
		}
		
		// Runs in every mode, including when the layout is hidden.
		m_LayoutBase.UpdateAll();
		m_LayoutBase.Draw();
	}

}
