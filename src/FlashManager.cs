/*
 * Keeps named sprite animations and drives them each frame, and caches the SWF byte buffers and
 * packed textures they draw from. FlashManager stores SpriteAnime objects in a name-keyed
 * dictionary and passes Update and Render on to every stored animation. FlashResourceManager is
 * one shared instance, made by the first FlashManager constructor or by Create, that loads an
 * asset on first request and answers later requests for the same name from its dictionaries.
 * Sprite names come from two tables: the list given to SetSpliteList, used by GetPackTexture(int),
 * and nsSWF_SPRITE_ID.sprite_data.SpriteList, used by the asset-bundle loaders and GetPackImgId.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using LanbeTix;

/// <summary>
/// Read-only record that pairs an animation with the name it is stored under and a priority value,
/// all three fixed at construction.
/// </summary>
class FlashInfo
{
    private string mName;
    private SpriteAnime mAnime;
    private int mPriority;

    public FlashInfo(string name, SpriteAnime anime, int priority)
    {
        mName = name;
        mAnime = anime;
        mPriority = priority;
    }

    public string name
    {
        get { return mName; }
    }

    public SpriteAnime anime
    {
        get { return mAnime; }
    }

    public int priority
    {
        get { return mPriority; }
    }
}

public class FlashManager : UnityEngine.Object
{
    static string[] m_SpliteList = null;

    /// <summary>
    /// Also passes the list to the resource manager, so FlashResourceManager.Instance must already
    /// exist (a FlashManager constructed or Create called), or this throws a
    /// NullReferenceException.
    /// </summary>
    public static void SetSpliteList( string[] list ) { m_SpliteList = list; FlashResourceManager.Instance.SetSpriteList( m_SpliteList ); }

    /// <summary>
    /// Animations keyed by name; one name holds at most one animation.
    /// </summary>
    Dictionary<string, FlashInfo> mAnimeDic = null;

    // メモリ表示設定
    private bool m_DisplayInfo = false;
    public bool DisplayInfo { get { return m_DisplayInfo; } set { m_DisplayInfo = value; } }
 
    /// <summary>
    /// Makes sure the shared resource manager exists before any animation is added; Create does
    /// nothing if one was already made.
    /// </summary>
    public FlashManager()
    {
        FlashResourceManager.Create();
        mAnimeDic = new Dictionary<string, FlashInfo>();
        m_DisplayInfo = false;
    }

    ~FlashManager()
    {
        mAnimeDic.Clear();
    }

    public void AddAnime(string name, SpriteAnime anime, int priority)
    {
        // 格納
        FlashInfo addAnime = new FlashInfo(name, anime, priority);
        // The indexer is used rather than Add, so adding under an existing name replaces the
        // earlier entry instead of throwing.
        mAnimeDic[name] = addAnime;
    }

    // SpriteAnimeの実体は破壊されない
    public bool RemoveAnime( string removeName )
    {
        // Returns false when no entry has that name; the SpriteAnime itself is left untouched.
        bool ret = mAnimeDic.Remove(removeName);
        return ret;
    }

    // SpriteAnimeの実体は破壊されない
    public bool RemoveAnime( SpriteAnime anime )
    {
        // Linear search by equality with the stored animation; only the first matching entry is
        // removed.
        foreach( KeyValuePair<string, FlashInfo> item in mAnimeDic )
        {
            if( anime == item.Value.anime )
            {
                mAnimeDic.Remove(item.Key);
                // Returning right after Remove is required, because continuing the foreach after
                // the dictionary changed would throw an InvalidOperationException.
                return true;
            }
        }
        return false;
    }

    public int Count
    {
        get { return mAnimeDic.Count; }
    }

    public void Update()
    {
        if (mAnimeDic != null)
        {
            // SpriteAnime.Update must not add or remove entries here, since changing a Dictionary
            // while it is enumerated throws.
            foreach (KeyValuePair<string, FlashInfo> item in mAnimeDic)
            {
                SpriteAnime an = item.Value.anime;
                an.Update();
            }
        }
    }

    public void Render(Matrix4x4 mtxScreen2World)
    {
        if (mAnimeDic != null)
        {
            // Each animation gets the same screen-to-world matrix; the rule against changing the
            // dictionary during Update applies here too.
            foreach (KeyValuePair<string, FlashInfo> item in mAnimeDic)
            {
                SpriteAnime an = item.Value.anime;
                an.Draw(mtxScreen2World);
            }
        }
    }
}



/// <summary>
/// SWFリソース管理クラス
/// </summary>
public class FlashResourceManager
{
    private static FlashResourceManager m_Instance = null;
    public static FlashResourceManager Instance{ get { return m_Instance; } }

    /// <summary>
    /// SWF data kept as byte arrays owned by the cache, keyed by the resource name passed to
    /// LoadFlash.
    /// </summary>
    private Dictionary<string, byte[]> m_FlashResourceDict;
    /// <summary>
    /// Packed textures keyed by resource name or sprite list entry; failed Resources loads leave no
    /// entry, while asset-bundle results are stored as returned.
    /// </summary>
    private Dictionary<string, TextureChain> m_PackTextureDict;
    private string[] m_SpriteList;

    public FlashResourceManager()
    {
        // The constructor itself publishes the instance, so the most recently constructed object
        // becomes the shared one; Create only constructs when none exists.
        m_Instance = this;
        m_FlashResourceDict = new Dictionary<string, byte[]>();
        m_PackTextureDict = new Dictionary<string, TextureChain>();
        m_SpriteList = null;
    }
    

    // ===============================================================================
    // 関数名 ： Create
    // 機能 ：生成
    // 返値：なし
    // ===============================================================================
    public static void Create()
    {
        if (m_Instance == null)
        {
            new FlashResourceManager();
        }
    }

    ~FlashResourceManager()
    {
        m_FlashResourceDict.Clear();
        m_PackTextureDict.Clear();
    }

    // ===============================================================================
    // 関数名 ： SetSpriteList
    // 機能 ：スプライトリストをセット
    // 引数： string[] list	スプライトリストへの配列
    // 返値：なし
    // ===============================================================================
    public void SetSpriteList( string[] list ) { m_SpriteList = list; }

    // ===============================================================================
    // 関数名 ： GetSpriteList
    // 機能 ：スプライトリストをゲット
    // 返値：スプライトリスト
    // ===============================================================================
    public string[] GetSpriteList(){ return m_SpriteList; }

	// ===============================================================================
    // 関数名 ： UnloadAll
    // 機能 ：ロード済みリソースすべて破棄する
    // ===============================================================================
    public void UnloadAll()
    {
        // Clears both caches, so the next request for any name loads it again.
        m_FlashResourceDict.Clear();
        m_PackTextureDict.Clear();
    }

	/// <summary>
	/// Outcome of a load attempt; GetFlashBuffer and GetPackTexture treat ALREADY_LOAD the same as
	/// SUCCESS, and NUM only counts the states.
	/// </summary>
	private enum eLoadState
	{
		SUCCESS			= 0,
		ALREADY_LOAD	= 1,
		FAILED			= 2,
		NUM				= 3,
	};

	private eLoadState LoadFlash( string hFlashName )
	{
        byte[] chache_bytes = null;
        // A name already cached returns ALREADY_LOAD without touching Resources.
        if (false == m_FlashResourceDict.TryGetValue(hFlashName, out chache_bytes))
        {
            TextAsset swf_bytes = null;

			swf_bytes = (TextAsset)UnityTool.Resources_Load(hFlashName);
			
            // A missing asset fails without caching anything, so a later call tries again.
            if( swf_bytes == null )
            {
                return eLoadState.FAILED;
            }

            // The asset's bytes are read into a fresh array kept in the cache, and only then is
            // the TextAsset released, so buffers handed out later do not depend on the asset.
            System.IO.Stream par = new System.IO.MemoryStream(swf_bytes.bytes);
            int parsize = (int)par.Length;
            if (parsize < 0)
            {
                return eLoadState.FAILED;
            }
            m_FlashResourceDict[hFlashName] = new byte[parsize];
            BinaryReader reader = new BinaryReader(par);
            reader.Read(m_FlashResourceDict[hFlashName], 0, parsize);
            reader.Close();

			UnityTool.Resources_UnloadAsset(swf_bytes);
            return eLoadState.SUCCESS;
        }
        return eLoadState.ALREADY_LOAD;
	}

	private eLoadState LoadPackTexture( string packTextureName )
	{
        TextureChain chache_chain = null;
		TextureChain res_tex = null;
        if ( false == m_PackTextureDict.TryGetValue(packTextureName, out chache_chain))
        {
			res_tex = TextureChain.CreateTextureChain(UnityTool.Resources_Load(packTextureName));
			// The result is stored first and removed again if null, so a failed load leaves no
			// entry and is retried on the next request.
			m_PackTextureDict[packTextureName] = res_tex;

            if (m_PackTextureDict[packTextureName] == null)
            {
                m_PackTextureDict.Remove(packTextureName);
                return eLoadState.FAILED;
            }
            return eLoadState.SUCCESS;
        }
        return eLoadState.ALREADY_LOAD;
	}

    /// <summary>
    /// Looks the sprite entry up by index and returns it. If asset_name is given it is passed as
    /// the bundle with the trimmed name as the asset; otherwise assetNo picks the InitData
    /// overload, with -1 passing a null second argument.
    /// </summary>
    public string LoadPackTextureFromAssetBundle(int hPackImgId, int assetNo = -1, String asset_name = null )
    {
        string hPackImgName = nsSWF_SPRITE_ID.sprite_data.SpriteList[hPackImgId];
        TextureChain chache_chain = null;
		TextureChain res = null;
        if (false == m_PackTextureDict.TryGetValue(hPackImgName, out chache_chain))
        {
            // The cache key keeps the full entry, but the bundle lookup uses it without its first
            // nine characters; GetPackImgId compares against the same trimmed form, and an entry
            // shorter than nine characters makes Substring throw.
            String file_name = hPackImgName.Substring(9);
            if (asset_name != null)
            {
                // ローカルアセットのテストロード
                res = TextureChain.CreateTextureChain(AssetBundleData.InitData(asset_name, file_name));
            }
            else if (assetNo == -1)
            {
                res = TextureChain.CreateTextureChain(AssetBundleData.InitData(file_name, (string)null));
            }
            else
            {
                res = TextureChain.CreateTextureChain(AssetBundleData.InitData(file_name, assetNo));
            }


			// Stored even when CreateTextureChain returns null; since the key then exists,
			// GetPackTexture reports ALREADY_LOAD and returns that cached value without trying
			// Resources.
			m_PackTextureDict[hPackImgName] = res;
        }

        return hPackImgName;
    }

    /// <summary>
    /// Registers a texture that was built elsewhere under the entry for hPackImgId, replacing any
    /// cached one; a null name or texture leaves the cache unchanged, and the name is returned
    /// either way.
    /// </summary>
    public string LoadPackTextureFromAssetBundle(int hPackImgId, TextureChain tex)
    {
        string hPackImgName = nsSWF_SPRITE_ID.sprite_data.SpriteList[hPackImgId];

        if (hPackImgName != null && tex != null)
        {
           m_PackTextureDict[hPackImgName] = tex;
        }

        return hPackImgName;
    }

	public byte[] GetFlashBuffer( string hFlashName )
	{
		eLoadState res = LoadFlash( hFlashName );

		if( eLoadState.FAILED != res )
		{
			// Returns the cached array itself, so every caller asking for one name shares one
			// buffer; null only when the asset could not be loaded.
			return m_FlashResourceDict[ hFlashName ];
		}

		return null;
	}

	public TextureChain GetPackTexture( int hPackId )
	{
		// Resolves the index through the list from SetSpriteList, so that list must be set first;
		// an index outside it throws.
		string hPackName = m_SpriteList[ hPackId ];
		return GetPackTexture( hPackName );
	}

	public TextureChain GetPackTexture( string hPackName )
	{
		eLoadState res = LoadPackTexture( hPackName );
		
		if( eLoadState.FAILED != res )
		{
			return m_PackTextureDict[ hPackName ];
		}
		
		return null;
	}

    public bool UnloadTexture( string hPackName )
    {
        // Returns false if the name was not cached.
        return m_PackTextureDict.Remove(hPackName);
    }
    
    public int GetPackImgId( string hPackImgName )
    {
        // Inverse of the trimming in LoadPackTextureFromAssetBundle: returns the first index whose
        // entry, minus its first nine characters, equals hPackImgName, or -1 when none does.
        for(int i = 0; i < nsSWF_SPRITE_ID.sprite_data.SpriteList.Length; i++ )
        {
            if(hPackImgName == nsSWF_SPRITE_ID.sprite_data.SpriteList[i].Substring(9))
            {
                return i;
            }
        }
        
        return -1;
    }
}
