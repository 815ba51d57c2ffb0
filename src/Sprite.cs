/*
 * Holds named texture regions and sprite animation sets for rendering. TexUVList maps each name to
 * a normalized UV rectangle, its texture and the source sheet size; entries come from a UV list
 * file plus a texture, or from a single entry that covers the whole texture. TexUVMaterial binds
 * to one renderer on a named GameObject and applies such an entry by setting the material's main
 * texture, offset and scale. swfManager builds one SpriteAnime per enum member and may register
 * itself with CashClearManager, depending on which constructor is used. SpriteAnimeManager keeps
 * several swfManagers and searches them in the order they were added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*===========================================================================*/
public class TexUVList
{
	/// <summary>
	/// Each value keeps the sheet width and height next to the normalized UVs so that SetTexture
	/// can turn the UVs back into pixels.
	/// </summary>
	private Dictionary<string, UvData_And_Texture> m_List
		= new Dictionary<string, UvData_And_Texture>();
	
	public TexUVList()
	{}
	
	public void Clear()
	{
		// uvdataリストを破棄する.
		m_List.Clear();
	}
	
	/// <summary>
	/// Adds one entry covering the full texture (u=v=0, width=height=1), with the sheet size equal
	/// to the texture's own size. a_texture must be non-null because its size is read.
	/// Dictionary.Add throws if a_name already exists, whereas InitTex skips duplicate names.
	/// </summary>
	public void InitOneTexture(string a_name, TextureChain a_texture)
	{
		// アニメをひとつにする.
		
		// アニメデータ作成.
		TexUVData    oUVData   = new TexUVData();
		oUVData.name    = a_name;
		oUVData.u       = 0f;
		oUVData.v       = 0f;
		oUVData.width   = 1f;
		oUVData.height  = 1f;
		UvData_And_Texture    data = new UvData_And_Texture();
		data.texture = a_texture;
		data.uvdata = oUVData;
		data.uvlist_name = a_name;
		data.uvlist_width = a_texture.width;
		data.uvlist_height = a_texture.height;
		m_List.Add(a_name, data);

	}

	/// <summary>
	/// Loads both resources by path, then hands them to the UvListFile overload. If the UV file is
	/// null or does not load, that overload adds nothing, and the loaded texture goes unused.
	/// </summary>
	public void InitTex(string a_uvlist_filename, string a_texture_filename)
	{
		UvListFile a_uvlistfile = null;
		TextureChain a_texture = null;

		// uvfile.
		if (a_uvlist_filename != null)
		{
			UnityEngine.TextAsset	objUV = ResourceManager.Instance.Load(a_uvlist_filename) as UnityEngine.TextAsset;

			if (objUV != null)
			{
				a_uvlistfile = new UvListFile();
				a_uvlistfile.Load(objUV);
			}
		}

		// texture
		if (a_texture_filename != null)
		{
			a_texture = TextureChain.CreateTextureChain(ResourceManager.Instance.Load(a_texture_filename));
		}

		InitTex(a_uvlistfile, a_texture);
	}

	/// <summary>
	/// Same as the string pair overload, except that the caller supplies an already built
	/// TextureChain.
	/// </summary>
	public void InitTex(string a_uvlist_filename, TextureChain a_texture)
	{
		UvListFile a_uvlistfile = null;
		TextureChain a_texture_tmp = null;

		// uvfile.
		if (a_uvlist_filename != null)
		{
			UnityEngine.TextAsset	objUV = ResourceManager.Instance.Load(a_uvlist_filename) as UnityEngine.TextAsset;

			if (objUV != null)
			{
				a_uvlistfile = new UvListFile();
				a_uvlistfile.Load(objUV);
			}
		}

		// texture
		a_texture_tmp = a_texture;

		InitTex(a_uvlistfile, a_texture_tmp);
	}

	
	/// <summary>
	/// When a name already exists, the earlier entry is kept, so the first file loaded wins on
	/// shared region names. Every entry added here shares a_texture and this file's name and
	/// dimensions.
	/// </summary>
	public void InitTex(UvListFile a_uvlistfile, TextureChain a_texture)
	{
		if( a_uvlistfile != null )
		{
			var decUVData = a_uvlistfile.GetList();
			if( decUVData != null)
			{
				foreach( KeyValuePair<string, TexUVData> ite in decUVData ) {
					if (!m_List.ContainsKey(ite.Key))
					{
						UvData_And_Texture	data = new UvData_And_Texture();
						data.texture = a_texture;
						data.uvdata = ite.Value;
						data.uvlist_name = a_uvlistfile.GetName();
						data.uvlist_width = a_uvlistfile.GetWidth();
						data.uvlist_height = a_uvlistfile.GetHeight();
						m_List.Add(ite.Key, data);
					}

				}
			}
		}
	}
	
	public TexUVData GetTexUVData(string a_name)
	{
		UvData_And_Texture uv = null;

		if (m_List.TryGetValue(a_name, out uv))
		{
			return uv.uvdata;
		}
		return null;
	}

	public UvData_And_Texture GetUVDataAndTexture(string a_name)
	{
		UvData_And_Texture uv = null;
		
		if (m_List.TryGetValue(a_name, out uv))
		{
			return uv;
		}
		return null;

	}
	
	/// <summary>
	/// A null argument returns every key. Otherwise the method does a prefix match on the keys, and
	/// an empty string also matches all of them. The result follows dictionary enumeration order.
	/// </summary>
	public List<string> Find(string a_filename)
	{
		List<string>	arData = new List<string>();
		
		if (a_filename == null)
		{
			// 全部
			foreach (string key in m_List.Keys)
			{
				arData.Add(key);
			}
		}
		else
		{
			// そのファイルのみ
			foreach (string key in m_List.Keys)
			{
				if (key.StartsWith(a_filename))
				{
					arData.Add(key);
				}
			}
		}
		return arData;
	}
	
}


/*===========================================================================*/
public class TexUVMaterial
{
	/// <summary>
	/// These three fields are set together only by a successful Init. Visible reads m_renderer
	/// directly, so it needs Init to have returned true first.
	/// </summary>
	private Renderer	m_renderer;
	private Material	m_material;
	private GameObject	m_gameobject;

	public TexUVMaterial()
	{
	
	}
	
	// マテリアル.
	public Material material {
		get {
			 return m_material;
		}
	}
	
	// ゲームオブジェクト.
	public GameObject gameObject {
		get {
			 return m_gameobject;
		}
	}
	
	// 表示制御.
	public bool Visible {

		get {
			 return m_renderer.enabled;
		}
		set {
			 m_renderer.enabled = value;
		}
	}

	/// <summary>
	/// Picks the first renderer whose material name starts ordinally with material_name.
	/// Renderer.material returns an instanced copy, and its name carries an " (Instance)" suffix,
	/// which is why a prefix match is used. If nothing matches, the method returns false and the
	/// fields stay unchanged.
	/// </summary>
	public bool Init(string gameobject_name, string material_name)
	{
		// ゲームオブジェクトを検索する.
		GameObject gameObj = GameObject.Find(gameobject_name);
		
		if (gameObj != null)
		{
			// マテリアルを検索する.
			Renderer[]	arRenderer = gameObj.GetComponents<Renderer>();
			if (arRenderer != null)
			{
				// Material [name] (Instance)
				for (int i = 0; i < arRenderer.Length; i++)
				{
					if (arRenderer[i].material.name.StartsWith(material_name, StringComparison.Ordinal))
					{
						m_renderer = arRenderer[i];
						m_material = arRenderer[i].material;
						m_gameobject = gameObj;
						return true;
					}
				}
			}
		}
		return false;
	}	

	public bool SetTexture(UvData_And_Texture uv_data, TexUVList a_texuvlist, bool nomal_prmname)
	{

		// The method returns false unless every one of these objects is present, nomal_prmname is
		// true, and the entry has a texture.
		if( uv_data != null && a_texuvlist != null && m_material != null && nomal_prmname)
		{
			if( uv_data.texture != null)
			{
				// For textures whose names end in "low", the stored sheet size is overwritten with
				// the texture's real size. This changes the shared entry, so the new size also
				// applies to later calls.
				if( uv_data.texture.name.EndsWith("low"))
				{
					// lowは強制的に変更する.
					uv_data.uvlist_width = uv_data.texture.width;
					uv_data.uvlist_height = uv_data.texture.height;
				}
				
				// テクスチャをセットする.
				m_material.mainTexture = TextureChain.GetTexture_2D(uv_data.texture);
		        // Converts the normalized rectangle to pixels. v is flipped because the UV data
		        // counts from the top, while Unity's texture space counts from the bottom.
		        float u      = uv_data.uvdata.u * uv_data.uvlist_width;
		        float v      = (1.0f - uv_data.uvdata.v) * uv_data.uvlist_height ;
		        float width  = uv_data.uvdata.width * uv_data.uvlist_width;
		        float height = uv_data.uvdata.height * uv_data.uvlist_height;
		        
		        // Divides by the texture just assigned, read back through _MainTex, and insets by
		        // half a pixel so that neighbouring regions do not bleed in. Example with
		        // 1024x1024 for both sizes, u=0.25, v=0.5, w=0.125, h=0.25: u=256, v=512,
		        // width=128, height=256. That gives fU=256.5/1024, fV=511.5/1024, fW=127.5/1024
		        // and fH=255.5/1024.
		        float fU = (u +0.5f) / material.GetTexture("_MainTex").width;
		        float fV = (v -0.5f) / material.GetTexture("_MainTex").height;
		        float fW = (width-0.5f) / material.GetTexture("_MainTex").width;
		        float fH = (height-0.5f) / material.GetTexture("_MainTex").height;
		        // Moves the offset from the top edge to the bottom edge. In the example, fV
		        // becomes (511.5-255.5)/1024=0.25.
		        fV -= fH;

		        //すり抜け防止	
		        m_material.mainTextureOffset = new Vector2(fU, fV);
		        m_material.mainTextureScale  = new Vector2(fW, fH);
		        
				
				return true;
			}
		}
		else
		{
		}
		return false;
	}

}
/*===========================================================================*/


/*===========================================================================*/
public class swfManager
{
	/// <summary>
	/// Keys are enum member names with the ANM_ID_ prefix removed.
	/// </summary>
	private Dictionary<string,SpriteAnime> m_AnimeDec = new Dictionary<string, SpriteAnime>();

	// コンストラクタ.
	public swfManager()
	{
		// The default constructor always registers this manager at scene level with
		// CashClearManager.
		CashClearManager.Instance.AddSwfManager(this, CashClearManager.CASHCLEAR_TYPE_SCENE);
	}

	public enum eCashClear : int {
		None = 0,
		Scene,
		Event01,
	}


	// コンストラクタ.
	public swfManager(swfManager.eCashClear type)
	{
		// None registers nothing, so the owner must clear this manager itself. Values outside the
		// three listed also register nothing.
		if( type == swfManager.eCashClear.None )
		{
			return;
		}
		else if( type == swfManager.eCashClear.Scene )
		{
			CashClearManager.Instance.AddSwfManager(this, CashClearManager.CASHCLEAR_TYPE_SCENE);
		}
		else if( type == swfManager.eCashClear.Event01 )
		{
			CashClearManager.Instance.AddSwfManager(this, CashClearManager.CASHCLEAR_TYPE_EVENT_01);
		}
	}


	/// <summary>
	/// The terminal member is skipped. Every other member name must be at least as long as the
	/// prefix, because Substring removes that many characters and throws otherwise.
	/// </summary>
	private static string ANM_DATA_ENUM_TERMINAL = "ANM_ID_TERMINAL";
	private static string ANM_DATA_ENUM_PREFIX = "ANM_ID_";

	// 解放.
	public void Clear()
	{
		// Releases each animation's texture before deleting it. Clear_DeleteOnly skips the release
		// so that shared textures survive.
		foreach( KeyValuePair<string,SpriteAnime> ite in m_AnimeDec)
		{
			ite.Value.ReleaseTexture();
			ite.Value.Delete();
		}
		m_AnimeDec.Clear();
	}

	// 解放.テクスチャはClearしない.
	public void Clear_DeleteOnly()
	{
		foreach( KeyValuePair<string,SpriteAnime> ite in m_AnimeDec)
		{
			ite.Value.Delete();
		}
		m_AnimeDec.Clear();
	}
	//==========================================================================//
	// anime情報のみ.
	public void Init(Type AnmDataEnumType, string[] anmList, int imgId) //　初期化 引数は enumの型*,anmListはanmData enumのString配列,textureList
	{
		// Enum.GetValues returns the values sorted by magnitude. Position i, not the member's own
		// value, is passed to SetAnime. For example, with A=0, B=1 and TERMINAL=2, the keys "A"
		// and "B" get indices 0 and 1. Calling Init twice on the same manager throws on the
		// duplicate keys.
		Array arEnum = Enum.GetValues(AnmDataEnumType); //enumの値(int)の配列を取得 
		
		for (int i = 0; i < arEnum.Length; i++)
		{
			if (ANM_DATA_ENUM_TERMINAL.CompareTo(arEnum.GetValue(i).ToString()) != 0)
			{
				string key = arEnum.GetValue(i).ToString().Substring(ANM_DATA_ENUM_PREFIX.Length);// ANM_ID_ 以下 ex)DANTOTU_0情報を取得
				
				SpriteAnime decAnime = new SpriteAnime();//アニメ情報セット
				
				decAnime.SetAnime(i, anmList, imgId);

				m_AnimeDec.Add(key,decAnime);
			}
		}
	}

	//==========================================================================//
	// anime情報のみ.
	public void Init(Type AnmDataEnumType, string[] anmList, TextureChain texture) //　初期化 引数は enumの型*,anmListはanmData enumのString配列,textureList
	{
		Array arEnum = Enum.GetValues(AnmDataEnumType); //enumの値(int)の配列を取得 
		
		for (int i = 0; i < arEnum.Length; i++)
		{
			if (ANM_DATA_ENUM_TERMINAL.CompareTo(arEnum.GetValue(i).ToString()) != 0)
			{
				string key = arEnum.GetValue(i).ToString().Substring(ANM_DATA_ENUM_PREFIX.Length);// ANM_ID_ 以下 ex)DANTOTU_0情報を取得
				
				SpriteAnime decAnime = new SpriteAnime();//アニメ情報セット
				
				decAnime.SetAnime(i, anmList, texture);

				m_AnimeDec.Add(key,decAnime);
			}
		}
	}

	//==========================================================================//
	// 指定したanime情報パックを一つ.
	public void Init(Type AnmDataEnumType, int anmId, string[] anmList, int imgId) //　初期化 引数は enumの型*,anmListはanmData enumのString配列,textureList
	{
		// anmId is a position in the sorted value array. An out-of-range anmId makes
		// Array.GetValue throw.
		Array arEnum = Enum.GetValues(AnmDataEnumType); //enumの値(int)の配列を取得 
		
		if (ANM_DATA_ENUM_TERMINAL.CompareTo(arEnum.GetValue(anmId).ToString()) != 0)
		{
			string key = arEnum.GetValue(anmId).ToString().Substring(ANM_DATA_ENUM_PREFIX.Length);// ANM_ID_ 以下 ex)DANTOTU_0情報を取得
			
			SpriteAnime decAnime = new SpriteAnime();//アニメ情報セット
			
			decAnime.SetAnime(anmId, anmList, imgId);
			
			m_AnimeDec.Add(key,decAnime);
		}
	}

	//==========================================================================//
	// 指定したanime情報パックを一つ.
	public void Init(Type AnmDataEnumType, int anmId, string[] anmList, TextureChain texture) //　初期化 引数は enumの型*,anmListはanmData enumのString配列,textureList
	{
		Array arEnum = Enum.GetValues(AnmDataEnumType); //enumの値(int)の配列を取得 
		
		if (ANM_DATA_ENUM_TERMINAL.CompareTo(arEnum.GetValue(anmId).ToString()) != 0)
		{
			string key = arEnum.GetValue(anmId).ToString().Substring(ANM_DATA_ENUM_PREFIX.Length);// ANM_ID_ 以下 ex)DANTOTU_0情報を取得
			
			SpriteAnime decAnime = new SpriteAnime();//アニメ情報セット
			
			decAnime.SetAnime(anmId, anmList, texture);
			
			m_AnimeDec.Add(key,decAnime);
		}
	}


	//==========================================================================//
	// Animeデータを取得する.
	public SpriteAnime GetAnimeData(string key)
	{
		// Returns null for unknown keys. SpriteAnimeManager relies on that null to move on to the
		// next manager.
		if( m_AnimeDec.ContainsKey(key) )
		{
			return m_AnimeDec[key];
		}
		return null;
	}
}

public class SpriteAnimeManager
{
	// container.
	private List<swfManager> m_swfList = new List<swfManager>();
	
	// コンストラクタ.
	public SpriteAnimeManager()
	{
	}
	
	// 解放.
	public void Clear()
	{
		// Clears every child manager, then forgets them all.
		foreach( swfManager ite in m_swfList )
		{
			ite.Clear();
		}
		
		m_swfList.Clear();
	}

	// 解放.テクスチャはClearしない.
	public void Clear_DeleteOnly()
	{
		foreach( swfManager ite in m_swfList )
		{
			ite.Clear_DeleteOnly();
		}
		
		m_swfList.Clear();
	}

	//==========================================================================//
	// ジェネレータ用. 特定のanmId のみ.
	public void InitSwf(Type AnmDataEnumType, int anmId, string[] anmList, int imgId)
	{
		// Each InitSwf call creates a new manager that is registered at scene level through the
		// default constructor, and appends it to the list.
		swfManager decSwf = new swfManager();
		
		decSwf.Init(AnmDataEnumType, anmId, anmList, imgId);
		
		m_swfList.Add(decSwf);
	}

	//==========================================================================//
	// ジェネレータ用. 通常.
	public void InitSwf(Type AnmDataEnumType, string[] anmList, int imgId)
	{
		swfManager decSwf = new swfManager();
		
		decSwf.Init(AnmDataEnumType, anmList, imgId);
		
		m_swfList.Add(decSwf);
	}

	//==========================================================================//
	// ジェネレータ用. 通常.
	public void InitSwf(Type AnmDataEnumType, string[] anmList, TextureChain texture)
	{
		swfManager decSwf = new swfManager();
		
		decSwf.Init(AnmDataEnumType, anmList, texture);
		
		m_swfList.Add(decSwf);
	}

	//==========================================================================//
	public SpriteAnime GetAnimeData( string key )
	{
		SpriteAnime decAnime = null;

		// The first manager holding the key wins, so InitSwf call order decides which one answers
		// when keys are repeated. The method returns null if no manager has the key.
		foreach( swfManager ite in m_swfList )
		{
			decAnime = ite.GetAnimeData(key);
			if( decAnime != null )
			{
				break;
			}
		}
		return decAnime;
	}
}
