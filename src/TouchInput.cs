/*
 * Turns Unity touch or mouse input into per-frame gesture state: contact count, tap, release
 * trigger, drag and pinch. Update must run once per frame. It records a top-left-origin pointer
 * position, then calls InputStub and compares the returned count with the previous frame's to
 * detect gesture start and end. Static helpers turn a drag difference into a trackball rotation or
 * a translation, and a static edge detector reports the Android back key once per press.
 */
using UnityEngine;

//==============================================================================
/**
 @brief		タッチインプット
 */
//==============================================================================
public class TouchInput
{
	/// <summary>
	/// Contact count of the current gesture, or zero when nothing is held; the left mouse button
	/// counts as 1 and the right as 2.
	/// </summary>
	private int		m_touch;
	private int		m_drag;
	/// <summary>
	/// Trig and tap hold the ended gesture's count for exactly one Update after release.
	/// </summary>
	private int		m_trig;
	private int		m_tap;
	private Vector2	m_position;
	private Vector3 m_pointerPos;

	private Vector2	m_dragSt;
	private Vector2	m_dragEd;

	/// <summary>
	/// Current two-finger distance and the distance captured when the gesture began; their ratio
	/// gives the pinch scale.
	/// </summary>
	private float	m_length;
	private float	m_lengthBase;
	private float	m_pinchRatio;
	private bool	m_bPinch;

	private bool	m_bMouseWheel;

	private bool	m_pointerEnable;

	//--------------------------------------------------------------------
	/**
	 @brief	コンストラクタ
	 */
	//--------------------------------------------------------------------
	public TouchInput() {}

	/// <summary>
	/// Returns the contact count and fills position and finger distance, with the mouse standing in
	/// when there are no touches. Scroll input adds to the pinch ratio, which resets to 1 only
	/// while no button is held, so it accumulates during a mouse drag.
	/// </summary>
	private int InputStub()
	{
		m_bMouseWheel = false;

		int tcnt = Input.touchCount;
		if(tcnt > 0)
		{
			if(tcnt > 1)
			{
				m_position = (Input.GetTouch(0).position+Input.GetTouch(1).position)/2.0f;
				m_length = (Input.GetTouch(0).position-Input.GetTouch(1).position).magnitude;
			}
			else
			{
				m_position = Input.GetTouch(0).position;
				m_length = 0.0f;
			}
		}
		else
		{
			if(Input.GetMouseButton(0) == true)
			{
				m_position = Input.mousePosition;
				m_length = 0.0f;
				tcnt = 1;
			}
			else if(Input.GetMouseButton(1) == true)
			{
				m_position = Input.mousePosition;
				m_length = 0.0f;
				tcnt = 2;
			}

			if(	(Input.GetMouseButton(0) == false) &&
				(Input.GetMouseButton(1) == false) )
			{
				m_pinchRatio = 1.0f;
			}

			float wheel = Input.GetAxis("Mouse ScrollWheel");
			m_pinchRatio += wheel;
			if(m_pinchRatio != 1.0f)
			{
				m_bMouseWheel = true;
			}
		}
		return tcnt;
	}
	
	/// <summary>
	/// Static, so one back-key state is shared by all instances, and Initialize on any instance
	/// clears it.
	/// </summary>
	static bool m_androidBackFg = false;

	//--------------------------------------------------------------------
	/**
	 @brief	初期化
	 */
	//--------------------------------------------------------------------
	public void Initialize()
	{
		m_touch = 0;
		m_drag = 0;
		m_trig = 0;
		m_tap = 0;
		m_lengthBase = 0.0f;
		m_pinchRatio = 1.0f;
		m_bMouseWheel = false;
		m_androidBackFg = false;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		更新
	 */
	//--------------------------------------------------------------------
	public void Update()
	{
		m_pointerEnable = false;
		if(Input.touchCount > 0)
		{
			m_pointerPos.x = Input.GetTouch(0).position.x;
			// Y is flipped so this position has a top-left origin, unlike the bottom-left one from
			// GetPosition.
			m_pointerPos.y = Screen.height - Input.GetTouch(0).position.y;
			m_pointerEnable = true;
		}
		else
		{
			m_pointerPos.x = Input.mousePosition.x;
			m_pointerPos.y = Screen.height - Input.mousePosition.y;
			m_pointerEnable = true;
		}

		int currentTouch = InputStub();
		
		if(currentTouch > 0)
		{
			// A changed count, such as one finger becoming two, restarts the gesture and
			// re-captures the drag start and base distance.
			if(currentTouch != m_touch)
			{
				m_trig = 0;
				m_drag = 0;
				m_tap = 0;
				m_touch = currentTouch;
				m_dragSt = m_position;

				m_lengthBase = m_length;
			}
			
			// ドラッグピンチ判定
			if(m_bMouseWheel == false)
			{
				// Without wheel input, fewer than two touches cancel pinch. With two touches,
				// pinch starts once their distance differs from the start by over 25 pixels, then
				// holds until release.
				if(Input.touchCount < 2)
				{
					m_pinchRatio = 1.0f;
					m_bPinch = false;
				}
				else
				if((m_bPinch == false)&&(Mathf.Abs(m_lengthBase - m_length) > 25.0f))
				{
					m_bPinch = true;
				}
			}

			// ドラッグ判定
			Vector2 difDrag = m_position-m_dragSt;
			// A squared length over 100 means the contact moved more than 10 pixels from the
			// gesture start.
			if(difDrag.SqrMagnitude() > 100.0f)
			{
				m_drag = m_touch;
			}

			if(m_drag > 0)
			{
				m_dragEd = m_position;
			}
		}
		else
		{
			if(m_touch > 0)
			{
				// A release without a drag reports both trig and tap; after a drag only trig is
				// reported, so a drag never counts as a tap.
				if(m_drag == 0)
				{
					m_trig = m_touch;
					m_tap = m_touch;
				}
				else
				{
					m_drag = 0;
					m_trig = m_touch;
				}
				m_touch = 0;
				m_bPinch = false;
			}
			else
			{
				m_trig = 0;
				m_tap = 0;
				m_bPinch = false;
			}
		}

		if(m_bMouseWheel == true)
		{
			m_bPinch = true;
		}
		// Touch pinch scale is current over starting distance, e.g. 300/200 = 1.5. A base of at
		// least 1 avoids division by zero, and wheel input keeps its accumulated ratio.
		if((m_bPinch == true)&&(m_lengthBase >= 1.0f)&&(m_bMouseWheel == false))
		{
			m_pinchRatio = m_length / m_lengthBase;
		}
	}

	//--------------------------------------------------------------------
	/**
	 @brief		タッチ状態取得
	 */
	//--------------------------------------------------------------------
	public int GetTouch()
	{
		return m_touch;
	}

	public bool GetPointerEnable()
	{
		return m_pointerEnable;
	}

	public Vector2 GetPosition()
	{
		return m_position;
	}

	public Vector2 GetPointerPosition()
	{
		return m_pointerPos;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		タッチトリガ取得
	 */
	//--------------------------------------------------------------------
	public int GetTrig()
	{
		return m_trig;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		タップ状態取得
	 */
	//--------------------------------------------------------------------
	public int GetTap()
	{
		return m_tap;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ドラッグ状態取得
	 */
	//--------------------------------------------------------------------
	public int GetDrag()
	{
		return m_drag;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ドラッグ始点取得
	 */
	//--------------------------------------------------------------------
	public Vector2 GetDragSt()
	{
		return m_dragSt;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ドラッグ終点取得
	 */
	//--------------------------------------------------------------------
	public Vector2 GetDragEd()
	{
		return m_dragEd;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ドラッグ始点終点差分取得
	 */
	//--------------------------------------------------------------------
	public Vector2 GetDragDiff()
	{
		return (m_dragEd-m_dragSt);
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ドラッグ始点おくり
	 */
	//--------------------------------------------------------------------
	public void ResetDrag()
	{
		m_dragSt = m_dragEd;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ピンチ状態取得
	 */
	//--------------------------------------------------------------------
	public bool GetPinch()
	{
		return m_bPinch;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		ピンチ倍率取得
	 */
	//--------------------------------------------------------------------
	public float GetPinchRatio()
	{
		return m_pinchRatio;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		マウスホイール
	 */
	//--------------------------------------------------------------------
	public bool GetMouseWheel()
	{
		return m_bMouseWheel;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		カメラデバッグ
	 @param[in]		iMtxView	カメラ逆行列
	 @param[in]		q			クォータニオン
	 @param[in]		diff		ドラッグ差分
	 */
	//--------------------------------------------------------------------
	public static Quaternion CalcTrackball(Matrix4x4 iMtxView,Quaternion q,Vector2 diff)
	{
		Vector3 axis = new Vector3(diff.x,diff.y,0.0f);
		
		// A near-zero drag leaves q unchanged.
		if(axis.sqrMagnitude <= 0.00001f)
		{
			return q;
		}

		axis = axis.normalized;

		// The axis lies in the screen plane perpendicular to the drag and is turned by the matrix.
		// The angle in degrees equals the drag length, e.g. diff (3,4) gives 5 degrees, applied on
		// top of q.
		Vector3 forward = Vector3.Cross(axis,new Vector3(0.0f,0.0f,1.0f));
		
		iMtxView[3,0] = iMtxView[3,1] = iMtxView[3,2] = 0.0f;
		forward = iMtxView.MultiplyVector(forward);

		float ang = diff.magnitude;
		Quaternion tq = Quaternion.AngleAxis(ang,forward);

		tq = tq*q;

		return tq;
	}

	//--------------------------------------------------------------------
	/**
	 @brief		カメラデバッグ
	 @param[in]		iMtxView	カメラ逆行列
	 @param[in]		diff		ドラッグ差分
	 @param[in]		pinch		ピンチ
	 */
	//--------------------------------------------------------------------
	public static Vector3 CalcTransDiff(Matrix4x4 iMtxView,Vector2 diff, float pinch)
	{
		iMtxView[3,0] = iMtxView[3,1] = iMtxView[3,2] = 0.0f;

		Vector3 difv;
		// For example, diff (60,-30) with pinch 1.2 gives (2,-1,2) before the matrix turns it.
		difv.x = diff.x/30.0f;
		difv.y = diff.y/30.0f;
		difv.z = (pinch-1.0f)*10.0f;

		Vector3 tv = iMtxView.MultiplyVector(difv);

		return tv;
	}

	/// <summary>
	/// Returns true only on the first frame Escape is held on Android; the flag blocks repeats
	/// until release, and other platforms get false.
	/// </summary>
	public static bool GetAndroidBack()
	{
		if (AppEnv.ChkAndroid())
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				if(m_androidBackFg == false)
				{
					m_androidBackFg = true;
					return true;
				}
				return false;
			}
			m_androidBackFg = false;
		}
		return false;
	}
}
