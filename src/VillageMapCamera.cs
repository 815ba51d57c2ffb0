/*
 * Drives the village map's main camera. Initialize and ChangeMapMode choose a base camera clip, a
 * zoom clip and a clamp row from the mode and the map size. The zoom clip is blended in by the
 * stored camera distance. Update first handles queued focus requests and touch input, writes the
 * result into m_CamAnimePos, and then pushes that into the CameraAnimeController as the animation
 * root. Adjust clamps the resulting camera world position inside a four-corner area that grows
 * with zoom, then scales back this frame's change to m_CamAnimePos so it matches the clamp. A mode
 * change runs as a three-step sequence inside Update, and normal input is skipped while it runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 村：マップカメラ.
/// </summary>
public class VillageMapCamera
{
	//==============================================================
	/**
	 * カメラアニメ定数(don'tuse).
	 */
	private const int CAM_DEF_DEV  = 0;		// 整地
	/// <summary>
	/// Indices 0 to 2 serve DEVELOPMENT for map sizes 0, 1 and 2, and index 3 serves CONSTRUCT. The
	/// same index, kept in m_CamLimitIndex, picks both the clip in m_CamAnimeName and the row in
	/// m_CameraLimit and m_CameraBase, so these arrays must stay aligned.
	/// </summary>
	private const int CAM_DEF_CNT  = 3;		// 通常

	/// <summary>
	/// Zoom clips are blended onto the base clip: index 4 for DEVELOPMENT and 5 for CONSTRUCT (see
	/// GetZoomCameraNo).
	/// </summary>
	private const int CAM_ZOOM_DEV = 4;		// ズーム位置（整地）
	private const int CAM_ZOOM_CNT = 5;		// ズーム位置（通常）

	/**
	 * パラメータ定数.
	 */
	private const int TMP_VEC_NUM  = 3;

	/// <summary>
	/// Passed to CameraAnimeController.InitStart; a clip's position in this array is the animation
	/// number given to SetCameraAnim and AddBlendCameraAnim.
	/// </summary>
	private string[] m_CamAnimeName = new string[]{
		"gr/gr_00002_cam",			// 15km
		"gr/gr_00001_cam",			// 20km
		"gr/gr_00003_cam",			// 25km
		"tw/tw_01_cam",				// 通常
		"gr/gr_00001_cam_zoom",		// ズーム（整地）
		"tw/tw_01_cam_zoom",		// ズーム（通常）
	};

	/// <summary>
	/// Each row holds the four corner positions the camera may reach at blend weight 1. Adjust
	/// moves each corner from m_CameraBase toward these by the blend weight, so at weight 0 all
	/// four corners fall on the base point.
	/// </summary>
	private Vector3[,] m_CameraLimit = new Vector3[,]{
		// 原点から左上の位置[0,0]、右上[1,0]、左下[0,1]、右下[1,1]にカメラが来たときの位置.
		{
			new Vector3( 11.0f, 8.6f, -11.3f ),
			new Vector3( 16.7f, 8.6f, -10.6f ),
			new Vector3( 21.3f, 8.6f, -24.2f ),
			new Vector3( 26.0f, 8.6f, -22.4f ),
		},
		{
			new Vector3( 10.2f, 8.6f, -14.7f ),
			new Vector3( 15.9f, 8.6f, -10.0f ),
			new Vector3( 22.2f, 8.6f, -32.6f ),
			new Vector3( 32.0f, 8.6f, -26.8f ),
		},
		{
			new Vector3(  9.5f,  8.6f, -25.3f ),
			new Vector3( 21.7f,  8.6f, -14.0f ),
			new Vector3( 28.1f,  8.6f, -42.6f ),
			new Vector3( 41.3f,  8.6f, -28.5f ),
		},
		{
			new Vector3( -3.9f, 4.9f,  -8.2f ),
			new Vector3(  9.2f, 4.9f,  -8.2f ),
			new Vector3( -3.9f, 4.9f, -19.7f ),
			new Vector3(  9.2f, 4.9f, -19.7f ),
		},
	};

	/// <summary>
	/// Camera position at blend weight 0 for each clamp row; Adjust interpolates from here toward
	/// the m_CameraLimit corners.
	/// </summary>
	private Vector3[] m_CameraBase = new Vector3[]{
		// 各カメラ定義の初期位置.
		new Vector3( 29.06563f, 13.018738f, -35.253975f ),
		new Vector3( 35.547977f, 13.018738f, -41.736237f ),
		new Vector3( 39.68023f, 13.018738f, -45.868446f ),
		new Vector3( -11.0f, 17.2f, -34.8f ),
	};

	//==============================================================
	// メンバー変数.
	private VillageMain m_Main;							// VillageMain.
	private VillageMapMain m_MapMain;			// マップメイン.
	private VillageMapModel m_MapModMgr;				// マップモデル制御.
	private GameObject m_ObjCamera;						// カメラ.
	private CameraAnimeController m_CamAnimeCont;		// カメラアニメ制御.

	/// <summary>
	/// World position the animation root is placed on in InitializeMapGroundBase.
	/// </summary>
	private Vector3 m_GroundPos;						// ベースになる座標（村なので、ベースの地面のポジション）.

	/// <summary>
	/// Pan offset used as the animation root in Update; pans change it, and focus requests replace
	/// it with y set to 0.
	/// </summary>
	private Vector3 m_CamAnimePos;						// カメラのアニメーションパラメータ（ｘとｙとｚ）.
	/// <summary>
	/// Value captured at the start of each Update; Adjust scales only the difference between
	/// m_CamAnimePos and this value.
	/// </summary>
	private Vector3 m_CamAnimePosPrev;					// 前回のアニメーションパラメータ.

	private float m_RotateY = 0.0f;						// マップのローテーションＹ.

	private VillageDefine.eMapMode m_MapMode = VillageDefine.eMapMode.CONSTRUCT;	// モード.
	/// <summary>
	/// Set by ChangeMapMode; while it is true, Update runs UpdateMapModeChanged and may return
	/// before handling input.
	/// </summary>
	private bool m_ModeChanged = false;					// モードが変更されているかリクエスト.
	/// <summary>
	/// Step counter (0, 1, 2) for UpdateMapModeChanged.
	/// </summary>
	private int m_ModeChangeCnt = 0;					// モード変更処理用.

	/// <summary>
	/// Row into m_CameraLimit and m_CameraBase and the base clip number; always 0 to 3.
	/// </summary>
	private int m_CamLimitIndex = 0;					// 制限用情報.

	/// <summary>
	/// Starts at -1, so the first Update centres the camera on GetSymbolPos. Values of 0 or more
	/// are facility ids; each request is used once and then set to -2.
	/// </summary>
	private long m_SearchFaciIdReq = -1;				// 施設検索リクエスト.
														// -2:なし -1:立札 その他:施設ID.
	private int m_CameraMoveRangeX;						// 移動制限幅：Ｘ.
	private int m_CameraMoveRangeY;						// 移動制限幅：Ｙ.

	/// <summary>
	/// Both X and Y must differ from -1 for Update to act; both are reset to -1 after one use.
	/// </summary>
	private int m_ForcusChipReqX = -1;					// フォーカスリクエスト：Ｘ.
	private int m_ForcusChipReqY = -1;					// フォーカスリクエスト：Ｙ.

	//--------------------------------------------------------------
	// 計算用.
	private Vector3[] m_TmpVec;
	/// <summary>
	/// Scratch storage: TransformPoint writes its result into m_TmpVec[2], so a caller must copy it
	/// before slot 2 is reused.
	/// </summary>
	private Matrix4x4 m_TmpMat;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageMapCamera( VillageMain main, VillageMapMain map_main, VillageMapModel map_model )
	{
		m_Main     = main;
		m_MapMain  = map_main;
		m_MapModMgr = map_model;

		// The controller is given the object name "Main Camera", and m_ObjCamera is looked up
		// below by the same name.
		m_CamAnimeCont = new CameraAnimeController( "Main Camera" );
		m_CamAnimePos  = new Vector3( 0.0f, 0.0f, 0.0f );
		
		m_TmpVec = new Vector3[ TMP_VEC_NUM ];
		m_TmpMat = new Matrix4x4();

		m_CamAnimePosPrev = m_CamAnimePos;
		
		m_ObjCamera = GameObject.Find( "Main Camera" );

		//--------------------------------------------------------------
		// 計算.
		m_CameraMoveRangeX = (int)( (float)AppEnv.BaseWidth * SystemManager.AdjustScale ) / 5;
		// Edge-scroll bands are one fifth of the scaled screen size. For example, with a scaled
		// width of 1000, touches within 200 of the left or right edge pan the camera.
		m_CameraMoveRangeY = (int)( (float)AppEnv.BaseHeight * SystemManager.AdjustScale ) / 5;
	}
	
	//===============================================================
	// プロパティー.
	public GameObject ObjCamera{
		get{ return m_ObjCamera; }
	}
	
	public Vector3 GroundPos{
		get{ return m_GroundPos; }
		set{ m_GroundPos = value; }
	}
	
	public Vector3 CamAnimePos{
		get{ return m_CamAnimePos; }
		set{ m_CamAnimePos = value; }
	}

	public bool ForbidInput{
		// These input gates are stored on the map model manager, so the model manager sees the
		// same values.
		get{ return m_MapModMgr.ForbidInput; }
		set{ m_MapModMgr.ForbidInput = value;}
	}
	
	public bool ForbidZoom{
		get{ return m_MapModMgr.ForbidZoom; }
		set{ m_MapModMgr.ForbidZoom = value;}
	}
	
	public bool ForbidMove{
		get{ return m_MapModMgr.ForbidMove; }
		set{ m_MapModMgr.ForbidMove = value; }
	}
	
	public CameraAnimeController CamAnimeCont{
		get{ return m_CamAnimeCont; }
	}
	
	public bool ModeChange{
		get{ return m_ModeChanged; }
	}

	/// <summary>
	/// マップモデルオブジェクトをインスタンス化せず、VillageMapModelの機能を使うプロパティ.
	/// </summary>
	protected VillageMapModelBase MapModel{
		// Reads MapModelCurr on every access, so callers always get the model that is current at
		// that moment.
		get{ return m_MapModMgr.MapModelCurr; }
	}
	
	//===============================================================
	// メソッド.

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize( VillageDefine.eMapMode mode = VillageDefine.eMapMode.CONSTRUCT )
	{
		// モード設定.
		m_MapMode = mode;
		// The map size is read only in DEVELOPMENT; for CONSTRUCT it stays 0 and
		// GetDefaultCameraNo ignores it.
		int map_size = 0;

		// 村を作らないマップならマップカメラを初期化する段階で使える（マップを表示しないため、後続の処理で使えない）.
		if ( mode == VillageDefine.eMapMode.DEVELOPMENT ){
			map_size = ParamCommon.GetCorpse( ComUser.VillageMapNo ).GetParam( ParamCorpse.SIZE );
		}

		// 制限用情報.
		m_CamLimitIndex = GetDefaultCameraNo( mode, map_size );

		//--------------------------------------------------------------
		// カメラアニメ.
		m_CamAnimeCont.InitStart( m_CamAnimeName, null, string.Empty );
		// The base clip number equals the clamp row, so the animation and the clamp data describe
		// the same camera.
		m_CamAnimeCont.SetCameraAnim( m_CamLimitIndex );					// スタートアニメ再生.
		// The zoom clip's weight is set later by SetBlendKeepWeight from the stored camera
		// distance.
		m_CamAnimeCont.AddBlendCameraAnim( GetZoomCameraNo( mode ) );
	
		//--------------------------------------------------------------
		// カメラ回転.
		if( m_MapMode == VillageDefine.eMapMode.DEVELOPMENT ){
			// The DEVELOPMENT view is turned -45 degrees about Y; Adjust rotates by the opposite
			// angle before it clamps.
			m_RotateY = -45.0f;
		}else{
			m_RotateY = 0.0f;
		}
	}

	/// <summary>
	/// ビルド後の初期化.
	/// </summary>
	public void InitializeAfterMapLoad( Vector3 ground_pos )
	{
		// マップ情報セット.
		m_GroundPos = ground_pos;

		// Uses m_RotateY, so Initialize or ChangeMapMode must have run first.
		InitializeMapGroundBase();
	}

	/// <summary>
	/// マップ基準位置を更新.
	/// </summary>
	private void InitializeMapGroundBase()
	{
		// マップローテーションの更新.
		Vector3 map_angle = new Vector3( 0.0f, m_RotateY, 0.0f );
		// First places the root at the ground position with the map rotation.
		m_CamAnimeCont.SetParentRoot( m_GroundPos, map_angle );
		
		//--------------------------------------------------------------
		// カメラポジションアニメ初期化
		m_CamAnimePos.Set( 0.0f, 0.0f, 0.0f );
		// Prev is made equal to the current value, so the next Adjust has no pan delta to scale.
		m_CamAnimePosPrev = m_CamAnimePos;
		
		// カメラアニメ再生.
		m_TmpVec[0].Set( m_CamAnimePos.x + m_GroundPos.x, m_CamAnimePos.y + m_GroundPos.y, m_CamAnimePos.z + m_GroundPos.z );
		m_TmpVec[1].Set( 0.0f, m_RotateY, 0.0f );
		m_CamAnimeCont.SetParentRoot( m_TmpVec[0], m_TmpVec[1] );
		
		// A camera distance of 100 to 500 maps to weight 0 to 1; for example, 300 gives
		// (300-100)/400 = 0.5.
		m_CamAnimeCont.SetBlendKeepWeight( (float)(( ComUser.VillageCameraDis - 100 )) / 400.0f );
		m_CamAnimeCont.Update();
	}

	/// <summary>
	/// カメラアニメ番号の取得.
	/// </summary>
	private int GetDefaultCameraNo( VillageDefine.eMapMode mode, int size )
	{
		// CONSTRUCT always uses row 3 whatever the size.
		if( mode == VillageDefine.eMapMode.CONSTRUCT ){
			return CAM_DEF_CNT;
		}

		// Sizes other than 0, 1 and 2 fall back to row 0.
		if( size == 0 )	return 0;
		if( size == 1 )	return 1;
		if( size == 2 )	return 2;

		return 0;
	}

	/// <summary>
	/// ズームカメラアニメ番号を取得.
	/// </summary>
	/// <returns>The zoom camera no.</returns>
	private int GetZoomCameraNo( VillageDefine.eMapMode mode )
	{
		if( mode == VillageDefine.eMapMode.CONSTRUCT ){
			return CAM_ZOOM_CNT;
		}else{
			return CAM_ZOOM_DEV;
		}
	}
	
	/// <summary>
	/// カメラ更新.
	/// </summary>
	public void Update()
	{
		// Remembers the pan offset before this frame's changes; Adjust measures the frame's
		// movement against it.
		m_CamAnimePosPrev = m_CamAnimePos;
		int touch_x = 0;
		int touch_y = 0;
		
		// モードチェンジによるカメラ切り替え.
		if( UpdateMapModeChanged() ){
			// Returns here on mode-change steps 0 and 1. On step 2 UpdateMapModeChanged returns
			// false, so Update goes on and handles the symbol focus queued in step 1.
			return;

		// 施設検索によるカメラ移動.
		}else if( m_SearchFaciIdReq >= 0L ){
			// 施設位置取得.
			int chip_x = 0;
			int chip_y = 0;

			// If the facility is not found, the camera stays where it is, but the request is still
			// cleared below.
			if( m_MapMain.ChkFacilityPos( out chip_x, out chip_y, m_SearchFaciIdReq ) ){
				// カメラ移動.
				m_CamAnimePos = CalcChipFocusCamAnimePos( chip_x, chip_y );
				// Setting Prev to the new position leaves Adjust a zero delta to scale, so the
				// jump to the target is kept rather than scaled back.
				m_CamAnimePosPrev = m_CamAnimePos;
			}
		
			// リクエスト更新.
			m_SearchFaciIdReq = -2L;
			
		// 検索施設なしなら象を探す.
		}else if( m_SearchFaciIdReq == -1L ){
			// 象の位置なのでマップ.
			int chip_x = 0;
			int chip_y = 0;
			// -1 is the starting value and is also set by mode-change step 1.
			m_MapMain.GetSymbolPos( out chip_x, out chip_y );
			
			// カメラ移動.
			m_CamAnimePos = CalcChipFocusCamAnimePos( chip_x, chip_y );
			m_CamAnimePosPrev = m_CamAnimePos;
			
			// リクエスト更新.
			m_SearchFaciIdReq = -2L;
			
		// フォーカスリクエスト.
		}else if( m_ForcusChipReqX != -1 && m_ForcusChipReqY != -1 ){
			// カメラ移動.
			m_CamAnimePos = CalcChipFocusCamAnimePos( m_ForcusChipReqX, m_ForcusChipReqY );
			m_CamAnimePosPrev = m_CamAnimePos;
			
			// リクエスト更新.
			m_ForcusChipReqX = m_ForcusChipReqY = -1;
		}
		
		//--------------------------------------------------------------
		// カメラズーム＆パニング操作.
		if( m_MapModMgr.DispReq ){
			// スワイプ処理不許可.
			if( ForbidInput ){
			}else{
				// パン.
				if( !ForbidMove ){
					// While MovePickFg is set, only edge scrolling pans, at 0.2 units per frame
					// toward the touched edge. Otherwise a one-finger drag pans.
					if( MapModel.MovePickFg ){
						if( TouchManager.Instance.GetObjTouchMovePos( out touch_x, out touch_y ) > 0 ){
							float rateX = 0.0f;
							float rateY = 0.0f;
							
							// A touch outside the scaled screen does not pan, but it still sets
							// the input flag and hides the cursor below.
							if( touch_x < 0 || touch_x > (int)( (float)AppEnv.BaseWidth * SystemManager.AdjustScale ) ){
								// 画面外.
							}else if( touch_y < 0 || touch_y > (int)( (float)AppEnv.BaseHeight * SystemManager.AdjustScale ) ){
								// 画面外.
							}else{
								// 画面端より左.
								if( touch_x < m_CameraMoveRangeX ){
									rateX = -0.2f;
								}else if( touch_x > (int)( (float)AppEnv.BaseWidth * SystemManager.AdjustScale ) - m_CameraMoveRangeX ){
									rateX =  0.2f;
								}
								
								// 縦.
								if( touch_y < m_CameraMoveRangeY ){
									// The vertical sign is the opposite of the horizontal one, and
									// it is used through -rateY on the camera's up axis.
									rateY =  0.2f;
								}else if( touch_y > (int)( (float)AppEnv.BaseHeight * SystemManager.AdjustScale ) - m_CameraMoveRangeY ){
									rateY = -0.2f;
								}
								
								// 移動実行.
								Vector3 dir1 = m_ObjCamera.transform.right;
								// The camera axes are flattened to the ground plane and
								// normalized, so pan speed does not depend on camera tilt.
								dir1.y = 0.0f;
								dir1.Normalize();
								dir1 *= rateX;
								
								Vector3 dir2 = m_ObjCamera.transform.up;
								dir2.y = 0.0f;
								dir2.Normalize();
								dir2 *= -rateY;

								m_CamAnimePos += dir1 + dir2;
							}
							
							m_MapModMgr.SetInputFg2( true );
							m_MapModMgr.SetCursorOffOnce();
						}
					}else{
						// タッチ開始から６フレーム以上動いていたらカーソルを表示しないように.
						if( TouchManager.Instance.TouchCount == 1 ){
							// Drag pan moves 0.02 world units per unit of touch delta along the
							// flattened camera axes.
							Vector2 delta = TouchManager.Instance.GetMoveDelta(0);
							m_MapModMgr.SetInputFg2( true );
							
							Vector3 dir1 = m_ObjCamera.transform.right;
							dir1.y = 0.0f;
							dir1.Normalize();
							dir1 *= delta.x * 0.02f;
							
							// Horizontal drag direction is inverted on non-PC builds.
							if( AppEnv.ChkPc() == false ){
								dir1 = -dir1;
							}
							
							Vector3 dir2 = m_ObjCamera.transform.up;
							dir2.y = 0.0f;
							dir2.Normalize();
							dir2 *= -delta.y * 0.02f;
							
							m_CamAnimePos += dir1 + dir2;
							
							// A drag held for more than 6 touch frames counts as a pan, so the
							// cursor is hidden.
							if( TouchManager.Instance.TouchFrame > 6 ){
								m_MapModMgr.SetCursorOffOnce();
							}
						}
					}
				}
			}

			// ズーム.
			if( !ForbidZoom ){
				// タッチ情報取得.
				float delta = TouchManager.Instance.PinchDelta;
				
				// PC用調整.
				if( AppEnv.ChkPc() == true ){
					// PinchDelta's sign is inverted on PC.
					delta = -delta;
				}
				
				// ズーム実行.
				ComUser.VillageCameraDis += (int)( delta * 500 );
				
				// 制限.
				if( ComUser.VillageCameraDis < 100 )	ComUser.VillageCameraDis = 100;
				// For example, a pinch delta of 0.1 adds 50. The clamp to 100 to 500 keeps the
				// blend weight below in the range 0 to 1.
				if( ComUser.VillageCameraDis > 500 )	ComUser.VillageCameraDis = 500;
			}
		}
		
		//--------------------------------------------------------------
		// カメラアニメ更新.
		m_TmpVec[0].Set( m_CamAnimePos.x, m_CamAnimePos.y, m_CamAnimePos.z );
		m_TmpVec[1].Set( 0.0f, m_RotateY, 0.0f );
		// The root is placed at the pan offset with the mode rotation.
		m_CamAnimeCont.SetParentRoot( m_TmpVec[0], m_TmpVec[1] );
		
		float blend_keep = (float)(( ComUser.VillageCameraDis - 100 )) / 400.0f;
		m_CamAnimeCont.SetBlendKeepWeight( blend_keep );
		
		// After this call the camera transform reflects the frame; Adjust reads it.
		m_CamAnimeCont.Update();

	}

	/// <summary>
	/// カメラの位置調整.
	/// </summary>
	public void Adjust()
	{
		// Does nothing if no "Main Camera" object was found.
		if( m_ObjCamera != null ){
			Vector3 pos = m_ObjCamera.transform.position;
			
			// 変形用の値を計算.
			float blend_keep = (float)(( ComUser.VillageCameraDis - 100 )) / 400.0f;
			
			Vector3[] diff_pos ={
				m_CamAnimePosPrev,
				m_CamAnimePos,
			};
			
			// Identity.
			MathUtil.Matrix44_Identity( out m_TmpMat );
			// Builds a Y rotation and, in the loop, puts each pan offset into the translation
			// column. This gives where the camera's local position lands at the previous pan
			// offset (slot 0) and at the current one (slot 1).
			MathUtil.Matrix44_RotationY( out m_TmpMat, m_RotateY );
			
			for( int i = 0; i < 2; i++ ){
				m_TmpMat.m03 = diff_pos[i].x;
				m_TmpMat.m13 = diff_pos[i].y;
				m_TmpMat.m23 = diff_pos[i].z;
				
				// TransformPoint returns slot 2 by value, so slots 0 and 1 receive copies.
				m_TmpVec[i] = TransformPoint( m_TmpMat, m_ObjCamera.transform.localPosition );
			}

			// ローカルポジションから原点にくるための計算.
			Vector3 camera_base = m_CameraBase[m_CamLimitIndex];
			
			// Each corner is interpolated from the base by the blend weight. For example, row 3 at
			// weight 0.5 gives limit0 = (-11,17.2,-34.8) + (7.1,-12.3,26.6)*0.5 =
			// (-7.45,11.05,-21.5).
			Vector3 limit0 = camera_base + ( m_CameraLimit[m_CamLimitIndex,0] - camera_base ) * blend_keep;
			Vector3 limit1 = camera_base + ( m_CameraLimit[m_CamLimitIndex,1] - camera_base ) * blend_keep;
			Vector3 limit2 = camera_base + ( m_CameraLimit[m_CamLimitIndex,2] - camera_base ) * blend_keep;
			Vector3 limit3 = camera_base + ( m_CameraLimit[m_CamLimitIndex,3] - camera_base ) * blend_keep;
			
			if( m_RotateY != 0.0f ){
				MathUtil.Matrix44_Identity( out m_TmpMat );
				// Corners and camera position are rotated by -m_RotateY into the unrotated frame,
				// where the edges are compared on x and z.
				MathUtil.Matrix44_RotationY( out m_TmpMat, -m_RotateY );
				
				// Applies the same transform to each of the five points in turn.
				for( int i = 0; i < 5; i++ ){
					if( i == 0 )	limit0 = TransformPoint( m_TmpMat, limit0 );
					if( i == 1 )	limit1 = TransformPoint( m_TmpMat, limit1 );
					if( i == 2 )	limit2 = TransformPoint( m_TmpMat, limit2 );
					if( i == 3 )	limit3 = TransformPoint( m_TmpMat, limit3 );
					if( i == 4 )	pos = TransformPoint( m_TmpMat, pos );
				}
			}
			
			// X制限.
			float min_x = 0.0f;
			float max_x = 0.0f;
			// The left bound lies on the edge from limit0 to limit2, interpolated by pos.z; past
			// either end it takes that corner's x. Equal x values mean a straight edge and avoid
			// dividing by zero.
			if( limit0.x == limit2.x ){
				min_x = limit0.x;
			}else if( pos.z >= limit0.z ){
				min_x = limit0.x;
			}else if( pos.z <= limit2.z ){
				min_x = limit2.x;
			}else{
				float r =  ( pos.z - limit0.z ) / ( limit2.z - limit0.z );
				min_x = limit0.x + ( limit2.x - limit0.x ) * r;
			}
			// The right bound comes the same way from the edge limit1 to limit3.
			if( limit1.x == limit3.x ){
				max_x = limit1.x;
			}else if( pos.z >= limit1.z ){
				max_x = limit1.x;
			}else if( pos.z <= limit3.z ){
				max_x = limit3.x;
			}else{
				float r =  ( pos.z - limit1.z ) / ( limit3.z - limit1.z );
				max_x = limit1.x + ( limit3.x - limit1.x ) * r;
			}
			
			// Z制限.
			float min_z = 0.0f;
			float max_z = 0.0f;
			// The edge limit0 to limit1 gives max z and the edge limit2 to limit3 gives min z,
			// each interpolated by pos.x.
			if( limit0.z == limit1.z ){
				max_z = limit0.z;
			}else if( pos.x <= limit0.x ){
				max_z = limit0.z;
			}else if( pos.x >= limit1.x ){
				max_z = limit1.z;
			}else{
				float r =  ( pos.x - limit0.x ) / ( limit1.x - limit0.x );
				max_z = limit0.z + ( limit1.z - limit0.z ) * r;
			}
			if( limit2.z == limit3.z ){
				min_z = limit2.z;
			}else if( pos.x <= limit2.x ){
				min_z = limit2.z;
			}else if( pos.x >= limit3.x ){
				min_z = limit3.z;
			}else{
				float r =  ( pos.x - limit2.x ) / ( limit3.x - limit2.x );
				min_z = limit2.z + ( limit3.z - limit2.z ) * r;
			}
			
			// 制限値を超えているか判定.
			if( pos.x < min_x ){
				pos.x = min_x;
			}else if( pos.x > max_x ){
				pos.x = max_x;
			}
			
			if( pos.z < min_z ){
				pos.z = min_z;
			}else if( pos.z > max_z ){
				pos.z = max_z;
			}
			
			// 回転を戻す.
			if( m_RotateY != 0.0f ){
				MathUtil.Matrix44_Identity( out m_TmpMat );
				MathUtil.Matrix44_RotationY( out m_TmpMat, m_RotateY );
				// Rotates the clamped position back into the map's rotated frame.
				pos = TransformPoint( m_TmpMat, pos );
			}
			
			m_ObjCamera.transform.position = pos;
			
			// 変更幅を元にもどす.
			Vector3 diff1 = pos - m_TmpVec[0];
			// Per-axis ratio of the allowed movement (clamped position minus the previous expected
			// position) to the intended movement (current minus previous expected). For example,
			// an intended x move of 2.0 that the clamp cuts to 0.5 gives 0.25. An axis with no
			// intended movement gets ratio 0.
			Vector3 diff2 = m_TmpVec[1] - m_TmpVec[0];
			
			if( diff2.x == 0.0f ){
				m_TmpVec[2].x = 0.0f;
			}else{
				m_TmpVec[2].x = diff1.x / diff2.x;
			}
			
			if( diff2.y == 0.0f ){
				m_TmpVec[2].y = 0.0f;
			}else{
				m_TmpVec[2].y = diff1.y / diff2.y;
			}
			
			if( diff2.z == 0.0f ){
				m_TmpVec[2].z = 0.0f;
			}else{
				m_TmpVec[2].z = diff1.z / diff2.z;
			}
			
			// Scales this frame's pan delta by those ratios and adds it back onto Prev, so
			// m_CamAnimePos matches the clamped camera. Ratio 1 keeps the move and ratio 0 returns
			// to Prev. Slot 2 still holds the ratios because no TransformPoint call comes in
			// between.
			Vector3 dp = m_CamAnimePos - m_CamAnimePosPrev;
			m_CamAnimePos.Set( dp.x * m_TmpVec[2].x, dp.y * m_TmpVec[2].y, dp.z * m_TmpVec[2].z );
			m_CamAnimePos += m_CamAnimePosPrev;
		}
	}

	/// <summary>
	/// 行列からのポジション計算.
	/// </summary>
	private Vector3 TransformPoint( Matrix4x4 mtx, Vector3 pos )
	{
		// Applies the rotation and translation part of mtx to the point, ignoring the bottom row;
		// the result goes into scratch slot m_TmpVec[2] and is returned by value.
		m_TmpVec[2].x = mtx.m00 * pos.x + mtx.m01 * pos.y + mtx.m02 * pos.z + mtx.m03; 
		m_TmpVec[2].y = mtx.m10 * pos.x + mtx.m11 * pos.y + mtx.m12 * pos.z + mtx.m13; 
		m_TmpVec[2].z = mtx.m20 * pos.x + mtx.m21 * pos.y + mtx.m22 * pos.z + mtx.m23; 
	
		return m_TmpVec[2];
	}

	/// <summary>
	/// 特定チップをフォーカスする際の、カメラ移動量計算.
	/// </summary>
	/// <returns>The chip focus camera transfer.</returns>
	/// <param name="cx">Cx.</param>
	/// <param name="cy">Cy.</param>
	private Vector3 CalcChipFocusCamAnimePos( int cx, int cy )
	{
		Vector3 ret;
		int chip_group_id, tw, th, w, h;
		Vector3 cam_pos, dir, pos, dist;

		float OffsetX = 0.0f;
		float OffsetY = 0.0f;

		// 建物オブジェクトの中心が（0,0）なので、合わせる.
		chip_group_id = m_MapMain.MapData.ConvPosToGroupPos( out tw, out th, cx, cy );
		// -1 means the chip is in no group, and both offsets stay 0.
		if( chip_group_id != -1 ){
			w = m_MapMain.MapData.Group[chip_group_id].SizeX;
			h = m_MapMain.MapData.Group[chip_group_id].SizeY;

			if( w >= 2 ){
				// Offset to the centre of a group w chips wide, measured from the given chip: w=2
				// gives 0.5 and w=3 gives 1.0.
				OffsetX = 0.5f * (float)(( w - 1 ));
			}

			if( h >= 2 ){
				OffsetY = 0.5f * (float)(( h - 1 ));
			}
		}

		cam_pos = m_ObjCamera.transform.position;
		// Intersects the view ray with the horizontal plane at the chip's height. k is the height
		// difference divided by |forward.y|, so dir is the ground point the camera looks at.
		float u = Mathf.Abs( m_ObjCamera.transform.forward.y );
		float k = ( cam_pos.y - MapModel.Chip[cy, cx].Pos1.y ) / u;
		dir = cam_pos + m_ObjCamera.transform.forward * k;	// 視線と地面の交点。

		// 中心位置をもとめとく.
		pos = MapModel.Chip[cy, cx].Pos1;
		pos.x += OffsetX;
		// The row offset is applied toward -z.
		pos.z -= OffsetY;

		// 距離差を出して、カメラの移動距離を出す.
		dist = pos - dir;

		// Shifts the pan offset by the gap between the target and the current look-at point; y is
		// set to 0 so the root stays on the ground plane.
		ret = m_CamAnimePos + dist;
		ret.y = 0.0f;

		return ret;
	}

	//--------------------------------------------------------------
	// リクエスト系.

	/// <summary>
	/// 施設IDから施設位置までカメラ動かす（立札は-1でリクエスト）.
	/// </summary>
	/// <param name="faci_id">Faci identifier.</param>
	public void SetSearchFaciIdReq( long faci_id )
	{
		// 0 or more is a facility id, -1 asks for the symbol position, and -2 means none; the next
		// Update uses the request.
		m_SearchFaciIdReq = faci_id;
	}
	
	/// <summary>
	/// マップのレベルによってカメラの制限をかける.
	/// </summary>
	public void RequestSetupCameraLimit()
	{
		// Limits are resized only in DEVELOPMENT mode, where the index depends on map size.
		if( m_MapMode != VillageDefine.eMapMode.DEVELOPMENT ){
			return;
		}

		// The map size is read fresh on each call.
		int map_size = ParamCommon.GetCorpse( ComUser.VillageMapNo ).GetParam( ParamCorpse.SIZE );

		// 制限用情報.
		m_CamLimitIndex = GetDefaultCameraNo( m_MapMode, map_size );
		
		// スタートアニメ再生.
		m_CamAnimeCont.SetCameraAnim( m_CamLimitIndex );
		// Same clip setup as Initialize, so the clip and the clamp row change together.
		m_CamAnimeCont.AddBlendCameraAnim( GetZoomCameraNo( m_MapMode ) );
	}

	/// <summary>
	/// カメラ焦点をチップに合わせる.
	/// </summary>
	public void SetCameraFocusChipReq( int chip_x, int chip_y )
	{
		// リクエスト更新.
		m_ForcusChipReqX = chip_x;
		// Both values must differ from -1, or Update ignores the request.
		m_ForcusChipReqY = chip_y;
	}
	
	/// <summary>
	/// モード変更.
	/// </summary>
	public void ChangeMapMode( VillageDefine.eMapMode mode )
	{
		// モード設定.
		m_MapMode = mode;
		int map_size = 0;

		//--------------------------------------------------------------
		// カメラ回転.
		if( mode == VillageDefine.eMapMode.DEVELOPMENT ){
			// Modes other than DEVELOPMENT and CONSTRUCT keep the current rotation and use map
			// size 0.
			m_RotateY = -45.0f;
			map_size = ParamCommon.GetCorpse( ComUser.VillageMapNo ).GetParam( ParamCorpse.SIZE );

		}else if( mode == VillageDefine.eMapMode.CONSTRUCT ){
			m_RotateY = 0.0f;
		}
	
		//--------------------------------------------------------------
		// 制限用情報.
		m_CamLimitIndex = GetDefaultCameraNo( mode, map_size );

		//--------------------------------------------------------------
		// カメラ切り替え.
		m_CamAnimeCont.SetCameraAnim( m_CamLimitIndex );

		m_CamAnimeCont.AddBlendCameraAnim( GetZoomCameraNo( mode ) );
		
		// モードの変更処理が行われるように指定.
		m_ModeChanged = true;
		// Restarts the sequence in UpdateMapModeChanged from step 0.
		m_ModeChangeCnt = 0;
	}
	
	/// <summary>
	/// モードの切り替え更新.
	/// </summary>
	/// <returns><c>true</c>, if map mode changed was updated, <c>false</c> otherwise.</returns>
	private bool UpdateMapModeChanged()
	{
		if( m_ModeChanged == false ){
			return false;
		}
		
		// Step 0 rebuilds the root at the ground with the new rotation. Step 1 updates the
		// animation, resets the clamp row and queues the symbol focus. Step 2 clears the flag. The
		// method returns true only on steps 0 and 1.
		switch( m_ModeChangeCnt ){
		case 0:
			// マップのベースの描画.
			InitializeMapGroundBase();
			break;
			
		case 1:
			// カメラのアニメ更新.
			m_CamAnimeCont.Update();
			
			// カメラの行動範囲の設定.
			RequestSetupCameraLimit();
			
			// カメラ移動の行動を指定.
			SetSearchFaciIdReq( -1L );
			break;
			
		case 2:
			m_ModeChanged = false;
			break;
			
		default:
			m_ModeChanged = false;
			break;
		}
		
		m_ModeChangeCnt++;
		return m_ModeChanged;
	}
}
