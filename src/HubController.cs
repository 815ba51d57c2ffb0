/*
 * Drives a hub menu by wrapping a HubDisp2DMain display. Initialize hooks OnEvent into the display
 * so a chosen menu lands in m_Select, and CallMove later forwards that choice to the callback
 * given to SetCallback and clears it. Update runs the display each frame only while shown. SetDisp
 * and SetTouchCheck keep the saved touch setting in step with the display's.
 */
using UnityEngine;

// ハブ処理
public class HubController
{
	private static HubController m_Instance = null;

	public static HubController Instance
	{
		get { return m_Instance; }
	}
	
	private HubDisp2DMain           m_Disp2DMain;   //2D表示クラス

	private HubCallbackType			m_Callback;
	private eHubMenuType			m_Select	= eHubMenuType.NONE;
	private bool					m_Disp		= true;
	/// <summary>
	/// Saved touch state; SetDisp(true) restores it to the display.
	/// </summary>
	private bool					m_Touch		= true;		//タッチ判定設定
	
	//コンストラクタ
	public HubController(Layout2TouchManager touchManager)
	{
		// Each new instance replaces the static Instance, so the most recently constructed
		// controller is the one others reach.
		m_Instance = this;
		m_Disp2DMain = new HubDisp2DMain(touchManager);
	}
	
	//デストラクタ
	~HubController()
	{
	}

	public eHubMenuType SelectMenu
	{
		get { return m_Select; }
	}

	public bool IsDisp
	{
		get { return m_Disp; }
	}
	
	//プロシージャ・継続用
	public void Update()
	{
        if (m_Disp)
        {
            // While a sub menu animates, touch is turned off through SetTouchCheck, which also
            // overwrites m_Touch, so a later SetDisp(true) keeps touch off too.
            if (m_Disp2DMain.IsAnimationSubMenu())
            {
                SetTouchCheck(false);
            }

            m_Disp2DMain.ContMain();
        }
	}
	
	//描画処理
	public void DoOnGUI()
	{
	}
	
	//初期化
	public void Initialize()
	{
		//初期化
		m_Select = eHubMenuType.NONE;

		//2D表示初期化
		m_Disp2DMain.InitStart();
		m_Disp2DMain.SetCallback( OnEvent );
		
		// Read after InitStart so the saved value matches the display's state once initialized.
		m_Touch = m_Disp2DMain.GetTouchEnable();//マネージャ側で保持しているタッチ判定を退避
	}

	//初期化
	public void Clear()
	{
		m_Disp2DMain.SetFinish();
		m_Select = eHubMenuType.NONE;
	}
	
	//解放
	public void Release()
	{
		m_Disp2DMain.ContChangeScene();

		//コールバッククリア
		m_Callback = null;
	}

	//--------------------------------------------------------------------------------
	//イベント設定
	
	//コールバック設定。
	public void SetCallback( HubCallbackType cb )
	{
		m_Callback = cb;
	}
	public void ResetCallback()
	{
		m_Callback = null;
	}
	private void OnEvent( HubCallbackArgs args )
	{
		// Only the first int is read; the display must send the menu value as IValueList[0], and
		// an empty list throws.
		m_Select = (eHubMenuType)args.IValueList[ 0 ];
	}

	//--------------------------------------------------------------------------------
	// 開閉
	public bool IsOpen()
	{
		return m_Disp2DMain.IsOpen;
	}

	// 開く完了
	public bool IsOpenComplete()
	{
		return m_Disp2DMain.IsOpenComplete;
	}

	// 閉じた完了
	public bool IsCloseComplete()
	{
		return m_Disp2DMain.IsCloseComplete;
	}

	// 開く
	public void Open( bool anim=false )
	{
		m_Disp2DMain.SwitchWindow( true, anim );

		// Opening drops any pending selection so a stale choice is not forwarded by a later
		// CallMove.
		m_Select = eHubMenuType.NONE;
	}

	// 閉じる
	public void Close( bool anim=false )
	{
		m_Disp2DMain.SwitchWindow( false, anim );
		m_Select = eHubMenuType.NONE;
	}

	//--------------------------------------------------------------------------------
	// サブメニュー
	
	public bool IsOpenSubMenu()
	{
		return m_Disp2DMain.IsOpenSubMenu;
	}

	public bool IsCloseCompleteSubMenu()
	{
		return 	m_Disp2DMain.IsCloseCompleteSubMenu();
	}

	public void CloseSubMenu( bool anim )
	{
		m_Disp2DMain.CloseSubMenu( anim );
	}

	//--------------------------------------------------------------------------------
	//保留処理

	//停止してコールバック
	public bool IsReserve()
	{
		if( m_Select != eHubMenuType.NONE )
			return true;

		return false;
	}

	//コールバックを呼ぶ
	public bool CallMove()
	{
	    bool res_flag = false;
	    // Fires only when a menu is chosen and a callback is set; the callback gets fresh args
	    // with the menu as its first int. The selection is then cleared, so further calls return
	    // false until another choice arrives.
	    if (IsReserve() && m_Callback != null)
		{
			HubCallbackArgs	args = new HubCallbackArgs();
			args.IValueList.Add( (int)m_Select );
			m_Callback( args );
			ResetSelect();
		    res_flag = true;
		}
		
		return res_flag;
	}
	
	public void ResetSelect()
	{
		m_Select = eHubMenuType.NONE;
	}
	
	//--------------------------------------------------------------------------------
	//表示設定
	
	//表示設定
	public void SetDisp(bool disp)
	{
		m_Disp = disp;

		if( disp )
		{
			// 表示するときは、タッチ判定も、もとに戻す
			m_Disp2DMain.SetTouchCheck(m_Touch);
		}
		else
		{
			m_Disp2DMain.ResetText();
			// 非表示にした時は、タッチ判定を無効にする
			m_Disp2DMain.SetTouchCheck(false);
		}
	}
	
	//タッチ判定設定
	public void SetTouchCheck(bool enable)
	{
		m_Disp2DMain.SetTouchCheck(enable);
		m_Touch = enable;
	}
	
	public bool ChkHitRealTime(float posx, float posy)
	{
		// While hidden, hit checks report false without asking the display.
		if( m_Disp )
		{
			return m_Disp2DMain.ChkHitRealTime( posx, posy, null );
		}
		return false;
	}

	public bool ChkHitRealTimeSub(float posx, float posy)
	{
		if( m_Disp )
		{
			return m_Disp2DMain.ChkHitRealTimeSub( posx, posy, null );
		}
		return false;
	}
}
