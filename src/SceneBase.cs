/*
 * Base scene component whose Unity callbacks run through ExecuteFunction into virtual Do* hooks
 * for subclasses. Awake clears caches and both resource managers before DoAwake. Start sets a flag
 * that gates Update, OnGUI, LateUpdate and FixedUpdate. Each frame a state delegate runs first:
 * UpdateIn clears itself, while NextScene installs UpdateOut. UpdateOut waits for the fade-out and
 * pending SystemManager async work, then loads the next or previous level. The fade settings are
 * static, so the next scene's fade-in uses what the previous scene's NextScene set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneBase : MonoBehaviour
{
	public const float FADE_DEF_TIME = 0.25f;
	public static Color FADE_DEF_COLOR = new Color(0, 0, 0, 1);		// 黒固定
	
	private delegate void UpdateState();
	/// <summary>
	/// Integer arguments for the scene switch; they are taken from SystemManager.LevelArgs at start
	/// and replaced by NextScene.
	/// </summary>
	private Dictionary<string, int> m_SceneSwitchingArgs = null;
	/// <summary>
	/// Step run first in each FuncUpdate; null means no transition is in progress.
	/// </summary>
	private UpdateState m_SceneBaseUpdateState = null;

	private string	m_NextSceneName = null;
	/// <summary>
	/// Set in Start; Update, OnGUI, LateUpdate and FixedUpdate do nothing until it is true.
	/// </summary>
	private bool	m_StartFg = false;
	private bool	m_ErrorJumpFg = false;
	private bool	m_FadeInEndFg = false;
	
	/// <summary>
	/// Static so the values NextScene sets in one scene carry into the next scene's fade-in.
	/// </summary>
	static private Color	m_FadeColor = FADE_DEF_COLOR;
	static private float	m_FadeTime = FADE_DEF_TIME;
	static private bool		m_FadeInFg = true;
	static private bool		m_FadeOutFg = true;
	
	public enum	eFadeIn
	{
		OFF,
		ON,
		NUM
	}
	
	public enum eFadeOut
	{
		OFF,
		ON,
		NUM
	}

	// 関数をコンテナに入れるための型
	public delegate void void_arg0_function();
	public delegate void void_arg1_function<T>( T arg );

	private void Awake()
	{
		ExecuteFunction( FuncAwake );
	}
	
	private void FuncAwake()
	{
		// Caches and resource managers are cleared before DoAwake, so subclasses load into empty
		// managers; ResourceManager.UnloadAll also starts an async unload.
		CashClearManager.Instance.ClearCash( CashClearManager.CASHCLEAR_TYPE_SCENE );
		
		if( FlashResourceManager.Instance != null )
		{
			FlashResourceManager.Instance.UnloadAll();
		}
		
		if( ResourceManager.Instance != null )
		{
			ResourceManager.Instance.UnloadAll();
		}

		UnityTool.GC_Collect( GetType().FullName );

		DoAwake();
		
		SystemManager.Instance.SetGraphicsParameterReq();
	}
	
	protected virtual void DoAwake()
	{
	}
	
	// Use this for initialization
	IEnumerator Start()
	{
		// When m_ErrorJumpFg is set, Start waits one frame before enabling the per-frame
		// callbacks.
		if( m_ErrorJumpFg )
		{
			yield return 0;
		}
		
		m_StartFg = true;
		
		ExecuteFunction( FuncStart );
	}
	
	private void FuncStart()
	{
		m_SceneBaseUpdateState	= UpdateIn;
		m_SceneSwitchingArgs	= SystemManager.Instance.LevelArgs;
		
		// With fade-in off, the fade-in is marked done so FuncUpdate never starts one.
		if( m_FadeInFg )
		{
			m_FadeInEndFg = false;
		}
		else
		{
			m_FadeInEndFg = true;
		}

		DoStart();
	}

	protected virtual void DoStart()
	{
		
	}

	// Update is called once per frame
	void Update () {
		
		if( !m_StartFg )
		{
			return;
		}
		
		ExecuteFunction( FuncUpdate );
	}
	
	private void FuncUpdate()
	{
		if( m_SceneBaseUpdateState != null )
		{
			m_SceneBaseUpdateState();
		}

		UnityTool.KeyBoard_Update();
		
		Fader.MustDisable = false;

		DoUpdate();
		DoUpdate2();
		
		// The fade-in starts once per scene, after the first DoUpdate calls. It starts only when
		// the last NextScene requested a fade-out and Fader.ChkFadeIn returns false; m_FadeInEndFg
		// then blocks repeats.
		if( m_FadeOutFg && !m_FadeInEndFg && !Fader.ChkFadeIn() )
		{
			if( !m_FadeInFg )
			{
				Fader.StartFadeIn( 0.0f, false );
			}
			else
			{
				Fader.StartFadeIn( m_FadeTime, false );
			}
			
			m_FadeInEndFg = true;
		}
		
		// シーン内の更新が終了したタイミングで呼んでください
		BaseUICStaticFlag.DeadLockCheck();
	}

	protected virtual void DoUpdate()
	{
		
	}
	
	protected virtual void DoUpdate2()
	{
		
	}

	void OnGUI()
	{
		if( !m_StartFg )
		{
			return;
		}
		
		ExecuteFunction( FuncOnGUI );
	}

	private void FuncOnGUI()
	{
		// GUIは常に一番前に描画するために必ずdepthを2(GameのLayerの最大値)にするようにしました
		GUI.depth = 2;
		
		DoOnGUI();
	}

	protected virtual void DoOnGUI()
	{
		
	}
	
	void LateUpdate()
	{
		if( !m_StartFg )
		{
			return;
		}
		
		ExecuteFunction( DoLateUpdate );
		
		FontObject.CalcDeleteRequest();
	}

	protected virtual void DoLateUpdate()
	{
		
	}
	
	void FixedUpdate()
	{
		if( !m_StartFg )
		{
			return;
		}
		
		ExecuteFunction( DoFixedUpdate );
	}

	protected virtual void DoFixedUpdate()
	{
		
	}
	
	void OnDestroy()
	{
		ExecuteFunction( DoOnDestroy );
	}
	
	protected virtual void DoOnDestroy()
	{
		
	}

	protected virtual bool DoNextScene( string name )
	{
		return true;
	}

	/// <summary>
	/// Each overload forwards to the full string version; the id overloads look up the name in
	/// SceneDef.m_SceneTbl by the enum's int value.
	/// </summary>
	public bool NextScene( string name, Dictionary<string, int> args = null )
	{
		return NextScene( name, eFadeOut.ON, eFadeIn.ON, FADE_DEF_TIME, FADE_DEF_COLOR, args );
	}

	public bool NextScene( SceneDef.eSceneId id, Dictionary<string, int> args = null )
	{
		return NextScene( SceneDef.m_SceneTbl[ (int)id ].m_Name, eFadeOut.ON, eFadeIn.ON, FADE_DEF_TIME, FADE_DEF_COLOR, args );
	}

	public bool NextScene( SceneDef.eSceneId id, eFadeOut fadeout, eFadeIn fadein, Dictionary<string, int> args = null )
	{
		return NextScene( SceneDef.m_SceneTbl[ (int)id ].m_Name, fadeout, fadein, FADE_DEF_TIME, FADE_DEF_COLOR, args );
	}

	public bool NextScene( SceneDef.eSceneId id, eFadeOut fadeout, eFadeIn fadein, float fadetime, Color fadecolor, Dictionary<string, int> args = null )
	{
		return NextScene( SceneDef.m_SceneTbl[ (int)id ].m_Name, fadeout, fadein, fadetime, fadecolor, args );
	}

	public bool NextScene( string name, eFadeOut fadeout, eFadeIn fadein, float fadetime, Color fadecolor, Dictionary<string, int> args = null )
	{
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		// Once the error page is the pending target, later requests return false, so they cannot
		// replace that jump.
		if( m_NextSceneName == SceneDef.m_SceneTbl[ (int)SceneDef.eSceneId.MODE_ERROR_PAGE ].m_Name )
		{
			return false;
		}

		// This only records the request; UpdateOut performs the switch on later frames.
		m_NextSceneName			= name;
		m_SceneBaseUpdateState	= UpdateOut;
		m_FadeColor				= fadecolor;
		m_FadeTime				= fadetime;
		m_SceneSwitchingArgs	= args;
		
		if( fadein == eFadeIn.ON )
		{
			m_FadeInFg = true;
		}
		else
		{
			m_FadeInFg = false;
		}
		
		if( fadeout == eFadeOut.ON )
		{
			m_FadeOutFg = true;
		}
		else
		{
			m_FadeOutFg = false;
		}
		
		// With fade-out off, UpdateOut goes on without waiting for the Fader.
		if( m_FadeOutFg )
		{
			Fader.StartFadeOut( m_FadeTime, m_FadeColor );
		}

		return true;
	}

	public void PrevScene()
	{
		// A null name makes UpdateOut call SystemManager.LoadPrevLevel instead of LoadLevel.
		NextScene( null, eFadeOut.ON, eFadeIn.ON, FADE_DEF_TIME, FADE_DEF_COLOR );
	}
	
	public void PrevScene( eFadeOut fadeout, eFadeIn fadein )
	{
		NextScene( null, eFadeOut.ON, eFadeIn.ON, FADE_DEF_TIME, FADE_DEF_COLOR );
	}
	
	public void PrevScene( eFadeOut fadeout, eFadeIn fadein, float fadetime, Color fadecolor )
	{
		NextScene( null, eFadeOut.ON, eFadeIn.ON, fadetime, fadecolor );
	}
	
	private void UpdateIn()
	{
		m_SceneBaseUpdateState = null;
	}
	
	private void UpdateOut()
	{
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		// Returns each frame until the requested fade-out has finished.
		if( m_FadeOutFg && !Fader.ChkFadeOut() )
		{
			return;
		}

		// A pending AsyncOpe shows the loading icon and holds the switch. The frame that finds it
		// done only clears it, so the scene change happens on a later frame at the earliest.
		if( SystemManager.AsyncOpe != null )
		{
			ComDispIcon.Instance.SetDispLoadingReq();

			if( SystemManager.AsyncOpe.isDone )
			{
				SystemManager.AsyncOpe = null;
			}

			return;
		}
		else if( SystemManager.AsyncOpe_Custom >= 0 )
		{
			if( SystemManager.AsyncOpe_Custom == 0 )
			{
				int i;
				GameObject prefab;
				GameObject obj;

				// The destroy lists run before the creation, so GameObject.Find cannot match the
				// newly created objects.
				for( i = 0; i < SystemManager.AsyncOpe_Custom_Destroy.Length; i++ )
				{
					obj = GameObject.Find( SystemManager.AsyncOpe_Custom_Destroy[ i ] );
					if( obj != null )
					{
						GameObject.Destroy( obj );
					}
				}

				for( i = 0; i < SystemManager.AsyncOpe_Custom_DestroyImmediate.Length; i++ )
				{
					obj = GameObject.Find( SystemManager.AsyncOpe_Custom_DestroyImmediate[ i ] );
					if( obj != null )
					{
						GameObject.DestroyImmediate( obj );
					}
				}

				for( i = 0; i < SystemManager.AsyncOpe_Custom_Create.Length; i++ )
				{
					prefab = (GameObject)UnityTool.Resources_Load( SystemManager.AsyncOpe_Custom_Create[ i ] );
					if( prefab != null )
					{
						obj = (GameObject)GameObject.Instantiate( prefab );
						if( obj != null )
						{
							// Each created object takes the name at the same index in
							// AsyncOpe_Custom_CreateName, so the two arrays must line up.
							obj.name = SystemManager.AsyncOpe_Custom_CreateName[i];
						}
					}
				}
				
				SystemManager.AsyncOpe_Custom			= -1;
				SystemManager.AsyncOpe_Custom_Create	= null;
				SystemManager.AsyncOpe_Custom_Destroy	= null;
			}

			return;
		}
			
		DoChangeScene();
		
		// Starts an unused-asset unload without keeping the operation.
		Resources.UnloadUnusedAssets();

		if( m_NextSceneName == null )
		{
			// A false from DoNextScene leaves UpdateOut installed, so DoChangeScene and the veto
			// run again on the next frame.
			if( !DoNextScene( m_NextSceneName ) )
			{
				return;
			}
			
			SystemManager.LoadPrevLevel();
		}
		else
		{
			if( !DoNextScene( m_NextSceneName ) )
			{
				return;
			}

			if( m_SceneSwitchingArgs != null )
			{
				SystemManager.LoadLevel( m_NextSceneName, m_SceneSwitchingArgs );
			}
			else
			{
				SystemManager.LoadLevel( m_NextSceneName );
			}
		}
	}
	
	protected virtual void DoChangeScene()
	{
		
	}

	/// <summary>
	/// Every Unity callback goes through here; func is invoked directly, so a null delegate throws.
	/// </summary>
	public static void ExecuteFunction( void_arg0_function func )
	{
		func();
	}

	public static void ExecuteFunction<T>( void_arg1_function<T> func, T arg )
	{
		func( arg );
	}

	void OnPostRender()
	{
		ExecuteFunction( DoOnPostRender );
	}

	protected virtual void DoOnPostRender()
	{
		
	}

	/// <summary>
	/// Returns at once without drawing anything.
	/// </summary>
	public static void DrawException()
	{
		return;
	}
} // class SceneBase
