/*
 * Owns the shared 2D resources and the per-frame driving of the common windows and alerts. The
 * constructor registers the single instance and creates the window set. InitFlashData loads the
 * number and item icon textures from built-in resources, and InitFlashData2 is then polled until
 * it returns true to replace the icon packs with installed bundles. The village calls register and
 * unregister the icon textures, ContGachaBannerAccess and ResetGachaBanner manage banner downloads
 * by slot, and ContMain runs the window and alerts each frame.
 */
using UnityEngine;

/// <summary>
/// 共通2D画面.
/// 共通ウィンドウ(Window)とアラートを毎フレーム動かし、どの画面でも使う数字・アイテムアイコンのテクスチャを持つ.
/// ComUpdate が最初の Update で生成する.
/// </summary>
public class ComDisp2DMain
{
	// ガチャバナー(0から)とアリーナバナー(10から)の画像読み込み枠.
	private const int BANNER_MAX = 11;

	// アイテムアイコン(com_item_ico_001 から).
	private const int ITEM_ICON_MAX = 999;

	// アイテムアイコンのパック.
	private static readonly string[] ITEM_PACK_NAME = { "common_item_ico_1_pack", "common_item_ico_2_pack" };

	// 数字の並び: 0〜9、コロン、スラッシュ.
	private static readonly string[] NUMBER_SUFFIX = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "col", "sla" };

	/// <summary>
	/// Overwritten by each constructor call; Instance returns the most recent one.
	/// </summary>
	private static ComDisp2DMain		m_Instance	= null;
	private static ComDisp2DWindowAll	m_Window	= null;
	/// <summary>
	/// Static, so banner slots outlive the instance. Valid indexes are 0 to BANNER_MAX-1.
	/// </summary>
	private static ComImageLoad[]		m_ImageLoad	= new ComImageLoad[BANNER_MAX];

	private TextureChain			m_TexNumber;
	private TextureChain[]			m_TexItemList = new TextureChain[ITEM_PACK_NAME.Length];
	private UvData_And_Texture[]	m_TexUVDataItemIcon;
	private UvData_And_Texture[]	m_TexUVDataNumber;
	private UvData_And_Texture[]	m_TexUVDataLNumber;
	private UvData_And_Texture[]	m_TexUVDataNumberA;
	private UvData_And_Texture[]	m_TexUVDataNumberB;
	private UvData_And_Texture[]	m_TexUVDataNumberC;
	private UvData_And_Texture[]	m_TexUVDataNumberF;

	/// <summary>
	/// Carries progress across the polled InitFlashData2 calls and is reset to 0 when they finish.
	/// </summary>
	private int								m_ItemPackLoadNo;		// InitFlashData2 で読み込み中のパック.
	private DataReferenceAssetBundle.LoadItem	m_ItemPackLoadItem;

	public ComDisp2DMain()
	{
		m_Instance	= this;
		m_Window	= new ComDisp2DWindowAll(this);
	}

	public static ComDisp2DMain Instance		{ get { return m_Instance; } }
	public static ComDisp2DWindowAll Window		{ get { return m_Window; } }
	public static ComImageLoad[] ImageLoad		{ get { return m_ImageLoad; } }

	public TextureChain TexNumber					{ get { return m_TexNumber; } }
	public TextureChain[] TexItemList				{ get { return m_TexItemList; } }
	public UvData_And_Texture[] TexUVDataItemIcon	{ get { return m_TexUVDataItemIcon; } }
	public UvData_And_Texture[] TexUVDataNumber		{ get { return m_TexUVDataNumber; } }
	public UvData_And_Texture[] TexUVDataLNumber	{ get { return m_TexUVDataLNumber; } }
	public UvData_And_Texture[] TexUVDataNumberA	{ get { return m_TexUVDataNumberA; } }
	public UvData_And_Texture[] TexUVDataNumberB	{ get { return m_TexUVDataNumberB; } }
	public UvData_And_Texture[] TexUVDataNumberC	{ get { return m_TexUVDataNumberC; } }
	public UvData_And_Texture[] TexUVDataNumberF	{ get { return m_TexUVDataNumberF; } }

	/// <summary>
	/// 共通ウィンドウかアラートが画面を覆っている(下の画面は入力を受けない).
	/// </summary>
	public bool MaskFg
	{
		// Any open common window or alert counts, including the sub alert and the retry alert.
		get { return m_Window.ChkWindowDisp(true) || ComAlart.ChkWindowDisp() || ComAlart.ChkWindowDispSub() || ComDisp2DRetryAlart.DispFg; }
	}

	/// <summary>
	/// 共通テクスチャの読み込み(シーン切り替えで消えないように常駐で読む).
	/// </summary>
	public void InitFlashData()
	{
		// One texture holds every number style. Each prefix gives a 12-entry UV array.
		m_TexNumber = TextureChain.CreateTextureChain(ResourceManager.Instance.StaticLoad("Layout/tex/common_num_pack"));
		TexUVList num_list = new TexUVList();
		num_list.InitTex("Layout/tex/common_num_pack_uvlist", m_TexNumber);
		m_TexUVDataNumber	= GetNumberUVData(num_list, "com_num_");
		m_TexUVDataLNumber	= GetNumberUVData(num_list, "com_numl_");
		m_TexUVDataNumberA	= GetNumberUVData(num_list, "com_numa_");
		m_TexUVDataNumberB	= GetNumberUVData(num_list, "com_numb_");
		m_TexUVDataNumberC	= GetNumberUVData(num_list, "com_numc_");
		m_TexUVDataNumberF	= GetNumberUVData(num_list, "com_numf_");

		for(int i = 0; i < ITEM_PACK_NAME.Length; i++)
		{
			// The built-in packs act as the fallback that InitFlashData2 may replace.
			m_TexItemList[i] = TextureChain.CreateTextureChain(ResourceManager.Instance.StaticLoad("Layout/tex/" + ITEM_PACK_NAME[i]));
		}
		SetItemIconUVData();
	}

	/// <summary>
	/// データインストール後、アイテムアイコンのパックをアセットバンドルから読み直す(無ければ内蔵のもの).
	/// 全部読み終わったら true.
	/// </summary>
	public bool InitFlashData2()
	{
		// Each pack takes at least two calls: one creates the load item, and a later one consumes
		// the result. With 2 packs, the first call returns false, the second loads pack 0 and
		// starts pack 1, and the third loads pack 1 and returns true.
		while(m_ItemPackLoadNo < ITEM_PACK_NAME.Length)
		{
			string name = ITEM_PACK_NAME[m_ItemPackLoadNo];
			if(m_ItemPackLoadItem == null)
			{
				m_ItemPackLoadItem = new DataReferenceAssetBundle.LoadItem();
				m_ItemPackLoadItem.SetParam_Texture(name);
				m_ItemPackLoadItem.Set_ErrorPageRequest(false);
				return false;
			}
			if(m_ItemPackLoadItem.Get_Result() == DataReferenceAssetBundle.eResult.None)
			{
				return false;
			}
			// If the bundle is unavailable, the built-in texture is loaded again.
			Object obj = (m_ItemPackLoadItem.Get_Result() == DataReferenceAssetBundle.eResult.Success) ?
				AssetBundleData.InitData(name, name) : ResourceManager.Instance.StaticLoad("Layout/tex/" + name);
			TextureChain chain = TextureChain.CreateTextureChain(obj);
			// A null chain keeps whatever texture was there before.
			if(chain != null)
			{
				m_TexItemList[m_ItemPackLoadNo] = chain;
			}
			m_ItemPackLoadItem = null;
			m_ItemPackLoadNo++;
		}
		// The icon UVs are rebuilt only after every pack is settled, because the UVs point into
		// these textures.
		SetItemIconUVData();
		// 次のインストールでまた読み直せるようにしておく.
		m_ItemPackLoadNo = 0;
		return true;
	}

	/// <summary>
	/// 村に入った時: 共通アイテムアイコンを村の画面の参照リソースに登録する.
	/// </summary>
	public void InitFlashDataVillage()
	{
		for(int i = 0; i < ITEM_PACK_NAME.Length; i++)
		{
			DataReferenceResource.AddTexture(ITEM_PACK_NAME[i], m_TexItemList[i]);
		}
	}

	/// <summary>
	/// 村を出る時: 登録を外す(テクスチャはここで持ち続ける).
	/// </summary>
	public void SetFlashDataVillageRelease()
	{
		for(int i = 0; i < ITEM_PACK_NAME.Length; i++)
		{
			DataReferenceResource.RemoveTexture(ITEM_PACK_NAME[i]);
		}
	}

	/// <summary>
	/// ガチャバナー画像の取得. 初回で読み込みを始め、終わるまで WAIT を返す.
	/// </summary>
	public eLoadStat ContGachaBannerAccess(string url, int index)
	{
		// The url is used only on the first call for a slot; after that, calls just poll the
		// existing load.
		if(m_ImageLoad[index] == null)
		{
			m_ImageLoad[index] = ComImageLoad.MakeInstance();
			m_ImageLoad[index].SetStart(url);
		}
		return m_ImageLoad[index].ChkAccessResult();
	}

	/// <summary>
	/// バナー画像の枠を空ける(次の ContGachaBannerAccess で読み直す).
	/// </summary>
	public void ResetGachaBanner(int index)
	{
		if(m_ImageLoad[index] != null)
		{
			// Destroying the loader's GameObject frees it, and the null slot makes the next access
			// start over.
			Object.Destroy(m_ImageLoad[index].gameObject);
			m_ImageLoad[index] = null;
		}
	}

	/// <summary>
	/// 毎フレーム: 共通ウィンドウとアラートの処理.
	/// </summary>
	public void ContMain()
	{
		// Update order: the common window first, then each alert.
		m_Window.ContMain();
		ComAlartWindow.ContMain();
		ComDisp2DAlart.ContMain();
		ComDisp2DRetryAlart.ContMain();
	}

	private static UvData_And_Texture[] GetNumberUVData(TexUVList list, string prefix)
	{
		// Indexes 0 to 9 are the digits, 10 is the colon and 11 is the slash, following
		// NUMBER_SUFFIX.
		UvData_And_Texture[] uvdata = new UvData_And_Texture[NUMBER_SUFFIX.Length];
		for(int i = 0; i < uvdata.Length; i++)
		{
			uvdata[i] = list.GetUVDataAndTexture(prefix + NUMBER_SUFFIX[i]);
		}
		return uvdata;
	}

	/// <summary>
	/// アイコン番号 n が [n-1] に入る.
	/// </summary>
	private void SetItemIconUVData()
	{
		TexUVList item_list = new TexUVList();
		for(int i = 0; i < ITEM_PACK_NAME.Length; i++)
		{
			// All packs go into one list so that an icon name resolves in whichever pack contains
			// it.
			item_list.InitTex("Layout/tex/" + ITEM_PACK_NAME[i] + "_uvlist", m_TexItemList[i]);
		}
		m_TexUVDataItemIcon = new UvData_And_Texture[ITEM_ICON_MAX];
		for(int i = 0; i < m_TexUVDataItemIcon.Length; i++)
		{
			// Icon 1 looks up "com_item_ico_001" and is stored at [0]; icon 999 is stored at
			// [998].
			m_TexUVDataItemIcon[i] = item_list.GetUVDataAndTexture("com_item_ico_" + (i + 1).ToString("d3"));
		}
	}
}
