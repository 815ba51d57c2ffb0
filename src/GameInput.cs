/// <summary>
/// Classifies the first touch reported by TouchManager.Instance as a press, drag, hold or tap, and
/// hands back its screen position. The Chk and Get helpers each read touch index 0's state, the
/// touch count or the frame count straight from the manager, and fill the out coordinates with 0
/// when they return false. GetTouchType also compares the start position with the last position and
/// the held frame count against the thresholds above. It stores its verdict in m_TouchType, which
/// the next call reads, so a release already judged JUST_DRG stays JUST_DRG on later calls while
/// the touch remains ENDED.
/// </summary>
public static class GameInput{
	//------------------------------------------
	public enum eTouchType{
		NONE = 0,

		/// <summary>
		/// INPUT_ values describe a touch that has not been released yet.
		/// </summary>
		INPUT_START,
		INPUT_NOW,
		INPUT_DRG,
		INPUT_KEEP,

		/// <summary>
		/// JUST_ values are returned only when touch 0 is in the ENDED state.
		/// </summary>
		JUST_TRG,
		JUST_DRG,
		JUST_KEEP,

		NUM,
	}
	//------------------------------------------
	// キープになり始めるのにかかるフレーム
	private const int KEEP_FRM = 15;

	// ドラッグになる最小フレーム(移動境界範囲外の場合)
	private const int DRAG_FRM = 9;
	
	// ドラッグになる最小移動値，移動境界範囲外
	private const float DRAG_DIS1 = (20.0f * 20.0f);

	// ドラッグになる最小移動値，移動境界範囲内
	private const float DRAG_DIS2 = (30.0f * 30.0f);

	//------------------------------------------
	private static eTouchType m_TouchType;



	//**************************************************
	// チェック処理
	//**************************************************
	static GameInput(){
	}
	
	/// <summary>
	/// Counts any touch, whatever its state, whereas GetTouchNow also requires touch 0 to be BEGAN,
	/// MOVED or STATIONARY.
	/// </summary>
	public static bool ChkTouchNow(){
		// 現在の立上げ状態を調べる
		// (true:押されている false:押されていない)
		if( TouchManager.Instance.TouchCount > 0 ) return true;
		return false;
	}

	/// <summary>
	/// TouchFrame is the manager's count of frames the touch has been held, so 1 marks the first
	/// frame.
	/// </summary>
	public static bool ChkTouchStart(){
		// タッチのフレーム数が1ならタッチ開始
		if( TouchManager.Instance.TouchFrame == 1 ) return true;
		return false;
	}



	//**************************************************
	// 座標取得
	//**************************************************
	public static bool GetTouchStart( out float x1, out float y1 ){
		// Only touch index 0 is inspected, and every false return writes (0,0), so callers must
		// test the return value rather than the coordinates.
		if( TouchManager.Instance.TouchCount > 0 ){
			MyTouchInfo ptr;
			ptr = TouchManager.Instance.GetTouchInfo( 0 );

			if( ptr.state == eTouchState.BEGAN ){
				x1 = ptr.x;
				y1 = ptr.y;
				return true;
			}
			else{
				x1 = 0;
				y1 = 0;
				return false;
			}
		}
		else{
			x1 = 0;
			y1 = 0;
			return false;
		}
	}

	// 情報「今」取得関数
	public static bool GetTouchNow( out float x1, out float y1 ){
		if( TouchManager.Instance.TouchCount > 0 ){
			MyTouchInfo ptr;
			ptr = TouchManager.Instance.GetTouchInfo( 0 );
			// Any state other than these three, ENDED included, returns false.
			if( (ptr.state == eTouchState.BEGAN)
			||  (ptr.state == eTouchState.MOVED)
			||  (ptr.state == eTouchState.STATIONARY) ){
				x1 = ptr.x;
				y1 = ptr.y;
				return true;
			}
			else{
				x1 = 0;
				y1 = 0;
				return false;
			}
		}
		else{
			x1 = 0;
			y1 = 0;
			return false;
		}
	}

	/// <summary>
	/// Returns 0 when there is no live touch, otherwise the held frame count; for example, a touch
	/// held for 20 frames yields 20 with its current position.
	/// </summary>
	public static int GetTouchNowWithFrm( out float x1, out float y1 ){
		if( true == GetTouchNow( out x1, out y1 ) ){
			return GetTouchFrame();
		}
		return 0;
	}

	// リリースされたか？
	public static bool GetTouchRelease( out float x1, out float y1 ){
		if( TouchManager.Instance.TouchCount > 0 ){
			MyTouchInfo ptr;
			ptr = TouchManager.Instance.GetTouchInfo( 0 );
			if( ptr.state == eTouchState.ENDED ){
				x1 = ptr.x;
				y1 = ptr.y;
				return true;
			}
			else{
				x1 = 0;
				y1 = 0;
				return false;
			}
		}
		else{
			x1 = 0;
			y1 = 0;
			return false;
		}
	}

	public static int GetTouchFrame(){
		return TouchManager.Instance.TouchFrame;
	}

	public static bool GetTouchStartPos( out float x1, out float y1 ){
		// The start position is written before the count check, so on a false return x1 and y1
		// hold whatever the manager reports.
		TouchManager.Instance.GetTouchStartPos( out x1, out y1 );
		if( TouchManager.Instance.TouchCount > 0 ) return true;
		return false;
	}


	//**************************************************
	// 状態を判定する
	//**************************************************
	public static eTouchType GetTouchType( out float x1, out float y1 ){
		// Zeroed so the NONE path returns (0,0); any touch overwrites them with the last position.
		x1 = 0;
		y1 = 0;
		if( TouchManager.Instance.TouchCount > 0 ){
			MyTouchInfo	ptr;
			float		postx,posty;
			float		x,y;
			float		len;
			 
			ptr = TouchManager.Instance.GetTouchInfo( 0 );
			//------------------------------------------
			// 現状(開始からリリースまで)の情報を取得
			//------------------------------------------
			TouchManager.Instance.GetTouchStartPos( out postx, out posty );
			TouchManager.Instance.GetTouchLastPos( out x1, out y1 );
			x = x1 - postx;
			y = y1 - posty;
			// Squared distance, compared against the squared constants (400 and 900) to avoid a
			// square root; a 25-pixel move gives 625.
			len = (x*x) + (y*y);
			//------------------------------------------
			// リリースされた
			//------------------------------------------
			if( ptr.state == eTouchState.ENDED ){
				//------------------------------------------
				// 既にドラッグと判定されている
				//------------------------------------------
				if( m_TouchType == eTouchType.JUST_DRG ){
					// Keeps a drag verdict fixed once it has been given for this release.
					return m_TouchType;
				}
				//------------------------------------------
				// 移動距離,移動を始めるまでの時間による判定(移動が大きい場合はドラッグ)
				//------------------------------------------
				else if( len > DRAG_DIS2 ){
					m_TouchType = eTouchType.JUST_DRG;
					return m_TouchType;
				}
				else if( len > DRAG_DIS1 && TouchManager.Instance.TouchFrame >= DRAG_FRM ){
					m_TouchType = eTouchType.JUST_DRG;
					return m_TouchType;
				}
				//------------------------------------------
				else if( TouchManager.Instance.TouchFrame >= KEEP_FRM ){
					m_TouchType = eTouchType.JUST_KEEP;
					return m_TouchType;
				}
		   		m_TouchType = eTouchType.JUST_TRG;
				return m_TouchType;
			}
			//------------------------------------------
			// リリースされていない
			//------------------------------------------
			else{
				//------------------------------------------
				// 入力開始
				//------------------------------------------
				if( TouchManager.Instance.TouchFrame == 1 ){
					m_TouchType = eTouchType.INPUT_START;
					return m_TouchType;
				}
				//------------------------------------------
				// 移動距離による判定(移動が大きい場合はドラッグ)
				//------------------------------------------
				else if( len > DRAG_DIS2 ){
					m_TouchType = eTouchType.INPUT_DRG;
					return m_TouchType;
				}
				else if( TouchManager.Instance.TouchFrame >= KEEP_FRM ){
					m_TouchType = eTouchType.INPUT_KEEP;
					return m_TouchType;
				}
		   		m_TouchType = eTouchType.INPUT_NOW;
				return m_TouchType;
			}
		}
		// With no touch, the stored verdict resets to NONE.
		m_TouchType = eTouchType.NONE;
		return m_TouchType;
	}
}
