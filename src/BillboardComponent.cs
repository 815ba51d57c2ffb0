/*
 * Each LateUpdate, rotates this object to match a named camera: it looks along the camera's back
 * vector, using the camera's up vector as up.
 */
using UnityEngine;
public class BillboardComponent : MonoBehaviour {

	private GameObject m_CameraObject;		///< ターゲットのカメラ
	private string m_CameraName = "Main Camera";		///< ターゲットのカメラ
	
	/// コンストラクタ
	public BillboardComponent()
	{
	}

	/// 初期化
	public void Awake() {
	}

	/// 初期化
	public void Start() {

		// The camera is found once here, so SetTargetCameraName has effect only if it is called
		// before Start.
		m_CameraObject = GameObject.Find(m_CameraName);
	}

	/// 更新
	public void LateUpdate() {

		transform.LookAt(transform.position + m_CameraObject.transform.rotation * Vector3.back, m_CameraObject.transform.rotation * Vector3.up);
	}
	
	public void SetTargetCameraName( string name )
	{
		m_CameraName = name;
	}
}
