/*
 * Persists across scene loads, creates the shared managers at startup, and each frame updates a
 * frame rate value and the screen scaling used for 2D layout. LoadLevel either starts an async
 * Unity level load or, between Village and Battle, fills static arrays describing a fast swap of
 * named scene objects. SceneBase.UpdateOut polls AsyncOpe and the AsyncOpe_Custom values set here
 * and carries out the swap, so the two classes share that static state. Scene names and level args
 * are static, so they outlive each scene.
 */
using UnityEngine;
using System.Collections.Generic;
using LanbeTix;

/// <summary>
/// Persistent root object that creates the shared managers and keeps screen scaling values and the
/// scene names up to date.
/// </summary>
public class SystemManager : MonoBehaviour {
	public GameObject				m_URLRequestManager;
	public GameObject				m_TouchManager;
	public GameObject				m_ResourceManager;
	public GameObject				m_AssetBundleManager;
	public GameObject				m_Render2DManager;
	public GameObject				m_Fader;
	[SerializeField]
	private GameObject				m_FontPrefab_Impl;
	[SerializeField]
	private GameObject				m_ShadowFontPrefab_Impl;
	public FontObject.PrefabObject	m_FontPrefab;
	public FontObject.PrefabObject	m_ShadowFontPrefab;
	public GameObject				m_CriErrorHandler;
	public GameObject				m_CriInitializer;
	public GameObject				m_DebugTextRender;

	private static SystemManager	m_Instance = null;
	public static SystemManager Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public FontObject.PrefabObject FontPrefab
	{
		get
		{
			return m_FontPrefab;
		}
	}

	public FontObject.PrefabObject ShadowFontPrefab
	{
		get
		{
			return m_ShadowFontPrefab;
		}
	}

	/// <summary>
	/// Static behind an instance property; SceneBase.FuncStart reads it when each scene starts, so
	/// it carries the args of the last LoadLevel into the new scene.
	/// </summary>
	static private Dictionary<string, int> m_LevelArgs = null;
	public Dictionary<string, int> LevelArgs
	{
		get
		{
			return m_LevelArgs;
		}
		set
		{
			m_LevelArgs = value;
		}
	}

	/// <summary>
	/// Set only by the ordinary branch of LoadLevel; SceneBase.UpdateOut shows the loading icon and
	/// sets it back to null once isDone is true.
	/// </summary>
	static private AsyncOperation	m_AsyncOpe = null;
	public static AsyncOperation AsyncOpe
	{
		get
		{
			return m_AsyncOpe;
		}
		set
		{
			m_AsyncOpe = value;
		}
	}
	
	/// <summary>
	/// 0 means a fast swap is waiting to run and -1 means none; SceneBase.UpdateOut performs the
	/// swap when it sees 0 and then stores -1.
	/// </summary>
	static private int m_AsyncOpe_Custom = -1;
	public static int AsyncOpe_Custom
	{
		get
		{
			return m_AsyncOpe_Custom;
		}
		set
		{
			m_AsyncOpe_Custom = value;
		}
	}
	
	static private string[] m_AsyncOpe_Custom_Destroy = null;
	public static string[] AsyncOpe_Custom_Destroy
	{
		get
		{
			return m_AsyncOpe_Custom_Destroy;
		}
		set
		{
			m_AsyncOpe_Custom_Destroy = value;
		}
	}
	
	static private string[] m_AsyncOpe_Custom_DestroyImmediate = null;
	public static string[] AsyncOpe_Custom_DestroyImmediate
	{
		get
		{
			return m_AsyncOpe_Custom_DestroyImmediate;
		}
		set
		{
			m_AsyncOpe_Custom_DestroyImmediate = value;
		}
	}
	
	static private string[] m_AsyncOpe_Custom_Create = null;
	public static string[] AsyncOpe_Custom_Create
	{
		get
		{
			return m_AsyncOpe_Custom_Create;
		}
		set
		{
			m_AsyncOpe_Custom_Create = value;
		}
	}
	
	static private string[] m_AsyncOpe_Custom_CreateName = null;
	public static string[] AsyncOpe_Custom_CreateName
	{
		get
		{
			return m_AsyncOpe_Custom_CreateName;
		}
		set
		{
			m_AsyncOpe_Custom_CreateName = value;
		}
	}
	
	public static Color m_BackColor = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
	/// <summary>
	/// LoadLevel copies the current name into the previous name before storing the new one, so
	/// going back remembers only one step: after A to B, LoadPrevLevel loads A and the previous
	/// name becomes B.
	/// </summary>
	static private string m_SceneNamePrev = "StartUp";
	public static string SceneNamePrev
	{
		get
		{
			return m_SceneNamePrev;
		}
		
		set
		{
			m_SceneNamePrev = value;
		}
	}
	static private string m_SceneNameCurrent = "StartUp";
	public static string SceneNameCurrent
	{
		get
		{
			return m_SceneNameCurrent;
		}
		
		set
		{
			m_SceneNameCurrent = value;
		}
	}

	private static Vector2 m_ScreenSize;
	public static Vector2 ScreenSize
	{
		get
		{
			return m_ScreenSize;
		}
	}

	private static Vector2 m_CenterPosition;
	public static Vector2 CenterPosition
	{
		get
		{
			return m_CenterPosition;
		}
	}
	
	private static Vector2 m_AdjustPosition;
	public static Vector2 AdjustPosition
	{
		get
		{
			return m_AdjustPosition;
		}
	}
	
	/// <summary>
	/// Starts at 1 so reads before the first Update get a usable value. It is a frames-per-second
	/// figure: a deltaTime of 0.02 gives 50.
	/// </summary>
	private static float m_InverseDeltaTime = 1.0f;
	public static float InverseDeltaTime
	{
		get
		{
			return m_InverseDeltaTime;
		}
	}
	
	/// <summary>
	/// Only the y component is exposed. Without letterbox, x and y can differ: 1136x640 on a
	/// 960x640 base gives x about 1.18 while AdjustScale returns 1.
	/// </summary>
	private static Vector2 m_AdjustScale;
	public static float AdjustScale
	{
		get
		{
			return m_AdjustScale.y;
		}
	}
	
	private static Vector2 m_ScreenGameSize;
	public static Vector2 ScreenGameSize
	{
		get
		{
			return m_ScreenGameSize;
		}
	}

	/// <summary>
	/// Updated only in letterbox mode. If no main camera exists, it is set to the full (0, 0, 1, 1)
	/// viewport.
	/// </summary>
	private Rect m_CameraRect;
	public Rect CameraRect
	{
		get
		{
			return m_CameraRect;
		}
	}

	/// <summary>
	/// Rebuilt only in letterbox mode; otherwise it keeps its previous value.
	/// </summary>
	private Matrix23 m_ConvertMtx = new Matrix23( 0.0f );
	public Matrix23 ConvertMtx
	{
		get
		{
			return m_ConvertMtx;
		}
	}

	/// <summary>
	/// Incremented once per Update; as a uint, it wraps to 0 after its maximum.
	/// </summary>
	private uint m_Counter;
	public uint Counter
	{
		get
		{
			return m_Counter;
		}
	}

	private float m_RealtimeStartupOld;

	private bool m_GraphicsParameterReq;

	/// <summary>
	/// -1 means no letterbox. Awake passes this starting value to Render2DManager, and
	/// SetLetterBoxUse replaces it.
	/// </summary>
	private int m_LetterBoxType = -1;

	/// <summary>
	/// Every construction overwrites m_Instance, so Instance points at the most recently
	/// constructed object. The static args dictionary is created only once and then reused by later
	/// instances.
	/// </summary>
	public SystemManager()
	{
		m_Instance = this;
		
		if( m_LevelArgs == null )
		{
			m_LevelArgs = new Dictionary<string, int>();
		}
	}
	
	void OnApplicationQuit()
	{
	}

	static private bool m_NoLoadLevelToButtleMode = true;
	static private bool m_NoLoadLevelFromButtleMode = true;
	static private int m_NoLoadLevelSecMax = 900;
	/// <summary>
	/// One count serves both swap directions. Only a full load into Battle, or a full load back to
	/// Village, resets it.
	/// </summary>
	static private int m_NoLoadLevelCount = 0;
	/// <summary>
	/// The managers are created before the graphics setup because MakeGraphicsParameter and
	/// SetLetterBoxUse use Render2DManager.Instance.
	/// </summary>
	private void Awake()
	{
		// Keeps this object, and the managers it creates, alive across the level loads started by
		// LoadLevel.
		DontDestroyOnLoad( this );
		
		// The serialized prefabs are wrapped here so the FontPrefab and ShadowFontPrefab
		// properties return ready objects.
		m_FontPrefab		= new FontObject.PrefabObject( m_FontPrefab_Impl );
		m_ShadowFontPrefab	= new FontObject.PrefabObject( m_ShadowFontPrefab_Impl );

		URLRequestManager.Create( m_URLRequestManager );
		TouchManager.Create( m_TouchManager );
		ResourceManager.Create( m_ResourceManager );
		AssetBundleManager.Create( m_AssetBundleManager );
		Render2DManager.Create( m_Render2DManager );
		Fader.Create( m_Fader );

		UtilOs.Initialize();

		//ｉＯＳコードで画面遷移途中でカチカチになるのを回避
		//なぜか、２．１．２ではカチカチにならない...
		//画面遷移時に重くなるのも回避
		Pnote.Create();

		MakeGraphicsParameter();

		FlashManager.SetSpliteList( nsSWF_SPRITE_ID.sprite_data.SpriteList );
		SpriteAnime.SetSpriteData( 438, 1725, nsSWF_UV_ID.sprite_uv_data.SpriteUVList );

		Render2DManager.Instance.SetLetterBoxUse( m_LetterBoxType, new Color( 0.0f, 0.0f, 0.0f, 1.0f ), null, null, null, null );
		m_Counter = 0;
	}

	private void Start()
	{
		// Run again in Start, which Unity calls after the Awake of every object in the scene, so a
		// main camera set up in another Awake is found.
		MakeGraphicsParameter();

		// Seeds the real-time baseline for the zero-deltaTime fallback in Update.
		m_RealtimeStartupOld = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// When deltaTime is 0 the real time since the last frame is used instead; the guard below
	/// keeps the value positive.
	/// </summary>
	private void Update()
	{
		m_Counter++;
		if( Time.deltaTime == 0 )
		{
			m_InverseDeltaTime = 1.0f / (Time.realtimeSinceStartup - m_RealtimeStartupOld);
		}
		else
		{
			m_InverseDeltaTime = 1.0f / Time.deltaTime;
		}
		m_RealtimeStartupOld = Time.realtimeSinceStartup;
		
		// 念のためゼロのときは１を代入しておく
		if( m_InverseDeltaTime <= 0 )
		{
			m_InverseDeltaTime = 1.0f;
		}
		
		// Scaling is rebuilt on a resolution change or after a scene has asked for it in its
		// Awake.
		if( (int)m_ScreenSize.x != Screen.width || (int)m_ScreenSize.y != Screen.height || m_GraphicsParameterReq )
		{
			MakeGraphicsParameter();
			m_GraphicsParameterReq = false;
		}
	}

	void OnGUI()
	{
	}
	
	static public void LoadLevel( string name )
	{
		LoadLevel( name, null );
	}

	static public void LoadLevel( string name, Dictionary<string, int> args )
	{
		// Captured before SceneNameCurrent is overwritten, because the Village and Battle test
		// below needs the scene being left.
		string	currentLevelName = SceneNameCurrent;
		
		if( args == null )
		{
			// With no args, the shared dictionary is emptied in place rather than replaced, so the
			// next scene sees an empty set.
			Instance.LevelArgs.Clear();
		}
		else
		{
			Instance.LevelArgs = args;
		}

		m_SceneNamePrev		= m_SceneNameCurrent;
		SceneNameCurrent	= name;

		// The fast village/battle swap is allowed only while the current level has run less than
		// 900 seconds.
		if( Time.timeSinceLevelLoad < m_NoLoadLevelSecMax  )
		{
			m_NoLoadLevelToButtleMode   = true;
			m_NoLoadLevelFromButtleMode = true;
		}
		else
		{
			m_NoLoadLevelToButtleMode   = false;
			m_NoLoadLevelFromButtleMode = false;
		}
		
		bool bToButtleMode = false;
		bool bFromButtleMode = false;
		if(currentLevelName == "Village" && name == "Battle")
		{
			bToButtleMode = m_NoLoadLevelToButtleMode;
			if(bToButtleMode)
			{
				// After five fast swaps into battle in a row, the sixth does a full load and
				// resets the count to 0.
				m_NoLoadLevelCount++;
				if(m_NoLoadLevelCount > 5)
				{
					bToButtleMode = false;
					m_NoLoadLevelCount = 0;
				}
			}
			else
			{
				m_NoLoadLevelCount = 0;
			}
		}
		else if(currentLevelName == "Battle" && name == "Village")
		{
			// A fast return to Village leaves the count as it is, so five round trips with fast
			// swaps are allowed before a full load into Battle.
			bFromButtleMode = m_NoLoadLevelFromButtleMode;
			if(!bFromButtleMode)
			{
				m_NoLoadLevelCount = 0;
			}
		}
		
		// The fast swap replaces named scene objects instead of loading the level; the Create and
		// CreateName arrays must stay the same length and in the same order.
		if( bToButtleMode )
		{
			m_AsyncOpe_Custom					= 0;
			m_AsyncOpe_Custom_Destroy			= new string[] { "ObjSceneVillage" };
			m_AsyncOpe_Custom_DestroyImmediate	= new string[] { "Directional light", "EffectManager", "Main Camera", "ModelViewCamera", "EquipCharaCamera", "Effect Root", "MainCameraParent" };
			m_AsyncOpe_Custom_Create			= new string[] { "LoadLevel/Battle/BillboardRenderer", "LoadLevel/Battle/Effect Manager", "LoadLevel/Battle/ObjSceneBattle", "LoadLevel/Battle/Main Camera", "LoadLevel/Battle/Main Camera 2" };
			m_AsyncOpe_Custom_CreateName		= new string[] { "BillboardRenderer", "Effect Manager", "ObjSceneBattle", "Main Camera", "Main Camera 2" };
		}
		else if( bFromButtleMode )
		{
			m_AsyncOpe_Custom					= 0;
			m_AsyncOpe_Custom_Destroy			= new string[] { "ObjSceneBattle" };
			m_AsyncOpe_Custom_DestroyImmediate	= new string[] { "BillboardRenderer", "Effect Manager", "Main Camera", "Main Camera 2", "Effect Root" , "MainCameraParent" };
			m_AsyncOpe_Custom_Create			= new string[] { "LoadLevel/Village/Directional light", "LoadLevel/Village/EffectManager", "LoadLevel/Village/Main Camera", "LoadLevel/Village/ModelViewCamera", "LoadLevel/Village/ObjSceneVillage", "LoadLevel/Village/EquipCharaCamera"};
			m_AsyncOpe_Custom_CreateName		= new string[] { "Directional light", "EffectManager", "Main Camera", "ModelViewCamera", "ObjSceneVillage", "EquipCharaCamera" };
		}
		else
		{
			// The returned operation is polled by SceneBase.UpdateOut. AsyncOpe_Custom is not
			// touched here, so it keeps -1 after any earlier swap has finished.
			m_AsyncOpe = Application.LoadLevelAsync( name );
		}
	}

	static public void LoadPrevLevel()
	{
		// No args are passed, so the level args are cleared for the previous scene.
		LoadLevel( SceneNamePrev );
	}
	
	public void SetGraphicsParameterReq()
	{
		// Consumed by the next Update, which rebuilds the scaling and clears the flag;
		// SceneBase.FuncAwake sets it after each scene's DoAwake.
		m_GraphicsParameterReq = true;
	}
	
	/// <summary>
	/// Example with letterbox off: a 1136x640 screen and a 960x640 base give AdjustScale.y 1 and
	/// AdjustPosition.x (1136-640*1.5)/2 = 88.
	/// </summary>
	private void MakeGraphicsParameter()
	{
		m_ScreenSize.x = Screen.width;
		m_ScreenSize.y = Screen.height;

		m_CenterPosition.x = m_ScreenSize.x * 0.5f;
		m_CenterPosition.y = m_ScreenSize.y * 0.5f;

		// Render2DManager gets the new window size before its letterbox scale and margins are read
		// below.
		Render2DManager.Instance.SetWindowSize();

		if( m_LetterBoxType >= 0 )
		{
			m_AdjustScale.x = Render2DManager.Instance.LBScale;
			m_AdjustScale.y = Render2DManager.Instance.LBScale;
			
			m_AdjustPosition.x = Render2DManager.Instance.LBMarginLR;
			m_AdjustPosition.y = Render2DManager.Instance.LBMarginUD;
			
			if( Camera.main )
			{
				// The viewport is normalized: margin over screen size for the position, base size
				// times scale over screen size for the size.
				m_CameraRect.Set( m_AdjustPosition.x / m_ScreenSize.x, m_AdjustPosition.y / m_ScreenSize.y, AppEnv.BaseWidth * m_AdjustScale.x / m_ScreenSize.x, AppEnv.BaseHeight * m_AdjustScale.y / m_ScreenSize.y );
				Camera.main.rect = m_CameraRect;
				Camera.main.backgroundColor = m_BackColor;

				Render2DManager.Instance.SetRect( ref m_CameraRect );
			}
			else
			{
				m_CameraRect.Set( 0.0f, 0.0f, 1.0f, 1.0f );
			}

			m_ConvertMtx.Identity();

			// Margins are divided by the scale so the offset is in base units before the
			// conversion matrix uses it.
			Vector2 vTmp = AdjustPosition * (1 / AdjustScale);
			Vector2 v1 = new Vector2()
			{ x = 1.0f, y = 1.0f };
			m_ConvertMtx.TransRotScale( ref vTmp, 0.0f, ref v1 );

			// The margins are removed on both sides: 1136 - 2*88 gives a game width of 960.
			m_ScreenGameSize.x = m_ScreenSize.x - m_AdjustPosition.x * 2.0f;
			m_ScreenGameSize.y = m_ScreenSize.y - m_AdjustPosition.y * 2.0f;
		}
		else
		{
			m_AdjustScale.x = m_ScreenSize.x / AppEnv.BaseWidth;
			m_AdjustScale.y = m_ScreenSize.y / AppEnv.BaseHeight;

			// A screen narrower than the base aspect gives a negative offset: on 960x720 with an
			// aspect of 1.5, (960 - 1080) / 2 = -60.
			m_AdjustPosition.x = ( m_ScreenSize.x - m_ScreenSize.y * AppEnv.BaseAspect ) * 0.5f;
			m_AdjustPosition.y = 0.0f;

			if( Camera.main )
			{
				Camera.main.backgroundColor = m_BackColor;
			}

			m_ScreenGameSize.x = m_ScreenSize.x;
			m_ScreenGameSize.y = m_ScreenSize.y;
		}
	}
	
	/// <summary>
	/// A negative type turns the letterbox off; the scaling is rebuilt at once.
	/// </summary>
	public void SetLetterBoxUse( int type, Color col, string top, string bottom, string left = null, string right = null )
	{
		m_LetterBoxType = type;
		Render2DManager.Instance.SetLetterBoxUse( m_LetterBoxType, col, top, bottom, left, right );
		MakeGraphicsParameter();
	}

	/// <summary>
	/// The CriWare objects are created only when this is called; Awake does not create them.
	/// </summary>
	public void CreateCriWareObject()
	{
		CriWareErrorHandler.Create( m_CriErrorHandler );
		CriWareInitializer.Create( m_CriInitializer );
		CriInstaller.Create();
	}
}
