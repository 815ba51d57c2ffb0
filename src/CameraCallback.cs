/*
 * Keeps a background camera matched to the main camera and, on request, mirrors the main camera
 * while its animation plays. Update records whether the camera's Animation is playing. LateUpdate
 * first looks up the three objects by name. Then, when the static AnimReverseReq flag is set and
 * that recorded flag is true, it sets the parent's angles, turns the camera half a turn about Y
 * and flips its local X. The request flag is static, so it is shared by every instance.
 */
using UnityEngine;

public class CameraCallback : MonoBehaviour {
	private GameObject m_CameraObject;
	private GameObject m_CamBgObject;
	private GameObject m_ParentObject;
	private bool m_AnimIsPlayFg;
	private static bool m_AnimReverseReq = false;
	/// <summary>
	/// These statics are the angles given to the parent (0, 180, 0) and the amounts added to the
	/// camera's angles (0, 180, 0). The locals in LateUpdate reuse these names, so the statics are
	/// read by their full name.
	/// </summary>
	private static float x2 = 0f;
	private static float y2 = 180f;
	private static float z2 = 0f;
	private static float add_x = 0f;
	private static float add_y = 180f;
	private static float add_z = 0f;

	public static bool AnimReverseReq
	{
		get { return m_AnimReverseReq; }
		set { m_AnimReverseReq = value; }

	}
	// ******************************************************************************
	// イベント
	// ------------------------------------------------------------------------------

	// Awake -> Start -> Update -> LateUpdate
	// オブジェクトが生成されたら呼ばれる(一度のみ)
	public void	Awake()
	{
	}
	// Awake -> Start -> Update -> LateUpdate
	// オブジェクトが生成されたら呼ばれる(一度のみ)
	public void	Start()
	{
	}
	// ------------------------------------------------------------------------------
	// Awake -> Start -> [Update] -> LateUpdate
	// フレーム更新時に呼ばれる、毎フレーム呼ばれる
	// ------------------------------------------------------------------------------
	public void	Update()
	{
		// アニメーション中
		if(		m_CameraObject != null
			&&	m_CameraObject.GetComponent<Animation>() != null){

			m_AnimIsPlayFg = m_CameraObject.GetComponent<Animation>().isPlaying;
		}
	}
	// ------------------------------------------------------------------------------
	// Awake -> Start -> Update -> [LateUpdate] 
	// フレーム更新時に呼ばれる
	// ------------------------------------------------------------------------------
	// Update is called once per frame
	public void	LateUpdate ()
	{
		// 生成しなおされた場合の対応
		if( m_ParentObject == null ){
			// Runs whenever the parent reference is null, such as after the objects are recreated.
			// The lookup frame returns early, so mirroring and the field-of-view copy start on the
			// next frame.
			m_ParentObject = GameObject.Find("MainCameraParent");
			m_CameraObject = GameObject.Find("Main Camera");
			m_CamBgObject  = GameObject.Find("BgCamera");
			if(m_CamBgObject){
				m_CamBgObject.gameObject.transform.localPosition = new Vector3(0, 0, 0);
			}
			return;
		}

		// アニメーション中
		if(AnimReverseReq){

			if(		 m_AnimIsPlayFg
				&&	m_ParentObject != null
				&&	m_CameraObject != null){
				// 親カメラの角度を反映
				float x2 = CameraCallback.x2;
				float y2 = CameraCallback.y2;
				float z2 = CameraCallback.z2;
				m_ParentObject.transform.eulerAngles = new Vector3(x2, y2, z2);


				// カメラの角度を反転
				x2 = m_CameraObject.transform.eulerAngles.x + add_x;
				y2 = m_CameraObject.transform.eulerAngles.y + add_y;
				z2 = m_CameraObject.transform.eulerAngles.z + add_z;
				// Example: camera angles (10, 30, 0) become (10, 210, 0).
				m_CameraObject.transform.eulerAngles = new Vector3(x2, y2, z2);

				// カメラのズレを調整 (法線ベクトルは逆方向になるので、反転して戻す必要有り)
				x2 = -m_CameraObject.transform.localPosition.x;
				y2 = m_CameraObject.transform.localPosition.y;
				z2 = m_CameraObject.transform.localPosition.z;
				// Example: local position (1.5, 2, -3) becomes (-1.5, 2, -3).
				m_CameraObject.transform.localPosition = new Vector3(x2, y2, z2);
			}
		}
		else{
		}

		// カメラの追従
		if(m_CamBgObject){
			m_CamBgObject.GetComponent<Camera>().fieldOfView = m_CameraObject.GetComponent<Camera>().fieldOfView;
		}

	}

}
