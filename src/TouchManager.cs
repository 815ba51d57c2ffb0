/*
 * Polls Unity input once per frame and turns touches, or mouse button 0 on platforms other than
 * iPhone and Android, into lists of MyTouchInfo records in game coordinates, plus pinch and raw
 * object-touch state. Update first refreshes the raw object-touch position. Then, for the error
 * stream and the normal stream in turn, it copies last frame's unfinished records into a previous
 * list, clears the current list and rebuilds it from input. While TouchProhibit, IsError or
 * IsSceneChange is set, the normal stream only closes old touches as ENDED, and the error stream
 * reads live input only while IsError is set. TouchProhibit is reset at the end of each Update, so
 * setting it suppresses the following Update only.
 */
using UnityEngine;
using System;
using System.Collections;

//入力をここでチェックして、タッチ情報を保持する
public class TouchManager : MonoBehaviour{
	/// <summary>
	/// DontDestroyOnLoad keeps this component alive across scene loads. The move threshold is
	/// compared with converted game coordinates: with a dpi of 0 it is 10, otherwise dpi / 2.54 /
	/// 10, so a 254 dpi screen also gives 10.
	/// </summary>
	public void Awake(){
		DontDestroyOnLoad( this );
		mTouchArray = new ArrayList();
		mPrevTouchArray = new ArrayList();
		mErrorTouchArray = new ArrayList();
		mErrorPrevTouchArray = new ArrayList();
		if( Screen.dpi == 0f ){
			mMoveStartLen = mMoveStartCm;
		}
		else{
			mMoveStartLen = Screen.dpi / 2.54f / mMoveStartCm;
		}
	}

	public void Start(){
	}

	public void Update(){
		// Saves last frame's held-frame count before SetObjectPos updates it.
		mTouchFrameOld = mTouchFrame;
		SetObjectPos();
		{
		// Only records that have not ENDED carry into the previous list, so a finished touch is
		// not continued next frame.
		mErrorPrevTouchArray.Clear();
		foreach(MyTouchInfo i in mErrorTouchArray){
			if( i.state != eTouchState.ENDED ){
				MyTouchInfo m = new MyTouchInfo( i );
				mErrorPrevTouchArray.Add( m );
			}
		}
		mErrorTouchArray.Clear();
		switch( Application.platform ){
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			ErrorMobileAction();
			break;
		default:
			ErrorMouseAction();
			break;
		}
		
		mPrevTouchArray.Clear();
		foreach( MyTouchInfo i in mTouchArray ){
			if( i.state != eTouchState.ENDED ){
				MyTouchInfo m = new MyTouchInfo( i );
				mPrevTouchArray.Add( m );
			}
		}
		mTouchArray.Clear();
		switch( Application.platform ){
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			MobileAction();
			break;
		default:
			MouseAction();
			break;
		}
		}
		
		// When any record exists, the first one's position is stored as the latest point, and also
		// as the start point on a BEGAN frame; GetTouchStartPos and GetTouchLastPos read these and
		// keep the last values after release.
		if( TouchCount > 0 ){
			MyTouchInfo m_info = GetTouchInfo( 0 );
			if( m_info.state == eTouchState.BEGAN ){
				mTouchPosX[0] = m_info.x;
				mTouchPosY[0] = m_info.y;
			}
			mTouchPosX[1] = m_info.x;
			mTouchPosY[1] = m_info.y;
		}

		mTouchProhibit = false;
	}
	
	//モバイルのタッチ処理
	private void MobileAction(){
		//タッチのピンチの計算はとりあえずここに入れとく
		MobilePinchAction();
		
		// With no finger down or input blocked, each record from last frame is re-emitted once as
		// ENDED at its last position and nothing else is added. Update drops ENDED records, so the
		// frame after this one has an empty previous list.
		if( Input.touches.Length == 0
			|| mTouchProhibit
			|| mIsError
			|| mIsSceneChange
			){
			//While Release button, Move data to mTouchArray.
			if( 0 < mPrevTouchArray.Count ){
				//全部突っ込む
				foreach( MyTouchInfo i in mPrevTouchArray ){
					MyTouchInfo m_info = new MyTouchInfo();
					m_info.id = i.id;
					m_info.x = i.x;
					m_info.y = i.y;
					m_info.state = eTouchState.ENDED;
					mTouchArray.Add( m_info );
				}
				return;
			}
		}
		// Reached when blocked with no previous records, which returns just below, or when fingers
		// are down.
		mCurrentInputCount = 0;
		mRoopCount = 0;
		if( mTouchProhibit
			|| mIsError
			|| mIsSceneChange
			){
			return;
		}
		//touches による input の数を返している
		mCurrentInputCount = Input.touches.Length;
		foreach( Touch info in Input.touches )//iは１タッチ
		{
			mRoopCount++;
			MyTouchInfo m_info = new MyTouchInfo();
			
			//タッチ座標のＹをひっくりかえす
			float m_pos_x = info.position.x;
			// Unity touch y grows upward; subtracting from the screen height flips it, then the
			// offset and scale map it into game space. Example: height 1000, touch y 900, offset y
			// 50 and scale 2 give (1000 - 900 - 50) / 2 = 25.
			float m_pos_y = SystemManager.ScreenSize.y - info.position.y;
			
			//タッチ座標をBoxの表示位置からの相対座標に変換
			m_pos_x -= SystemManager.AdjustPosition.x;
			m_pos_y -= SystemManager.AdjustPosition.y;
			
			//表示ゲームサイズの調整
			m_pos_x *= (1.0f / SystemManager.AdjustScale);
			m_pos_y *= (1.0f / SystemManager.AdjustScale);
			
			//タッチステータスの設定
			MyTouchInfo m_prev_info = FindPrevTouchInfo( info.fingerId );
			if( m_prev_info != null ){
				m_info = new MyTouchInfo( info.fingerId,
										m_pos_x, m_pos_y,
										info.deltaPosition,
										eTouchState.BEGAN,
										m_prev_info.start_pos );
			}else{
				//  データが無かったときは画面の座標から初期化
				m_info = new MyTouchInfo( info.fingerId,
										m_pos_x, m_pos_y,
										info.deltaPosition,
										eTouchState.BEGAN,
										new Vector2( m_pos_x, m_pos_y ) );
			}
			
			//フェイズによる処理分岐
			switch( info.phase ){
			case TouchPhase.Began:
				m_info.state = eTouchState.BEGAN;
				m_info.start_pos.x = m_info.x;
				m_info.start_pos.y = m_info.y;
				break;
			case TouchPhase.Moved:
				{
					//開始位置から大きく動いたら移動扱い
					if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
						m_info.state = eTouchState.MOVED;
					}else{
						if( m_prev_info != null ){
							m_info.state = m_prev_info.state;
						}
					}
				}
				break;
			case TouchPhase.Stationary:
				{
					// Unlike the Moved case, a stationary finger within the threshold reports
					// STATIONARY even if it was MOVED before.
					if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
						m_info.state = eTouchState.MOVED;
					}else{
						//動いて無ければ持続よ
						m_info.state = eTouchState.STATIONARY;
					}
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				m_info.state = eTouchState.ENDED;
				break;
			}
			
			//登録済みの座標との最短距離を取る
			float min_length = 100000;
			Vector2 pos1 = new Vector2( m_info.x, m_info.y );
			for( int i = 0; i < mTouchArray.Count; ++i ){
				MyTouchInfo message = (MyTouchInfo)mTouchArray[i];
				Vector2 pos2 = new Vector2( message.x, message.y );
				float length = ( pos1 - pos2 ).magnitude;
				if( length < min_length ){
					min_length = length;
				}
			}
			//近すぎる座標は追加しない
			if( min_length > 30f )
			{
				mTouchArray.Add( m_info );
			}
		}
	}
	
	//エラー中のタッチ操作
	private void ErrorMobileAction(){
		// Mirrors MobileAction on the error lists. When IsError is clear, control returns before
		// reading touches, after at most re-emitting last frame's error records as ENDED.
		if( mIsError ){
			if( Input.touches.Length == 0 && 0 < mPrevTouchArray.Count ){
				foreach( MyTouchInfo i in mErrorPrevTouchArray ){
					MyTouchInfo m_info = new MyTouchInfo();
					m_info.id = i.id;
					m_info.x = i.x;
					m_info.y = i.y;
					m_info.state = eTouchState.ENDED;
					mErrorTouchArray.Add( m_info );
				}
				return;
			}
		}
		else if( 0 < mPrevTouchArray.Count ){
			foreach( MyTouchInfo i in mErrorPrevTouchArray ){
				MyTouchInfo m_info = new MyTouchInfo();
				m_info.id = i.id;
				m_info.x = i.x;
				m_info.y = i.y;
				m_info.state = eTouchState.ENDED;
				mErrorTouchArray.Add( m_info );
			}
			return;
		}
		mCurrentErrorInputCount = 0;
		mRoopCount = 0;
		if( !mIsError ){
			return;
		}
		
		//touches による input の数を返してるな
		mCurrentErrorInputCount = Input.touches.Length;
		foreach( Touch info in Input.touches )
		{
			MyTouchInfo m_info = new MyTouchInfo();
			
			//タッチ座標のＹをひっくり帰す
			float m_pos_x = info.position.x;
			float m_pos_y = SystemManager.ScreenSize.y - info.position.y;
			
			//タッチ座標をBoxの表示位置からの相対座標に変換
			m_pos_x -= SystemManager.AdjustPosition.x;
			m_pos_y -= SystemManager.AdjustPosition.y;
			
			//表示ゲームサイズの調整
			m_pos_x *= ( 1.0f / SystemManager.AdjustScale );
			m_pos_y *= ( 1.0f / SystemManager.AdjustScale );
			
			// タッチステータスの設定
			MyTouchInfo m_prev_info = FindErrorPrevTouchInfo( info.fingerId );
			if( m_prev_info != null ){
				m_info = new MyTouchInfo( info.fingerId,
										m_pos_x, m_pos_y,
										info.deltaPosition,
										eTouchState.BEGAN,
										m_prev_info.start_pos );
			}
			else{
				m_info = new MyTouchInfo( info.fingerId,
										m_pos_x, m_pos_y,
										info.deltaPosition,
										eTouchState.BEGAN,
										new Vector2( m_pos_x, m_pos_y ) );
			}
			
			//フェイズによる処理分岐
			switch( info.phase ){
			case TouchPhase.Began:
				m_info.state = eTouchState.BEGAN;
				m_info.start_pos.x = m_info.x;
				m_info.start_pos.y = m_info.y;
				break;
			case TouchPhase.Moved:
				{
					if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
						m_info.state = eTouchState.MOVED;
					}else{
						if( m_prev_info != null ){
							m_info.state = m_prev_info.state;
						}
					}
				}
				break;
			case TouchPhase.Stationary:
				{
					if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
						m_info.state = eTouchState.MOVED;
					}else{
						m_info.state = eTouchState.STATIONARY;
					}
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				m_info.state = eTouchState.ENDED;
				break;
			}
			
			//登録済みの座標との最短距離を取る
			float min_length = 100000;
			Vector2 pos1 = new Vector2( m_info.x, m_info.y );
			for( int i = 0; i < mErrorTouchArray.Count; ++i ){
				MyTouchInfo message = (MyTouchInfo)mErrorTouchArray[i];
				Vector2 pos2 = new Vector2( message.x, message.y );
				float length = ( pos1 - pos2 ).magnitude;
				if( length < min_length ){
					min_length = length;
				}
			}
			// Same 30-unit filter as the normal stream, applied against this frame's error
			// records.
			if( min_length > 30f ){
				mErrorTouchArray.Add( m_info );
			}
		}
	}
	
	//モバイルのピンチ処理
	private void MobilePinchAction(){
		// A pinch needs exactly two fingers; any other count, blocked input or fingers at the same
		// point resets ratio to 1 and delta to 0 and ends the pinch.
		int m_touch_count = Input.touches.Length;
		if( m_touch_count != 2 ){
			mIsPinch = false;
			mPinchDelta = 0.0f;
			mPinchRatio = 1.0f;
			return;
		}
		
		Touch m_info1 = Input.GetTouch( 0 );
		Touch m_info2 = Input.GetTouch( 1 );
		
		// Distance in raw screen pixels, not in converted game units.
		mPinchCurrentLength = ( m_info1.position - m_info2.position ).magnitude;
		if( mTouchProhibit
			|| mIsError
			|| mIsSceneChange
			|| mPinchCurrentLength <= 0
			){
			mIsPinch = false;
			mPinchDelta = 0.0f;
			mPinchRatio = 1.0f;
			return;
		}
		
		// On the first pinch frame the current distance becomes the base. Ratio is current over
		// base, and delta is the change since last frame: base 200, last ratio 1.2 and distance
		// 260 give ratio 1.3 and delta 0.1.
		if( !mIsPinch ){
			mPinchStartLength = mPinchCurrentLength;
			mPinchRatio = 1.0f;
			mPinchDelta = 0.0f;
		}
		mIsPinch = true;
		float old_pinch_ratio = mPinchRatio;
		mPinchRatio = mPinchCurrentLength / mPinchStartLength;
		mPinchDelta = mPinchRatio - old_pinch_ratio;
	}
	
	/// <summary>
	/// Rebases the pinch on the current finger distance, so later ratios are measured from now; it
	/// does nothing when no pinch is active. On the mouse path the base length is unused, but the
	/// wheel total still resets to 1.
	/// </summary>
	public void PinchReflesh(){
		if( !mIsPinch ){
			return;
		}
		mPinchDelta = 0.0f;
		mPinchRatio = 1.0f;
		mPinchStartLength = mPinchCurrentLength;
	}
	
	/////////////////////////////////////////////////////////////////////////
	///マウスによるタッチ処理
	/////////////////////////////////////////////////////////////////////////
	private void MouseAction(){
		MousePinchAction();

		//マウスを押してないか、なんかエラー中ならタッチしない
		if( !Input.GetMouseButton( 0 ) || mTouchProhibit || mIsError || mIsSceneChange ){
			//前回のタッチデータを入れてたら
			if( 0 < mPrevTouchArray.Count ){
				//データをコピーする
				foreach( MyTouchInfo i in mPrevTouchArray){
					MyTouchInfo m_info = new MyTouchInfo();
					m_info.id = i.id;
					m_info.x = i.x;
					m_info.y = i.y;
					m_info.state = eTouchState.ENDED;
					mTouchArray.Add( m_info );
				}
			}
			// Button up or input blocked: any previous record is closed as ENDED and no live
			// record is added.
			return;
		}
		//マウスのポジション
		float m_pos_x = Input.mousePosition.x;
		float m_pos_y = SystemManager.ScreenSize.y - Input.mousePosition.y;

		//タッチ座標をBoxの表示位置からの相対座標に変換
		m_pos_x -= SystemManager.AdjustPosition.x;
		m_pos_y -= SystemManager.AdjustPosition.y;
		
		//表示ゲームサイズの調整
		m_pos_x *= ( 1.0f / SystemManager.AdjustScale );
		m_pos_y *= ( 1.0f / SystemManager.AdjustScale );

		{
		MyTouchInfo m_info;
		// The mouse is always id 0 and uses only the first previous record. Previous x and y go
		// where the touch path passes Unity's delta.
		if( 0 < mPrevTouchArray.Count ){
			MyTouchInfo m_prev_info = (MyTouchInfo)mPrevTouchArray[0];
			m_info = new MyTouchInfo( 0,
									m_pos_x, m_pos_y,
									m_prev_info.x, m_prev_info.y,
									eTouchState.BEGAN,
									m_prev_info.start_pos );
		}else{
			//  データが無かったときは現在の座標から初期化
			m_info = new MyTouchInfo( 0,
									m_pos_x, m_pos_y,
									0, 0,
									eTouchState.BEGAN,
									new Vector2( m_pos_x, m_pos_y ) );
		}
		
		// A press this frame, or no record from last frame, starts a new touch at the current
		// point.
		if( Input.GetMouseButtonDown( 0 ) || mPrevTouchArray.Count == 0 ){
			m_info.state = eTouchState.BEGAN;
			m_info.start_pos.x = m_info.x;
			m_info.start_pos.y = m_info.y;
		}else if( Input.GetMouseButtonUp( 0 ) ){
			m_info.state = eTouchState.ENDED;
		}else{
			// Past the threshold the touch is MOVED; within it, a touch that was MOVED stays
			// MOVED, otherwise it is STATIONARY.
			if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
				m_info.state = eTouchState.MOVED;
			}else{
				MyTouchInfo m_prev_info = (MyTouchInfo)mPrevTouchArray[0];
				if( m_prev_info.state != eTouchState.MOVED ){
					m_info.state = eTouchState.STATIONARY;
				}else{
					m_info.state = eTouchState.MOVED;
				}
			}
		}
		// One record per held frame, so mouse input never meets the 30-unit filter.
		mTouchArray.Add( m_info );
		}
	}
	
	//エラー中のマウス操作
	private void ErrorMouseAction(){
		// Mirrors MouseAction on the error lists. It reads the mouse only while IsError is set and
		// the button is held; otherwise it closes any error record from last frame as ENDED.
		if( mIsError ){
			if( !Input.GetMouseButton( 0 ) ){
				if( 0 < mErrorPrevTouchArray.Count ){
					foreach( MyTouchInfo i in mErrorPrevTouchArray){
						MyTouchInfo m_info = new MyTouchInfo();
						m_info.id = i.id;
						m_info.x = i.x;
						m_info.y = i.y;
						m_info.state = eTouchState.ENDED;
						mErrorTouchArray.Add( m_info );
					}
				}
				return;
			}
		}else{
			if( 0 < mErrorPrevTouchArray.Count ){
				foreach( MyTouchInfo i in mErrorPrevTouchArray){
					MyTouchInfo m_info = new MyTouchInfo();
					m_info.id = i.id;
					m_info.x = i.x;
					m_info.y = i.y;
					m_info.state = eTouchState.ENDED;
					mErrorTouchArray.Add( m_info );
				}
			}
			return;
		}
		
		float m_pos_x = Input.mousePosition.x;
		float m_pos_y = SystemManager.ScreenSize.y - Input.mousePosition.y;
		
		//タッチ座標をBoxの表示位置からの相対座標に変換
		m_pos_x -= SystemManager.AdjustPosition.x;
		m_pos_y -= SystemManager.AdjustPosition.y;
		
		//表示ゲームサイズの調整
		m_pos_x *= ( 1.0f / SystemManager.AdjustScale );
		m_pos_y *= ( 1.0f / SystemManager.AdjustScale );
		
		{
		MyTouchInfo m_info;
		if( 0 < mErrorPrevTouchArray.Count ){
			MyTouchInfo m_prev_info = (MyTouchInfo)mErrorPrevTouchArray[0];
			m_info = new MyTouchInfo( 0, m_pos_x, m_pos_y, m_prev_info.x, m_prev_info.y, eTouchState.BEGAN, m_prev_info.start_pos );
		}else{
			m_info = new MyTouchInfo( 0, m_pos_x, m_pos_y, 0, 0, eTouchState.BEGAN, new Vector2( m_pos_x, m_pos_y ) );
		}
		
		if( Input.GetMouseButtonDown( 0 ) || mErrorPrevTouchArray.Count == 0 ){
			m_info.state = eTouchState.BEGAN;
			m_info.start_pos.x = m_info.x;
			m_info.start_pos.y = m_info.y;
		}else if( Input.GetMouseButtonUp( 0 ) ){
			m_info.state = eTouchState.ENDED;
		}else{
			if( ( m_info.start_pos - new Vector2( m_info.x, m_info.y ) ).magnitude >= mMoveStartLen ){
				m_info.state = eTouchState.MOVED;
			}else{
				MyTouchInfo m_prev_info = (MyTouchInfo)mErrorPrevTouchArray[0];
				if( m_prev_info.state != eTouchState.MOVED ){
					m_info.state = eTouchState.STATIONARY;
				}else{
					m_info.state = eTouchState.MOVED;
				}
			}
		}
		mErrorTouchArray.Add( m_info );
		}
	}
	
	//マウスホイールでズーム 
	private void MousePinchAction(){
		// Only TouchProhibit blocks the wheel here; IsError and IsSceneChange do not.
		if( mTouchProhibit ) {
			mPinchRatio = 1.0f;
			mPinchDelta = 0.0f;
			mIsPinch = false;
			return;
		}
		
		//マウスホイールの回転量を取得
		float wheel = -Input.GetAxis( "Mouse ScrollWheel" );
		// Once started, the wheel pinch stays active on frames with no scroll, with delta 0 and
		// the ratio held, until TouchProhibit ends it.
		if( !mIsPinch && wheel == 0f )
		{
			mPinchRatio = 1.0f;
			mPinchDelta = 0.0f;
			mIsPinch = false;
			return;
		}

		if( !mIsPinch ){
			mPinchDelta = 0f;
			mPinchRatio = 1.0f;
		}
		
		mIsPinch = true;
		//マウスホイールで移動した分を加算している
		mPinchDelta = wheel;
		mPinchRatio += mPinchDelta;
	}
	
	//タッチの状態を返す
	public MyTouchInfo GetTouchInfo( int index ){
		// The index is into this frame's list in the order records were added; a zero count or an
		// index out of range asserts and returns null.
		if( TouchCount == 0 ){
			Utility.Assert( false, "ZeroTouchCount!" );
			return null;
		}
		if( index >= TouchCount || index < 0 ){
			Utility.Assert( false, "OverIndexTouch!" );
			return null;
		}
		MyTouchInfo info = (MyTouchInfo)mTouchArray[index];
		return info;
	}
	
	public MyTouchInfo GetErrorTouchInfo( int index ){
		if( ErrorTouchCount == 0 ){
			Utility.Assert( false, "ZeroTouchCount!" );
			return null;
		}
		if( index >= ErrorTouchCount || index < 0 ){
			Utility.Assert( false, "OverIndexTouch!" );
			return null;
		}
		MyTouchInfo info = (MyTouchInfo)mErrorTouchArray[index];
		return info;
	}
	
	//移動量をとる
	public Vector2 GetMoveDelta( int index ){
		if( TouchCount == 0 ){
			Utility.Assert( false, "ZeroTouchCount!" );
			return Vector2.zero;
		}
		if( index >= TouchCount || index < 0 ){
			Utility.Assert( false, "OverIndexTouch!" );
			return Vector2.zero;
		}
		MyTouchInfo info = (MyTouchInfo)mTouchArray[index];
		// Only MOVED records report a delta, so motion below the threshold reads as zero.
		if( info.state != eTouchState.MOVED ){
			return Vector2.zero;
		}
		return info.delta;
	}
	
	public Vector2 GetErrorMoveDelta( int index ){
		if( ErrorTouchCount == 0 ){
			Utility.Assert( false, "ZeroTouchCount!" );
			return Vector2.zero;
		}
		if( index >= ErrorTouchCount || index < 0 ){
			Utility.Assert( false, "OverIndexTouch!" );
			return Vector2.zero;
		}
		MyTouchInfo info = (MyTouchInfo)mErrorTouchArray[index];
		if( info.state != eTouchState.MOVED ){
			return Vector2.zero;
		}
		return info.delta;
	}
	
	/// <summary>
	/// Linear search returning the first record with that id, or null.
	/// </summary>
	private MyTouchInfo FindPrevTouchInfo( int fingerId ){
		foreach( MyTouchInfo info in mPrevTouchArray ){
			if( fingerId == info.id ){
				return info;
			}
		}
		return null;
	}
	
	private MyTouchInfo FindErrorPrevTouchInfo( int fingerId ){
		foreach( MyTouchInfo info in mErrorPrevTouchArray ){
			if( fingerId == info.id ){
				return info;
			}
		}
		return null;
	}
	
	public MyTouchInfo FindFromFingerId( int fingerId ){
		foreach( MyTouchInfo info in mTouchArray ){
			if( fingerId == info.id ){
				return info;
			}
		}
		return null;
	}
	
	public MyTouchInfo FindErrorFromFingerId( int fingerId ){
		foreach( MyTouchInfo info in mErrorTouchArray ){
			if( fingerId == info.id ){
				return info;
			}
		}
		return null;
	}
	
	/// <summary>
	/// On the mouse path the single record always has id 0.
	/// </summary>
	public MyTouchInfo FindSingleTouchInfo(){
		return FindFromFingerId( 0 );
	}
	
	public MyTouchInfo FindErrorSingleTouchInfo(){
		return FindErrorFromFingerId( 0 );
	}
	
	/// <summary>
	/// True only when none of the three blocking flags is set.
	/// </summary>
	public bool IsNormalTouchActive(){
		if( mTouchProhibit
			|| mIsError
			|| mIsSceneChange
			){
			return false;
		}
		return true;
	}
	
	//ゲーム画面上のマウス座標
	public void GetMousePos( out int x1, out int y1 ){
		// Converts the live mouse position with the same flip, offset and scale as the touch path,
		// and truncates toward zero. It reads the mouse even on mobile.
		float m_pos_x = Input.mousePosition.x;
		float m_pos_y = SystemManager.ScreenSize.y - Input.mousePosition.y;

		//タッチ座標をBoxの表示位置からの相対座標に変換
		m_pos_x -= SystemManager.AdjustPosition.x;
		m_pos_y -= SystemManager.AdjustPosition.y;
		
		//表示ゲームサイズの調整
		m_pos_x *= ( 1.0f / SystemManager.AdjustScale );
		m_pos_y *= ( 1.0f / SystemManager.AdjustScale );

		x1 = (int)m_pos_x;
		y1 = (int)m_pos_y;
	}
	
	public void GetTouchStartPos( out float x1, out float y1 ){
		x1 = mTouchPosX[0];
		y1 = mTouchPosY[0];
	}
	
	public void GetTouchLastPos( out float x1, out float y1 ){
		x1 = mTouchPosX[1];
		y1 = mTouchPosY[1];
	}
	
	//オブジェクトタッチ用の座標を更新
	private void SetObjectPos(){
		// Works in raw screen coordinates with y growing upward, apart from the game-space lists,
		// and ignores the blocking flags.
		float pos_x = 0f;
		float pos_y = 0f;
		float lenght_val;
		bool is_touch = false;
		switch( Application.platform ){
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			//タッチは接触したかどうか
			if( Input.touchCount > 0 ){
				pos_x = Input.GetTouch( 0 ).position.x;
				pos_y = Input.GetTouch( 0 ).position.y;
				is_touch = true;
			}
			else{
				is_touch = false;
			}
			break;
		default:
			//マウスはボタン状態で
			if( Input.GetMouseButton(0) ){
				pos_x = Input.mousePosition.x;
				pos_y = Input.mousePosition.y;
				is_touch = true;
			}
			else{
				is_touch = false;
			}
			break;
		}
		
		if( is_touch ){
			//どっちの環境でも操作座標にいれる
			mObjectPosX[1] = pos_x;
			mObjectPosY[1] = pos_y;

			// A new press stores its start point and restarts the frame count at 0, which becomes
			// 1 below.
			if( !mObjectTouchNow ){
				//タッチ開始時の座標はここで保存
				mObjectPosX[0] = pos_x;
				mObjectPosY[0] = pos_y;
				
				mObjectTouchMove = false;
				mTouchFrame = 0;
			}
			else{
				//タッチ中の時
				pos_x = mObjectPosX[1] - mObjectPosX[0];
				pos_y = mObjectPosY[1] - mObjectPosY[0];
				// Squared distance compared with 100, so moving more than 10 pixels from the start
				// marks the press as moved until the next press begins.
				lenght_val = ( pos_x * pos_x ) + ( pos_y * pos_y );
				if( lenght_val > 100 ){
					//一定距離開始地点から移動してたらtrueにするだけ
					mObjectTouchMove = true;
				}
			}
			
			mObjectTouchNow = true;//現在押してますのフラグ
			mObjectTouchRelease = false;
			mTouchFrame++;
		}
		else{
			// Release is true only on the first frame after a press ends, because mObjectTouchNow
			// is cleared right after.
			if( mObjectTouchNow ){
				//離された
				mObjectTouchRelease = true;
			}else{
				mObjectTouchRelease = false;
			}
			mObjectTouchNow = false;
			// -1 means not pressed; while held the count runs from 1.
			mTouchFrame = -1;
		}
	}

	public void GetObjectPos( out int x1, out int y1 ){
		x1 = (int)mObjectPosX[1];
		y1 = (int)mObjectPosY[1];
	}

	/// <summary>
	/// True only on the release frame of a press that never moved more than 10 pixels, giving a
	/// tap's last raw position.
	/// </summary>
	public bool GetObjTouchReleasePos( out int x1, out int y1 ){
		x1 = 0;
		y1 = 0;
		if( !mObjectTouchRelease ){
			return false;
		}
		if( mObjectTouchMove ){
			return false;
		}
		x1 = (int)mObjectPosX[1];
		y1 = (int)mObjectPosY[1];
		return true;
	}

	/// <summary>
	/// Returns the frames held, or 0 when not pressed or once the press has moved.
	/// </summary>
	public int GetObjTouchNowPos( out int x1, out int y1 ){
		x1 = 0;
		y1 = 0;
		if( !mObjectTouchNow ){
			return 0;
		}
		if( mObjectTouchMove ){
			return 0;
		}
		x1 = (int)mObjectPosX[1];
		y1 = (int)mObjectPosY[1];
		return mTouchFrame;
	}

	/// <summary>
	/// Like GetObjTouchNowPos, but it keeps reporting after the press has moved.
	/// </summary>
	public int GetObjTouchMovePos( out int x1, out int y1 ){
		x1 = 0;
		y1 = 0;
		if( !mObjectTouchNow ){
			return 0;
		}
		x1 = (int)mObjectPosX[1];
		y1 = (int)mObjectPosY[1];
		return mTouchFrame;
	}
	
	//実際のポジション
	public void GetObjectCursorPos( out int x1, out int y1 ){
		// The raw mouse position, with no flip or scaling, even on touch platforms.
		x1 = (int)Input.mousePosition.x;
		y1 = (int)Input.mousePosition.y;
	}
	
	private const float mMoveStartCm = 10;
	/// <summary>
	/// The current lists are rebuilt in each Update; the previous lists hold last frame's records
	/// that have not ENDED.
	/// </summary>
	private System.Collections.ArrayList mTouchArray;//今回の処理のデータ
	private System.Collections.ArrayList mPrevTouchArray;
	private System.Collections.ArrayList mErrorTouchArray;
	private System.Collections.ArrayList mErrorPrevTouchArray;
	
	/// <summary>
	/// Index 0 holds the start point and index 1 the latest point.
	/// </summary>
	private float[] mTouchPosX;
	private float[] mTouchPosY;
	private float[] mObjectPosX;
	private float[] mObjectPosY;
	
	public float mMoveStartLen;
	private float mPinchRatio = 1.0f;
	/// <summary>
	/// Incremented per touch in MobileAction; ErrorMobileAction only resets it.
	/// </summary>
	public int mRoopCount;
	public int mCurrentErrorInputCount;
	public int mCurrentInputCount;
	private float mPinchDelta;
	private float mPinchStartLength;
	private float mPinchCurrentLength;
	
	//シーン切り替え中
	private bool mIsSceneChange;
	//エラー中
	private bool mIsError;
	//ピンチ中
	private bool mIsPinch;
	//タッチ禁止にしたいタイミングでここ使えばオッケー
	private bool mTouchProhibit;
	
	private int mTouchFrame = -1;
	private int mTouchFrameOld = -1;
	private bool mObjectTouchNow;
	private bool mObjectTouchMove;
	private bool mObjectTouchRelease;
	
	/// <summary>
	/// The arrays are allocated here rather than in Awake; Instance points to the last TouchManager
	/// constructed.
	/// </summary>
	public TouchManager(){
		mInstance = this;

		mTouchPosX = new float[2];
		mTouchPosY = new float[2];
		mObjectPosX = new float[2];
		mObjectPosY = new float[2];
	}
	private static TouchManager mInstance = null;
	public static TouchManager Instance{
		get{
			return mInstance; 
		}
	}
	
	//タッチカウントそのまんま
	public int TouchCount{
		get{
			return mTouchArray.Count;
		}
	}
	public int ErrorTouchCount{
		get{
			return mErrorTouchArray.Count;
		}
	}
	
	public float PinchRatio{
		get{
			return mPinchRatio;
		}
	}
	public float PinchDelta{
		get{
			return mPinchDelta;
		}
	}
	public float PinchStartLength{
		get{
			return mPinchStartLength;
		}
	}
	public float PinchCurrentLength{
		get{
			return mPinchCurrentLength;
		}
	}
	
	public int TouchFrame{
		get{
			return mTouchFrame;
		}
	}
	public int TouchFrameOld{
		get{
			return mTouchFrameOld;
		}
	}
	
	//シーン切替中とかにちょっとタッチ処理を止めるかどうか
	public bool IsSceneChange{
		get{
			return mIsSceneChange;
		}
		set{
			mIsSceneChange = value;
		}
	}
	
	//エラー中かどうか
	public bool IsError{
		get{
			return mIsError;
		}
		// Setting this moves live input from the normal lists to the error lists from the next
		// Update.
		set{
			mIsError = value;
		}
	}
	
	public bool IsPinch{
		get{
			return mIsPinch;
		}
	}
	
	//タッチ処理を禁止したいときに立てる
	public bool TouchProhibit{
		get{
			return mTouchProhibit;
		}
		set{
			mTouchProhibit = value;
		}
	}
	
	//タッチオブジェクトが動いたりしているか
	public bool ObjectTouchMove{
		get{
			return mObjectTouchMove;
		}
	}
	public bool ObjectTouchNow{
		get{
			return mObjectTouchNow;
		}
	}
	public bool ObjectTouchRelease{
		get{
			return mObjectTouchRelease;
		}
	}

	public static void Create( GameObject prefab ){
		GameObject o = GameObject.Find( "TouchManager" );
		// Instantiates the prefab at the origin when GameObject.Find returns nothing for that
		// name.
		if( !o ){
			//無ければプレハブから生成
			GameObject.Instantiate( prefab, Vector3.zero, Quaternion.identity );
		}
	}
}
