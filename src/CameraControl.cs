/*
 * Drives a camera GameObject from a TouchInput on each Update. A one-finger drag rotates the
 * camera: as free-look, as a trackball, or in orbit around m_orbitCenter. A pinch or a two-finger
 * drag pans it. Each gesture is applied relative to a base pose (m_cameraPos, m_cameraRot), so
 * every frame recomputes the transform from that base instead of adding to the previous frame. The
 * base is captured again when a gesture ends. Call an Initialize overload before Update; Delete
 * destroys the camera object.
 */
using UnityEngine;

public class CameraControl {
	private GameObject m_camera;
	private TouchInput m_touchInput;
	
	/// <summary>
	/// Finger count of the drag seen on the previous Update; a drop in this count marks the end of
	/// a gesture.
	/// </summary>
	private int m_drag;
	/// <summary>
	/// Base pose. Panning and free-look rotation are computed from it. It is refreshed when a
	/// gesture ends, after each trackball step, and through Position and LookAt.
	/// </summary>
	private Vector3    m_cameraPos;
	private Quaternion m_cameraRot;
	
	private Vector3 m_orbitCenter = Vector3.zero;		// 相対座標系の基点

	private bool m_pinch;						// パン
	/// <summary>
	/// True while a pinch or a two-finger drag is panning; read when the gesture ends to decide
	/// whether the orbit center follows the camera.
	/// </summary>
	private bool m_bMove;
	private bool m_bCameraRotateMode;
	private bool m_bCameraOrbit;
	private bool m_bOrbitCenterMove = true;

	public Vector3 Position {
		get {
			return m_cameraPos;
		}
		set {
			m_cameraPos = value;
			m_camera.transform.position = value;
		}
	}
	
	public void LookAt( Vector3 tPos )
	{
		m_camera.transform.LookAt( tPos );
		m_cameraRot = m_camera.transform.rotation;
	}
	
	public bool RotationMode
	{
		get { return m_bCameraRotateMode; }
		set { m_bCameraRotateMode = value; }
	}

	public bool OrbitMode
	{
		get { return m_bCameraOrbit; }
	}	
	
	public bool OrbitCenterMove {
		get {
			return m_bOrbitCenterMove;
		}
		set {
			m_bOrbitCenterMove = value;
		}
	}
	
	public void SetOrbitMode(bool enable, Vector3 centerPos)
	{
		m_bCameraOrbit = enable;
		m_orbitCenter = centerPos;
	}
	
	public Vector3 OrbitCenter
	{
		get { return m_orbitCenter; }
		set { m_orbitCenter = value; }
	}
	
	public void Delete()
	{
		Object.Destroy(m_camera);
		m_camera = null;
		m_touchInput = null;
	}
	
	/// <summary>
	/// Returns true when the new rotation must become the base at once (trackball mode). In
	/// free-look it returns false and the angles stay relative to the base. Example: diff (10, 5)
	/// gives delta (5, -10, 0) * 0.2 = (1, -2, 0) degrees added to the base pitch and yaw.
	/// </summary>
	private bool CalcRotate(Quaternion q, Vector2 diff)
	{
		bool ret = true;
		if (m_bCameraRotateMode) {
			Camera c = (Camera)m_camera.GetComponent(typeof(Camera));
			Quaternion rot = CalcTrackball(c.cameraToWorldMatrix, q, -diff);
			m_camera.transform.rotation = rot;
		} else {
			Vector3 delta = new Vector3(diff.y, -diff.x, 0);
			m_camera.transform.eulerAngles = q.eulerAngles + delta * 0.2f;
			ret = false;
		}
		
		return ret;
	}
	
	private Quaternion CalcTrackball(Matrix4x4 iMtxView, Quaternion q, Vector2 diff)
	{
		return TouchInput.CalcTrackball(iMtxView, q, diff);
	}
	
	private Vector3 CalcTransDiff(Vector2 diff, float pinch)
	{
		Camera camera = (Camera)m_camera.GetComponent(typeof(Camera));
		Matrix4x4 CameraView = camera.cameraToWorldMatrix;
		return TouchInput.CalcTransDiff(CameraView, diff, pinch);
	}
	
	/// <summary>
	/// Initializes with touch input.
	/// </summary>
	/// <param name="camera">Camera. カメラとして使用するゲームオブジェクト</param>
	public void Initialize(GameObject camera)
	{
		m_touchInput = new TouchInput();
		m_touchInput.Initialize();
		Initialize(camera, m_touchInput);
	}
	
	/// <summary>
	/// Initialize the specified camera and toutchInput.
	/// </summary>
	/// <param name="camera">Camera. カメラとして使用するゲームオブジェクト</param>
	/// <param name="toutchInput">Toutch input.タッチ入力クラスのインスタンス</param>
	public void Initialize(GameObject camera, TouchInput toutchInput)
	{
		// Only the one-argument overload sets m_touchInput; without it the parameterless Update
		// returns at once, so the input must be passed to Update(TouchInput) each frame.
		m_camera = camera;
		m_cameraPos = m_camera.transform.position;
		m_cameraRot = m_camera.transform.rotation;
		m_pinch = false;
		m_drag = 0;
		m_bCameraRotateMode = false;
		m_bCameraOrbit = false;
		m_bMove = false;
	}
	
	/// <summary>
	/// Update this camera instance.
	/// </summary>
	public void Update()
	{
		if (m_touchInput == null) return;
		m_touchInput.Update();
		Update(m_touchInput);
	}

	/// <summary>
	/// Update the specified touchInput.
	/// </summary>
	/// <param name="touchInput">Touch input.</param>
	public void Update(TouchInput touchInput)
	{
		// Gesture end: fewer drag fingers than last frame (for example 2 to 1, or 1 to 0), or a
		// pinch that just stopped with no drag. The current transform becomes the new base.
		if ((m_drag > touchInput.GetDrag()) || ((m_drag == 0) && (m_pinch == true) && (touchInput.GetPinch() == false))) {
			if (m_bMove&&m_bOrbitCenterMove == true) {
				float Dist = (m_camera.transform.position - m_orbitCenter).magnitude;
				// TransformDirection(0, 0, Dist) is the forward axis scaled by Dist, so after a
				// pan the center keeps its old distance but sits straight ahead of the camera.
				m_orbitCenter = m_camera.transform.position + m_camera.transform.TransformDirection(0, 0, Dist);
			}
			m_cameraRot = m_camera.transform.rotation;
			m_cameraPos = m_camera.transform.position;
		}
		m_drag = touchInput.GetDrag();
		m_pinch = touchInput.GetPinch();
		
		Vector2 diff = Vector2.zero;
		// A pinch alone pans with diff left at zero; a two-finger drag below also turns panning on
		// and supplies diff.
		m_bMove = touchInput.GetPinch();
		if (touchInput.GetDrag() > 0) {
			if (touchInput.GetDrag() == 1) {
				bool flag = false;
				if (m_bCameraOrbit == false) {
					flag = CalcRotate(m_cameraRot, touchInput.GetDragDiff());
				} else {
					//ビュー行列
					Matrix4x4 mtxv = m_camera.GetComponent<Camera>().worldToCameraMatrix;
					
					//注視点のビュー座標
					Vector3 prvPos = mtxv.MultiplyPoint3x4( m_orbitCenter );
					
					//回転
					flag = CalcRotate( m_cameraRot, -touchInput.GetDragDiff() );
					
					// With the camera placed at the center, the center's old view-space point is
					// mapped back to world. Subtracting the resulting offset puts the center back
					// at the same place in view, so the camera circles it.
					m_camera.transform.position = m_orbitCenter;
					
					//回転後の注視点のワールド座標
					Vector3 rotPos = m_camera.GetComponent<Camera>().cameraToWorldMatrix.MultiplyPoint3x4( prvPos );
					
					//差分を求めて移動
					m_camera.transform.position -= rotPos - m_orbitCenter;
				}
				// ResetDrag is called so the next step starts from this committed rotation.
				if (flag == true) {
					m_cameraRot = m_camera.transform.rotation;
					touchInput.ResetDrag();
				}
			} else if(touchInput.GetDrag() == 2) {
				diff = touchInput.GetDragDiff();
				m_bMove = true;
			}
		}



		if (m_bMove) {			//パン処理
			Vector3 delta = CalcTransDiff(diff, touchInput.GetPinchRatio());
			// Position is always base minus offset, so panning never builds up across frames
			// within one gesture.
			m_camera.transform.position = m_cameraPos - delta;
		}
	}
}
