/*
 * Manages on-screen GUIText labels through integer handles, keeping each label's wanted state
 * apart from the GameObject that shows it. CreateID wraps a prefab in a PoolItem stored in a
 * static dictionary under an ID taken from a free list; the Set methods change that stored state
 * and, only when a value differs, call PoolItem.Update to push it to the object. A label holds a
 * GameObject only while its text is non-empty, and released objects go into a static pool of up to
 * 100 inactive objects shared by all labels. Deletion is deferred: DeleteID marks an item, and
 * CalcDeleteRequest, also run on each level load, removes marked items and recycles their IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class FontObject : MonoBehaviour {

	public enum eFontType {
		FOT_SKIP_STD,
		NUM
	};
	public const int NODRAWMOD = 100;
    public const bool SAVEMEMORY = true;

	public Font m_FontA;
	public Font m_FontB;
	public Font m_FontC;
	public Font m_FontD;

	public int m_FontSizeA = 16;
	public int m_FontSizeB = 19;


    public int m_FontSizeC = 19;

    public int m_FontSizeD = 19;

	public void Awake(){}
	public void Start(){}
	public void Update(){}
	public void OnGUI(){}

	/// <summary>
	/// Unity calls this after a scene loads; passing true marks every item not flagged by
	/// DontDestroyID for deletion in the same pass.
	/// </summary>
	public void OnLevelWasLoaded()
	{

		CalcDeleteRequest(true);
	}
	/// <summary>
	/// Holds a GameObject and an initial layer value; GetFontObject looks the component up on every
	/// call instead of caching it.
	/// </summary>
	public class PrefabObject{

		private GameObject m_GameObject;

		private int m_InitLayer;
		public PrefabObject(GameObject a_gameobject)
		{
			m_GameObject = a_gameobject;
		}
		public GameObject GetGameObject(){
			return m_GameObject;
		}
		public FontObject GetFontObject(){
			return m_GameObject.GetComponent<FontObject>();
		}
		public void SetInitLayer(int a_layer){
			m_InitLayer = a_layer;
		}
		public int GetInitLayer(){
			return m_InitLayer;
		}
	}
    /// <summary>
    /// Cached state of one label plus the live instance showing it; the three gameobject_ fields
    /// are set together by Create and cleared together on release.
    /// </summary>
    public class PoolItem
    {
        public GameObject prefab;
        public FontObject.DeleteCallBack deletecallback;
	    public int   layer;
	    public bool  savememory;

	    public GameObject gameobject_instance;
	    public GUIText    gameobject_guitext;
	    public Transform  gameobject_transform;

	    //
	    //	共通プロパティ
	    //
	    public bool deletereq;
        public bool dontdestroy;

	    public Vector3 transform_position;

	    //
	    //	GUIText
	    //
	    public bool       guitext_enable;
	    public string     guitext_text;
	    public float      guitext_linespacing_size;
	    public TextAnchor guitext_textanchor;
	    public TextAlignment guitext_textaligment;
	    public Color      guitext_materialcolor;
	    public float      guitext_fontsize;
        public Font       guitext_font;

        /// <summary>
        /// The prefab must carry a GUIText and a FontObject, since their defaults are read here;
        /// text starts empty, so nothing is instantiated until SetText gives some. The font used is
        /// the prefab's m_FontA.
        /// </summary>
        public PoolItem(GameObject a_prefab, FontObject.DeleteCallBack a_deletecallback, int a_layer)
	    {
            prefab         = a_prefab;
            deletecallback = a_deletecallback;
            layer          = a_layer;
            savememory     = SAVEMEMORY;

            gameobject_instance = null;
            gameobject_guitext = null;
            gameobject_transform = null;

            deletereq   = false;
            dontdestroy = false;

            transform_position = prefab.transform.position;

            GUIText guitext = prefab.GetComponent<GUIText>();
            guitext_enable            = guitext.enabled;
            guitext_text              = string.Empty;
            guitext_linespacing_size  = 0.0f;
            guitext_textanchor        = guitext.anchor;
            guitext_textaligment      = guitext.alignment;
            guitext_materialcolor     = guitext.material.color;
            guitext_fontsize          = guitext.fontSize;
            guitext_font              = prefab.GetComponent<FontObject>().m_FontA ;
	    }
		
	    //プール
	    private static GameObject[] s_prefabpool_list  = new GameObject[100];
	    /// <summary>
	    /// Pool shared by every PoolItem whatever its prefab, with the count giving the filled
	    /// slots at the front; Update rewrites all properties, so an object left by another label
	    /// can be reused.
	    /// </summary>
	    private static int          s_prefabpool_count = 0;
		
        /// <summary>
        /// Parks the instance in the pool while there is room and destroys it otherwise; the item
        /// keeps its cached state, so Create can give it a new instance later.
        /// </summary>
        public void Delete()
	    {
		    if(gameobject_instance != null){
			    if(s_prefabpool_count < s_prefabpool_list.Length){
				    gameobject_instance.SetActive(false);
				    s_prefabpool_list[s_prefabpool_count] = gameobject_instance;
				    s_prefabpool_count++;
			    }else{
				    gameobject_instance.SetActive(false);
				    Object.Destroy(gameobject_instance);
			    }
			    gameobject_instance = null;
                gameobject_guitext = null;
                gameobject_transform = null;

		    }
	    }
	    public void Create()
	    {
		    if(gameobject_instance == null){
			    // Takes the most recently pooled object first and instantiates the prefab only
			    // when the pool is empty. DontDestroyOnLoad keeps instances alive across scene
			    // loads, so pooled objects stay usable.
			    if(s_prefabpool_count > 0){
				    gameobject_instance =  s_prefabpool_list[ s_prefabpool_count - 1 ];
				    s_prefabpool_list[ s_prefabpool_count - 1 ] = null;
				    s_prefabpool_count--;
			    }else{
				    gameobject_instance = Object.Instantiate(prefab) as GameObject;
				    Object.DontDestroyOnLoad(gameobject_instance);
			    }
                gameobject_guitext   = gameobject_instance.GetComponent<GUIText>();
			    gameobject_transform = gameobject_instance.transform;

                gameobject_guitext.font = guitext_font ;
                // The material is taken from the assigned font so the two match; Update afterwards
                // only changes its color.
                gameobject_guitext.material = gameobject_guitext.font.material; 
		    }
	    }

        public void Update()
        {
            // Non-empty text means the label should show, so an instance is made on demand and
            // every cached property is written to it.
            if (guitext_text.Length > 0)
            {
				if (gameobject_instance == null)
					Create();

                if (gameobject_instance != null)
                {
                    gameobject_instance.layer = layer;
                    gameobject_transform.position = transform_position;
                    gameobject_guitext.enabled = guitext_enable;
                    gameobject_guitext.text = guitext_text;
                    gameobject_guitext.anchor = guitext_textanchor;
                    gameobject_guitext.alignment = guitext_textaligment;
                    gameobject_guitext.material.color = guitext_materialcolor;
                    // A positive size is truncated for fontSize and the extra spacing is scaled by
                    // it. Size 20 with spacing 0 gives pline 20/20 = 1 and lineSpacing 0.5; size
                    // 19.5 with spacing 3 gives 22.5/19 ≈ 1.18 and lineSpacing ≈ 0.59.
                    if (guitext_fontsize > 0)
                    {
                        int pfontsize = (int)guitext_fontsize;
                        gameobject_guitext.fontSize = pfontsize;
                        float pline = (guitext_linespacing_size + guitext_fontsize) / pfontsize;
                        gameobject_guitext.lineSpacing = pline * 0.5f;
                    }
                    else
                    {
                        // A zero or negative size brings back the prefab's own size and spacing.
                        GUIText prefabtext = prefab.GetComponent<GUIText>();
                        gameobject_guitext.fontSize = prefabtext.fontSize;
                        gameobject_guitext.lineSpacing = prefabtext.lineSpacing;
                    }

                    gameobject_instance.SetActive(true);
               }
            }
            else
            {
                // Empty text hides the label: with savememory off the instance is only deactivated
                // and kept, otherwise it is pooled or destroyed the same way Delete does.
                if (savememory == false)
                {
                    if (gameobject_instance != null)
                        gameobject_instance.SetActive(false);
                }
                else
                {
                    if (gameobject_instance != null)
                    {
						if(s_prefabpool_count < s_prefabpool_list.Length){
							gameobject_instance.SetActive(false);
							s_prefabpool_list[s_prefabpool_count] = gameobject_instance;
							s_prefabpool_count++;
						}else{
                        	Object.Destroy(gameobject_instance);
						}
						gameobject_instance = null;
                        gameobject_guitext = null;
                        gameobject_transform = null;

                    }
                }
            }
        }
    }
    /// <summary>
    /// Run once for an item during CalcDeleteRequest, just before its instance is released.
    /// </summary>
    public delegate void DeleteCallBack();
    /// <summary>
    /// Stack of unused IDs; the last element is handed out first.
    /// </summary>
    private static List<int> s_freeid_list = new List<int>();
    private static int s_freeid_max = 0;
    private static Dictionary<int, PoolItem> s_list = new Dictionary<int, PoolItem>();
    private static bool s_is_deletereq = false;

    private static int GetFreeID()
    {
        // Pops the last free ID; when none are left it returns s_freeid_max and refills the list
        // with the next 128 values. From the start: 0 is returned, the list holds 1 to 128 and
        // s_freeid_max becomes 129, so the next calls return 128, 127 and so on, and a restored ID
        // is reused before any of them.
        int pid = -1;
        if (s_freeid_list.Count > 0)
        {
            pid = s_freeid_list[s_freeid_list.Count - 1];
            s_freeid_list.RemoveAt(s_freeid_list.Count - 1);
        }
        else
        {
            //FreeListの中身が0になるたびに増やす
            pid = s_freeid_max;
            s_freeid_max++;
            for (int i = 0; i < 128; i++)//Freeidを128増やす
            {
                s_freeid_list.Add(s_freeid_max);
                s_freeid_max++;
            }
        }
        return pid;
    }

    private static void RestoreFreeID(int a_id)
    {
        s_freeid_list.Add(a_id);
    }
    public static int CreateID(GameObject a_gameobject, DeleteCallBack a_deletecallback, int a_layer)
    {
        // Sets the request flag so the next CalcDeleteRequest scans the list; the new label stays
        // invisible until SetText gives it text.
        s_is_deletereq = true;
		PoolItem pitm = new PoolItem( a_gameobject , a_deletecallback ,a_layer );
        int pid = GetFreeID();
        s_list.Add(pid, pitm);

        return pid;
    }

    public static void CalcDeleteRequest(bool a_levelwasloaded = false)
    {
        // The flag is set only by CreateID and DeleteID, so when neither has run since the last
        // pass even a level-load call does nothing.
        if (s_is_deletereq)
        {
            s_is_deletereq = false;
            // Keys are collected and removed after the loop, because removing from a Dictionary
            // while enumerating it throws.
            List<int> cleanup = new List<int>();
            foreach (KeyValuePair<int, PoolItem> val in s_list)
            {
                if (a_levelwasloaded && val.Value.dontdestroy == false)
                {
                    val.Value.deletereq = true;
                }

                if (val.Value.deletereq)
                {
                    int key = val.Key;
                    // The callback runs while the item still has its instance.
                    if (val.Value.deletecallback != null)
                        val.Value.deletecallback();

                    cleanup.Add(key);
                    val.Value.Delete();
                    // The ID goes back on the free list here, but the entry leaves s_list only
                    // after the loop.
                    RestoreFreeID(key);
                }
            }

            for (int i = 0; i < cleanup.Count; i++)
            {
                int pid = cleanup[i];
                s_list.Remove(pid);
            }
        }
    }
    public static void DeleteID(int a_id)
    {
        // Only marks the item, which stays visible and settable until the next CalcDeleteRequest;
        // an unknown ID still sets the flag but changes nothing.
        s_is_deletereq = true;

        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {

            pitm.deletereq = true;
            return;
        }
    }
    public static void SetText(int a_id, string a_text)
    {
        // Like the setters below, unknown IDs are ignored and Update runs only when the value
        // changes. Null counts as empty text, which hides or releases the instance.
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            if (a_text == null)
            {
                if (pitm.guitext_text != string.Empty)
                {
                    pitm.guitext_text = string.Empty;
                    pitm.Update();
                }
            }
            else if (pitm.guitext_text != a_text)
            {
                pitm.guitext_text = a_text;
                pitm.Update();
            }
            return;
        }
    }
    public static void SetTransformPosition(int a_id, float a_x, float a_y, float a_z)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            // Exact float comparison per axis; any differing component rewrites all three and
            // refreshes.
            if (pitm.transform_position.x != a_x || pitm.transform_position.y != a_y || pitm.transform_position.z != a_z)
            {
                pitm.transform_position.x = a_x;
                pitm.transform_position.y = a_y;
                pitm.transform_position.z = a_z;
                pitm.Update();
            }
            return;
        }
    }
    public static void SetFontSize_Float(int a_id, float a_size)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            if (pitm.guitext_fontsize != a_size)
            {
                pitm.guitext_fontsize = a_size;
                pitm.Update();
            }
            return;
        }
    }
    public static void SetColor(int a_id, Color a_color)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            // Compared channel by channel; any difference replaces the whole color.
            if (pitm.guitext_materialcolor.a != a_color.a || pitm.guitext_materialcolor.r != a_color.r ||
                    pitm.guitext_materialcolor.g != a_color.g || pitm.guitext_materialcolor.b != a_color.b)
            {
                pitm.guitext_materialcolor = a_color;
                pitm.Update();
            }
            return;
        }
    }
    public static void SetAnchorAndAligment(int a_id, TextAnchor a_textanchor, TextAlignment a_textaligment)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            if (pitm.guitext_textanchor != a_textanchor || pitm.guitext_textaligment != a_textaligment)
            {
                pitm.guitext_textanchor = a_textanchor;
                pitm.guitext_textaligment = a_textaligment;
                pitm.Update();
            }
            return;
        }
    }
    public static void DontDestroyID(int a_id)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            // Exempts the item from level-load deletion only; DeleteID still removes it.
            pitm.dontdestroy = true;
            return;
        }
    }
//---------------------------------------//
    public static void SetLineSpacing_Float(int a_id, float a_size)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            // This is extra spacing added to the font size in Update, and it takes effect only
            // while guitext_fontsize is positive.
            if (pitm.guitext_linespacing_size != a_size)
            {
                pitm.guitext_linespacing_size = a_size;
                pitm.Update();
            }
            return;
        }
    }
    public static void SetGuiTextEnable(int a_id, bool a_flag)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
            // Changes GUIText.enabled on the instance; unlike empty text, disabling does not
            // release the object.
            if (pitm.guitext_enable != a_flag)
            {
                pitm.guitext_enable = a_flag;
                pitm.Update();
            }
            return;
        }
    }
//---------------------------------------//
    public static bool GetGuiTextEnable(int a_id)
    {
        PoolItem pitm = null;
        s_list.TryGetValue(a_id, out pitm);
        if (pitm != null)
        {
           // An unknown ID also yields false, so a missing item reads the same as a disabled one.
           return pitm.guitext_enable;
        }
		return false;
    }	
}
