/*
 * Keeps the lifecycle and interaction flags of one layout: initialization, a disable phase with a
 * frame delay counter and a fade-out wait flag, display and input switches, and a drag measure
 * built from polled touch positions. CalcDragX2Value is meant to run every frame, and
 * CheckDragX2Value then tells whether the current or last touch stayed under a movement limit.
 */
using UnityEngine;

using nsComDisp2DScreen;

//---------------------------------------------------------------------------
// レイアウトデータ側の状態
//---------------------------------------------------------------------------
public struct LayoutDataState
{
    // 初期化済みフラグ
	private bool m_IsInitialize ;

	// 初期化中フラグ
	private bool m_InitNow ;
	
	// 破棄中フラグ
	private bool m_DisableNow ;

    // 破棄中フェードアウト待ちフラグ
    private bool m_FadeOut ;

	// 破棄する為のディスエーブルカウント
	private int  m_DisableDelayCount ;


	// 表示状態
	private bool m_Disp;

	// 入力状態
	private bool m_Input;

	// ドラッグ中か
	private bool m_Drag_Check;

	// どのくらいドラッグされたか( 移動量の二乗の累計 )
	private float m_Drag_Value;

    // 状態用座標
	private float m_Drag_stx;
	private float m_Drag_sty;

	// 情報を破棄
	public void Clear()
	{
		m_IsInitialize = false;

		m_InitNow = false;

		m_DisableNow = false;
		
        m_FadeOut = false;

		m_DisableDelayCount = 0;

				
		m_Disp = false ;
		
		m_Input = false ;
		
		
		m_Drag_Check = false;

		m_Drag_Value = 0.0f;
		
		m_Drag_stx = 0.0f;
		m_Drag_sty = 0.0f;
	}
	
	
	// 入力状態を設定
	public bool SetInput( bool a_flag )
	{
		// Returns true only on an actual change, so callers can react to transitions and ignore
		// repeated calls with the same value.
		if( m_Input != a_flag )
		{
			m_Input = a_flag ;
			
			// Dropping the drag check makes the next CalcDragX2Value treat any held touch as a
			// fresh start; m_Drag_Value itself is only reset at that start.
			m_Drag_Check = false;

			m_Drag_stx = 0.0f;
			m_Drag_sty = 0.0f;
			
			return true;
		}
		
		return false ;
	}
	
	// 入力状態を取得
	public bool IsInput()
	{
		return m_Input;
	}


	// 表示状態を設定
	public bool SetDisp( bool a_flag )
	{
		if( m_Disp != a_flag )
		{
			m_Disp = a_flag ;
			
			m_Drag_Check = false;

			m_Drag_stx = 0.0f;
			m_Drag_sty = 0.0f;
			
			return true;
		}
		
		return false ;
	}
	
	// 表示状態を取得
	public bool IsDisp()
	{
		return m_Disp;
	}


    // 破棄中でフェードアウトの待機中フラグを設定
	public void SetWaitFadeOut( bool a_flag )
	{
		m_FadeOut = a_flag;
	}
	
	// 破棄中のフェードアウトの待機中かを調べる
	public bool IsWaitFadeOut()
	{
		return m_FadeOut;
	}


    // 破棄中フラグの待ちカウントを設定
	public void SetDisableDelayCount( int a_delay_count )
	{
		m_DisableDelayCount = a_delay_count;
	}

	// 破棄中フラグの待ちカウントのステップ
	public bool StepDisableDelayCount()
	{
		// Counts down once per call and returns true while it was still positive; a count of 2
		// yields true, true, then false on every later call.
		if( m_DisableDelayCount > 0 )
        {
        	m_DisableDelayCount --;
        	
        	return true;
        }
		
		return false;
	}
	
	
	// 初期化できているか？
	public bool IsInitialize()
	{
		return m_IsInitialize;
	}
	
    // 初期化開始
    public void StartInit()
    {
        // m_IsInitialize is set at the start and EndInit does not clear it, so IsInitialize stays
        // true from here until Clear.
        m_InitNow = true;
        
        // 初期化を始めたらTrueにする
        m_IsInitialize = true;
    }
    
    // 初期化中か
    public bool IsInitNow()
    {
        return m_InitNow;
    }
    
    // 初期化終了
    public void EndInit()
    {
        m_InitNow = false;
    }

	// 破棄開始
	public void StartDisable()
	{
		m_DisableNow = true;
	}
	
	// 破棄中か
	public bool IsDisableNow()
	{
		return m_DisableNow;
	}
	
	// 破棄終了
	public void EndDisable()
	{
		// Display and input are cleared directly, without SetDisp or SetInput, so the drag state
		// is left as it is.
		m_DisableNow = false;
		
		// 座標にある物が消えてるので
		m_Disp = false;
		m_Input = false;
	}
	
	
	// 計算
	public void CalcDragX2Value()
	{
		// Not tracking yet: a touch now starts a new drag at its position with the accumulated
		// value reset to zero.
		if( m_Drag_Check == false )
		{
			float x = 0.0f;
			float y = 0.0f;
			
			if( GameInput.GetTouchNow( out x , out y ) == true )
			{
				m_Drag_Check = true;
				
				m_Drag_stx= x;
				m_Drag_sty= y;
				
				m_Drag_Value = 0.0f;
			}
		}
		else
		{
			float x = 0.0f;
			float y = 0.0f;
			
			// On release the value is kept, so CheckDragX2Value can still judge the finished touch
			// afterwards.
			if( GameInput.GetTouchNow( out x , out y ) == false )
			{
				m_Drag_Check = false;
			}
			else
			{
				// Adds the squared length of each frame step, not of the total offset; steps (3,4)
				// then (6,8) give 25 + 100 = 125.
				m_Drag_Value += ( m_Drag_stx - x )*(m_Drag_stx - x) + ( m_Drag_sty - y )*(m_Drag_sty - y);
				
				m_Drag_stx = x;
				m_Drag_sty = y;
			}
		}
	}
	
	// ドラッグの制限値と比較する
	public bool CheckDragX2Value( Disp2DScreen2 a_screen = null , float a_draglimit = 200.0f )
	{
		// With the default limit of 200, a sum of 125 is allowed and 200 or more is refused.
		if( 0.0f <= m_Drag_Value && m_Drag_Value < a_draglimit )
		{
			// ドラッグ量が制限よりも少ないので許可
			return true;
		}
		
		return false;
	}
	
	// ドラッグの値を取得
	public float GetDragX2Value()
	{
		return m_Drag_Value;
	}

};
